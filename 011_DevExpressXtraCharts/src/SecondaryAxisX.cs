/*
 * Defines a secondary X axis that user code can create and add to a diagram's secondary axis
 * collection. It defaults to the far side and rejects Zero alignment. Alignment is serialized only
 * when it differs from that default. The axis builds its own grid lines, and a nested type
 * converter lets designer serialization emit construction through the public parameterless
 * constructor.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Design;

namespace DevExpress.XtraCharts {
	#region SecondaryAxisX
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer"),
	TypeConverter(typeof(SecondaryAxisX.TypeConverter))]
	public sealed class SecondaryAxisX : AxisXBase {
		/// <summary>
		/// Both public constructors funnel here and pass a null diagram.
		/// </summary>
		private SecondaryAxisX(string name, XYDiagram diagram) : base(name, diagram) {
		}

		protected override AxisAlignment DefaultAlignment {
			get { return AxisAlignment.Far; }
		}

		[
		Localizable(true),
		Description("Gets or sets the value used to specify the position of an axis in the diagram. ")]
		public override AxisAlignment Alignment {
			get {
				return base.Alignment;
			}
			set {
				// Zero is refused before the base setter runs, so a failed assignment leaves the
				// stored alignment unchanged.
				if(value == AxisAlignment.Zero)
					throw new InvalidAxisAlignmentException(ChartLocalizer.GetString(ChartStringId.MsgInvalidZeroAxisAlignment));
				base.Alignment = value;
			}
		}

		/// <summary>
		/// Found by name through the ShouldSerialize convention; Alignment is written only when it
		/// is not Far.
		/// </summary>
		private bool ShouldSerializeAlignment() {
			return Alignment != DefaultAlignment;
		}
		
		public SecondaryAxisX(string name)
			: this(name, null) {
		}
		/// <summary>
		/// Creates an axis with an empty name; the type converter points to this constructor.
		/// </summary>
		public SecondaryAxisX()
			: this(string.Empty, null) {
		}

		#region Service methods
		protected override ChartElement CreateObjectForClone() {
			// Uses the parameterless constructor, so the clone starts with an empty name and no
			// diagram.
			return new SecondaryAxisX();
		}
		#endregion

		protected override GridLines CreateGridLines() {
			return new SecondaryGridLinesX(this);
		}

		#region TypeConverter
		internal class TypeConverter : AxisBaseTypeConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				// Declares InstanceDescriptor support so code serialization can describe how to
				// construct the axis.
				if(destinationType == typeof(InstanceDescriptor))
					return true;
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if(destinationType == typeof(InstanceDescriptor)) {
					// Describes a no-argument call to the empty constructor. Passing false marks
					// the description as incomplete, so the serializer also writes the property
					// values separately.
					ConstructorInfo constructor = typeof(SecondaryAxisX).GetConstructor(new Type[] { });
					return new InstanceDescriptor(constructor, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion
	}
	#endregion
}
