/*
 * Gives custom drawing of a 3D bar view its own copy of the view's fill style. The internal
 * constructor clones the view's actual fill style. CreateInstance followed by DeepClone clones the
 * source's style again, so a copy never shares a style object with its source.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public class Bar3DDrawOptions : DrawOptions {
		RectangleFillStyle3D fillStyle;

		[
		Description("Gets the fill style settings of the Bar 3D Series View when implementing custom draw in the chart control.")
		]
		public RectangleFillStyle3D FillStyle { get { return fillStyle; } }
		internal Bar3DDrawOptions(Bar3DSeriesView view) : base(view) {
			fillStyle = (RectangleFillStyle3D)view.ActualFillStyle.Clone();
		}
		protected Bar3DDrawOptions() { }

		protected override DrawOptions CreateInstance() {
			return new Bar3DDrawOptions();
		}
		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			Bar3DDrawOptions source = obj as Bar3DDrawOptions;
			// A source of another DrawOptions type leaves fillStyle untouched, which is null for
			// an instance made by CreateInstance.
			if (source != null)
				fillStyle = (RectangleFillStyle3D)source.fillStyle.Clone();
		}
	}
}
