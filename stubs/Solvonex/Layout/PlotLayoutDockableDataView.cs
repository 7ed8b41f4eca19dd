// Stand-in for Solvonex's PlotLayoutDockableDataView: a layout item (axis, ...) that may dock to a
// named data view and may cover only part of its side.
namespace Solvonex.Classes
{
    public abstract class PlotLayoutDockableDataView : PlotLayoutBase
    {
        private bool m_LayoutFullSize = true;
        private double m_DockPercentStart = 0;
        private double m_DockPercentStop = 1;
        private string m_DockDataViewName = "";

        public bool LayoutFullSize
        {
            get { return m_LayoutFullSize; }
            set { m_LayoutFullSize = value; }
        }

        public double DockPercentStart
        {
            get { return m_DockPercentStart; }
            set { m_DockPercentStart = value; }
        }

        public double DockPercentStop
        {
            get { return m_DockPercentStop; }
            set { m_DockPercentStop = value; }
        }

        /// <summary>Name of the data view this item docks to; empty for the plot's outer layout.</summary>
        public string DockDataViewName
        {
            get { return m_DockDataViewName; }
            set { m_DockDataViewName = value == null ? "" : value; }
        }

        public override bool DocksToDataView
        {
            get { return m_DockDataViewName != ""; }
        }
    }
}
