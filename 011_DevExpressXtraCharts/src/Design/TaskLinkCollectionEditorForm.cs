/*
 * Collection editor for the task links in a SeriesPointRelationCollection, built on
 * CollectionEditorForm. Each link is shown in the property grid through a TaskLinkItem wrapper.
 * Its nested SeriesPointItem wrappers expose a point's argument and first two values read-only,
 * while LinkType writes back to the link. Adding opens a PointsListForm for the collection's
 * parent point and appends one link per chosen point; removing and swapping act on the collection
 * directly.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.ComponentModel.Design;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Design;

namespace DevExpress.XtraCharts.Design {
    public class TaskLinkCollectionEditorForm : CollectionEditorForm {
		/// <summary>
		/// Read-only view of a series point for the grid; nothing here writes back to the point.
		/// </summary>
		private class SeriesPointItem {
			private SeriesPoint point;
			public string Argument {
				get { return point.Argument; }
			}
			public string Value1 {
				get { return point.GetValueString(0); }
			}
			public string Value2 {
				get { return point.GetValueString(1); }
			}
			public SeriesPointItem(SeriesPoint point) {
				this.point = point;
			}
			/// <summary>
			/// Fixed text shown as the collapsed value of the expandable entry.
			/// </summary>
			public override string ToString() {
				return "(SeriesPoint)";
			}
		}
        private class TaskLinkItem {
            private TaskLink taskLink;
            internal TaskLink Link { 
                get { return this.taskLink; }
            }

            [TypeConverter(typeof(ExpandableObjectConverter))]
            public SeriesPointItem ParentPoint { 
                // A new wrapper is built on every read, so nothing is cached between grid
                // refreshes.
                get { return new SeriesPointItem(taskLink.ParentPoint); }
            }

            [TypeConverter(typeof(ExpandableObjectConverter))]
            public SeriesPointItem ChildPoint { 
                get {
					SeriesPointItem item = new SeriesPointItem(taskLink.ChildPoint);
					return item; 
				}  
            }

            public TaskLinkType LinkType {
                get { return this.taskLink.LinkType; }
                // The only editable member; setting it changes the underlying TaskLink.
                set { this.taskLink.LinkType = value; }
            }

            public TaskLinkItem(TaskLink taskLink) {
                this.taskLink = taskLink;
            }
			public override string ToString() {
				return "(TaskLink)";
			}
        }
        private DevExpress.XtraEditors.LabelControl labelControlHeader1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private IContainer components = null;

		/// <summary>
		/// Rebuilds the wrappers from relations on every read, in collection order.
		/// </summary>
		protected override object[] CollectionToArray {
			get {
				ArrayList items = new ArrayList();
				foreach (TaskLink item in relations)
					items.Add(new TaskLinkItem(item));
				return (object[])items.ToArray(typeof(object));
			}
		}
		private SeriesPointRelationCollection relations;

        public TaskLinkCollectionEditorForm(SeriesPointRelationCollection relations) {
            InitializeComponent();
            this.relations = relations;
            // Runs after InitializeComponent, so it overrides the visibility loaded from resources
            // for the reorder buttons.
            this.btnUp.Visible = false;
            this.btnDown.Visible = false;
        }
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaskLinkCollectionEditorForm));
            this.labelControlHeader1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.SuspendLayout();
            // 
            // fListBox
            // 
            this.fListBox.Location = ((System.Drawing.Point)(resources.GetObject("fListBox.Location")));
            this.fListBox.Size = ((System.Drawing.Size)(resources.GetObject("fListBox.Size")));
            this.fListBox.Visible = ((bool)(resources.GetObject("fListBox.Visible")));
            // 
            // btnUp
            // 
            this.btnUp.Location = ((System.Drawing.Point)(resources.GetObject("btnUp.Location")));
            this.btnUp.Visible = ((bool)(resources.GetObject("btnUp.Visible")));
            // 
            // btnDown
            // 
            this.btnDown.Location = ((System.Drawing.Point)(resources.GetObject("btnDown.Location")));
            this.btnDown.Visible = ((bool)(resources.GetObject("btnDown.Visible")));
            // 
            // btnAdd
            // 
            this.btnAdd.Text = resources.GetString("btnAdd.Text");
            this.btnAdd.Visible = ((bool)(resources.GetObject("btnAdd.Visible")));
            // 
            // btnRemove
            // 
            this.btnRemove.Visible = ((bool)(resources.GetObject("btnRemove.Visible")));
            // 
            // btnClose
            // 
            this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
            // 
            // panel
            // 
            this.panel.Visible = ((bool)(resources.GetObject("panel.Visible")));
            // 
            // propertyGrid
            // 
            this.propertyGrid.Location = ((System.Drawing.Point)(resources.GetObject("propertyGrid.Location")));
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propertyGrid.Size = ((System.Drawing.Size)(resources.GetObject("propertyGrid.Size")));
            this.propertyGrid.Visible = ((bool)(resources.GetObject("propertyGrid.Visible")));
            // 
            // labelControlHeader1
            // 
            this.labelControlHeader1.AccessibleDescription = ((string)(resources.GetObject("labelControlHeader1.AccessibleDescription")));
            this.labelControlHeader1.AccessibleName = ((string)(resources.GetObject("labelControlHeader1.AccessibleName")));
            this.labelControlHeader1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelControlHeader1.Anchor")));
            this.labelControlHeader1.Appearance.Options.UseTextOptions = true;
            this.labelControlHeader1.Appearance.TextOptions.VAlignment = ((DevExpress.Utils.VertAlignment)(resources.GetObject("labelControlHeader1.Appearance.TextOptions.VAlignment")));
            this.labelControlHeader1.AutoSizeMode = ((DevExpress.XtraEditors.LabelAutoSizeMode)(resources.GetObject("labelControlHeader1.AutoSizeMode")));
            this.labelControlHeader1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelControlHeader1.Dock")));
            this.labelControlHeader1.Enabled = ((bool)(resources.GetObject("labelControlHeader1.Enabled")));
            this.labelControlHeader1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelControlHeader1.ImeMode")));
            this.labelControlHeader1.LineColor = ((System.Drawing.Color)(resources.GetObject("labelControlHeader1.LineColor")));
            this.labelControlHeader1.Location = ((System.Drawing.Point)(resources.GetObject("labelControlHeader1.Location")));
            this.labelControlHeader1.Name = "labelControlHeader1";
            this.labelControlHeader1.Size = ((System.Drawing.Size)(resources.GetObject("labelControlHeader1.Size")));
            this.labelControlHeader1.TabIndex = ((int)(resources.GetObject("labelControlHeader1.TabIndex")));
            this.labelControlHeader1.Text = resources.GetString("labelControlHeader1.Text");
            this.labelControlHeader1.ToolTip = resources.GetString("labelControlHeader1.ToolTip");
            this.labelControlHeader1.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("labelControlHeader1.ToolTipIconType")));
            this.labelControlHeader1.ToolTipTitle = resources.GetString("labelControlHeader1.ToolTipTitle");
            this.labelControlHeader1.Visible = ((bool)(resources.GetObject("labelControlHeader1.Visible")));
            // 
            // labelControl1
            // 
            this.labelControl1.AccessibleDescription = ((string)(resources.GetObject("labelControl1.AccessibleDescription")));
            this.labelControl1.AccessibleName = ((string)(resources.GetObject("labelControl1.AccessibleName")));		
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelControl1.Anchor")));
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.VAlignment = ((DevExpress.Utils.VertAlignment)(resources.GetObject("labelControl1.Appearance.TextOptions.VAlignment")));
            this.labelControl1.AutoSizeMode = ((DevExpress.XtraEditors.LabelAutoSizeMode)(resources.GetObject("labelControl1.AutoSizeMode")));
            this.labelControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelControl1.Dock")));
            this.labelControl1.Enabled = ((bool)(resources.GetObject("labelControl1.Enabled")));
            this.labelControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelControl1.ImeMode")));
            this.labelControl1.LineColor = ((System.Drawing.Color)(resources.GetObject("labelControl1.LineColor")));
            this.labelControl1.Location = ((System.Drawing.Point)(resources.GetObject("labelControl1.Location")));
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = ((System.Drawing.Size)(resources.GetObject("labelControl1.Size")));
            this.labelControl1.TabIndex = ((int)(resources.GetObject("labelControl1.TabIndex")));
            this.labelControl1.Text = resources.GetString("labelControl1.Text");
            this.labelControl1.ToolTip = resources.GetString("labelControl1.ToolTip");
            this.labelControl1.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("labelControl1.ToolTipIconType")));
            this.labelControl1.ToolTipTitle = resources.GetString("labelControl1.ToolTipTitle");
            this.labelControl1.Visible = ((bool)(resources.GetObject("labelControl1.Visible")));
            // 
            // TaskLinkCollectionEditorForm
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {                       
                                                                           this.labelControl1,
                                                                           this.panel,
                                                                           this.btnClose,
                                                                           this.btnRemove,
                                                                           this.btnAdd,
                                                                           this.btnDown,
                                                                           this.btnUp,
                                                                           this.fListBox,
                                                                           this.propertyGrid,
                                                                           this.labelControlHeader1});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "TaskLinkCollectionEditorForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.ResumeLayout(false);
        }

		protected override string GetItemDisplayText(int index) {
			// The index points into relations, so the list entry shows the child point's argument.
			return relations[index].ChildPoint.Argument;
		}
		protected override object[] AddItems() {
			using (PointsListForm pointForm = new PointsListForm(relations.ParentPoint)) {
			// Each selected point becomes a new TaskLink that is added to relations at once, and
			// the new wrappers are returned for the list. Cancelling returns null and leaves
			// relations untouched.
			if (pointForm.ShowDialog() == DialogResult.OK) {
                SeriesPoint[] points = pointForm.GetSelectedPoints();                
				ArrayList items = new ArrayList();
                foreach(SeriesPoint point in points)
				{
                    TaskLink taskLink = new TaskLink(point);
					relations.Add(taskLink);
					items.Add(new TaskLinkItem(taskLink));
				}

				return (object[])items.ToArray(typeof(object));
			}
			}
			return null;
		}
		protected override void RemoveItem(object item) {
			// Expects a TaskLinkItem as created by CollectionToArray or AddItems.
			relations.Remove(((TaskLinkItem)item).Link);
		}
		protected override void Swap(int index1, int index2) {
			relations.Swap(index1, index2);
		}

        protected override bool SelectableItems
        {
            get
            {
                return true;
            }
        }
       
    }
}
