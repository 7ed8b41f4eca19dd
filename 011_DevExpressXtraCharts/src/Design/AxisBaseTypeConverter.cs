/*
 * Hides axis properties in the property grid that do not apply to the axis's current scale type.
 * GetProperties takes the base expandable property list and removes the names that
 * GetFilteredProperties returns; that method reads the axis directly or unwraps it from a
 * FakeComponent.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace DevExpress.XtraCharts.Design {
	public class AxisBaseTypeConverter : ExpandableObjectConverter {
		static string[] GetFilteredProperties(object value) {
			AxisBase axis;
			if(value is AxisBase)
				axis = (AxisBase)value;
			else if(value is FakeComponent)
				axis = ((FakeComponent)value).Object as AxisBase;
			else 
				axis = null;

			// A value that is not an axis, or is a FakeComponent wrapping something else, yields
			// an empty name list.
			if(axis == null)
				return new string[] { };

			ArrayList list = new ArrayList();
			// Example: a Qualitative axis hides GridSpacing, GridSpacingAuto, NumericOptions,
			// DateTimeOptions and DateTimeMeasureUnit, while a Numerical axis hides only the two
			// DateTime entries.
			if(axis.ScaleType == ScaleType.Qualitative)
				list.AddRange(new string[] { "GridSpacing", "GridSpacingAuto" });
			if(axis.ScaleType != ScaleType.Numerical)
				list.Add("NumericOptions");
			if(axis.ScaleType != ScaleType.DateTime)
				list.AddRange(new string[] { "DateTimeOptions", "DateTimeMeasureUnit" });
			return (string[])list.ToArray(typeof(string));
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection props = base.GetProperties(context, value, attributes);
			return FilterPropertiesUtils.FilterProperties(props, GetFilteredProperties(value));
		}
	}
}
