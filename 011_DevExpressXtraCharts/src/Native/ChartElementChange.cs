/*
 * Declares a flags enum of change kinds. NonSpecific is 0, meaning no bit is set, so
 * HasFlag(NonSpecific) is true for any value.
 */
using System;
using System.Drawing.Design;
using DevExpress.Data;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting;
using DevExpress.Data.Browsing;
namespace DevExpress.XtraCharts.Native {
	[Flags]
	public enum ChartElementChange {
		NonSpecific = 0,
		ClearTextureCache = 1,
	}
}
