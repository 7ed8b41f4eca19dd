// Stand-in for DevExpress.XtraEditors.TextEdit: a plain WinForms text box.
namespace DevExpress.XtraEditors {
	public class TextEdit : System.Windows.Forms.TextBox {
	}
}
