/*
 * Base of a tree of drawing commands. Execute runs BeforeExecute, then the command's own
 * ExecuteInternal, then each child in insertion order, and it calls AfterExecute in a finally
 * block, so state set up for the children is undone even when one of them throws. With
 * OpenGLGraphics, each node reads NativeDrawing on its own and takes either the GDI+ overloads on
 * NativeGraphics or the OpenGL overloads. Dispose releases the node's own resources and then its
 * whole subtree.
 */
using System;
using System.Collections;
using System.Drawing;

namespace DevExpress.XtraCharts.Native
{
	public abstract class GraphicsCommand : IDisposable
	{
		private ArrayList children = null;
		private bool disposed = false;

		internal bool Disposed { get { return disposed; } } 
		/// <summary>
		/// Returns a new array copy, empty when no child was added, so callers cannot change the
		/// list through it.
		/// </summary>
		public GraphicsCommand[] Children
		{
			get { 
					if(children == null)
						return new GraphicsCommand[] { };

					GraphicsCommand[] commands = new GraphicsCommand[children.Count];
					children.CopyTo(commands);
					return commands;
				}
		}

		public GraphicsCommand() 
		{
		}

		private void ExecuteNative(OpenGLGraphics gr)
		{
			BeforeExecute(gr.NativeGraphics);
			try
			{
				ExecuteInternal(gr.NativeGraphics);
				// Children receive the OpenGLGraphics rather than NativeGraphics, so each one
				// makes its own native-or-OpenGL choice.
				ExecuteChildrenCommands(gr);
			}
			finally
			{
				AfterExecute(gr.NativeGraphics);
			}
		}

		private void ExecuteOpenGL(OpenGLGraphics gr)
		{
			BeforeExecute(gr);
			try
			{
				ExecuteInternal(gr);
				ExecuteChildrenCommands(gr);
			}
			finally
			{
				AfterExecute(gr);
			}
		}

		protected virtual void DisposeInternal() 
		{
		}

		protected abstract void ExecuteInternal(Graphics gr);
		protected abstract void ExecuteInternal(OpenGLGraphics gr);

		protected virtual void BeforeExecute(Graphics gr) 
		{
		}

		protected virtual void AfterExecute(Graphics gr) 
		{
		}

		protected virtual void BeforeExecute(OpenGLGraphics gr) 
		{
		}

		protected virtual void AfterExecute(OpenGLGraphics gr) 
		{
		}

		public void AddChildCommand(GraphicsCommand command)
		{
			// Null children are ignored, and the list is created on the first non-null add.
			if(command == null)
				return;

			if(children == null)
				children = new ArrayList();
			children.Add(command);
		}

		public void Execute(Graphics gr)
		{
			BeforeExecute(gr);
			try
			{
				ExecuteInternal(gr);
				if(children != null)
					foreach(GraphicsCommand command in children)
						command.Execute(gr);
			}
			finally
			{
				AfterExecute(gr);
			}
		}

		public virtual void Execute(OpenGLGraphics gr)
		{
			if(gr.NativeDrawing)
			{
				ExecuteNative(gr);
				return;
			}
			ExecuteOpenGL(gr);
		}
		
		protected void ExecuteChildrenCommands(OpenGLGraphics gr)
		{
			if(children != null)
				foreach(GraphicsCommand childCommand in children)
					childCommand.Execute(gr);
		}

		public void Dispose()
		{
			DisposeInternal();
			if(children != null)
			{
				foreach(GraphicsCommand childCommand in children)
					childCommand.Dispose();
				children = null;
			}
			GC.SuppressFinalize(this);
			disposed = true;
		}
	}
}
