/*
 * Places the label of one pie slice. It finds an anchor on the slice's outer edge at its half
 * angle, or inside the slice for centered labels. For other positions it runs a connector out
 * along an angle and puts the text box at the connector's end. Calculate drives these steps, and
 * the 3D subclass replaces how the anchor and the connector angle are found by projecting through
 * the diagram's 3D domain. A false result tells the caller the label cannot be placed.
 */
using System;
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
	public class PieSeriesLabelViewData : ConnectorSeriesLabelViewData {
		public PieSeriesLabelViewData() {
		}
		public bool Calculate(PieSeriesLabel label, Pie pie, RectangleF bounds, DrawOptions drawOptions, double normValue, int visiblePointCount) {
			// A zero share means an empty slice, and a degenerate rectangle gives no ellipse, so
			// neither gets a label.
			if(normValue == 0.0 || !GraphicUtils.CheckRectangle(bounds))
				return false;
			PointF connectionPoint = CalcSeriesLabelPoint(label, bounds, pie, drawOptions, visiblePointCount);
			if(connectionPoint == PointF.Empty)
				return false;
			if(label.Position == PieSeriesLabelPosition.Center) {
				SetConnectorVisible(false);
				connectionPoint = SimpleSeriesLabel.CalcBorderLeftTopPointForCenterDrawing(connectionPoint, TextSize);
			}
			else {
				SetConnectorVisible(label.LineVisible);
				double lineAngle = CalcLineAngle(pie, bounds, connectionPoint);
				if(Double.IsNaN(lineAngle))
					return false;
				SetAngle(lineAngle);
				SetStartPoint(connectionPoint);
				// Angles are measured with Y pointing up, so the sine term is subtracted in screen
				// coordinates.
				connectionPoint.X += (float)(Math.Cos(this.Angle) * label.LineLength);
				connectionPoint.Y -= (float)(Math.Sin(this.Angle) * label.LineLength);
				if(label.Position == PieSeriesLabelPosition.Outside) {
					SetFinishPoint(connectionPoint);
					connectionPoint = ConnectorSeriesLabel.CalcBorderLeftTopPointForTangentDrawing(connectionPoint, TextSize, this.Angle, label.Border.ActualThickness);
				}
				else {
					// Any position other than Center or Outside gets a broken connector: the first
					// segment ends at the middle point, then a horizontal segment runs to
					// LineLength beyond the right edge when the quadrant direction is
					// non-negative, else beyond the left edge.
					SetMiddlePoint(connectionPoint);
					int displayDirection, checkDirection;
					ConnectorSeriesLabel.CalcAngleQuadrant(Angle, out displayDirection, out checkDirection);
					if(displayDirection >= 0)
						connectionPoint.X = bounds.Right + label.LineLength;
					else if(displayDirection < 0)
						connectionPoint.X = bounds.Left - label.LineLength;
					SetFinishPoint(connectionPoint);
					connectionPoint = ConnectorSeriesLabel.CalcBorderLeftTopPointForBrokenLine(connectionPoint, TextSize, this.Angle, label.Border.ActualThickness);
				}
			}
			SetBounds(new RectangleF(connectionPoint, TextSize));
			return true;
		}
		public virtual PointF CalcSeriesLabelPoint(PieSeriesLabel label, RectangleF bounds, Pie pie, DrawOptions drawOptions, int visiblePointCount) {
			PieDrawOptions pieDrawOptions = drawOptions as PieDrawOptions;
			int borderThickness = pieDrawOptions == null ? 1 : pieDrawOptions.Border.ActualThickness;
			// Inflating by half the border thickness (1 when the options aren't PieDrawOptions)
			// puts the anchor on the outer edge of the border stroke.
			RectangleF borderBounds = GraphicUtils.InflateRect(bounds, borderThickness / 2f, borderThickness / 2f);
			if(!GraphicUtils.CheckRectangle(borderBounds))
				return PointF.Empty;
			Ellipse ellipse = new Ellipse(borderBounds);
			// Sweeping from the start angle to HalfAngle makes FinishPoint the edge point at the
			// slice's half angle.
			Pie borderPie = Pie.FromSweepAngle(pie.StartAngle, pie.HalfAngle - pie.StartAngle, ellipse);
			PointF connectionPoint = borderPie.FinishPoint;
			if(label.Position == PieSeriesLabelPosition.Center) {
				double x = borderPie.CenterPoint.X;
				double y = borderPie.CenterPoint.Y;
				// With more than one visible slice, a centered label sits halfway from the pie
				// center to the edge point; for example, center (100,100) and edge (160,100) give
				// (130,100). A lone slice keeps the pie center.
				if(visiblePointCount > 1) {
					x += (borderPie.FinishPoint.X - borderPie.CenterPoint.X) / 2.0;
					y -= (borderPie.CenterPoint.Y - borderPie.FinishPoint.Y) / 2.0;
				}
				connectionPoint = new PointF((float)x, (float)y);
			}
			return connectionPoint;
		}
		public virtual double CalcLineAngle(Pie pie, RectangleF bounds, PointF labelPoint) {
			return pie.HalfAngle;
		}
	}
	public class Pie3DSeriesLabelViewData : PieSeriesLabelViewData {
		SimpleDiagram3D diagram;
		public Pie3DSeriesLabelViewData(SimpleDiagram3D diagram)
			: base() {
			this.diagram = diagram;
		}
		public override PointF CalcSeriesLabelPoint(PieSeriesLabel label, RectangleF bounds, Pie pie, DrawOptions drawOptions, int visiblePointCount) {
			ISimpleDiagram3DSeriesView view3d = label.SeriesBase.View as ISimpleDiagram3DSeriesView;
			// Views that don't report a depth fall back to 20 percent.
			int depthPercent = view3d == null ? 20 : view3d.GetDepthPercent();
			SimpleDiagram3DDomain domain = new SimpleDiagram3DDomain(this.diagram, Rectangle.Round(bounds), depthPercent);
			// Shrinks the bounds on each side by 2% of half the width; a width of 200 gives an
			// inset of 2.
			float insetSize = (float)(-bounds.Width / 2 * 0.02f);
			RectangleF insetBounds = GraphicUtils.InflateRect(bounds, insetSize, insetSize);
			if(!GraphicUtils.CheckRectangle(insetBounds))
				return PointF.Empty;
			Ellipse ellipse = new Ellipse(insetBounds);
			Pie borderPie = Pie.FromSweepAngle(pie.StartAngle, pie.HalfAngle - pie.StartAngle, ellipse);
			// Offset of the edge point from the pie center, with Y flipped to point up, as the 3D
			// domain expects.
			PointF point = new PointF(borderPie.FinishPoint.X - borderPie.CenterPoint.X, borderPie.CenterPoint.Y - borderPie.FinishPoint.Y);
			if(label.Position == PieSeriesLabelPosition.Center) {
				if(visiblePointCount > 1) {
					point.X /= 2;
					point.Y /= 2;
				}
				else {
					point.X = 0;
					point.Y = 0;
				}
			}
			DiagramPoint topLeftFrontPoint, rightBackPoint;
			topLeftFrontPoint = domain.Project(new DiagramPoint(point.X, point.Y));
			rightBackPoint = domain.Project(new DiagramPoint(point.X, point.Y, domain.Depth));
			// The point is projected at zero depth and at full depth, and the projection with the
			// smaller Z is returned.
			return (PointF)(rightBackPoint.Z < topLeftFrontPoint.Z ? rightBackPoint : topLeftFrontPoint);
		}
		public override double CalcLineAngle(Pie pie, RectangleF bounds, PointF labelPoint) {
			// The angle runs from the bounds center to the projected label point, with Y negated
			// to match the cosine and minus-sine use in Calculate.
			return Math.Atan2(bounds.Top + bounds.Height / 2.0 - labelPoint.Y, (double)labelPoint.X - bounds.Left - bounds.Width / 2.0);
		}
	}
}
