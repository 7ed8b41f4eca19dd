/*
 * Defines the label class used for point captions in the full stacked area view; it adds nothing
 * to SimpleSeriesLabel's behaviour except designer and cloning support. Its nested converter
 * reports support for InstanceDescriptor and string targets. Only InstanceDescriptor is built
 * here, from the parameterless constructor; string and other targets go to
 * ExpandableObjectConverter. CreateObjectForClone keeps clones of the same type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraCharts.Localization;
namespace DevExpress.XtraCharts {
    /// <summary>
	/// Represents a label used to display series point captions in the full stacked area series view.
	/// </summary>
    [DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer"), 
    TypeConverter(typeof(FullStackedAreaSeriesLabel.TypeConverter))]
	public class FullStackedAreaSeriesLabel : SimpleSeriesLabel {
        #region nested classes
        internal class TypeConverter : ExpandableObjectConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    || (destinationType == typeof(string))
                    || base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                // The isComplete flag is false, so the serializer emits a default construction and
                // writes non-default label properties as separate statements.
                if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                    Type type = typeof(FullStackedAreaSeriesLabel);
                    System.Reflection.ConstructorInfo ci = type.GetConstructor(new Type[0]);
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
		#endregion
		/// <summary>
		/// Returning this type keeps the full-stacked label type through cloning and
		/// assignment-based copies.
		/// </summary>
		protected override ChartElement CreateObjectForClone() {
			return new FullStackedAreaSeriesLabel();
		}
	}
}
