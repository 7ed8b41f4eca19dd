/*
 * Lays out the axis line itself. Calculate records the axis's outer extent, which UpdateOffset
 * later adds to the running offset. It also builds a hit-testing rectangle that runs the whole
 * length of the axis, and that rectangle is what it reports for diagram bounds correction. Its
 * start offset correction is the axis's inner extent, which lets the container leave room for the
 * half of the line that lies toward the diagram.
 */
using System.Drawing;

using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native
{
	public class AxisViewData : AxisItemViewData
	{
		private Axis Axis { get { return (Axis)Container.Axis; } }

		private int extent;
		private ZPlaneRectangle rect;

		public ZPlaneRectangle Rect { get { return rect; } }
		/// <summary>
		/// The rectangle uses the hit-testing thickness. For example, with StartOffset 10, a
		/// positive sign, outer 2 and inner 1, the bounds are 12 and 9. These are mapped at
		/// negative and positive infinity along the axis, so the rectangle covers its full length.
		/// </summary>
		private void CalculateRect(IAxisMapping axisMapping)
		{
			int innerExtent = AxisHelper.CalculateAxisInnerExtentWithHitTesting(Axis);
			int outerExtent = AxisHelper.CalculateAxisOuterExtentWithHitTesting(Axis);
			int baseOffset = ApplyOffsetSign(this.StartOffset);
			int rectBound1 = baseOffset + ApplyOffsetSign(outerExtent);
			int rectBound2 = baseOffset + ApplyOffsetSignInverted(innerExtent);
			DiagramPoint point1 = MappingHelper.GetScreenPoint(axisMapping, double.NegativeInfinity, 0, rectBound1);
			DiagramPoint point2 = MappingHelper.GetScreenPoint(axisMapping, double.PositiveInfinity, 0, rectBound2);
			this.rect = ZPlaneRectangle.MakeRectangle(point1, point2);
		}
		protected override void Calculate(INativeGraphics gr, IAxisMapping axisMapping)
		{
			// The raw thickness is used here, so the offset grows by the drawn extent and not the
			// hit-testing one.
			extent = AxisHelper.CalculateAxisOuterExtent(Axis);
			CalculateRect(axisMapping);
		}
		protected override void UpdateOffset(ref int offset)
		{
			offset += extent;
		}
		public override void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection)
		{
			rectCorrection.Update((Rectangle)this.rect);
		}
		public override int CalculateStartOffsetCorrection()
		{
			return AxisHelper.CalculateAxisInnerExtent(Axis);
		}
	}
}
