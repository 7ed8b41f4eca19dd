/*
 * Running positive and negative sums per argument, used to stack series values. SummaryHashtable
 * is reset and seeded with every argument of a series group. Each Update then returns the sum
 * before and after adding a value.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
	public class ValueSummary {
        double positive = 0.0;
        double negative = 0.0;
        /// <summary>
        /// With separation on, negatives add to their own sum. Otherwise every value goes to the
        /// positive sum, so a positive sum of 4 with val -1 gives old 4 and new 3.
        /// </summary>
        public void Update(double val, bool separateValuesBySign, out double oldVal, out double newVal) {
            if (separateValuesBySign && val < 0) {
                oldVal = negative;
                negative += val;
                newVal = negative;
            }
            else {
                oldVal = positive;
                positive += val;
                newVal = positive;
            }
        }
    }
	public class SummaryHashtable {
		Hashtable hash = new Hashtable();
		public ValueSummary this[double argument] { 
			get {
				// An unknown argument gets a fresh summary that is not stored, so updates to it
				// are lost and each call starts from zero.
				if(!hash.Contains(argument))
					return new ValueSummary();
				return (ValueSummary)hash[argument];
			}
		}
		public void Clear() {
			hash.Clear();
		}
        /// <summary>
        /// Clears first, so all sums restart at zero. Points with the same argument, in any series,
        /// share one summary.
        /// </summary>
        public void RegisterArguments(Series[] series) {
            Clear();
            foreach(Series currSeries in series) {
                foreach(SeriesPoint point in currSeries.ActualPoints) {
                    double argument = currSeries.PointScale.GetPointArgument(point);
                    if(!hash.Contains(argument)) {
                        ValueSummary summary = new ValueSummary();
                        hash.Add(argument, summary);
                    }
                }
            }
        }
        /// <summary>
        /// Returns every registered argument in ascending order.
        /// </summary>
        public double[] GetEntireArguments() {
            ArrayList arguments = new ArrayList();
            arguments.AddRange(hash.Keys);
            arguments.Sort();
            return (double[])arguments.ToArray(typeof(double));
        }
	}
}
