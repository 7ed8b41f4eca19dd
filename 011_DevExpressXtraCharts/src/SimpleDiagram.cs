/*
 * Declares public enums for fill and gradient modes, layout direction, pie and range-bar label
 * placement, point labels, scale types, sorting keys and chart view types. Enums with explicit
 * values keep their numbers if reordered, while the fill and gradient enums take their values from
 * position.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.Data;
using DevExpress.Data.Browsing;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
	/// <summary>
	/// Values are implicit: Empty 0, Solid 1, Gradient 2, Hatch 3. FillMode3D repeats the first
	/// three in the same order.
	/// </summary>
	public enum FillMode {
		Empty,
		Solid,
		Gradient,
		Hatch
	}
	public enum LayoutDirection {
		Horizontal = 0,
		Vertical = 1
	}
	public enum PieSeriesLabelPosition {
		Inside = 0,
		Outside = 1,
		TwoColumns = 2,
		Center = 3
	}
	public enum PointView {
		Argument = 0,
		Values = 1,
		ArgumentAndValues = 2
	}
	public enum PolygonGradientMode {
		TopToBottom,
		BottomToTop,
		LeftToRight,
		RightToLeft,
		TopLeftToBottomRight,
		BottomRightToTopLeft,
		TopRightToBottomLeft,
		BottomLeftToTopRight,
		ToCenter,
		FromCenter
	}
	public enum RangeBarLabelKind {
		OneLabel = 0,
		TwoLabels = 1,
		MaxValueLabel = 2,
		MinValueLabel = 3,
		None = 4
	}
	public enum RangeBarLabelPosition {
		Outside = 0,
		Inside = 1,
		Center = 2
	}
	public enum RectangleGradientMode {
		TopToBottom,
		BottomToTop,
		LeftToRight,
		RightToLeft,
		TopLeftToBottomRight,
		BottomRightToTopLeft,
		TopRightToBottomLeft,
		BottomLeftToTopRight,
		FromCenterHorizontal,
		ToCenterHorizontal,
		FromCenterVertical,
		ToCenterVertical
	}
	public enum ScaleType {
		Qualitative = 0,
		Numerical = 1,
		DateTime = 2
	}
	public enum SeriesLabelValueType {
		Points = 0,
		SeriesName = 1
	}
	/// <summary>
	/// Argument is 0, and each Value_n member equals n.
	/// </summary>
	public enum SortingKey {
		Argument = 0,
		Value_1 = 1,
		Value_2 = 2,
		Value_3 = 3,
		Value_4 = 4
	}
	/// <summary>
	/// Values run from 0 to 17 with no gaps, eighteen view types in all.
	/// </summary>
	public enum ViewType {
		Bar = 0,
		StackedBar = 1,
		FullStackedBar = 2,
		Pie = 3,
		Point = 4,
		Line = 5,
		StepLine = 6,
		Area = 7,
		StackedArea = 8,
		FullStackedArea = 9,
		Stock = 10,
		CandleStick = 11,
		SideBySideRangeBar = 12,
		RangeBar = 13,
		SideBySideGantt = 14,
		Gantt = 15,
		ManhattanBar = 16,
		Pie3D = 17
	}
}
