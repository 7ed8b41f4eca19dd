/*
 * Shows a dialog listing the other points of a given point's series so the user can pick one or
 * more of them. The constructor builds one column for the argument plus one per value dimension of
 * the series view. It then adds a row for each eligible point, sizes the columns to the client
 * width, preselects the first row and enables OK only when there is at least one row. A
 * double-click with a selection, or the Enter key, closes the dialog with OK, and the caller then
 * reads the chosen points from GetSelectedPoints.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Design {
	public partial class PointsListForm : XtraForm {
		/// <summary>
		/// A row whose text is the point's argument, with one subitem per value, holding the point
		/// so that a selected row maps back to it.
		/// </summary>
		class SeriesPointItem : ListViewItem {
			SeriesPoint point;
			public SeriesPoint Point { get { return point; } }

			public SeriesPointItem(SeriesPoint point) {
				this.point = point;
				Text = point.Argument;
				for(int i = 0; i < point.Values.Length; i ++) {
					SubItems.Add(point.GetValueString(i));
				}
			} 
		}

		PanelControl panelControlButtons;
		ListView listViewPoints;
		PanelControl panelControlPoints;
		PanelControl panelControlHeader;
		LabelControl labelControlHeader;
		SimpleButton simpleButtonCancel;
		SimpleButton simpleButtonOk;
		SeriesPoint parentPoint;

		/// <summary>
		/// The order matters: columns must exist before rows and alignment, and the first row can
		/// only be selected once rows are added.
		/// </summary>
		public PointsListForm(SeriesPoint parentPoint) {
			InitializeComponent();
			this.parentPoint = parentPoint;
			InitListViewColumns(listViewPoints);
			Init();
			AlignListView(listViewPoints);
			UpdateControls();
		}

		void Init() {
			foreach(SeriesPoint point in parentPoint.Series.Points) {
				// Skips the parent itself, matched by ID, and any point already registered as a
				// child in its relations, so no point is offered twice for the same parent.
				if(point.SeriesPointID != parentPoint.SeriesPointID && parentPoint.Relations.GetByChildSeriesPoint(point) == null)
					listViewPoints.Items.Add(new SeriesPointItem(point));
			}
		}

		void InitListViewColumns(ListView listView) {
			Series series = parentPoint.Series;
			int width = 10;
			listView.Columns.Add(ChartLocalizer.GetString(ChartStringId.ArgumentMember), width, HorizontalAlignment.Left);
			for(int i = 0; i < series.View.PointDimension; i ++) {
				listView.Columns.Add(series.View.GetValueCaption(i), width, HorizontalAlignment.Left);
			}
		}

		void AlignListView(ListView listView) {
			if(listView.Columns.Count == 0)
				return;
			else if(listView.Columns.Count == 1) {
				listView.Columns[0].Width = listView.Width;
				return;
			}
			int temp = 0;
			// Column 0 is sized natively from its content first, and the remaining columns then
			// share what is left of the client width.
			NativeUtils.SendMessage(listView.Handle, 4126/*PInvoke.LVM_SETCOLUMNWIDTH*/, 0, -2);
			temp += listView.Columns[0].Width;
			// For example, a client width of 401, a first column of 100 and 4 columns give
			// floor(301 / 3) = 100 for each middle column.
			int width = (int)Math.Floor((double)(listView.ClientSize.Width - listView.Columns[0].Width) / (double)(listView.Columns.Count - 1));
			for(int i = 1; i < listView.Columns.Count - 1; i ++) {
				listView.Columns[i].Width = width;
				temp += width;
			}
			// The last column takes the remainder (401 - 300 = 101 in the example), so the
			// rounding gap is absorbed and the columns fill the whole width.
			listView.Columns[listView.Columns.Count - 1].Width = listView.ClientSize.Width - temp;
		}

		private void PointsListForm_Resize(object sender, EventArgs e) {
			// Suspends repainting so that the column widths change in a single redraw.
			listViewPoints.BeginUpdate();
			AlignListView(listViewPoints);
			listViewPoints.EndUpdate();
		}

		private void listViewPoints_DoubleClick(object sender, EventArgs e) {
			if(listViewPoints.SelectedItems.Count > 0) {
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void listViewPoints_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyData == Keys.Enter) {
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		void UpdateControls() {
			// With an empty list there is nothing to select, so OK stays disabled.
			simpleButtonOk.Enabled = listViewPoints.Items.Count > 0;
			if(listViewPoints.Items.Count > 0) {
				listViewPoints.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Returns an empty array when no row is selected.
		/// </summary>
		public SeriesPoint[] GetSelectedPoints() {
			ArrayList array = new ArrayList();
			foreach(SeriesPointItem item in listViewPoints.SelectedItems) {
				array.Add(item.Point);
			}
			return (SeriesPoint[])array.ToArray(typeof(SeriesPoint));
		}
	}
}
