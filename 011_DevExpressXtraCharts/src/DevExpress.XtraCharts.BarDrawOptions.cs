/*
 * Captures a bar series view's border, fill style, shadow and second color as copies made with
 * Clone, for use in custom drawing. The internal constructor fills them from a BarSeriesView. The
 * protected parameterless constructor and CreateInstance give an empty instance whose fields
 * DeepClone fills by cloning those of another BarDrawOptions.
 */
using System.ComponentModel;
using System;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
	public class BarDrawOptions : DrawOptions {
		RectangularBorder border;
		[Description("Gets the bar series view's border settings when implementing custom drawing in the chart control.")]
		public RectangularBorder Border { get { return this.border; } }
		RectangleFillStyleBase fillStyle;
		[Description("Gets the bar series view's fill style settings when implementing custom draw in the chart control.")]
		public RectangleFillStyle FillStyle { get { return ((RectangleFillStyle)this.fillStyle); } }
		Shadow shadow;
		[Description("Gets the bar series view's shadow settings when implementing custom drawing in the chart control.")]
		public Shadow Shadow { get { return this.shadow; } }
		internal BarDrawOptions(BarSeriesView view)
: base(view) {
			this.border = (RectangularBorder)view.Border.Clone();
			this.fillStyle = (RectangleFillStyle)((ICloneable)view.ActualFillStyle).Clone();
			this.shadow = (Shadow)((ICloneable)view.Shadow).Clone();
			// The view's resolved second color is copied as well, next to the cloned style
			// objects.
			Color2 = view.ActualColor2;
		}
		protected BarDrawOptions(): base() { }
		protected override DrawOptions CreateInstance() {
			return new BarDrawOptions();
		}
		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			BarDrawOptions drawOptions = obj as BarDrawOptions;
			// If obj is not a BarDrawOptions, only the base fields are copied and these three stay
			// as they were.
			if (drawOptions != null) {
				this.border = (RectangularBorder)drawOptions.border.Clone();
				this.fillStyle = (RectangleFillStyleBase)drawOptions.fillStyle.Clone();
				this.shadow = (Shadow)drawOptions.shadow.Clone();
			}
		}
	}
}
