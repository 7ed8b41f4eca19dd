/*
 * Expands a strip limit in the property grid and hides AxisValue while the limit is disabled; the
 * limit is read directly or from a FakeComponent.
 */
using System;
using System.ComponentModel;

namespace DevExpress.XtraCharts.Design {
    public class StripLimitTypeConverter : ExpandableObjectConverter {
		static bool ShouldHideAxisValueProperty(object value) {
			StripLimit limit;
			if (value is StripLimit)
				limit = (StripLimit)value;
			else
				limit = value is FakeComponent ? ((FakeComponent)value).Object as StripLimit : null;
			// Only a limit that was found and is disabled hides it; anything else keeps the full
			// list.
			return limit != null ? !limit.Enabled : false;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection oldProperties = base.GetProperties(context, value, attributes);
			if (!ShouldHideAxisValueProperty(value))
				return oldProperties;
			return FilterPropertiesUtils.FilterProperties(oldProperties, new string[] { "AxisValue" });
		}
    }
}
