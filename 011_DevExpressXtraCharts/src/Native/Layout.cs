/*
 * Holds per-point layout data for range bars and Gantt tasks. RangeBarSeriesPointLayout passes the
 * bar rectangles to the bar layout and keeps two marker polygons, fixed at construction, that
 * enlarge its hit region. GanttSeriesPointLayout reuses that and adds an array of task link
 * layouts that can be assigned after construction.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Compatibility.System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Commands;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraCharts.Designer.Selection;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraPrinting;
using DevExpress.Utils;
using DevExpress.Data.Native;

namespace DevExpress.XtraCharts.Native {
	public class RangeBarSeriesPointLayout : BarSeriesPointLayout {
		/// <summary>
		/// Both markers are set only in the constructor and exposed read-only.
		/// </summary>
		IPolygon minMarkerPolygon;
		IPolygon maxMarkerPolygon;
		
		public IPolygon MaxMarkerPolygon {
			get { return maxMarkerPolygon; }
		}
		public IPolygon MinMarkerPolygon {
			get { return minMarkerPolygon; }
		}
		
		public RangeBarSeriesPointLayout(ZPlaneRectangle diagramRect, ZPlaneRectangle screenRect, bool gradientRotated, IPolygon minMarkerPolygon, IPolygon maxMarkerPolygon) :
			base(diagramRect, screenRect, gradientRotated) {
			this.minMarkerPolygon = minMarkerPolygon;
			this.maxMarkerPolygon = maxMarkerPolygon;
		}

		/// <summary>
		/// Starts from the bar's own region and unions each marker polygon into it, so a click on
		/// either marker counts as a hit on the point; the temporary marker regions are disposed
		/// right after the union.
		/// </summary>
		public override Region CalculateHitRegion() {
			Region result = base.CalculateHitRegion();
			using (Region markerRegion = GraphicUtils.MakeRegion(minMarkerPolygon))
				result.Union(markerRegion);
			using (Region markerRegion = GraphicUtils.MakeRegion(maxMarkerPolygon))
				result.Union(markerRegion);
			return result;
		}
	}	

	public class GanttSeriesPointLayout : RangeBarSeriesPointLayout {
		/// <summary>
		/// No constructor assigns this, so it stays null until the setter is called.
		/// </summary>
		TaskLinkLayout[] linkLayouts;
		
		public TaskLinkLayout[] LinkLayouts {
			get { return linkLayouts; }
			set { linkLayouts = value; }
		}

		public GanttSeriesPointLayout(ZPlaneRectangle diagramRect, ZPlaneRectangle screenRect, bool gradientRotated, IPolygon minMarkerPolygon, IPolygon maxMarkerPolygon) : 
			base(diagramRect, screenRect, gradientRotated, minMarkerPolygon, maxMarkerPolygon) {
		}
	}
}
