/*
 * Declares the chart's public enumerations for axis placement, label positions, hit-test results,
 * title docking, data filtering, date-time formatting and units, sorting, and stock levels. Most
 * members carry explicit integer values, so casting to or from int gives the same numbers whatever
 * order the members are listed in.
 */
using DevExpress.Data.Filtering;
namespace DevExpress.XtraCharts {
	#region AxisPosition
	public enum AxisPosition {
		Min = 0,
		Max = 1,
		Zero = 2
	}
	#endregion
	#region AxisLabel3DPosition
	public enum AxisLabel3DPosition { 
		Auto = 0,
		Left = 1,
		Right = 2,
		Top = 3,
		Bottom = 4
	}
	#endregion
	#region BarSeriesLabelPosition
	public enum BarSeriesLabelPosition {
		Top = 0,
		Center = 1
	}
	#endregion
	#region ChartHitTest
	public enum ChartHitTest {
		None = 0,
		Chart = 1,
		ChartTitle = 2,
		Axis = 3,
		ConstantLine = 4,
		Diagram = 5,
		Legend = 6,
		Series = 7,
		SeriesLabel = 8
	}
	#endregion
	#region ChartTitleDockStyle
	public enum ChartTitleDockStyle {
		Top = 0,
		Bottom = 1,
		Left = 2,
		Right = 3
	}
	#endregion
	/// <summary>
	/// This enum sets no values, so And is 0 and Or is 1 by position alone. Inserting a member
	/// above Or would shift its number.
	/// </summary>
	public enum ConjunctionTypes {
		And,
		Or
	}
	#region ConstantLineTitleAlignment
	public enum ConstantLineTitleAlignment {
		Near = 0,
		Far = 1
	}
	#endregion
	#region DataFilterCondition
	public enum DataFilterCondition {
		Equal = 0,
		GreaterThan = 1,
		GreaterThanOrEqual = 2,
		LessThan = 3,
		LessThanOrEqual = 4,
		NotEqual = 5
	}
	#endregion
	#region DateTimeFormat
	public enum DateTimeFormat {
		ShortDate = 0,
		LongDate = 1,
		ShortTime = 2,
		LongTime = 3,
		General = 4,
		MonthAndDay = 5,
		MonthAndYear = 6,
		Custom = 7
	}
	#endregion
	#region DateTimeMeasurementUnit
	/// <summary>
	/// Units run from the coarsest, Year = 0, to the finest, Second = 5, so a lower integer means a
	/// coarser unit.
	/// </summary>
	public enum DateTimeMeasurementUnit {
		Year = 0,
		Month = 1,
		Day = 2,
		Hour = 3,
		Minute = 4,
		Second = 5
	}
	#endregion
	#region SortingMode
	public enum SortingMode {
		None = 0,
		Ascending = 1,
		Descending = 2
	}
	#endregion
	#region StockLevel
	public enum StockLevel {
		Low = 0,
		High = 1,
		Open = 2,
		Close = 3
	}
	#endregion
	#region StockType
	public enum StockType {
		Both = 0,
		Open = 1,
		Close = 2
	}
	#endregion
}
namespace DevExpress.XtraCharts.Native {
}
