using System;
using SDKTYPELIBLib;
using CWGenericSDKModule;

namespace ZenbeFen.SDKModule.LabelModule
{
	public class LabelModuleBase : CWBaseSDKControl, ISDKLabelModule2, ISDKLabelModule
	{
		internal DianavLocExposer DianavLoc { get{ return _DianavLoc; } }
		internal string CurrentLanguage { get{ return CurrentLanguageID; } }

		#region proprietary
		const string _cstrDefaultLanguage = "en";
		const string _cstrDefaultScope = "GLOBAL";
		const string _cstrAdditionalDianavLocFiles = "AdditionalFiles";

		private System.Collections.Hashtable _AttachedModules;
		private System.Collections.Hashtable _ObservedObjects;
		private DianavLocExposer _DianavLoc;

		private int _LastModuleIndex = 0;
		private int _LastVariableIndex = 0;

		#endregion

		/// <summary>
		/// C'tor
		/// </summary>
		public LabelModuleBase():base(false)
		{

			_AttachedModules = new System.Collections.Hashtable();
			_ObservedObjects = new System.Collections.Hashtable();			
		}

		#region overrides from CWBaseSDKControl
		/// <summary>
		/// Builds the text provider from the init parameter "AdditionalFiles", whose entries may be
		/// split by ',' or '+', e.g. "a.xml+b.xml" gives two extra files. An empty or missing value
		/// passes null.
		/// </summary>
		protected override void OnInitialized()
		{
			string[] additionalFiles = null;
			string strAdditionalFiles = GetInitParameter(_cstrAdditionalDianavLocFiles);
			if( strAdditionalFiles != null && strAdditionalFiles.Length > 0 )
				additionalFiles = strAdditionalFiles.Split(new char[]{',','+'});

			// This must exist before any Start*Observation call, since ParameterExists and every
			// observation's Initialize read from it.
			_DianavLoc = new DianavLocExposer(SDKManager.DDInformation.DataPath, additionalFiles);

			base.OnInitialized ();
		}
		/// <summary>
		/// Removes data structures not needed anymore (?).
		/// </summary>
		protected override void OnRelease()
		{
			// Works on copies of both tables because ReleaseLabelModule and StopObservation may
			// re-enter this class and change the live tables. Enumerating the live table would
			// then throw.
			System.Collections.Hashtable _Clone = null;

			lock( _AttachedModules.SyncRoot )
				_Clone = _AttachedModules.Clone() as System.Collections.Hashtable;

			// Notify the attached applications label modules and release them
			foreach( System.Collections.DictionaryEntry de in _Clone )
			{
				ModuleData _CurrentModule = de.Value as ModuleData;
				if( _CurrentModule != null )
					_CurrentModule.Callback.ReleaseLabelModule ();
			}
				
			lock( _AttachedModules.SyncRoot )
				_AttachedModules.Clear ();
			_AttachedModules = null;			

			lock( _ObservedObjects.SyncRoot )
				_Clone = _ObservedObjects.Clone() as System.Collections.Hashtable;

			// Release observations that still exist
			foreach( System.Collections.DictionaryEntry de in _Clone )
			{
				ObservationDataBase pObservationData = de.Value as ObservationDataBase;
				if( pObservationData != null )
					StopObservation (pObservationData.HandleOut);
			}

			lock( _ObservedObjects.SyncRoot )
				_ObservedObjects.Clear();
			_ObservedObjects = null;
			
			_DianavLoc.Release ();
			_DianavLoc = null;
		}
		/// <summary>
		/// Informs about a language-change and slots observation objects accordingly.
		/// </summary>
		/// <param name="strNewLangID"></param>
		protected override void OnLangIDChange(string strNewLangID)
		{
			System.Collections.Hashtable _Clone = null;

			lock( _ObservedObjects.SyncRoot )
				_Clone = _ObservedObjects.Clone() as System.Collections.Hashtable;

			foreach( System.Collections.DictionaryEntry de in _Clone )
			{
				ObservationDataBase pObservationData = de.Value as ObservationDataBase;
				if( pObservationData != null )
					pObservationData.OnLanguageChange(strNewLangID);					
			}
		}
		#endregion

		#region interface ISDKLabelModule methods
		/// <summary>
		/// Returns a module handle that starts at 1 and grows by one per call. Handles are never
		/// reused, so 0 never names an attached module.
		/// </summary>
		public int Attach(ISDKLabelModuleCB pLabelModuleCB, String bstrModuleName)
		{
			int hModule = 0;
				
			lock( _AttachedModules.SyncRoot )
			{
				_LastModuleIndex++;
				hModule = _LastModuleIndex;
				_AttachedModules.Add(hModule, new ModuleData(pLabelModuleCB, _LastModuleIndex));
			}

			return hModule;
		}
		public void Detach(int hModuleHandle)
		{
			ModuleData _CurrentModule = null;

			// The callback is cleared under the lock so nothing reached through this entry can
			// call back into a detaching module.
			lock( _AttachedModules.SyncRoot )
			{
				if( _AttachedModules.Contains(hModuleHandle) )
				{
					_CurrentModule = _AttachedModules[hModuleHandle] as ModuleData;
					_CurrentModule.Callback = null;
					_AttachedModules.Remove (hModuleHandle);
				}
			}

			// Stops every observation started under this module handle. A copy is walked because
			// StopObservation removes entries from the live table.
			if( _CurrentModule != null )
			{
				// detach all observations
				System.Collections.Hashtable _Clone = null;
				lock( _ObservedObjects.SyncRoot )
					_Clone = _ObservedObjects.Clone() as System.Collections.Hashtable;
			
				foreach( System.Collections.DictionaryEntry de in _Clone )
				{
					ObservationDataBase pOB = de.Value as ObservationDataBase;
					if( pOB != null && pOB.ModData.ModuleHandle == hModuleHandle)
						StopObservation(pOB.HandleOut);
				}
				_Clone.Clear ();
				_Clone = null;

			}	
		}
		/// <summary>
		/// Returns 0 and a new observation handle on success. It returns -1 with handle 0 when the
		/// parameter is null or empty or the module is unknown. It returns -2 with handle -1 when
		/// the factory gives null, for example because the parameter exists in no scope. The handle
		/// number is used up even on failure.
		/// </summary>
		public int StartLabelObservation(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;

			if( bstrParameter != null && bstrParameter.Length > 0 )
			{
				bool bExist = false;
				lock( _AttachedModules.SyncRoot )
					bExist = _AttachedModules.Contains(hModuleHandle);

				if( bExist )
				{
					// The handle is drawn before the object is built because the observation
					// stores it as HandleOut. Detach and OnRelease use HandleOut to stop it.
					lRet = GetNextHandle();
					ObservationDataBase pData = GetLabelObservationObject(hModuleHandle, enAccessType, bstrParameter, bstrLanguageId, bstrScope, lHandle, lRet);
									
					if( pData != null )
					{
						// initialize
						ModuleData pModuleData = null;
						lock( _AttachedModules.SyncRoot )
							pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
						if( pModuleData != null )
						{
							// Initialize resolves the texts and may start attribute observers. Only
							// after that is the object made reachable through its handle.
							pData.Initialize(pModuleData, _DianavLoc, SDKManager);

							lock( _ObservedObjects.SyncRoot )
								_ObservedObjects.Add (lRet, pData);

							iRet = 0;
						}
						else
							lRet = 0;
					}
					else
					{
						lRet = -1;
						iRet = -2;
					}

				}
			}

			lObservationHandle = lRet;

			return iRet;
		}
		public int StartTooltipObservation(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;

			if( bstrParameter != null && bstrParameter.Length > 0 )
			{
				bool bExist = false;
				lock( _AttachedModules.SyncRoot )
					bExist = _AttachedModules.Contains(hModuleHandle);

				if( bExist )
				{
					lRet = GetNextHandle();
					ObservationDataBase pData = GetTooltipObservationObject(hModuleHandle, enAccessType, bstrParameter, bstrLanguageId, bstrScope, lHandle, lRet);
									
					if( pData != null )
					{
						// initialize
						ModuleData pModuleData = null;
						lock( _AttachedModules.SyncRoot )
							pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
						if( pModuleData != null )
						{
							pData.Initialize(pModuleData, _DianavLoc, SDKManager);

							lock( _ObservedObjects.SyncRoot )
								_ObservedObjects.Add(lRet, pData);
							iRet = 0;
						}
						else
							lRet = 0;
					}
					else
					{
						lRet = -1;
						iRet = -2;
					}

				}
			}

			lObservationHandle = lRet;

			return iRet;
		}
		public int StartEnumListObservation(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;

			if( bstrParameter != null && bstrParameter.Length > 0 )
			{
				bool bExist = false;
				lock( _AttachedModules.SyncRoot )
					bExist = _AttachedModules.Contains(hModuleHandle);

				if( bExist )
				{
					lRet = GetNextHandle();
					ObservationDataBase pData = GetEnumListObservationObject(hModuleHandle, enAccessType, bstrParameter, bstrLanguageId, bstrScope, lHandle, lRet);
									
					if( pData != null )
					{
						// initialize
						ModuleData pModuleData = null;
						lock( _AttachedModules.SyncRoot )
							pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
						if( pModuleData != null )
						{
							pData.Initialize(pModuleData, _DianavLoc, SDKManager);

							lock( _ObservedObjects.SyncRoot )
								_ObservedObjects.Add(lRet, pData);
							iRet = 0;
						}
						else
							lRet = 0;
					}
					else
					{
						lRet = -1;
						iRet = -2;
					}

				}
			}

			lObservationHandle = lRet;

			return iRet;
		}
		/// <summary>
		/// Same return rules as StartLabelObservation, except that the module is checked before the
		/// parameter. The item index is widened to long for the factory.
		/// </summary>
		public int StartEnumItemObservation(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, int iItemIndex, String bstrLanguageId, String bstrScope, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;
			bool bExist = false;
			
			lock( _AttachedModules.SyncRoot )
				bExist = _AttachedModules.Contains(hModuleHandle);
				
			if( bExist && bstrParameter != null && bstrParameter.Length > 0 )
			{
				lRet = GetNextHandle();
				ObservationDataBase pData = GetEnumItemObservationObject(hModuleHandle, enAccessType, bstrParameter, Convert.ToInt64(iItemIndex), bstrLanguageId, bstrScope, lHandle, lRet);
									
				if( pData != null )
				{
					// initialize
					ModuleData pModuleData = null;
					lock( _AttachedModules.SyncRoot )
						pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
					if( pModuleData != null )
					{
						pData.Initialize(pModuleData, _DianavLoc, SDKManager);

						lock( _ObservedObjects.SyncRoot )
							_ObservedObjects.Add(lRet, pData);
						iRet = 0;
					}
					else
						lRet = 0;
				}
				else
				{
					lRet = -1;
					iRet = -2;
				}

			}

			lObservationHandle = lRet;
			return iRet;
		}
		/// <summary>
		/// Removing under the lock makes a second call with the same handle do nothing. Release
		/// runs outside the lock because it calls into COM observers.
		/// </summary>
		public void StopObservation(int lObservationHandle)
		{
			ObservationDataBase pObservationData = null;
			lock( _ObservedObjects.SyncRoot )
			{
				if( _ObservedObjects.Contains(lObservationHandle) )
				{
					pObservationData = _ObservedObjects[lObservationHandle] as ObservationDataBase;
					_ObservedObjects.Remove(lObservationHandle);
				}
			}

			if( pObservationData != null )
				pObservationData.Release ();		
		}
		public int StartHelpTopicObservation(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;

			if( bstrParameter != null && bstrParameter.Length > 0 )
			{
				bool bExist = false;
				lock( _AttachedModules.SyncRoot )
					bExist = _AttachedModules.Contains(hModuleHandle);

				if( bExist )
				{
					lRet = GetNextHandle();
					ObservationDataBase pData = GetHelpTopicObservationObject(hModuleHandle, enAccessType, bstrParameter, bstrLanguageId, bstrScope, lHandle, lRet);
									
					if( pData != null )
					{
						// initialize
						ModuleData pModuleData = null;
						lock( _AttachedModules.SyncRoot )
							pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
						if( pModuleData != null )
						{
							pData.Initialize(pModuleData, _DianavLoc, SDKManager);
					
							lock( _ObservedObjects.SyncRoot )
								_ObservedObjects.Add(lRet, pData);
							iRet = 0;
						}
						else
							lRet = 0;
					}
					else
					{
						lRet = -1;
						iRet = -2;
					}

				}
			}

			lObservationHandle = lRet;

			return iRet;
		}
		public int StartValidEnumListObservation(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, bool bUseLegends, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;

			if( bstrParameter != null && bstrParameter.Length > 0 )
			{
				bool bExist = false;
				lock( _AttachedModules.SyncRoot )
					bExist = _AttachedModules.Contains(hModuleHandle);

				if( bExist )
				{
					lRet = GetNextHandle();
					ObservationDataBase pData = GetValidEnumListObservationObject(hModuleHandle, enAccessType, bstrParameter, bstrLanguageId, bstrScope, bUseLegends, lHandle, lRet);
									
					if( pData != null )
					{
						// initialize
						ModuleData pModuleData = null;
						lock( _AttachedModules.SyncRoot )
							pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
						if( pModuleData != null )
						{
							pData.Initialize(pModuleData, _DianavLoc, SDKManager);
						
							lock( _ObservedObjects.SyncRoot )
								_ObservedObjects.Add(lRet, pData);
							iRet = 0;
						}
						else
							lRet = 0;
					}
					else
					{
						lRet = -1;
						iRet = -2;
					}
				
				}
			}

			lObservationHandle = lRet;

			return iRet;
		}
		/// <summary>
		/// Takes no parameter name, so only an unknown module gives -1. The default factory never
		/// returns null, so -2 arises only from an override.
		/// </summary>
		public int StartHelpFileObservation(int hModuleHandle, String bstrLanguageId, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;
			bool bExist = false;
			
			lock( _AttachedModules.SyncRoot )
				bExist = _AttachedModules.Contains(hModuleHandle);
				
			if( bExist )
			{
				lRet = GetNextHandle();
				ObservationDataBase pData = GetHelpFileObservationObject(hModuleHandle, bstrLanguageId, lHandle, lRet);
									
				if( pData != null )
				{
					// initialize
					ModuleData pModuleData = null ;
					lock( _AttachedModules.SyncRoot )
						pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
					if( pModuleData != null )
					{
						pData.Initialize(pModuleData, _DianavLoc, SDKManager);

						lock( _ObservedObjects.SyncRoot )
							_ObservedObjects.Add(lRet, pData);
						iRet = 0;
					}
					else
						lRet = 0;
				}
				else
				{
					lRet = -1;
					iRet = -2;
				}

			}

			lObservationHandle = lRet;
			return iRet;
		}
		public int StartCurrentEnumItemObservation(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, bool bUseLegends, int lHandle, out int lObservationHandle)
		{
			int iRet = -1;
			int lRet = 0;

			if( bstrParameter != null && bstrParameter.Length > 0 )
			{
				bool bExist = false;
				lock( _AttachedModules.SyncRoot )
					bExist = _AttachedModules.Contains(hModuleHandle);

				if( bExist )
				{
					lRet = GetNextHandle();
					ObservationDataBase pData = GetCurrentEnumItemObservationObject(hModuleHandle, enAccessType, bstrParameter, bstrLanguageId, bstrScope, bUseLegends, lHandle, lRet);
									
					if( pData != null )
					{
						// initialize
						ModuleData pModuleData = null;
						lock( _AttachedModules.SyncRoot )
							pModuleData = _AttachedModules[hModuleHandle] as ModuleData;
						if( pModuleData != null )
						{
							pData.Initialize(pModuleData, _DianavLoc, SDKManager);

							lock( _ObservedObjects.SyncRoot )
								_ObservedObjects.Add(lRet, pData);
							iRet = 0;
						}
						else
							lRet = 0;
					}
					else
					{
						lRet = -1;
						iRet = -2;
					}

				}
			}

			lObservationHandle = lRet;

			return iRet;
		}

		/// <summary>
		/// Factory methods are virtual so derived modules can supply their own observation types.
		/// Returning null makes the caller report -2.
		/// </summary>
		public virtual ObservationDataBase GetLabelObservationObject(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lInHandle, int lOutHandle)
		{
			ObservationDataBase pData = null;

			if( ParameterExists(bstrScope, bstrParameter) )
				pData = new ObservationDataLabel(bstrLanguageId, bstrScope, bstrParameter, CurrentLanguageID, enAccessType, lInHandle, lOutHandle);

			return pData;
		}

		public virtual ObservationDataBase GetTooltipObservationObject(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lInHandle, int lOutHandle)
		{
			ObservationDataBase pData = null;

			if( ParameterExists(bstrScope, bstrParameter) )
				pData = new ObservationDataTooltip(bstrLanguageId, bstrScope, bstrParameter, CurrentLanguageID, enAccessType, lInHandle, lOutHandle);
	
			return pData;
		}
       
		public virtual ObservationDataBase GetEnumItemObservationObject(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, long lItemIndex, String bstrLanguageId, String bstrScope, int lInHandle, int lOutHandle)
		{
			ObservationDataBase pData = null;

			if( ParameterExists(bstrScope, bstrParameter) )
				pData = new ObservationDataEnumItem(bstrLanguageId, bstrScope, bstrParameter, CurrentLanguageID, enAccessType, lItemIndex, lInHandle, lOutHandle);
	
			return pData;
		}
		public virtual ObservationDataBase GetEnumListObservationObject(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lInHandle, int lOutHandle)
		{
			ObservationDataBase pData = null;

			if( ParameterExists(bstrScope, bstrParameter) )
				pData = new ObservationDataEnumList(bstrLanguageId, bstrScope, bstrParameter, CurrentLanguageID, enAccessType, lInHandle, lOutHandle);

			return pData;
		}
		public virtual ObservationDataBase GetHelpTopicObservationObject(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, int lInHandle, int lOutHandle)
		{
			ObservationDataBase pData = null; 

			if( ParameterExists(bstrScope, bstrParameter) )
				pData = new ObservationDataHelpTopic(bstrLanguageId, bstrScope, bstrParameter, CurrentLanguageID, enAccessType, lInHandle, lOutHandle);
	
			return pData;
		}
		public virtual ObservationDataBase GetValidEnumListObservationObject(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, bool bUseLegends, int lInHandle, int lOutHandle)
		{
			ObservationDataBase pData = null;
				
			if( ParameterExists(bstrScope, bstrParameter) )
				pData = new ObservationDataValidEnumList(bstrLanguageId, bstrScope, bstrParameter, CurrentLanguageID, enAccessType, bUseLegends, lInHandle, lOutHandle);

			return pData;
		}
		/// <summary>
		/// Reads a reserved parameter from a reserved scope with static access, and skips the
		/// existence check the other factories make.
		/// </summary>
		public virtual ObservationDataBase GetHelpFileObservationObject(int hModuleHandle, String bstrLanguageId, int lInHandle, int lOutHandle)
		{
			return new ObservationDataLabel(bstrLanguageId, "__LABEL_MODULE_PARAMETERS", "__LABEL_MODULE_PARAM_HELPFILE_FREF", CurrentLanguageID, enumSDKAccessType.DDSDK_STATIC_ACCESS, lInHandle, lOutHandle);
		}
		public virtual ObservationDataBase GetCurrentEnumItemObservationObject(int hModuleHandle, enumSDKAccessType enAccessType, String bstrParameter, String bstrLanguageId, String bstrScope, bool bUseLegends, int lInHandle, int lOutHandle)
		{
			ObservationDataBase pData = null;
				
			if( ParameterExists(bstrScope, bstrParameter) )
				pData = new ObservationDataCurrentEnumItem(bstrLanguageId, bstrScope, bstrParameter, CurrentLanguageID, enAccessType, bUseLegends, lInHandle, lOutHandle);

			return pData;
		}
		#endregion

		#region methods
		/// <summary>
		/// Observation handles share one counter across all modules and start at 1. The lock is on
		/// this object, not on either table.
		/// </summary>
		private int GetNextHandle()
		{
			int lRet;
			lock(this)
			{
				_LastVariableIndex++;
				lRet = _LastVariableIndex;
			}
			return lRet;
		}
		/// <summary>
		/// Checks if a parameter exists INDEPENDENT OF ANY LANGUAGE!
		/// </summary>
		/// <param name="strScope"></param>
		/// <param name="strParameter"></param>
		/// <returns></returns>
		protected bool ParameterExists(string strScope, string strParameter)
		{
			bool bRet = false;

			// A named scope other than "GLOBAL" is tried first. A null, empty or "GLOBAL" scope
			// goes straight to the "GLOBAL" lookup.
			if( strScope != null && strScope.Length > 0 && (_cstrDefaultScope != strScope) && (null != _DianavLoc.GetParameterData(_cstrDefaultLanguage, strScope, strParameter)))
				bRet = true;
			
			if((!bRet) && (null != _DianavLoc.GetParameterData(_cstrDefaultLanguage, _cstrDefaultScope, strParameter)))
				bRet = true;

			return bRet;
		}
		#endregion
	}

	/// <summary>
	/// Pairs an attached module's callback with its handle. Detach sets Callback to null before the
	/// entry leaves the table.
	/// </summary>
	public class ModuleData
	{
		private ISDKLabelModuleCB _Callback;
		private int _hModule;

		public ISDKLabelModuleCB Callback { get{return _Callback;} set{_Callback = value;} }
		public int ModuleHandle { get{ return _hModule; } }

		public ModuleData(ISDKLabelModuleCB pLabelModuleCB, int hModule)
		{
			_Callback = pLabelModuleCB;
			_hModule = hModule;
		}
	}

	/// <summary>
	/// One observation of a parameter's text for one module. Construct it, then call Initialize
	/// once before use, then Release once. Release drops every attribute observer and all
	/// references.
	/// </summary>
	public abstract class ObservationDataBase : ISDKObserverCallback
	{
		private ModuleData _pModuleData;
		public ModuleData ModData{ get{ return _pModuleData; } }

		private IParamDataProvider _ParamDataProvider;
		public IParamDataProvider ParamDataProvider { get{ return _ParamDataProvider; } }

		private ISDKManager _SDKManager;
		public ISDKManager SDKManager { get{ return _SDKManager; } }

		private IParamData _ParamData;

		private string _bstrParameter;
		private enumSDKAccessType _enAccessType;
		private string _bstrLanguageId;
		private string _bstrScope;
		private string _bstrCurrentLangId;
		private int _lUpdateHandle;
		private int _lOutHandle;

		private System.Collections.Hashtable _ActiveObservers;

		private string _cstrGlobalScopeName = "GLOBAL";
		private string _cstrDefaultLanguageName = "en";
		private bool _bFallbackStrategy = true;

		public enumSDKAccessType AccessType { get{ return _enAccessType; } }
		public string ParameterName { get{ return _bstrParameter; } }
		public string LanguageId { get{ return _bstrLanguageId; } }
		public string Scope { get{ return _bstrScope; } }
		public int HandleUpdate { get{ return _lUpdateHandle; } }
		public int HandleOut { get{ return _lOutHandle; } }
		public IParamData ParameterData { get{ return _ParamData; } }	

		
		public ObservationDataBase(String bstrLanguageId, String bstrScope, String bstrParameter, string strCurrentLanguage, enumSDKAccessType enAccessType, int lUpdateHandle, int lOutHandle)
		{
			// An empty or null language leaves the field null. That marks the observation as
			// following the current UI language, so OnLanguageChange refreshes it.
			if( bstrLanguageId != null && bstrLanguageId.Length > 0 )
				_bstrLanguageId = bstrLanguageId;

			// An empty scope becomes null, which GetParamData reads as "GLOBAL".
			if( bstrScope == null || bstrScope.Length == 0 )
				_bstrScope = null;
			else
				_bstrScope = bstrScope;

			_bstrParameter = bstrParameter;
			_bstrCurrentLangId = strCurrentLanguage;
			_enAccessType = enAccessType;
			_lUpdateHandle = lUpdateHandle;
			_lOutHandle = lOutHandle;
		}
		internal void Initialize(ModuleData pModuleData, IParamDataProvider pParamDataProvider, ISDKManager pSDKManager)
		{
			_pModuleData = pModuleData;
			_ParamDataProvider = pParamDataProvider;
			_SDKManager = pSDKManager;
			// The texts are resolved here, not in the constructor, because the provider is only
			// known now.
			_ParamData = GetParamData(_bstrLanguageId, _bstrScope, _bstrParameter);

			OnInitialized();
		}
		protected virtual void OnInitialized()
		{
		}
		/// <summary>
		/// Exceptions from derived cleanup are ignored so the observers below are still detached.
		/// The table is taken and cleared under the lock, then detached outside it.
		/// </summary>
		internal void Release()
		{
			try
			{
				OnRelease();
			}
			catch{}

			System.Collections.Hashtable _Clone = null;
			lock(this)
			{
				if( _ActiveObservers != null )
				{
					_Clone = _ActiveObservers.Clone() as System.Collections.Hashtable;
					_ActiveObservers.Clear ();
					_ActiveObservers = null;
				}
			}

			if( _Clone != null)
			{
				foreach( System.Collections.DictionaryEntry de in _Clone )
				{
					SDKObserveData _ObsData = de.Value as SDKObserveData;
					if( _ObsData != null )
					{
						// Each observer is disabled before it is detached.
						_ObsData.Observer.Disable		(_ObsData.ObserverHandle);
						_ObsData.Observer.Detach		(_ObsData.ObserverHandle);
						_ObsData.Release();
					}
				}
			}

			_ParamDataProvider		= null;
			_pModuleData			= null;
			_SDKManager				= null;
			_ParamData				= null;
		}
		/// <summary>
		/// Keeps at most one observer per attribute type. It returns false when that type is
		/// already active, when any lookup gives null, or when any call throws.
		/// </summary>
		protected bool StartObservation(enumSDKStdAttributeObserver enObserverType, int hObserver)
		{
			bool bRet = false;

			bool bExist;
			lock(this)
				bExist = _ActiveObservers == null || !_ActiveObservers.Contains(enObserverType);

			if( bExist )
			{
				int lObsHandle = 0;

				try
				{
					ISDKDDObjectID iOID = _SDKManager.GetObjectID(_enAccessType, _bstrParameter);
					if( iOID != null )
					{
						ISDKObjectObserver iOBO = _SDKManager.GetObjectObserver(iOID);
						if( iOBO != null )
						{
							ISDKObserver iOB = iOBO.GetStdAttributeObserver(enObserverType);
							if( iOB != null )
							{
								// The observer is recorded before Enable so that Release or
								// StopObservation can always find an enabled observer. If Enable
								// throws, the entry stays and is removed later by Release.
								lObsHandle = iOB.Attach(hObserver, (ISDKObserverCallback)this);
								bool bAdded = false;
								lock(this)
								{
									if( _ActiveObservers == null )
										_ActiveObservers = new System.Collections.Hashtable();
									if( !_ActiveObservers.Contains(enObserverType) )
									{
										_ActiveObservers.Add(enObserverType, new SDKObserveData(iOB, lObsHandle));
										bAdded = true;
									}
								}

								if( bAdded )
								{
									iOB.Enable(lObsHandle);

									bRet = true;
								}
								else
									iOB.Detach(lObsHandle);
							}
						}
					}
				}
				catch{}
			}

			return bRet;
		}
		/// <summary>
		/// Returns true only when an active observer of this type was found and disabled, detached
		/// and released without throwing.
		/// </summary>
		protected bool StopObservation(enumSDKStdAttributeObserver enObserverType)
		{
			bool bRet = false;

			SDKObserveData _Data = null;

			lock(this)
			{
				if( _ActiveObservers != null)
				{
					if( _ActiveObservers.Contains(enObserverType) )
					{
						_Data = _ActiveObservers[enObserverType] as SDKObserveData;
						_ActiveObservers.Remove(enObserverType);
					}
				}
			}

			if( _Data != null )
			{
				try
				{
					_Data.Observer.Disable		(_Data.ObserverHandle);
					_Data.Observer.Detach		(_Data.ObserverHandle);
					_Data.Release();
					bRet = true;
				}
				catch{}
			}

			return bRet;
		}
		protected virtual void OnParamDataChange(IParamData pParamData)
		{
		}
		/// <summary>
		/// Looks for parameters in a fallback oriented strategy.
		/// </summary>
		/// <param name="bstrLanguageId"></param>
		/// <param name="bstrScope"></param>
		/// <param name="bstrParameter"></param>
		/// <returns></returns>
		protected virtual IParamData GetParamData(string bstrLanguageId, string bstrScope, string bstrParameter)
		{
			if( bstrLanguageId == null )
				bstrLanguageId = _bstrCurrentLangId;

			if( bstrScope == null )
				bstrScope = _cstrGlobalScopeName;

			IParamData pData = _ParamDataProvider.GetParameterData(bstrLanguageId, bstrScope, bstrParameter);
			
			if( pData == null && _bFallbackStrategy )
			{
				if( bstrScope != _cstrGlobalScopeName )
					pData = _ParamDataProvider.GetParameterData(bstrLanguageId, _cstrGlobalScopeName, bstrParameter);

				if( pData == null && bstrLanguageId != _cstrDefaultLanguageName )
					pData = _ParamDataProvider.GetParameterData(_cstrDefaultLanguageName, bstrScope, bstrParameter);

				if( pData == null && bstrLanguageId != _cstrDefaultLanguageName 
					&& bstrScope != _cstrGlobalScopeName )
					pData = _ParamDataProvider.GetParameterData(_cstrDefaultLanguageName, _cstrGlobalScopeName, bstrParameter);
			}
						
			return pData;
		}
		protected virtual void OnRelease()
		{
		}
		/// <summary>
		/// Called by the LabelModules to check if a lang-change occured. In this function
		/// it is checked it this object is affected and observers can be called accordingly.
		/// </summary>
		/// <param name="strNewLangId"></param>
		internal virtual void OnLanguageChange(string strNewLangId)
		{
			if( _bstrLanguageId == null )
				RefreshParamData(strNewLangId, _bstrScope, _bstrParameter);
		}
		internal virtual void RefreshParamData(string bstrLanguageId, string bstrScope, string bstrParameter)
		{
			IParamData pData = GetParamData(bstrLanguageId, bstrScope, bstrParameter);

			// Compares references, not contents. OnParamDataChange fires whenever the provider
			// returns a different object, including a change to or from null.
			if( pData != _ParamData )
			{
				_ParamData = pData;
				OnParamDataChange(_ParamData);
			}
		}

		#region ISDKObserverCallback Members

		/// <summary>
		/// Receives attribute observer notifications. The base class ignores them, and derived
		/// types override this to react.
		/// </summary>
		public virtual void Update(int hObserver, object varNewValue)
		{
		}

		#endregion
	}
}
