/*
 * Supplies the GradientPainter overrides for a diagonal gradient with the first color at the
 * bottom-left and the second at the top-right. Each override passes color2 as the start color and
 * color as the end color, together with LinearGradientMode.BackwardDiagonal. That mode runs from
 * the upper-right corner to the lower-left, so the swapped pair lands color at the lower-left. The
 * brush factory and every command factory share this one order and mode.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class BottomLeftToTopRightGradientPainter : GradientPainter {
		/// <summary>
		/// Spans the polygon's bounding Rect after conversion to Rectangle. Example: color Red and
		/// color2 Blue give Blue at the top-right fading to Red at the bottom-left.
		/// </summary>
		protected override Brush CreateBrush(IPolygon polygon, Color color, Color color2) {
			return new LinearGradientBrush((Rectangle) polygon.Rect, color2, color, LinearGradientMode.BackwardDiagonal);
		}

		/// <summary>
		/// Keeps the same swapped colors and mode as CreateBrush, so command output and brush fills
		/// run the same way; changing only one of them makes the two disagree.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color2, color, LinearGradientMode.BackwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color2, color, LinearGradientMode.BackwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color2, color, LinearGradientMode.BackwardDiagonal);
		}
		/// <summary>
		/// Unlike the quad overload, the vertices come with a separate boundRectangle for the
		/// gradient extent.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(vertices, (PlaneRectangle) boundRectangle, color2, color, LinearGradientMode.BackwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			return new GradientCircleGraphicsCommand(center, radius, color2, color, LinearGradientMode.BackwardDiagonal);
		}
		/// <summary>
		/// The pie's gradient extent comes from the caller's gradientBounds, not from its axes or
		/// angles.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis,
			float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2) {
			return new GradientPieGraphicsCommand(center, majorSemiAxis, minorSemiAxis, startAngle, sweepAngle, depth,
				gradientBounds, color2, color, LinearGradientMode.BackwardDiagonal);
		}
	}
}
