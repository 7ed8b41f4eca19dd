// Stand-in for a print module of another product that prints through the DC print engine (023): no module
// of this project implements ISDKOCPrintCallbackDC, so the host's print part has this plain one.
// `SDKHost --print <outdir> SDKHost.PrintModuleDC "TAG;PV;DAMPING"` prints the named device variables
// (init string, ';'-separated), one line each, a page per OnPrintNextPage call.
using System;
using System.Collections.Generic;
using System.Drawing;
using SDKOCPRINTTYPELIBLib;
using SDKTYPELIBLib;

namespace SDKHost
{
	public class PrintModuleDC : ISDKModule, ISDKOCModulePrint, ISDKOCPrintCallbackDC
	{
		public const int LinesPerPage = 40;

		private Device _Device;
		private string[] _Names = new string[0];
		private readonly List<string> _Lines = new List<string>();
		private int _Printed;

		#region ISDKModule
		public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
		{
			_Device = ((HostManager)pSDKManager).Device;
			_Names = bstrInitialization.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public enumSDKQueryDisconnectResult QueryDisconnect() { return enumSDKQueryDisconnectResult.SDKOCDR_OK; }
		public void Disconnect() { }
		public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus) { }
		public void OnLanguageIDChange(string bstrNewLanguageID) { }
		public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID) { return enumSDKQueryDisconnectResult.SDKOCDR_OK; }
		public void LockGUI() { }
		public void UnlockGUI() { }
		public object GetPersistentData() { return null; }
		public void SetPersistentData(object varData) { }
		public bool OnIdle(int lCount) { return false; }
		public bool OnPrint(ref object PrintData, int lType) { return false; }
		public object GetModuleKey() { return null; }
		public bool OnFdtPrint(ref string xmlDocument) { return false; }
		#endregion

		#region ISDKOCModulePrint
		public void Notify(enumNotifyType eNotifyType, object VarNotifyInfo) { }

		public void GetPrintCatalog(string bstrModuleID, ref string XMLPrintCatalogEntry)
		{
			XMLPrintCatalogEntry = "<PrintCatalogEntry name=\"DeviceValues\" description=\"Device values\" selectedForPrinting=\"true\" enabled=\"true\">"
				+ "<PrintData orientation=\"portrait\" colorPrint=\"false\"><ModuleData id=\"" + bstrModuleID + "\" /></PrintData></PrintCatalogEntry>";
		}
		#endregion

		#region ISDKOCPrintCallbackDC
		/// <summary>Takes the current values of the variables as the lines to print.</summary>
		public void OnBeginPrint(string bstrID, string XMLCatalogEntry, ref int cancel)
		{
			_Lines.Clear();
			_Printed = 0;
			foreach (string name in _Names)
				_Lines.Add(name + " = " + _Device.Get(name, Device.ValueAttribute));
		}

		public int IsNextPageAvailable(string bstrID)
		{
			return _Printed < _Lines.Count ? 1 : 0;
		}

		/// <summary>The next LinesPerPage lines, from the top left of the printable area.</summary>
		public void OnPrintNextPage(string bstrID, int hDC, ref int cancel)
		{
			using (Graphics graphics = Graphics.FromHdc((IntPtr)hDC))
			using (Font font = new Font("Arial", 10))
			{
				float y = 100;
				for (int last = Math.Min(_Printed + LinesPerPage, _Lines.Count); _Printed < last; _Printed++, y += font.GetHeight(graphics) + 4)
					graphics.DrawString(_Lines[_Printed], font, Brushes.Black, 100, y);
			}
		}

		public int IsPageComplete(string bstrID, ref int cancel)
		{
			return 1;
		}

		public void OnEndPrint(string bstrID, enumModuleStatus eModuleStatus) { }
		#endregion
	}
}
