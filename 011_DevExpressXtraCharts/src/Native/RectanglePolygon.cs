/*
 * Wraps a rectangle as a drawable shape whose outline path, shadow, fill and border commands are
 * all built from that one rectangle; the fill and border go into one container command.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native {
	public class RectanglePolygon : IPolygon {
		ZPlaneRectangle rect;

		public ZPlaneRectangle Rect { get { return rect; } set { rect = value; } }
		/// <summary>
		/// A rectangle exposes no vertex list, so this returns null.
		/// </summary>
		public DiagramPoint[] Vertices { get { return null; } }

		public RectanglePolygon(ZPlaneRectangle rect) {
			this.rect = rect;
		}
		public GraphicsPath GetPath() {
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(rect);
			return path;
		}
		public GraphicsCommand CreateGraphicsCommandForShadow(Shadow shadow, int shadowSize) {
			return shadow.CreateGraphicsCommand(rect, shadowSize);
		}
		public GraphicsCommand CreateGraphicsCommand(FillOptionsBase fillOptions, Color color, Color color2, Color borderColor, int borderThickness) {
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(fillOptions.CreateGraphicsCommand(rect, color, color2));				
			// A zero or negative thickness produces only the fill, with no border command.
			if (borderThickness > 0)
				command.AddChildCommand(new BoundedRectangleGraphicsCommand(rect, borderColor, borderThickness));
			return command;
		}
	}
}
