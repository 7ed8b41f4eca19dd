/*
 * Extends SeriesBaseTypeConverter: it hides Points when the descriptor context has no container
 * and hides LegendText when the legend can't use it. It also describes a series for design-time
 * serialization as a call to its parameterless constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace DevExpress.XtraCharts.Design {
	public class SeriesTypeConverter : SeriesBaseTypeConverter {
		static bool ShouldHideLegendTextProperty(object value) {
			Series series;
			if (value is Series)
				series = (Series)value;
			else
				series = value is FakeComponent ? ((FakeComponent)value).Object as Series : null;
			// Hide LegendText when ShowInLegend is off or the view colors each point separately;
			// if no series is found, it stays.
			return series != null ? !series.ShowInLegend || (series.View != null && series.View.ActualColorEach) : false;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection oldProperties = base.GetProperties(context, value, attributes);
			ArrayList al = new ArrayList();
			if (context.Container == null)
				al.Add("Points");
			if (ShouldHideLegendTextProperty(value))
				al.Add("LegendText");
			// When nothing was collected, the empty array makes FilterProperties return the
			// collection unchanged.
			return FilterPropertiesUtils.FilterProperties(oldProperties, (string[])al.ToArray(typeof(string)));
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
		    return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
		    if (destinationType == typeof(InstanceDescriptor)) {
				Type type = typeof(Series);
				ConstructorInfo ci;
				Type[] types = new Type[0];
				ci = type.GetConstructor(types);
				// isComplete is false, so the serializer still writes the series' properties after
				// emitting the constructor call; value is not used.
				return new InstanceDescriptor(ci, null, false);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
