// Stand-in for Solvonex's PlotAxis (the base of the X and Y axes), as a layout item that can dock to a data view.
// Layout part (018/019): Min/Max, Font, ScaleDisplay and a depth measured from the scale labels.
// Inherited, not to be declared again in PlotX/YAxis: Name, DockSide, DockOrder, Bounds (Layout/PlotLayoutBase.cs) and Min, Max, Font below.
// Plot-control part (021): Span, Color, ScaleType, Title, TextFormatting, Tracking and the scale mapping the plot draws with.
using System;
using System.Drawing;
using Solvonex.Interfaces;

namespace Solvonex.Classes
{
    public abstract class PlotAxis : PlotLayoutDockableDataView
    {
        public const int TickLength = 5;

        private double m_Min = 0;
        private double m_Max = 100;
        private Font m_Font = System.Windows.Forms.Control.DefaultFont;
        private ScaleDisplayLinear m_ScaleDisplay;
        private Color m_Color = Color.Black;
        private Solvonex.Types.ScaleType m_ScaleType = Solvonex.Types.ScaleType.Linear;
        private bool m_ContextMenuEnabled = true;
        private bool m_CanFocus = true;
        private PlotAxisTitle m_Title = new PlotAxisTitle();
        private PlotTextFormatting m_TextFormatting = new PlotTextFormatting();
        private PlotTracking m_Tracking = new PlotTracking();

        protected PlotAxis()
        {
            m_ScaleDisplay = new ScaleDisplayLinear(this);
        }

        public double Min
        {
            get { return m_Min; }
            set { m_Min = value; }
        }

        public double Max
        {
            get { return m_Max; }
            set { m_Max = value; }
        }

        public Font Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        /// <summary>Max - Min; setting it moves Max.</summary>
        public double Span
        {
            get { return m_Max - m_Min; }
            set { m_Max = m_Min + value; }
        }

        public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Solvonex.Types.ScaleType ScaleType
        {
            get { return m_ScaleType; }
            set { m_ScaleType = value; }
        }

        public bool ContextMenuEnabled
        {
            get { return m_ContextMenuEnabled; }
            set { m_ContextMenuEnabled = value; }
        }

        public bool CanFocus
        {
            get { return m_CanFocus; }
            set { m_CanFocus = value; }
        }

        public PlotAxisTitle Title { get { return m_Title; } }

        public PlotTextFormatting TextFormatting { get { return m_TextFormatting; } }

        public PlotTracking Tracking { get { return m_Tracking; } }

        /// <summary>
        /// Where value lies on the scale: 0 at Min, 1 at Max (outside the range below 0 or above 1).
        /// A logarithmic scale spaces decades evenly and starts at Max/1000 while Min is not above 0.
        /// </summary>
        public double ValueToFraction(double value)
        {
            if (m_ScaleType == Solvonex.Types.ScaleType.Linear) return m_Max == m_Min ? 0 : (value - m_Min) / (m_Max - m_Min);
            double low = m_Min > 0 ? m_Min : m_Max / 1000;
            if (value <= 0 || low <= 0 || m_Max <= low) return 0;
            return Math.Log10(value / low) / Math.Log10(m_Max / low);
        }

        /// <summary>The value at fraction f of the scale (the inverse of ValueToFraction).</summary>
        public double FractionToValue(double f)
        {
            if (m_ScaleType == Solvonex.Types.ScaleType.Linear) return m_Min + f * (m_Max - m_Min);
            double low = m_Min > 0 ? m_Min : m_Max / 1000;
            return low * Math.Pow(m_Max / low, f);
        }

        public object ScaleDisplay
        {
            get { return m_ScaleDisplay; }
        }

        /// <summary>
        /// Depth = tick length + the scale labels: their height for an axis docked top/bottom,
        /// the wider label's width for an axis docked left/right.
        /// </summary>
        public override void CalculateDepthPixels(PaintArgs p)
        {
            SizeF low = p.Graphics.MeasureString(Min.ToString(), Font);
            SizeF high = p.Graphics.MeasureString(Max.ToString(), Font);
            if (DockVertical) DockDepthPixels = TickLength + (int)Math.Ceiling(Math.Max(low.Height, high.Height));
            else DockDepthPixels = TickLength + (int)Math.Ceiling(Math.Max(low.Width, high.Width));
        }
    }
}
