/*
 * Captures a point series view's marker and shadow as independent copies for custom drawing. When
 * the view's marker has no fill of its own, the copied marker gets the fill defined by the current
 * appearance. That way the options always carry a concrete fill mode rather than Empty. DeepClone
 * clones both objects again for each copy.
 */
namespace DevExpress.XtraCharts {
	using System.ComponentModel;
	using DevExpress.Data;	public class PointDrawOptions : DrawOptions {
		SimpleMarker marker;		[
		Description("Gets the point series view's marker settings when implementing custom drawing in the chart control."),
		]
		public SimpleMarker Marker { get { return marker; } }
		Shadow shadow;		[
		Description("Gets the point series view's shadow settings when implementing custom drawing in the chart control."),
		]
		public Shadow Shadow { get { return shadow; } }		internal PointDrawOptions(PointSeriesView view) : base(view) {
			// Goes through CreateMarkerFromPattern rather than a plain clone, so an empty fill is
			// resolved first.
			this.marker = CreateMarkerFromPattern(view.PointMarkerOptions);
			this.shadow = (Shadow)view.Shadow.Clone();
		}
		SimpleMarker CreateMarkerFromPattern(SimpleMarker patternMarker) {
			SimpleMarker result = (SimpleMarker)patternMarker.Clone();
			// An Empty fill mode means the marker relies on the appearance. The appearance's
			// point-series marker fill is copied into the clone only, so the pattern marker is
			// left unchanged.
			if(patternMarker.FillStyle.FillMode == FillMode.Empty) {
				Native.RootAppearance appearances = Native.CommonUtils.GetActualAppearance(patternMarker);
				Native.MarkerAppearance appearance = appearances.PointSeriesViewAppearance.MarkerAppearance;
				result.FillStyle.Assign(appearance.FillStyle);
			}
			return result;		}
		protected PointDrawOptions() : base() {
		}
		protected override DrawOptions CreateInstance() {
			return new PointDrawOptions();
		}
		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			PointDrawOptions pointDrawOptions = obj as PointDrawOptions;
			if(pointDrawOptions != null) {
				// Fresh clones keep the copy's marker and shadow separate from the source's
				// objects.
				marker = (SimpleMarker)pointDrawOptions.marker.Clone();
				shadow = (Shadow)pointDrawOptions.shadow.Clone();
			}
		}
	}
}
