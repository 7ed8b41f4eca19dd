/*
 * Represents a circle as a drawable shape: the outline path is an arc inside a rounded bounding
 * rectangle, while the shadow, fill and border commands use the stored center and radius directly.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native {
	public class CirclePolygon : IPolygon {
		ZPlaneRectangle rect;
		PointF center;
		float radius; 

		public ZPlaneRectangle Rect { get { return rect; } set { rect = value; } }
		public DiagramPoint[] Vertices { get { return null; } }

		public CirclePolygon(PointF center, float radius) {
			this.center = center;
			this.radius = radius;
			DiagramPoint endPoint = center;
			// Growing a zero-size rectangle at the center by the radius on each side yields a
			// square whose sides are twice the radius.
			rect = new ZPlaneRectangle(endPoint, endPoint).Inflate(radius, radius).Round();
		}
		public GraphicsPath GetPath() {
			GraphicsPath path = new GraphicsPath();
			// A zero radius leaves an empty rectangle, so no arc is added.
			if (rect.Width > 0 && rect.Height > 0)
				path.AddArc(rect, 0, 360);
			return path;
		}
		public GraphicsCommand CreateGraphicsCommandForShadow(Shadow shadow, int shadowSize) {
			return shadow.CreateGraphicsCommand(center, radius, shadowSize);
		}
		public GraphicsCommand CreateGraphicsCommand(FillOptionsBase fillOptions, Color color, Color color2, Color borderColor, int borderThickness) {
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(fillOptions.CreateGraphicsCommand(center, radius, color, color2));
			if (borderThickness > 0)
				command.AddChildCommand(new BoundedCircleGraphicsCommand(center, radius, borderColor, borderThickness));
			return command;
		}
	}
}
