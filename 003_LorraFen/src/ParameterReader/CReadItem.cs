using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace LorraFen.ParameterReader
{
	/// <summary>
	/// Summary description for CReadItem.	
	/// </summary>
	[ComVisible(false)] 
	public class CReadItem : CBaseDisposable, CWGenericSDKModule.IXPObserverCallback, SDKTYPELIBLib.ISDKLabelModuleCB
	{		
		#region variables
		const int _ciLABEL_OBSERVER_HANDLE_UNUSED		= -1;
		const int _ciHdlLabelText	= 1;
		const int _ciHdlEnumText	= 2;
		protected string _sItemId		= null;
		private string _sLabelRef		= null;
		protected string _sLabelText	= null;
		private bool _bActive			= false;
		private bool _bIsDone			= false; 
		private bool _bValidity			= false;
		private bool _bHidden			= false;
		private bool _bGotValidityUpdate = false;  
		private bool _bMenuValidity		= false;
		private bool _bGotMenuValidityUpdate	= false;
		private bool _bWorkingItem		= false;
		private CWorkingInfo _WorkInfo	= null;
		private CPRQueue _CPRQueue		= null;
		private string _sModuleId		= null;
		private int _iObserverHandle	= _ciLABEL_OBSERVER_HANDLE_UNUSED;
		private bool _bGotLabelUpdate	= false;
		private bool _bGotEnumLabelUpdate	= false;
		private int _iHdlLabelText		= _ciLABEL_OBSERVER_HANDLE_UNUSED;
		private int _iHdlEnumText		= _ciLABEL_OBSERVER_HANDLE_UNUSED;

		#region used for progress bar
		protected int _iNumberOfItems			= 0;
		private int _iNbrProcessed				= 0;
		protected bool _bAborted				= false;
		private int _iNbrReported				= 0;
		protected object _oLockDataDone			= new object();
		#endregion used for progress bar

		public delegate void DelOnDone();
		public delegate void DelOnProgress(int iNbrProcessed);

		#region events
		public event DelOnDone OnDone;
		public event DelOnProgress OnProgress;	
		#endregion events
	
		#region parent
		private CReadItem _uParent		= null;
		#endregion parent
		#endregion variables

		#region constructor/destructor
		protected CReadItem()
		{
		}

		public override void Dispose()
		{
			if(!_bDisposed) 
			{
				StopObserver();		
				_CPRQueue		= null; //needed
				_WorkInfo		= null;
				base.Dispose();
			}
		}

		public void SetRootMenuItem()
		{
			_bMenuValidity	= true;
			_bGotMenuValidityUpdate		= true;
		}
		#endregion constructor/destructor

		#region label observer
		public void StartLabelObserver()
		{
			CheckDisposedStateThrowException();
			if(_iHdlLabelText == _ciLABEL_OBSERVER_HANDLE_UNUSED)
			{
                // The handle is passed by ref and filled in by the queue; while it holds -1 no
                // label observer is registered for this item.
                _CPRQueue.ReqLabelObserver(_ciHdlLabelText, this as CReadItem, _sModuleId, _sLabelRef, ref _iHdlLabelText);
			}
		}

		public void StopLabelObserver()
		{
			CheckDisposedStateThrowException();
			if(_iHdlLabelText != _ciLABEL_OBSERVER_HANDLE_UNUSED)
			{
				_CPRQueue.ReleaseLabelObserver(_iHdlLabelText);
				_iHdlLabelText = _ciLABEL_OBSERVER_HANDLE_UNUSED;
			}
			if(_iHdlEnumText != _ciLABEL_OBSERVER_HANDLE_UNUSED)
			{
				_CPRQueue.ReleaseLabelObserver(_iHdlEnumText);
				_iHdlEnumText = _ciLABEL_OBSERVER_HANDLE_UNUSED;
			}
		}
		#endregion label observer

		#region read
		/// <summary>
		/// start observers to retrieve property information.
		/// menu observer and parameter observer deviate from this
		/// </summary>
		public virtual void StartObserver()
		{
		}

		public void StopObserver()
		{
			CheckDisposedStateThrowException();
			if(_iObserverHandle != _ciLABEL_OBSERVER_HANDLE_UNUSED)
			{
				_CPRQueue.ReleaseObserver(_iObserverHandle);
				_iObserverHandle	= _ciLABEL_OBSERVER_HANDLE_UNUSED;
			}
			StopLabelObserver();
		}

        public void StartObserverBase()
        {
            CheckDisposedStateThrowException();
            if (_iObserverHandle == _ciLABEL_OBSERVER_HANDLE_UNUSED)
            {
                StartLabelObserver();
                // The label observer is requested before the validity observer, so label text can
                // arrive before or alongside the first validity update.
                _CPRQueue.ReqObserver(0, this as CReadItem, _sItemId, SDKTYPELIBLib.enumSDKStdAttributeObserver.SDK_std_attrobs_validity, ref _iObserverHandle);
            }
        }
        public void AddAttributeObserver(SDKTYPELIBLib.enumSDKStdAttributeObserver attribute)
        {
            CheckDisposedStateThrowException();
            _CPRQueue.AddObserverAttribute(_iObserverHandle, attribute);
        }
        /// <summary>
        /// Moves the device's menu context to this menu: exits every entered menu that is not an
        /// ancestor of this one, then enters the path from the root down.
        /// </summary>
        public void StartMenu()
        {
            CheckDisposedStateThrowException();
            if (WorkInfo.ExecuteMenuContext && this is CReadMenu)
            {
                // Locks on the type because CurrentMenuEntered is shared by all items; two menus
                // switching context at the same time would otherwise interleave exit and enter
                // calls.
                lock (typeof(CReadItem))
                {
                    // allParents runs from this menu up to the root, so index 0 is this menu and
                    // the last index is the root.
                    ArrayList allParents = new ArrayList();
                    ArrayList exitMenuList = new ArrayList();
                    allParents.Add(ItemId);

                    CReadItem item = this;
                    while (item.Parent != null)
                    {
                        item = item.Parent;
                        allParents.Add(item.ItemId);
                    }

                    // i counts how many entries of allParents still have to be entered; with
                    // nothing entered yet every level from the root down is started.
                    int i = allParents.Count;

                    if (WorkInfo.CurrentMenuEntered != null)
                    {
                        // If the current menu is this menu or one of its ancestors, only the
                        // levels below that position are entered, since i entries (indices 0..i-1)
                        // remain.
                        i = StringListPos(allParents, WorkInfo.CurrentMenuEntered.ItemId);
                        if (i < 0)
                        {
                            exitMenuList.Add(WorkInfo.CurrentMenuEntered.ItemId);
                            item = WorkInfo.CurrentMenuEntered;
                            // Climb from the current menu until a common ancestor is found,
                            // collecting each menu to exit on the way, innermost first.
                            while (item.Parent != null)
                            {
                                item = item.Parent;
                                i = StringListPos(allParents, item.ItemId);
                                if (i >= 0)
                                {
                                    break;
                                }
                                else
                                {
                                    exitMenuList.Add(item.ItemId);                            
                                }
                            }
                            // No common ancestor was found, so the whole path to this menu must be
                            // entered again.
                            if (i < 0)
                            {
                                i = allParents.Count;
                            }
                        }
                    }

                    // Exits run innermost first, before any entry, so the device leaves the old
                    // branch before the new one is opened.
                    for (int j = 0; j < exitMenuList.Count; j++)
                    {
                        _CPRQueue.ExitMenu(exitMenuList[j] as string);
                    }

                    // Enters from the outermost missing level down to this menu; for example with
                    // a path of 3 levels and the root already entered (i = 2), indices 1 and 0 are
                    // started.
                    while (i-- > 0)
                    {
                        _CPRQueue.StartMenu(allParents[i] as string);
                    }
                    WorkInfo.CurrentMenuEntered = this;
                }
            }
        }
        #endregion read

		#region internal
		/// <summary>
		/// Clears all received state so the item can be read again after a restart; Done goes
		/// through the property so it is set under the lock.
		/// </summary>
		protected virtual void ResetUpdateMembers()
		{
			_sLabelText					= null;
			_bActive					= false;
			_bValidity					= false;
			_bGotValidityUpdate			= false;
			_bMenuValidity				= false;
			_bGotMenuValidityUpdate		= false;
			_bGotLabelUpdate			= false;
			_bGotEnumLabelUpdate		= false;
			Done						= false;
		}

		/// <summary>
		/// Marks the item as fully read with a fixed label, so no observer update is needed for it
		/// to count as done.
		/// </summary>
		public void SetConstantItem(string sLabelText)
		{
			_sLabelText					= sLabelText;
			_bActive					= true;
			_bValidity					= true;
			_bGotValidityUpdate			= true;
			_bGotLabelUpdate			= true;
			_bGotEnumLabelUpdate		= true;
			_bIsDone					= true;		
		}

		/// <summary>
		/// receive label and update UI. to be overloaded
		/// </summary>
		public virtual void Update(SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
		}

		protected virtual void GotLabelText()
		{
		}

		protected virtual void GotEnumText(string sEnumText)
		{
		}
		/// <summary>
		/// Returns the index of the first entry whose string form equals find, or -1 if none match
		/// or the list is null.
		/// </summary>
		int StringListPos(ArrayList toSearch, string find)
		{
			int i = -1;
			if(toSearch != null)
			{
				while(++i < toSearch.Count)
				{
					if(Convert.ToString(toSearch[i]) == find)
					{
						break;
					}
				}
				if(i >= toSearch.Count)
				{
					i = -1;
				}
			}
            return i;
        }

		protected void StartEnumLabelObserver(int enumValue)
		{
			// The enum label observer starts only once, only for an item with an id, and not when
			// the access type is -1.
			if(_iHdlEnumText == _ciLABEL_OBSERVER_HANDLE_UNUSED && _sItemId != null && (int)WorkInfo.SKDAccessType != -1)
			{
                _CPRQueue.ReqEnumLabelObserver(_ciHdlEnumText, this as CReadItem, _sModuleId, _sItemId, enumValue, ref _iHdlEnumText);
			}
		}

		private void DoValidityUpdate(object newValue)
		{
			CheckDisposedStateThrowException();
			// A value that cannot be converted to an integer is treated as 0, that is invalid.
			int iValidity = 0;
			try
			{
				iValidity = Convert.ToInt32(newValue);
			}
			catch(Exception)
			{
			}

			bool bTmpValid	= _bValidity;
			_bValidity		= (iValidity != 0);

			// Acts on a change or on the first update, so the first report always reaches
			// UpdateActive even when it matches the default false.
			if(bTmpValid != _bValidity || !_bGotValidityUpdate)
			{
				// A change of validity after the item was finished reopens it, so completion is
				// checked again.
				if(bTmpValid != _bValidity && Done)
				{
					Done						= false;
				}
				_bGotValidityUpdate				= true;
				UpdateActive();
			}
		}

		public void GotMenuValidityUpdate(bool bMenuValidity)
		{
			CheckDisposedStateThrowException();
			// Shares the lock with observer callbacks so menu validity and done state change
			// together.
			lock(_oLockDataDone)
			{
				if(!_bAborted)
				{
					if(_bMenuValidity != bMenuValidity || !_bGotMenuValidityUpdate)
					{
						_bMenuValidity	= bMenuValidity;
						// An item is hidden exactly when its parent menu reports it as not valid.
						_bHidden		= !bMenuValidity;
						_bGotMenuValidityUpdate = true;
						UpdateActive();
					}
				}
			}
		}

		protected virtual void UpdateActive()
		{
		}
		#endregion internal

		#region properties
		public string LabelText
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _sLabelText;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_sLabelText = value;
			}
		}

		public string ItemId
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _sItemId;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_sItemId = value;
			}
		}

		protected string LabelRef
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _sLabelRef;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_sLabelRef	= value;
				// A null label reference falls back to the item id, so ItemId has to be set before
				// LabelRef.
				if(_sLabelRef == null)
				{
					_sLabelRef = _sItemId;	
				}
			}
		}

		public bool Active
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _bActive;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_bActive = value;
			}
		}

		public bool Done
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _bIsDone;
			}
			set 
			{
				CheckDisposedStateThrowException();
				lock(_oLockDataDone)
				{
					_bIsDone = value;
				}
			}
		}

		public bool WorkingItem
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _bWorkingItem;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_bWorkingItem = value;
			}
		}

		protected CWorkingInfo WorkInfo
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _WorkInfo;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_WorkInfo = value;
			}
		}

		protected CPRQueue Queue
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _CPRQueue;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_CPRQueue = value;
			}
		}

		protected string ModuleId
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _sModuleId;
			}
			set 
			{
				CheckDisposedStateThrowException();
				_sModuleId = value;
			}
		}

		protected bool ReadOnline 
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _WorkInfo.ReadOnline;
			}
		}

		public bool ShowInvalidParameters 
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _WorkInfo.ShowInvalidParameters;
			}
		}

		public bool TraverseInvalidMenus 
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _WorkInfo.TraverseInvalidMenus;
			}
		}

		protected bool GotLabelUpdate 
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _bGotLabelUpdate;
			}
		}

		protected bool GotEnumLabelUpdate 
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _bGotEnumLabelUpdate;
			}
		}

		public bool Hidden 
		{
			get 
			{
				CheckDisposedStateThrowException();
				return _bHidden;
			}
		}

		protected bool Validity 
		{
			get
			{
				CheckDisposedStateThrowException();
				// An item counts as valid only when both its own validity and its menu validity
				// are true.
				return (_bValidity && _bMenuValidity);
			}
		}

		protected bool GotValidityUpdate
		{
			get
			{
				CheckDisposedStateThrowException();
				// Validity is known when both updates arrived, or as soon as either one reports
				// invalid, because then the result is false whatever the other says.
				return _bGotValidityUpdate && _bGotMenuValidityUpdate || 
					(_bGotValidityUpdate && !_bValidity) || 
					(_bGotMenuValidityUpdate && !_bMenuValidity);
			}
		}

		public bool MenuValidity
		{
			get
			{
				return _bMenuValidity;
			}
		}
		protected bool ObserverRunning 
		{
			get 
			{
				return _iObserverHandle != -1;
			}
		}

		public CReadItem Parent
		{
			get
			{       
				return _uParent;
			}
			set
			{       
				// Only a menu records a parent, and only when that parent is a working menu;
				// otherwise the set is ignored and Parent stays as it was.
				if(this is CReadMenu)
				{
					CReadMenu menu = value as CReadMenu;
					if(menu != null && menu.WorkingItem)
					{
						_uParent = value;
					}
				}
			}
		}
		#endregion properties

		#region used for progress bar
		/// <summary>
		/// virtual to be overloaded only for menue 
		/// </summary>
		/// <returns></returns>
		public virtual int NumberOfItems()
		{
			// A plain item counts as one unit of progress.
			_iNumberOfItems = 1;
			return _iNumberOfItems;
		}

		/// <summary>
		/// Finishes the item as invalid, reporting its full progress and completion to the parent.
		/// </summary>
		public void SetItemInvalid()
		{
			Done	= true;
			_bValidity = false;
			RaiseOnProgress();
			RaiseOnDone();
		}

		public virtual void Abort()
		{
			// Set before stopping the observers so that callbacks arriving meanwhile are ignored.
			_bAborted = true;
			StopObserver();
		}

		protected void RaiseOnDone()
		{
			CheckDisposedStateThrowException();
			if(OnDone != null)
			{
				OnDone();
			}
		}

		/// <summary>
		/// Adds to the count before reporting so the parent passes on only the growth since its
		/// last report.
		/// </summary>
		protected void RaiseOnProgress(int iNbrProcessed)
		{
			CheckDisposedStateThrowException();
			_iNbrProcessed += iNbrProcessed;
			RaiseOnProgress();
		}

		protected void RaiseOnProgress()
		{
			CheckDisposedStateThrowException();
			if(OnProgress != null)
			{
				// A finished item reports its full count, so any progress that was never reported
				// is added now.
				if(Done)
				{
					_iNbrProcessed = _iNumberOfItems;
				}

				// Only the difference to the last report is sent; for example with 7 processed and
				// 4 already reported, 3 is sent.
				int iNewNbr	= _iNbrProcessed - _iNbrReported;
				_iNbrReported	= _iNbrProcessed;

				// A negative difference is never sent to the parent.
				if(iNewNbr < 0)
				{
					iNewNbr = 0;
				}
				OnProgress(iNewNbr);
			}
		}
		#endregion used for progress bar

		#region interface IXPLabelObserver
        #region IXPObserverCallback
        public virtual void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {   
            CheckDisposedStateThrowException();
            lock (_oLockDataDone)
            {
                if (!_bAborted)
                {
                    // Validity updates are handled here; every other attribute goes to the
                    // subclass through Update.
                    if (enObserver == SDKTYPELIBLib.enumSDKStdAttributeObserver.SDK_std_attrobs_validity)
                    {
                        DoValidityUpdate(newValue); 
                    }
                    else
                    {
                        Update(enObserver, newValue);
                    }
                }
            }
        }
        #endregion IXPObserverCallback

        #region ISDKLabelModuleCB
        public void ReleaseLabelModule()
		{
			CheckDisposedStateThrowException();
		}

		public void Update(int hHandle, string bstrCurrentLabel)
		{
			CheckDisposedStateThrowException();
			lock(_oLockDataDone)
			{
				if(!_bAborted)
				{
					// The handle tells which observer the text belongs to: the constant 1 for the
					// item label, 2 for the enum text.
					switch(hHandle)
					{
						case _ciHdlLabelText:
							_sLabelText			= bstrCurrentLabel;
							_bGotLabelUpdate	= true;
							GotLabelText();
							break;
						case _ciHdlEnumText:
							_bGotEnumLabelUpdate= true;
							GotEnumText(bstrCurrentLabel);
							break;
						default:
							break;
					}				
				}
			}
		}
		#endregion ISDKLabelModuleCB
		#endregion interface IXPLabelObserver

	}
}
