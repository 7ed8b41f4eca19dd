/*
 * Lays out a point series label on screen. The label is anchored at the point's mapped argument
 * and first value. The label's degree angle is converted to radians and adjusted to the diagram
 * mapping. That angle gives the connector's end point, and the text box is placed tangent to that
 * end point.
 */
using System.Drawing;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class PointSeiesLabelViewData : ConnectorSeriesLabelViewData {

		public PointSeiesLabelViewData() {
		}

		protected override bool CalculateLayout(INativeGraphics gr, XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint) {
			PointSeriesLabel label = series.Label as PointSeriesLabel;
			// With no PointSeriesLabel on the series, no layout is produced.
			if (label == null)
				return false;
			SetConnectorVisible(label.LineVisible);
			double arg = series.PointScale.GetPointArgument(seriesPoint);
			Point anchorPoint = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, arg, seriesPoint.Values[0]);
			SetAnchorPoint(anchorPoint);
			SetStartPoint((DiagramPoint)anchorPoint);
			double angleDegree = MathUtils.NormalizeDegree(label.Angle);
			double angle = MathUtils.Degree2Radian(angleDegree);
			double correctedAngle = XYDiagramMappingHelper.CorrectAngle(diagramMapping, angle);
			SetAngle(correctedAngle);
			SetFinishPoint(label.CalcEndPoint((float)Angle, StartPoint));
			SetBounds(new RectangleF(ConnectorSeriesLabel.CalcBorderLeftTopPointForTangentDrawing((PointF)FinishPoint, TextSize, Angle, label.Border.ActualThickness), TextSize));
			return true;
		}
	}
}
