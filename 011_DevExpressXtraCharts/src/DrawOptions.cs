/*
 * Provides the base for per-series drawing options that are handed out during custom drawing.
 * Clone first asks the most-derived class for an empty instance through CreateInstance. It then
 * runs DeepClone on that instance with the source, and each level copies its own fields before or
 * after calling its base.
 */
namespace DevExpress.XtraCharts {
	using DevExpress.XtraCharts.Native;
	using System.Collections;
	using System.Drawing;
	using System.ComponentModel;
	using DevExpress.Data;
	using System;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;

	public abstract class DrawOptions : System.ICloneable {
		Color color = Color.Empty;
		internal Color Color2 {
			get { return color2; }
			set { color2 = value; }
		}
		Color color2 = Color.Empty;
		[
		Description("Gets or sets the series view or series view point color when implementing custom drawing in the chart control."),
		]
		public Color Color {
			get { return color; }
			set { color = value; }
		}
		public object Clone() {
			DrawOptions result = CreateInstance();
			result.DeepClone(this);
			return result;
		}
		protected abstract DrawOptions CreateInstance();
		protected DrawOptions() {
		}
		protected DrawOptions(SeriesViewBase view) {
			this.color = view.ActualColor;
			// Color2 is taken from the owner's palette by the series' position in ActualSeries.
			// For example, the third series maps to index 2, which gives GetColor2(2).
			this.color2 = view.Series.Owner.Palette.GetColor2(new ArrayList(view.Series.Owner.ActualSeries).IndexOf(view.Series));
		}
		protected virtual void DeepClone(object obj) {
			DrawOptions drawOptions = obj as DrawOptions;
			if(drawOptions != null) {
				Color = drawOptions.Color;
				Color2 = drawOptions.Color2;
			}
		}
		/// <summary>
		/// Per-point colors replace the series colors only when the view colors each point
		/// separately. Otherwise the series-level Color and Color2 stay in place.
		/// </summary>
		protected internal virtual void InitializeSeriesPointDrawOptions(SeriesViewBase view, int seriesPointIndex) {
			if(view.ActualColorEach) {
				Color = view.GetPointColor(seriesPointIndex);
				Color2 = view.GetPointColor2(seriesPointIndex);
			}
		}
	}
}
