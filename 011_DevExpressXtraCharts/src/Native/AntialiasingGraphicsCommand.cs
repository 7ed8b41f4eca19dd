/*
 * Wraps child drawing in antialiasing. On the GDI+ path it saves the smoothing mode, sets
 * AntiAlias and restores the saved mode after the children run, while subclasses supply the OpenGL
 * hooks. The commands draw nothing themselves, so only their children are affected.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraCharts.GLGraphics;

namespace DevExpress.XtraCharts.Native
{
	public abstract class AntialiasingGraphicsCommand : GraphicsCommand
	{
		private SmoothingMode defaultMode = SmoothingMode.Default;

		public AntialiasingGraphicsCommand()
		{
		}

		protected override void BeforeExecute(Graphics gr)
		{
			// Saved on each execution so that AfterExecute restores the caller's mode, not
			// Default.
			defaultMode = gr.SmoothingMode;
			gr.SmoothingMode = SmoothingMode.AntiAlias;
		}

		protected override void AfterExecute(Graphics gr)
		{
			gr.SmoothingMode = defaultMode;
		}
		
		protected override void ExecuteInternal(Graphics gr)
		{
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}
	}

	public class SimpleAntialiasingGraphicsCommand : AntialiasingGraphicsCommand
	{
		public SimpleAntialiasingGraphicsCommand() : base()
		{
		}

		/// <summary>
		/// In OpenGL mode this variant changes no state; only the GDI+ smoothing applies.
		/// </summary>
		protected override void BeforeExecute(OpenGLGraphics gr)
		{
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
		}
	}

	public class LineAntialiasingGraphicsCommand : AntialiasingGraphicsCommand
	{
		public LineAntialiasingGraphicsCommand() : base()
		{
		}

		protected override void BeforeExecute(OpenGLGraphics gr)
		{
			// The LineSmooth capability enabled here is disabled again in AfterExecute, once the
			// children have drawn.
			GL.Hint(HintTarget.LineSmooth, HintMode.Nicest);
			GL.Enable(EnableCap.LineSmooth);
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
			GL.Disable(EnableCap.LineSmooth);
		}
	}
}
