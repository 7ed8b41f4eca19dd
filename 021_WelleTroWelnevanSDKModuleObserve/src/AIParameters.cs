/*
 * Draws up to four text rows of the form "label: value unit" on a white, double-buffered panel.
 * The AI1 mode and simulation setters and the additional-parameter setters write into the same
 * four row indices, so whichever set is used last decides each row. Every setter stores into
 * parallel per-row arrays and calls Invalidate. OnPaint then builds each row's text through
 * GetRowText, which turns numeric codes into enumeration text where a table was given.
 */
namespace WelleTro.Welnevan.SDKModule.ObserveModule
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Panel of the analog input parameters of a tab, four rows of "label: value":
    /// AI1: mode, simulation, simulation value and simulation status;
    /// the other AI tabs: the additional parameters 1 to 4 with their units.
    /// </summary>
    [ComVisible(false)]
    public class AIParameters : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Fixed row count: the four parallel arrays, the paint loop and the setter indices 0 to 3
        /// all depend on it.
        /// </summary>
        private const int _ciRows = 4;

        private string[] _strLabels = new string[_ciRows];           // row labels
        private object[] _objValues = new object[_ciRows];           // row values
        private string[] _strUnits = new string[_ciRows];            // row units
        /// <summary>
        /// A row's entry stays null until an enumeration is set, and GetRowText then shows the raw
        /// value.
        /// </summary>
        private Hashtable[] _htEnums = new Hashtable[_ciRows];       // row value code -> text
        private object _objPar2Type;                                 // value type of the additional parameter 2

        /// <summary>
        /// constructor
        /// </summary>
        public AIParameters()
        {
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        #region AI1: mode and simulation

        public int SetModeValue { set { SetRowValue(0, value); } }
        public Array SetModeArray { set { SetRowEnum(0, value); } }
        public string SetModeLabel { set { SetRowLabel(0, value); } }

        public int SetSimulationModeValue { set { SetRowValue(1, value); } }
        public Array SetSimulationModeArray { set { SetRowEnum(1, value); } }
        public string SetSimulationModeLabel { set { SetRowLabel(1, value); } }

        public int SetSimulationValue { set { SetRowValue(2, value); } }
        public string SetSimulationValueLabel { set { SetRowLabel(2, value); } }

        public int SetSimulationStatusValue { set { SetRowValue(3, value); } }
        public Array SetSimulationStatusArray { set { SetRowEnum(3, value); } }
        public string SetSimulationStatusLabel { set { SetRowLabel(3, value); } }

        #endregion

        #region AI2 - AI8: additional parameters

        public double SetPar1Value { set { SetRowValue(0, value); } }
        public string SetPar1Unit { set { _strUnits[0] = value; Invalidate(); } }
        public string SetPar1Label { set { SetRowLabel(0, value); } }

        public object SetPar2Type { set { _objPar2Type = value; } }
        public object SetPar2Value { set { SetRowValue(1, value); } }
        public string SetPar2Unit { set { _strUnits[1] = value; Invalidate(); } }
        public Array SetPar2Array { set { SetRowEnum(1, value); } }
        public string SetPar2Label { set { SetRowLabel(1, value); } }

        public double SetPar3Value { set { SetRowValue(2, value); } }
        public string SetPar3Unit { set { _strUnits[2] = value; Invalidate(); } }
        public string SetPar3Label { set { SetRowLabel(2, value); } }

        public double SetPar4Value { set { SetRowValue(3, value); } }
        public string SetPar4Unit { set { _strUnits[3] = value; Invalidate(); } }
        public string SetPar4Label { set { SetRowLabel(3, value); } }

        #endregion

        private void SetRowValue(int row, object value)
        {
            _objValues[row] = value;
            Invalidate();
        }

        private void SetRowLabel(int row, string label)
        {
            _strLabels[row] = label;
            Invalidate();
        }

        /// <summary>
        /// takes an enumeration, items "code:text"
        /// </summary>
        private void SetRowEnum(int row, Array items)
        {
            // A fresh table is built on each call, so a new array replaces the old enumeration
            // instead of merging with it.
            Hashtable table = new Hashtable();
            // Each item must be a string whose part before the first colon parses as an integer;
            // otherwise the cast or Convert.ToInt32 throws.
            foreach (string item in items)
            {
                // Splitting into at most two parts keeps later colons in the text, so "2:on:off"
                // maps code 2 to "on:off". An item without a colon maps to an empty text, and a
                // repeated code keeps the last item's text.
                string[] divided = item.Split(new char[] { ':' }, 2);
                table[Convert.ToInt32(divided[0])] = divided.Length > 1 ? divided[1] : "";
            }
            _htEnums[row] = table;
            Invalidate();
        }

        /// <summary>
        /// text of a row: "label: value unit", the value as its enumeration text where it has one
        /// </summary>
        public string GetRowText(int row)
        {
            // A null value gives "label: " with no unit appended.
            string valueText = "";
            if (_objValues[row] != null)
            {
                valueText = Convert.ToString(_objValues[row]);
                if (_htEnums[row] != null)
                {
                    // Double values are rounded to an integer before the lookup, so a value of 1.6
                    // looks up code 2; a code missing from the table leaves the plainly converted
                    // value.
                    int code = Convert.ToInt32(_objValues[row]);
                    if (_htEnums[row].Contains(code))
                    {
                        valueText = (string)_htEnums[row][code];
                    }
                }
                // Example: label "Par1", value 12.5, unit "mA" and no table give "Par1: 12.5 mA",
                // with the current culture's decimal separator.
                if (_strUnits[row] != null && _strUnits[row] != "")
                {
                    valueText += " " + _strUnits[row];
                }
            }
            return _strLabels[row] + ": " + valueText;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush textBrush = new SolidBrush(this.ForeColor))
            {
                for (int row = 0; row < _ciRows; row++)
                {
                    // Rows with neither a label nor a value are skipped but keep their vertical
                    // slot, so the rows below them don't move up.
                    if (_strLabels[row] != null || _objValues[row] != null)
                    {
                        // Rows step down by Font.Height + 8 pixels from y = 4; with a font height
                        // of 13 they sit at 4, 25, 46 and 67.
                        e.Graphics.DrawString(GetRowText(row), this.Font, textBrush, 4, 4 + row * (this.Font.Height + 8));
                    }
                }
            }
        }

    }//class AIParameters
}
