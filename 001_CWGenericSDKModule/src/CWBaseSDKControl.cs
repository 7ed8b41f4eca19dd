/*
 * Hosts an SDK module as a Windows Forms user control. Initialize stores the manager's interfaces,
 * creates a component manager, and either moves straight to READY or first requests the label
 * module asynchronously. Reaching READY initializes the component manager, calls the OnInitialized
 * hook and registers observers for the data-set lock state and the user level. Updates from those
 * observers, together with LockGUI and UnlockGUI, choose between the OnLock and OnUnlock hooks,
 * which subclasses override along with the other empty virtual hooks. QueryDisconnect runs
 * OnRelease and releases the components before Disconnect drops the references. The init string is
 * parsed lazily into upper-cased key/value pairs for GetInitParameter.
 */
using System; // because of exception
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using SDKTYPELIBLib;
using CWBASEINTERFACESLib;
using CWGenericSDKModule.Wrappers;

using Microsoft.Win32;



namespace CWGenericSDKModule
{
	/// <summary>
	/// The fixed GUID is the CLSID under which ComRegister writes its registry keys and
	/// ComUnregister deletes them.
	/// </summary>
	[Guid("E0538E8C-A494-4f6e-A652-A20C042C0E2D")]
	public class CWBaseSDKControl : UserControl, ISDKModule, ISDKModuleProvider
	{
        #region Enums
        /// <summary>
        /// Initialize moves from START to either WAIT_FOR_LABELMODULE or READY, and the label
        /// module callback then leads from WAIT_FOR_LABELMODULE to READY.
        /// </summary>
        public enum MODULE_STATE
		{
			START,
			WAIT_FOR_LABELMODULE,
			READY,
			STOPPED,
		};

		/// <summary>
		/// Only OBSERVER forces a lock in the handlers below; every other level is treated alike.
		/// </summary>
		public enum enUserLevel
		{
			OBSERVER,
			OPERATOR,
			MAINTENENCE,
			PLANNING_ENGINEER,
			ADMINISTRATOR,
		};
        #endregion

		#region members
        private ISDKManager _SDKManager = null;
        private ISDKLabelModule _SDKLabelModule = null;
        private ISDKDDProcessing _SDKProcessing = null;
        private ISDKDDInformation _SDKDDInformation = null;

        private IXPComponentManager _ComponentManager = null;
        private string _InitString = null;
        private enumSDKConnectionState _CurrentConnectionState = enumSDKConnectionState.SDK_DISCONNECTED;
        private string _CurrentLanguageID = null;
        /// <summary>
        /// Filled on the first GetInitParameter call made in READY state; all keys are upper-case.
        /// </summary>
        private System.Collections.Hashtable _InitStringItems = null;

        private MODULE_STATE _CurrentState;
        private string _ModuleID;
        private int _FunctionID;

        /// <summary>
        /// Set only by the bool constructor; when true, Initialize waits for the label module
        /// before reaching READY.
        /// </summary>
        private bool _bConnectToLabelModule = false;
        private bool _bInitStringParsed = false;
        /// <summary>
        /// True between the READY transition and QueryDisconnect's OnRelease call. It gates the
        /// language and connection hooks, so subclasses receive them only after OnInitialized.
        /// </summary>
        private bool _bOnInitializedCalled = false;

        private CWAsyncConnectLabelModule _AsyncConnectLabelModule = null;
        private CWXPObserverCallback _SingleObserverCB = null;

        /// <summary>
        /// Starts at OBSERVER, so no unlock path calls OnUnlock until the user level observer
        /// reports another level.
        /// </summary>
        private enUserLevel _UserLevel = enUserLevel.OBSERVER;
        /// <summary>
        /// Nonzero means the data set is locked. Together with _bLockGUI and _UserLevel, it decides
        /// whether OnUnlock may run.
        /// </summary>
        private int _iDataSetLock = 0;
        private bool _bLockGUI = false;

        private CSDKModuleWrapper _SDKModuleWrapper = null;
        #endregion

        #region construction
        public CWBaseSDKControl() : base()
        {
            _CurrentConnectionState = enumSDKConnectionState.SDK_DISCONNECTED;
            // Default language until the host calls OnLanguageIDChange. If no change arrives
            // earlier, this is the language the component manager receives on READY.
            _CurrentLanguageID = "en";

            _CurrentState = MODULE_STATE.START;
            _SDKModuleWrapper = new CSDKModuleWrapper(this, this);
        }

        public CWBaseSDKControl(bool bConnectToLabelModule):this()
        {
            _bConnectToLabelModule = bConnectToLabelModule;
        }
        #endregion

        #region ISDKModuleProvider
        /// <summary>
        /// Hands the host the wrapper built in the constructor, or null if that wrapper is absent.
        /// </summary>
        Object ISDKModuleProvider.GetSDKModuleInterface()
        {
            Object oRetVal = null;

            if (_SDKModuleWrapper != null)
            {
                oRetVal = _SDKModuleWrapper;
            }

            return oRetVal;
        }
        #endregion

        #region Protected Properties

        protected enumSDKConnectionState CurrentConnectionState
        {
            get { return _CurrentConnectionState; }
        }

        protected string CurrentLanguageID
        {
            get { return _CurrentLanguageID; }
        }

        protected ISDKManager SDKManager
        {
            get { return _SDKManager; }
        }

        protected ISDKLabelModule SDKLabelModule
        {
            get { return _SDKLabelModule; }
        }

        protected ISDKDDProcessing SDKProcessing
        {
            get { return _SDKProcessing; }
        }

        protected ISDKDDInformation SDKDDInformation
        {
            get { return _SDKDDInformation; }
        }

        protected bool ConnectToLabelObserver
        {
            get { return _bConnectToLabelModule; }
        }
        #endregion

        #region Public Properties

        public IXPComponentManager ComponentManager
        {
            get { return _ComponentManager; }
        }
        public string InitString
        {
            get { return _InitString; }
            set { _InitString = value; }
        }
        public string ModuleID
        {
            get { return _ModuleID; }
        }
        public int FunctionID
        {
            get { return _FunctionID; }
        }
        public MODULE_STATE CurrentState
        {
            get { return _CurrentState; }
        }
        #endregion

        #region State Management
        /// <summary>
        /// Every transition to READY, whether from Initialize or from the label module callback,
        /// initializes the component manager with the label module held at that moment. That label
        /// module is null if none was requested or the request did not succeed.
        /// </summary>
        private void SetState(MODULE_STATE nextState)
        {
            _CurrentState = nextState;

            if (_CurrentState == MODULE_STATE.READY)
            {
                if (_ComponentManager != null)
                { 
			        _ComponentManager.Initialize(_SDKManager, _SDKLabelModule, _CurrentLanguageID);
			        _bOnInitializedCalled = true;

                    // OnInitialized runs before the observers are registered, so subclass setup is
                    // already done when they are added.
                    OnInitialized();

                    // add the user level observer
                    _SingleObserverCB = new CWXPObserverCallback(this);
                    _ComponentManager.AddComponent("__DDC__DATASETLOCKSTATE", new CWSingleObserver(enumSDKAccessType.SDK_DDI,
                                                                                                    "__DDC__DATASETLOCKSTATE",
                                                                                                    _SingleObserverCB,
                                                                                                    1,
                                                                                                    new enumSDKStdAttributeObserver[]
                                                                                                    { 
                                                                                                        enumSDKStdAttributeObserver.SDK_STD_ACTUAL_VALUE
                                                                                                    }));
                    _ComponentManager.AddComponent("__DDC__FDTUserLevel", new CWSingleObserver(enumSDKAccessType.SDK_DDI,
                                                                                                    "__DDC__FDTUserLevel",
                                                                                                    _SingleObserverCB,
                                                                                                    0,
                                                                                                    new enumSDKStdAttributeObserver[]
                                                                                                    { 
                                                                                                        enumSDKStdAttributeObserver.SDK_STD_ACTUAL_VALUE
                                                                                                    }));
                }
            }
        }

        /// <summary>
        /// On failure the label module field keeps its previous value, yet the module still moves
        /// to READY, so the components start without a label module.
        /// </summary>
        private void OnLabelModuleConnected(Object Value, bool bSuccess)
        {
            if (bSuccess) 
            {
                _SDKLabelModule = (ISDKLabelModule)Value;
            }

            SetState(MODULE_STATE.READY);
        }

        /// <summary>
        /// Example: with level OPERATOR, _iDataSetLock 0 and no GUI lock, OnUnlock runs. With level
        /// OBSERVER, OnLock runs whatever the other two values are.
        /// </summary>
        internal void Handle_UserLevelUpdate(enUserLevel varNewValue)
        {
            _UserLevel = varNewValue;

            OnUserLevel(varNewValue);

		    switch (_UserLevel)
		    {
		        case enUserLevel.OBSERVER:
                    OnLock();
		            break;

		        default:
                    if (_iDataSetLock == 0  &&
				        _bLockGUI           == false)
				    {
                        OnUnlock();
				    }
			
				    break;
		     }
        }

	    /// <summary>
	    /// Mirrors the user level rule: a nonzero value always locks, while zero unlocks only if
	    /// the level is above OBSERVER and the GUI is not locked.
	    /// </summary>
	    internal void Handle_DataSetLock(int iDataSetLock)
        {
		    _iDataSetLock = iDataSetLock;

            OnDataSet(iDataSetLock);

		    if (iDataSetLock != 0)
		    {
                OnLock();
		    }
		    else
		    {
			    if (_UserLevel   != enUserLevel.OBSERVER &&
				    _bLockGUI    == false)
			    {
                    OnUnlock();
			    }
		    }
	    }
        #endregion

        #region ISDKModule
		[ComRegisterFunction()]
		private static void ComRegister(Type t)
		{
			String subkey;

			// The "B" format wraps the GUID in braces, the form used for CLSID key names.
			subkey = "CLSID\\" + t.GUID.ToString("B");

			RegistryKey sk1 = Registry.ClassesRoot.OpenSubKey(subkey, true);

			try
			{
				sk1.CreateSubKey("Control").Close();
			
			    using (RegistryKey sk2 = sk1.CreateSubKey("MiscStatus"))
			    {
				    sk2.SetValue("", "131457");
			    }
			
			    using (RegistryKey sk2 = sk1.CreateSubKey("TypeLib"))
			    {
				    Guid uid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					sk2.SetValue("", uid.ToString("B"));
			    }
			
			    using (RegistryKey sk2 = sk1.CreateSubKey("Version"))
			    {
				    Version ver = t.Assembly.GetName().Version;
				    // Only the major and minor numbers go into the Version key, and an assembly
				    // version of 0.0 is written as 1.0.
				    string s = string.Format("{0}.{1}", ver.Major, ver.Minor);
				    if (s == "0.0")
				    {
					    s = "1.0";
				    }
				    sk2.SetValue("", s);
			    }
			}
			finally
			{
				sk1.Close();
			}
		}
		
		[ComUnregisterFunction()]
		private static void ComUnregister(Type t)
		{
			String subkey;

			subkey = "CLSID\\" + t.GUID.ToString("B");

			// Removes the whole CLSID key, including every subkey written by ComRegister.
			Registry.ClassesRoot.DeleteSubKeyTree(subkey);
		}
        
        public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
        {
            try
            {
                _SDKManager = pSDKManager;
                _SDKProcessing = pSDKManager.DDProcessing;
                _SDKDDInformation = pSDKManager.DDInformation;

				// Created anew on each Initialize; SetState initializes it once READY is reached.
				_ComponentManager = new CWComponentManager();

                _InitString = bstrInitialization;
                _ModuleID = moduleID;
                _FunctionID = lFunctionId;

                _AsyncConnectLabelModule = new CWAsyncConnectLabelModule(this);
                // The async result arrives through OnLabelModuleConnected, which completes the
                // move to READY.
                _AsyncConnectLabelModule._EventOnAsyncResult += new CWAsyncConnectLabelModule.delOnAsyncResult(OnLabelModuleConnected);

                CWLog.LogName = moduleID;

                if (_bConnectToLabelModule)
                {
                    SetState(MODULE_STATE.WAIT_FOR_LABELMODULE);
                    SDKManager.RequestModule("LabelModule", (ISDKAsyncStatus) _AsyncConnectLabelModule);
                }
                else
                {
                    SetState(MODULE_STATE.READY);
                }
            }
            catch (Exception exc)
            {
	            // Failures are only logged, so the module may remain in START or
	            // WAIT_FOR_LABELMODULE.
	            CWLog.Log("exception: " + exc.ToString());		    
            }
        }

        /// <summary>
        /// A result other than SDK_OK from OnQueryDisconnect skips both OnRelease and the component
        /// release. Resetting the flag keeps a second successful call from running OnRelease again.
        /// </summary>
        public enumSDKQueryDisconnectResult QueryDisconnect()
        {
            enumSDKQueryDisconnectResult iResult = OnQueryDisconnect();

            if (iResult == enumSDKQueryDisconnectResult.SDK_OK)
            {
                if (_bOnInitializedCalled == true)
                {
                    _bOnInitializedCalled = false;
                    OnRelease();
                }
                this._ComponentManager.Release();
            }

            return iResult;
        }

        /// <summary>
        /// Releases nothing itself; component release happens in QueryDisconnect, and this only
        /// drops the references and the event subscription.
        /// </summary>
        public void Disconnect()
        {
            _SDKLabelModule = null;
            _ComponentManager = null;
            _SDKDDInformation = null;
            _SDKProcessing = null;
            _SDKManager = null;

            // Removing a freshly created delegate works because delegates with the same target and
            // method compare equal.
            _AsyncConnectLabelModule._EventOnAsyncResult -= new CWAsyncConnectLabelModule.delOnAsyncResult(OnLabelModuleConnected);
            _AsyncConnectLabelModule = null;
        }

        /// <summary>
        /// The hook runs before the field is updated, so CurrentConnectionState still returns the
        /// previous state inside OnConnectionStateChange.
        /// </summary>
        public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus)
        {
            if (_bOnInitializedCalled == true)
            {
                OnConnectionStateChange(iStatus);
            }

            _CurrentConnectionState = iStatus;
        }

        /// <summary>
        /// The language is stored even before READY, so SetState passes the latest one to the
        /// component manager. The subclass hook runs only after initialization.
        /// </summary>
        public void OnLanguageIDChange(string bstrNewLanguageID)
        {
            _CurrentLanguageID = bstrNewLanguageID;
            if (this._ComponentManager != null)
            {
                _ComponentManager.OnLanguageIDChange(bstrNewLanguageID);
            }

            if (_bOnInitializedCalled == true)
            {
                OnLangIDChange(bstrNewLanguageID);
            }
        }

        public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
        {
            return enumSDKQueryDisconnectResult.SDK_OK;
        }

        /// <summary>
        /// A GUI lock always locks. UnlockGUI unlocks only when neither a data set lock nor the
        /// OBSERVER level still requires locking.
        /// </summary>
        public void LockGUI()
        {
            _bLockGUI = true;

            OnLockGUI();

            OnLock();
        }

        public void UnlockGUI()
        {
            _bLockGUI = false;

            OnUnlockGUI();

            if (_iDataSetLock == 0 && _UserLevel != enUserLevel.OBSERVER)
            {
                OnUnlock();
            }
        }

		/// <summary>
		/// These ISDKModule members have no behavior here: nothing is persisted, printed or keyed,
		/// and idle processing is declined.
		/// </summary>
		public object GetPersistentData()
		{
            return null;
		}

        public void SetPersistentData(object varData)
		{
		}

        public bool OnIdle (int lCount)
        {
            return false;
        }

        public bool OnPrint (ref object PrintData, int lType)
        {
            return false;
        }

        public object GetModuleKey()
        {
            return null;
        }

        public bool OnFdtPrint(ref string xmlDocument)
        {
            return false;
        }
        #endregion

        #region protected functions

        /// <summary>
        /// Empty hooks for subclasses; the base class decides when each one is called.
        /// </summary>
        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnRelease()
        {
        }

        protected virtual void OnLangIDChange(string strNewLangId)
        {
        }

        protected virtual void OnConnectionStateChange(enumSDKConnectionState newstate)
        {
        }

        protected virtual void OnLockGUI()
        {
        }

        protected virtual void OnUnlockGUI()
        {
        }

        protected virtual void OnUserLevel(enUserLevel value)
        {
        }

        protected virtual void OnDataSet(int value)
        {
        }

        protected virtual void OnLock()
        {
        }

        protected virtual void OnUnlock()
        {
        }

        #endregion

		/// <summary>
		/// Runs StartMenu, EnterMenuObject and ExecuteMenuObject, then unwinds them through nested
		/// finally blocks, so ExitMenuObject and ExitMenu run even if a later step throws. Returns
		/// true only when both object IDs resolve, processing is available and no step throws;
		/// exceptions are logged and yield false.
		/// </summary>
		public bool WriteValue(enumSDKAccessType enAccessType, string strMenu, string strVariable, object oValue)
		{
			bool retVal = false;

			try
			{
				ISDKDDObjectID pMenuID = _SDKManager.GetObjectID(enAccessType, strMenu);
				ISDKDDObjectID pVarID  = _SDKManager.GetObjectID(enAccessType, strVariable);

				if (pMenuID != null && pVarID != null && SDKProcessing != null)
				{
					SDKProcessing.StartMenu(pMenuID, null);
					try
					{
						SDKProcessing.EnterMenuObject(pMenuID, pVarID, null);
						try
						{
							SDKProcessing.ExecuteMenuObject(pMenuID, pVarID, oValue, null);
						}
						finally
						{
							SDKProcessing.ExitMenuObject(pMenuID, pVarID, null);
						}
					}
					finally
					{
						SDKProcessing.ExitMenu(pMenuID, null);
					}

					retVal = true;
				}
			}
			catch (Exception exc)
			{
	            CWLog.Log("exception: " + exc.ToString());		    
			}

			return retVal;
		}

		/// <summary>
		/// Returns null before READY without marking the string as parsed, so a later call in READY
		/// still parses it. After the first parse the table is reused, and a later InitString
		/// change is not seen. Lookup ignores case because both the stored keys and the requested
		/// name are upper-cased.
		/// </summary>
		public string GetInitParameter(string strParameter)
		{
			string retVal = null;

			if (_CurrentState == MODULE_STATE.READY)
			{
				if (_bInitStringParsed == false)
				{
					ParseInitString(_InitString, out _InitStringItems);
					_bInitStringParsed = true;
				}

				strParameter = strParameter.ToUpper();

				if (_InitStringItems.Contains(strParameter))
				{
					retVal = (string)_InitStringItems[strParameter];
				}
			}


			return retVal;
		}
        
		public void ParseInitString(string strParse, out System.Collections.Hashtable enumItems)
		{
            System.Collections.ArrayList arItems = null;

            this.ParseInitString(strParse, out enumItems, ref arItems);
        }
        /// <summary>
        /// Splits text of the form "KEY=value|KEY=value", where "||" inside a value stands for one
        /// literal "|". Keys are upper-cased and a repeated key keeps its last value, while
        /// arItems, if given, receives every key in order, duplicates included. Parsing stops at
        /// the first segment that has no '=' or starts with '='. Exceptions are logged and leave
        /// the pairs found so far.
        /// </summary>
        public void ParseInitString(string strParse, out System.Collections.Hashtable  enumItems, ref System.Collections.ArrayList arItems)
		{
            enumItems = null;

			try
			{
				enumItems = new System.Collections.Hashtable();

				do
				{
					int index, search;

					int indexEqual = strParse.IndexOf('=');

					if (indexEqual > 0)
					{
						string strParameter	= strParse.Substring(0, indexEqual);
						string strValue;

						bool bFound = false;
						search = indexEqual;

						// Trace for "A=x||y|B=z": the '|' at 3 is followed by another '|', so one
						// is removed, giving "A=x|y|B=z", and the search resumes at 4. The '|' at
						// 5 then ends the value "x|y", and parsing continues with "B=z".
						do
						{
							index = strParse.IndexOf('|', search);
							// When '|' is the last character, index + 2 exceeds the length, so
							// that separator ends the value.
							if (strParse.Length >= (index + 2) && strParse[index + 1] == '|')
							{
								strParse = strParse.Remove(index + 1, 1);
								search = index + 1;
							}
							else
							{
								bFound = true;
							}
						}
						while (bFound == false); 

						// An index of -1 means no separator follows, so the rest of the string
						// becomes the value and the loop ends.
						if (index > 0)
						{
							strValue = strParse.Substring(indexEqual + 1, index - indexEqual - 1);
							strParse = strParse.Substring(index + 1);
						}
						else
						{
							strValue = strParse.Substring(indexEqual + 1);
							strParse = "";
						}
                        
                        strParameter = strParameter.ToUpper();
                        enumItems[strParameter] = strValue;
                        if (arItems != null)
                        {
                            arItems.Add(strParameter);
                        }
					}
					else
					{
						strParse = "";
					}
				}
				while(strParse.Length > 0);
			}
			catch (Exception exc)
			{
	            CWLog.Log("exception: " + exc.ToString());		    
			}
		}

        /// <summary>
        /// Override to refuse disconnection; any result other than SDK_OK is returned to the host
        /// and skips the release steps.
        /// </summary>
        protected virtual enumSDKQueryDisconnectResult OnQueryDisconnect()
        {
            return enumSDKQueryDisconnectResult.SDK_OK;
        }
	}
}
