/*
 * Registers a hit-test area with a HitTestController each time the command tree executes, on the
 * GDI+ and OpenGL paths alike, and draws nothing. The area is a rectangle or a region, and
 * HitTestParams carries an optional extra object along with it.
 */
using System;
using System.Drawing;

namespace DevExpress.XtraCharts.Native
{
	public class HitTestingGraphicsCommand : GraphicsCommand
	{
		private HitTestController hitTestController;
		private IHitTest hitTest;
		private object additionalObject;
		private Rectangle boundRectangle;
		/// <summary>
		/// Null when a rectangle constructor was used; when set, it takes precedence over
		/// boundRectangle.
		/// </summary>
		private Region boundRegion;

		internal HitTestController HitTestController { get { return hitTestController; } }
		public IHitTest HitTest { get { return hitTest; } }
		public Rectangle BoundRectangle { get { return boundRectangle; } }
		public Region BoundRegion { get { return boundRegion; } }

		public HitTestingGraphicsCommand(HitTestController hitTestController, IHitTest hitTest, Rectangle boundRectangle) : this(hitTestController, hitTest, boundRectangle, null)
		{
		}

		public HitTestingGraphicsCommand(HitTestController hitTestController, IHitTest hitTest, Region boundRegion) : this(hitTestController, hitTest, boundRegion, null)
		{
		}

		public HitTestingGraphicsCommand(HitTestController hitTestController, IHitTest hitTest, Rectangle boundRectangle, Object additionalObject)
		{
			Initialize(hitTestController, hitTest, boundRectangle, null, additionalObject);
		}

		public HitTestingGraphicsCommand(HitTestController hitTestController, IHitTest hitTest, Region boundRegion, Object additionalObject)
		{
			Initialize(hitTestController, hitTest, Rectangle.Empty, boundRegion, additionalObject);
		}

		private void Initialize(HitTestController hitTestController, IHitTest hitTest, Rectangle boundRectangle, Region boundRegion, object additionalObject)
		{
			this.hitTestController = hitTestController;
			this.hitTest = hitTest;
			this.boundRectangle = boundRectangle;
			this.boundRegion = boundRegion;
			this.additionalObject = additionalObject;
		}

		internal void Execute()
		{
			// Without a controller or a hit-test object there is nothing to register, so the call
			// returns.
			if(hitTestController == null || hitTest == null)
				return;

			// A null region registers the rectangle. Otherwise a clone is registered on every
			// execution, so the controller gets its own region while this command keeps the
			// original, which DisposeInternal disposes.
			if(boundRegion == null)
				hitTestController.Register(new HitTestParams(hitTest, additionalObject, boundRectangle));
			else
				hitTestController.Register(new HitTestParams(hitTest, additionalObject, BoundRegion.Clone()));
		}

		protected override void ExecuteInternal(Graphics gr)
		{
			Execute();
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
			Execute();
		}

		protected override void DisposeInternal()
		{
			if(boundRegion != null)
			{
				boundRegion.Dispose();
				boundRegion = null;
			}
		}
	}
}
