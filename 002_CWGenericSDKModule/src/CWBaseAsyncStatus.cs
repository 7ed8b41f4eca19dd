#region using
using SDKTYPELIBLib;
#endregion

namespace CWGenericSDKModule
{
	/// <summary>
	/// CWBaseAsyncStatus.
	/// </summary>
	public class CWBaseAsyncStatus : ISDKAsyncStatus
	{
		//'This is the the AsyncObjectID and the generic SDKCallback implementation. Every ISDKAsyncStatus using this class passes back an individual AsyncObjectID for identification. If the OnAsyncResults event gets fired, this implementation checks for an existing callback in _Callback. If the callback exists it is passed back to the callback object. If the callback is emty, the event is raised.

		#region Membervariables
		private int _AsnycObjectID;
		private IXPAsyncStatusCallback _Callback;
		private object _WorkerData = null;
		private object _Result = null;
		private object _OwnerData = null;
		private string _ErrorInformation = "";
		private enumSDKAsyncStatus _enStatus =  enumSDKAsyncStatus.SDK_ASYNC_SUCCESS;
		#endregion

        #region Constructor and Destructor
        public CWBaseAsyncStatus(int AsyncObjectID, IXPAsyncStatusCallback pCallback)
		{
			//'Specialized constructor to create an instance.
			//'AsyncObjectID : the identifier for the instance.
			//'Callback       : the callback object to use. If nothing then the event OnAsyncResult is raised.
			_AsnycObjectID = AsyncObjectID;
			_Callback = pCallback;
		}

		public virtual void Release()
		{
			// Make sure all references are released e.g. from events
			_Callback = null;
		}
		#endregion

		#region ISDKAsyncStatus Member

		protected virtual void OnAsyncResult(int AsyncObjectID, object Value, bool bSuccess)
		{
		}

		public object WorkerData
		{
			get
			{
				return _WorkerData;
			}
			set
			{
				_WorkerData = value;
			}
		}

		public object Result
		{
			get
			{
				return _Result;
			}
			set
			{
				_Result = value;
			}
		}

		public object OwnerData
		{
			get
			{
				return _OwnerData;
			}
			set
			{
				_OwnerData = value;
			}
		}

		public string ErrorInformation
		{
			get
			{
				return _ErrorInformation;
			}
			set
			{
				_ErrorInformation = value;
			}
		}

		public enumSDKAsyncStatus Status
		{
			get
			{
				return _enStatus;
			}
			set
			{
				_enStatus = value;
				
				if (_enStatus == enumSDKAsyncStatus.SDK_ASYNC_SUCCESS || _enStatus == enumSDKAsyncStatus.SDK_ASYNC_DD_ERROR) 
				{
					if (_Callback != null)
					{
						// Perform Callback to inform owner
						_Callback.OnAsyncResult(_AsnycObjectID, _Result, true);
					}
					else
					{
						OnAsyncResult(_AsnycObjectID, _Result, true);
					}
				}
				else
					if (_enStatus == enumSDKAsyncStatus.SDK_ASYNC_SDK_GENERIC_ERROR)
				{
					if (_Callback != null)
					{
						// Perform Callback to inform owner
						_Callback.OnAsyncResult(_AsnycObjectID, _Result, false);
					}
					else
					{
						OnAsyncResult(_AsnycObjectID, _Result, false);
					}
				}
			}
		}

		#endregion
	}
}
