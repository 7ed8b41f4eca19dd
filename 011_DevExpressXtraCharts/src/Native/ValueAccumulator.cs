/*
 * Per-argument totals of positive and negative values, and the share of the same-sign total that a
 * given value makes up. AccumulatorHashtable groups them by argument.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
	public class ValueAccumulator {
        double positive = 0.0;
        double negative = 0.0;
		/// <summary>
		/// Zero changes neither total.
		/// </summary>
		public void Update(double val) {
            if (val > 0) 
                positive += val;
            if (val < 0)
                negative += val;
        }
        double CalcProportion(double val, double accValue) {
			return val / accValue;
		}
        /// <summary>
        /// A negative value returns a negative fraction of the negative total; -1 against -4 gives
        /// -0.25. Zero gives 0.
        /// </summary>
        public double GetValue(double val) {
            if (val > 0)
                return CalcProportion(val, positive);
            if (val < 0)
                return -CalcProportion(Math.Abs(val), Math.Abs(negative));
            return 0.0;
		}
    }
	public class AccumulatorHashtable {
		Hashtable hash = new Hashtable();
		/// <summary>
		/// Creates and stores an accumulator on the first access to an argument.
		/// </summary>
		public ValueAccumulator this[double argument] { 
			get {
				if(!hash.Contains(argument)) {
					ValueAccumulator accumulator = new ValueAccumulator();
					hash.Add(argument, accumulator);
					return accumulator;
				}
				return (ValueAccumulator)hash[argument];
			}
		}
		public void Clear() {
			hash.Clear();
		}
	}
}
