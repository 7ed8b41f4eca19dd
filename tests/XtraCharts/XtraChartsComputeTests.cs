// Tests of the XtraCharts fragment (011): the values it computes from a chart's series.
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using Xunit;

namespace Tests.XtraCharts {
	public class XtraChartsComputeTests {
		internal static Chart CreateChart() {
			Chart chart = new Chart(null);
			XYDiagram diagram = new XYDiagram(chart);
			diagram.AxisX.ScaleType = ScaleType.Numerical;
			chart.Diagram = diagram;
			return chart;
		}
		/// <summary>
		/// Each value becomes a point whose argument is its index plus one, so values 3, 4, -2 land
		/// at arguments 1, 2, 3. The tests index results by argument, as in first[1]. Series are
		/// named S0, S1 and so on from the count already on the chart.
		/// </summary>
		internal static Series AddSeries(Chart chart, SeriesViewBase view, params double[] values) {
			Series series = new Series("S" + chart.Series.Count, view);
			series.ArgumentScaleType = ScaleType.Numerical;
			for(int i = 0; i < values.Length; i++)
				series.Points.Add(new SeriesPoint(i + 1, values[i]));
			chart.AddSeries(series);
			return series;
		}

		[Fact]
		public void GridSpacing_MacroAndMicroIntervals() {
			// The expected results are 10 for a first argument of 100 and 0.1 for 1, with the
			// other two arguments unchanged. A zero second argument gives NaN rather than
			// throwing.
			Assert.Equal(10, new GridSpacingCalculator(100, 500, 50).Calculate(), 9);
			Assert.Equal(0.1, new GridSpacingCalculator(1, 500, 50).Calculate(), 9);
			Assert.True(double.IsNaN(new GridSpacingCalculator(100, 0, 50).Calculate()));
		}

		[Fact]
		public void Stacking_SplitsBySignAndStacksInSeriesOrder() {
			Chart chart = CreateChart();
			// Series S0 holds 3, 4, -2 and S1 holds 2, -1, -5 at arguments 1 to 3.
			Series[] series = { AddSeries(chart, new StackedBarSeriesView(), 3, 4, -2), AddSeries(chart, new StackedBarSeriesView(), 2, -1, -5) };
			StackedAlgorithm.ClearSummaryHash(series);
			StackedAlgorithm first = new StackedAlgorithm(true), second = new StackedAlgorithm(true);
			// S0 is processed before S1, and S1's results build on S0's values, so this order
			// matters for the expected numbers.
			first.CalculateInteractionForIndividualSeries(series[0]);
			second.CalculateInteractionForIndividualSeries(series[1]);
			// At argument 1, S1 stacks 2 on S0's 3, giving 5 with base 3. At argument 2, S0's 4 is
			// positive and S1's -1 is negative, so S1 starts a separate negative stack at base 0
			// and reaches -1. At argument 3, -5 stacks under -2, giving -7 with base -2.
			Assert.Equal(new double[] { 3, 0, 5, 0, -1, -7 }, new double[] { first[1].Value, second[2].ZeroValue, second[1].Value, second[2].ZeroValue, second[2].Value, second[3].Value });
			Assert.Equal(new double[] { 3, -2 }, new double[] { second[1].ZeroValue, second[3].ZeroValue });
			// The extremes come from S1's stacked values: the lowest is -7 and the highest is 5.
			second.CalcMinMaxValues();
			Assert.Equal(-7, second.MinValue);
			Assert.Equal(5, second.MaxValue);
		}

		[Fact]
		public void FullStacking_GivesSharesOfEachArgumentsTotal() {
			Chart chart = CreateChart();
			// At argument 1 the values are 30 and 10; at argument 2 they are -5 and -15.
			Series[] series = { AddSeries(chart, new FullStackedBarSeriesView(), 30, -5), AddSeries(chart, new FullStackedBarSeriesView(), 10, -15) };
			StackedAlgorithm.ClearSummaryHash(series);
			FullStackedAlgorithm algorithm = new FullStackedAlgorithm();
			// The accumulator is filled from both series before either series is processed, so
			// each share can use the whole argument's total.
			algorithm.CalcAccumulator(series);
			algorithm.CalculateInteractionForIndividualSeries(series[0]);
			algorithm.CalculateInteractionForIndividualSeries(series[1]);
			// 30 of the total 40 at argument 1 is 0.75. -15 of the total -20 at argument 2 is also
			// 0.75, with the sign kept as -0.75. Once both series are stacked, argument 1's top
			// reaches the full 1.0.
			Assert.Equal(0.75, algorithm.GetPercentValue(series[0], series[0].Points[0]));
			Assert.Equal(-0.75, algorithm.GetPercentValue(series[1], series[1].Points[1]));
			Assert.Equal(1.0, algorithm[1].Value, 9);
		}

		[Fact]
		public void PieShares_NegativesCountAsZeroAndAllZeroSharesEqually() {
			Chart chart = CreateChart();
			// The -1 counts as zero, so the total is 8: 2 gives 0.25 and 6 gives 0.75.
			Series pie = AddSeries(chart, new PieSeriesView(), 2, -1, 6);
			NormalizedValuesCalculator calculator = new NormalizedValuesCalculator(pie.Points);
			Assert.Equal(new double[] { 0.25, 0, 0.75 }, new double[] { calculator.CaclulateNormalizedValue(pie.Points[0]), calculator.CaclulateNormalizedValue(pie.Points[1]), calculator.CaclulateNormalizedValue(pie.Points[2]) });
			// With values 0, 0 and -3, each zero point gets 0.5 and the negative point gets 0.
			Series zero = AddSeries(chart, new PieSeriesView(), 0, 0, -3);
			calculator = new NormalizedValuesCalculator(zero.Points);
			Assert.Equal(0.5, calculator.CaclulateNormalizedValue(zero.Points[1]));
			Assert.Equal(0, calculator.CaclulateNormalizedValue(zero.Points[2]));
		}

		/// <summary>
		/// Builds count side-by-side bar series, each with one point at argument 1 and the same bar
		/// width. Each series is registered through CalcArgumentHash with the given distances.
		/// Returns the layout stored under the first series for argument 1, and hands back the
		/// views so offsets can be looked up per bar.
		/// </summary>
		static SideBySideBarsLayout Layout(int count, double barWidth, double distance, int distanceFixed, out BarSeriesView[] views) {
			Chart chart = CreateChart();
			views = new BarSeriesView[count];
			Series first = null;
			for(int i = 0; i < count; i++) {
				views[i] = new SideBySideBarSeriesView();
				views[i].BarWidth = barWidth;
				Series series = AddSeries(chart, views[i], 1);
				first = first ?? series;
				SideBySideBarsLayoutRepository.CalcArgumentHash(series, distance, distanceFixed);
			}
			return SideBySideBarsLayoutRepository.GetHashtable(first)[1];
		}
		[Fact]
		public void SideBySide_EvenAndOddCountsSpreadRoundTheArgument() {
			BarSeriesView[] views;
			// Four bars sharing 0.8 are each 0.2 wide. With a 0.02 gap, the centres are 0.22
			// apart, placed symmetrically: ±0.11 and ±0.33.
			SideBySideBarsLayout layout = Layout(4, 0.8, 0.02, 3, out views);
			Assert.Equal(new double[] { -0.33, -0.11, 0.11, 0.33 }, System.Array.ConvertAll(views, v => System.Math.Round(layout.GetDisplayOffset(v), 2)));
			Assert.Equal(0.2, layout.GetDisplayWidth(views[0]), 9);
			Assert.Equal(new int[] { -6, -2, 2, 6 }, System.Array.ConvertAll(views, v => layout.GetFixedOffset(v)));
			// Three bars sharing 0.6 are each 0.2 wide and 0.25 apart with a 0.05 gap. With an odd
			// count, the middle bar sits on the argument at offset 0.
			layout = Layout(3, 0.6, 0.05, 3, out views);
			Assert.Equal(new double[] { -0.25, 0, 0.25 }, System.Array.ConvertAll(views, v => System.Math.Round(layout.GetDisplayOffset(v), 9)));
		}

		[Fact]
		public void AxisRanges_ArePaddedByTheirOwnRules() {
			Chart chart = CreateChart();
			XYDiagram diagram = (XYDiagram)chart.Diagram;
			Series[] series = { AddSeries(chart, new SideBySideBarSeriesView(), 50, 100, 70) };
			// For values 50 to 100, the default range starts at 0.
			diagram.AxisY.Range.UpdateRange(series);
			Assert.Equal(0, diagram.AxisY.Range.MinInternal);
			diagram.AxisY.Range.AlwaysShowZeroLevel = false;
			// Without the zero level, the range is padded by 10 on each side, giving 40 to 110.
			diagram.AxisY.Range.UpdateRange(series);
			Assert.Equal(new double[] { 40, 110 }, new double[] { diagram.AxisY.Range.MinInternal, diagram.AxisY.Range.MaxInternal });
			series[0].Points.Add(new SeriesPoint(4, 5.0));
			// Adding the value 5 brings the expected minimum to 0, while the maximum stays at 110.
			diagram.AxisY.Range.UpdateRange(series);
			Assert.Equal(new double[] { 0, 110 }, new double[] { diagram.AxisY.Range.MinInternal, diagram.AxisY.Range.MaxInternal });
			series[0].Points.Add(new SeriesPoint(31, 1.0));
			series[0].Points.Add(new SeriesPoint(1, 1.0));
			// Arguments now run from 1 to 31, and the X range is expected to reach 2 beyond each
			// end: -1 to 33.
			diagram.AxisX.Range.UpdateRange(series);
			Assert.Equal(new double[] { -1, 33 }, new double[] { diagram.AxisX.Range.MinInternal, diagram.AxisX.Range.MaxInternal });
		}
	}
}
