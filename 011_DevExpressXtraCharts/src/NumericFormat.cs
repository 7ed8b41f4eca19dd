/*
 * Enumerates numeric label formats with explicit values, from General = 0 to Number = 5.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
	public enum NumericFormat {
		General = 0,
		Scientific = 1,
		FixedPoint = 2,
		Currency = 3,
		Percent = 4,
		Number = 5
	}
}
