// Stand-in for the enums of Solvonex.Types that the plot control (021) uses: each holds the members
// 021 sets and, where the plot has another way of working when a member is not set, that plain default.
namespace Solvonex.Types
{
    /// <summary>How an axis writes its scale values: as numbers, or as times of day (values are OLE dates).</summary>
    public enum TextFormatDoubleStyle
    {
        Number,
        Time
    }

    /// <summary>How many digits an axis writes: the shortest form, or a fixed count of decimals.</summary>
    public enum PrecisionStyle
    {
        Shortest,
        FixedDigits
    }

    /// <summary>Spacing of an axis scale.</summary>
    public enum ScaleType
    {
        Linear,
        Logrithmic
    }

    /// <summary>Which end of a tracking axis follows the data: Max keeps the newest value at the axis end.</summary>
    public enum PlotTrackingStyle
    {
        Max
    }

    /// <summary>How a tracking axis makes room: Fixed shifts the axis and keeps its span.</summary>
    public enum PlotTrackingExpandStyle
    {
        Fixed
    }

    /// <summary>How a channel's points follow its axes; Native: they keep their own values.</summary>
    public enum PlotDataMoveStyle
    {
        Native
    }
}
