using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace JalleRex
{
	/// <summary>
	/// Summary description for clsModulePrint.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsModulePrint
	{
		/// <summary>
		/// Holds the COM module and settings of one print job; Destroy drops the COM and printer
		/// references.
		/// </summary>
		public SDKOCPRINTTYPELIBLib.ISDKOCModulePrint		ModulePrint; 
		public string										OutputFileName = "";
		public string										XMLCatalogEntry;
		public SDKOCPRINTTYPELIBLib.enumPrintJobStatus		PrintStatus;
		public string										AdditionalProgress = "";
		public string										Description = "";
		public System.Drawing.Printing.PrinterSettings		PrinterSettings;
		public System.Drawing.Printing.PageSettings		PageSettings;
		public SDKOCPRINTTYPELIBLib.ISDKOCPrintCallbackHeaFoo	HeaFoo;

		/// <summary>
		/// Constructor
		/// </summary>
		public clsModulePrint(SDKOCPRINTTYPELIBLib.ISDKOCModulePrint module, string xmlCatalogEntry, System.Drawing.Printing.PrinterSettings printerSettings, System.Drawing.Printing.PageSettings pageSettings)
		{
			ModulePrint			= module;
			XMLCatalogEntry		= xmlCatalogEntry;
			// Each job starts in the new state.
			PrintStatus			= SDKOCPRINTTYPELIBLib.enumPrintJobStatus.statusNew;
			PrinterSettings		= printerSettings;
			PageSettings		= pageSettings;
		}


		public void Destroy()
		{
			ModulePrint			= null;
			PrinterSettings		= null;
			HeaFoo				= null;

		}
	}
}
