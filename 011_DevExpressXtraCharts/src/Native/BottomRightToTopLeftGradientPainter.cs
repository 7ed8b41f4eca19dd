/*
 * Supplies the GradientPainter overrides for a diagonal gradient with the first color at the
 * bottom-right and the second at the top-left. Each override passes color2 as the start color and
 * color as the end color, together with LinearGradientMode.ForwardDiagonal. That mode runs from
 * the upper-left corner to the lower-right, so the swapped pair lands color at the lower-right.
 * The brush and all command factories keep this order so that every shape shades the same way.
 */
namespace DevExpress.XtraCharts.Native {
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class BottomRightToTopLeftGradientPainter : GradientPainter {
		/// <summary>
		/// Spans the polygon's bounding Rect converted to Rectangle. Example: color Green and
		/// color2 White give White at the top-left fading to Green at the bottom-right.
		/// </summary>
		protected override Brush CreateBrush(IPolygon polygon, Color color, Color color2) {
			return new LinearGradientBrush((Rectangle) polygon.Rect, color2, color, LinearGradientMode.ForwardDiagonal);
		}

		/// <summary>
		/// Mirrors CreateBrush's color order and mode; if one is changed alone, shapes drawn by
		/// command and by brush point opposite ways.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand((PlaneRectangle) rect, color2, color, LinearGradientMode.ForwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return new GradientRectangleGraphicsCommand(rect, color2, color, LinearGradientMode.ForwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(quad.GetVertices(), color2, color, LinearGradientMode.ForwardDiagonal);
		}
		/// <summary>
		/// The vertex overload gets its gradient extent from boundRectangle, while the quad
		/// overload passes only its vertices.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(vertices, (PlaneRectangle) boundRectangle, color2, color, LinearGradientMode.ForwardDiagonal);
		}
		protected override GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			return new GradientCircleGraphicsCommand(center, radius, color2, color, LinearGradientMode.ForwardDiagonal);
		}
		/// <summary>
		/// The pie shades across the caller's gradientBounds rather than a box derived from its own
		/// axes.
		/// </summary>
		protected override GraphicsCommand CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis,
			float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2) {
			return new GradientPieGraphicsCommand(center, majorSemiAxis, minorSemiAxis, startAngle, sweepAngle, depth,
				gradientBounds, color2, color, LinearGradientMode.ForwardDiagonal);
		}
	}
}
