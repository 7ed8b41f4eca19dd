/*
 * Supplies the left-side and right-side brushes and commands that CenterHorizontalGradientPainter
 * requests, each one a Horizontal gradient running left to right. The left side goes from color2
 * to color and the right side from color to color2. When the left rect lies directly beside the
 * right one, color therefore meets at the shared inner edge and color2 sits at both outer edges.
 * The Left and Right command overloads repeat these two color orders.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class FromCenterHorizontalGradientPainter : CenterHorizontalGradientPainter {
		protected override Brush CreateLeftBrush(Rectangle rect, Color color, Color color2) {
			// Example: color White and color2 Navy make this rect Navy at its left edge and White
			// at its right edge.
			return new LinearGradientBrush(rect, color2, color, LinearGradientMode.Horizontal);
		}
		protected override Brush CreateRightBrush(Rectangle rect, Color color, Color color2) {
			// The reverse order of the left brush; with the same colors, this rect runs White on
			// the left to Navy on the right.
			return new LinearGradientBrush(rect, color, color2, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateLeftGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Uses the left brush's order, color2 then color, so commands and brushes shade the
			// left side the same way.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color2, color, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateLeftGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color2, color, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateLeftGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color2, color, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateRightGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Uses the right brush's order, color then color2; swapping it would put color2 on
			// both sides of the center.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color, color2, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateRightGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color, color2, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateRightGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color, color2, LinearGradientMode.Horizontal);
		}
	}
}
