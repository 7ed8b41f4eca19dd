/*
 * Builds a new property collection without the descriptors whose names are listed, keeping the
 * rest in their original order.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.XtraCharts.Design {
	public class FilterPropertiesUtils {
		public static PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection properties, string[] names) {
			// An empty name list returns the input collection itself, not a copy.
			if (names.Length == 0)
				return properties;
			ArrayList array = new ArrayList(properties.Count);
			bool merge;
			foreach (PropertyDescriptor desc in properties) {
				merge = false;
				foreach (string name in names) {
					// Matching is exact and case-sensitive.
					if (desc.Name == name) {
						merge = true;
						break;
					}
				}
				if (!merge)
					array.Add(desc);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])array.ToArray(typeof(PropertyDescriptor)));
		}
	}
}
