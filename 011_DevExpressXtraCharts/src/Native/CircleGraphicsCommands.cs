/*
 * Draws circles with GDI+ as an outline or with a solid, linear-gradient, radial-gradient or
 * hatched fill. Each execution builds a pen or brush from the stored colors, draws into
 * BoundRectangle and disposes the pen or brush at once. Every OpenGL ExecuteInternal is empty, so
 * these commands draw only when the GraphicsCommand base routes them to the Graphics overloads.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native
{
	public class BoundedCircleGraphicsCommand : CircleGraphicsCommand
	{
		private Color color;
		private int thickness;

		public BoundedCircleGraphicsCommand(PointF center, float radius, Color color, int thickness)
			: base(center, radius)
		{
			this.color = color;
			this.thickness = thickness;
		}

		protected override void ExecuteInternal(Graphics gr)
		{
			// The int thickness becomes the pen's float width; the pen is centered on the edge, so
			// a thickness of 4 reaches 2 units beyond the radius.
			using(Pen pen = new Pen(color, thickness))
				gr.DrawEllipse(pen, BoundRectangle);
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}
	}

	public class SolidCircleGraphicsCommand : CircleGraphicsCommand
	{
		private Color color;

		public SolidCircleGraphicsCommand(PointF center, float radius, Color color)
			: base(center, radius)
		{
			this.color = color;
		}

		protected override void ExecuteInternal(Graphics gr)
		{
			using(Brush brush = new SolidBrush(color))
				gr.FillEllipse(brush, BoundRectangle);
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}
	}

	public class GradientCircleGraphicsCommand : CircleGraphicsCommand
	{
		private Color color;
		private Color color2;
		private LinearGradientMode gradientMode;

		public GradientCircleGraphicsCommand(PointF center, float radius, Color color, Color color2, LinearGradientMode gradientMode)
			: base(center, radius)
		{
			this.color = color;
			this.color2 = color2;
			this.gradientMode = gradientMode;
		}

		protected override void ExecuteInternal(Graphics gr)
		{
			// The gradient runs across BoundRectangle in the given mode, with color at its start
			// edge and color2 at its end.
			using(Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(BoundRectangle, color, color2, gradientMode))
				gr.FillEllipse(brush, BoundRectangle);
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}
	}

	public class CenterGradientCircleGraphicsCommand : CircleGraphicsCommand
	{
		private Color color;
		private Color color2;

		public CenterGradientCircleGraphicsCommand(PointF center, float radius, Color color, Color color2)
			: base(center, radius)
		{
			this.color = color;
			this.color2 = color2;
		}

		protected override void ExecuteInternal(Graphics gr)
		{
			using(System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
			{
				path.AddEllipse(BoundRectangle);
				// The path brush follows the ellipse itself. Its center color sits at Center and
				// the single surround color applies to every boundary point, which gives a radial
				// blend out to the edge.
				using(System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path))
				{
					brush.CenterColor = color;
					brush.SurroundColors = new Color[] { color2 };
					brush.CenterPoint = Center;
					gr.FillEllipse(brush, BoundRectangle);
				}
			}
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}
	}

	public class HatchedCircleGraphicsCommand : CircleGraphicsCommand
	{
		private HatchStyle hatchStyle;
		private Color color;
		private Color color2;

		public HatchedCircleGraphicsCommand(PointF center, float radius, HatchStyle hatchStyle, Color color, Color color2)
			: base(center, radius)
		{
			this.hatchStyle = hatchStyle;
			this.color = color;
			this.color2 = color2;
		}

		protected override void ExecuteInternal(Graphics gr)
		{
			// color is the foreground of the hatch lines and color2 the background between them.
			using(Brush brush = new System.Drawing.Drawing2D.HatchBrush(hatchStyle, color, color2))
				gr.FillEllipse(brush, BoundRectangle);
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}
	}
}
