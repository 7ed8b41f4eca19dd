/*
 * Holds one bar point's rectangle in diagram and screen coordinates with a gradient-rotation flag,
 * and adds the screen rectangle to the base hit region.
 */
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
	public class BarSeriesPointLayout: SeriesPointLayout {
		private ZPlaneRectangle screenRect;
		private ZPlaneRectangle diagramRect;
		private bool gradientRotated;

		public ZPlaneRectangle DiagramRect { get { return diagramRect; } }
		public ZPlaneRectangle ScreenRect { get { return screenRect; } }
		public bool GradientRotated { get  { return gradientRotated; } }

		public BarSeriesPointLayout(ZPlaneRectangle diagramRect, ZPlaneRectangle screenRect, bool gradientRotated) {
			this.diagramRect = diagramRect;
			this.screenRect = screenRect;
			this.gradientRotated = gradientRotated;
		}

		public override System.Drawing.Region CalculateHitRegion() {
			Region hitRegion = base.CalculateHitRegion();
			// The screen rectangle is converted to an integer Rectangle, and its temporary Region
			// is disposed once merged into hitRegion.
			using (Region barRegion = new Region((Rectangle)screenRect))
				hitRegion.Union(barRegion);
			return hitRegion;
		}
	}
}
