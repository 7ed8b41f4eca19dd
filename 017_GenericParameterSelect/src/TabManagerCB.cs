/*
 * Callbacks a tab page reports to its owner, each event tagged with the tab id. TabPageSelect
 * forwards its list's parameter writes through WriteParameterValue and passes back the bool.
 */
using SDKTYPELIBLib;

namespace GenericParameterSelect
{
	/// <summary>
	/// Summary description for TabManagerCB.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface TabManagerCB 
	{
		void OnTabFatalError(string text, int tabId);
		void OnTabInitProgress(int tabId);
		void OnTabInitialized(int tabId);
		bool WriteParameterValue(enumSDKAccessType enSDKAccessType, string strMenu, string strVariable, object oValue);
	}
}
