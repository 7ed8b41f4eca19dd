/*
 * Stores a whole-degree label angle for point series labels on top of the connector label
 * settings. Angle defaults to 45, and the setter rejects values outside -360..360. The setter
 * raises Changing/Changed only when the value actually changes. Serialization writes Angle only
 * when it differs from the default. Assign copies Angle after the base settings. The nested
 * converter lets design-time code generation recreate the label through its parameterless
 * constructor.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

using System.ComponentModel.Design;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
	[
	TypeConverter(typeof(PointSeriesLabel.TypeConverter)),
	DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")
	]
	public class PointSeriesLabel : ConnectorSeriesLabel {
		public const int AngleDegreeDefault = 45;

		int angleDegree = AngleDegreeDefault;

		[
		Category("Behavior"),
		Localizable(true),
		Description("Gets or sets the angle which controls the position of data point labels."),
		RefreshProperties(RefreshProperties.All),
		]
		public int Angle {
			get { return angleDegree; }
			set {
				if (value != angleDegree) {
					// Both limits are inclusive, so 360 and -360 are accepted. Layout normalizes
					// the degrees later.
					if (value < -360 || value > 360) {
						throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectLabelAngle));
					}
					Changing();
					angleDegree = value;
					Changed();
				}
			}
		}

		public PointSeriesLabel() {
		}

		bool ShouldSerializeAngle() {
			return angleDegree != AngleDegreeDefault;
		}
		protected internal override bool ShouldSerialize() {
			return base.ShouldSerialize() || ShouldSerializeAngle();
		}
		protected override ChartElement CreateObjectForClone() {
			return new PointSeriesLabel();
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			PointSeriesLabel label = obj as PointSeriesLabel;
			// A source that is not a PointSeriesLabel passes on only the base settings.
			if (label == null)
				return;
			angleDegree = label.angleDegree;
		}

		#region TypeConverter
		internal class TypeConverter : ExpandableObjectConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				if (destinationType == typeof(InstanceDescriptor)) {
					ConstructorInfo ctor = typeof(PointSeriesLabel).GetConstructor(new Type[0]);
					// With no arguments and isComplete false, the serializer still writes the
					// remaining properties, such as Angle, as separate statements.
					return new InstanceDescriptor(ctor, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion
	}
}
