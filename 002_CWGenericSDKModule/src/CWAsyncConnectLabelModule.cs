/*
 * Reports the outcome of an asynchronous module request as an event. The base receives a null
 * callback, so a Status change to success, DD error or generic error lands in OnAsyncResult, which
 * forwards the value and success flag to subscribers.
 */
using System;
using SDKTYPELIBLib;

namespace CWGenericSDKModule
{
	internal class CWAsyncConnectLabelModule : CWBaseAsyncStatus
	{
		#region Membervariables
		CWBaseSDKControl _BaseControl;
		#endregion

		#region Member Functions
		internal CWAsyncConnectLabelModule(CWBaseSDKControl baseControl) : base(0, null)
		{
			_BaseControl = baseControl;
		}
		public override void Release()
		{
			_BaseControl = null;
			base.Release();
		}

		internal delegate void delOnAsyncResult(Object Value, bool bSuccess);
		internal event delOnAsyncResult _EventOnAsyncResult = null;
		

		protected override void OnAsyncResult(int AsyncObjectID, object oValue, bool bSuccess)
		{				
				// No Thread switch required, so call the eventhandler directly
				if (_EventOnAsyncResult != null)
				{	
					// Runs on whichever thread set Status; with no subscriber the result is
					// dropped.
					_EventOnAsyncResult(oValue, bSuccess);
				}
		}


		#endregion

	}
}
