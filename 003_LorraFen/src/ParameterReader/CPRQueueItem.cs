using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using CWGenericSDKModule;

namespace LorraFen.ParameterReader
{
	//============================================================================
	// CPRQueueItem
	// -Container for the next item to be processed in the queue
	//============================================================================
	[ComVisible(false)]
	public class CPRQueueItem : CBaseDisposable
	{

		//============================================================================
		public enum QUEUEITEMTYPE
		{
			/// <summary>
			/// Requests are handled by the switch in CPRQueue.RunQueue, which ignores UNKNOWN.
			/// Disposal resets an item's type to UNKNOWN.
			/// </summary>
			QUEUEITEMTYPE_UNKNOWN=0,
			QUEUEITEMTYPE_REQSDKMODULE,
			QUEUEITEMTYPE_REQLABELOBS,
			QUEUEITEMTYPE_REQENUMLABELOBS,
			QUEUEITEMTYPE_REQOBSERVER,
			QUEUEITEMTYPE_ADDOBSERVERATTRIBUTE,
			QUEUEITEMTYPE_RELEASELABELOBS,
			QUEUEITEMTYPE_RELEASEQUEUE,
			QUEUEITEMTYPE_RELEASEOBS,
			QUEUEITEMTYPE_STARTMENU,
			QUEUEITEMTYPE_EXITMENU,
			QUEUEITEMTYPE_ONASYNCRESULT,
			QUEUEITEMTYPE_ONLABELRESULT,
			QUEUEITEMTYPE_ONOBSERVERRESULT
		};

		/// <summary>
		/// Marks a label attach or text handle that is not held. CleanUpItem skips any handle with
		/// this value.
		/// </summary>
		public const int _ciLABEL_OBSERVER_HANDLE_UNUSED = -1;

		public QUEUEITEMTYPE _enQueueItemType = QUEUEITEMTYPE.QUEUEITEMTYPE_UNKNOWN;
		/// <summary>
		/// Holds the key in the queue's callback table. For result items, it is the handle the SDK
		/// reported back.
		/// </summary>
		public int _iInternalHandle=0;
		/// <summary>
		/// For requests, this is the caller's handle, passed back in callbacks. For release and
		/// attribute items, it holds the internal handle of the original request.
		/// </summary>
		public int _iExternalHandle=0;

		public object _CBclass = null;
		public string _sModuleIdText = null;
		public string _sRequestIdText = null;
		public int _iEnumIdx=0;
		public object _ObjSDKValue = null;
		public bool _bSDKSuccess = false;
		public CStructureModule _CSDKModule = null;
		public int _iHdlLabelAttach=_ciLABEL_OBSERVER_HANDLE_UNUSED;
		public int _iHdlLabelText=_ciLABEL_OBSERVER_HANDLE_UNUSED;
		/// <summary>
		/// -1 means no attribute was given.
		/// </summary>
		public enumSDKStdAttributeObserver _enObserver = ((enumSDKStdAttributeObserver)(-1));
		public CWSingleObserver _Observer = null;

		/// <summary>
		/// Constructor for a request SDK interface
		/// Typically requests SDK interface
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="iSDKHandle"></param>
		/// <param name="objCB"></param>
		/// <param name="sModuleId"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int iSDKHandle, object objCB, string sModuleId)
		{
			_enQueueItemType = enType;
			_iExternalHandle = iSDKHandle;
			_CBclass = objCB;
			_sModuleIdText = sModuleId;
		}

		/// <summary>
		/// Constructor for the actual label observation interface
		/// requesting the type associated with the label,
		/// rather then the label itself
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="iSDKHandle"></param>
		/// <param name="objCB"></param>
		/// <param name="sModuleId"></param>
        /// <param name="sLabelRef"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int iSDKHandle, object objCB, string sModuleId, string sLabelRef)
		{
			_enQueueItemType = enType;
			_iExternalHandle = iSDKHandle;
			_CBclass = objCB;
			_sModuleIdText = sModuleId;
            _sRequestIdText = sLabelRef;
		}

		/// <summary>
		/// constructor for enum list observer
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="iSDKHandle"></param>
		/// <param name="objCB"></param>
		/// <param name="sModuleId"></param>
		/// <param name="sLabelRef"></param>
		/// <param name="iEnumIdx"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int iSDKHandle, object objCB, string sModuleId,  string sLabelRef, int iEnumIdx)
		{
			_enQueueItemType = enType;
			_iExternalHandle = iSDKHandle;
			_CBclass = objCB;
			_sModuleIdText = sModuleId;
			_sRequestIdText = sLabelRef;
			_iEnumIdx = iEnumIdx;
		}

		/// <summary>
		/// Constructor for release all
		/// with external handle
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="iSDKHandle"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int iSDKHandle)
		{
			// Used for observer and label release. iSDKHandle must be the internal handle of the
			// original request.
			_enQueueItemType = enType;
			_iExternalHandle = iSDKHandle;

		}

		/// <summary>
		/// Constructor for release all
		/// with External handle
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="iSDKHandle"></param>
		/// <param name="objCB"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int iSDKHandle, object objCB)
		{
			// Used for queue release. objCB receives OnAsyncResult when the release completes.
			_enQueueItemType = enType;
			_iExternalHandle = iSDKHandle;
			_CBclass = objCB;

		}


		/// <summary>
		/// Constructor for the observer
		/// requesting the type associated with the label,
		/// rather then the label itself
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="iSDKHandle"></param>
		/// <param name="objCB"></param>
		/// <param name="sItemId"></param>
		/// <param name="enObserver"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int iSDKHandle, object objCB, string sItemId, enumSDKStdAttributeObserver enObserver)
		{
			_enQueueItemType = enType;
			_iExternalHandle = iSDKHandle;
			_CBclass = objCB;
			_sRequestIdText = sItemId;
			_enObserver = enObserver;
		}

		/// <summary>
		/// constructor for attribute request
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="iSDKHandle"></param>
		/// <param name="enObserver"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int iSDKHandle, enumSDKStdAttributeObserver enObserver)
		{
			_enQueueItemType = enType;
			_iExternalHandle = iSDKHandle;
			_enObserver = enObserver;

		}

		/// <summary>
		/// Constructor for a queued menu command
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="sItemId"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, string sItemId)
		{
			// Menu items carry only an object id. An empty or null id makes the menu command a
			// no-op.
			_enQueueItemType = enType;
			_sRequestIdText = sItemId;
		}

		/// <summary>
		/// constructor for result from asynchronous request
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="AsyncObjectID"></param>
		/// <param name="Value"></param>
		/// <param name="bSuccess"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int AsyncObjectID, object Value, bool bSuccess)
		{
			_enQueueItemType =enType;
			// Result items go in the internal handle field, because the SDK calls back with the
			// handle this queue assigned.
			_iInternalHandle = AsyncObjectID;
			_ObjSDKValue = Value;
			_bSDKSuccess = bSuccess;
		}

		/// <summary>
		/// constructor for label result from observer
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="hHandle"></param>
		/// <param name="bstrCurrentLabel"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int hHandle, string bstrCurrentLabel)
		{
			_enQueueItemType = enType;
			_iInternalHandle = hHandle;
			_ObjSDKValue = bstrCurrentLabel;
		}

		/// <summary>
		/// constructor for observer result
		/// </summary>
		/// <param name="enType"></param>
		/// <param name="hHandle"></param>
		/// <param name="enObserver"></param>
		/// <param name="newValue"></param>
		public CPRQueueItem(QUEUEITEMTYPE enType, int hHandle, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			_enQueueItemType = enType;
			_iInternalHandle = hHandle;
			_enObserver = enObserver;
			_ObjSDKValue = newValue;
		}

		//============================================================================
		// Dispose of this class
		//============================================================================
		public override void Dispose()
		{
			if(_bDisposed == false)
			{
				_enQueueItemType = QUEUEITEMTYPE.QUEUEITEMTYPE_UNKNOWN;

				_CBclass = null;
				_ObjSDKValue = null;
				// Only the reference is dropped here. The module itself is released in
				// CPRQueue.CleanUpItem or GotOnAsyncResult.
				_CSDKModule = null;

				if(_Observer != null)
				{
					// The observer is released here as well as in CleanUpItem. That path sets the
					// field to null first, so an observer is never released twice through these
					// two paths.
					_Observer.Release();
					_Observer = null;
				}

				base.Dispose();
			}
		}
	}
}
