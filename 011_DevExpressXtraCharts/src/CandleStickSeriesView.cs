/*
 * Defines the candlestick view for financial series by plugging candlestick-specific objects into
 * the base financial view's factory methods. The base view calls these overrides to get a point
 * layout for each series point or legend marker, the draw options and the point options, and uses
 * CreateObjectForClone as the fresh target when cloning. The view also supplies its localized name
 * and two bitmaps built from embedded resources. The nested converter lets designer code
 * serialization emit a parameterless constructor call for the view. CandleStickDrawOptions follows
 * the same pattern, with its own clone factory.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;
using System.Globalization;

namespace DevExpress.XtraCharts {
	#region CandleStickSeriesView
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	[TypeConverter(typeof(CandleStickSeriesView.TypeConverter))]
	public class CandleStickSeriesView : FinancialSeriesViewBase {
		/// <summary>
		/// Expands the view's properties in a property grid and describes the view to code
		/// serialization as a call to its parameterless constructor.
		/// </summary>
		internal class TypeConverter : ExpandableObjectConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				if (destinationType == typeof(InstanceDescriptor))
					return true;
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if (destinationType == typeof(InstanceDescriptor)) {
					Type t = typeof(CandleStickSeriesView);
					Type[] ct = new Type[0];
					ConstructorInfo ci = t.GetConstructor(ct);
					// The descriptor has no arguments and is marked incomplete (false), so the
					// view's property values must be serialized separately after construction.
					return new InstanceDescriptor(ci, null, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		protected internal override string StringId { get { return ChartLocalizer.GetString(ChartStringId.SvnCandleStick); } }
		/// <summary>
		/// Each read builds a new Bitmap from the embedded resource stream, so every caller gets a
		/// distinct image object.
		/// </summary>
		protected internal override Image Image { get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.candlesticks.bmp")); } }
		protected internal override Image SmallImage { get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DevExpress.XtraCharts.Images.candlesticks_s.bmp")); } }
		public CandleStickSeriesView() {
		}
		protected override FinancialSeriesPointLayout CreateSeriesPointLayout() {
			return new CandleStickSeriesPointLayout();
		}
		/// <summary>
		/// The legend layout is built straight from points that are already computed, through the
		/// constructor that takes a matrix, rather than through Calculate.
		/// </summary>
		protected override FinancialSeriesPointLayout CalculateLegendLayout(System.Drawing.Drawing2D.Matrix transformMatrix, Point low, Point high, Point open, Point close, int lineThickness, int levelLineLength) {
			return new CandleStickSeriesPointLayout(transformMatrix, low, high, open, close, lineThickness, levelLineLength);
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new CandleStickDrawOptions(this);
		}
		protected internal override PointOptions CreatePointOptions() {
			return new StockPointOptions();
		}
		protected override ChartElement CreateObjectForClone() {
			return new CandleStickSeriesView();
		}
	}
	#endregion
	#region CandleStickDrawOptions
	public class CandleStickDrawOptions : FinancialDrawOptions {
		internal CandleStickDrawOptions(CandleStickSeriesView view) : base(view) { 
		}
		protected CandleStickDrawOptions() : base() {
		}
		/// <summary>
		/// The clone factory uses the protected parameterless constructor, so the new instance has
		/// no view attached.
		/// </summary>
		protected override DrawOptions CreateInstance() {
			return new CandleStickDrawOptions();
		}
	}
	#endregion
}
