/*
 * Enumerates link colour sources and the four link types with implicit values, so FinishToStart is
 * 0 and StartToFinish is 3.
 */
using DevExpress.Utils;
using DevExpress.Utils.BatchUpdate;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
	public enum TaskLinkColorSource {
		ParentColor,
		ParentBorderColor,
		ChildColor,
		ChildBorderColor,
		OwnColor
	}
	public enum TaskLinkType {
		FinishToStart,
		StartToStart,
		FinishToFinish,
		StartToFinish
	}
}
