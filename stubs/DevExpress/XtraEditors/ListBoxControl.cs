// Stand-in for DevExpress.XtraEditors.ListBoxControl: a plain WinForms list box.
namespace DevExpress.XtraEditors {
	public class ListBoxControl : System.Windows.Forms.ListBox, System.ComponentModel.ISupportInitialize {
		public void BeginInit() {
		}
		public void EndInit() {
		}
	}
}
