// Stand-in for DevExpress.XtraEditors.ProgressBarControl and its Properties (RepositoryItemProgressBar):
// a WinForms progress bar whose Position is kept within Properties.Minimum..Maximum.
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class ProgressBarControl : System.Windows.Forms.ProgressBar {
		readonly RepositoryItemProgressBar properties;
		public ProgressBarControl() {
			properties = new RepositoryItemProgressBar(this);
		}
		public RepositoryItemProgressBar Properties { get { return properties; } }
		public int Position {
			get { return Value; }
			set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
		}
	}
}

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemProgressBar {
		readonly System.Windows.Forms.ProgressBar owner;
		internal RepositoryItemProgressBar(System.Windows.Forms.ProgressBar owner) {
			this.owner = owner;
		}
		/// <summary>A maximum below the position lowers the position to it.</summary>
		public int Maximum {
			get { return owner.Maximum; }
			set { owner.Maximum = value; }
		}
		public int Minimum {
			get { return owner.Minimum; }
			set { owner.Minimum = value; }
		}
	}
}
