// Stand-in for the DevExpress.XtraCharts drawing core that 011's painters and commands hand their
// work to: the gradient painter bases (the fill step the painters give their colours and gradient
// modes to), the rectangle, polygon, pie, text and line commands, and the fill, shadow, line-style
// and border settings. GDI+ only; written from 011's calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native {
	#region painters
	/// <summary>
	/// A linear painter: one brush or command over the whole shape, as the subclass builds it.
	/// </summary>
	public abstract class GradientPainter : IGradientPainter {
		protected abstract Brush CreateBrush(IPolygon polygon, Color color, Color color2);
		protected abstract GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		protected abstract GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2);
		protected abstract GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2);
		protected abstract GraphicsCommand CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis, float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2);
		public void FillPolygon(Graphics gr, IPolygon polygon, Color color, Color color2) {
			using(Brush brush = CreateBrush(polygon, color, color2))
			using(GraphicsPath path = polygon.GetPath())
				gr.FillPath(brush, path);
		}
		GraphicsCommand IGradientPainter.CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return CreateGraphicsCommand3D(rect, color, color2);
		}
		GraphicsCommand IGradientPainter.CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return CreateGraphicsCommand3D(quad, color, color2);
		}
		GraphicsCommand IGradientPainter.CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return CreateGraphicsCommand(rect, color, color2);
		}
		GraphicsCommand IGradientPainter.CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2) {
			return CreateGraphicsCommand(vertices, boundRectangle, color, color2);
		}
		GraphicsCommand IGradientPainter.CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			return CreateGraphicsCommand(center, radius, color, color2);
		}
		GraphicsCommand IGradientPainter.CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis, float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2) {
			return CreateGraphicsCommand(center, majorSemiAxis, minorSemiAxis, startAngle, sweepAngle, depth, gradientBounds, color, color2);
		}
	}

	/// <summary>
	/// A two-piece painter: the shape's bounds are cut in two halves (first and second), each
	/// filled by the subclass' brush or command; shapes other than rectangles are clipped to their
	/// outline.
	/// </summary>
	public abstract class CenterGradientPainterBase : IGradientPainter {
		protected abstract bool Vertical { get; }
		protected abstract Brush CreateFirstBrush(Rectangle rect, Color color, Color color2);
		protected abstract Brush CreateSecondBrush(Rectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateFirstGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateSecondGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateFirstGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateSecondGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateFirstGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		protected abstract GraphicsCommand CreateSecondGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		Rectangle[] Split(Rectangle rect) {
			if(Vertical) {
				int half = rect.Height / 2;
				return new Rectangle[] { new Rectangle(rect.X, rect.Y, rect.Width, half), new Rectangle(rect.X, rect.Y + half, rect.Width, rect.Height - half) };
			}
			int halfWidth = rect.Width / 2;
			return new Rectangle[] { new Rectangle(rect.X, rect.Y, halfWidth, rect.Height), new Rectangle(rect.X + halfWidth, rect.Y, rect.Width - halfWidth, rect.Height) };
		}
		ZPlaneRectangle[] Split(ZPlaneRectangle rect) {
			if(Vertical)
				return new ZPlaneRectangle[] { new ZPlaneRectangle(rect.Location, rect.Width, rect.Height / 2),
					new ZPlaneRectangle(new DiagramPoint(rect.Left, rect.Top + rect.Height / 2, rect.Location.Z), rect.Width, rect.Height / 2) };
			return new ZPlaneRectangle[] { new ZPlaneRectangle(rect.Location, rect.Width / 2, rect.Height),
				new ZPlaneRectangle(new DiagramPoint(rect.Left + rect.Width / 2, rect.Top, rect.Location.Z), rect.Width / 2, rect.Height) };
		}
		public void FillPolygon(Graphics gr, IPolygon polygon, Color color, Color color2) {
			Rectangle[] halves = Split((Rectangle)polygon.Rect);
			GraphicsState state = gr.Save();
			try {
				using(GraphicsPath path = polygon.GetPath())
					gr.SetClip(path, CombineMode.Intersect);
				using(Brush brush = CreateFirstBrush(halves[0], color, color2))
					gr.FillRectangle(brush, halves[0]);
				using(Brush brush = CreateSecondBrush(halves[1], color, color2))
					gr.FillRectangle(brush, halves[1]);
			}
			finally {
				gr.Restore(state);
			}
		}
		GraphicsCommand CreateHalvesCommand(ZPlaneRectangle rect, Color color, Color color2) {
			ZPlaneRectangle[] halves = Split(rect);
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(CreateFirstGraphicsCommand(halves[0], color, color2));
			command.AddChildCommand(CreateSecondGraphicsCommand(halves[1], color, color2));
			return command;
		}
		GraphicsCommand CreateClippedCommand(GraphicsPath outline, ZPlaneRectangle bounds, Color color, Color color2) {
			GraphicsCommand command = new IntersectClippingGraphicsCommand(new Region(outline));
			outline.Dispose();
			command.AddChildCommand(CreateHalvesCommand(bounds, color, color2));
			return command;
		}
		public GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return CreateHalvesCommand(rect, color, color2);
		}
		public GraphicsCommand CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(CreateFirstGraphicsCommand3D(rect, color, color2));
			command.AddChildCommand(CreateSecondGraphicsCommand3D(rect, color, color2));
			return command;
		}
		public GraphicsCommand CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			GraphicsCommand command = new ContainerGraphicsCommand();
			command.AddChildCommand(CreateFirstGraphicsCommand3D(Vertical ? quad.TopHalf : quad.LeftHalf, color, color2));
			command.AddChildCommand(CreateSecondGraphicsCommand3D(Vertical ? quad.BottomHalf : quad.RightHalf, color, color2));
			return command;
		}
		public GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2) {
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(DiagramPoint.Convert(vertices));
			return CreateClippedCommand(path, boundRectangle, color, color2);
		}
		public GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			RectangleF bounds = RectangleF.Inflate(new RectangleF(center, SizeF.Empty), radius, radius);
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(bounds);
			return CreateClippedCommand(path, bounds, color, color2);
		}
		public GraphicsCommand CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis, float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2) {
			GraphicsPath path = new GraphicsPath();
			path.AddPie(center.X - majorSemiAxis, center.Y - minorSemiAxis, majorSemiAxis * 2, minorSemiAxis * 2, startAngle, sweepAngle);
			return CreateClippedCommand(path, gradientBounds, color, color2);
		}
	}
	public abstract class CenterHorizontalGradientPainter : CenterGradientPainterBase {
		protected override bool Vertical { get { return false; } }
		protected abstract Brush CreateLeftBrush(Rectangle rect, Color color, Color color2);
		protected abstract Brush CreateRightBrush(Rectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateLeftGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateRightGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateLeftGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateRightGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateLeftGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		protected abstract GraphicsCommand CreateRightGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		protected override Brush CreateFirstBrush(Rectangle rect, Color color, Color color2) { return CreateLeftBrush(rect, color, color2); }
		protected override Brush CreateSecondBrush(Rectangle rect, Color color, Color color2) { return CreateRightBrush(rect, color, color2); }
		protected override GraphicsCommand CreateFirstGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) { return CreateLeftGraphicsCommand(rect, color, color2); }
		protected override GraphicsCommand CreateSecondGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) { return CreateRightGraphicsCommand(rect, color, color2); }
		protected override GraphicsCommand CreateFirstGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) { return CreateLeftGraphicsCommand3D(rect, color, color2); }
		protected override GraphicsCommand CreateSecondGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) { return CreateRightGraphicsCommand3D(rect, color, color2); }
		protected override GraphicsCommand CreateFirstGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) { return CreateLeftGraphicsCommand3D(quad, color, color2); }
		protected override GraphicsCommand CreateSecondGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) { return CreateRightGraphicsCommand3D(quad, color, color2); }
	}
	public abstract class CenterVerticalGradientPainter : CenterGradientPainterBase {
		protected override bool Vertical { get { return true; } }
		protected abstract Brush CreateTopBrush(Rectangle rect, Color color, Color color2);
		protected abstract Brush CreateBottomBrush(Rectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateTopGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateBottomGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateTopGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateBottomGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		protected abstract GraphicsCommand CreateTopGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		protected abstract GraphicsCommand CreateBottomGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		protected override Brush CreateFirstBrush(Rectangle rect, Color color, Color color2) { return CreateTopBrush(rect, color, color2); }
		protected override Brush CreateSecondBrush(Rectangle rect, Color color, Color color2) { return CreateBottomBrush(rect, color, color2); }
		protected override GraphicsCommand CreateFirstGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) { return CreateTopGraphicsCommand(rect, color, color2); }
		protected override GraphicsCommand CreateSecondGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) { return CreateBottomGraphicsCommand(rect, color, color2); }
		protected override GraphicsCommand CreateFirstGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) { return CreateTopGraphicsCommand3D(rect, color, color2); }
		protected override GraphicsCommand CreateSecondGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) { return CreateBottomGraphicsCommand3D(rect, color, color2); }
		protected override GraphicsCommand CreateFirstGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) { return CreateTopGraphicsCommand3D(quad, color, color2); }
		protected override GraphicsCommand CreateSecondGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) { return CreateBottomGraphicsCommand3D(quad, color, color2); }
	}

	/// <summary>
	/// A radial painter: a path gradient from the subclass' centre colour to its surround colour.
	/// </summary>
	public abstract class RadialGradientPainter : IGradientPainter {
		protected abstract Color GetCenterColor(Color color1, Color color2);
		protected abstract Color GetSurroundColor(Color color1, Color color2);
		GraphicsCommand CreateCommand(DiagramPoint[] outline, Color color, Color color2) {
			return new PathGradientGraphicsCommand(outline, GetCenterColor(color, color2), GetSurroundColor(color, color2));
		}
		public void FillPolygon(Graphics gr, IPolygon polygon, Color color, Color color2) {
			using(GraphicsPath path = polygon.GetPath())
			using(PathGradientBrush brush = new PathGradientBrush(path)) {
				brush.CenterColor = GetCenterColor(color, color2);
				brush.SurroundColors = new Color[] { GetSurroundColor(color, color2) };
				gr.FillPath(brush, path);
			}
		}
		public GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return CreateCommand(rect.GetVertices(), color, color2);
		}
		public GraphicsCommand CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2) {
			return CreateCommand(rect.GetVertices(), color, color2);
		}
		public GraphicsCommand CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2) {
			return CreateCommand(quad.GetVertices(), color, color2);
		}
		public GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2) {
			return CreateCommand(vertices, color, color2);
		}
		public GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			return new CenterGradientCircleGraphicsCommand(center, radius, GetCenterColor(color, color2), GetSurroundColor(color, color2));
		}
		public GraphicsCommand CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis, float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2) {
			using(GraphicsPath path = new GraphicsPath()) {
				path.AddPie(center.X - majorSemiAxis, center.Y - minorSemiAxis, majorSemiAxis * 2, minorSemiAxis * 2, startAngle, sweepAngle);
				path.Flatten();
				PointF[] points = path.PathPoints;
				DiagramPoint[] outline = new DiagramPoint[points.Length];
				for(int i = 0; i < points.Length; i++)
					outline[i] = points[i];
				return CreateCommand(outline, color, color2);
			}
		}
	}
	/// <summary>
	/// The painter of a gradient mode (as the fill options pick it). The fragment holds the painters
	/// of the diagonal, centre and radial modes; the plain top/bottom/left/right ones are not in it.
	/// </summary>
	public static class GradientPainters {
		public static IGradientPainter Get(RectangleGradientMode mode) {
			switch(mode) {
				case RectangleGradientMode.BottomLeftToTopRight: return new BottomLeftToTopRightGradientPainter();
				case RectangleGradientMode.BottomRightToTopLeft: return new BottomRightToTopLeftGradientPainter();
				case RectangleGradientMode.TopRightToBottomLeft: return new TopRightToBottomLeftGradientPainter();
				case RectangleGradientMode.FromCenterHorizontal: return new FromCenterHorizontalGradientPainter();
				case RectangleGradientMode.ToCenterHorizontal: return new ToCenterHorizontalGradientPainter();
				case RectangleGradientMode.FromCenterVertical: return new FromCenterVerticalGradientPainter();
				case RectangleGradientMode.ToCenterVertical: return new ToCenterVerticalGradientPainter();
				// Any mode left out of this switch throws NotSupportedException in this stub, the
				// straight modes such as TopToBottom among them. In the library, the gradient fill
				// options draw every RectangleGradientMode value.
				default: throw new NotSupportedException(mode.ToString());
			}
		}
		public static IGradientPainter Get(PolygonGradientMode mode) {
			switch(mode) {
				case PolygonGradientMode.FromCenter: return new FromCenterGradientPainter();
				case PolygonGradientMode.ToCenter: return new ToCenterGradientPainter();
				default: return Get((RectangleGradientMode)mode);
			}
		}
	}
	#endregion

	#region commands
	/// <summary>
	/// The screen outline of a plane rectangle: its X and Y, the Z dropped.
	/// </summary>
	internal static class PlaneOutline {
		public static PointF[] Get(PlaneRectangle rect) {
			return DiagramPoint.Convert(rect.GetVertices());
		}
		public static RectangleF Bounds(PointF[] points) {
			float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
			foreach(PointF p in points) {
				left = Math.Min(left, p.X);
				top = Math.Min(top, p.Y);
				right = Math.Max(right, p.X);
				bottom = Math.Max(bottom, p.Y);
			}
			return RectangleF.FromLTRB(left, top, right, bottom);
		}
	}
	public class GradientRectangleGraphicsCommand : GraphicsCommand {
		PlaneRectangle rect;
		Color color, color2;
		LinearGradientMode mode;
		public GradientRectangleGraphicsCommand(PlaneRectangle rect, Color color, Color color2, LinearGradientMode mode) {
			this.rect = rect;
			this.color = color;
			this.color2 = color2;
			this.mode = mode;
		}
		protected override void ExecuteInternal(Graphics gr) {
			PointF[] points = PlaneOutline.Get(rect);
			RectangleF bounds = PlaneOutline.Bounds(points);
			if(bounds.Width <= 0 || bounds.Height <= 0)
				return;
			using(Brush brush = new LinearGradientBrush(bounds, color, color2, mode))
				gr.FillPolygon(brush, points);
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class GradientPolygonGraphicsCommand : GraphicsCommand {
		DiagramPoint[] vertices;
		PlaneRectangle boundRectangle;
		Color color, color2;
		LinearGradientMode mode;
		public GradientPolygonGraphicsCommand(DiagramPoint[] vertices, Color color, Color color2, LinearGradientMode mode) : this(vertices, null, color, color2, mode) {
		}
		public GradientPolygonGraphicsCommand(DiagramPoint[] vertices, PlaneRectangle boundRectangle, Color color, Color color2, LinearGradientMode mode) {
			this.vertices = vertices;
			this.boundRectangle = boundRectangle;
			this.color = color;
			this.color2 = color2;
			this.mode = mode;
		}
		protected override void ExecuteInternal(Graphics gr) {
			PointF[] points = DiagramPoint.Convert(vertices);
			RectangleF bounds = PlaneOutline.Bounds(boundRectangle != null ? PlaneOutline.Get(boundRectangle) : points);
			if(bounds.Width <= 0 || bounds.Height <= 0)
				return;
			using(Brush brush = new LinearGradientBrush(bounds, color, color2, mode))
				gr.FillPolygon(brush, points);
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	/// <summary>
	/// An elliptical sector (angles in degrees, GDI+ sense) filled with a linear gradient over the
	/// given bounds; depth is for 3-D drawing, which GDI+ here leaves out.
	/// </summary>
	public class GradientPieGraphicsCommand : GraphicsCommand {
		RectangleF ellipse;
		float startAngle, sweepAngle;
		RectangleF gradientBounds;
		Color color, color2;
		LinearGradientMode mode;
		public GradientPieGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis, float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2, LinearGradientMode mode) {
			ellipse = new RectangleF(center.X - majorSemiAxis, center.Y - minorSemiAxis, majorSemiAxis * 2, minorSemiAxis * 2);
			this.startAngle = startAngle;
			this.sweepAngle = sweepAngle;
			this.gradientBounds = gradientBounds;
			this.color = color;
			this.color2 = color2;
			this.mode = mode;
		}
		protected override void ExecuteInternal(Graphics gr) {
			if(gradientBounds.Width <= 0 || gradientBounds.Height <= 0 || ellipse.Width <= 0 || ellipse.Height <= 0)
				return;
			using(Brush brush = new LinearGradientBrush(gradientBounds, color, color2, mode))
				gr.FillPie(brush, ellipse.X, ellipse.Y, ellipse.Width, ellipse.Height, startAngle, sweepAngle);
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class PathGradientGraphicsCommand : GraphicsCommand {
		DiagramPoint[] outline;
		Color centerColor, surroundColor;
		public PathGradientGraphicsCommand(DiagramPoint[] outline, Color centerColor, Color surroundColor) {
			this.outline = outline;
			this.centerColor = centerColor;
			this.surroundColor = surroundColor;
		}
		protected override void ExecuteInternal(Graphics gr) {
			PointF[] points = DiagramPoint.Convert(outline);
			using(PathGradientBrush brush = new PathGradientBrush(points)) {
				brush.CenterColor = centerColor;
				brush.SurroundColors = new Color[] { surroundColor };
				gr.FillPolygon(brush, points);
			}
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class SolidRectangleGraphicsCommand : GraphicsCommand {
		ZPlaneRectangle rect;
		Color color;
		public SolidRectangleGraphicsCommand(ZPlaneRectangle rect, Color color) {
			this.rect = rect;
			this.color = color;
		}
		protected override void ExecuteInternal(Graphics gr) {
			using(Brush brush = new SolidBrush(color))
				gr.FillRectangle(brush, (RectangleF)rect);
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class BoundedRectangleGraphicsCommand : GraphicsCommand {
		ZPlaneRectangle rect;
		Color color;
		int thickness;
		public BoundedRectangleGraphicsCommand(ZPlaneRectangle rect, Color color, int thickness) {
			this.rect = rect;
			this.color = color;
			this.thickness = thickness;
		}
		protected override void ExecuteInternal(Graphics gr) {
			RectangleF r = rect;
			using(Pen pen = new Pen(color, thickness))
				gr.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class BoundedPolygonGraphicsCommand : GraphicsCommand {
		DiagramPoint[] points;
		Color color;
		int thickness;
		public BoundedPolygonGraphicsCommand(DiagramPoint[] points, Color color, int thickness) {
			this.points = points;
			this.color = color;
			this.thickness = thickness;
		}
		protected override void ExecuteInternal(Graphics gr) {
			using(Pen pen = new Pen(color, thickness))
				gr.DrawPolygon(pen, DiagramPoint.Convert(points));
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class PolylineGraphicsCommand : GraphicsCommand {
		DiagramPoint[] points;
		Color color;
		int thickness;
		LineCap startCap, endCap;
		public PolylineGraphicsCommand(DiagramPoint[] points, Color color, int thickness, LineCap startCap, LineCap endCap) {
			this.points = points;
			this.color = color;
			this.thickness = thickness;
			this.startCap = startCap;
			this.endCap = endCap;
		}
		protected override void ExecuteInternal(Graphics gr) {
			using(Pen pen = new Pen(color, thickness)) {
				pen.StartCap = startCap;
				pen.EndCap = endCap;
				gr.DrawLines(pen, DiagramPoint.Convert(points));
			}
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class BoundedEllipseGraphicsCommand : EllipseGraphicsCommand {
		Color color;
		int thickness;
		public BoundedEllipseGraphicsCommand(PointF center, float semiAxis1, float semiAxis2, Color color, int thickness) : base(center, semiAxis1, semiAxis2) {
			this.color = color;
			this.thickness = thickness;
		}
		protected override void ExecuteInternal(Graphics gr) {
			using(Pen pen = new Pen(color, thickness))
				gr.DrawEllipse(pen, BoundRectangle);
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	public class PolygonAntialiasingGraphicsCommand : AntialiasingGraphicsCommand {
	}
	public class BoundedTextGraphicsCommand : GraphicsCommand {
		string text;
		NativeFont font;
		Color color;
		RectangleF bounds;
		StringAlignment alignment, lineAlignment;
		public BoundedTextGraphicsCommand(string text, NativeFont font, Color color, bool antialiasing, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment) {
			this.text = text;
			this.font = font;
			this.color = color;
			this.bounds = bounds;
			this.alignment = alignment;
			this.lineAlignment = lineAlignment;
		}
		protected override void ExecuteInternal(Graphics gr) {
			using(Brush brush = new SolidBrush(color))
			using(StringFormat format = new StringFormat()) {
				format.Alignment = alignment;
				format.LineAlignment = lineAlignment;
				gr.DrawString(text, font.Font, brush, bounds, format);
			}
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
	#endregion

	/// <summary>
	/// A GDI+ font as the native graphics measure and draw it.
	/// </summary>
	public class NativeFont {
		Font font;
		public NativeFont(Font font) {
			this.font = font;
		}
		public Font Font { get { return font; } }
	}
	public class NativeFontDisposable : NativeFont, IDisposable {
		public NativeFontDisposable(Font font) : base(font) {
		}
		public NativeFontDisposable(FontFamily family, float emSize) : base(new Font(family, emSize)) {
		}
		public void Dispose() {
			Font.Dispose();
		}
	}
}

namespace DevExpress.XtraCharts {
	using DevExpress.XtraCharts.Native;

	#region fill options and styles
	/// <summary>
	/// How a shape is filled: the options build the fill command for a rectangle, a polygon or a
	/// circle.
	/// </summary>
	public abstract class FillOptionsBase : ChartElement {
		protected FillOptionsBase(ChartElement owner) : base(owner) {
		}
		protected internal abstract GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		protected internal abstract GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle rect, Color color, Color color2);
		protected internal abstract GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2);
	}
	public class SolidFillOptions : FillOptionsBase {
		public SolidFillOptions(ChartElement owner) : base(owner) {
		}
		protected internal override GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return new SolidRectangleGraphicsCommand(rect, color);
		}
		protected internal override GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle rect, Color color, Color color2) {
			return new GradientPolygonGraphicsCommand(vertices, color, color, LinearGradientMode.Vertical);
		}
		protected internal override GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			return new SolidCircleGraphicsCommand(center, radius, color);
		}
	}
	/// <summary>
	/// A gradient fill: the painter of the chosen mode makes the command.
	/// </summary>
	public class GradientFillOptions : FillOptionsBase {
		IGradientPainter painter;
		public GradientFillOptions(ChartElement owner, IGradientPainter painter) : base(owner) {
			this.painter = painter;
		}
		public IGradientPainter Painter { get { return painter; } }
		protected internal override GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2) {
			return painter.CreateGraphicsCommand(rect, color, color2);
		}
		protected internal override GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle rect, Color color, Color color2) {
			return painter.CreateGraphicsCommand(vertices, rect, color, color2);
		}
		protected internal override GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2) {
			return painter.CreateGraphicsCommand(center, radius, color, color2);
		}
	}

	public abstract class FillStyleBase : ChartElement {
		FillMode fillMode = FillMode.Solid;
		FillOptionsBase options;
		protected FillStyleBase(ChartElement owner) : base(owner) {
			options = new SolidFillOptions(this);
		}
		public FillMode FillMode { get { return fillMode; } set { Changing(); fillMode = value; Changed(); } }
		public FillOptionsBase Options { get { return options; } }
		public void SetOptions(FillMode fillMode, FillOptionsBase options) {
			this.fillMode = fillMode;
			this.options = options;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			FillStyleBase style = obj as FillStyleBase;
			if(style == null)
				return;
			fillMode = style.fillMode;
			options = style.options;
		}
	}
	public class PolygonFillStyle : FillStyleBase {
		public PolygonFillStyle(ChartElement owner) : base(owner) {
		}
	}
	public class PolygonFillStyle3D : FillStyleBase {
		public PolygonFillStyle3D(ChartElement owner) : base(owner) {
		}
		public new FillMode3D FillMode { get { return (FillMode3D)base.FillMode; } set { base.FillMode = (FillMode)value; } }
	}
	public abstract class RectangleFillStyleBase : FillStyleBase {
		protected RectangleFillStyleBase(ChartElement owner) : base(owner) {
		}
	}
	public class RectangleFillStyle : RectangleFillStyleBase {
		public RectangleFillStyle(ChartElement owner) : base(owner) {
		}
	}
	public class RectangleFillStyle3D : RectangleFillStyleBase {
		public RectangleFillStyle3D(ChartElement owner) : base(owner) {
		}
		public new FillMode3D FillMode { get { return (FillMode3D)base.FillMode; } set { base.FillMode = (FillMode)value; } }
		/// <summary>
		/// The fill of a plane: solid in the colour, or a top-to-bottom gradient.
		/// </summary>
		internal GraphicsCommand CreateGraphicsCommand(PlaneRectangle rect, Color color, Color color2) {
			// This stub never reads the style's Options, so a 3-D plane gradient always runs top
			// to bottom. In the library, the GradientMode of the style's gradient fill options
			// sets the direction.
			return new GradientRectangleGraphicsCommand(rect, color, FillMode == FillMode3D.Gradient ? color2 : color, LinearGradientMode.Vertical);
		}
	}
	#endregion

	/// <summary>
	/// A drop shadow: the shape's own command moved by the shadow size in the shadow colour.
	/// </summary>
	public class Shadow : ChartElement {
		bool visible;
		Color color = Color.FromArgb(80, Color.Black);
		public Shadow(ChartElement owner) : base(owner) {
		}
		public bool Visible { get { return visible; } set { Changing(); visible = value; Changed(); } }
		public Color Color { get { return color; } set { Changing(); color = value; Changed(); } }
		internal GraphicsCommand CreateGraphicsCommand(GraphicsCommand command, int shadowSize) {
			if(!visible || command == null)
				return null;
			GraphicsCommand result = new OffsetGraphicsCommand(shadowSize, shadowSize);
			result.AddChildCommand(command);
			return result;
		}
		internal GraphicsCommand CreateGraphicsCommand(IPolygon polygon, int shadowSize) {
			if(!visible)
				return null;
			return CreateGraphicsCommand(new SolidFillOptions(null).CreateGraphicsCommand(polygon.Vertices, polygon.Rect, color, color), shadowSize);
		}
		internal GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, int shadowSize) {
			return visible ? CreateGraphicsCommand(new SolidRectangleGraphicsCommand(rect, color), shadowSize) : null;
		}
		internal GraphicsCommand CreateGraphicsCommand(PointF center, float radius, int shadowSize) {
			return visible ? CreateGraphicsCommand(new SolidCircleGraphicsCommand(center, radius, color), shadowSize) : null;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			Shadow shadow = obj as Shadow;
			if(shadow == null)
				return;
			visible = shadow.visible;
			color = shadow.color;
		}
	}

	public class LineStyle : ChartElement {
		int thickness;
		bool antialiasing;
		DashStyle dashStyle = DashStyle.Solid;
		int defaultThickness;
		internal LineStyle(ChartElement owner, int thickness, bool antialiasing) : base(owner) {
			this.thickness = thickness;
			defaultThickness = thickness;
			this.antialiasing = antialiasing;
		}
		LineStyle() : this(null, 1, false) {
		}
		public int Thickness { get { return thickness; } set { Changing(); thickness = value; Changed(); } }
		/// <summary>
		/// This stub stores DashStyle and counts it in ShouldSerialize, but neither
		/// CreateGraphicsCommand below passes it to the pen, so lines are always drawn solid. In
		/// the library, LineStyle.DashStyle sets the dash pattern of the drawn line.
		/// </summary>
		public DashStyle DashStyle { get { return dashStyle; } set { Changing(); dashStyle = value; Changed(); } }
		internal void SetAntiAliasMode(bool antialiasing) {
			this.antialiasing = antialiasing;
		}
		protected internal override bool ShouldSerialize() {
			return thickness != defaultThickness || dashStyle != DashStyle.Solid;
		}
		GraphicsCommand Wrap(GraphicsCommand line) {
			if(!antialiasing)
				return line;
			GraphicsCommand command = new LineAntialiasingGraphicsCommand();
			command.AddChildCommand(line);
			return command;
		}
		internal GraphicsCommand CreateGraphicsCommand(DiagramPoint[] points, Color color, int thickness, LineCap startCap, LineCap endCap) {
			return Wrap(new PolylineGraphicsCommand(points, color, thickness, startCap, endCap));
		}
		internal GraphicsCommand CreateGraphicsCommand(DiagramPoint p1, DiagramPoint p2, DiagramPoint normal, Color color, LineCap startCap, LineCap endCap) {
			return Wrap(new PolylineGraphicsCommand(new DiagramPoint[] { p1, p2 }, color, thickness, startCap, endCap));
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			LineStyle style = obj as LineStyle;
			if(style == null)
				return;
			thickness = style.thickness;
			antialiasing = style.antialiasing;
			dashStyle = style.dashStyle;
		}
	}

	public abstract class BorderBase : ChartElement {
		bool visible;
		Color color;
		int thickness = 1;
		protected BorderBase(ChartElement owner, bool visible, Color color) : base(owner) {
			this.visible = visible;
			this.color = color;
		}
		public bool Visible { get { return visible; } set { Changing(); visible = value; Changed(); } }
		public Color Color { get { return color; } set { Changing(); color = value; Changed(); } }
		public int Thickness { get { return thickness; } set { Changing(); thickness = value; Changed(); } }
		internal int ActualThickness { get { return visible ? thickness : 0; } }
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			BorderBase border = obj as BorderBase;
			if(border == null)
				return;
			visible = border.visible;
			color = border.color;
			thickness = border.thickness;
		}
		public override bool Equals(object obj) {
			BorderBase border = obj as BorderBase;
			return border != null && border.visible == visible && border.color == color && border.thickness == thickness;
		}
		public override int GetHashCode() {
			return color.GetHashCode() ^ thickness;
		}
	}
	/// <summary>
	/// A border drawn inside the rectangle it bounds.
	/// </summary>
	public class InsideRectangularBorder : RectangularBorder {
		internal InsideRectangularBorder(ChartElement owner) : base(owner, true, Color.Empty) {
		}
		protected internal override ZPlaneRectangle EnlargeTopBorder(ZPlaneRectangle rect) { return rect; }
		protected internal override ZPlaneRectangle EnlargeBottomBorder(ZPlaneRectangle rect) { return rect; }
		protected internal override ZPlaneRectangle EnlargeLeftBorder(ZPlaneRectangle rect) { return rect; }
		protected internal override ZPlaneRectangle EnlargeRightBorder(ZPlaneRectangle rect) { return rect; }
		protected internal override ZPlaneRectangle CalcTopBorder(ZPlaneRectangle rect, int actualThickness) {
			return new ZPlaneRectangle(rect.Location, rect.Width, actualThickness);
		}
		protected internal override ZPlaneRectangle CalcBottomBorder(ZPlaneRectangle rect, int actualThickness) {
			return new ZPlaneRectangle(new DiagramPoint(rect.Left, rect.Bottom - actualThickness), rect.Width, actualThickness);
		}
		protected internal override ZPlaneRectangle CalcLeftBorder(ZPlaneRectangle rect, int actualThickness) {
			return new ZPlaneRectangle(rect.Location, actualThickness, rect.Height);
		}
		protected internal override ZPlaneRectangle CalcRightBorder(ZPlaneRectangle rect, int actualThickness) {
			return new ZPlaneRectangle(new DiagramPoint(rect.Right - actualThickness, rect.Top), actualThickness, rect.Height);
		}
		protected internal override ZPlaneRectangle ConstructBorderedRect(RectangularBorderLayout borderLayout) {
			return borderLayout.Rect.Inflate(-borderLayout.Thickness, -borderLayout.Thickness);
		}
		protected override ChartElement CreateObjectForClone() {
			return new InsideRectangularBorder(null);
		}
	}
}

namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// The four border strips of a rectangle for a given thickness, as the border computes them.
	/// </summary>
	public class RectangularBorderLayout {
		ZPlaneRectangle rect;
		int thickness;
		ZPlaneRectangle top, bottom, left, right;
		public RectangularBorderLayout(RectangularBorder border, ZPlaneRectangle rect, int thickness) {
			this.rect = rect;
			this.thickness = thickness;
			top = border.CalcTopBorder(rect, thickness);
			bottom = border.CalcBottomBorder(rect, thickness);
			left = border.CalcLeftBorder(rect, thickness);
			right = border.CalcRightBorder(rect, thickness);
		}
		public ZPlaneRectangle Rect { get { return rect; } }
		public int Thickness { get { return thickness; } }
		public ZPlaneRectangle TopBorder { get { return top; } }
		public ZPlaneRectangle BottomBorder { get { return bottom; } }
		public ZPlaneRectangle LeftBorder { get { return left; } }
		public ZPlaneRectangle RightBorder { get { return right; } }
	}
	/// <summary>
	/// Moves its children by an offset (GDI+ transform), restoring the transform afterwards.
	/// </summary>
	public class OffsetGraphicsCommand : GraphicsCommand {
		float dx, dy;
		Matrix saved;
		public OffsetGraphicsCommand(float dx, float dy) {
			this.dx = dx;
			this.dy = dy;
		}
		protected override void BeforeExecute(Graphics gr) {
			saved = gr.Transform;
			gr.TranslateTransform(dx, dy);
		}
		protected override void AfterExecute(Graphics gr) {
			gr.Transform = saved;
			saved.Dispose();
		}
		protected override void ExecuteInternal(Graphics gr) {
		}
		protected override void ExecuteInternal(OpenGLGraphics gr) {
		}
	}
}
