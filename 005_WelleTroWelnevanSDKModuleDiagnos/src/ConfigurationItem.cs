using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace WelleTro.Welnevan.SDKModule.DiagnosisModule
{
    /// <summary>
    /// Asks the module to write a value to a device parameter.
    /// </summary>
    /// <param name="param">Parameter name, for example: "HA_DIAG_CONFIG_DEFAULT_BEHAVIOUR"</param>
    /// <param name="menu">Menu the parameter is configured in</param>
    /// <param name="value">value to write</param>
    public delegate void delRequestParameterWrite(string param, string menu, object value);

    /// <summary>
    /// One configurable PROFIBUS diagnosis event: its label, its diagnostic category (the diag
    /// parameter, texts from STATUS_LINK_DIAG) and its status signal (the status parameter, texts
    /// from STATUS_LINK_STATUS). The device values are shown as they arrive; a choice of the user
    /// is only requested through WriteParameter and shows once the device reports it back.
    /// </summary>
    public class ConfigurationItem : DevExpress.XtraEditors.XtraUserControl
    {
        public event delRequestParameterWrite WriteParameter;

        private DevExpress.XtraEditors.LabelControl labelControlEvent;
        private ComboBox comboBoxDiag;
        private ComboBox comboBoxStatus;

        private DiagnosisModule.EventParameter eventParameter = null;
        private byte diagValue = 0;
        private byte statusValue = 0;
        private bool bSettingValue = false;

        public ConfigurationItem()
        {
            this.labelControlEvent = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEvent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlEvent.TextAlign = ContentAlignment.MiddleLeft;
            this.comboBoxDiag = ConfigurationValue.CreateComboBox(new EventHandler(this.comboBoxDiag_SelectedIndexChanged));
            this.comboBoxStatus = ConfigurationValue.CreateComboBox(new EventHandler(this.comboBoxStatus_SelectedIndexChanged));
            this.Controls.AddRange(new Control[] { this.labelControlEvent, this.comboBoxDiag, this.comboBoxStatus });
            this.Size = new Size(600, 45);
        }  //  ConfigurationItem()

        /// <summary>
        /// texts of the diagnostic categories, value to text
        /// </summary>
        public Hashtable SetDiagItems
        {
            set { ConfigurationValue.Fill(this.comboBoxDiag, value, this.diagValue); }
        }

        /// <summary>
        /// texts of the status signals, value to text
        /// </summary>
        public Hashtable SetStatusItems
        {
            set { ConfigurationValue.Fill(this.comboBoxStatus, value, this.statusValue); }
        }

        /// <summary>
        /// label of the diagnosis event, the same text the diagnosis lists show for it
        /// </summary>
        public string Label
        {
            get { return this.labelControlEvent.Text; }
            set { this.labelControlEvent.Text = value; }
        }

        /// <summary>
        /// menu and parameter names of the diagnosis event
        /// </summary>
        internal DiagnosisModule.EventParameter SetEventParameter
        {
            set { this.eventParameter = value; }
        }

        /// <summary>
        /// diagnostic category reported by the device
        /// </summary>
        public byte SetDiagValue
        {
            set
            {
                this.diagValue = value;
                this.bSettingValue = true;
                ConfigurationValue.Select(this.comboBoxDiag, value);
                this.bSettingValue = false;
            }
        }

        /// <summary>
        /// status signal reported by the device
        /// </summary>
        public byte SetStatusValue
        {
            set
            {
                this.statusValue = value;
                this.bSettingValue = true;
                ConfigurationValue.Select(this.comboBoxStatus, value);
                this.bSettingValue = false;
            }
        }

        /// <summary>
        /// NE107 group of the event: 1 = Maintenance, 2 = Out of specification, 3 = Function check,
        /// 4 = Failure; any other value shows it in no group.
        /// </summary>
        public byte GetStatusDiagIndex
        {
            get { return this.diagValue; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            ConfigurationValue.PlaceColumns(this, this.labelControlEvent, this.comboBoxDiag, this.comboBoxStatus);
        }

        private void comboBoxDiag_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.bSettingValue && this.comboBoxDiag.SelectedItem != null && this.WriteParameter != null)
            {
                this.WriteParameter(this.eventParameter.diagParameterName, this.eventParameter.menuName, ((ConfigurationValue)this.comboBoxDiag.SelectedItem).Value);
            }
        }

        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.bSettingValue && this.comboBoxStatus.SelectedItem != null && this.WriteParameter != null)
            {
                this.WriteParameter(this.eventParameter.statusParameterName, this.eventParameter.menuName, ((ConfigurationValue)this.comboBoxStatus.SelectedItem).Value);
            }
        }
    }  //  class ConfigurationItem


    /// <summary>
    /// One entry of a configuration choice: the device value and its text.
    /// </summary>
    internal class ConfigurationValue : IComparable
    {
        internal ulong Value;
        internal string Text;

        internal ConfigurationValue(ulong newValue, string newText)
        {
            this.Value = newValue;
            this.Text = newText;
        }

        public override string ToString()
        {
            return this.Text;
        }

        int IComparable.CompareTo(object obj)
        {
            return this.Value.CompareTo(((ConfigurationValue)obj).Value);
        }

        internal static ComboBox CreateComboBox(EventHandler selectedIndexChanged)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.SelectedIndexChanged += selectedIndexChanged;
            return comboBox;
        }

        /// <summary>
        /// fills the choice with the texts ordered by value and selects the current value
        /// </summary>
        internal static void Fill(ComboBox comboBox, Hashtable items, byte currentValue)
        {
            comboBox.Items.Clear();
            if (items != null)
            {
                ArrayList values = new ArrayList();
                foreach (DictionaryEntry de in items)
                {
                    values.Add(new ConfigurationValue(Convert.ToUInt64(de.Key), (string)de.Value));
                }
                values.Sort();
                comboBox.Items.AddRange(values.ToArray());
            }
            Select(comboBox, currentValue);
        }

        internal static void Select(ComboBox comboBox, byte value)
        {
            int index = -1;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (((ConfigurationValue)comboBox.Items[i]).Value == value)
                {
                    index = i;
                }
            }
            comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// places the controls of a configuration row or header in columns: the first takes half
        /// the width, the others share the rest
        /// </summary>
        internal static void PlaceColumns(Control row, Control first, params Control[] others)
        {
            int width = row.ClientSize.Width;
            int x = width / 2;
            first.SetBounds(4, 0, x - 8, row.ClientSize.Height);
            int columnWidth = (width - x) / others.Length;
            foreach (Control other in others)
            {
                other.SetBounds(x, (row.ClientSize.Height - other.Height) / 2, columnWidth - 8, other.Height);
                x += columnWidth;
            }
        }
    }  //  class ConfigurationValue
}
