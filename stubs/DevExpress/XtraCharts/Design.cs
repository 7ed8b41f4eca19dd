// Stand-in for the DevExpress.XtraCharts design-time core that 011's Design folder builds on: the
// collection editor form (a list of items, a property grid for the selected one and
// Add/Remove/Up/Down/Close buttons, driven by the subclass' overrides), the FakeComponent wrapper,
// the axis type converters and the chart design helper.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Design {
	public abstract class CollectionEditorForm : XtraForm {
		protected ListBoxControl fListBox;
		protected PanelControl panel;
		protected SimpleButton btnUp;
		protected SimpleButton btnDown;
		protected SimpleButton btnAdd;
		protected SimpleButton btnRemove;
		protected SimpleButton btnClose;
		protected PropertyGrid propertyGrid;
		object[] items = new object[0];

		protected CollectionEditorForm() {
			fListBox = new ListBoxControl();
			panel = new PanelControl();
			btnUp = new SimpleButton();
			btnDown = new SimpleButton();
			btnAdd = new SimpleButton();
			btnRemove = new SimpleButton();
			btnClose = new SimpleButton();
			propertyGrid = new PropertyGrid();
			ClientSize = new Size(560, 360);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
			fListBox.SetBounds(8, 8, 200, 300);
			btnUp.SetBounds(214, 8, 24, 24);
			btnUp.Text = "\u2191";
			btnDown.SetBounds(214, 36, 24, 24);
			btnDown.Text = "\u2193";
			btnAdd.SetBounds(8, 316, 80, 26);
			btnAdd.Text = "Add";
			btnRemove.SetBounds(94, 316, 80, 26);
			btnRemove.Text = "Remove";
			propertyGrid.SetBounds(246, 8, 306, 300);
			panel.SetBounds(246, 312, 306, 2);
			btnClose.SetBounds(472, 324, 80, 26);
			btnClose.Text = "Close";
			btnClose.DialogResult = DialogResult.OK;
			CancelButton = btnClose;
			Controls.AddRange(new Control[] { fListBox, btnUp, btnDown, btnAdd, btnRemove, propertyGrid, panel, btnClose });
			fListBox.SelectedIndexChanged += delegate { UpdateSelection(); };
			btnAdd.Click += delegate { OnAdd(); };
			btnRemove.Click += delegate { OnRemove(); };
			btnUp.Click += delegate { OnMove(-1); };
			btnDown.Click += delegate { OnMove(1); };
		}
		protected abstract object[] CollectionToArray { get; }
		protected virtual bool SelectableItems { get { return false; } }
		protected abstract object[] AddItems();
		protected abstract void RemoveItem(object item);
		protected abstract void Swap(int index1, int index2);
		protected abstract string GetItemDisplayText(int index);
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			RefreshList(0);
		}
		/// <summary>
		/// Refills the list from the collection and selects the item at the index.
		/// </summary>
		protected void RefreshList(int selectedIndex) {
			items = CollectionToArray;
			fListBox.BeginUpdate();
			fListBox.Items.Clear();
			for(int i = 0; i < items.Length; i++)
				fListBox.Items.Add(GetItemDisplayText(i));
			fListBox.EndUpdate();
			if(items.Length > 0)
				fListBox.SelectedIndex = Math.Max(0, Math.Min(selectedIndex, items.Length - 1));
			UpdateSelection();
		}
		/// <summary>
		/// An item changed: its text in the list may have changed with it.
		/// </summary>
		protected void Change() {
			RefreshList(fListBox.SelectedIndex);
		}
		void UpdateSelection() {
			int index = fListBox.SelectedIndex;
			propertyGrid.SelectedObject = index >= 0 && index < items.Length ? items[index] : null;
			btnRemove.Enabled = index >= 0;
			btnUp.Enabled = index > 0;
			btnDown.Enabled = index >= 0 && index < items.Length - 1;
		}
		void OnAdd() {
			object[] added = AddItems();
			if(added != null)
				RefreshList(items.Length + added.Length - 1);
		}
		void OnRemove() {
			int index = fListBox.SelectedIndex;
			if(index < 0)
				return;
			RemoveItem(items[index]);
			RefreshList(index);
		}
		void OnMove(int delta) {
			int index = fListBox.SelectedIndex;
			int other = index + delta;
			if(index < 0 || other < 0 || other >= items.Length)
				return;
			Swap(index, other);
			RefreshList(other);
		}
	}

	/// <summary>
	/// A design-time wrapper that shows a chart element as a component.
	/// </summary>
	public class FakeComponent : Component {
		object obj;
		public FakeComponent(object obj) {
			this.obj = obj;
		}
		public object Object { get { return obj; } }
	}

	public class ButtonColumnEventArgs : EventArgs {
		int rowIndex;
		public ButtonColumnEventArgs(int rowIndex) {
			this.rowIndex = rowIndex;
		}
		public int RowIndex { get { return rowIndex; } }
	}

	/// <summary>
	/// Offers the axes of the view's diagram (primary and secondary) by name.
	/// </summary>
	public abstract class SeriesViewAxisTypeConverterBase : TypeConverter {
		protected abstract ICollection GetAxes(XYDiagram diagram);
		static XYDiagram GetDiagram(ITypeDescriptorContext context) {
			XYDiagramSeriesViewBase view = context == null ? null : context.Instance as XYDiagramSeriesViewBase;
			Series series = view == null ? null : view.Series;
			return series == null || series.Owner == null ? null : series.Owner.Diagram as XYDiagram;
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(string))
				return value is AxisBase ? ((AxisBase)value).Name : string.Empty;
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			XYDiagram diagram = GetDiagram(context);
			if(value is string && diagram != null)
				foreach(AxisBase axis in GetAxes(diagram))
					if(axis.Name == (string)value)
						return axis;
			return base.ConvertFrom(context, culture, value);
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			return GetDiagram(context) != null;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
			return true;
		}
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			XYDiagram diagram = GetDiagram(context);
			return new StandardValuesCollection(diagram == null ? new object[0] : GetAxes(diagram));
		}
	}
	public class SeriesViewAxisXTypeConverter : SeriesViewAxisTypeConverterBase {
		protected override ICollection GetAxes(XYDiagram diagram) {
			ArrayList axes = new ArrayList();
			axes.Add(diagram.AxisX);
			axes.AddRange(diagram.SecondaryAxesX);
			return axes;
		}
	}
	public class SeriesViewAxisYTypeConverter : SeriesViewAxisTypeConverterBase {
		protected override ICollection GetAxes(XYDiagram diagram) {
			ArrayList axes = new ArrayList();
			axes.Add(diagram.AxisY);
			axes.AddRange(diagram.SecondaryAxesY);
			return axes;
		}
	}
	public class PointOptionsTypeConverter : ExpandableObjectConverter {
	}
	public class PieSeriesLabelTypeConverter : ExpandableObjectConverter {
	}
	public class Bar3DSeriesViewTypeConverter : ExpandableObjectConverter {
	}

	public static class ChartDesignHelper {
		public static Chart GetChart(IChartContainer container) {
			return container == null ? null : container.Chart;
		}
	}
}

namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// The window messages the charts send to common controls, done through the WinForms control
	/// of the handle (no Win32 here).
	/// </summary>
	public static class NativeUtils {
		const int LVM_SETCOLUMNWIDTH = 0x101E;
		/// <summary>
		/// Only the column-width message sent to a WinForms ListView does anything (it sets that
		/// column's Width and gives 1); any other message or window is left alone and gives 0,
		/// whereas a Win32 SendMessage passes each message on to the window.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam) {
			ListView listView = Control.FromHandle(hWnd) as ListView;
			if(msg == LVM_SETCOLUMNWIDTH && listView != null) {
				listView.Columns[wParam].Width = lParam;
				return 1;
			}
			return 0;
		}
	}
}
