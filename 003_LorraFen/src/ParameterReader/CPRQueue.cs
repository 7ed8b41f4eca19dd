using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using CWGenericSDKModule;

namespace LorraFen.ParameterReader
{
	/// <summary>
	/// CPRQueue is a queue for outstanding asynchronous requests
	/// </summary>
	[ComVisible(false)]
	public class CPRQueue : CBaseDisposable, IXPAsyncStatusCallback, ISDKLabelModuleCB, IXPObserverCallback
	{
		//============================================================================
		// Internal members
		//============================================================================
		private System.Collections.Hashtable _CBhash = null;
		/// <summary>
		/// Guards _ItemQueue. Add and RunQueue each hold it only around list access, never while an
		/// item is being processed.
		/// </summary>
		private System.Threading.Mutex _ItemQueueMutex = null;
		private ArrayList _ItemQueue = null;
		private int _iQueueItemLastHandle=0;
		
		/// <summary>
		/// Only the reference is dropped on Dispose. This class never disposes the working info.
		/// </summary>
		private CWorkingInfo _WorkInfo = null; // do not dispose for this release

		/// <summary>
		/// Once a release request is queued, this stays true for the life of the instance. Add then
		/// drops every new item, and the SDK callbacks ignore incoming results.
		/// </summary>
		private bool _bReleaseActive = false;
		
		//============================================================================
		// Constructors
		//============================================================================

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="WorkInfo">Reference to CWorkingInfo</param>
		public CPRQueue(CWorkingInfo WorkInfo)
		{
			_WorkInfo = WorkInfo;

			_ItemQueueMutex = new System.Threading.Mutex();

			_ItemQueue = new ArrayList();

			_CBhash = new Hashtable();
		}

		//============================================================================
		// Dispose of this class
		//============================================================================
		public override void Dispose()
		{
			if(_bDisposed == false)
			{
				// Observers must be stopped before _WorkInfo is cleared, because CleanUpItem needs
				// SDKLabelModule to stop and detach label observations.
				StopObserver();

				if (_WorkInfo != null)
				{
					_WorkInfo = null;
				}      

				if (_ItemQueueMutex != null)
				{
					_ItemQueueMutex.Close();
					_ItemQueueMutex = null;
				}

				if (_ItemQueue != null)
				{
					// Items still waiting in the queue are disposed without being executed.
					foreach(object currentObj in _ItemQueue)
						{
							CPRQueueItem currentQueueItem = currentObj as CPRQueueItem;
							if(currentQueueItem != null)
							{
								currentQueueItem.Dispose();
							}
						}

					_ItemQueue.Clear();
					_ItemQueue = null;
				}

				base.Dispose();
			}
		}

		//============================================================================
		// Stop observation
		//============================================================================
		private void StopObserver()
		{
			if (_CBhash != null)
			{
				// Every tracked request is stopped at the SDK and then disposed. The table is then
				// set to null, so handle generation stops checking for collisions.
				foreach(DictionaryEntry de in _CBhash)
				{
					CPRQueueItem currentQueueItem = de.Value as CPRQueueItem;
					if(currentQueueItem != null)
					{
						CleanUpItem(currentQueueItem);
						currentQueueItem.Dispose();
					}
				}

				_CBhash.Clear();
				_CBhash = null;

			}
		}

		//============================================================================
		// Request a module handle
		//============================================================================
		public void ReqSDKModule(int iSDKHandle, IXPAsyncStatusCallback CBref, string sModuleId)
		{
			CheckDisposedStateThrowException();

			int iNewHandle = 0;
			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQSDKMODULE, iSDKHandle, CBref, sModuleId), ref iNewHandle);
		}

		//============================================================================
		// Request a label observer handle
		//============================================================================
		public void ReqLabelObserver(int iSDKHandle,
			ISDKLabelModuleCB CBref,
			string sModuleId,
			string sLabelRef,
			ref int iNewHandle)
		{
			CheckDisposedStateThrowException();

			// iNewHandle is filled in before the request runs, so the caller can match later
			// Update calls and pass the handle to ReleaseLabelObserver.
			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQLABELOBS, iSDKHandle, CBref, 
				sModuleId, sLabelRef),ref iNewHandle);
		}

		//============================================================================
		// Request an enum label observer handle
		//============================================================================

		public void ReqEnumLabelObserver (int iSDKHandle,
			ISDKLabelModuleCB CBref,
			string sModuleId,
			string sLabelRef, 
			int iEnumIdx, 
			ref int iNewHandle)
		{
			CheckDisposedStateThrowException();

			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQENUMLABELOBS, iSDKHandle, CBref, 
				sModuleId, sLabelRef, iEnumIdx),ref iNewHandle);
		}

		/// <summary>
		/// iSDKHandle must be the handle returned by ReqLabelObserver or ReqEnumLabelObserver,
		/// because it is looked up in the callback table.
		/// </summary>
		public void ReleaseLabelObserver(int iSDKHandle)
		{
			CheckDisposedStateThrowException();
			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_RELEASELABELOBS, iSDKHandle));
		}

		//============================================================================
		// Request an observer handle
		//============================================================================
		public void ReqObserver(int iSDKHandle,
			IXPObserverCallback CBref,
			string sItemId,
			enumSDKStdAttributeObserver enObserver,
			ref int iNewHandle)
		{
			CheckDisposedStateThrowException();

			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQOBSERVER, iSDKHandle, CBref, 
				sItemId, enObserver),ref iNewHandle);
		}

		/// <summary>
		/// Add observer attribute
		/// </summary>
		/// <param name="iSDKHandle"></param>
		/// <param name="enObserver"></param>
		public void AddObserverAttribute(int iSDKHandle, enumSDKStdAttributeObserver enObserver)
		{
			CheckDisposedStateThrowException();

			// iSDKHandle must be the handle returned by ReqObserver. If that observer is not
			// registered when the item runs, the item is ignored.
			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ADDOBSERVERATTRIBUTE, iSDKHandle, enObserver));
		}

		public void StartMenu(string sItemId)
		{
			CheckDisposedStateThrowException();

			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_STARTMENU, sItemId));
		}

		public void ExitMenu(string sItemId)
		{
			CheckDisposedStateThrowException();

			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_EXITMENU, sItemId));
		}

		/// <summary>
		/// iSDKHandle must be the handle returned by ReqObserver. An unknown handle is ignored.
		/// </summary>
		public void ReleaseObserver(int iSDKHandle)
		{
			CheckDisposedStateThrowException();

			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_RELEASEOBS, iSDKHandle));
		}

		//============================================================================
		// Release queue
		//============================================================================
		public void Release(int iSDKHandle, IXPAsyncStatusCallback CBref)
		{
			CheckDisposedStateThrowException();

			// After this call, every later request is dropped. Items already queued ahead of it
			// are skipped rather than executed, and only this release runs.
			Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_RELEASEQUEUE, iSDKHandle, CBref));
		}

		#region // item add

		private void Add(CPRQueueItem newQueueItem)
		{
			//don't add if we are releasing.  Note this is cleared when a new queue is created
			if (!_bReleaseActive)
			{
				// The flag is set before the item is enqueued, so any request arriving after this
				// point is rejected, even one from another thread.
				if(newQueueItem._enQueueItemType == (CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_RELEASEQUEUE))
				{
					_bReleaseActive = true;
				}

				//
				// Add request to queue
				//
				_ItemQueueMutex.WaitOne();
				// The queue only needs to be started when it was empty. If items are already
				// present, a RunQueue loop is active and will reach the new item.
				bool bFirstEntry = (_ItemQueue.Count == 0)?true:false;
				_ItemQueue.Add(newQueueItem);
				_ItemQueueMutex.ReleaseMutex();

				//
				// If it's the first one, start thread to process queue
				//
				if (bFirstEntry)
				{
					// Runs synchronously on the caller's thread. If the first request or callback
					// arrives on a given thread, that thread processes the whole backlog.
					RunQueue();
				}
			}
		}


		private void Add(CPRQueueItem newQueueItem, ref int iNewHandle)
		{
			// The handle is assigned before enqueueing, so the caller gets it back at once, even
			// though the SDK request runs later.
			newQueueItem._iInternalHandle = GetNextQueueItemHandle();

			iNewHandle = newQueueItem._iInternalHandle;

			Add(newQueueItem);
		}
		#endregion // item add

		/// <summary>
		/// Queue is processed from here
		/// </summary>
		private void RunQueue()
		{
			bool bMutexReleased = false;

			// If the mutex is already closed by Dispose, nothing is processed.
			if ((_ItemQueueMutex != null) && (_ItemQueueMutex.WaitOne()))
			{
				// mutex obtained

				bMutexReleased = true;

				// The item stays at index 0 until it has been processed. While it is there, Count
				// is above zero, so Adds made from inside a handler (for example SDK callbacks)
				// only append and never start a second, nested loop.
				while ((_ItemQueue != null) && (_ItemQueue.Count > 0))
				{
					// Always process the first item in the queue array

					CPRQueueItem PRQItem = _ItemQueue[0] as CPRQueueItem;

					// Force release here so processing complete in multiple threads
					if (bMutexReleased == true)
					{
						// The mutex is released before the item is processed, so handlers and
						// callbacks can call Add without waiting on this loop.
						_ItemQueueMutex.ReleaseMutex();
						bMutexReleased = false;
					}


					// A handler that throws drops its item like a processed one, so the loop goes on
					// and later Adds find the queue empty again.
					try
					{
						// During release, every item other than the release request is dequeued
						// without being executed.
						if (_bReleaseActive)
						{
							if(PRQItem._enQueueItemType == CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_RELEASEQUEUE)	
							{
								ExecuteRelease(PRQItem);
							}
						}
						else
						{
							switch(PRQItem._enQueueItemType)
							{
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ONASYNCRESULT:
									GotOnAsyncResult(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ONLABELRESULT:
									GotLabelResult(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ONOBSERVERRESULT:
									GotObserverResult(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQOBSERVER:
									ReqObs(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ADDOBSERVERATTRIBUTE:
									AddObsAttr(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_RELEASEOBS:
									RelObs(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQLABELOBS:
									ReqLabelObs(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQENUMLABELOBS:
									ReqEnumLabelObs(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_RELEASELABELOBS:
									ReleaseLabelObs(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_STARTMENU:
									StartMenu(PRQItem);
									break;
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_EXITMENU:
									ExitMenu(PRQItem);
									break;
								// this always has to be the last option....
								case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQSDKMODULE:
									ReqSDKModule(PRQItem);
									break;							
							}
						}
					}
					catch(Exception)
					{
					}
		

					//
					// Lock queue object and remove item and delete the item in queue
					//
					if ((_ItemQueueMutex != null) && (_ItemQueueMutex.WaitOne()))
					{
						bMutexReleased = true;
				
						// The check guards against the queue having been emptied by Dispose while
						// the item was being processed.
						if (_ItemQueue.Count > 0)
						{
							_ItemQueue.RemoveAt(0);
						}
					}
				}
				// The mutex is still held from the final WaitOne in the loop and must be released
				// before returning.
				if(_ItemQueueMutex != null)
				{
					if (bMutexReleased == true)
					{
						_ItemQueueMutex.ReleaseMutex();
						bMutexReleased = false;
					}
				}
			}
		}

		#region // processing

		/// <summary>
		/// Stores the item under its internal handle before the module is requested, so that the
		/// asynchronous result, which carries that handle as AsyncObjectID, can find the item.
		/// </summary>
		private void ReqSDKModule(CPRQueueItem PRQItem)
		{	
			//Perform SDK Module Request
			PRQItem._CSDKModule = new CStructureModule(this, PRQItem._iInternalHandle);
			_CBhash.Add(PRQItem._iInternalHandle, PRQItem);
			_WorkInfo.SDKManager.RequestModule (PRQItem._sModuleIdText,PRQItem._CSDKModule);
		}

		private void ReqObs(CPRQueueItem PRQItem)
		{
			PRQItem._Observer = new CWSingleObserver(_WorkInfo.SKDAccessType, PRQItem._sRequestIdText, this, 
				PRQItem._iInternalHandle, new enumSDKStdAttributeObserver[]{PRQItem._enObserver});

			_CBhash.Add(PRQItem._iInternalHandle, PRQItem);
			PRQItem._Observer.Initialize(_WorkInfo.ComponentManager, _WorkInfo.SDKManager, _WorkInfo.SDKLabelModule, _WorkInfo.LanguageID);
		}

		private void StartMenu(CPRQueueItem PRQItem)
		{
			ISDKDDObjectID id = null;

			// A null or empty id means no object lookup and no menu action.
			if(PRQItem._sRequestIdText != null && PRQItem._sRequestIdText != String.Empty)
			{
				id = _WorkInfo.SDKManager.GetObjectID(_WorkInfo.SKDAccessType,PRQItem._sRequestIdText);
			}

			if(id != null)
			{
				//this will cause the menu to pop udp
				_WorkInfo.SDKManager.DDProcessing.StartMenu(id,null);
			}
		}

		private void ExitMenu(CPRQueueItem PRQItem)
		{
			ISDKDDObjectID id = null;

			if(PRQItem._sRequestIdText != null && PRQItem._sRequestIdText != String.Empty)
			{
				id = _WorkInfo.SDKManager.GetObjectID(_WorkInfo.SKDAccessType,PRQItem._sRequestIdText);
			}

			if(id != null)
			{
				//this will close any and all menus by way of this window
				_WorkInfo.SDKManager.DDProcessing.ExitMenu(id,null);
			}
		}

		/// <summary>
		/// Add
		/// </summary>
		/// <param name="PRQItem"></param>
		private void AddObsAttr(CPRQueueItem PRQItem)
		{
			// _iExternalHandle in an attribute item holds the internal handle that ReqObserver
			// returned.
			CPRQueueItem currentQueueItem = _CBhash[PRQItem._iExternalHandle] as CPRQueueItem;

			if (currentQueueItem != null)
			{
				//add new attribute
				currentQueueItem._Observer.AddAttribute(PRQItem._enObserver);
			}

		}

		/// <summary>
		/// Shared by observer and label-observer release. The item's external-handle field carries
		/// the internal handle of the original request.
		/// </summary>
		private void RelObs(CPRQueueItem PRQItem)
		{
			//This contains an external handle to the original request queue item
			CPRQueueItem currentQueueItem = _CBhash[PRQItem._iExternalHandle] as CPRQueueItem;
			if(currentQueueItem != null)
			{
				CleanUpItem(currentQueueItem);
				currentQueueItem.Dispose();
				currentQueueItem = null;
				// The entry is removed by handle after disposal, so later results for this handle
				// find nothing and are dropped.
				_CBhash.Remove(PRQItem._iExternalHandle);
			}
		}

		private void ReqLabelObs(CPRQueueItem PRQItem)
		{
			// Starts as non-zero, so a missing working info or label module is reported to the
			// caller as a failed label.
			int iRetVal = 1;

			if (_WorkInfo!=null && _WorkInfo.SDKLabelModule !=null)
			{
				PRQItem._iHdlLabelAttach = -1;
				PRQItem._iHdlLabelText = -1;
				// Registered before Attach, so the handles tracked here can be stopped or detached
				// by CleanUpItem even when a later step fails. The table key is unique because
				// GetNextQueueItemHandle skips keys already in use.
				_CBhash.Add(PRQItem._iInternalHandle, PRQItem);
				PRQItem._iHdlLabelAttach = _WorkInfo.SDKLabelModule.Attach(this, PRQItem._sModuleIdText);

				if (PRQItem._iHdlLabelAttach != -1)
				{

					iRetVal = _WorkInfo.SDKLabelModule.StartLabelObservation
						(PRQItem._iHdlLabelAttach,
						_WorkInfo.SKDAccessType, 
						PRQItem._sRequestIdText,
						_WorkInfo.LanguageID,
						"",
						PRQItem._iInternalHandle,
						out PRQItem._iHdlLabelText);
				}
			}			
	
			// An Attach result of -1 leaves the text handle at -1, so this branch also covers a
			// failed attach. The error text is delivered through the normal Update callback, using
			// the caller's handle.
			if ((iRetVal != 0) || PRQItem._iHdlLabelText == -1)
			{

				ISDKLabelModuleCB CB = PRQItem._CBclass as ISDKLabelModuleCB;
				if (CB != null)
				{
					CB.Update(PRQItem._iExternalHandle,
						LocHelper.GetString("Error.PR.LabelPre") + PRQItem._sRequestIdText + LocHelper.GetString("Error.PR.LabelPost"));
				}
			}
		}



		private void ReqEnumLabelObs(CPRQueueItem PRQItem)
		{
			int iRetVal = 1;

			if (_WorkInfo!=null && _WorkInfo.SDKLabelModule !=null)
			{
				PRQItem._iHdlLabelAttach =-1;
				PRQItem._iHdlLabelText = -1;
				// Registered before Attach for the same reason as in ReqLabelObs: cleanup must be
				// able to reach these handles even when a later step fails.
				_CBhash.Add(PRQItem._iInternalHandle, PRQItem);
				PRQItem._iHdlLabelAttach = _WorkInfo.SDKLabelModule.Attach
					(this, 
					PRQItem._sModuleIdText);
				if (PRQItem._iHdlLabelAttach != -1)
				{
					iRetVal = _WorkInfo.SDKLabelModule.StartEnumListObservation(PRQItem._iHdlLabelAttach,
						_WorkInfo.SKDAccessType, 
						PRQItem._sRequestIdText,
						_WorkInfo.LanguageID,
						"", 
						PRQItem._iInternalHandle,
						out PRQItem._iHdlLabelText);
				}
			}
			
			// The error text here uses the enum index instead of the label reference.
			if ((iRetVal != 0) || (PRQItem._iHdlLabelText == -1))
			{
				ISDKLabelModuleCB CB = PRQItem._CBclass as ISDKLabelModuleCB;
				if (CB != null)
				{
					CB.Update(PRQItem._iExternalHandle,
						LocHelper.GetString("Error.PR.LabelPre") + PRQItem._iEnumIdx.ToString() + LocHelper.GetString("Error.PR.LabelPost"));
				}
			}
		}

		private void ReleaseLabelObs(CPRQueueItem PRQItem)
		{
			RelObs(PRQItem);
		}

		private void ExecuteRelease(CPRQueueItem PRQItem)
		{

			// Stops every outstanding request before the caller is told the release has completed.
			StopObserver();

			//Release Distributor
			IXPAsyncStatusCallback CB = PRQItem._CBclass as IXPAsyncStatusCallback;
			if (CB != null)
			{
				// Completion is reported with a null value and a success flag of true, using the
				// release caller's handle.
				CB.OnAsyncResult(PRQItem._iExternalHandle, null,true); 
			}
		}
		#endregion // processing


		#region // result

		/// <summary>
		/// Result from request for component
		/// This is our second step in the async process
		/// we did a request module, now we have the component.
		/// ObservableLabel is the first property to observe
		/// </summary>
		/// <param name="PRQItem"></param>
		private void GotOnAsyncResult(CPRQueueItem PRQItem)
		{
			// A module request gets only one result. The item is removed after delivery, so any
			// later result for the same handle is ignored.
			CPRQueueItem currentQueueItem = _CBhash[PRQItem._iInternalHandle] as CPRQueueItem;

			if (currentQueueItem != null) //shouldn't be null
			{
				IXPAsyncStatusCallback CB = currentQueueItem._CBclass as IXPAsyncStatusCallback;
				if (CB != null)
				{
					CB.OnAsyncResult(currentQueueItem._iExternalHandle, PRQItem._ObjSDKValue, PRQItem._bSDKSuccess);	
				}

				//clean out CSDKmodule
				if (currentQueueItem._CSDKModule != null)
				{
					// The module object is released after the caller has been notified, so the
					// value is delivered before the module goes away.
					currentQueueItem._CSDKModule.Release();
					currentQueueItem._CSDKModule = null;
				}

				_CBhash.Remove(PRQItem._iInternalHandle);
			}
		}

		private void GotLabelResult(CPRQueueItem PRQItem)
		{
			// Label results stay registered, so repeated updates keep arriving until the
			// observation is released.
			CPRQueueItem currentQueueItem = _CBhash[PRQItem._iInternalHandle] as CPRQueueItem;

			if(currentQueueItem != null)
			{
				ISDKLabelModuleCB CB = currentQueueItem._CBclass as ISDKLabelModuleCB;
				if (CB != null)
				{
					CB.Update(currentQueueItem._iExternalHandle, PRQItem._ObjSDKValue as string);
				}
			}
		}

		private void GotObserverResult(CPRQueueItem PRQItem)
		{
			CPRQueueItem currentQueueItem = _CBhash[PRQItem._iInternalHandle] as CPRQueueItem;
			if(currentQueueItem != null)
			{
				IXPObserverCallback CB = currentQueueItem._CBclass as IXPObserverCallback;
				if (CB != null)
				{
					CB.OnUpdate(currentQueueItem._iExternalHandle, PRQItem._enObserver, PRQItem._ObjSDKValue);
				}
			}
		}

		#endregion // result

		private int GetNextQueueItemHandle()
		{
			bool bUnique = false;
			int i =0;

			// The loop is bounded so that a table holding every candidate handle cannot loop
			// forever. In that case the last value tried is returned even though it is not unique.
			while(!bUnique && ((i+=1)!=int.MaxValue))
			{
				// Arithmetic here is unchecked, so incrementing past int.MaxValue wraps to a
				// negative value, which is reset to 1. For example, 2147483647 becomes 1 rather
				// than -2147483648. Handles are therefore always 1 or greater.
				_iQueueItemLastHandle ++;
				if (_iQueueItemLastHandle<0)
					_iQueueItemLastHandle	= 1;
				bUnique = ((_CBhash==null) || (_CBhash[_iQueueItemLastHandle]==null));
			}
			return _iQueueItemLastHandle;
		}

		private void CleanUpItem(CPRQueueItem item)
		{

			//Perform module item cleanup here as well
			switch (item._enQueueItemType)
			{
				case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQOBSERVER:
					if (item._Observer != null)
					{
						item._Observer.Release();
						item._Observer = null;
					}
					break;

				case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQLABELOBS:
				case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQENUMLABELOBS:
					// Observation is stopped before the detach, reversing the order in which
					// ReqLabelObs set them up. A value of -1 means that step never succeeded.
					if (item._iHdlLabelText != -1)
					{
						if (_WorkInfo != null && _WorkInfo.SDKLabelModule != null)
						{
							//StopObservation
							_WorkInfo.SDKLabelModule.StopObservation(item._iHdlLabelText);
						}
						item._iHdlLabelText = -1;
					}

					if (item._iHdlLabelAttach != -1)
					{
						if (_WorkInfo != null && _WorkInfo.SDKLabelModule != null)
						{
							// Detach
							_WorkInfo.SDKLabelModule.Detach(item._iHdlLabelAttach);
						}
						item._iHdlLabelAttach = -1;
					}
					break;

				case CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_REQSDKMODULE:
					if (item._CSDKModule != null)
					{
						item._CSDKModule.Release();
						item._CSDKModule = null;
					}
					break;
			}

		}
		#region // SDK Callback Interfaces

		/// <summary>
		/// OnAsyncResult
		/// </summary>
		/// <param name="AsyncObjectID"></param>
		/// <param name="Value"></param>
		/// <param name="bSuccess"></param>

		public void OnAsyncResult(int AsyncObjectID, object Value, bool bSuccess)
		{
			// While a release is pending, results are dropped silently rather than throwing or
			// being queued.
			if (!_bReleaseActive)
			{
				// Results arriving after Dispose throw, unless a release was already active.
				CheckDisposedStateThrowException();

				// add request to queue
				Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ONASYNCRESULT,AsyncObjectID,Value,bSuccess));
			}
		}

		/// <summary>
		/// ReleaseLabelModule
		/// </summary>
		public void ReleaseLabelModule()
		{
			//provide observer stop
			StopObserver();
			_CBhash = new Hashtable();

			if(_WorkInfo != null && _WorkInfo.SDKLabelModule != null)
			{
				// Observers are stopped before the label module is dropped, because stopping them
				// needs that module.
				_WorkInfo.NullLabelModule();
			}
		}

		/// <summary>
		/// Update
		/// </summary>
		/// <param name="hHandle"></param>
		/// <param name="bstrCurrentLabel"></param>
		public void Update(int hHandle, string bstrCurrentLabel)
		{
			// Like OnAsyncResult, updates are ignored while a release is pending. Otherwise they
			// are queued and handled in order with the requests.
			if (!_bReleaseActive)
			{
				CheckDisposedStateThrowException();
				Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ONLABELRESULT, hHandle,bstrCurrentLabel));
			}
		}


		/// <summary>
		/// On update
		/// </summary>
		/// <param name="iVariable"></param>
		/// <param name="enObserver"></param>
		/// <param name="newValue"></param>
		public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver,object newValue )
		{
			if (!_bReleaseActive)
			{
				CheckDisposedStateThrowException();
				Add(new CPRQueueItem(CPRQueueItem.QUEUEITEMTYPE.QUEUEITEMTYPE_ONOBSERVERRESULT, iVariable,enObserver,newValue));
			}
		}

		#endregion SDK Callback Interfaces

	}
}
