/*
 * Tracks the earliest and latest dates found in series arguments or values, and uses the axis to
 * convert between dates and integer offsets from the earliest date. Call Update(series, useValues)
 * to rescan, then UpdateRange to fix the span. Both indexers measure from minDateTime as set by
 * those calls.
 */
using System;
using DevExpress.XtraCharts;
using DevExpress.Utils;

namespace DevExpress.XtraCharts.Native {
	public class DateTimeMap {
		private AxisBase axis;
		private DateTime minDateTime;
		private DateTime maxDateTime;
		private int maxRange;
		
		internal int MaxRange {
			get { return maxRange; }
		}
		internal DateTime MinDateTime {
			get { return minDateTime; }
		}
		internal DateTime MaxDateTime {
			get { return maxDateTime; }
		}
		internal AxisBase Axis {
			get { return axis; }
		}
		
		public DateTime this[int range] {
			get { return axis.GetDate(minDateTime, range); }
		}
		
		public int this[DateTime argument] {
			get { return axis.GetRange(minDateTime, argument); }
		}
				
		public DateTimeMap(AxisBase axis) {
			Reset();
			this.axis = axis;
		}
		
		/// <summary>
		/// Min starts at DateTime.MaxValue and max at MinValue so the first Update replaces both;
		/// maxRange of -1 marks a span not yet computed.
		/// </summary>
		private void Reset(){
			maxRange = -1;
			minDateTime = DateTime.MaxValue;
			maxDateTime = DateTime.MinValue;
		}
		private void UpdateBySeriesArgument(Series series) {
			foreach (SeriesPoint point in series.ActualPoints) {
				Update(point.DateTimeArgument);
			}
		}
		private void UpdateBySeriesValues(Series series) {
			foreach (SeriesPoint point in series.ActualPoints) {
				foreach (DateTime value in point.DateTimeValues) {
					Update(value);
				}
			}
		}
		private void UpdateSeries(Series series, bool useValues) {
			if (useValues) 
				UpdateBySeriesValues(series);
			else 
				UpdateBySeriesArgument(series);
		}
		
		public void Update(DateTime dateTime) {
			if (dateTime < minDateTime) 
				minDateTime = dateTime;
			if (dateTime > maxDateTime)
				maxDateTime = dateTime;
		}
		/// <summary>
		/// Overwrites each point's numeric values with the axis's internal value for the matching
		/// date, one per DateTimeValues entry.
		/// </summary>
		public void UpdateSeriesPoints(Series series) {
			foreach (SeriesPoint point in series.ActualPoints)
				for (int i = 0; i < point.DateTimeValues.Length; i++)
					point.Values[i] = axis.CalculateInternalValue(point.DateTimeValues[i]) ;
		}
		public void Update(Series[] series, bool useValues) {
			Reset();
			foreach (Series item in series) {
				UpdateSeries(item, useValues);
			}
		}
		public void UpdateRange() {
			maxRange = axis.GetRange(minDateTime, maxDateTime);
			// A negative span, for instance while min and max still hold their reset values,
			// collapses the map to today with a zero span.
			if (maxRange < 0) {
				minDateTime = maxDateTime = DateTime.Today;
				maxRange = 0;
			}
		}
	}
}
