// Stand-in for DevExpress.XtraTab.XtraTabControl, XtraTabPage and the page collection: a WinForms
// tab control whose pages are added as designer arrays or by caption; SelectedPageChanged follows the selected index.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab {
	public class XtraTabPage : TabPage {
		public XtraTabPage() {
			UseVisualStyleBackColor = true;
		}
	}

	public class XtraTabPageCollection {
		readonly XtraTabControl owner;
		internal XtraTabPageCollection(XtraTabControl owner) {
			this.owner = owner;
		}
		public int Count { get { return owner.BaseTabPages.Count; } }
		public XtraTabPage this[int index] { get { return (XtraTabPage)owner.BaseTabPages[index]; } }
		public void Add(XtraTabPage page) {
			owner.BaseTabPages.Add(page);
			owner.PageAdded(page);
		}
		public XtraTabPage Add(string text) {
			XtraTabPage page = new XtraTabPage();
			page.Text = text;
			Add(page);
			return page;
		}
		public int IndexOf(XtraTabPage page) {
			return owner.BaseTabPages.IndexOf(page);
		}
		public void AddRange(XtraTabPage[] pages) {
			foreach(XtraTabPage page in pages)
				Add(page);
		}
	}

	public class XtraTabControl : TabControl, ISupportInitialize {
		readonly XtraTabPageCollection pages;
		XtraTabPage pendingSelection;
		public XtraTabControl() {
			pages = new XtraTabPageCollection(this);
		}
		internal TabPageCollection BaseTabPages { get { return base.TabPages; } }
		public new XtraTabPageCollection TabPages { get { return pages; } }
		/// <summary>The designer may select a page before it is added; the selection then waits for the page.</summary>
		public XtraTabPage SelectedTabPage {
			get { return SelectedTab as XtraTabPage; }
			set {
				if(value != null && !base.TabPages.Contains(value))
					pendingSelection = value;
				else
					SelectedTab = value;
			}
		}
		internal void PageAdded(XtraTabPage page) {
			if(page == pendingSelection) {
				pendingSelection = null;
				SelectedTab = page;
			}
		}
		public int SelectedTabPageIndex {
			get { return SelectedIndex; }
			set { SelectedIndex = value; }
		}
		XtraTabPage previousPage;
		public event TabPageChangedEventHandler SelectedPageChanged;
		protected override void OnSelectedIndexChanged(System.EventArgs e) {
			base.OnSelectedIndexChanged(e);
			XtraTabPage page = SelectedTabPage;
			if(SelectedPageChanged != null)
				SelectedPageChanged(this, new TabPageChangedEventArgs(previousPage, page));
			previousPage = page;
		}
		public void BeginInit() {
		}
		public void EndInit() {
		}
	}

	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class TabPageChangedEventArgs : System.EventArgs {
		readonly XtraTabPage prevPage, page;
		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) {
			this.prevPage = prevPage;
			this.page = page;
		}
		public XtraTabPage PrevPage { get { return prevPage; } }
		public XtraTabPage Page { get { return page; } }
	}
}
