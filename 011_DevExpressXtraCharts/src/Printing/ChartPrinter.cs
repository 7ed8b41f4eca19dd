/*
 * Renders a chart container into a print document as one image brick in the "Detail" area, sized
 * from the container's display bounds or from the page's printable area, depending on SizeMode.
 * Initialize must supply a printing system and link before CreateArea draws anything. It also
 * subscribes to the system's change events, so margin or page-setting changes copy the margins to
 * the link and rebuild the document. Release unsubscribes and drops both references.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Design;
using System.Drawing.Printing;
namespace DevExpress.XtraCharts.Printing {
    public class ChartPrinter : IDisposable, ICloneable {
		IPrintingSystem ps;
		ILink link;
		IChartContainer control;
		PrintSizeMode sizeMode;
		IChartContainer Control { get { return control; } set { control = value; } }
		public PrintSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; } }
		public ChartPrinter(IChartContainer chart) {
			Control = chart; 
		}
		/// <summary>
		/// Only margin and page-setting events trigger a rebuild, and nothing happens once Release
		/// has cleared the printing system or link.
		/// </summary>
		void OnPrintingSystem_AfterChange(object sender, ChangeEventArgs e) {
			if(ps == null || link == null) return;
			switch(e.EventName) {
				case "AfterMarginsChange":
				case "PageSettingsChanged":
					link.SetProperty("Margins", ps.GetProperty("PageMargins"));
					link.CreateDocument();
					break;
			}
		}
		void SetPS(IPrintingSystem ps) {
			// Unhooking the previous system first keeps a reinitialized printer from handling
			// events from two systems.
			if(this.ps != null) this.ps.AfterChange -= new ChangeEventHandler(OnPrintingSystem_AfterChange);
			this.ps = ps;
			if(this.ps != null) this.ps.AfterChange += new ChangeEventHandler(OnPrintingSystem_AfterChange);
		}
		Rectangle GetPrintBounds() {
			Rectangle displayBounds = control.DisplayBounds;
			if(sizeMode == PrintSizeMode.Normal) return displayBounds;
			Rectangle pageBounds = (Rectangle)ps.GetProperty("PageBounds");
			Margins pageMargins = (Margins)ps.GetProperty("PageMargins");
			pageBounds.Width -= pageMargins.Left + pageMargins.Right;
			pageBounds.Height -= pageMargins.Top + pageMargins.Bottom;
			// Converts from 100 dpi to the display unit's dpi. For example, a printable width of
			// 651 at 96 dpi gives 650 × 0.96 = 624.
			float width = GraphicsUnitConverter.Convert(pageBounds.Width - 1, 100.0f, GraphicsDpi.UnitToDpi(control.DisplayUnits));
			float height = GraphicsUnitConverter.Convert(pageBounds.Height - 1, 100.0f, GraphicsDpi.UnitToDpi(control.DisplayUnits));
			if(sizeMode == PrintSizeMode.Stretch)
				return new Rectangle(0, 0, (int)Math.Floor(width), (int)Math.Floor(height));
			// Zoom keeps the chart's aspect ratio. A 400x200 display (k1 = 2) on a 600x600 area
			// (k2 = 1) takes the first branch, giving 600x300.
			float k1 = (float)displayBounds.Width / displayBounds.Height;
			float k2 = width / height;
			float fw, fh;
			if(k1 > k2) {
				fw = width;
				fh = width / k1;
			} else {
				fw = height * k1;
				fh = height;
			}
			if(sizeMode == PrintSizeMode.Zoom)
				return new Rectangle(0, 0, (int)Math.Floor(fw), (int)Math.Floor(fh));
			// Any other SizeMode value throws.
			throw new DefaultSwitchException();
		}
		#region IDisposable implementation
		public void Dispose() {
			Release();
		}
		#endregion
		#region Link handling
		public virtual void Initialize(IPrintingSystem ps, ILink link) {
			SetPS(ps);
			this.link = link;
		}
		public virtual void Release() {
			SetPS(null);
			link = null;
		}
		#endregion
		#region ICloneable implementation
		public virtual object Clone() {
			// The copy shares the container but not the printing system or link, so it needs its
			// own Initialize.
			return new ChartPrinter(control);
		}
		#endregion
		public virtual void CreateArea(string areaName, IBrickGraphics graph) {
			if(ps == null) return;
			switch(areaName) {
				case "Detail":
					CreateDetail(graph);
					break;
			}
		}
		public virtual void CreateDetail(IBrickGraphics graph) {
			// The finally block restores the original page unit even if rendering throws.
			GraphicsUnit oldGraphUnit = (GraphicsUnit)graph.GetProperty("PageUnit");
			Image image = null;
			try {
				Rectangle printBounds = GetPrintBounds();
				graph.SetProperty("PageUnit", control.DisplayUnits);
				Chart chart = ChartDesignHelper.GetChart(control);
				image = chart.CreateBitmap(printBounds.Size);
				IBrick brick = ps.CreateBrick("ImageBrick");
				brick.SetProperty("Image", image);
				brick.SetProperty("Sides", BorderSide.None);
				graph.DrawBrick(brick, printBounds);
				// Clearing the local keeps finally from disposing a bitmap the brick now holds. If
				// an earlier step throws, the bitmap is disposed.
				image = null; 
			} finally {
				graph.SetProperty("PageUnit", oldGraphUnit);
				if(image != null) image.Dispose();
			}
		}
		#region Object implementation
		/// <summary>
		/// Equality is by runtime type only.
		/// </summary>
		public override bool Equals(object obj) {
			return obj != null && obj.GetType().Equals(this.GetType());
		}
		public override int GetHashCode() {
			return GetType().GetHashCode();
		}
		#endregion
    }
}
