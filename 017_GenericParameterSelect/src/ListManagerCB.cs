/*
 * Callbacks a list reports through: fatal errors, init progress and completion, and parameter
 * writes. TabPageSelect implements it and forwards each call to its TabManagerCB.
 */
namespace GenericParameterSelect
{
	/// <summary>
	/// Summary description for ListManagerCB.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface ListManagerCB
	{
		void OnListFatalError(string text);
		void OnListInitProgress();
		void OnListInitialized();
		bool WriteParameterValue(SDKTYPELIBLib.enumSDKAccessType enSDKAccessType, string strMenu, string strVariable, object oValue);
	}
}
