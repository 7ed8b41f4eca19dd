// Tests of the XtraCharts fragment (011): gradient painters and the GDI+ graphics-command tree,
// drawn into a bitmap.
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using Xunit;

namespace Tests.XtraCharts {
	public class XtraChartsDrawingTests {
		/// <summary>
		/// Runs the command on a white 100 by 100 bitmap; the caller disposes the bitmap.
		/// </summary>
		static Bitmap Draw(GraphicsCommand command) {
			Bitmap bitmap = new Bitmap(100, 100);
			using(Graphics gr = Graphics.FromImage(bitmap)) {
				gr.Clear(Color.White);
				command.Execute(gr);
			}
			return bitmap;
		}
		/// <summary>
		/// Passes when each channel differs by less than 40, which allows for gradient blending and
		/// antialiasing.
		/// </summary>
		static void Near(Color expected, Color actual) {
			Assert.True(System.Math.Abs(expected.R - actual.R) < 40 && System.Math.Abs(expected.G - actual.G) < 40 && System.Math.Abs(expected.B - actual.B) < 40, expected + " <> " + actual);
		}
		/// <summary>
		/// Fills the whole bitmap with the painter for the given mode, going from Blue as the first
		/// colour to Yellow as the second.
		/// </summary>
		static GraphicsCommand Square(RectangleGradientMode mode) {
			return GradientPainters.Get(mode).CreateGraphicsCommand(new ZPlaneRectangle(DiagramPoint.Zero, 100, 100), Color.Blue, Color.Yellow);
		}

		[Fact]
		public void DiagonalPainter_PutsColourAtItsStartCorner() {
			using(Bitmap bitmap = Draw(Square(RectangleGradientMode.BottomLeftToTopRight))) {
				// Bitmap y grows downward, so (2, 97) is the bottom-left corner, where the first
				// colour is expected.
				Near(Color.Blue, bitmap.GetPixel(2, 97));
				Near(Color.Yellow, bitmap.GetPixel(97, 2));
			}
		}

		[Fact]
		public void CenterPainters_PutColourInTheMiddleOrAtTheEdges() {
			// FromCenterHorizontal puts the first colour in the middle and the second at the left
			// and right edges. ToCenterVertical is expected the other way round: the second colour
			// in the middle and the first at the top.
			using(Bitmap bitmap = Draw(Square(RectangleGradientMode.FromCenterHorizontal))) {
				Near(Color.Blue, bitmap.GetPixel(50, 50));
				Near(Color.Yellow, bitmap.GetPixel(1, 50));
				Near(Color.Yellow, bitmap.GetPixel(98, 50));
			}
			using(Bitmap bitmap = Draw(Square(RectangleGradientMode.ToCenterVertical))) {
				Near(Color.Yellow, bitmap.GetPixel(50, 50));
				Near(Color.Blue, bitmap.GetPixel(50, 1));
			}
		}

		[Fact]
		public void RadialPainter_FillsPolygonFromTheCentre() {
			using(Bitmap bitmap = new Bitmap(100, 100))
			using(Graphics gr = Graphics.FromImage(bitmap)) {
				gr.Clear(Color.White);
				// ToCenter is expected to put the second colour, Yellow, at the centre and the
				// first, Blue, at the corner.
				GradientPainters.Get(PolygonGradientMode.ToCenter).FillPolygon(gr, new RectanglePolygon(new ZPlaneRectangle(DiagramPoint.Zero, 100, 100)), Color.Blue, Color.Yellow);
				Near(Color.Yellow, bitmap.GetPixel(50, 50));
				Near(Color.Blue, bitmap.GetPixel(1, 1));
			}
		}

		/// <summary>
		/// Records the graphics' SmoothingMode at the moment the command runs in the tree.
		/// </summary>
		class SmoothingProbe : ContainerGraphicsCommand {
			public SmoothingMode Seen;
			protected override void ExecuteInternal(Graphics gr) {
				Seen = gr.SmoothingMode;
			}
		}
		/// <summary>
		/// Fills its BoundRectangle in green under GDI+; it draws nothing under OpenGL.
		/// </summary>
		class FilledEllipse : EllipseGraphicsCommand {
			public FilledEllipse(PointF center, float a, float b) : base(center, a, b) {
			}
			protected override void ExecuteInternal(Graphics gr) {
				gr.FillEllipse(Brushes.Green, BoundRectangle);
			}
			protected override void ExecuteInternal(OpenGLGraphics gr) {
			}
		}

		[Fact]
		public void CommandTree_ClipsSmoothsAndDrawsCirclesAndEllipses() {
			// The tree is root, then a clip to the left half, then smoothing over a probe and a
			// red circle of radius 20 at (50, 25). After the clip, a second probe and a green
			// ellipse run directly under root.
			GraphicsCommand root = new ContainerGraphicsCommand();
			GraphicsCommand clip = new ClippingGraphicsCommand(new ZPlaneRectangle(DiagramPoint.Zero, 50, 100));
			GraphicsCommand smooth = new SimpleAntialiasingGraphicsCommand();
			SmoothingProbe inside = new SmoothingProbe(), after = new SmoothingProbe();
			smooth.AddChildCommand(inside);
			smooth.AddChildCommand(new SolidCircleGraphicsCommand(new PointF(50, 25), 20, Color.Red));
			clip.AddChildCommand(smooth);
			root.AddChildCommand(clip);
			root.AddChildCommand(after);
			root.AddChildCommand(new FilledEllipse(new PointF(50, 75), 40, 10));
			using(Bitmap bitmap = Draw(root)) {
				// The probe inside the smoothing branch sees AntiAlias, while the probe after it
				// does not, so leaving the branch ends the smoothing.
				Assert.Equal(SmoothingMode.AntiAlias, inside.Seen);
				Assert.NotEqual(SmoothingMode.AntiAlias, after.Seen);
				Near(Color.Red, bitmap.GetPixel(40, 25));
				// (60, 25) lies inside the circle but outside the 50-wide clip, so it stays white.
				Near(Color.White, bitmap.GetPixel(60, 25));
				Near(Color.Green, bitmap.GetPixel(15, 75));
				// (15, 75) is 35 from the ellipse centre horizontally, within 40. (50, 62) is 13
				// above the centre, beyond 10, so it stays white.
				Near(Color.White, bitmap.GetPixel(50, 62));
			}
			// Disposing the root is expected to leave its Children empty.
			root.Dispose();
			Assert.Empty(root.Children);
		}
	}
}
