/*
 * Computes label text, measured size and placement for a series point. Each Calculate overload
 * first runs CalculateTextParams, which returns false for a hidden label, and only then the
 * matching CalculateLayout, since && stops at the first false. The base layouts just return true;
 * subclasses override them and record results through SetBounds and SetAnchorPoint.
 * ConnectorSeriesLabelViewData adds connector points and an angle, which Bar3DSeriesLabelViewData
 * sets to place a label above a 3D bar.
 */
using System;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public abstract class SeriesLabelViewData {
		string text;
		RectangleF bounds;
		SizeF textSize;
		Point anchorPoint;

		public string Text { get { return text; } }
		public RectangleF Bounds { get { return bounds; } }
		public SizeF TextSize { get { return textSize; } }

		public SeriesLabelViewData() {
		}
		protected virtual PointOptions GetActualPointOptions(Series series) {
			return series.PointOptions;
		}
		protected bool CalculateTextParams(INativeGraphics gr, Series series, SeriesPoint seriesPoint) {
			SimpleSeriesLabel label = series.Label;
			if (label.Visible) {
				this.text = label.ConstructText(seriesPoint, this.GetActualPointOptions(series));
				// Text is measured with a NativeFont built from the label's font, and the size
				// later feeds the label bounds.
				this.textSize = gr.MeasureString(this.text, new NativeFont(label.Font));
				return true;
			}
			return false;
		}
		protected void SetBounds(RectangleF bounds) {
			this.bounds = bounds;
		}
		protected void SetAnchorPoint(Point anchorPoint) {
			this.anchorPoint = anchorPoint;
		}
		protected virtual bool CalculateLayout(INativeGraphics gr, Rectangle bounds, Series series, SeriesPoint seriesPoint) {
			return true;
		}
		protected virtual bool CalculateLayout(INativeGraphics gr, XYDiagramMapping digramMapping, Series series, SeriesPoint seriesPoint) {
			return true;
		}
		protected virtual bool  CalculateLayout(INativeGraphics gr, XYDiagram3DCoordsCalculator coordsCalculator, Series series, SeriesPoint seriesPoint) {
			return true;
		}
		public virtual bool Calculate(INativeGraphics gr, Rectangle bounds, Series series, SeriesPoint seriesPoint) {
			return this.CalculateTextParams(gr, series, seriesPoint) && this.CalculateLayout(gr, bounds, series, seriesPoint);
		}
		public virtual bool Calculate(INativeGraphics gr, XYDiagramMapping digramMapping, Series series, SeriesPoint seriesPoint) {
			// The 2D overload also rejects labels whose anchor point lies outside the mapping
			// bounds; anchorPoint stays (0,0) unless a layout calls SetAnchorPoint.
			return CalculateTextParams(gr, series, seriesPoint) && CalculateLayout(gr, digramMapping, series, seriesPoint) && XYDiagramMappingHelper.PointInMappingBounds(digramMapping, anchorPoint);
		}
		public virtual bool Calculate(INativeGraphics gr, XYDiagram3DCoordsCalculator coordsCalculator, Series series, SeriesPoint seriesPoint) {
			return this.CalculateTextParams(gr, series, seriesPoint) && this.CalculateLayout(gr, coordsCalculator, series, seriesPoint);
		}
		public virtual void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection) {
			// Bounds are rounded to an integer rectangle before being merged into the diagram
			// correction.
			rectCorrection.Update(GraphicUtils.RoundRectangle(this.bounds));
		}
	}

	public abstract class ConnectorSeriesLabelViewData : SeriesLabelViewData {
		bool connectorVisible;
		DiagramPoint startPoint;
		DiagramPoint middlePoint;
		DiagramPoint finishPoint;
		double angle;

		public bool ConnectorVisible {
			get {
				return connectorVisible;
			}
		}
		public DiagramPoint StartPoint { 
			get { 
				return startPoint; 
			} 
		}
		public DiagramPoint MiddlePoint { 
			get { 
				return middlePoint; 
			} 
		}
		public DiagramPoint FinishPoint { 
			get { 
				return finishPoint; 
			} 
		}
		public double Angle {
			get {
				return angle;
			}
		}

		public ConnectorSeriesLabelViewData(): base() {
		}
		protected void SetConnectorVisible(bool connectorVisible) {
			this.connectorVisible = connectorVisible;
		}
		protected void SetStartPoint(DiagramPoint startPoint) {
			this.startPoint = startPoint;
		}
		protected void SetMiddlePoint(DiagramPoint middlePoint) {
			this.middlePoint = middlePoint;
		}
		protected void SetFinishPoint(DiagramPoint finishPoint) {
			this.finishPoint = finishPoint;
		}
		protected void SetAngle(double angle) {
			this.angle = angle;
		}
	}
	public class Bar3DSeriesLabelViewData : ConnectorSeriesLabelViewData {
		public Bar3DSeriesLabelViewData(): base() {
		}
		protected override bool CalculateLayout(INativeGraphics gr, XYDiagram3DCoordsCalculator coordsCalculator, Series series, SeriesPoint seriesPoint) {
			Bar3DSeriesView view = series.View as Bar3DSeriesView;
			Bar3DSeriesLabel label = series.Label as Bar3DSeriesLabel;
			// No label is produced for views or labels of other types, or when the first value
			// compares equal to zero within the CompareDoubles tolerance.
			if (view == null || label == null || MathUtils.CompareDoubles(seriesPoint.Values[0], 0.0) == 0)
				return false;
			double value = seriesPoint.Values[0];
			// Negative values are clamped, so a point with value -5 starts its connector at 0
			// instead.
			if (value < 0.0)
				value = 0.0;
			DiagramPoint startPoint = coordsCalculator.GetDiagramPoint(series, series.PointScale.GetPointArgument(seriesPoint), value);
			SetStartPoint(startPoint);
			SetConnectorVisible(label.LineVisible);
			// The angle is fixed, and label.CalcEndPoint uses it to derive the connector's finish
			// point from the start point; the middle point is not set here.
			SetAngle(-Math.PI / 2);
			SetFinishPoint(label.CalcEndPoint((float)this.Angle, this.StartPoint));
			DiagramPoint p2 = coordsCalculator.Project(this.FinishPoint);
			DiagramPoint bottomCenterPoint = coordsCalculator.Project(DiagramPoint.Zero);
			DiagramPoint topCenterPoint = coordsCalculator.Project(new DiagramPoint(0.0, coordsCalculator.Height, 0.0));

			// The sign is chosen by comparing projected Y values: a top at Y 50 and a bottom at Y
			// 300 give π/2, and a top with the larger Y gives -π/2.
			double angle = ((topCenterPoint.Y > bottomCenterPoint.Y) ? -Math.PI : Math.PI) / 2.0;

			// The label's left-top corner is derived from the projected finish point, text size,
			// that angle and the border thickness, and the bounds extend from it by the text size.
			PointF center = ConnectorSeriesLabel.CalcBorderLeftTopPointForTangentDrawing((PointF)p2, this.TextSize, angle, label.Border.ActualThickness);
			SetBounds(new RectangleF(center, this.TextSize));
			return true;
		}
	}
}
