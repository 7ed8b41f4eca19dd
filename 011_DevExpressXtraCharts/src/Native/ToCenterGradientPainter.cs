/*
 * Radial gradient that puts the second color at the center and the first color around it.
 */
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
	internal class ToCenterGradientPainter : RadialGradientPainter {
		protected override Color GetCenterColor(Color color1, Color color2) {
			return color2;
		}

		protected override Color GetSurroundColor(Color color1, Color color2) {
			return color1;
		}
	}
}
