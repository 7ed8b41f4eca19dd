/*
 * Holds the custom labels of one axis and keeps each label's axis value in step with that axis.
 * Add and AddRange call UpdateAxisValue on every label before handing it to the base collection,
 * and UpdateAxisValues re-runs the same step for all stored labels. The grid and text fill methods
 * pass on only labels the owning axis accepts through IsCompatibleWith. UpdateMaps feeds the
 * values of visible labels into the axis's qualitative or date-time map, depending on the axis
 * scale type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraCharts.Native;
using DevExpress.Utils;

namespace DevExpress.XtraCharts {
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartCollectionSerializer,DevExpress.XtraCharts.v6.3",
		"System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class CustomAxisLabelCollection : ChartElementNamedCollection {
		protected override string NamePrefix {
			get { return "Label"; }
		}
		[Description("Provides indexed access to individual items in the collection.")]
		public CustomAxisLabel this[int index] { get { return (CustomAxisLabel)List[index]; } }
		internal Axis Owner { get { return (Axis)base.Owner; } }
		internal CustomAxisLabelCollection(Axis axis) : base(axis) {
		}
		/// <summary>
		/// The label's axis value is set against the owning axis before it joins the collection;
		/// the returned index comes from the base Add.
		/// </summary>
		public int Add(CustomAxisLabel label) {
			label.UpdateAxisValue(Owner);
			return base.Add(label);
		}
		/// <summary>
		/// Every label is updated first and then the whole array is added in one call, so a null
		/// element throws before anything is stored.
		/// </summary>
		public void AddRange(CustomAxisLabel[] coll) {
			foreach (CustomAxisLabel label in coll)
				label.UpdateAxisValue(Owner);
			base.AddRange(coll);
		}
		public void Remove(CustomAxisLabel label) {
			base.Remove(label);
		}
		public bool Contains(CustomAxisLabel label) {
			return base.Contains(label);
		}
		public CustomAxisLabel GetAxisLabelByName(string name) {
			return (CustomAxisLabel)base.GetElementByName(name);
		}
		internal void FillAxisGridData(AxisGridData axisGridData) {
			// Labels that fail Owner.IsCompatibleWith are skipped silently and add no grid data.
			foreach (CustomAxisLabel label in this)
				if (Owner.IsCompatibleWith(label))
					label.FillAxisGridData(axisGridData);
		}
		internal void FillAxisTextData(AxisTextData axisTextData) {
			// Text data uses the same compatibility filter as grid data, so a label either
			// contributes to both or to neither.
			foreach (CustomAxisLabel label in this)
				if (Owner.IsCompatibleWith(label))
					label.FillAxisTextData(axisTextData);
		}
		internal void UpdateAxisValues() {
			foreach (CustomAxisLabel label in this)
				label.UpdateAxisValue(Owner);
		}
		/// <summary>
		/// A null owner is a no-op; a Qualitative scale updates the qualitative map, DateTime
		/// updates the date-time map, and any other scale type leaves both maps unchanged.
		/// </summary>
		internal void UpdateMaps() {
			if (Owner == null)
				return;
			if (Owner.ScaleType == ScaleType.Qualitative)
				UpdateQualitativeMap();
			else
				if (Owner.ScaleType == ScaleType.DateTime)
					UpdateDateTimeMap();
		}
		void UpdateQualitativeMap() {
			// Hidden labels and labels with a null axis value are skipped; the others are appended
			// in collection order as their ToString form.
			foreach (CustomAxisLabel label in this)
				if (label.Visible && label.AxisValue != null)
					Owner.QuMap.AddTail(label.AxisValue.ToString());
		}
		void UpdateDateTimeMap() {
			// The cast requires each visible, compatible label to hold a boxed DateTime; any other
			// value, including null, makes the cast throw.
			foreach (CustomAxisLabel label in this)
				if (label.Visible && Owner.IsCompatibleWith(label))
					Owner.DtMap.Update((DateTime)label.AxisValue);
		}
	}
}
