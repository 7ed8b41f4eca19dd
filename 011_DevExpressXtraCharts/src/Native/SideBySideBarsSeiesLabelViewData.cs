/*
 * Computes the screen layout of one side-by-side bar's label for the Center and Top label
 * positions. It returns false, so no label is laid out, when the series view or label has another
 * type or the point's value equals zero. The anchor and start point come from the point's argument
 * and value, then get shifted along the argument axis by a per-point offset. Center places the
 * text box centred on that point. Top turns on the optional connector, points it up or down by the
 * value's sign and puts the text box at the connector's end.
 */
using System;
using System.Drawing;
using DevExpress.XtraCharts.Native;
using DevExpress.Utils;
namespace DevExpress.XtraCharts.Native {
	public class SideBySideBarsSeiesLabelViewData : ConnectorSeriesLabelViewData
	{
		public SideBySideBarsSeiesLabelViewData()
		{
		}
		protected override bool CalculateLayout(INativeGraphics gr, XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint)
		{
			BarSeriesView view = series.View as BarSeriesView;
			SideBySideBarSeriesLabel label = series.Label as SideBySideBarSeriesLabel;
			if(view == null || label == null)
				return false;

			double seriesPointValue = view.GetActualValue(seriesPoint);
			// A bar of zero value gets no label.
			if (MathUtils.CompareDoubles(seriesPointValue, 0.0) == 0)
				return false;

			double argument = view.GetArgument(seriesPoint);
			double zeroValue = view.GetZeroValue(seriesPoint);
			Point anchorPoint;
			// Center anchors halfway between the value and the zero value given by
			// CalcCenterValue, Top anchors at the bar's end value, and any other position throws.
			switch(label.Position) {
				case BarSeriesLabelPosition.Center:
					anchorPoint = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, argument, view.CalcCenterValue(seriesPointValue, zeroValue));
					break;
				case BarSeriesLabelPosition.Top:
					anchorPoint = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, argument, seriesPointValue);
					break;
				default:
					throw new DefaultSwitchException();
			}
			// The anchor is moved along the argument axis by CalcFixedOffset of this point's
			// argument from the series' point scale.
			double xOffsetFix = series.PointScale.GetPointArgument(seriesPoint);
			Point anchorPointShifted = XYDiagramMappingHelper.ApplyXOffsetToPoint(diagramMapping, anchorPoint, view.CalcFixedOffset(xOffsetFix));
			SetAnchorPoint(anchorPointShifted);
			SetStartPoint(anchorPointShifted);

			if(label.Position == BarSeriesLabelPosition.Center) {
				SetBounds(new RectangleF(SimpleSeriesLabel.CalcBorderLeftTopPointForCenterDrawing(StartPoint, TextSize), TextSize));
			} else {
				SetConnectorVisible(label.LineVisible);
				// A positive value points the connector at +π/2 and a negative one at −π/2; for
				// example, a value of −3 gives −π/2 before CorrectAngle adapts it to the diagram
				// mapping.
				double pointAngle = seriesPointValue < 0.0 ? - Math.PI / 2.0 : Math.PI / 2.0;
				double angle = XYDiagramMappingHelper.CorrectAngle(diagramMapping, pointAngle);
				SetAngle(angle);
				// Reads Angle and StartPoint back, so SetAngle and SetStartPoint must run first.
				SetFinishPoint(label.CalcEndPoint((float)Angle, StartPoint));
				// Uses the FinishPoint just set and the border thickness to place the text box's
				// top-left corner.
				PointF tangentPoint = ConnectorSeriesLabel.CalcBorderLeftTopPointForTangentDrawing(FinishPoint, TextSize, Angle, label.Border.ActualThickness);
				SetBounds(new RectangleF(tangentPoint, TextSize));
			}
			return true;
		}
	}
}
