// Stand-in for DevExpress.XtraEditors.SimpleButton: a plain WinForms button.
namespace DevExpress.XtraEditors {
	public class SimpleButton : System.Windows.Forms.Button {
		public string ToolTip { get; set; }
		public string ToolTipTitle { get; set; }
		public DevExpress.Utils.ToolTipIconType ToolTipIconType { get; set; }
	}
}
