using ZenbeFen.JobManager;
using CWGenericSDKModule;
using SDKTYPELIBLib;

namespace GenericParameterSelect
{
// Zusammenfassung
// ---------------
// Erweitert das ISDKLabelModuleCB Interface um einen bekanntgabe Mechanismus für einen
// JobManager

	/// <summary>
	/// Summary description for IJobManagerProvider.
	/// </summary>
	/// 
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IJobManagerProvider : ISDKLabelModuleCB
	{
		// Liefert den ZenbeFen JobManager des SDK.
		clsJobManager GetJobManager();
	}
}
