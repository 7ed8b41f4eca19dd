/*
 * Keeps one AccumulatorHashtable per chart and fills it by adding each point's first value to the
 * accumulator for that point's numeric argument. A chart's table is created the first time it is
 * looked up.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
	internal class AccumulatorRepository {
		Hashtable hash = new Hashtable();
		/// <summary>
		/// A null chart yields null. For any other chart, an empty table is created and stored on
		/// first access, so a non-null chart always gets a table.
		/// </summary>
		public AccumulatorHashtable this[Chart chart] {
			get {
				if(chart == null)
					return null;
				if(!hash.Contains(chart)) {
					AccumulatorHashtable accTable = new AccumulatorHashtable();
					hash.Add(chart, accTable);
					return accTable;
				}
				return (AccumulatorHashtable)hash[chart];
			}
		}
		public void ClearAccumulatorHashTable(Chart chart) {
            this[chart].Clear();
        }
        public void CalcAccumulator(Series series) {
        	foreach(SeriesPoint point in series.ActualPoints) {
				double argument = series.PointScale.GetPointArgument(point);
				// Points with the same argument, from any series, add into the same accumulator.
				// Nothing is cleared here, so ClearAccumulatorHashTable must run before a fresh
				// pass.
				this[series.Owner][argument].Update(point.GetValue(0));
			}
		}
	}
}
