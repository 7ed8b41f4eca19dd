/*
 * Abstract base for series views drawn on a simple diagram. Subclasses compute the layout,
 * date-time values are reported as unsupported, and no per-point graphics command is created.
 */
using System.Drawing;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
	public abstract class SimpleDiagramSeriesViewBase : SeriesViewBase {
		protected internal abstract SimpleDiagramSeriesLayout CalculateLayout(INativeGraphics gr, Rectangle bounds, SeriesViewData viewData);
		protected internal override bool DateTimeValuesSupported { get { return false; } }
				
		protected SimpleDiagramSeriesViewBase() {
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
		}
		/// <summary>
		/// Returns null when the subclass creates no label view data or when Calculate fails, so
		/// callers must check the result for null.
		/// </summary>
		protected internal SeriesLabelViewData CalculateSeriesLabelViewData(INativeGraphics gr, 
			Rectangle bounds, SeriesPoint seriesPoint) {
			SeriesLabelViewData viewData = CreateSeriesLabelViewData();
			if (viewData == null || !viewData.Calculate(gr, bounds, Series, seriesPoint))
				return null;
			return viewData;
		}
		protected internal override GraphicsCommand CreateGraphicsCommand(SeriesPointViewData data) {
			return null;
		}		
	}
}
