/*
 * Supplies the left-side and right-side brushes and commands that CenterHorizontalGradientPainter
 * requests, each one a Horizontal gradient running left to right. The left side goes from color to
 * color2 and the right side from color2 to color. When the left rect lies directly beside the
 * right one, color2 meets at the shared inner edge and color sits at both outer edges. This is the
 * reverse of FromCenterHorizontalGradientPainter, and every command overload follows its side's
 * order.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class ToCenterHorizontalGradientPainter : CenterHorizontalGradientPainter {
		protected override Brush CreateLeftBrush(Rectangle rect, Color color, Color color2) {
			// Example: color White and color2 Navy make this rect White at its left edge and Navy
			// at its right edge.
			return new LinearGradientBrush(rect, color, color2, LinearGradientMode.Horizontal);
		}
		protected override Brush CreateRightBrush(Rectangle rect, Color color, Color color2) {
			// Reversed relative to the left brush; with the same colors, this rect runs Navy on
			// the left to White on the right.
			return new LinearGradientBrush(rect, color2, color, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateLeftGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Matches the left brush's order, color then color2, so command output and brush fills
			// agree.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color, color2, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateLeftGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color, color2, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateLeftGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color, color2, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateRightGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Matches the right brush's order, color2 then color; keeping both sides in step is
			// what makes color2 meet in the middle.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color2, color, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateRightGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color2, color, LinearGradientMode.Horizontal);
		}
		protected override GraphicsCommand CreateRightGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color2, color, LinearGradientMode.Horizontal);
		}
	}
}
