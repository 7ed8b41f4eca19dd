/*
 * Extends point drawing options with a line style taken from a line series view. The style is
 * cloned and the view's antialiasing setting is stamped onto it. Copies keep a reference to the
 * same view and clone the style again.
 */
namespace DevExpress.XtraCharts {
	using System.ComponentModel;
	using DevExpress.Data;	public class LineDrawOptions : PointDrawOptions {
		LineStyle lineStyle;
		/// <summary>
		/// The view reference is shared with copies, not cloned.
		/// </summary>
		LineSeriesView view;		[
		Description("Gets the line series view's marker settings when implementing custom drawing in the chart control."),
		]
		public new Marker Marker { get { return (Marker)base.Marker; } }		[
		Description("Gets the line series view's line style settings when implementing custom drawing in the chart control."),
		]
		public LineStyle LineStyle { get { return lineStyle; } }		internal LineDrawOptions(LineSeriesView view) : base(view) {
			this.view = view;
			this.lineStyle = (LineStyle)view.LineStyle.Clone();
			// Antialiasing is applied to the cloned style, so the view's own LineStyle is left
			// unchanged.
			this.lineStyle.SetAntiAliasMode(view.LineAntialiasing);
		}
		protected LineDrawOptions() : base() {
		}
		protected override DrawOptions CreateInstance() {
			return new LineDrawOptions();
		}
		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			LineDrawOptions lineDrawOptions = obj as LineDrawOptions;
			if(lineDrawOptions != null) {
				view = lineDrawOptions.view;
				lineStyle = (LineStyle)lineDrawOptions.lineStyle.Clone();
				// This repeats the constructor's step, so the copied style carries the source
				// view's antialiasing mode.
				lineStyle.SetAntiAliasMode(lineDrawOptions.view.LineAntialiasing);
			}
		}
	}
}
