/*
 * Holds an ellipse's center and two semi-axes for drawing commands and derives its bounds: center
 * (0, 0) with semi-axes 4 and 2 gives BoundRectangle (-4, -2, 8, 4).
 */
using System.Drawing;

namespace DevExpress.XtraCharts.Native
{
	public abstract class EllipseGraphicsCommand : GraphicsCommand
	{
		private PointF center;
		private float semiAxis1;
		private float semiAxis2;

		public RectangleF BoundRectangle
		{
			get
			{
				return RectangleF.Inflate(new RectangleF(center, SizeF.Empty), semiAxis1, semiAxis2);
			}
		}

		public EllipseGraphicsCommand(PointF center, float semiAxis1, float semiAxis2)
		{
			this.center = center;
			this.semiAxis1 = semiAxis1;
			this.semiAxis2 = semiAxis2;
		}
	}
}
