/*
 * Wraps an existing property descriptor so the property grid uses the type converter declared on
 * the property value's runtime class. GetValidPropertyDescriptor decides whether to wrap. The
 * wrapper resolves that converter lazily from its type name and forwards every other member to the
 * wrapped descriptor, including value access, change notification, equality and hashing.
 */
using System;
using System.ComponentModel;

namespace DevExpress.XtraCharts.Design {
	public class ChartElementPropertyDescriptor : PropertyDescriptor {
		/// <summary>
		/// Returns desc unchanged for a null value, for a read-only descriptor, or for a value
		/// whose class declares no TypeConverterAttribute.
		/// </summary>
		public static PropertyDescriptor GetValidPropertyDescriptor(PropertyDescriptor desc, object value) {
			if (value == null || desc is Native.ReadOnlyPropertyDescriptor)
				return desc;
			// inherit is false, so only an attribute placed directly on the runtime class counts,
			// not one on a base class; the first match is used.
			object[] attrs = value.GetType().GetCustomAttributes(typeof(TypeConverterAttribute), false);
			if (attrs.Length == 0)
				return desc;
			TypeConverterAttribute attr = attrs[0] as TypeConverterAttribute;
			return attr != null ? new ChartElementPropertyDescriptor(desc, attr.ConverterTypeName) : desc;
		}
		/// <summary>
		/// Every member except Converter is forwarded to this descriptor.
		/// </summary>
		PropertyDescriptor defaultDescriptor;
		TypeConverter typeConverter;
		/// <summary>
		/// Type name taken from the attribute and resolved on the first Converter read.
		/// </summary>
		string typeConverterName;
        public override TypeConverter Converter {
			get {
				// The created converter is cached. If the name doesn't resolve or the instance
				// isn't a TypeConverter, the field stays null and resolution is tried again on the
				// next read.
				if (this.typeConverter == null) {
					Type type = GetTypeFromName(this.typeConverterName);
					if (type != null) {
						this.typeConverter = CreateInstance(type) as TypeConverter;
					}
				}
				// Falls back to the wrapped descriptor's converter when none could be created.
				return this.typeConverter != null ? this.typeConverter : this.defaultDescriptor.Converter;
			}
		}
		public override AttributeCollection Attributes {
			get { return this.defaultDescriptor.Attributes; }
		}
		public override string Category {
			get { return this.defaultDescriptor.Category; }
		}
        public override Type ComponentType
		{
			get { return this.defaultDescriptor.ComponentType; }
		}
		public override string Description {
			get { return this.defaultDescriptor.Description; }
		}
		public override bool DesignTimeOnly {
			get { return this.defaultDescriptor.DesignTimeOnly; }
		}
        public override string DisplayName
        {
            get { return this.defaultDescriptor.DisplayName; }
        }
        public override bool IsBrowsable
        {
            get { return this.defaultDescriptor.IsBrowsable; }
        }
		public override bool IsLocalizable {
			get { return this.defaultDescriptor.IsLocalizable; }
		}
		public override bool IsReadOnly {
			get { return this.defaultDescriptor.IsReadOnly; }
		}
		public override string Name {
			get { return this.defaultDescriptor.Name; }
		}
		public override Type PropertyType {
			get { return this.defaultDescriptor.PropertyType; }
		}
		ChartElementPropertyDescriptor(PropertyDescriptor desc, string typeConverterName)
			: base(desc) {
			defaultDescriptor = desc;
			this.typeConverterName = typeConverterName;
		}
        public override void AddValueChanged(object component, EventHandler handler)
        {
            this.defaultDescriptor.AddValueChanged(component, handler);
        }
		public override bool CanResetValue(object component) {
			return this.defaultDescriptor.CanResetValue(component);
		}
		public override bool Equals(object obj) {
			// Equality and hashing defer to the wrapped descriptor, so the wrapper answers as that
			// descriptor would.
			return this.defaultDescriptor.Equals(obj);
		}
		public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter) {
			return this.defaultDescriptor.GetChildProperties(instance, filter);
		}
		public override object GetEditor(Type editorBaseType) {
			return this.defaultDescriptor.GetEditor(editorBaseType);
		}
		public override int GetHashCode() {
			return this.defaultDescriptor.GetHashCode();
		}
		public override object GetValue(object component) {
			return this.defaultDescriptor.GetValue(component);
		}
        public override void RemoveValueChanged(object component, EventHandler handler)
        {
			this.defaultDescriptor.RemoveValueChanged(component, handler);
		}
		public override void ResetValue(object component) {
			this.defaultDescriptor.ResetValue(component);
		}
		public override void SetValue(object component, object value) {
			this.defaultDescriptor.SetValue(component, value);
		}
		public override bool ShouldSerializeValue(object component) {
			return this.defaultDescriptor.ShouldSerializeValue(component);
		}
	}
}
