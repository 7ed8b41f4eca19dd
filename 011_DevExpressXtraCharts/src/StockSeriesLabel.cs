/*
 * Provides the label of a stock series, which starts hidden. ShouldSerializeVisible always returns
 * true, so Visible is written even at its default. Equals rejects any object that is not a
 * StockSeriesLabel before the base comparison, and GetHashCode keeps the base hash. The nested
 * converter lets designer serialization recreate the label through its parameterless constructor.
 */
using System;
using DevExpress.Utils;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
namespace DevExpress.XtraCharts {
	[
	TypeConverter(typeof(StockSeriesLabel.TypeConverter)),
	DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")
	]
	public class StockSeriesLabel : SimpleSeriesLabel {
		/// <summary>
		/// Always true, so the Visible value is serialized even when it equals the false that the
		/// constructor sets.
		/// </summary>
		protected override bool ShouldSerializeVisible() {
			return true;
		}
		public StockSeriesLabel()
			: base() {
			// New stock labels are hidden until Visible is set.
			SetVisible(false);
		}
		protected override ChartElement CreateObjectForClone() {
			return new StockSeriesLabel();
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		/// <summary>
		/// Any object that is not a StockSeriesLabel, null included, is unequal; otherwise the base
		/// comparison decides.
		/// </summary>
		public override bool Equals(object obj) {
			StockSeriesLabel label = obj as StockSeriesLabel;
			if(label == null) return false;
			return base.Equals(obj);
		}
		/// <summary>
		/// Builds an InstanceDescriptor from the public parameterless constructor with isComplete
		/// false, so the serializer writes the properties separately.
		/// </summary>
		internal class TypeConverter : ExpandableObjectConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				return (destinationType == typeof(InstanceDescriptor)) || base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				if(destinationType == typeof(InstanceDescriptor)) {
					ConstructorInfo constructor = typeof(StockSeriesLabel).GetConstructor(new Type[0]);
					return new InstanceDescriptor(constructor, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
