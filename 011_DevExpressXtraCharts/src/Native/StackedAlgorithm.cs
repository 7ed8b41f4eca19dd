/*
 * Generates unique numbered names, and computes stacked and full-stacked values for chart series.
 * ClearSummaryHash resets a shared per-layout SummaryHashtable for a group of series. Each series
 * then goes through CalculateInteractionForIndividualSeries, which adds its values onto the
 * running sums and caches, per argument, the base before and the top after. FullStackedAlgorithm
 * first builds per-argument positive and negative totals with CalcAccumulator, then turns each
 * value into a fraction of its total before stacking. The required order is reset and accumulate,
 * then the per-series calculation, then CalcMinMaxValues.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
	public sealed class NameGenerator {
        NameGenerator() {
        }
        static bool TestName(string[] nameList, string name) {
            for (int i = 0; i < nameList.Length; i++ ) {
                if(nameList[i] == name)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Appends 1, 2, … to baseName until the result is absent from nameList. For example,
        /// "Series" with {"Series1"} gives "Series2". The comparison is ordinal and case-sensitive.
        /// </summary>
        public static string UniqueName(string baseName, string[] nameList) {
            int i = 1;
            string correctName;
            do {
                correctName = baseName + Convert.ToString(i++);
            } while (!TestName(nameList, correctName));
            return correctName;
        }
    }

    public class StackedAlgorithm {
		ValueHashtable valueCache = new ValueHashtable(); 
		/// <summary>
		/// Does nothing for an empty array. Otherwise the first series' owner and layout key are
		/// used for the whole group, and re-registering the arguments restarts every running sum at
		/// zero.
		/// </summary>
		public static void ClearSummaryHash(Series[] series) {
			if(series.Length == 0)
				return;
			LayoutRepository layoutRepository = series[0].Owner.LayoutRepository;
			SeriesViewLayoutKey key = LayoutRepository.CreateKey(series[0]);
			SummaryHashtable hash = layoutRepository.GetHashedObject(key) as SummaryHashtable;
			if(hash == null) {
				hash = new SummaryHashtable();
				layoutRepository.RegisterHashedObject(key, hash);
			}
			hash.RegisterArguments(series);
		}
		public double MinValue { get { return minValue; } }
		public double MaxValue { get { return maxValue; } }
		public ValueCacheItem this[double argument] { get { return valueCache[argument]; } }
		/// <summary>
		/// When true, negative values stack on their own sum instead of reducing the positive one.
		/// </summary>
		bool separateValuesBySing;
		/// <summary>
		/// NaN marks no value seen yet; UpdateMinMaxValues treats NaN as unset.
		/// </summary>
		double minValue = Double.NaN;
		double maxValue = Double.NaN;
		public StackedAlgorithm(bool separateValuesBySing) {
			this.separateValuesBySing = separateValuesBySing;
		}
		public void ResetMinMaxValues() {
			minValue = Double.NaN;
			maxValue = Double.NaN;
		}
        /// <summary>
        /// Scans only the cached top values, not the bases. An empty cache leaves both values NaN.
        /// </summary>
        public void CalcMinMaxValues() {
            ResetMinMaxValues();
            foreach (DictionaryEntry entry in valueCache) {
                ValueCacheItem item = (ValueCacheItem)entry.Value;
                UpdateMinMaxValues(item.Value);
            }
        }
        /// <summary>
        /// Rebuilds the cache for one series from the shared sums, which already hold the series
        /// processed earlier in the group. Series must therefore be handled in stacking order after
        /// ClearSummaryHash, and each series only once per pass.
        /// </summary>
        public void CalculateInteractionForIndividualSeries(Series series) {
            valueCache.Clear();
            foreach(SeriesPoint point in series.View.GetDisplayPoints()) {
                double argument = series.PointScale.GetPointArgument(point);
                double zeroVal, actualVal;
                CalcStackedValues(series, argument, point.GetValue(0), separateValuesBySing, out zeroVal, out actualVal);
                // A repeated argument within one series overwrites the earlier entry with the
                // later, larger sums.
                if(valueCache.Contains(argument)) {
                    ValueCacheItem item = valueCache[argument];
                    item.Value = actualVal;
                    item.ZeroValue = zeroVal;
                    // ValueCacheItem is a struct, so the modified copy must be written back.
                    valueCache[argument] = item;
                }
                else
					valueCache.AddNewItem(argument, new ValueCacheItem(actualVal, zeroVal));
            }
        }
        protected virtual void CalcStackedValues(Series series, double argument, double val, bool separateValuesBySign, out double zeroVal, out double actualVal) {
			// Looks up the group's summary through the series' layout key. If no table is
			// registered, every point gets base 0 and top 0.
			SummaryHashtable summaryTable = series.Owner.LayoutRepository.GetHashedObject(LayoutRepository.CreateKey(series)) as SummaryHashtable;
			if(summaryTable != null)
				summaryTable[argument].Update(val, separateValuesBySign, out zeroVal, out actualVal);
			else {
				zeroVal = 0;
				actualVal = 0;
			}
        }
        void UpdateMinMaxValues(double val) {
            if (double.IsNaN(minValue) || val < minValue)
                minValue = val;
            if (double.IsNaN(maxValue) || val > maxValue)
                maxValue = val;
        }
    }

	public class FullStackedAlgorithm : StackedAlgorithm {
		/// <summary>
		/// Static, so every FullStackedAlgorithm instance shares these tables, keyed by chart.
		/// </summary>
		static AccumulatorRepository accumulatorRepository = new AccumulatorRepository();
		public FullStackedAlgorithm() : base(true) {}

		/// <summary>
		/// Expects a non-empty array. It clears the owning chart's totals and rebuilds them from
		/// the points of all given series.
		/// </summary>
		public void CalcAccumulator(Series[] series) {
			accumulatorRepository.ClearAccumulatorHashTable(series[0].Owner);
			foreach(Series currSeries in series) {
				accumulatorRepository.CalcAccumulator(currSeries);
			}
		}
		protected override void CalcStackedValues(Series series, double argument, double val, bool separateValuesBySign, out double zeroVal, out double actualVal) {
			AccumulatorHashtable accTable = accumulatorRepository[series.Owner];
			if(accTable != null) {
				// Replaces the raw value with its fraction of the same-sign total before stacking.
				// Values 2 and 6 at one argument become 0.25 and 0.75 and stack to tops of 0.25
				// and 1.
				val = accTable[argument].GetValue(val);
				base.CalcStackedValues(series, argument, val, separateValuesBySign, out zeroVal, out actualVal);
			}
			else {
				zeroVal = 0;
				actualVal = 0;
			}
		}
		/// <summary>
		/// Returns NaN when the owner is null. Otherwise it returns the point's fraction, rounded
		/// to ValuePercentPrecision digits; PointOptions must be FullStackedPointOptions or the
		/// cast throws.
		/// </summary>
		public double GetPercentValue(Series series, SeriesPoint point) {
			AccumulatorHashtable accTable = accumulatorRepository[series.Owner];
			if(accTable == null)
				return double.NaN;
			double argument = series.PointScale.GetPointArgument(point);
			double res = accTable[argument].GetValue(point.GetValue(0));
			FullStackedPointOptions pointOptions = (FullStackedPointOptions)series.PointOptions;
			return Math.Round(res, pointOptions.PercentOptions.ValuePercentPrecision);
		}
	}
}
