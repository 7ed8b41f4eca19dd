/*
 * Paints a single measured value as a labelled bar. The top line holds the label and the status
 * text, and a large value line shows the value with its unit. Below that, a framed bar is filled
 * in proportion to where the value sits between RangeMin and RangeMax, with both range ends
 * printed underneath. Unit and status arrive as numeric codes that are resolved through
 * "code:text" tables built by ToTable. Each setter only stores its field and calls Invalidate, and
 * OnPaint recomputes all text and the fill through FormatValue, UnitText, StatusText and
 * BarFraction, so setters may be called in any order.
 */
namespace WelleTro.Welnevan.SDKModule.ObserveModule
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Bar graph of one process value: its label and status, the value with its unit, and a bar
    /// that shows the value between the range minimum and maximum.
    /// </summary>
    [ComVisible(false)]
    public class BarGraphControl : DevExpress.XtraEditors.XtraUserControl
    {
        private bool _bLogarithmic;                                  // logarithmic bar (impedances)
        /// <summary>
        /// NaN means there is no value yet: the value line shows "---" and the bar stays empty.
        /// </summary>
        private double _dParameterValue = double.NaN;
        private double _dRangeMin = 0;
        private double _dRangeMax = 100;
        private string _strParameterValueDisplayFormat = "";
        private string _strRangeMinDisplayFormat = "";
        private string _strRangeMaxDisplayFormat = "";
        private string _strLabel = "";
        /// <summary>
        /// With -1 and an empty table, UnitText stays empty until both a unit array and a code are
        /// set; the status pair below works the same way.
        /// </summary>
        private int _iUnitValue = -1;
        private Hashtable _htUnits = new Hashtable();                // unit code -> unit text
        private int _iStatusValue = -1;
        private Hashtable _htStatus = new Hashtable();               // status code -> status text
        private Color _bargraphColor = Color.Teal;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="bLogarithmic">true: the bar scales the value logarithmically</param>
        public BarGraphControl(bool bLogarithmic)
        {
            _bLogarithmic = bLogarithmic;
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        #region Properties

        public double ParameterValue
        {
            get { return _dParameterValue; }
            set { _dParameterValue = value; Invalidate(); }
        }

        public string ParameterValueDisplayFormat
        {
            set { _strParameterValueDisplayFormat = value; Invalidate(); }
        }

        public double RangeMin
        {
            get { return _dRangeMin; }
            set { _dRangeMin = value; Invalidate(); }
        }

        public string RangeMinDisplayFormat
        {
            set { _strRangeMinDisplayFormat = value; Invalidate(); }
        }

        public double RangeMax
        {
            get { return _dRangeMax; }
            set { _dRangeMax = value; Invalidate(); }
        }

        public string RangeMaxDisplayFormat
        {
            set { _strRangeMaxDisplayFormat = value; Invalidate(); }
        }

        public string Label
        {
            get { return _strLabel; }
            set { _strLabel = value; Invalidate(); }
        }

        public int UnitValue
        {
            set { _iUnitValue = value; Invalidate(); }
        }

        /// <summary>
        /// unit enumeration, items "code:text"
        /// </summary>
        public Array UnitArray
        {
            set { _htUnits = ToTable(value); Invalidate(); }
        }

        public int StatusValue
        {
            set { _iStatusValue = value; Invalidate(); }
        }

        /// <summary>
        /// status enumeration, items "code:text"
        /// </summary>
        public Array StatusArray
        {
            set { _htStatus = ToTable(value); Invalidate(); }
        }

        public Color BargraphColor
        {
            get { return _bargraphColor; }
            set { _bargraphColor = value; Invalidate(); }
        }

        /// <summary>
        /// text of the current unit, "" while unknown
        /// </summary>
        public string UnitText
        {
            // A code absent from the table gives "", so the painted value line then ends in a
            // trailing space.
            get { return _htUnits.Contains(_iUnitValue) ? (string)_htUnits[_iUnitValue] : ""; }
        }

        /// <summary>
        /// text of the current status, "" while unknown
        /// </summary>
        public string StatusText
        {
            get { return _htStatus.Contains(_iStatusValue) ? (string)_htStatus[_iStatusValue] : ""; }
        }

        /// <summary>
        /// part of the bar that is filled: 0 at the range minimum, 1 at the maximum
        /// </summary>
        public double BarFraction
        {
            get
            {
                double fraction;
                // An unset value or an empty or inverted range gives no fill, instead of dividing
                // by zero or by a negative span.
                if (double.IsNaN(_dParameterValue) || _dRangeMax <= _dRangeMin) return 0;
                // Log scaling needs a positive minimum and a positive value; otherwise the linear
                // formula is used even on a logarithmic control. Example: with a range of 1 to
                // 1000 and a value of 10, the fraction is log10(10)/log10(1000) = 1/3.
                if (_bLogarithmic && _dRangeMin > 0 && _dParameterValue > 0)
                {
                    fraction = Math.Log10(_dParameterValue / _dRangeMin) / Math.Log10(_dRangeMax / _dRangeMin);
                }
                else
                {
                    // Example: with a range of 0 to 100, a value of 25 gives 0.25, and a value of
                    // 150 gives 1.5, which is clamped to 1 below.
                    fraction = (_dParameterValue - _dRangeMin) / (_dRangeMax - _dRangeMin);
                }
                return Math.Max(0, Math.Min(1, fraction));
            }
        }

        #endregion

        /// <summary>
        /// formats a value by a display format of the device ("%.3f", "6.2f", "e", ...)
        /// </summary>
        internal static string FormatValue(double value, string displayFormat)
        {
            // The pattern takes the first conversion letter with optional width and precision
            // digits. The width group is matched but not used, so "6.2f" formats like "%.2f". A
            // null format counts as empty, which fails the match and falls back to the default
            // double text.
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(displayFormat == null ? "" : displayFormat, @"(\d*)(?:\.(\d+))?([fFeEgGdi])");
            if (!match.Success)
            {
                return value.ToString();
            }
            string precision = match.Groups[2].Success ? match.Groups[2].Value : "";
            switch (Char.ToLower(match.Groups[3].Value[0]))
            {
                // A missing precision defaults to six digits: "f" gives F6 and "%.3f" gives F3, so
                // 1.23456 with "%.3f" becomes "1.235".
                case 'f': return value.ToString("F" + (precision == "" ? "6" : precision));
                case 'e': return value.ToString("E" + (precision == "" ? "6" : precision));
                case 'g': return value.ToString("G" + precision);
                // 'd' and 'i' print a whole number. Math.Round rounds halves to even, so 2.5
                // prints "2" and 3.5 prints "4".
                default: return Math.Round(value).ToString("F0");
            }
        }

        /// <summary>
        /// Parses the same way as AIParameters.SetRowEnum: the item is split at the first colon,
        /// the code must parse as an integer, missing text becomes "", and a repeated code keeps
        /// its last text.
        /// </summary>
        private static Hashtable ToTable(Array items)
        {
            Hashtable table = new Hashtable();
            foreach (string item in items)
            {
                string[] divided = item.Split(new char[] { ':' }, 2);
                table[Convert.ToInt32(divided[0])] = divided.Length > 1 ? divided[1] : "";
            }
            return table;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The line pitch is the font height plus 4. The header uses the first line and the
            // value the second, the bar starts after two lines plus 8 pixels, and one line plus 12
            // pixels is kept below it for the range texts.
            int lineHeight = this.Font.Height + 4;
            // Example: a font height of 13 (pitch 17) in a 200 x 120 client area gives a bar at
            // (4, 42) of 191 x 57 with its bottom at 99. Math.Max keeps the width and height at
            // least 1 on a tiny control.
            Rectangle bar = new Rectangle(4, 2 * lineHeight + 8, Math.Max(1, this.ClientSize.Width - 9), Math.Max(1, this.ClientSize.Height - 3 * lineHeight - 12));

            using (Font boldFont = new Font(this.Font, FontStyle.Bold))
            using (Font valueFont = new Font(this.Font.FontFamily, this.Font.Size * 1.5f, FontStyle.Bold))
            using (SolidBrush textBrush = new SolidBrush(this.ForeColor))
            using (SolidBrush barBrush = new SolidBrush(_bargraphColor))
            using (Pen framePen = new Pen(Color.Gray))
            using (StringFormat farFormat = new StringFormat())
            {
                farFormat.Alignment = StringAlignment.Far;
                g.DrawString(_strLabel, boldFont, textBrush, 4, 4);
                // Far alignment at x = width - 4 puts the status text flush against the right
                // margin.
                g.DrawString(this.StatusText, this.Font, textBrush, this.ClientSize.Width - 4, 4, farFormat);
                string valueText = double.IsNaN(_dParameterValue) ? "---" : FormatValue(_dParameterValue, _strParameterValueDisplayFormat);
                g.DrawString(valueText + " " + this.UnitText, valueFont, barBrush, 4, lineHeight + 2);

                // The fill width is truncated, so a 191-pixel bar at a fraction of 1/3 fills 63
                // pixels. The frame is drawn after the fill so it stays visible over it.
                g.FillRectangle(barBrush, bar.Left, bar.Top, (int)(bar.Width * this.BarFraction), bar.Height);
                g.DrawRectangle(framePen, bar);
                g.DrawString(FormatValue(_dRangeMin, _strRangeMinDisplayFormat), this.Font, textBrush, bar.Left, bar.Bottom + 2);
                g.DrawString(FormatValue(_dRangeMax, _strRangeMaxDisplayFormat), this.Font, textBrush, bar.Right, bar.Bottom + 2, farFormat);
            }
        }

    }//class BarGraphControl
}
