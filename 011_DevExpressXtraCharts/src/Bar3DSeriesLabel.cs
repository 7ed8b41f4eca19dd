/*
 * A connector series label for 3D bar views that starts hidden and always serializes its Visible
 * state. It hides the inherited Shadow from the property grid, the editor and serialization. Its
 * type converter tells the designer to recreate it through the parameterless constructor.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraCharts.Native;
using System.ComponentModel.Design.Serialization;

namespace DevExpress.XtraCharts {
	[TypeConverter(typeof(Bar3DSeriesLabel.Bar3DSeriesLabelTypeConverter))]
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class Bar3DSeriesLabel : ConnectorSeriesLabel {
		internal class Bar3DSeriesLabelTypeConverter : ExpandableObjectConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType); 
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
				object value, Type destinationType) {
				if (destinationType == typeof(InstanceDescriptor)) {
					// The empty Type array selects the public parameterless constructor. The
					// descriptor has no arguments and is marked incomplete, so the label's
					// property values are serialized separately.
					System.Reflection.ConstructorInfo ci = typeof(Bar3DSeriesLabel).GetConstructor(new Type[] { });
					return new InstanceDescriptor(ci, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		
		/// <summary>
		/// Always true, so Visible is written out whether or not it differs from the false that the
		/// constructor sets.
		/// </summary>
		protected override bool ShouldSerializeVisible() { return true; }
		[
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
		NonTestableProperty,
		Description("Overrides the SimpleSeriesLabel.Shadow property."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new Shadow Shadow { get { return base.Shadow; } }

		public Bar3DSeriesLabel() {
			SetVisible(false);
		}
		/// <summary>
		/// A clone starts from a fresh label of this type, which the constructor has already
		/// hidden.
		/// </summary>
		protected override ChartElement CreateObjectForClone() {
			return new Bar3DSeriesLabel();
		}
	}
}
