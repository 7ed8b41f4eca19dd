/*
 * Each command turns one OpenGL state on in BeforeExecute and back off in AfterExecute, so the
 * state holds only while its children draw. The Graphics hooks are the empty base ones, so on the
 * GDI+ path these commands change nothing themselves. AfterExecute sets fixed values rather than
 * the state found before.
 */
using System;
using System.Drawing;
using DevExpress.XtraCharts.GLGraphics;

namespace DevExpress.XtraCharts.Native
{
	public class DepthTestGraphicsCommand : GraphicsCommand
	{
		public DepthTestGraphicsCommand()
		{
		}

		protected override void ExecuteInternal(Graphics gr)
		{
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}

		protected override void BeforeExecute(OpenGLGraphics gr)
		{
			GL.Enable(EnableCap.DepthTest);
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
			GL.Disable(EnableCap.DepthTest);
		}
	}

	public class StencilBufferGraphicsCommand : GraphicsCommand
	{
		public StencilBufferGraphicsCommand()
		{
		}

		protected override void ExecuteInternal(Graphics gr)
		{
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}

		protected override void BeforeExecute(OpenGLGraphics gr)
		{
			// new int() is zero, the value the stencil clear then writes.
			GL.ClearStencil(new int());
			GL.Enable(EnableCap.StencilTest);
			GL.Clear(ClearFlags.ClearStencilBuffer);
			// With Always, reference 1, mask 1 and Replace in every case, each fragment the
			// children draw writes 1 into the stencil buffer and so marks the area they cover.
			GL.StencilFunc(StencilFunction.Always, 1, 1);
			GL.StencilOp(OpenGLStencilOp.Replace, OpenGLStencilOp.Replace, OpenGLStencilOp.Replace);
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
			GL.Disable(EnableCap.StencilTest);
		}
	}

	public class PolygonOffsetGraphicsCommand : GraphicsCommand
	{
		public PolygonOffsetGraphicsCommand()
		{
		}

		protected override void ExecuteInternal(Graphics gr)
		{
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}

		protected override void BeforeExecute(OpenGLGraphics gr)
		{
			GL.Enable(EnableCap.PolygonOffsetFill);
			// Factor 1 and units 1 push filled polygons slightly back in depth, so lines at the
			// same depth can show over them.
			GL.PolygonOffset(1, 1);
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
			GL.Disable(EnableCap.PolygonOffsetFill);
		}
	}

	public class MaskColorBufferGraphicsCommand : GraphicsCommand
	{
		public MaskColorBufferGraphicsCommand()
		{
		}

		protected override void ExecuteInternal(Graphics gr)
		{
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}

		protected override void BeforeExecute(OpenGLGraphics gr)
		{
			// Children may still affect depth and stencil, but no color channel changes.
			GL.ColorMask(false, false, false, false);
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
			GL.ColorMask(true, true, true, true);
		}
	}

	public class MaskDepthBufferGraphicsCommand : GraphicsCommand
	{
		public MaskDepthBufferGraphicsCommand()
		{
		}

		protected override void ExecuteInternal(Graphics gr)
		{
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}

		protected override void BeforeExecute(OpenGLGraphics gr)
		{
			// Fragments the children draw leave the depth buffer unchanged.
			GL.DepthMask(false);
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
			GL.DepthMask(true);
		}
	}
}
