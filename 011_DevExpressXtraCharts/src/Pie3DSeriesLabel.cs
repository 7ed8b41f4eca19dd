/*
 * Defines the label used by 3D pie series. It keeps all PieSeriesLabel behavior but hides the
 * inherited Shadow property from the property grid, from IntelliSense and from code serialization.
 * Both cloning and designer serialization create instances through the parameterless constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;
using System.Reflection;

namespace DevExpress.XtraCharts {
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	[TypeConverter(typeof(Pie3DSeriesLabel.Pie3DSeriesLabelTypeConverter))]
	public class Pie3DSeriesLabel : PieSeriesLabel {
		/// <summary>
		/// Declared with new and no setter, so through this type Shadow can only be read. It still
		/// returns the base value and is not written out by the designer.
		/// </summary>
		[
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NonTestableProperty,
		Description("Overrides the SimpleSeriesLabel.Shadow property.")
		]
		public new Shadow Shadow {
			get { return base.Shadow; }
		}
		protected override ChartElement CreateObjectForClone() {
			return new Pie3DSeriesLabel();
		}
		internal class Pie3DSeriesLabelTypeConverter : DevExpress.XtraCharts.Design.PieSeriesLabelTypeConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				// InstanceDescriptor is handled here, and every other conversion is delegated to
				// the pie label converter.
				return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if(destinationType == typeof(InstanceDescriptor)) {
					// An empty type array picks the parameterless constructor, and isComplete
					// false means property assignments must follow.
					ConstructorInfo constructor = typeof(Pie3DSeriesLabel).GetConstructor(new Type[] {});
					return new InstanceDescriptor(constructor, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
