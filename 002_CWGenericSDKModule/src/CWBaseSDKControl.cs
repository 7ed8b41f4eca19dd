#region using
using System;
using System.Collections;
using System.Collections.Generic;
using SDKTYPELIBLib;
#endregion

namespace CWGenericSDKModule
{
	/// <summary>
	/// Description for CWBaseSDKControl.
	/// </summary>
	public class CWBaseSDKControl: ISDKModule
	{
		// SDKTYPELIBLib.ISDKModule is a standard SDK interface which has to be implemented by all CSDKs.
		// Some of its functions are implemented NULL here.

		#region GlobalConstantsAndEnums

		/// <summary>
		/// this enum just indicates the different module states.
		/// </summary>
		public enum MODULE_STATE {START, WAIT_FOR_LABELMODULE, READY, STOPPED};

		/// <summary>
		/// this enum just identifies access rights.
		/// </summary>
		public enum enUserLevel {OBSERVER = 0, OPERATOR = 1, MAINTENENCE = 2, PLANNING_ENGINEER = 3, ADMINISTRATOR = 4};
		#endregion

		#region Membervariables
		private SDKTYPELIBLib.ISDKManager		_SDKManager;
		private SDKTYPELIBLib.ISDKLabelModule	_SDKLabelModule;
		private SDKTYPELIBLib.ISDKDDProcessing	_SDKProcessing;
		private SDKTYPELIBLib.ISDKDDInformation	_SDKDDInformation;
		private IXPComponentManager				_ComponentManager;
		private string							_InitString;
		private string							_ModuleID;
		private	int								_FunctionID;
		private MODULE_STATE					_CurrentState;
		private enumSDKConnectionState			_CurrentConnectionState = enumSDKConnectionState.SDK_BUSSTATE_DISCONNECTED;
		private string							_CurrentLanguageID = "en";
		private CWXPObserverCallback			_SingleObserverCB;
		private bool							_bConnectToLabelModule=false;

		private System.Collections.Hashtable	_InitStringItems = null;
		private	bool							_bInitStringParsed = false;
		private CWAsyncConnectLabelModule		_AsyncConnectLabelModule = null;

		// just defining whether Initialized has been called by framework
		private bool							_bOnInitializedCalled = false;
		private enUserLevel						_UserLevel = enUserLevel.OBSERVER;
		private int								_iDataSetLock = 0;   
		private bool							_bLockGUI = false;

		#endregion

		#region Useraccessible Membervariables
		// The following variables should be accessible from outer
		/// <summary>
		/// the current connection status value.
		/// </summary>
		protected enumSDKConnectionState		CurrentConnectionState { get { return _CurrentConnectionState; } }

		/// <summary>
		/// the current set language.
		/// </summary>
		protected string						CurrentLanguageID { get { return _CurrentLanguageID; } }

		/// <summary>
		/// the globally available SDKManager object.
		/// </summary>
		protected SDKTYPELIBLib.ISDKManager		SDKManager { get { return _SDKManager; } }

		/// <summary>
		/// the globally available LabelModule object.
		/// </summary>
		protected SDKTYPELIBLib.ISDKLabelModule	SDKLabelModule { get { return _SDKLabelModule; } }

		/// <summary>
		/// the globally available DDProcessing object.
		/// </summary>
		protected SDKTYPELIBLib.ISDKDDProcessing SDKProcessing { get { return _SDKProcessing; } }

		/// <summary>
		/// the globally available DDInformation object.
		/// </summary>
		protected SDKTYPELIBLib.ISDKDDInformation SDKDDInformation { get { return _SDKDDInformation; } }

		/// <summary>
		/// True if the Labelobserver is required.
		/// </summary>
		protected bool ConnectToLabelObserver { get{ return _bConnectToLabelModule;}}

		public IXPComponentManager ComponentManager {get { return _ComponentManager; }}

		public string	InitString { get { return _InitString; }
			set { _InitString = value; } }
		public string	ModuleID { get { return _ModuleID; } }
		public int	FunctionID { get { return _FunctionID; } }
		public MODULE_STATE	CurrentState	{ get { return _CurrentState; } }

		private void SetState (MODULE_STATE nextState)
		{
			_CurrentState = nextState;
			switch (_CurrentState) 
			{
				case MODULE_STATE.READY:
					if (_ComponentManager != null)
					{
						_ComponentManager.Initialize(_SDKManager, _SDKLabelModule, _CurrentLanguageID);
						_bOnInitializedCalled = true;
						OnInitialized();
						_SingleObserverCB = new CWXPObserverCallback(this);

						_ComponentManager.AddComponent("__DDC__DATASETLOCKSTATE",
							new CWSingleObserver (enumSDKAccessType.SDK_ACCESS_LOCAL, "__DDC__DATASETLOCKSTATE", _SingleObserverCB, 
							(int) CWXPObserverCallback.enHandles.DATA_SET_LOCK, enumSDKStdAttributeObserver.SDK_ON_STD_ATTRIBUTE_VALUE_CHANGE));

						// register observer for core functionality
						_ComponentManager.AddComponent("__DDC__FDTUserLevel",
							new CWSingleObserver (enumSDKAccessType.SDK_ACCESS_LOCAL, "__DDC__FDTUserLevel", _SingleObserverCB, 
							(int) CWXPObserverCallback.enHandles.USER_LEVEL, enumSDKStdAttributeObserver.SDK_ON_STD_ATTRIBUTE_VALUE_CHANGE));
					}
					break;
			}
		}
		
		private void OnLabelModuleConnected(Object Value, bool bSuccess)
		{
			if( bSuccess )
			{
				_SDKLabelModule = (ISDKLabelModule) Value;
			}
			SetState(MODULE_STATE.READY);
		}

		//
		//! \brief Can be used in derived classes if one is interested in user level changes.
		//!  No need to call this function from derived class.
		//
		internal void Handle_UserLevelUpdate(enUserLevel varNewValue)
		{
			_UserLevel= varNewValue;
			OnUserLevel(varNewValue);
			switch (varNewValue)
			{
				case enUserLevel.OBSERVER:
					// SDK mode changed to OBSERVER therefore lock it
					OnLock();
					break;
				default:
					if (_iDataSetLock == 0 && _bLockGUI == false)
					{
						// there is no lock, so we can unlock the GUI
						OnUnlock();
					}
					break;
			}
		}

		//
		//! \brief Can be used in derived classes if one is interested in data set changes.
		//! No need to call this function from derived class.
		internal void Handle_DataSetLock(int iDataSetLock)
		{
			_iDataSetLock = iDataSetLock;
			OnDataSet(iDataSetLock);
			if (iDataSetLock != 0)
			{
				//Data set lock is not 0. There is a lock, so lock GUI
				OnLock();
			}
			else
			{
				if (_UserLevel != enUserLevel.OBSERVER && _bLockGUI == false)
				{
					// user level is not observer, so GUID must be unlocked
					OnUnlock();
				}
			}
		}

		#endregion //Variables

		#region Constructor and Destructor
		//
		//! Lazy constructor. Does not instantiate a LabelModuleObserver.
		//
		public CWBaseSDKControl ()
		{
			_CurrentState = MODULE_STATE.START;
        }

        //
        //! constructor: Controls the connection of the class to LabelModule.
        //
        public CWBaseSDKControl (bool bConnectToLabelModule ) : this()
        {
            _bConnectToLabelModule = bConnectToLabelModule;
        }
		#endregion

		#region Interface Members of ISDKModule
		//
		//! \brief Initialize() from SDKTYPELIBLib!ISDKModule
		//! This function creates the default ComponentManager
		// and starts initialization.
		//
		public void Initialize (string moduleID, 
			int lFunctionId, 
			string bstrInitialization, 
			ISDKManager pSDKManager) 
		{
			try 
			{
				_SDKManager = pSDKManager;
				_SDKProcessing = pSDKManager.DDProcessing;
				_SDKDDInformation = pSDKManager.DDInformation;
				_ComponentManager = new CWComponentManager();
				_InitString = bstrInitialization;
				_ModuleID = moduleID;
				_FunctionID = lFunctionId;
				
				_AsyncConnectLabelModule = new CWAsyncConnectLabelModule(this); 
				_AsyncConnectLabelModule._EventOnAsyncResult += 
					new CWAsyncConnectLabelModule.delOnAsyncResult(this.OnLabelModuleConnected);
				CWLog.LogName = moduleID;   // set the logname to the moduleid

				if (_bConnectToLabelModule ) // do we need the labelmodule ?
				{
					SetState(MODULE_STATE.WAIT_FOR_LABELMODULE);
					SDKManager.RequestModule ("LabelModule", _AsyncConnectLabelModule);
				}
				else
					SetState(MODULE_STATE.READY);
			}
			catch (Exception esdkInitialize)
			{
				CWLog.Log(String.Format("exception: {0}", esdkInitialize.ToString()));
			}
		}

		//
		//! \brief QueryDisconnect() from SDKTYPELIBLib!ISDKModule
		//
		public enumSDKQueryDisconnectResult QueryDisconnect() 
		{
			enumSDKQueryDisconnectResult sdkqdr = OnQueryDisconnect();

			if (sdkqdr == enumSDKQueryDisconnectResult.SDK_READY_TO_OFFLINE)
			{
				if (_bOnInitializedCalled)
				{	//nasty little flag is neccessary to avoid undefined behaviour when 
					//calling overloaded release function.
					
					_bOnInitializedCalled = false;
					OnRelease();
				}
				_ComponentManager.Release();
			}
			return sdkqdr;
		}

        //
        //! \brief Disconnect() from SDKTYPELIBLib!ISDKModuleComponent
        //! here all references in advanced classes should be destroyed
        public void Disconnect() 
        {
            _SDKLabelModule = null;
            _ComponentManager = null;
            _SDKDDInformation = null;
            _SDKProcessing = null;
            _SDKManager = null;
            _AsyncConnectLabelModule._EventOnAsyncResult -=
                new CWAsyncConnectLabelModule.delOnAsyncResult(this.OnLabelModuleConnected);
            _AsyncConnectLabelModule = null;
        }

		//
		//! \brief OnConnectionStatusChange() from SDKTYPELIBLib!ISDKModule
		//
		public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus) 
		{
			if (_bOnInitializedCalled)
			{
				OnConnectionStateChange(iStatus);
			}
			_CurrentConnectionState = iStatus;
		}

		//
		//! \brief OnLanguageIDChange() from SDKTYPELIBLib!ISDKModule
		//
		public void OnLanguageIDChange (string bstrNewLanguageID)
		{		                        
			_CurrentLanguageID = bstrNewLanguageID;

			if(_ComponentManager != null)
			{
				_ComponentManager.OnLanguageIDChange(bstrNewLanguageID);
			}

			if (_bOnInitializedCalled)
			{
				OnLangIDChange(bstrNewLanguageID);
			}
		}

		//
		//! \brief QueryDestroyModule() from SDKTYPELIBLib!ISDKModule
		//
		public enumSDKQueryDisconnectResult QueryDestroyModule 
			(string moduleID) 
		{
			return enumSDKQueryDisconnectResult.SDK_READY_TO_OFFLINE;
		}


		#endregion

		#region	SDK Convenience Functions
		//
		//! \brief LockGUI() for SDK convenience.
		//! Is called by the SDK to tell the HHT classes about SDK locking.
		//
		public void LockGUI ()
		{
			_bLockGUI = true;
			OnLockGUI();
			OnLock();
		}

		//
		//! \brief UnlockGUI() for SDK convenience.
		//! Is called by the SDK to tell the HHT classes about SDK unlocking.
		//
		public void UnlockGUI ()
		{ 
			_bLockGUI = false;
			OnUnlockGUI();
			if (_iDataSetLock == 0 && _UserLevel != enUserLevel.OBSERVER)
			{
				OnUnlock();
			}
		}

		//
		//! \brief GetPersistentData() for SDK convenience.
		//
		public Object GetPersistentData()
		{
			return null;
		}
		//
		//! \brief SetPersistentData() for SDK convenience.
		//
		public void SetPersistentData	(Object varData)
		{
		}
		//
		//! \brief OnIdle() for SDK convenience.
		//
		public bool OnIdle (int lCount)
		{
			return false;
		}
		
		//
		//! \brief OnPrint() for SDK convenience.
		//
		public bool OnPrint (ref Object PrintData, int lType)
		{
			return false;
		}

		//
		//! \brief GetModuleKey() for SDK convenience. Gives back a valid Key for remoting use.
		//
		public Object	GetModuleKey()
		{
			return null;
		}

		
		//
		//! \brief OnFdtPrint() for SDK convenience.
		//
		public bool OnFdtPrint(ref string xmlDocument)
		{
			return false;
		}
		#endregion
		
		#region callbackmembers
		//
		//! \brief function to be overriden by derived classes.
		//! The callback just indicates that the framework has called Initialize.
		//
		protected virtual void OnInitialized()
		{
		}
		//
		//! \brief function to be overriden by derived classes.
		//! The callback just indicates that the framework has called Release.
		//
		protected virtual void OnRelease()
		{
		}
		//
		//! \brief Callback function for language change event.
		//! This function has to be overriden by derived classes if they want to use this functionality.
		//! \param strNewLangId The new language ID.
		protected virtual void OnLangIDChange(string strNewLangId)
		{
		}


		//
		//! \brief Callback function for connection status change event.
		//! This function has to be overriden by derived classes if they want to use this functionality.
		protected virtual void OnConnectionStateChange(enumSDKConnectionState newstate)
		{
		}
		
		//
		//! \brief Callback for lockgui event.
		//! This function can be used if you are interested in lockgui events.
		protected virtual void OnLockGUI()
		{
		}

		//
		//! \brief Callback for unlockgui event.
		//! This function can be used if you are interested in unlockgui events.
		protected virtual void OnUnlockGUI()
		{
		}

		//
		//! \brief Callback for UserLevel changes.
		//! If needed, overload this function in derived class to get appropriate callback.
		protected virtual void OnUserLevel(enUserLevel value)
		{
		}

		//
		//! \brief Callback for Dataset locks.
		//! If needed, overload this function in derived class to get appropriate callback.
		protected virtual void OnDataSet(int value)
		{
		}

		//
		//! \brief Callback when GUID should be locked.
		//! If needed, overload this function in derived class to get appropriate callback.
		protected virtual void OnLock()
		{
		}

		//
		//! \brief Callback for when GUID can be unlocked.
		//! If needed, overload this function in derived class to get appropriate callback.
		protected virtual void OnUnlock()
		{
		}

		//
		//! \brief Callback for the disconnect query.
		//! If needed, overload this function in derived class to refuse going offline.
		protected virtual enumSDKQueryDisconnectResult OnQueryDisconnect()
		{
			return enumSDKQueryDisconnectResult.SDK_READY_TO_OFFLINE;
		}

		#endregion
		#region convenience functions
		/// <summary>
		/// Writes a value to an existing variable
		/// </summary>
		/// <param name="enAccessType">Access Type of the variable</param>
		/// <param name="strMenu">Enclosing menu of this variable</param>
		/// <param name="strVariable">name of the variable itself</param>
		/// <param name="oValue">the new value</param>
		/// <returns>false in case of failure</returns>
		public bool WriteValue(enumSDKAccessType enAccessType, string strMenu, string strVariable, Object oValue)
		{	
			bool bResult = false;
			try
			{
				SDKTYPELIBLib.ISDKDDObjectID ObjAssetMainMenu = _SDKManager.GetObjectID(enAccessType, strMenu);
				SDKTYPELIBLib.ISDKDDObjectID ObjAssetProductInformation = 
					_SDKManager.GetObjectID(enAccessType, strVariable);

				if ((ObjAssetMainMenu != null) && (ObjAssetProductInformation != null) && (SDKProcessing != null))
				{
					SDKProcessing.StartMenu(ObjAssetMainMenu, null);
					try
					{
						SDKProcessing.EnterMenuObject(ObjAssetMainMenu, ObjAssetProductInformation, null);
						try
						{
							SDKProcessing.ExecuteMenuObject(ObjAssetMainMenu, ObjAssetProductInformation, oValue, null);
						}
						finally
						{
							SDKProcessing.ExitMenuObject(ObjAssetMainMenu, ObjAssetProductInformation, null);
						}
					}
					finally
					{
						SDKProcessing.ExitMenu(ObjAssetMainMenu, null);
					}
					bResult = true;
				}
			}
			catch (Exception eWriteValue)
			{
				CWLog.Log(String.Format("exception: {0}", eWriteValue.ToString()));
			}
			
			return bResult;
		}

		/// <summary>
		/// Returns a string of a item from initstring or null
		/// </summary>
		/// <param name="strParameter">the parameter name to be decoded from initstring</param>
		/// <returns>the string decoded, null in case of failure</returns>
		public string GetInitParameter(string strParameter)
		{
			string strResult = null;
			if (_CurrentState == MODULE_STATE.READY)
			{
				if (! _bInitStringParsed)
				{
					ParseInitString(_InitString, out _InitStringItems);	
					_bInitStringParsed = true;
				}
				// hashtable key is always upper case
				strParameter = strParameter.ToUpper();
				if (_InitStringItems.Contains(strParameter)) // hashtable key is always upper case
				{
					strResult = (string) _InitStringItems[strParameter];
				}
			}
			return strResult;
		}
		/// <summary>
		/// Parses the initstring and returns a hashtable with the name/value pairs
		/// </summary>
		/// <param name="strParse">the initstring (@see ISDKModule.Initialize)</param>
		/// <param name="enumItems">the hashtable containing the initstring name/values</param> 
		public void ParseInitString(string strParse, out Hashtable enumItems)
		{
			// no ordinal item support here
			ArrayList arIgnore = null;
			ParseInitString(strParse, out enumItems, ref arIgnore);
		}

		/// <summary>
		/// Parses the initstring and returns a hashtable and arraylist with the name/value pairs
		/// </summary>
		/// <param name="strParse">the initstring</param>
		/// <param name="enumItems">the hashtable containing name and value pairs</param>
		/// <param name="arItems">the arraylist containing the names (amongst the hashtable is unsorted)</param>
		public void ParseInitString(string strParse, out Hashtable enumItems, ref ArrayList arItems)
		{
			enumItems = null;
			try
			{
				enumItems = new Hashtable();
				do
				{				
					int iSeperator, iNextSeperatorStart;
					// Split name/value
					int iEqualPos = strParse.IndexOf('=');
					
					// Sanity check
					if (iEqualPos > 0) // Valid entry found?
					{
						string strName = strParse.Substring(0, iEqualPos);
						string strValue = "";
						/* Advanced initstring allows '|' to be included in the value. '|' allowed if '|' is twice. e.g. "text = before | | between | | after"
						 * equals to "text = before | between | after"
						 */
						bool bEnd = false;
						iNextSeperatorStart = iEqualPos;

						do
						{
							iSeperator = strParse.IndexOf('|', iNextSeperatorStart);
							if (strParse.Length >= iSeperator + 2 &&
								strParse[iSeperator+1] == '|')
							{
								strParse = strParse.Remove(iSeperator+1, 1);
								iNextSeperatorStart = iSeperator+1;
								// Seperator not set
							}
							else
							{
								bEnd = true;
							}
						}
						while (!bEnd);

						if (iSeperator > 0)
						{									
							strValue = strParse.Substring(iEqualPos+1, iSeperator-iEqualPos-1);
							strParse = strParse.Substring(iSeperator+1);
						}
						else
						{
							strValue = strParse.Substring(iEqualPos+1);
							strParse = "";
						}

						strName = strName.ToUpper();
						enumItems[strName] = strValue;
						if (arItems != null)
						{
							arItems.Add(strName);
						}
					}
					else
					{
						// No more valid info in strParse, so exit loop
						strParse = "";
					}
				}
				while (strParse.Length > 0);
			}
			catch (Exception eParseInitString)
			{
				CWLog.Log(String.Format("exception: {0}", eParseInitString.ToString()));

			}
		}
		#endregion

	}
}
