/*
 * Lays out range bar labels from one bar point. The base class maps a chosen value to screen
 * space, shifts it by the view's fixed X offset and a Y indent, and places the text box there. The
 * Max and Min subclasses label the bar ends, and the composite runs both ends plus a single
 * centred label. The composite records each result with SetCalculated, so that
 * CalculateDiagramBoundsCorrection later adds bounds only for labels that were laid out. Label
 * Kind decides which labels appear: OneLabel gives the centred label, None gives nothing,
 * MaxValueLabel or MinValueLabel gives one end, and any other kind gives both ends.
 */
using System;
using DevExpress.XtraCharts.Native;
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
	public abstract class RangeBarSeiesLabelViewDataBase : SeriesLabelViewData {
		/// <summary>
		/// Stays false until SetCalculated(true) is called. It gates the diagram bounds correction.
		/// </summary>
		bool calculated = false;

		public bool IsCalculated {
			get { return calculated; }
		}

		/// <summary>
		/// The defaults of zero offset and zero angle are kept by the composite label, which is
		/// always centred.
		/// </summary>
		protected virtual int GetLabelOffset(RangeBarSeriesLabel label) {
			return 0;
		}
		protected virtual double GetLabelAngle(RangeBarSeriesLabel label) {
			return 0.0;
		}
		protected abstract ValueFilterMode FilterMode { get; }
		protected abstract bool IsVisible(RangeBarSeriesLabel label);
		/// <summary>
		/// Picks the value-axis coordinate for the label from the bar's two values, as returned by
		/// CalculateArgumentAndValues.
		/// </summary>
		protected abstract double CalcLabelPositionValue(double actualValue, double zeroValue);


		protected internal void SetCalculated(bool calculated) {
			this.calculated = calculated;
		}
		protected override PointOptions GetActualPointOptions(Series series) {
			// The subclass's filter mode limits the point text to the value or values this label
			// stands for. The series options are then copied over it.
			PointOptions actualOptions = new RangeBarPointOptions(FilterMode);
			actualOptions.Assign(series.PointOptions);
			actualOptions.SeriesBase = series;
			return actualOptions;
		}
		protected virtual Point CalcBorderLeftTopPoint(XYDiagramMapping digramMapping, RangeBarSeriesLabel label, Point origin) {
			// A centred label is placed directly on the origin. Any other position is drawn
			// tangent to the subclass angle, corrected by the mapping.
			if (label.Position == RangeBarLabelPosition.Center)
				return Point.Round(SimpleSeriesLabel.CalcBorderLeftTopPointForCenterDrawing(origin, TextSize));
			double angle = XYDiagramMappingHelper.CorrectAngle(digramMapping, GetLabelAngle(label));
			return Point.Round(ConnectorSeriesLabel.CalcBorderLeftTopPointForTangentDrawing(origin, TextSize, angle, label.Border.ActualThickness));
		}
		protected override bool CalculateLayout(INativeGraphics gr, XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint) {
			// Clearing the flag first means an early false return never leaves a stale true.
			SetCalculated(false);
			RangeBarPointOptions pointOptions = series.PointOptions as RangeBarPointOptions;
			if (pointOptions == null)
				return false;
			RangeBarSeriesLabel label = series.Label as RangeBarSeriesLabel;
			if (label == null || !IsVisible(label))
				return false;
			RangeBarSeriesView sView = series.View as RangeBarSeriesView;
			if (sView == null)
				return false;

			double x;
			double actualValue, zeroValue;
			sView.CalculateArgumentAndValues(seriesPoint, out x, out actualValue, out zeroValue);

			double labelPositionValue = CalcLabelPositionValue(actualValue, zeroValue);
			// Mapping is done without clipping, so a label anchor can lie outside the plot area.
			Point anchorPoint = XYDiagramMappingHelper.GetScreenPointNoClipping(diagramMapping, x, labelPositionValue);
			double point_argument = series.PointScale.GetPointArgument(seriesPoint);
			int fixedOffset = sView.CalcFixedOffset(point_argument);
			// The anchor follows the bar's horizontal displacement for this argument, as given by
			// the view's CalcFixedOffset.
			anchorPoint = XYDiagramMappingHelper.ApplyXOffsetToPoint(diagramMapping, anchorPoint, fixedOffset);
			// The anchor is stored before the indent is applied, so it stays on the bar while only
			// the text box moves.
			SetAnchorPoint(anchorPoint);

			anchorPoint = XYDiagramMappingHelper.ApplyYOffsetToPoint(diagramMapping, anchorPoint, GetLabelOffset(label));
			Point leftTopCorner = CalcBorderLeftTopPoint(diagramMapping, label, anchorPoint);
			SetBounds(new RectangleF(leftTopCorner, TextSize));
			return true;
		}
		public override void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection) {
			// A label that was not laid out contributes nothing to the diagram bounds.
			if (this.calculated)
				base.CalculateDiagramBoundsCorrection(rectCorrection);
		}
	}

	public class MaxRangeBarSeiesLabelViewData : RangeBarSeiesLabelViewDataBase {
		protected override ValueFilterMode FilterMode {
			get { return ValueFilterMode.Max; }
		}
		protected override bool IsVisible(RangeBarSeriesLabel label) {
			// Shown for every kind except None, MinValueLabel and OneLabel.
			return label.Kind != RangeBarLabelKind.None && label.Kind != RangeBarLabelKind.MinValueLabel && label.Kind != RangeBarLabelKind.OneLabel;
		}
		protected override double CalcLabelPositionValue(double actualValue, double zeroValue) {
			// The max label sits at actualValue.
			return actualValue;
		}
		protected override int GetLabelOffset(RangeBarSeriesLabel label) {
			// The sign of the indent follows the position. For example, with Indent 5, Inside
			// gives -5, Outside gives 5 and Center gives 0. Any unlisted position throws.
			switch (label.Position) {
				case RangeBarLabelPosition.Center:
					return 0;
				case RangeBarLabelPosition.Inside:
					return -label.Indent;
				case RangeBarLabelPosition.Outside:
					return label.Indent;
				default:
					throw new DefaultSwitchException();
			}
		}
		protected override double GetLabelAngle(RangeBarSeriesLabel label) {
			// The tangent angle points the same way as the offset's sign: -π/2 for Inside and π/2
			// for Outside.
			switch (label.Position) {
				case RangeBarLabelPosition.Center:
					return 0.0;
				case RangeBarLabelPosition.Inside:
					return -Math.PI / 2;
				case RangeBarLabelPosition.Outside:
					return Math.PI / 2;
				default:
					throw new DefaultSwitchException();
			}
		}
	}

	public class MinRangeBarSeiesLabelViewData : RangeBarSeiesLabelViewDataBase {
		protected override ValueFilterMode FilterMode {
			get { return ValueFilterMode.Min; }
		}
		protected override bool IsVisible(RangeBarSeriesLabel label) {
			// Shown for every kind except None, MaxValueLabel and OneLabel.
			return label.Kind != RangeBarLabelKind.None && label.Kind != RangeBarLabelKind.MaxValueLabel && label.Kind != RangeBarLabelKind.OneLabel;
		}
		protected override double CalcLabelPositionValue(double actualValue, double zeroValue) {
			// The min label sits at zeroValue.
			return zeroValue;
		}
		protected override int GetLabelOffset(RangeBarSeriesLabel label) {
			// This mirrors the max label, so with Indent 5, Inside gives 5 and Outside gives -5.
			switch (label.Position) {
				case RangeBarLabelPosition.Center:
					return 0;
				case RangeBarLabelPosition.Inside:
					return label.Indent;
				case RangeBarLabelPosition.Outside:
					return -label.Indent;
				default:
					throw new DefaultSwitchException();
			}
		}
		protected override double GetLabelAngle(RangeBarSeriesLabel label) {
			// The angles are mirrored too: Inside uses π/2 and Outside uses -π/2.
			switch (label.Position) {
				case RangeBarLabelPosition.Center:
					return 0.0;
				case RangeBarLabelPosition.Inside:
					return Math.PI / 2;
				case RangeBarLabelPosition.Outside:
					return -Math.PI / 2;
				default:
					throw new DefaultSwitchException();
			}
		}
	}

	public class RangeBarSeiesLabelViewData : RangeBarSeiesLabelViewDataBase {
		/// <summary>
		/// The composite owns these child views and reuses them on every calculation.
		/// </summary>
		MaxRangeBarSeiesLabelViewData maxLabelViewData = new MaxRangeBarSeiesLabelViewData();
		MinRangeBarSeiesLabelViewData minLabelViewData = new MinRangeBarSeiesLabelViewData();

		public MaxRangeBarSeiesLabelViewData MaxLabelViewData {
			get { return maxLabelViewData; }
		}
		public MinRangeBarSeiesLabelViewData MinLabelViewData {
			get { return minLabelViewData; }
		}
		protected override ValueFilterMode FilterMode {
			get { return ValueFilterMode.All; }
		}
		protected override bool IsVisible(RangeBarSeriesLabel label) {
			return label.Kind == RangeBarLabelKind.OneLabel;
		}
		protected override double CalcLabelPositionValue(double actualValue, double zeroValue) {
			// Midpoint of the bar. For example, zeroValue 10 and actualValue 30 give 10 + 20/2 =
			// 20.
			return zeroValue + (actualValue - zeroValue) / 2;
		}
		public RangeBarSeiesLabelViewData() {
		}
		protected override Point CalcBorderLeftTopPoint(XYDiagramMapping digramMapping, RangeBarSeriesLabel label, Point origin) {
			// The single label is always centred on the midpoint, whatever its Position is.
			return Point.Round(SimpleSeriesLabel.CalcBorderLeftTopPointForCenterDrawing(origin, TextSize));
		}
		public override bool Calculate(INativeGraphics gr, XYDiagramMapping digramMapping, Series series, SeriesPoint seriesPoint) {
			bool maxLabelCalculated = maxLabelViewData.Calculate(gr, digramMapping, series, seriesPoint);
			bool minLabelCalculated = minLabelViewData.Calculate(gr, digramMapping, series, seriesPoint);
			bool labelCalculated = base.Calculate(gr, digramMapping, series, seriesPoint);
			// Each flag is set only after all three layouts run, so the child results are recorded
			// from their Calculate calls.
			maxLabelViewData.SetCalculated(maxLabelCalculated);
			minLabelViewData.SetCalculated(minLabelCalculated);
			SetCalculated(labelCalculated);

			// The result is true if either end label was laid out. Otherwise it is the single
			// label's result, so for OneLabel it is decided by the centred label alone.
			if (!maxLabelCalculated && !minLabelCalculated)
				return labelCalculated;
			return true;
		}
		public override void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection) {
			// Each child applies its correction only if its own flag is set.
			maxLabelViewData.CalculateDiagramBoundsCorrection(rectCorrection);
			minLabelViewData.CalculateDiagramBoundsCorrection(rectCorrection);
			if (this.IsCalculated)
				base.CalculateDiagramBoundsCorrection(rectCorrection);
		}
	}
}
