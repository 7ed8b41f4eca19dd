/*
 * Records, for each series, which kinds of incompatibility were found and the master series
 * involved in each. The per-series SeriesIncompatibilityInfo is created on the first Add for that
 * series.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
	public class SeriesIncompatibilityStatistics {
		Hashtable hash = new Hashtable();
		/// <summary>
		/// Returns null for a series that was never added.
		/// </summary>
		public SeriesIncompatibilityInfo this[Series series] { get { return hash[series] as SeriesIncompatibilityInfo; } }

		SeriesIncompatibilityInfo GetIncompatibilityInfo(Series series) {
			SeriesIncompatibilityInfo incompatibilityInfo = this[series];
			if(incompatibilityInfo == null) {
				incompatibilityInfo = new SeriesIncompatibilityInfo();
				hash.Add(series, incompatibilityInfo);
			} 
			return incompatibilityInfo;
		}
		/// <summary>
		/// masterSeries may be null. Adding a type already recorded for the same series replaces
		/// its master.
		/// </summary>
		public void Add(Series series, SeriesIncompatibilityType type, Series masterSeries) {
			if(series == null)
				throw new ArgumentNullException("series");
			SeriesIncompatibilityInfo incompatibilityInfo = GetIncompatibilityInfo(series);
			incompatibilityInfo.AddIncompatibility(type, masterSeries);
		}
		public void Clear() {
			hash.Clear();
		}
	}
}
