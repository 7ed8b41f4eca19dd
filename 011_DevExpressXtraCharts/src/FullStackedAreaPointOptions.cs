/*
 * Describes how point captions of a full stacked area series are produced. When the inherited
 * percent options ask for percentages, GetPointValues takes the value from the owning
 * FullStackedAreaSeriesView. Otherwise it falls back to the base point values. The nested
 * converter lets designer serialization emit construction through the parameterless constructor,
 * and CreateObjectForClone makes clones keep this exact type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Localization;
namespace DevExpress.XtraCharts {
	/// <summary>
	/// Stores settings that specify how series point caption appears in the full stacked area series view.
	/// </summary>
    [DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer"), 
    TypeConverter(typeof(FullStackedAreaPointOptions.TypeConverter))]
	public class FullStackedAreaPointOptions : FullStackedPointOptions {
		#region nested classes
        /// <summary>
        /// Adds InstanceDescriptor support on top of PointOptionsTypeConverter, so code generation
        /// can recreate the options object.
        /// </summary>
        internal class TypeConverter : DevExpress.XtraCharts.Design.PointOptionsTypeConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) || base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                // The descriptor names the parameterless constructor with no arguments and
                // isComplete set to false. Generated code therefore creates a default instance,
                // and the serializer then writes the changed properties separately.
                if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                    Type type = typeof(FullStackedAreaPointOptions);
                    System.Reflection.ConstructorInfo ci = type.GetConstructor(new Type[0]);
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
		#endregion
		protected FullStackedAreaSeriesView View { get { return SeriesBase.View as FullStackedAreaSeriesView; } }
		/// <summary>
		/// A percent is returned only when ValueAsPercent is on and the view gives a number. A NaN
		/// percent falls through to the base values, so the caption shows the raw value instead of
		/// "NaN".
		/// </summary>
		protected override object[] GetPointValues(SeriesPoint point) {
			if (PercentOptions.ValueAsPercent) {
				double percent = View.GetPercentValue(point);
				if (!double.IsNaN(percent))
					return new object[] { percent };
			}
			return base.GetPointValues(point);
		}
		/// <summary>
		/// Called by the cloning code, so a clone is a FullStackedAreaPointOptions and not an
		/// instance of a base type.
		/// </summary>
		protected override ChartElement CreateObjectForClone() {
			return new FullStackedAreaPointOptions();
		}
	}
}
