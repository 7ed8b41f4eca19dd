/*
 * Builds the heading row and the count line that frame a tab of configuration rows. A header makes
 * one bold label per heading and, on each layout, hands the first label to
 * ConfigurationValue.PlaceColumns as the half-width column while the others share the rest;
 * ConfigurationItem rows use the same helper, so headings line up with the row columns. The HART
 * variant passes two headings instead of three. The footer counts, at each paint, the items of its
 * layout group whose control is a ConfigurationItem or ConfigurationItemHART.
 */
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraLayout;

namespace WelleTro.Welnevan.SDKModule.DiagnosisModule
{
    /// <summary>
    /// Column headings above the PROFIBUS configuration items.
    /// </summary>
    public class ConfigurationHeader : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraEditors.LabelControl[] labelControls;

        public ConfigurationHeader() : this(new string[] { "Diagnosis event", "Diagnostic category", "Status signal" })
        {
        }  //  ConfigurationHeader()

        protected ConfigurationHeader(string[] headings)
        {
            this.labelControls = new DevExpress.XtraEditors.LabelControl[headings.Length];
            for (int i = 0; i < headings.Length; i++)
            {
                this.labelControls[i] = new DevExpress.XtraEditors.LabelControl();
                this.labelControls[i].AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
                this.labelControls[i].Font = new Font("Tahoma", 9F, FontStyle.Bold);
                this.labelControls[i].TextAlign = ContentAlignment.MiddleLeft;
                this.labelControls[i].Text = headings[i];
                this.labelControls[i].Height = 20;
            }
            this.Controls.AddRange(this.labelControls);
            // 600 by 45 is the same starting size the configuration rows use, so a header sits
            // like one more row.
            this.Size = new Size(600, 45);
        }  //  ConfigurationHeader()

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Layout needs at least two headings: with one, PlaceColumns gets no other columns and
            // divides by zero.
            Control[] others = new Control[this.labelControls.Length - 1];
            System.Array.Copy(this.labelControls, 1, others, 0, others.Length);
            ConfigurationValue.PlaceColumns(this, this.labelControls[0], others);
        }
    }  //  class ConfigurationHeader


    /// <summary>
    /// Column headings above the HART configuration items.
    /// </summary>
    public class ConfigurationHeaderHART : ConfigurationHeader
    {
        public ConfigurationHeaderHART() : base(new string[] { "Diagnosis event", "Diagnostic behaviour" })
        {
        }  //  ConfigurationHeaderHART()
    }  //  class ConfigurationHeaderHART


    /// <summary>
    /// Line below a configuration tab that counts the diagnosis events of its group.
    /// </summary>
    public class ConfigurationFooter : DevExpress.XtraEditors.XtraUserControl
    {
        private LayoutControlGroup layoutControlGroupConfig;

        public ConfigurationFooter(LayoutControlGroup newLayoutControlGroupConfig)
        {
            this.layoutControlGroupConfig = newLayoutControlGroupConfig;
            this.Size = new Size(600, 45);
        }  //  ConfigurationFooter()

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The count is rebuilt on every paint from the group's current items; a group holding
            // a header, three event rows and this footer shows "Diagnosis events: 3".
            int count = 0;
            foreach (BaseLayoutItem item in this.layoutControlGroupConfig.Items)
            {
                LayoutControlItem layoutControlItem = item as LayoutControlItem;
                if (layoutControlItem != null && (layoutControlItem.Control is ConfigurationItem || layoutControlItem.Control is ConfigurationItemHART))
                {
                    count++;
                }
            }
            TextRenderer.DrawText(e.Graphics, "Diagnosis events: " + count, this.Font, new Point(4, 4), this.ForeColor);
        }
    }  //  class ConfigurationFooter
}
