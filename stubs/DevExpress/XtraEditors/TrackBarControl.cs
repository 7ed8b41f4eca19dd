// Stand-in for DevExpress.XtraEditors.TrackBarControl and its Properties (RepositoryItemTrackBar):
// a WinForms track bar whose range follows Properties.Minimum/Maximum (a new bound moves the other
// one along when they cross), whose Value is kept in that range and which reports EditValueChanged.
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class TrackBarControl : System.Windows.Forms.TrackBar {
		readonly RepositoryItemTrackBar properties;
		public TrackBarControl() {
			properties = new RepositoryItemTrackBar(this);
			// Mono's TrackBar raises ValueChanged without calling OnValueChanged.
			ValueChanged += delegate(object sender, EventArgs e) {
				if(EditValueChanged != null)
					EditValueChanged(this, e);
			};
		}
		public RepositoryItemTrackBar Properties { get { return properties; } }
		public new int Value {
			get { return base.Value; }
			set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
		}
		public event EventHandler EditValueChanged;
	}
}

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemTrackBar {
		readonly System.Windows.Forms.TrackBar owner;
		internal RepositoryItemTrackBar(System.Windows.Forms.TrackBar owner) {
			this.owner = owner;
		}
		public int Maximum {
			get { return owner.Maximum; }
			set { owner.SetRange(Math.Min(owner.Minimum, value), value); }
		}
		public int Minimum {
			get { return owner.Minimum; }
			set { owner.SetRange(value, Math.Max(owner.Maximum, value)); }
		}
	}
}
