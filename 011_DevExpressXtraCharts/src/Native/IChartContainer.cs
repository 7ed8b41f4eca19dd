/*
 * Declares the contract between a Chart and its container. It covers data-binding properties,
 * display bounds and units, design and loading state, selection and hit-testing switches, change
 * notification, invalidation, URL resolution and error display. Four of the five events have
 * matching On* methods that take the same event-args types.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.UI;
using DevExpress.Compression;
using DevExpress.Data.Browsing;
using DevExpress.Utils;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Printing;
namespace DevExpress.XtraCharts.Native {
	public interface IChartContainer {
		/// <summary>
		/// ObjectSelected and ObjectHotTracked share HotTrackEventHandler, so one handler method
		/// can serve both.
		/// </summary>
		event HotTrackEventHandler ObjectSelected;
		event HotTrackEventHandler ObjectHotTracked;
		event CustomDrawSeriesEventHandler CustomDrawSeries;
		event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
		/// <summary>
		/// EndLoading is the only event typed with the plain EventHandler, so it carries EventArgs
		/// rather than chart-specific data.
		/// </summary>
		event EventHandler EndLoading;
		Chart Chart { get; }
		object DataAdapter { get; set; }
		object DataSource { get; set; }
		object ParentDataSource { get; }
		DataContext DataContext { get; }
		string PaletteName { get; set; }
		GraphicsUnit DisplayUnits { get; }
		Rectangle DisplayBounds { get; }
		IServiceProvider ServiceProvider { get; }
		ISite Site { get; }
		IComponent Parent { get; }
		bool IsWebControl { get; }
		bool CanUseBoundPoints { get; }
		bool NeedRuntimeFillDataSource { get; }
		bool DataSourceVisible { get; }
		bool ImageUrlVisible { get; }
		bool DesignMode { get; }
		bool Loading { get; }
		bool SelectionEnabled { get; }
		bool HiddenPropertiesShouldSerialize { get; }
		DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		void LockChangeService();		
		void UnlockChangeService();		
		void Changing();				
		void Changed();					
		void OnObjectDeleted(object obj);	
		void Invalidate();			
		void InvokeInvalidate();		
		bool EnableChartHitTesting { get; }	
		bool Contains(object obj);		
		void SetObjectSelection(object obj);	
		void ClearSelection();		
		string ResolveFileUrl(string url);	
		void ShowErrorMessage(string message);	
		void OnObjectSelected(HotTrackEventArgs e);		
		void OnObjectHotTracked(HotTrackEventArgs e);	
		void OnCustomDrawSeries(CustomDrawSeriesEventArgs e);
		void OnCustomDrawSeriesPoint(CustomDrawSeriesPointEventArgs e);
		void ValidateImageFileName(string fileName);
	}
}
