/*
 * Lays out one pie series from precomputed slices and turns it into drawing and label data. The
 * arrays pies, the normalized values and SeriesPointsViewData are indexed in parallel by slice.
 * CalculateSeriesLabelsViewData places each slice's label and drops those that fail.
 * CreateGraphicsCommand emits a hit-test command and then a drawing command for each slice.
 * CreateExclamationGraphicsCommand adds warning text whenever negative values were counted.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts.Native {
	public class PieSeriesLayout : SimpleDiagramSeriesLayout {
		Pie[] pies;
		/// <summary>
		/// Count of points with negative values; any count above zero turns on the warning and is
		/// passed to each slice's drawing.
		/// </summary>
		int negativeValuesCount;
		float exclamationFontEmSize;

		Pie[] Pies { get { return this.pies; } }
		int NegativeValuesCount { get { return this.negativeValuesCount; } }
		bool NegativeValuesPresent { get { return this.NegativeValuesCount > 0; } }
		float ExclamationFontEmSize { get { return this.exclamationFontEmSize; } }

		public PieSeriesLayout(SimpleDiagramSeriesViewData seriesViewData, RectangleF bounds, Pie[] pies, int negativeValuesCount, float exclamationFontEmSize)
			: base(seriesViewData, bounds) {
			this.pies = pies;
			this.negativeValuesCount = negativeValuesCount;
			this.exclamationFontEmSize = exclamationFontEmSize;
		}
		public void CalculateSeriesLabelsViewData(PieSeriesView view, double[] normValues) {
			PieSeriesLabel seriesLabel = view.Label;
			if(seriesLabel == null)
				return;
			RectangleF labelBounds = Bounds;
			// Two-column labels get bounds enlarged by ColumnIndent, so the connector's horizontal
			// end lands that far beyond the pie.
			if(seriesLabel.Position == PieSeriesLabelPosition.TwoColumns) {
				labelBounds = GraphicUtils.InflateRect(Bounds, seriesLabel.ColumnIndent, seriesLabel.ColumnIndent);
			}
			int visiblePointCount = CalcVisiblePointCount(normValues);
			for(int i = 0; i < pies.Length; i++) {
				PieSeriesLabelViewData labelViewData = SeriesViewData.SeriesPointsViewData[i].LabelViewData as PieSeriesLabelViewData;
				// A label whose view data is not pie label data, or that Calculate cannot place,
				// is removed by nulling its view data.
				if((labelViewData == null) || (!labelViewData.Calculate(seriesLabel, pies[i], labelBounds, SeriesViewData.SeriesPointsViewData[i].DrawOptions, normValues[i], visiblePointCount)))
					SeriesViewData.SeriesPointsViewData[i].LabelViewData = null;
			}
		}
		public override GraphicsCommand CreateGraphicsCommand() {
			PieSeriesView pieSeriesView = SeriesViewData.View as PieSeriesView;
			if(pieSeriesView == null)
				return null;
			GraphicsCommand command = new ContainerGraphicsCommand();
			for(int i = 0; i < Pies.Length; i++) {
				GraphicsCommand hitTestCommand = new HitTestingGraphicsCommand(pieSeriesView.HitTestController, pieSeriesView.Series, CalcHitRegion(Pies[i]), Pies[i].Point);
				DrawOptions drawOptions = SeriesViewData.SeriesPointsViewData[i].DrawOptions;
				PieDrawOptions pieDrawOptions = drawOptions as PieDrawOptions;
				// A border thickness of 0 is used when the point's options aren't PieDrawOptions.
				GraphicsCommand viewCommand = pieSeriesView.CreateGraphicsCommand(Pies[i], drawOptions, pieDrawOptions != null ? pieDrawOptions.Border.ActualThickness : 0, NegativeValuesPresent, false);
				command.AddChildCommand(hitTestCommand);
				command.AddChildCommand(viewCommand);
			}
			return command;
		}
		public override GraphicsCommand CreateShadowGraphicsCommand() {
			return null;
		}
		/// <summary>
		/// Only strictly positive shares count, so zero and negative points don't make a centered
		/// label move off the pie center.
		/// </summary>
		int CalcVisiblePointCount(double[] pointValues) {
			int visiblePointCount = 0;
			foreach(double value in pointValues) {
				if(value > 0)
					visiblePointCount++;
			}
			return visiblePointCount;
		}
		/// <summary>
		/// The hit region is the slice's start and sweep cut from an ellipse filling the whole
		/// layout bounds.
		/// </summary>
		Region CalcHitRegion(Pie pie) {
			Region hitRegion = GraphicUtils.GetEmptyRegion();
			using(GraphicsPath path = new GraphicsPath()) {
				path.AddPie(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height, pie.StartAngleInDegrees, pie.SweepAngleInDegrees);
				hitRegion.Union(path);
			}
			return hitRegion;
		}
		public override GraphicsCommand CreateExclamationGraphicsCommand() {
			if(!this.NegativeValuesPresent)
				return null;
			// The font is held by the DisposeGraphicsCommand that also parents the outline and the
			// text.
			NativeFontDisposable nativeFont = new NativeFontDisposable(new Font(PieSeriesView.ExclamationFontFamily, this.ExclamationFontEmSize));
			GraphicsCommand exclamationCommand = new DisposeGraphicsCommand(nativeFont);
			// When every slice is negative, a black outline ellipse inscribed in the bounds is
			// drawn; bounds (10,10,200,100) give center (110,60) with radii 100 and 50.
			if(this.NegativeValuesCount == this.Pies.Length) {
				float width = this.Bounds.Width / 2;
				float height = this.Bounds.Height / 2;
				PointF center = new PointF(this.Bounds.Left + width, this.Bounds.Top + height);
				exclamationCommand.AddChildCommand(new BoundedEllipseGraphicsCommand(center, width, height, Color.Black, 1));
			}
			string exclamationText = ChartLocalizer.GetString(ChartStringId.PieIncorrectValuesText);
#pragma warning disable 618
			exclamationCommand.AddChildCommand(new BoundedTextGraphicsCommand(exclamationText, nativeFont, Color.Black, false, this.Bounds, PieSeriesView.ExclamationAlignment, PieSeriesView.ExclamationLineAlignment));
#pragma warning restore 618
			return exclamationCommand;
		}
	}
	/// <summary>
	/// Same layout for 3D pies with no added behavior.
	/// </summary>
	public class Pie3DSeriesLayout : PieSeriesLayout {
		public Pie3DSeriesLayout(SimpleDiagramSeriesViewData seriesViewData, RectangleF bounds, Pie[] pies, int negativeValuesCount, float exclamationFontEmSize)
			: base(seriesViewData, bounds, pies, negativeValuesCount, exclamationFontEmSize) {
		}
	}
}
