using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraCharts.Design {
    partial class SecondaryAxisCollectionEditorForm {
        private IContainer components = null;

        public SecondaryAxisCollectionEditorForm(IServiceProvider serviceProvider, SecondaryAxisCollection collection) {
            InitializeComponent();

            this.collection = collection;

            changeService = (IComponentChangeService)serviceProvider.GetService(typeof(IComponentChangeService));
            if(changeService != null) {
                changeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
            }

            propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
        }
        #region Dispose
        protected override void Dispose(bool disposing) {
            propertyGrid.PropertyValueChanged -= new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);

            if(changeService != null) {
                changeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            }
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SecondaryAxisCollectionEditorForm));
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.SuspendLayout();
            // 
            // fListBox
            // 
            this.fListBox.Visible = ((bool)(resources.GetObject("fListBox.Visible")));
            // 
            // btnUp
            // 
            this.btnUp.Visible = ((bool)(resources.GetObject("btnUp.Visible")));
            // 
            // btnDown
            // 
            this.btnDown.Visible = ((bool)(resources.GetObject("btnDown.Visible")));
            // 
            // btnAdd
            // 
            this.btnAdd.Visible = ((bool)(resources.GetObject("btnAdd.Visible")));
            // 
            // btnRemove
            // 
            this.btnRemove.Visible = ((bool)(resources.GetObject("btnRemove.Visible")));
            // 
            // btnClose
            // 
            this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
            // 
            // panel
            // 
            this.panel.Visible = ((bool)(resources.GetObject("panel.Visible")));
            // 
            // propertyGrid
            // 
            this.propertyGrid.Visible = ((bool)(resources.GetObject("propertyGrid.Visible")));
            // 
            // $this
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.panel,
                                                                          this.btnClose,
                                                                          this.btnRemove,
                                                                          this.btnAdd,
                                                                          this.btnDown,
                                                                          this.btnUp,
                                                                          this.fListBox,
                                                                          this.propertyGrid});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SecondaryAxisCollectionEditorForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
