/*
 * Centres a stacked bar segment's label inside the segment without a connector or start point. It
 * returns false when the view is not a BarSeriesView or the segment has no height.
 */
using System.Drawing;
using DevExpress.XtraCharts.Native;
using DevExpress.Utils;
namespace DevExpress.XtraCharts.Native {
	public class StackedBarsSeiesLabelViewData : SeriesLabelViewData
	{
		public StackedBarsSeiesLabelViewData()
		{
		}
		protected override bool CalculateLayout(INativeGraphics gr, XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint)
		{
			BarSeriesView view = series.View as BarSeriesView;
			if(view == null)
				return false;

			double seriesPointValue = view.GetActualValue(seriesPoint);
			double zeroValue = view.GetZeroValue(seriesPoint);
			// When the value equals the zero value, the segment is empty and gets no label.
			if(MathUtils.CompareDoubles(seriesPointValue, zeroValue) == 0)
				return false;

			double argument = view.GetArgument(seriesPoint);
			// The anchor is halfway between the segment's base and its top.
			Point anchorPoint = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, argument, view.CalcCenterValue(seriesPointValue, zeroValue));
			SetAnchorPoint(anchorPoint);
			SetBounds(new RectangleF(SimpleSeriesLabel.CalcBorderLeftTopPointForCenterDrawing(anchorPoint, TextSize), TextSize));
			return true;
		}
	}
}
