// Stand-in for the DevExpress.XtraCharts series-view bases that 011's views derive from
// (SeriesViewBase and the bar, line, area, pie, financial, range-bar and Gantt views). Written from
// 011's overrides and calls; values come from the series' own points, drawing is plain.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public abstract class SeriesViewBase : ChartElement {
		Color color = Color.Empty;
		SimpleSeriesLabel label;
		PointOptions pointOptions;

		protected SeriesViewBase() {
			label = CreateSeriesLabel();
			if(label != null)
				label.SetOwner(this);
		}
		public Series Series { get { return Owner as Series; } }
		protected internal Chart Chart { get { return Series != null ? Series.Owner : null; } }
		protected internal SimpleSeriesLabel Label { get { return label; } }
		public Color Color { get { return color; } set { Changing(); color = value; Changed(); } }
		/// <summary>
		/// The view's own colour, else the palette colour of the series' place in the chart.
		/// </summary>
		protected internal Color ActualColor {
			get {
				if(!color.IsEmpty || Chart == null)
					return color;
				return Chart.Palette.GetColor(Chart.Series.IndexOf(Series));
			}
		}
		protected internal Color ActualColor2 {
			get { return Chart == null ? Color.Empty : Chart.Palette.GetColor2(Chart.Series.IndexOf(Series)); }
		}
		protected internal virtual bool ActualColorEach { get { return false; } }
		protected internal virtual bool DateTimeValuesSupported { get { return true; } }
		protected internal virtual bool NeedCorrectXAxisRange { get { return false; } }
		protected internal virtual int PointDimension { get { return 1; } }
		protected internal virtual string StringId { get { return GetType().Name; } }
		protected internal virtual Image Image { get { return null; } }
		protected internal virtual Image SmallImage { get { return null; } }
		protected internal virtual object MinValue { get { return Series == null ? null : Series.ValuesMinimum(); } }
		protected internal virtual object MaxValue { get { return Series == null ? null : Series.ValuesMaximum(); } }
		protected internal PointOptions PointOptions {
			get {
				if(pointOptions == null) {
					pointOptions = CreatePointOptions();
					pointOptions.SetOwner(this);
				}
				return pointOptions;
			}
		}
		protected internal virtual string GetValueCaption(int index) {
			return "Value" + (index + 1).ToString();
		}
		protected internal Color GetPointColor(int index) {
			return Chart == null ? ActualColor : Chart.Palette.GetColor(index);
		}
		protected internal Color GetPointColor2(int index) {
			return Chart == null ? ActualColor2 : Chart.Palette.GetColor2(index);
		}
		protected internal virtual SeriesPoint[] GetDisplayPoints() {
			return Series.ActualPoints.ToArray();
		}
		protected internal virtual double GetActualValue(SeriesPoint seriesPoint) {
			return seriesPoint.GetValue(0);
		}
		protected internal virtual double GetZeroValue(SeriesPoint seriesPoint) {
			return 0.0;
		}
		protected internal virtual void PrepareCalculateInteraction(Series[] series) {
		}
		protected internal virtual void CalculateInteraction() {
		}
		protected internal virtual void CalcMinMaxValues() {
		}
		protected internal virtual void CheckOnAddingSeries() {
		}
		protected internal virtual SimpleSeriesLabel CreateSeriesLabel() {
			return null;
		}
		protected internal virtual PointOptions CreatePointOptions() {
			return new PointOptions();
		}
		protected internal virtual SeriesLabelViewData CreateSeriesLabelViewData() {
			return null;
		}
		protected internal virtual DrawOptions CreateSeriesDrawOptions() {
			return null;
		}
		protected internal virtual GraphicsCommand CreateGraphicsCommand(SeriesPointViewData data) {
			return null;
		}
		protected internal virtual GraphicsCommand CreateGraphicsCommandForLegendMarker(Rectangle bounds, DrawOptions pointDrawOptions, DrawOptions drawOptions) {
			return null;
		}
		protected internal virtual GraphicsCommand CreateShadowGraphicsCommandForLegendMarker(Rectangle bounds, DrawOptions pointDrawOptions, DrawOptions drawOptions) {
			return null;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			SeriesViewBase view = obj as SeriesViewBase;
			// Only the colour is copied here, and BarSeriesView adds BarWidth; the DevExpress
			// views copy their other settings as well, such as border, fill style and markers.
			if(view != null)
				color = view.color;
		}
	}

	public abstract class BarSeriesView : XYDiagramSeriesViewBase {
		double barWidth = 0.6;
		RectangularBorder border = new InsideRectangularBorder(null);
		RectangleFillStyle fillStyle = new RectangleFillStyle(null);
		Shadow shadow = new Shadow(null);
		public double BarWidth { get { return barWidth; } set { Changing(); barWidth = value; Changed(); } }
		internal double GetArgument(SeriesPoint point) {
			return Series.PointScale.GetPointArgument(point);
		}
		internal double CalcCenterValue(double value, double zeroValue) {
			return (value + zeroValue) / 2;
		}
		/// <summary>
		/// The fixed pixel offset of this view's bar at an argument, from the side-by-side layout.
		/// </summary>
		internal int CalcFixedOffset(double argument) {
			SideBySideBarsLayoutHashtable hash = SideBySideBarsLayoutRepository.GetHashtable(Series);
			SideBySideBarsLayout layout = hash[argument];
			return layout.Count == 0 ? 0 : layout.GetFixedOffset(this);
		}
		public RectangularBorder Border { get { return border; } }
		public Shadow Shadow { get { return shadow; } }
		protected internal RectangleFillStyle ActualFillStyle { get { return fillStyle; } }
		protected internal override bool NeedCorrectXAxisRange { get { return true; } }
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new BarDrawOptions(this);
		}
		/// <summary>
		/// No shadow command is made, so a visible Shadow draws nothing in this stub; DevExpress
		/// draws a shadow under the bars when the shadow is visible.
		/// </summary>
		protected internal override GraphicsCommand CreateShadowGraphicsCommand(SeriesPointViewData data) {
			return null;
		}
		protected internal override SeriesPointLayout CalculateSeriesPointLayout(XYDiagramMapping diagramMapping, SeriesPointViewData viewData) {
			double argument = Series.PointScale.GetPointArgument(viewData.SeriesPoint);
			// Each bar spans argument ± BarWidth / 2 with no side-by-side offset: at argument 3
			// with BarWidth 0.6 it runs from 2.7 to 3.3 for every series, so bars of several
			// series overlap, whereas DevExpress places side-by-side bars next to each other.
			DiagramPoint p1 = diagramMapping.GetDiagramPoint(argument - barWidth / 2, GetZeroValue(viewData.SeriesPoint));
			DiagramPoint p2 = diagramMapping.GetDiagramPoint(argument + barWidth / 2, GetActualValue(viewData.SeriesPoint));
			ZPlaneRectangle rect = ZPlaneRectangle.MakeRectangle(p1, p2);
			return new BarSeriesPointLayout(rect, rect, false);
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			BarSeriesView view = obj as BarSeriesView;
			if(view != null)
				barWidth = view.barWidth;
		}
	}
	public class SideBySideBarSeriesView : BarSeriesView {
	}

	public class LineSeriesView : PointSeriesView {
		LineStyle lineStyle;
		protected LineSeriesView() {
			lineStyle = new LineStyle(this, 2, false);
		}
		public LineStyle LineStyle { get { return lineStyle; } }
		protected internal virtual bool LineAntialiasing { get { return true; } }
		protected internal virtual LineCap LineCap { get { return LineCap.Round; } }
		protected virtual DiagramPoint[] GetPoints(SeriesViewData data) {
			return null;
		}
		protected virtual GraphicsCommand CreateLegendMarkerGraphicsCommandInternal(Rectangle bounds, DrawOptions seriesPointDrawOptions, DrawOptions seriesDrawOptions) {
			return null;
		}
		protected int GetLineThickness(int thickness, LineDrawOptions drawOptions) {
			return drawOptions.LineStyle.Thickness * thickness;
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new LineDrawOptions(this);
		}
	}

	public class PointSeriesView : XYDiagramSeriesViewBase {
		SimpleMarker marker = new SimpleMarker();
		Shadow shadow = new Shadow(null);
		public SimpleMarker PointMarkerOptions { get { return marker; } }
		public Shadow Shadow { get { return shadow; } }
		protected internal override GraphicsCommand CreateShadowGraphicsCommand(SeriesPointViewData data) {
			return null;
		}
		protected GraphicsCommand CreatePointMarkerGraphicsCommandForLegendMarker(PointDrawOptions drawOptions, Rectangle bounds) {
			// The legend marker is always a solid circle whose diameter is the smaller side of the
			// bounds; DevExpress draws the marker kind chosen in PointMarkerOptions.
			return new SolidCircleGraphicsCommand(new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f), Math.Min(bounds.Width, bounds.Height) / 2f, drawOptions.Color);
		}
		protected Color MixSelfColor(Color color) {
			return color;
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new PointDrawOptions(this);
		}
	}

	public abstract class AreaSeriesViewBase : LineSeriesView {
		CustomBorder border = new CustomBorder(null, true);
		PolygonFillStyle fillStyle = new PolygonFillStyle(null);
		public CustomBorder Border { get { return border; } }
		protected internal PolygonFillStyle ActualFillStyle { get { return fillStyle; } }
		protected internal virtual byte DefaultTransparency { get { return 135; } }
		protected VariousPolygon CreateAreaMarkerPolygon(Rectangle bounds) {
			return new VariousPolygon(new DiagramPoint[] { new DiagramPoint(bounds.Left, bounds.Bottom), new DiagramPoint(bounds.Left + bounds.Width / 2, bounds.Top),
				new DiagramPoint(bounds.Right, bounds.Top + bounds.Height / 2), new DiagramPoint(bounds.Right, bounds.Bottom) }, bounds);
		}
		internal double CalcCenterValue(double value, double zeroValue) {
			return (value + zeroValue) / 2;
		}
		protected GraphicsCommand CreateAreaGraphicsCommand(IPolygon polygon, DrawOptions drawOptions, bool selected) {
			return polygon.CreateGraphicsCommand(ActualFillStyle.Options, drawOptions.Color, drawOptions.Color2, border.Color, border.Thickness);
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new AreaDrawOptions(this);
		}
	}
	public class FullStackedAreaSeriesView : StackedAreaSeriesView {
		protected override StackedAlgorithm CreateStackedAlgorithm() {
			return new FullStackedAlgorithm();
		}
		protected internal override void PrepareCalculateInteraction(Series[] series) {
			base.PrepareCalculateInteraction(series);
			((FullStackedAlgorithm)StackedAlgorithm).CalcAccumulator(series);
		}
		internal double GetPercentValue(SeriesPoint point) {
			return ((FullStackedAlgorithm)StackedAlgorithm).GetPercentValue(Series, point);
		}
		protected internal override PointOptions CreatePointOptions() {
			return new FullStackedAreaPointOptions();
		}
	}

	public abstract class FinancialSeriesViewBase : XYDiagramSeriesViewBase {
		protected internal override int PointDimension { get { return 4; } }
		public static double GetHighValue(SeriesPoint point) { return point.GetValue(1); }
		protected abstract FinancialSeriesPointLayout CreateSeriesPointLayout();
		protected abstract FinancialSeriesPointLayout CalculateLegendLayout(Matrix transformMatrix, Point low, Point high, Point open, Point close, int lineThickness, int levelLineLength);
		protected internal override GraphicsCommand CreateShadowGraphicsCommand(SeriesPointViewData data) {
			return null;
		}
	}
	public class StockSeriesView : FinancialSeriesViewBase {
		StockType showOpenClose = StockType.Both;
		public StockType ShowOpenClose { get { return showOpenClose; } set { Changing(); showOpenClose = value; Changed(); } }
		protected override FinancialSeriesPointLayout CreateSeriesPointLayout() {
			return new StockSeriesPointLayout();
		}
		protected override FinancialSeriesPointLayout CalculateLegendLayout(Matrix transformMatrix, Point low, Point high, Point open, Point close, int lineThickness, int levelLineLength) {
			return new StockSeriesPointLayout(transformMatrix, low, high, open, close, lineThickness, levelLineLength);
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new StockDrawOptions(this);
		}
	}

	public abstract class RangeBarSeriesView : BarSeriesView {
		protected internal override int PointDimension { get { return 2; } }
		internal void CalculateArgumentAndValues(SeriesPoint point, out double argument, out double actualValue, out double zeroValue) {
			argument = GetArgument(point);
			actualValue = GetActualValue(point);
			zeroValue = GetZeroValue(point);
		}
		protected internal override double GetZeroValue(SeriesPoint seriesPoint) {
			return seriesPoint.GetValue(0);
		}
		protected internal override double GetActualValue(SeriesPoint seriesPoint) {
			return seriesPoint.GetValue(1);
		}
		protected internal override SimpleSeriesLabel CreateSeriesLabel() {
			return new RangeBarSeriesLabel();
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new RangeBarDrawOptions(this);
		}
	}
	public abstract class GanttSeriesView : RangeBarSeriesView {
		TaskLinkOptions linkOptions = new TaskLinkOptions();
		public TaskLinkOptions LinkOptions { get { return linkOptions; } }
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new GanttDrawOptions(this);
		}
	}

	public abstract class Bar3DSeriesView : SeriesView3DColorEachSupportBase {
		RectangleFillStyle3D fillStyle = new RectangleFillStyle3D(null);
		protected internal RectangleFillStyle3D ActualFillStyle { get { return fillStyle; } }
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new Bar3DDrawOptions(this);
		}
		protected internal override SimpleSeriesLabel CreateSeriesLabel() {
			return new Bar3DSeriesLabel();
		}
	}

	public class PieSeriesView : SimpleDiagramSeriesViewBase {
		public static readonly string ExclamationFontFamily = "Arial";
		public static readonly StringAlignment ExclamationAlignment = StringAlignment.Center;
		public static readonly StringAlignment ExclamationLineAlignment = StringAlignment.Center;
		CustomBorder border = new CustomBorder(null, true);
		PolygonFillStyle fillStyle = new PolygonFillStyle(null);
		HitTestController hitTestController = new HitTestController();
		public CustomBorder Border { get { return border; } }
		protected internal PolygonFillStyle ActualFillStyle { get { return fillStyle; } }
		internal HitTestController HitTestController { get { return hitTestController; } }
		protected internal new PieSeriesLabel Label { get { return (PieSeriesLabel)base.Label; } }
		/// <summary>
		/// A slice: filled by the fill style's options (on the pie's own ellipse), with a border.
		/// </summary>
		internal GraphicsCommand CreateGraphicsCommand(Pie pie, DrawOptions drawOptions, int borderThickness, bool negativeValuesPresent, bool selected) {
			RectangleF bounds = pie.Ellipse.Bounds;
			PointF center = pie.CenterPoint;
			GraphicsCommand command = new ContainerGraphicsCommand();
			GradientFillOptions gradient = fillStyle.Options as GradientFillOptions;
			float start = -pie.StartAngleInDegrees, sweep = -pie.SweepAngleInDegrees;
			// Only the fill is drawn: borderThickness, negativeValuesPresent and selected are not
			// used and no outline is added, while DevExpress also draws the slice border set in
			// Border.
			if(gradient != null)
				command.AddChildCommand(gradient.Painter.CreateGraphicsCommand(center, bounds.Width / 2, bounds.Height / 2, start, sweep, 0, bounds, drawOptions.Color, drawOptions.Color2));
			else
				command.AddChildCommand(new GradientPieGraphicsCommand(center, bounds.Width / 2, bounds.Height / 2, start, sweep, 0, bounds, drawOptions.Color, drawOptions.Color, LinearGradientMode.Vertical));
			return command;
		}
		protected internal override SimpleDiagramSeriesLayout CalculateLayout(INativeGraphics gr, Rectangle bounds, SeriesViewData viewData) {
			// No pie layout is computed in this stub, and null comes back where DevExpress lays
			// out the slices within the bounds.
			return null;
		}
		protected internal override SimpleSeriesLabel CreateSeriesLabel() {
			return new PieSeriesLabel();
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new PieDrawOptions(this);
		}
	}
	public class Pie3DSeriesView : PieSeriesView, ISimpleDiagram3DSeriesView {
		int depth = 15;
		public int Depth { get { return depth; } set { depth = value; } }
		public int GetDepthPercent() {
			return depth;
		}
		protected internal override SimpleSeriesLabel CreateSeriesLabel() {
			return new Pie3DSeriesLabel();
		}
		protected internal override DrawOptions CreateSeriesDrawOptions() {
			return new Pie3DDrawOptions(this);
		}
	}
}
