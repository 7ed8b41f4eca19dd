using System;

namespace CWGenericSDKModule
{
	/// <summary>
	/// The callee implements this interface in order to be notified when an asynchronous operation is completed 
	/// </summary>
	public interface IXPAsyncStatusCallback
	{
		void OnAsyncResult( int AsyncObjectID, Object Value, bool bSuccess );
	}
}
