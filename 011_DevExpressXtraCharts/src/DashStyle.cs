/*
 * Enumerates line dash patterns, from Solid = 0 to DashDotDot = 4.
 */
namespace DevExpress.XtraCharts {
	public enum DashStyle {
		Solid = 0,
		Dash = 1,
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4
	}
}
