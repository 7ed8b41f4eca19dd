/*
 * Expands a chart, or the chart of an IChartContainer, in the property grid and swaps its Diagram
 * descriptor for one that uses the converter declared on the current diagram's class.
 */
using System;
using System.ComponentModel;
using System.Collections;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Design {
	public class ChartTypeConverter : ExpandableObjectConverter {
		static Chart GetChart(object value) {
			if (value is IChartContainer)
				return ((IChartContainer)value).Chart;
			return value is Chart ? (Chart)value : null;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection res = base.GetProperties(context, value, attributes);
			Chart chart = GetChart(value);
			if (chart == null)
				return res;
			ArrayList al = new ArrayList(res.Count);
			foreach (PropertyDescriptor desc in res) {
				// Only Diagram is rewrapped; every other descriptor keeps its position and
				// identity.
				if (desc.Name == "Diagram")
					al.Add(ChartElementPropertyDescriptor.GetValidPropertyDescriptor(desc, chart.Diagram));
				else
					al.Add(desc);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])al.ToArray(typeof(PropertyDescriptor)));
		}
	}
}
