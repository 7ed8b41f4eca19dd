/*
 * Supplies the top-side and bottom-side brushes and commands that CenterVerticalGradientPainter
 * requests, each one a Vertical gradient running top to bottom. The top side goes from color2 to
 * color and the bottom side from color to color2. When the top rect sits directly above the bottom
 * one, color meets at their shared edge and color2 sits at the outer top and bottom edges. The
 * command overloads copy each side's color order.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class FromCenterVerticalGradientPainter : CenterVerticalGradientPainter {
		protected override Brush CreateTopBrush(Rectangle rect, Color color, Color color2) {
			// Example: color Yellow and color2 Black make this rect Black at its top edge and
			// Yellow at its bottom edge.
			return new LinearGradientBrush(rect, color2, color, LinearGradientMode.Vertical);
		}
		protected override Brush CreateBottomBrush(Rectangle rect, Color color, Color color2) {
			// Reverses the top brush; with the same colors, this rect runs Yellow at its top to
			// Black at its bottom.
			return new LinearGradientBrush(rect, color, color2, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateTopGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Copies the top brush's order, color2 then color, so command and brush output agree.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color2, color, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateTopGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color2, color, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateTopGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color2, color, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateBottomGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Copies the bottom brush's order, color then color2; reversing it alone would put
			// color2 on both sides of the shared edge.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color, color2, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateBottomGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color, color2, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateBottomGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color, color2, LinearGradientMode.Vertical);
		}
	}
}
