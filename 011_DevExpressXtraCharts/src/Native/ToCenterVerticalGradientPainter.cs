/*
 * Supplies the top-side and bottom-side brushes and commands that CenterVerticalGradientPainter
 * requests, each one a Vertical gradient running top to bottom. The top side goes from color to
 * color2 and the bottom side from color2 to color. When the top rect sits directly above the
 * bottom one, color2 meets at their shared edge and color lies at the outer top and bottom edges.
 * This is the reverse of FromCenterVerticalGradientPainter, and each command overload follows its
 * side's order.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class ToCenterVerticalGradientPainter : CenterVerticalGradientPainter {
		protected override Brush CreateTopBrush(Rectangle rect, Color color, Color color2) {
			// Example: color Yellow and color2 Black make this rect Yellow at its top edge and
			// Black at its bottom edge.
			return new LinearGradientBrush(rect, color, color2, LinearGradientMode.Vertical);
		}
		protected override Brush CreateBottomBrush(Rectangle rect, Color color, Color color2) {
			// Reversed relative to the top brush; with the same colors, this rect runs Black at
			// its top to Yellow at its bottom.
			return new LinearGradientBrush(rect, color2, color, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateTopGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Matches the top brush's order, color then color2, so command output agrees with
			// brush fills.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color, color2, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateTopGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color, color2, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateTopGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color, color2, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateBottomGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			// Matches the bottom brush's order, color2 then color; changing it alone would break
			// the shared middle color.
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color2, color, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateBottomGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color2, color, LinearGradientMode.Vertical);
		}
		protected override GraphicsCommand CreateBottomGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color2, color, LinearGradientMode.Vertical);
		}
	}
}
