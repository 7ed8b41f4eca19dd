/*
 * Keeps a newest-first history of error messages, capped at a maximum count, and mirrors it into a
 * ComboBox. The first item is the current message and later items carry a "(n) " prefix. The
 * constructor measures the widest index prefix once. Each Update stamps the text with the time,
 * measures it through GUIPixelHelper, rebuilds the items and reports whether the widest entry
 * changed enough to matter. ClearLog keeps only the newest entry, and after OnRelease both Update
 * and ClearLog do nothing.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace GenericErrorLogView
{
    /// <summary>
    /// One logged message: the text as passed in, the dated text shown in the combo, the language
    /// used for the date, its measured width and the value it was logged with.
    /// </summary>
    public class ErrorLogEntry
    {
        public string _sRawText = null;
        public string _sViewText = null;
        public string _sLanguageId = null;
        public int _iPixelWidth = 0;
        public int _iEnumValue = -1;
        public ErrorLogEntry()
        {
        }
    }

    public class ErrorLogEntryArray : ArrayList
    {
        /// <summary>
        /// The getter returns null instead of throwing when the index is out of range or the slot
        /// holds something other than an ErrorLogEntry; the setter keeps ArrayList's own bounds
        /// check.
        /// </summary>
        public new ErrorLogEntry this[int index]
        {
            get
            {
                if (index >= 0 && index < this.Count)
                {
                    object o = base[index];
                    if (o is ErrorLogEntry)
                    {
                        return (ErrorLogEntry)o;
                    }
                }
                return null;
            }
            set
            {
                base[index] = value;
            }
        }
        public ErrorLogEntryArray() : base()
        {
        }
    }

    public class ErrorLogManager
    {
        /// <summary>
        /// Newest entry at index 0; stays null when maxEntries is not positive, which turns Update
        /// and ClearLog into no-ops.
        /// </summary>
        private ErrorLogEntryArray _LogEntries = null;
        private int _iMaxEntries = 0;
        /// <summary>
        /// Width of the widest "(n) " prefix alone, added to each entry's own width when finding
        /// the overall maximum.
        /// </summary>
        private int _iIndexPixelWidthMax = 0;
        private int _iPixelWidthMax = 0;
        /// <summary>
        /// Text and value of the most recent Update, used to skip an identical repeat.
        /// </summary>
        private string _sLastText = null;
        private int _iLastValue = -1;

        public ErrorLogManager(ComboBox comboBox, int maxEntries)
        {
            _iMaxEntries = maxEntries;
            if (_iMaxEntries > 0)
            {
                _LogEntries = new ErrorLogEntryArray();
                int maxWidth = 0;
                try
                {
                    comboBox.SuspendLayout();
                    comboBox.Items.Clear();
                    // Fills the combo with "(1) !" up to "(max-1) !", the prefixes that history
                    // rows can carry.
                    for (int i = 1; i < _iMaxEntries; ++i)
                    {
                        comboBox.Items.Add(this.GetIndexText(i) + "!");
                    }
                    for (int i = 1; i < _iMaxEntries; ++i)
                    {
                        // Each prefix is selected in turn because the width helper is read for the
                        // current selection.
                        comboBox.SelectedIndex = i - 1;
                        int w = GUIPixelHelper.FontCalculator.CurComboBoxEntryWidth(comboBox);
                        if (w > maxWidth)
                        {
                            maxWidth = w;
                        }
                    }
                    comboBox.Items.Clear();
                    comboBox.Items.Add("!");
                    comboBox.SelectedIndex = 0;
                    // Subtracting the width given for "!" alone leaves only the prefix; for
                    // example 40 for the widest prefixed item and 6 for "!" gives 34.
                    maxWidth -= GUIPixelHelper.FontCalculator.CurComboBoxEntryWidth(comboBox);
                    comboBox.Items.Clear();
                    comboBox.ResumeLayout();
                }
                finally
                {
                }
                // Clamped so a negative difference never shrinks entry widths.
                if (maxWidth < 0)
                    maxWidth = 0;
                _iIndexPixelWidthMax = maxWidth;
            }
        }

        public void OnRelease()
        {
            if (_LogEntries != null)
            {
                _LogEntries.Clear();
                _LogEntries = null;
            }
            _iMaxEntries = 0;
        }

        /// <summary>
        /// Formats the current time with the general "G" pattern in German or US culture for "de"
        /// or "en"; any other id, including null, uses the thread's current culture.
        /// </summary>
        private string CurrentCultureDateTimeString(string langId)
        {
            string sDateLong;
            if (langId == "de")
            {
                sDateLong = DateTime.Now.ToString("G", new System.Globalization.CultureInfo("de-DE"));
            }
            else if (langId == "en")
            {
                sDateLong = DateTime.Now.ToString("G", new System.Globalization.CultureInfo("en-US"));
            }
            else
            {
                sDateLong = DateTime.Now.ToString("G");
            }
            return sDateLong;
        }

        private string GetIndexText(int index)
        {
            return "(" + index.ToString() + ") ";
        }

        public bool Update(ComboBox comboBox, int enumValue, string text, string langId)
        {
            if (_LogEntries != null)
            {
                // Skips the call when both text and value equal the previous call, returning false
                // without touching the combo.
                if (_sLastText == text && _iLastValue == enumValue)
                {
                    return false;
                }
                _sLastText = text;
                _iLastValue = enumValue;
                ErrorLogEntry entryIn = new ErrorLogEntry();
                entryIn._sRawText = this._sLastText;
                entryIn._iEnumValue = this._iLastValue;
                entryIn._sLanguageId = langId;
                entryIn._sViewText = this.CurrentCultureDateTimeString(langId) + " " + text;
                try
                {
                    comboBox.SuspendLayout();
                    // The new text is put alone in the combo and selected so its width can be read
                    // before the history rows are added back.
                    comboBox.Items.Clear();
                    comboBox.Items.Add(entryIn._sViewText);
                    comboBox.SelectedIndex = 0;
                    entryIn._iPixelWidth = GUIPixelHelper.FontCalculator.CurComboBoxEntryWidth(comboBox);
                    _LogEntries.Insert(0, entryIn);
                    // Inserting at the front can exceed the cap by exactly one, so removing the
                    // item at index max restores it.
                    if (_LogEntries.Count > this._iMaxEntries)
                    {
                        _LogEntries.RemoveAt(this._iMaxEntries);
                    }
                    int maxWidth = 0;
                    // Rows from index 1 onward get their position as prefix; the newest entry
                    // stays the unprefixed first item.
                    for (int i = 1; i < _LogEntries.Count; ++i)
                    {
                        comboBox.Items.Add(this.GetIndexText(i) + _LogEntries[i]._sViewText);
                    }
                    comboBox.ResumeLayout();
                    for (int i = 0; i < _LogEntries.Count; ++i)
                    {
                        int w = this._iIndexPixelWidthMax + _LogEntries[i]._iPixelWidth;
                        if (w > maxWidth)
                        {
                            maxWidth = w;
                        }
                    }
                    int iLast = this._iPixelWidthMax;
                    this._iPixelWidthMax = maxWidth;
                    // Reports true when the widest entry grew, or shrank by more than 50; for
                    // example a previous 300 and a new 240 gives true, a new 260 gives false.
                    if ((maxWidth > iLast) || (maxWidth < (iLast - 50)))
                    {
                        return true;
                    }
                }
                finally
                {
                }
            }
            return false;
        }

        public int MaxPixelWidth()
        {
            return _iPixelWidthMax;
        }

        public void ClearLog(ComboBox comboBox)
        {
            if (comboBox != null && _LogEntries != null)
            {
                // Drops all but the newest entry so the current message survives the clear.
                if (this._LogEntries.Count > 1)
                {
                    _LogEntries.RemoveRange(1, _LogEntries.Count - 1);
                }
                try
                {
                    comboBox.SuspendLayout();
                    while (comboBox.Items.Count > 1)
                    {
                        comboBox.Items.RemoveAt(1);
                    }
                    comboBox.ResumeLayout();
                    // With an entry left, the combo shows it and the maximum width becomes its own
                    // width, without the prefix width; with none, nothing is selected and the
                    // width resets to zero.
                    if (_LogEntries.Count == 1)
                    {
                        comboBox.SelectedIndex = 0;
                        _iPixelWidthMax = _LogEntries[0]._iPixelWidth;
                    }
                    else
                    {
                        comboBox.SelectedIndex = -1;
                        _iPixelWidthMax = 0;
                    }
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Selects the first item, which holds the newest message, or clears the selection when the
        /// combo is empty.
        /// </summary>
        public void ShowCurrent(ComboBox comboBox)
        {
            if (comboBox != null)
            {
                if (comboBox.Items.Count > 0)
                {
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    comboBox.SelectedIndex = -1;
                }
            }
        }
    }
}
