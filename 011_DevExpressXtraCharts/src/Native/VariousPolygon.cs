/*
 * Represents an arbitrary polygon: the outline path and border follow the vertex array, while the
 * fill uses both the vertices and the separately supplied rectangle; the shadow is built from the
 * whole object.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native {
	public class VariousPolygon : IPolygon {
		ZPlaneRectangle rect;
		DiagramPoint[] points;

		public ZPlaneRectangle Rect { get { return rect; } set { rect = value; } }
		/// <summary>
		/// Same value as Rect under another name.
		/// </summary>
		public ZPlaneRectangle EllipseRect { get { return Rect; } }
		public DiagramPoint[] Vertices { get { return points; } }

		/// <summary>
		/// Points and rect are stored as given; nothing checks that the rectangle bounds the
		/// points.
		/// </summary>
		public VariousPolygon(DiagramPoint[] points, ZPlaneRectangle rect) {
			this.rect = rect;
			this.points = points;
		}
		public GraphicsPath GetPath() {
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(DiagramPoint.Convert(points));
			return path;
		}
		public GraphicsCommand CreateGraphicsCommandForShadow(Shadow shadow, int shadowSize) {
			return shadow.CreateGraphicsCommand(this, shadowSize);
		}
		public GraphicsCommand CreateGraphicsCommand(FillOptionsBase fillOptions, Color color, Color color2, Color borderColor, int borderThickness) {
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(fillOptions.CreateGraphicsCommand(points, rect, color, color2));
			if (borderThickness > 0)
				command.AddChildCommand(new BoundedPolygonGraphicsCommand(points, borderColor, borderThickness));
			return command;
		}
	}
}
