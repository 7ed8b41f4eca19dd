using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solvonex.Design.Plugin;
using Solvonex.Design.Plugin.EditorControls;
namespace Solvonex.Design
{
    /// <summary>
    /// Designer attributes keep this page out of the toolbox while letting Visual Studio open it as
    /// a form surface.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Form")]
    [System.ComponentModel.ToolboxItem(false)]
    public class PlotChannelFillSpecificEditorPlugIn : PlugInStandard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Solvonex.Design.Plugin.EditorControls.EditBox ReferenceTextBox;
        private Solvonex.Design.Plugin.EditorControls.FocusLabel focusLabel6;
        /// <summary>
        /// Stays null unless the designer adds components, so Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// **REQUIRED** constructor for Visual Studio.NET
        /// </summary>
        public PlotChannelFillSpecificEditorPlugIn()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed children are released only on an explicit dispose, never from the finalizer
            // path.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Always called last so the base class releases its own controls after this page's
            // container.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is for use by the designer
        /// </summary>
        private void InitializeComponent()
        {
            this.ReferenceTextBox = new Solvonex.Design.Plugin.EditorControls.EditBox();
            this.focusLabel6 = new Solvonex.Design.Plugin.EditorControls.FocusLabel();
            this.SuspendLayout();
            // 
            // ReferenceTextBox
            // 
            this.ReferenceTextBox.LoadingBegin();
            this.ReferenceTextBox.Location = new System.Drawing.Point(88, 32);
            this.ReferenceTextBox.Name = "ReferenceTextBox";
            this.ReferenceTextBox.PropertyName = "Reference";
            this.ReferenceTextBox.Size = new System.Drawing.Size(56, 20);
            this.ReferenceTextBox.TabIndex = 49;
            this.ReferenceTextBox.LoadingEnd();
            // 
            // focusLabel6
            // 
            this.focusLabel6.LoadingBegin();
            this.focusLabel6.FocusControl = this.ReferenceTextBox;
            this.focusLabel6.Location = new System.Drawing.Point(32, 31);
            this.focusLabel6.Name = "focusLabel6";
            this.focusLabel6.Size = new System.Drawing.Size(56, 21);
            this.focusLabel6.Text = "Reference";
            this.focusLabel6.LoadingEnd();
            // 
            // PlotChannelFillSpecificEditorPlugIn
            // 
            this.Controls.Add(this.ReferenceTextBox);
            this.Controls.Add(this.focusLabel6);
            this.Location = new System.Drawing.Point(10, 20);
            this.Name = "PlotChannelFillSpecificEditorPlugIn";
            this.Size = new System.Drawing.Size(728, 328);
            this.ResumeLayout(false);

        }
		#endregion

    }
}
