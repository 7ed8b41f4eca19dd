/*
 * Turns each series point's first value into its share of the total, with negative values counted
 * as zero. If no point is positive, each non-negative point gets an equal share instead. The
 * constructor computes the weights and their sum once, and each later lookup divides a point's
 * stored weight by that sum.
 */
using System;
using System.Drawing.Drawing2D;
using DevExpress.Utils;

namespace DevExpress.XtraCharts.Native {
	public class NormalizedValuesCalculator {
		SeriesPointCollection points;
		double normSum;
		double[] normValues;
		public NormalizedValuesCalculator(SeriesPointCollection points) {
			this.points = points;
			this.normValues = CalculateNormValues(this.points);
			this.normSum = CalculateNormSum(this.normValues);
		}
		double[] CalculateNormValues(SeriesPointCollection points) {
			bool allowZeroValues = true;
			double[] checkValues = new double[points.Count];
			double[] normValues = new double[points.Count];
			for(int i = 0; i < points.Count; i++) {
				double checkValue = points[i].GetValue(0);
				if(checkValue < 0.0) {
					checkValues[i] = 0.0;
					normValues[i] = 0.0;
				}
				else {
					checkValues[i] = checkValue;
					normValues[i] = 1;
				}
				if(checkValue > 0)
					allowZeroValues = false;
			}
			// Example: values 3, -1, 1 give weights 3, 0, 1 and shares 0.75, 0, 0.25; values 0, 0,
			// -2 give weights 1, 1, 0 and shares 0.5, 0.5, 0.
			if(allowZeroValues)
				return normValues;
			else
				return checkValues;
		}
		double CalculateNormSum(double[] normValues) {
			double sum = 0.0;
			foreach(double value in normValues)
				sum += value;
			// The sum is zero only with no points or all-negative values; replacing it by 1 makes
			// every share 0 instead of NaN.
			if(MathUtils.CompareDoubles(sum, 0.0) == 0)
				return 1.0;
			else
				return sum;
		}
		public double CaclulateNormalizedValue(SeriesPoint point) {
			int index = points.IndexOf(point);
			if(index == -1)
				throw new ArgumentOutOfRangeException("pointIndex");
			return normValues[index] / normSum;
		}
	}
}
