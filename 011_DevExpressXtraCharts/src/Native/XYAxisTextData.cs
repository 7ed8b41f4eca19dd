/*
 * Collects axis label texts and grid positions, and splits labels into two alternating rows when
 * they are staggered. AxisGridData gathers unique finite grid values, keeping all of them in
 * TotalValues and only the in-range ones in Values, then derives minor ticks between neighbours.
 * AxisTextData turns those values into labelled items, sorts them and, in CalculateLayout, fills
 * PrimaryItems and StaggeredItems.
 */
using System;
using System.Collections;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	#region AxisTextItem
	public class AxisTextItem : IComparable {
		private double value;
		private string text;
		public double Value { get { return value;} }
		public string Text { get { return text;} }
		public AxisTextItem(double value, string text) {
			this.value = value;
			this.text = text;
		}
		/// <summary>
		/// Orders items by value only, so Sort arranges labels along the axis; the cast throws if
		/// obj is not an AxisTextItem.
		/// </summary>
		public int CompareTo(object obj) {
			AxisTextItem item = (AxisTextItem)obj;
			return MathUtils.CompareDoubles(value, item.Value);
		}
	}
	#endregion
	#region AxisTextData
	public class AxisTextData {
		private AxisBase axis;
		private ArrayList items = new ArrayList();
		private AxisTextItem[] primaryItems;
		private AxisTextItem[] staggeredItems;
		
		private AxisTextItem this[int index] { get { return (AxisTextItem)items[index]; } }

		public int Count { get { return items.Count; } }
		public AxisTextItem[] PrimaryItems { get { return primaryItems;  } }
		public AxisTextItem[] StaggeredItems { get { return staggeredItems; } }
		
		public AxisTextData(AxisBase axis) {
			this.axis = axis;
		}
		private void CalculatePrimaryItems() {
			// The primary row takes even indices. With 5 items it gets 3, namely items 0, 2 and 4,
			// which leaves 1 and 3 for the staggered row.
			int lenPrimary = (Count / 2) + Count % 2;
			primaryItems = new AxisTextItem[lenPrimary];
			for (int i = 0, j = 0; i < lenPrimary; i++, j += 2) 
				primaryItems[i] = this[j];
			
		}
		private void CalculateStaggeredItems() {
			int lenStaggered = Count / 2;
			staggeredItems = new AxisTextItem[lenStaggered];
			for (int i = 0, j = 1; i < lenStaggered; i++, j += 2) 
				staggeredItems[i] = this[j];
		}
		
		/// <summary>
		/// Values outside the axis range are dropped, so Count can be smaller than the number of
		/// grid values offered.
		/// </summary>
		public void Add(double value, string text) {
			if (axis.Range.ValueWithinRange(value)) {
				items.Add(new AxisTextItem(value, text));
			}
		}
		public void Add(AxisGridData gridData) {
			foreach (double value in gridData.Values) {
				Add((double)value, axis.ActualLabel.ConstructText((double)value));
			}
		}
		public void Sort() {
			items.Sort();
		}
		/// <summary>
		/// Rows alternate in current item order, which follows the axis only after Sort.
		/// </summary>
		public void CalculateLayout() {
			if (axis.ActualLabel.Staggered) {
				CalculatePrimaryItems();
				CalculateStaggeredItems();
			} else {
				primaryItems = (AxisTextItem[])items.ToArray(typeof(AxisTextItem));
				staggeredItems = new AxisTextItem[0];
			}
		}
	}
	#endregion
	#region AxisGridData
	public class AxisGridData {
		private AxisBase axis;
		private ArrayList values = new ArrayList();
		private ArrayList totalValues = new ArrayList();
		private ArrayList minorValues = new ArrayList();
		
		public double[] Values { get { return (double[])values.ToArray(typeof(double)); } }
		public double[] TotalValues { get { return (double[])totalValues.ToArray(typeof(double)); } }
		public double[] MinorValues { get { return (double[])minorValues.ToArray(typeof(double)); } }
		
		public AxisGridData(AxisBase axis) {
			this.axis = axis;
		}
		/// <summary>
		/// Uses a linear scan with exact equality, so near-equal doubles both stay.
		/// </summary>
		private void AddUniqueValueToList(double value, ArrayList list) {
			for (int i = 0; i < list.Count; i++)
				if (value == (double)list[i])
					return;
			list.Add(value);
		}
		private bool CanAddValue(double value) {
			return (!double.IsPositiveInfinity(value)) && (!double.IsNegativeInfinity(value)) && (!double.IsNaN(value));
		}
		/// <summary>
		/// Splits the gap into MinorCount + 1 parts and keeps the in-range interior points; for
		/// example, 0 to 10 with MinorCount 4 gives 2, 4, 6 and 8.
		/// </summary>
		private double[] CalculateMinorValuesByRange(double minVal, double maxVal) {
			double delta = (maxVal - minVal) / (axis.MinorCount + 1);
			ArrayList minorValues = new ArrayList(axis.MinorCount - 1);
			for (int i = 1; i <= axis.MinorCount; i++) {
				double value = minVal + delta * i;
				if (axis.Range.ValueWithinRange(value))
					minorValues.Add(value);
			}
			return (double[])minorValues.ToArray(typeof(double));
		}
		/// <summary>
		/// Uses TotalValues, including out-of-range majors, so minor ticks also fill gaps that
		/// cross the range edge; pairs follow list order, which is ascending only after Sort.
		/// </summary>
		public void CalculateMinorValues() {
			double[] total = TotalValues;
			minorValues.Clear();
			for (int i = 0; i < total.Length - 1; i++)
				minorValues.AddRange(CalculateMinorValuesByRange(total[i], total[i + 1]));
		}
		/// <summary>
		/// Skips the finiteness and range checks and puts the value in both lists.
		/// </summary>
		public void AddValueNonCheck(double value) {
			AddUniqueValueToList(value, totalValues);
			AddUniqueValueToList(value, values);
		}
		public void AddValue(double value) {
			if (CanAddValue(value)) {
				AddUniqueValueToList(value, totalValues);
				if (axis.Range.ValueWithinRange(value))
					AddUniqueValueToList(value, values);
			}
		}
		public void Sort() {
			values.Sort(new DoubleComparer());
			totalValues.Sort(new DoubleComparer());
		}
		public void Reverse() {
			values.Reverse();
			totalValues.Reverse();
		}
	}
	#endregion
}
