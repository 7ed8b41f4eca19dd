/*
 * Per-point drawing options for 2D pie views that carry a border and a fill style. The public
 * constructor clones both from the view. Copies are made by CreateInstance followed by DeepClone,
 * which clones both again from the source, so they don't share them with it.
 */
using System.ComponentModel;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public class PieDrawOptions : DrawOptions {
		CustomBorder border;
		PolygonFillStyle fillStyle;

		[ Description("Gets the pie series view's border settings when implementing custom drawing in the chart control.")
		]
		public CustomBorder Border { get { return border;} }

		[ Description("Gets the pie series view's fill style settings when implementing custom drawing in the chart control.")
		]
		public PolygonFillStyle FillStyle { get { return fillStyle;} }

		internal PieDrawOptions(PieSeriesView view) : base(view) {
			this.border = (CustomBorder)view.Border.Clone();
			this.fillStyle = (PolygonFillStyle)view.ActualFillStyle.Clone();
		}

		/// <summary>
		/// Used only by CreateInstance; border and fillStyle stay null until DeepClone sets them.
		/// </summary>
		protected PieDrawOptions() {}

		protected override DrawOptions CreateInstance() {
			return new PieDrawOptions();
		}

		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			// A source of another type leaves border and fillStyle unset after the base copy.
			PieDrawOptions drawOptions = obj as PieDrawOptions;
			if(drawOptions != null) {
				this.border = (CustomBorder)drawOptions.border.Clone();
				this.fillStyle = (PolygonFillStyle)drawOptions.fillStyle.Clone();
			}
		}
	}
}
