/*
 * Enumerates time-span formats; implicit values make Standard 0 and TotalMilliseconds 5.
 */
namespace DevExpress.XtraCharts {
	public enum TimeSpanFormat {
		Standard,
		TotalDays,
		TotalHours,
		TotalMinutes,
		TotalSeconds,
		TotalMilliseconds
	}
}
