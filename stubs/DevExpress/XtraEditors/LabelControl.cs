// Stand-in for DevExpress.XtraEditors.LabelControl: a WinForms label with the appearance, tool-tip
// and line-colour settings the designer code assigns.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
	public enum LabelAutoSizeMode {
		Default,
		None,
		Horizontal,
		Vertical
	}

	public class LabelControl : System.Windows.Forms.Label {
		AppearanceObject appearance = new AppearanceObject();
		LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
		BorderStyles borderStyle = BorderStyles.Default;
		public AppearanceObject Appearance { get { return appearance; } }
		public new LabelAutoSizeMode AutoSizeMode {
			get { return autoSizeMode; }
			set {
				autoSizeMode = value;
				// Vertical just turns AutoSize off here; the DevExpress label instead wraps its
				// text and grows its height to fit.
				AutoSize = value != LabelAutoSizeMode.None && value != LabelAutoSizeMode.Vertical;
			}
		}
		public new BorderStyles BorderStyle {
			get { return borderStyle; }
			set {
				borderStyle = value;
				base.BorderStyle = value == BorderStyles.Simple ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
			}
		}
		public Color LineColor { get; set; }
		public string ToolTip { get; set; }
		public string ToolTipTitle { get; set; }
		public ToolTipIconType ToolTipIconType { get; set; }
	}
}
