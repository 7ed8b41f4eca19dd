/*
 * Radial gradient that puts the first color at the center and the second color around it.
 */
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
	internal class FromCenterGradientPainter : RadialGradientPainter {
		protected override Color GetCenterColor(Color color1, Color color2) {
			return color1;
		}
  
		protected override Color GetSurroundColor(Color color1, Color color2) {
			return color2;
		}
	}
}
