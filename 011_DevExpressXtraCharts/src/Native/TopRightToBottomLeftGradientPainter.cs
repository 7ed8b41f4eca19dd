/*
 * Supplies the GradientPainter overrides for a diagonal gradient with the first color at the
 * top-right and the second at the bottom-left. Each override passes color as the start color and
 * color2 as the end color, together with LinearGradientMode.BackwardDiagonal, which runs from the
 * upper-right corner to the lower-left. The mode matches the named direction, so no swap is
 * needed. It differs from BottomLeftToTopRightGradientPainter only in this unswapped color order.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class TopRightToBottomLeftGradientPainter : GradientPainter {
		protected override Brush CreateBrush(IPolygon polygon, Color color, Color color2) {
			// Spans the polygon's bounding Rect converted to Rectangle. Example: color Red and
			// color2 Blue give Red at the top-right fading to Blue at the bottom-left.
			return new LinearGradientBrush((Rectangle) polygon.Rect, color, color2, LinearGradientMode.BackwardDiagonal);
		}

		/// <summary>
		/// Uses the brush's color order and mode, so every command shades the same way as a direct
		/// brush fill.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color, color2, LinearGradientMode.BackwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color, color2, LinearGradientMode.BackwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color, color2, LinearGradientMode.BackwardDiagonal);
		}
		/// <summary>
		/// The vertex overload takes its gradient extent from boundRectangle, while the quad
		/// overload passes only its vertices.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(vertices, (PlaneRectangle) boundRectangle, color, color2, LinearGradientMode.BackwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			return new GradientCircleGraphicsCommand(center, radius, color, color2, LinearGradientMode.BackwardDiagonal);
		}
		/// <summary>
		/// The pie gets the same unswapped pair and takes its gradient extent from the caller's
		/// gradientBounds.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis,
			float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2) {
			return new GradientPieGraphicsCommand(center, majorSemiAxis, minorSemiAxis, startAngle, sweepAngle, depth,
				gradientBounds, color, color2, LinearGradientMode.BackwardDiagonal);
		}
	}
}
