// Stand-in for DevExpress.XtraLayout.LayoutControl: a scrollable WinForms control that stacks the
// items of its root group top to bottom, hosts their controls, paints the group captions and
// toggles a group when its expand button is clicked (after telling the group of the mouse down).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout {
	public class LayoutControl : ScrollableControl, ISupportInitialize {
		LayoutControlGroup root;
		int initCount;
		bool layingOut;

		public LayoutControl() {
			AutoScroll = true;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}
		public bool AllowCustomizationMenu { get; set; }
		public LayoutControlGroup Root {
			get { return root; }
			set {
				if(root != null) {
					root.Detach(this);
					root.RootOwner = null;
				}
				root = value;
				if(root != null)
					root.RootOwner = this;
				DoLayout();
			}
		}
		public void BeginInit() {
			initCount++;
		}
		public void EndInit() {
			if(initCount > 0)
				initCount--;
			DoLayout();
		}

		/// <summary>Places every item of the root group in the client width; the height scrolls.</summary>
		internal void DoLayout() {
			if(root == null || initCount > 0 || layingOut)
				return;
			layingOut = true;
			try {
				SuspendLayout();
				Point origin = AutoScrollPosition;
				int width = ClientSize.Width;
				int height = root.Arrange(this, origin.X, origin.Y, width, true);
				AutoScrollMinSize = new Size(0, height);
				ResumeLayout(false);
			}
			finally {
				layingOut = false;
			}
			Invalidate();
		}

		protected override void OnSizeChanged(System.EventArgs e) {
			base.OnSizeChanged(e);
			DoLayout();
		}
		protected override void OnScroll(ScrollEventArgs se) {
			base.OnScroll(se);
			DoLayout();
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			if(root != null)
				root.Paint(this, e.Graphics);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			LayoutControlGroup group = root != null ? root.HitExpandButton(e.Location) : null;
			if(group != null) {
				group.RaiseMouseDown(e);
				group.Expanded = !group.Expanded;
			}
		}
	}
}
