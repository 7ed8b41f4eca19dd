/*
 * Expands a series in the property grid and rewraps its PointOptions, Label and View descriptors
 * through ChartElementPropertyDescriptor, so each uses the converter declared on the current
 * object's class. The series comes directly or from a FakeComponent; anything else gets the base
 * properties unchanged.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace DevExpress.XtraCharts.Design {
	public class SeriesBaseTypeConverter : ExpandableObjectConverter {
		static SeriesBase GetSeries(object value) {
			if (value is SeriesBase)
				return (SeriesBase)value;
			return value is FakeComponent ? ((FakeComponent)value).Object as SeriesBase : null;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection res = base.GetProperties(context, value, attributes);
			SeriesBase series = GetSeries(value);
			if (series == null)
				return res;
			ArrayList al = new ArrayList(res.Count);
			foreach (PropertyDescriptor desc in res) {
				// Each wrapped descriptor is tied to the object read at this moment; other
				// descriptors pass through in place.
				if (desc.Name == "PointOptions") {
					al.Add(ChartElementPropertyDescriptor.GetValidPropertyDescriptor(desc, series.PointOptions));
				}
				else if (desc.Name == "Label") {
					al.Add(ChartElementPropertyDescriptor.GetValidPropertyDescriptor(desc, series.Label));
				}
				else if (desc.Name == "View") {
					al.Add(ChartElementPropertyDescriptor.GetValidPropertyDescriptor(desc, series.View));
				}
				else
					al.Add(desc);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])al.ToArray(typeof(PropertyDescriptor)));
		}
	}
}
