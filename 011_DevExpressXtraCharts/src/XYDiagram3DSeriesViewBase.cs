/*
 * Base for series views on a 3D XY diagram. It allows date-time values and supplies defaults for
 * derived views to override: no point layout, no whole-series command and a depth of negative
 * infinity.
 */
using System.Drawing.Drawing2D;
using DevExpress.XtraCharts.Native;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraCharts {
	public abstract class XYDiagram3DSeriesViewBase : SeriesViewBase {
		protected internal override bool DateTimeValuesSupported {
			get { return true; }
		}
		protected XYDiagram3DSeriesViewBase() : base() { }
		/// <summary>
		/// Returns null when the view creates no label view data or when Calculate fails for this
		/// point. Otherwise it returns the calculated data.
		/// </summary>
		protected internal SeriesLabelViewData CalculateSeriesLabelViewData(INativeGraphics gr, XYDiagram3DCoordsCalculator coordsCalculator, SeriesPoint seriesPoint) {
			SeriesLabelViewData result = CreateSeriesLabelViewData();
			if (result != null) {
				if (!result.Calculate(gr, coordsCalculator, Series, seriesPoint))
					return null;
			}
			return result;
		}
		protected internal virtual SeriesPointLayout CalculateSeriesPointLayout(XYDiagram3DCoordsCalculator coordsCalculator, SeriesPointViewData viewData) {
			return null;
		}
		protected internal virtual GraphicsCommand CreateWholeSeriesGraphicsCommand(SeriesViewData viewData) {
			return null;
		}
		protected internal virtual double GetSeriesDepth() {
			return double.NegativeInfinity;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
		}
	}
}
