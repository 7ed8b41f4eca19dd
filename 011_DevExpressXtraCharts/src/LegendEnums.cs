/*
 * Enumerates legend alignment and direction. Both alignment enums run from an outside position at
 * 0, through the inside positions, to the opposite outside position at 4.
 */
namespace DevExpress.XtraCharts {
	#region LegendAlignmentHorizontal
	public enum LegendAlignmentHorizontal {
		LeftOutside = 0,
		Left = 1,
		Center = 2,
		Right = 3,
		RightOutside = 4
	}
	#endregion
	#region LegendAlignmentVertical
	public enum LegendAlignmentVertical {
		TopOutside = 0,
		Top = 1,
		Center = 2,
		Bottom = 3,
		BottomOutside = 4
	}
	#endregion
	#region LegendDirection
	public enum LegendDirection {
		TopToBottom = 0,
		BottomToTop = 1,
		LeftToRight = 2,
		RightToLeft = 3
	}
	#endregion
}
