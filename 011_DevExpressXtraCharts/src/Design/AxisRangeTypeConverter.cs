/*
 * Expands an axis range in the property grid and drops its AlwaysShowZeroLevel entry unless the
 * range qualifies; the range is read directly or from a FakeComponent.
 */
using System;
using System.ComponentModel;

namespace DevExpress.XtraCharts.Design {
	public class AxisRangeTypeConverter : ExpandableObjectConverter {
		static bool ShouldHideAlwaysShowZeroLevelProperty(object value) {
			AxisRange range;
			if (value is AxisRange)
				range = (AxisRange)value;
			else
				range = value is FakeComponent ? ((FakeComponent)value).Object as AxisRange : null;
			// Hide unless this is an automatic AxisYRange on a numerical axis; finding no range
			// also hides it.
			return range != null ? !(range is AxisYRange) || !range.Auto || range.Axis.ScaleType != ScaleType.Numerical : true;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection oldProperties = base.GetProperties(context, value, attributes);
			if (!ShouldHideAlwaysShowZeroLevelProperty(value))
				return oldProperties;
			return FilterPropertiesUtils.FilterProperties(oldProperties, new string[] { "AlwaysShowZeroLevel" } );
		}
	}
}
