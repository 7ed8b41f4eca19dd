/*
 * Holds a drawing snapshot for an area series view. It keeps copies of the view's border and fill
 * style, and a second color, on top of what the line and point layers capture. The base copying
 * chain then clones this snapshot, so an area copy never shares border or fill objects with its
 * source.
 */
namespace DevExpress.XtraCharts {
	using System.ComponentModel;
	using DevExpress.Data;
	public class AreaDrawOptions : LineDrawOptions {
		AreaSeriesViewBase view;
		new LineStyle LineStyle { get { return null; } }
		/// <summary>
		/// Border and fill style are clones, so changes made during custom drawing do not reach the
		/// view's own settings.
		/// </summary>
		CustomBorder border;		[
		Description("Gets the border settings for the area series view when implementing custom drawing in the chart control."),
		]
		public CustomBorder Border { get { return border; } }
		PolygonFillStyle fillStyle;		[
		Description("Gets the fill style settings of the area series view when implementing custom drawing in the chart control."),
		]
		public PolygonFillStyle FillStyle { get { return fillStyle; } }
		internal AreaDrawOptions(AreaSeriesViewBase view) : base(view) {
			this.view = view;
			this.border = (CustomBorder)view.Border.Clone();
			this.fillStyle = (PolygonFillStyle)view.ActualFillStyle.Clone();
			// Base constructors run first and set Color2 from the palette. This line then replaces
			// that value with the view's ActualColor2.
			this.Color2 = view.ActualColor2;
		}
		protected AreaDrawOptions() : base() {
		}
		protected override DrawOptions CreateInstance() {
			return new AreaDrawOptions();
		}
		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			AreaDrawOptions areaDrawOptions = obj as AreaDrawOptions;
			if(areaDrawOptions != null) {
				// Re-cloning gives the copy its own border and fill instead of references to the
				// source's objects.
				border = (CustomBorder)areaDrawOptions.border.Clone();
				fillStyle = (PolygonFillStyle)areaDrawOptions.fillStyle.Clone();
			}
		}
	}
}
