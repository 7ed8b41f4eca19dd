/*
 * Callback contract reporting an asynchronous operation's id, its value and a success flag.
 */
namespace CWGenericSDKModule
{
	public interface IXPAsyncStatusCallback
	{
		void OnAsyncResult (int AsyncObjectID, object Value, bool bSuccess);
	}
}
