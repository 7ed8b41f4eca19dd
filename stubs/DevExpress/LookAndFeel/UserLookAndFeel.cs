// Stand-in for DevExpress.LookAndFeel.UserLookAndFeel: the skin settings a control container reports.
namespace DevExpress.LookAndFeel {
	public class UserLookAndFeel {
		public string SkinName { get; set; }
		public bool UseDefaultLookAndFeel { get; set; }
		public event System.EventHandler StyleChanged;
		/// <summary>Selects a skin by name and tells the control that shows it.</summary>
		public void SetSkinStyle(string skinName) {
			SkinName = skinName;
			UseDefaultLookAndFeel = false;
			if(StyleChanged != null)
				StyleChanged(this, System.EventArgs.Empty);
		}
		/// <summary>The back colour of the skin: the two skins the parts name, else the system colour.</summary>
		internal System.Drawing.Color BackColor {
			get {
				switch(SkinName) {
					case "Lilian": return System.Drawing.Color.FromArgb(236, 231, 245);
					case "Caramel": return System.Drawing.Color.FromArgb(246, 236, 216);
					default: return System.Drawing.SystemColors.Control;
				}
			}
		}
	}
}
