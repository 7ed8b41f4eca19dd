// Stand-in for the host's COM type library SDKOCPRINTTYPELIBLib (the print manager's interfaces: print
// modules, their callbacks, the print engines and the settings control). Written from the parts' calls
// and implementations: only the members they call or implement. Enum members: one value per meaning;
// every spelling that a file uses for that meaning is an alias with the same value.
namespace SDKOCPRINTTYPELIBLib
{
	public enum enumNotifyType
	{
		enumNotifyType_NOCONNECTION = 0, SDKOPM_NOTIFY_FINAL_RELEASE = 0,
		enumNotifyType_CALLBACK = 1, SDKOPM_NOTIFY_INIT_REFERENCE = 1,
	}

	public enum enumModuleStatus
	{
		eStatusNoError = 0, SDKOPM_PRINTED = 0,
		enumStatusBusy = 1, SDKOPM_PRINTING = 1,
		enumStatusCancel = 2, eStatusPrintingCancel = 2,
		SDKOPM_ERROR = 3,
	}

	public enum enumPrintJobStatus
	{
		statusNew = 0, eStatusSetupPrinter = 0,
		eStatusPrinting = 1,
		eStatusError = 2,
	}

	public enum enumPrintQueueStatus
	{
		ePQEmpty = 0,
		ePQBusy = 1,
		ePQError = 2,
	}

	/// <summary>
	/// Unlike the interfaces that a type-library interop assembly declares, these carry no COM
	/// import or GUID attributes, so here they are plain .NET interfaces.
	/// </summary>
	public interface ISDKOCPrintModuleCallback
	{
		void OnStatusChanged(string bstrID, enumModuleStatus eStatus);
		void OnError(string bstrID, string bstrMessage);
		void OnProgress(string bstrID, int iPercent, string bstrText);
		void OnPrintCatalogChanged(string bstrModuleDataID);
	}

	public interface ISDKOCModulePrint
	{
		void Notify(enumNotifyType eNotifyType, object VarNotifyInfo);
		void GetPrintCatalog(string bstrModuleID, ref string XMLPrintCatalogEntry);
	}

	public interface ISDKOCPrintCallbackTornado
	{
		int OnBeginPrint(string bstrID, string XMLPrintCatalogEntry);
		int IsPrintReady(string bstrID);
		int OnGetResult(string bstrID, string XMLPrintCatalogEntry, out string bstrTemplate, out string bstrTemplateSchema, out string bstrData, out string bstrDataSchema);
		void OnEndPrint(string bstrID, enumModuleStatus eModuleStatus);
		void OnPrintCancel(string bstrID);
	}

	public interface ISDKOCPrintCallbackDC
	{
		void OnBeginPrint(string bstrID, string XMLPrintCatalogEntry, ref int iCancel);
		void OnPrintNextPage(string bstrID, int hDC, ref int iCancel);
		int IsPageComplete(string bstrID, ref int iCancel);
		int IsNextPageAvailable(string bstrID);
		void OnEndPrint(string bstrID, enumModuleStatus eModuleStatus);
	}

	public interface ISDKOCPrintCallbackHeaFoo
	{
		void DrawHeaderDirect(int hDC, int x, int y, int width, int height, int flag);
		void DrawFooterDirect(int hDC, int x, int y, int width, int height, int flag);
		void IncreasePageNumber();
	}

	public interface ISDKOCPrintConfigCtl
	{
		void GetData(ref string XMLPrintCatalogEntry);
		void SetData(ISDKOCModulePrint Module, string idLanguage, string PrintCatalogEntry);
	}

	public interface ISDKOCPrintEngine
	{
		int AddPrintJob(string strModuleDescription, ISDKOCModulePrint Module, ISDKOCPrintCallbackHeaFoo HeaFoo, string XMLCatalogEntry, object PrinterSettings, object PageSettings, string outputFileName);
		void Finalize();
		enumPrintQueueStatus GetPrintQueueStatus();
		void CancelPrinting(enumModuleStatus eStatus);
		void RemoveJob(int iPosition);
		void GetPrintingJobStatus(int iQueuePosition, out enumPrintJobStatus Status, out string strModuleDescription);
		void GetQueueInformation(out int iNumberOfJobs, out int iNumberOfPendingJobs);
		void StartPrint(int iNumJobsToPrint);
		void SetPrintHDC(uint printHDC);
		string GetErrors();
		string GetModuleID();
	}
}
