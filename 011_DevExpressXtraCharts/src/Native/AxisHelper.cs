/*
 * Computes how far an axis line reaches on either side of its position by splitting a thickness
 * into two halves with ThicknessUtils.SplitToHalfs. The public methods differ only in which
 * thickness they split: the axis's raw Thickness, or the value ThicknessUtils.GetActualThickness
 * returns for hit testing. AxisViewData uses both kinds, the raw one to advance layout offsets and
 * the hit-testing one to size its rectangle.
 */
using System.Drawing.Drawing2D;

using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Modules;

namespace DevExpress.XtraCharts.Native
{
	public sealed class AxisHelper
	{
		private static int CalculateAxisInnerExtent(Axis axis, int thickness)
		{
			int innerExtent, outerExtent;
			ThicknessUtils.SplitToHalfs(thickness, out innerExtent, out outerExtent);
			return outerExtent;
		}
		private static int CalculateAxisOuterExtent(Axis axis, int thickness)
		{
			int innerExtent, outerExtent;
			ThicknessUtils.SplitToHalfs(thickness, out innerExtent, out outerExtent);
			return innerExtent;
		}
		public static int CalculateAxisInnerExtent(Axis axis)
		{
			return CalculateAxisInnerExtent(axis, axis.Thickness);
		}
		public static int CalculateAxisOuterExtent(Axis axis)
		{
			return CalculateAxisOuterExtent(axis, axis.Thickness);
		}
		public static int CalculateAxisInnerExtentWithHitTesting(Axis axis)
		{
			int thickness = ThicknessUtils.GetActualThickness(axis.Thickness, axis);
			return CalculateAxisInnerExtent(axis, thickness);
		}
		public static int CalculateAxisOuterExtentWithHitTesting(Axis axis)
		{
			int thickness = ThicknessUtils.GetActualThickness(axis.Thickness, axis);
			return CalculateAxisOuterExtent(axis, thickness);
		}	
		/// <summary>
		/// The private constructor stops instances from being created, since every member is
		/// static.
		/// </summary>
		private AxisHelper()
		{
		}
	}
}
