/*
 * Lays out a series point label in financial series views by anchoring it at the point's high
 * value, then placing the text box beside that anchor with the connector label's tangent placement
 * helper.
 */
namespace DevExpress.XtraCharts.Native {
    using System.Drawing.Drawing2D;
	using DevExpress.XtraCharts.Native;
	using System.Drawing;
	using System;
    public class FinancialSeiesLabelViewData : SeriesLabelViewData {
        public FinancialSeiesLabelViewData() {
        }
        protected override bool CalculateLayout(INativeGraphics gr, XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint) {
            double argument = series.PointScale.GetPointArgument(seriesPoint);
            double highValue = FinancialSeriesViewBase.GetHighValue(seriesPoint);
            // The position is mapped without clipping, so a high value outside the visible range
            // still gives an anchor point.
            Point pt = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, argument, highValue);
            SetAnchorPoint(pt);
            // The angle starts at PI/2 and goes through CorrectAngle for the current diagram
            // mapping. The series label's border thickness is passed so the box clears the border;
            // the text box is then sized by TextSize.
            PointF position = ConnectorSeriesLabel.CalcBorderLeftTopPointForTangentDrawing(pt, TextSize, XYDiagramMappingHelper.CorrectAngle(diagramMapping, Math.PI / 2), series.Label.Border.ActualThickness);
            RectangleF bounds = new RectangleF(position, TextSize);
            SetBounds(bounds);
            // Layout always reports success.
            return true;
        }
    }
}
