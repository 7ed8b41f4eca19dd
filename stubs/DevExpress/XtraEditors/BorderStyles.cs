// Stand-in for DevExpress.XtraEditors.Controls.BorderStyles, the border kinds of the editors.
namespace DevExpress.XtraEditors.Controls {
	public enum BorderStyles {
		Default,
		NoBorder,
		Simple,
		Flat
	}
}
