// Stand-in for DevExpress.XtraEditors.XtraUserControl: a plain WinForms user control
// whose look-and-feel skin sets its back colour.
namespace DevExpress.XtraEditors {
	public class XtraUserControl : System.Windows.Forms.UserControl {
		readonly DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel();
		public XtraUserControl() {
			lookAndFeel.StyleChanged += delegate { BackColor = lookAndFeel.BackColor; };
		}
		/// <summary>A skin set here paints the control in the skin's back colour.</summary>
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
	}
}
