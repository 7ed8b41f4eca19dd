/*
 * Wraps an existing property descriptor so that the property appears as read-only in a property
 * grid. The wrapper shows the text "Read-Only", hides the property from designer serialization and
 * gives it the base UITypeEditor. Writes and resets are dropped, while reads pass through to the
 * wrapped descriptor.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class ReadOnlyTypeConverter : TypeConverter {
		/// <summary>
		/// Any value converted to string becomes "Read-Only", whatever its content, and other
		/// target types fall back to the base converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			return destinationType == typeof(string) ? 
				"Read-Only" : 
				base.ConvertTo(context, culture, value, destinationType);
		}
	}

	public class ReadOnlyPropertyDescriptor : PropertyDescriptor {
		PropertyDescriptor propertyDescriptor;

		/// <summary>
		/// The attributes added here replace the inherited converter, serialization and editor
		/// settings and mark the property read-only.
		/// </summary>
		public ReadOnlyPropertyDescriptor(PropertyDescriptor propertyDescriptor) :
			base(
			propertyDescriptor,
			new Attribute[] { 
							   new TypeConverterAttribute(typeof(ReadOnlyTypeConverter)), 
							   new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
							   ReadOnlyAttribute.Yes, 
							   new EditorAttribute(typeof(UITypeEditor), typeof(UITypeEditor))
						   })
		{
			this.propertyDescriptor = propertyDescriptor;
		}
		
		public override Type ComponentType {
			get { return propertyDescriptor.ComponentType; }
		}
		
		public override Type PropertyType {
			get { return propertyDescriptor.PropertyType; }
		}

		public override bool IsReadOnly {
			get { return true; }
		}

		public override bool ShouldSerializeValue(object component) {
			return false;
		}
		
		public override bool CanResetValue(object component) {
			return false;
		}
		
		/// <summary>
		/// Resetting and setting are deliberate no-ops, so any edit a grid attempts is ignored.
		/// </summary>
		public override void ResetValue(object component) {
		}
		
		public override void SetValue(object component, object value) {
		}
		
		/// <summary>
		/// Reading is the only operation that reaches the wrapped descriptor.
		/// </summary>
		public override object GetValue(object component) {
			return propertyDescriptor.GetValue(component);
		}
	}
}
