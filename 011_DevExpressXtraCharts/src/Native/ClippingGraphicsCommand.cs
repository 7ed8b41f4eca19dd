/*
 * Narrows the GDI+ clip while its children draw. BeforeExecute saves the current clip and combines
 * a rectangle or a region into it, and AfterExecute puts the saved clip back. The base class
 * replaces the clip, while the two subclasses intersect with it or exclude from it through
 * ActualCombineMode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native
{
	public class ClippingGraphicsCommand : GraphicsCommand
	{
		private PlaneRectangle clipRectangle;
		private Region clipRegion;
		/// <summary>
		/// Holds the copy returned by Graphics.Clip between BeforeExecute and AfterExecute; this
		/// command disposes it once it has been restored.
		/// </summary>
		private Region defaultClipping;

		public ZPlaneRectangle ClipRectangle { get { return clipRectangle as ZPlaneRectangle; } }
		public Region ClipRegion { get { return clipRegion; } }
		protected virtual CombineMode ActualCombineMode { get { return CombineMode.Replace; } }

		public ClippingGraphicsCommand(PlaneRectangle clipRectangle)
		{
			Initialize(clipRectangle, null);
		}

		public ClippingGraphicsCommand(Region clipRegion)
		{
			Initialize(ZPlaneRectangle.Empty, clipRegion);
		}

		private void Initialize(PlaneRectangle clipRectangle, Region clipRegion)
		{
			this.clipRectangle = clipRectangle;
			this.clipRegion = clipRegion;
		}

		protected override void BeforeExecute(Graphics gr)
		{
			defaultClipping = gr.Clip;
			CombineMode actualCombineMode = ActualCombineMode;
			// A null region selects the rectangle branch, which converts ClipRectangle to an
			// integer Rectangle before clipping.
			if(clipRegion == null)
				gr.SetClip((Rectangle)ClipRectangle, actualCombineMode);
			else
				gr.SetClip(clipRegion, actualCombineMode);
		}

		protected override void AfterExecute(Graphics gr)
		{
			// Replace reinstates the saved clip exactly, whatever mode BeforeExecute combined
			// with.
			gr.SetClip(defaultClipping, CombineMode.Replace);
			defaultClipping.Dispose();
			defaultClipping = null;
		}

		protected override void ExecuteInternal(Graphics gr)
		{
		}
		
		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
		}

		protected override void DisposeInternal()
		{
			// The region passed to the constructor is released here; setting it to null makes a
			// second Dispose harmless.
			if(clipRegion != null)
			{
				clipRegion.Dispose();
				clipRegion = null;
			}
		}
	}
	
	public class IntersectClippingGraphicsCommand : ClippingGraphicsCommand
	{
		protected override CombineMode ActualCombineMode { get { return CombineMode.Intersect; } }

		public IntersectClippingGraphicsCommand(PlaneRectangle clipRectangle)
			: base(clipRectangle)
		{
		}

		public IntersectClippingGraphicsCommand(Region clipRegion)
			: base(clipRegion)
		{
		}
	}

	public class ExcludeClippingGraphicsCommand : ClippingGraphicsCommand
	{
		protected override CombineMode ActualCombineMode { get { return CombineMode.Exclude; } }
		
		public ExcludeClippingGraphicsCommand(ZPlaneRectangle clipRectangle)
			: base(clipRectangle)
		{
		}

		public ExcludeClippingGraphicsCommand(Region clipRegion)
			: base(clipRegion)
		{
		}
	}
}
