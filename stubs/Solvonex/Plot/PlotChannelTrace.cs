// Stand-in for Solvonex's PlotChannelTrace: a channel of a plot that keeps its (x, y) points and is
// drawn as a line against its Y axis (found by YAxisName) and the plot's X axis. A DateTime x is
// kept as an OLE date. Points may be added from any thread; the plot is asked to redraw.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Solvonex.Classes
{
    public class PlotChannelTrace
    {
        private string m_Name = "";
        private string m_TitleText = "";
        private string m_YAxisName = "";
        private Color m_Color = Color.Black;
        private bool m_ContextMenuEnabled = true;
        private Solvonex.Types.PlotDataMoveStyle m_DataPointsMoveStyle = Solvonex.Types.PlotDataMoveStyle.Native;
        private PlotTraceLine m_Trace = new PlotTraceLine();
        private List<PointD> m_Points = new List<PointD>();
        private Solvonex.Instrumentation.Plotting.Plot m_Plot;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string TitleText
        {
            get { return m_TitleText; }
            set { m_TitleText = value; }
        }

        /// <summary>Name of the Y axis this channel is drawn against.</summary>
        public string YAxisName
        {
            get { return m_YAxisName; }
            set { m_YAxisName = value; }
        }

        public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool ContextMenuEnabled
        {
            get { return m_ContextMenuEnabled; }
            set { m_ContextMenuEnabled = value; }
        }

        public Solvonex.Types.PlotDataMoveStyle DataPointsMoveStyle
        {
            get { return m_DataPointsMoveStyle; }
            set { m_DataPointsMoveStyle = value; }
        }

        /// <summary>The line the points are drawn with.</summary>
        public PlotTraceLine Trace { get { return m_Trace; } }

        /// <summary>The plot the channel was added to (set by the plot's channel list).</summary>
        public Solvonex.Instrumentation.Plotting.Plot Plot
        {
            get { return m_Plot; }
            set { m_Plot = value; }
        }

        /// <summary>Adds a point at time x (kept as an OLE date) with value y and has the plot redrawn.</summary>
        public void AddXY(DateTime x, double y)
        {
            lock (m_Points) m_Points.Add(new PointD(x.ToOADate(), y));
            if (m_Plot != null) m_Plot.DataChanged(x.ToOADate());
        }

        /// <summary>A copy of the points, safe against additions from other threads.</summary>
        public PointD[] GetPoints()
        {
            lock (m_Points) return m_Points.ToArray();
        }
    }

    /// <summary>The line of a trace.</summary>
    public class PlotTraceLine
    {
        private int m_Thickness = 1;

        public int Thickness
        {
            get { return m_Thickness; }
            set { m_Thickness = value; }
        }
    }

    /// <summary>A data point.</summary>
    public struct PointD
    {
        public double X;
        public double Y;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
