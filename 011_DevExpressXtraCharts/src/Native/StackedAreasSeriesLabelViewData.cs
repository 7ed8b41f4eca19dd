/*
 * Lays out a stacked-area point's label. The anchor sits at the screen position of the point's
 * argument and value, and a connector runs from it at the label's configured angle. The text box
 * is placed against the connector's end. The method returns false only when the series label or
 * view has an unexpected type.
 */
using System.Drawing;
using DevExpress.XtraCharts.Native;
using DevExpress.Data.Utils;
using DevExpress.Utils;
namespace DevExpress.XtraCharts.Native {
	public class StackedAreasSeriesLabelViewData : PointSeiesLabelViewData
	{
		protected override bool CalculateLayout(INativeGraphics gr, XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint)
		{
			PointSeriesLabel label = series.Label as PointSeriesLabel;
			AreaSeriesViewBase view = series.View as AreaSeriesViewBase;
			if(view == null || label == null)
				return false;

			double seriesPointValue = view.GetActualValue(seriesPoint);
			double zeroValue = view.GetZeroValue(seriesPoint);
			SetConnectorVisible(label.LineVisible);
			double xOffsetFix = series.PointScale.GetPointArgument(seriesPoint);
			Point anchorPoint = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, xOffsetFix, seriesPointValue);
			SetAnchorPoint(anchorPoint);
			SetStartPoint(anchorPoint);

			// The label angle is in degrees: it is normalized, then converted to radians before
			// CorrectAngle adjusts it for the diagram mapping.
			double labelAngle = MathUtils.NormalizeDegree(label.Angle);
			double angleRadian = MathUtils.Degree2Radian(labelAngle);

			double angle = XYDiagramMappingHelper.CorrectAngle(diagramMapping, angleRadian);
			SetAngle(angle);
			// Reads back Angle and StartPoint, so SetAngle and SetStartPoint must come first; the
			// bounds then depend on FinishPoint.
			SetFinishPoint(label.CalcEndPoint((float)Angle, StartPoint));
			SetBounds(new RectangleF(ConnectorSeriesLabel.CalcBorderLeftTopPointForTangentDrawing(FinishPoint, TextSize, Angle, label.Border.ActualThickness), TextSize));
			return true;
		}
	}
}
