/*
 * Gives the tab page, its list and its tree code the structure module, an id, and a way to run
 * calls on the control's thread.
 */
using System;

namespace GenericParameterSelect
{
	/// <summary>
	/// Summary description for IParameterSelectAccess.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IParameterSelectAccess
	{
		SDKSTRUCTURELib.IStructure GetStructureModule();

		int GetUniqueId();

		bool InvokeRequiredSafe();

		IAsyncResult BeginInvoke(Delegate method, object[] args);

	}
}
