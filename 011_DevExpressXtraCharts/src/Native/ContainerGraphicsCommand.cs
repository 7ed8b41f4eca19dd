/*
 * Commands that draw nothing themselves. The base class groups children under one node, one
 * subclass ties an IDisposable to the command's lifetime, and another switches the drawing mode.
 */
using System;

namespace DevExpress.XtraCharts.Native
{
	public class ContainerGraphicsCommand : GraphicsCommand
	{
		public ContainerGraphicsCommand()
		{
		}

		protected override void ExecuteInternal(System.Drawing.Graphics gr)
		{
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}
	}

	public class DisposeGraphicsCommand : ContainerGraphicsCommand
	{
		private IDisposable disposable;

		public DisposeGraphicsCommand(IDisposable disposable)
		{
			this.disposable = disposable;
		}

		protected override void DisposeInternal()
		{
			// The null check and reset keep a repeated Dispose from reaching the object twice.
			if(disposable != null)
			{
				disposable.Dispose();
				disposable = null;
			}
		}
	}

	public class DrawingTypeGraphicsCommand : ContainerGraphicsCommand
	{
		private bool nativeDrawing;

		public DrawingTypeGraphicsCommand(bool nativeDrawing)
		{
			this.nativeDrawing = nativeDrawing;
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
			// Runs only on the OpenGL path. The children run after this call, and each picks its
			// path from gr.NativeDrawing at that point.
			gr.SetDrawingType(nativeDrawing);
		}
	}
}
