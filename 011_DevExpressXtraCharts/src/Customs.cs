/*
 * Declares three event delegate types. Each takes the sender as object plus a matching event-args
 * object, and IChartContainer declares events of all three.
 */
using DevExpress.Data;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Extensions;
namespace DevExpress.XtraCharts {
	public delegate void CustomDrawSeriesEventHandler(object sender, CustomDrawSeriesEventArgs e);
	public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
	public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);
}
