/*
 * Per-point drawing options for 3D pie views that carry a 3D fill style. The public constructor
 * clones the view's actual fill style. Copies come from CreateInstance followed by DeepClone,
 * which clones the source's fill style.
 */
using System.ComponentModel;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public class Pie3DDrawOptions : DrawOptions {
		PolygonFillStyle3D fillStyle;

		[ Description("Gets the fill style settings of the Pie 3D Series View when implementing custom drawing in the chart control.")
		]
		public PolygonFillStyle3D FillStyle { get { return fillStyle;} }

		internal Pie3DDrawOptions(Pie3DSeriesView view) : base(view) {
			fillStyle = (PolygonFillStyle3D)view.ActualFillStyle.Clone();
		}

		/// <summary>
		/// Used only by CreateInstance; fillStyle stays null until DeepClone sets it.
		/// </summary>
		protected Pie3DDrawOptions() {}

		protected override DrawOptions CreateInstance() {
			return new Pie3DDrawOptions();
		}

		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			Pie3DDrawOptions drawOptions = obj as Pie3DDrawOptions;
			if(drawOptions != null) {
				this.fillStyle = (PolygonFillStyle3D)drawOptions.fillStyle.Clone();
			}
		}
	}
}
