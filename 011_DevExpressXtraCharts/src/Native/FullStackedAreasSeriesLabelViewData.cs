/*
 * Lays out the label of a point in a full-stacked area series. It produces a layout only when the
 * series uses a FullStackedAreaSeriesView and the point's actual value differs from its zero
 * value. The label is then centred on the screen point at the argument and the view's center
 * value.
 */
using DevExpress.XtraCharts.Native;
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
    public class FullStackedAreasSeriesLabelViewData : SeriesLabelViewData {
        protected override bool CalculateLayout(INativeGraphics gr, XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint) {
            FullStackedAreaSeriesView view = series.View as FullStackedAreaSeriesView;
            if(view == null)
                return false;
            double value = view.GetActualValue(seriesPoint);
            double zeroValue = view.GetZeroValue(seriesPoint);
            // The tolerance comparison skips points with no stacked height (value 5 and zero value
            // 5), so no label is placed for them.
            if (MathUtils.CompareDoubles(value, zeroValue) == 0)
                return false;
            double argument = series.PointScale.GetPointArgument(seriesPoint);
            Point point = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, argument, view.CalcCenterValue(value, zeroValue));
            SetAnchorPoint(point);
            SetBounds(new RectangleF(SimpleSeriesLabel.CalcBorderLeftTopPointForCenterDrawing(point, TextSize), TextSize));
            return true;
        }
    }
}
