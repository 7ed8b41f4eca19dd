/*
 * Expands numeric formatting options in the property grid and hides Precision when the format is
 * General; the options are read directly or from a FakeComponent.
 */
using System;
using System.ComponentModel;

namespace DevExpress.XtraCharts.Design {
	public class NumericOptionsTypeConverter : ExpandableObjectConverter {
		static bool ShouldHidePrecisionProperty(object value) {
			NumericOptions options;
			if (value is NumericOptions)
				options = (NumericOptions)value;
			else
				options = value is FakeComponent ? ((FakeComponent)value).Object as NumericOptions : null;
			// Any format other than General keeps Precision visible, and if no NumericOptions is
			// found, nothing is hidden.
			return options != null ? options.Format == NumericFormat.General : false;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection oldProperties = base.GetProperties(context, value, attributes);
			if (!ShouldHidePrecisionProperty(value))
				return oldProperties;
			return FilterPropertiesUtils.FilterProperties(oldProperties, new string[] { "Precision" } );
		}
	}
}
