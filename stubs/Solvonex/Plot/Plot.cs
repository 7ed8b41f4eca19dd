// Stand-in for Solvonex's Plot control, as a plain renderer: the Y axes stand side by side left of
// the first data view (lowest DockOrder next to it), the first X axis below it; each channel's points
// are drawn as a line against its Y axis (by YAxisName) and the X axis. An X axis with tracking
// enabled follows the newest point: when a point lies beyond its Max, the axis shifts and keeps its span.
// A new point redraws the plot at once; changed axis settings (titles, ranges) show at the next redraw, within a second.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solvonex.Classes;

namespace Solvonex.Instrumentation.Plotting
{
    public class Plot : ControlBase
    {
        /// <summary>Gaps between the scale divisions drawn on each axis.</summary>
        private const int Divisions = 5;

        private PlotItemCollection<PlotDataView> m_DataViews;
        private PlotItemCollection<PlotXAxis> m_XAxes;
        private PlotItemCollection<PlotYAxis> m_YAxes;
        private PlotChannelCollection m_Channels;
        private Color m_DefaultGridLineColor = Color.Gray;
        private bool m_ContextMenusEnabled = true;
        private Timer m_RedrawTimer = new Timer();

        public Plot()
        {
            m_DataViews = new PlotItemCollection<PlotDataView>(this);
            m_XAxes = new PlotItemCollection<PlotXAxis>(this);
            m_YAxes = new PlotItemCollection<PlotYAxis>(this);
            m_Channels = new PlotChannelCollection(this);
            ResizeRedraw = true;
            m_RedrawTimer.Interval = 1000;
            m_RedrawTimer.Tick += delegate { Invalidate(); };
            m_RedrawTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_RedrawTimer.Dispose();
            base.Dispose(disposing);
        }

        public PlotItemCollection<PlotDataView> DataViews { get { return m_DataViews; } }
        public PlotItemCollection<PlotXAxis> XAxes { get { return m_XAxes; } }
        public PlotItemCollection<PlotYAxis> YAxes { get { return m_YAxes; } }
        public PlotChannelCollection Channels { get { return m_Channels; } }

        public Color DefaultGridLineColor
        {
            get { return m_DefaultGridLineColor; }
            set { m_DefaultGridLineColor = value; Invalidate(); }
        }

        public bool ContextMenusEnabled
        {
            get { return m_ContextMenusEnabled; }
            set { m_ContextMenusEnabled = value; }
        }

        /// <summary>A channel got a point at x: tracking X axes follow it, and the plot is redrawn (on its own thread).</summary>
        internal void DataChanged(double x)
        {
            foreach (PlotXAxis axis in m_XAxes)
            {
                if (axis.Tracking.Enabled && x > axis.Max)
                {
                    double span = axis.Span;
                    axis.Min = x - span;
                    axis.Max = x;
                }
            }
            if (IsHandleCreated && InvokeRequired) BeginInvoke(new MethodInvoker(Invalidate));
            else Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            PlotXAxis xAxis = m_XAxes.Count > 0 ? m_XAxes[0] : null;
            List<PlotYAxis> yAxes = new List<PlotYAxis>();
            foreach (PlotYAxis axis in m_YAxes) yAxes.Add(axis);
            yAxes.Sort(delegate(PlotYAxis a, PlotYAxis b) { return a.DockOrder.CompareTo(b.DockOrder); });

            // depths: tick, scale values and title
            int textHeight = Font.Height;
            int[] depths = new int[yAxes.Count];
            int left = 4;
            for (int i = 0; i < yAxes.Count; i++)
            {
                PlotYAxis axis = yAxes[i];
                float width = System.Math.Max(g.MeasureString(axis.TextFormatting.Format(axis.Min), Font).Width, g.MeasureString(axis.TextFormatting.Format(axis.Max), Font).Width);
                depths[i] = PlotAxis.TickLength + (int)width + (axis.Title.Visible ? (int)(textHeight * (1 + axis.Title.MarginOuter)) : 0);
                left += depths[i];
            }
            int bottom = ClientSize.Height - 4;
            int right = ClientSize.Width - 4;
            if (xAxis != null)
            {
                bottom -= PlotAxis.TickLength + textHeight + (xAxis.Title.Visible ? textHeight : 0);
                right -= (int)g.MeasureString(xAxis.TextFormatting.Format(xAxis.Max), Font).Width / 2;
            }
            Rectangle area = Rectangle.FromLTRB(left, 4 + textHeight / 2, right, bottom);
            if (area.Width <= 0 || area.Height <= 0) return;

            // data view and grid
            if (m_DataViews.Count > 0)
            {
                m_DataViews[0].Bounds = area;
                using (SolidBrush brush = new SolidBrush(m_DataViews[0].Color)) g.FillRectangle(brush, area);
            }
            using (Pen grid = new Pen(m_DefaultGridLineColor))
            {
                for (int i = 1; i < Divisions; i++)
                {
                    int x = area.Left + area.Width * i / Divisions;
                    int y = area.Bottom - area.Height * i / Divisions;
                    g.DrawLine(grid, x, area.Top, x, area.Bottom);
                    g.DrawLine(grid, area.Left, y, area.Right, y);
                }
                g.DrawRectangle(grid, area);
            }

            // axes
            int axisRight = area.Left;
            for (int i = 0; i < yAxes.Count; i++)
            {
                yAxes[i].Bounds = new Rectangle(axisRight - depths[i], area.Top, depths[i], area.Height);
                DrawYAxis(g, yAxes[i]);
                axisRight -= depths[i];
            }
            if (xAxis != null)
            {
                xAxis.Bounds = new Rectangle(area.Left, area.Bottom, area.Width, ClientSize.Height - area.Bottom);
                DrawXAxis(g, xAxis);
            }

            // channels
            g.SetClip(area);
            foreach (PlotChannelTrace channel in m_Channels)
            {
                PlotYAxis yAxis = FindYAxis(channel.YAxisName);
                if (xAxis == null || yAxis == null) continue;
                PointD[] points = channel.GetPoints();
                if (points.Length == 0) continue;
                PointF[] pixels = new PointF[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    pixels[i] = new PointF((float)(area.Left + xAxis.ValueToFraction(points[i].X) * area.Width),
                        (float)(area.Bottom - yAxis.ValueToFraction(points[i].Y) * area.Height));
                }
                using (Pen pen = new Pen(channel.Color, channel.Trace.Thickness))
                {
                    if (pixels.Length > 1) g.DrawLines(pen, pixels);
                    PointF last = pixels[pixels.Length - 1];
                    g.DrawEllipse(pen, last.X - 2, last.Y - 2, 4, 4);
                }
            }
            g.ResetClip();
        }

        private PlotYAxis FindYAxis(string name)
        {
            foreach (PlotYAxis axis in m_YAxes) if (axis.Name == name) return axis;
            return m_YAxes.Count > 0 ? m_YAxes[0] : null;
        }

        /// <summary>Line and ticks on the axis' right edge, scale values left of them, the title turned at its left edge.</summary>
        private void DrawYAxis(Graphics g, PlotYAxis axis)
        {
            Rectangle r = axis.Bounds;
            using (Pen pen = new Pen(axis.Color))
            using (SolidBrush brush = new SolidBrush(axis.Color))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Center;
                g.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
                for (int i = 0; i <= Divisions; i++)
                {
                    int y = r.Bottom - r.Height * i / Divisions;
                    g.DrawLine(pen, r.Right - PlotAxis.TickLength, y, r.Right, y);
                    g.DrawString(axis.TextFormatting.Format(axis.FractionToValue((double)i / Divisions)), Font, brush, r.Right - PlotAxis.TickLength, y, format);
                }
            }
            if (axis.Title.Visible)
            {
                DrawStringFormat format = DrawStringFormat.GenericDefault;
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                new PaintArgs(g).DrawRotatedText(axis.Title.Text, Font, axis.Color, new Rectangle(r.Left, r.Top, Font.Height, r.Height), Solvonex.Types.TextRotation.Left, format);
            }
        }

        /// <summary>Line and ticks on the axis' top edge, scale values below them, the title under those.</summary>
        private void DrawXAxis(Graphics g, PlotXAxis axis)
        {
            Rectangle r = axis.Bounds;
            using (Pen pen = new Pen(axis.Color))
            using (SolidBrush brush = new SolidBrush(axis.Color))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                for (int i = 0; i <= Divisions; i++)
                {
                    int x = r.Left + r.Width * i / Divisions;
                    g.DrawLine(pen, x, r.Top, x, r.Top + PlotAxis.TickLength);
                    g.DrawString(axis.TextFormatting.Format(axis.FractionToValue((double)i / Divisions)), Font, brush, x, r.Top + PlotAxis.TickLength, format);
                }
                if (axis.Title.Visible) g.DrawString(axis.Title.Text, Font, brush, r.Left + r.Width / 2, r.Top + PlotAxis.TickLength + Font.Height, format);
            }
        }
    }
}

namespace Solvonex.Classes
{
    /// <summary>The channels of a plot; an added channel learns its plot, so its new points redraw it.</summary>
    public class PlotChannelCollection : PlotItemCollection<PlotChannelTrace>
    {
        private Solvonex.Instrumentation.Plotting.Plot m_Plot;

        public PlotChannelCollection(Solvonex.Instrumentation.Plotting.Plot plot) : base(plot)
        {
            m_Plot = plot;
        }

        public new int Add(PlotChannelTrace value)
        {
            value.Plot = m_Plot;
            return base.Add(value);
        }
    }
}
