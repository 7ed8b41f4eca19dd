// Stand-in for DevExpress.Utils.AppearanceObject and its option/text-option parts, as far as the
// designer code of the forms sets them.
namespace DevExpress.Utils {
	public enum VertAlignment {
		Default,
		Top,
		Center,
		Bottom
	}
	public enum HorzAlignment {
		Default,
		Near,
		Center,
		Far
	}
	public enum ToolTipIconType {
		None,
		Application,
		Asterisk,
		Error,
		Exclamation,
		Hand,
		Information,
		Question,
		Warning,
		WindLogo
	}
	public class AppearanceOptions {
		public bool UseTextOptions { get; set; }
		public bool UseFont { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseBackColor { get; set; }
	}
	public class TextOptions {
		public VertAlignment VAlignment { get; set; }
		public HorzAlignment HAlignment { get; set; }
		public Trimming Trimming { get; set; }
		public WordWrap WordWrap { get; set; }
	}
	public class AppearanceObject {
		AppearanceOptions options = new AppearanceOptions();
		TextOptions textOptions = new TextOptions();
		public AppearanceOptions Options { get { return options; } }
		public TextOptions TextOptions { get { return textOptions; } }
		/// <summary>
		/// Setting Font here leaves Options.UseFont unchanged, unlike DevExpress, where assigning a
		/// font also sets UseFont to true.
		/// </summary>
		public System.Drawing.Font Font { get; set; }
	}
}
