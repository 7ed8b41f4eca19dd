/*
 * Expands percent options in the property grid and hides ValuePercentPrecision while
 * ValueAsPercent is off; the options are read directly or from a FakeComponent.
 */
using System;
using System.ComponentModel;

namespace DevExpress.XtraCharts.Design {
	public class PercentOptionsTypeConverter : ExpandableObjectConverter {
		static bool ShouldHideValuePercentPrecisionProperty(object value) {
			PercentOptions options;
			if (value is PercentOptions)
				options = (PercentOptions)value;
			else
				options = value is FakeComponent ? ((FakeComponent)value).Object as PercentOptions : null;
			// Hide only when options were found and ValueAsPercent is false; an unrecognized value
			// keeps every property.
			return options != null ? !options.ValueAsPercent : false;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection oldProperties = base.GetProperties(context, value, attributes);
			if (!ShouldHideValuePercentPrecisionProperty(value))
				return oldProperties;
			return FilterPropertiesUtils.FilterProperties(oldProperties, new string[] { "ValuePercentPrecision" } );
		}
	}
}
