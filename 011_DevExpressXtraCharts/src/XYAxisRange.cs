/*
 * Pads the automatic axis ranges held by the AxisRange base. The argument range widens at both
 * ends when a series view asks for it or the range is empty. The value range adds a tenth of its
 * span without crossing zero and can be stretched to include zero.
 */
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts;
using DevExpress.Utils;

namespace DevExpress.XtraCharts {
	public sealed class AxisXRange : AxisRange {
		internal AxisXRange(AxisXBase axis): base(axis) { 
		}
		internal AxisXRange(AxisX3D axis)
			: base(axis) {
		}
		protected override object GetMinRange(Series series) {
			return series.PointScale.MinArgument ;
		}
		protected override object GetMaxRange(Series series) {
			return series.PointScale.MaxArgument;
		}
		protected override void CorrectRange(Series[] actualSeries) {
			bool needsCorrection = false;
			foreach (Series item in actualSeries) {
				needsCorrection = item.View.NeedCorrectXAxisRange;
				if (needsCorrection)
					break;
			}
			// Returns early only when no view needs correction and min differs from max. For
			// example, a single argument 3 on a numeric scale gets correction 0, which is raised
			// to 0.5, giving 2.5 to 3.5.
			if(!needsCorrection && MathUtils.CompareDoubles(MaxInternal - MinInternal, 0.0) != 0)
				return;

			double correction = (Axis.ScaleType == ScaleType.Qualitative) ? 0.5 : (MaxInternal - MinInternal) / 15;
			correction = (correction < 0.5) ? 0.5 : correction;
			MinInternal -= correction;
			MaxInternal += correction;
		}
		protected override ChartElement CreateObjectForClone() {
			return new AxisXRange((AxisXBase)null);
		}
	}
	
	public sealed class AxisYRange : AxisRange {		
		private bool ActualAlwaysShowZeroLevel {
			get { return Axis.ScaleType == ScaleType.Numerical ? AlwaysShowZeroLevel : false; }
		}
		internal AxisYRange(AxisYBase axis): base(axis) {
		}
		internal AxisYRange(AxisY3D axis)
			: base(axis) {
		}
		protected override object GetMinRange(Series series) {
			return series.MinValue;
		}
		protected override object GetMaxRange(Series series) { 
			return series.MaxValue;
		}
		protected override void CorrectRange(Series[] actualSeries) {
			// An all-zero range becomes 0 to 1 so the axis still has a nonzero span.
			if (MaxInternal == 0.0 && MinInternal == 0.0) {
				MinInternal = 0.0;
				MaxInternal = 1.0;
				return;
			}
			double delta;
			// Delta is the largest magnitude when both ends share a sign, otherwise the full span;
			// for example, 20 to 100 pads by 10 and gives 10 to 110.
			if (MaxInternal > 0.0 && MinInternal > 0.0) 
				delta = MaxInternal;
			else {
				if (MaxInternal < 0.0 && MinInternal < 0.0)
					delta = -MinInternal;
				else
					delta = MaxInternal - MinInternal;
			}
			
			double deltaPart = delta / 10;
			double newMin = MinInternal - deltaPart;
			// Padding never pushes a non-negative min below zero or a non-positive max above it;
			// for example, 0 to 50 keeps min 0 and gets max 55.
			MinInternal = (newMin < 0 && MinInternal >= 0) ? 0 : newMin;
			double newMax = MaxInternal + deltaPart;
			MaxInternal = (newMax > 0 && MaxInternal <= 0) ? 0 : newMax;
			if (ActualAlwaysShowZeroLevel) {
				if (MinInternal > 0.0)
					MinInternal = 0.0;
				if (MaxInternal < 0.0)
					MaxInternal = 0.0;
			}

		}
		protected override ChartElement CreateObjectForClone() {
			return new AxisYRange((AxisYBase)null);
		}
	}
}
