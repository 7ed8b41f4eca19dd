/*
 * Holds a circle's center and radius for drawing commands and derives its bounding square. For
 * center (10, 20) and radius 5, BoundRectangle inflates a zero-size rectangle at the center to (5,
 * 15, 10, 10).
 */
using System.Drawing;

namespace DevExpress.XtraCharts.Native
{
	public abstract class CircleGraphicsCommand : GraphicsCommand
	{
		private PointF center;
		private float radius;

		protected PointF Center { get { return center; } }
		protected float Radius { get { return radius; } }
		public RectangleF BoundRectangle
		{
			get
			{
				return RectangleF.Inflate(new RectangleF(center, SizeF.Empty), radius, radius);
			}
		}

		public CircleGraphicsCommand(PointF center, float radius)
		{
			this.center = center;
			this.radius = radius;
		}
	}
}
