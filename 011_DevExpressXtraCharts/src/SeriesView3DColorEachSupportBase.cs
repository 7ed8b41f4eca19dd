/*
 * Adds a ColorEach switch to 3D XY series views and reports it as the view's ActualColorEach. The
 * setter calls Changing and Changed even when the value does not change. Assign copies the flag
 * without those calls, and Equals compares it only after the base comparison succeeds.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
	public abstract class SeriesView3DColorEachSupportBase : XYDiagram3DSeriesViewBase  {
		bool colorEach = false;

		protected internal override bool ActualColorEach { get { return ColorEach; } }

		[
		RefreshProperties(RefreshProperties.Repaint),
		Description("Gets or sets a value that specifies whether each data point of a series is shown in a different color.")
		]
		public bool ColorEach {
			get { return colorEach; }
			set {
				Changing();
				colorEach = value;
				Changed();
			}
		}

		protected SeriesView3DColorEachSupportBase() : base() { }

		protected internal override bool ShouldSerialize() {
			return base.ShouldSerialize() || ShouldSerializeColorEach();
		}
		/// <summary>
		/// The default is false, so only a true value is written out.
		/// </summary>
		bool ShouldSerializeColorEach() { return colorEach; }

		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			SeriesView3DColorEachSupportBase view = obj as SeriesView3DColorEachSupportBase;
			if(view == null) return;
			colorEach = view.colorEach;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override bool Equals(object obj) {
			if(!base.Equals(obj)) return false;
			SeriesView3DColorEachSupportBase view = (SeriesView3DColorEachSupportBase)obj;
			return colorEach == view.colorEach;
		}
	}
}
