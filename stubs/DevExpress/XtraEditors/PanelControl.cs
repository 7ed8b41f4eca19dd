// Stand-in for DevExpress.XtraEditors.PanelControl: a WinForms panel whose border kind maps onto
// the panel's own border.
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
	public class PanelControl : System.Windows.Forms.Panel, ISupportInitialize {
		BorderStyles borderStyle = BorderStyles.Default;
		public new BorderStyles BorderStyle {
			get { return borderStyle; }
			set {
				borderStyle = value;
				base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}
		public PanelControl() {
			base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}
		public void BeginInit() {
		}
		public void EndInit() {
		}
	}
}
