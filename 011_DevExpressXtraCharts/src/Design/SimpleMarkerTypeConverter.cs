/*
 * Expands a simple marker in the property grid and hides StarPointCount unless the marker kind is
 * Star; the marker is read directly or from a FakeComponent.
 */
using System;
using System.ComponentModel;

namespace DevExpress.XtraCharts.Design {
	public class SimpleMarkerTypeConverter : ExpandableObjectConverter {
		static bool ShouldHideStarPointCountProperty(object value) {
			SimpleMarker marker;
			if (value is SimpleMarker)
				marker = (SimpleMarker)value;
			else
				marker = value is FakeComponent ? ((FakeComponent)value).Object as SimpleMarker : null;
			// Any kind other than Star hides it; an unrecognized value hides nothing.
			return marker != null ? marker.Kind != MarkerKind.Star : false;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection oldProperties = base.GetProperties(context, value, attributes);
			if (!ShouldHideStarPointCountProperty(value))
				return oldProperties;
			return FilterPropertiesUtils.FilterProperties(oldProperties, new string[] { "StarPointCount" } );
		}
	}
}
