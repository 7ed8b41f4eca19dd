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
    public delegate void delRequestParameterWriteHART(string param, string menu, object value);

    /// <summary>
    /// One configurable HART diagnosis event: its label and its diagnostic behaviour (the one
    /// parameter of the event, texts from HA_DIAG_CONFIG_003). The device value is shown as it
    /// arrives; a choice of the user is only requested through WriteParameter.
    /// </summary>
    public class ConfigurationItemHART : DevExpress.XtraEditors.XtraUserControl
    {
        public event delRequestParameterWriteHART WriteParameter;

        private DevExpress.XtraEditors.LabelControl labelControlEvent;
        private ComboBox comboBoxDiag;

        private DiagnosisModule.EventParameter eventParameter = null;
        private byte diagValue = 0;
        private byte statusValue = 0;
        private bool bSettingValue = false;

        public ConfigurationItemHART()
        {
            this.labelControlEvent = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEvent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlEvent.TextAlign = ContentAlignment.MiddleLeft;
            this.comboBoxDiag = ConfigurationValue.CreateComboBox(new EventHandler(this.comboBoxDiag_SelectedIndexChanged));
            this.Controls.AddRange(new Control[] { this.labelControlEvent, this.comboBoxDiag });
            this.Size = new Size(600, 45);
        }  //  ConfigurationItemHART()

        /// <summary>
        /// texts of the diagnostic behaviours, value to text
        /// </summary>
        public Hashtable SetDiagItems
        {
            set { ConfigurationValue.Fill(this.comboBoxDiag, value, this.diagValue); }
        }

        /// <summary>
        /// HART has no separate status signal; the texts are the same as SetDiagItems
        /// </summary>
        public Hashtable SetStatusItems
        {
            set { }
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
        /// menu and parameter name of the diagnosis event
        /// </summary>
        internal DiagnosisModule.EventParameter SetEventParameter
        {
            set { this.eventParameter = value; }
        }

        /// <summary>
        /// diagnostic behaviour reported by the device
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
        /// status value reported by the device
        /// </summary>
        public byte SetStatusValue
        {
            set { this.statusValue = value; }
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
            ConfigurationValue.PlaceColumns(this, this.labelControlEvent, this.comboBoxDiag);
        }

        private void comboBoxDiag_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.bSettingValue && this.comboBoxDiag.SelectedItem != null && this.WriteParameter != null)
            {
                this.WriteParameter(this.eventParameter.diagParameterName, this.eventParameter.menuName, ((ConfigurationValue)this.comboBoxDiag.SelectedItem).Value);
            }
        }
    }  //  class ConfigurationItemHART
}
