/*
 * Caches arbitrary per-layout objects under a SeriesViewLayoutKey built from a series view's type
 * and its X and Y axes, so series that share all three share one entry.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
	public class LayoutRepository {
		Hashtable hashtable = new Hashtable();
		static SeriesViewLayoutKey CreateKey(SeriesViewBase view, AxisXBase axisX, AxisYBase axisY) {
			ViewType viewType = SeriesViewFactory.GetViewType(view);
			return new SeriesViewLayoutKey(viewType, axisX, axisY);
		}
		/// <summary>
		/// Only XY-diagram views produce a key; any other view gives null.
		/// </summary>
		public static SeriesViewLayoutKey CreateKey(Series series) {
			XYDiagramSeriesViewBase view = series.View as XYDiagramSeriesViewBase;
			if(view != null)
				return CreateKey(view, view.AxisX, view.AxisY);
			return null;
		}
		public object GetHashedObject(SeriesViewLayoutKey key) {
			if(!hashtable.Contains(key))
				return null;
			return hashtable[key];
		}
		/// <summary>
		/// Replaces any object already stored under an equal key.
		/// </summary>
		public void RegisterHashedObject(SeriesViewLayoutKey key, object hashedObject) {
			hashtable[key] = hashedObject;
		}
	}
}
