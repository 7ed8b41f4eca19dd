// Stand-in for the parts of a Solvonex plot axis that 021 sets: its title, the text formatting of its
// scale values and its tracking (an axis that follows the newest data).
using Solvonex.Types;

namespace Solvonex.Classes
{
    public class PlotAxisTitle
    {
        private string m_Text = "";
        private bool m_Visible;
        private double m_MarginOuter;
        private double m_MarginSpacing;

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value == null ? "" : value; }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }

        /// <summary>Gap outside the title, in text heights.</summary>
        public double MarginOuter
        {
            get { return m_MarginOuter; }
            set { m_MarginOuter = value; }
        }

        /// <summary>Gap between the title and the scale values, in pixels (negative: closer).</summary>
        public double MarginSpacing
        {
            get { return m_MarginSpacing; }
            set { m_MarginSpacing = value; }
        }
    }

    public class PlotTextFormatting
    {
        private TextFormatDoubleStyle m_Style = TextFormatDoubleStyle.Number;
        private PrecisionStyle m_PrecisionStyle = PrecisionStyle.Shortest;
        private int m_Precision;

        public TextFormatDoubleStyle Style
        {
            get { return m_Style; }
            set { m_Style = value; }
        }

        public PrecisionStyle PrecisionStyle
        {
            get { return m_PrecisionStyle; }
            set { m_PrecisionStyle = value; }
        }

        public int Precision
        {
            get { return m_Precision; }
            set { m_Precision = value; }
        }

        /// <summary>The text of a scale value: a time of day for Time (the value is an OLE date), else the number.</summary>
        public string Format(double value)
        {
            if (m_Style == TextFormatDoubleStyle.Time) return System.DateTime.FromOADate(value).ToString("HH:mm:ss");
            if (m_PrecisionStyle == PrecisionStyle.FixedDigits) return value.ToString("F" + m_Precision);
            return value.ToString("G5");
        }
    }

    public class PlotTracking
    {
        private bool m_Enabled;
        private PlotTrackingStyle m_Style = PlotTrackingStyle.Max;
        private PlotTrackingExpandStyle m_ExpandStyle = PlotTrackingExpandStyle.Fixed;

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public PlotTrackingStyle Style
        {
            get { return m_Style; }
            set { m_Style = value; }
        }

        public PlotTrackingExpandStyle ExpandStyle
        {
            get { return m_ExpandStyle; }
            set { m_ExpandStyle = value; }
        }
    }
}
