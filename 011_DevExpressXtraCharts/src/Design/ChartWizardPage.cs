/*
 * Enumerates wizard pages with implicit values, so None is 0 and Titles is 7 by position alone.
 */
using System.ComponentModel.Design;
using DevExpress.Utils.Design;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts.Design {
	public enum ChartWizardPage {
		None,
		ChartType,
		Appearance,
		Data,
		SeriesLabels,
		Axes,
		Legend,
		Titles
	}
}
