/*
 * Picks a grid step from the 1, 2, 3, 5 series scaled by powers of ten. The chosen step's screen
 * length, screenDelta * interval / axisRangeDelta, must reach gridSpacingFactor.
 */
namespace DevExpress.XtraCharts.Native {
	public class GridSpacingCalculator {
		private static readonly double[] multipliers = new double[] { 1, 2, 3, 5 };
		
		private double axisRangeDelta;
		private double screenDelta;
		private double gridSpacingFactor;
		
		public GridSpacingCalculator(double axisRangeDelta, double screenDelta, double gridSpacingFactor) {
			this.axisRangeDelta = axisRangeDelta;
			this.screenDelta = screenDelta;
			this.gridSpacingFactor = gridSpacingFactor;
		}			
		
		/// <summary>
		/// Walks down 0.5, 0.3, 0.2, 0.1, 0.05 and so on, and returns the last step still wide
		/// enough; returns 1 if 0.5 already falls short.
		/// </summary>
		private double CalcMicroInterval() {
			double width = 0.1;
			double nearestValue = 1;
			while (true) {
				for (int i = multipliers.Length - 1; i >= 0; i--) {
					double interval = multipliers[i] * width;
					double gridSpacing = screenDelta / (axisRangeDelta / interval);
					if (gridSpacing >= gridSpacingFactor) {
						nearestValue = interval;
						continue;
					} else {
						return nearestValue;
					}
				}
				width /= 10;
			}
		}
		/// <summary>
		/// Returns the first of 1, 2, 3, 5, 10, 20 and so on that fits. For example, range 100 over
		/// 200 with factor 50 gives 2 per unit, so 30 (length 60) wins over 20 (length 40).
		/// </summary>
		private double CalcMacroInterval() {
			double width = 1;
			while (true) {
				for (int i = 0; i < multipliers.Length; i++) {
					double interval = multipliers[i] * width;
					double gridSpacing = screenDelta / (axisRangeDelta / interval);
					if (gridSpacing >= gridSpacingFactor)
						return interval;
				}
				width *= 10;
			}
		}
		
		public double Calculate() {
			if(!(screenDelta > 0))
				return double.NaN;
			double subdivRangeCount = screenDelta / axisRangeDelta;
			return !(subdivRangeCount < gridSpacingFactor) ? 
				CalcMicroInterval() : CalcMacroInterval();
		}
	}
}
