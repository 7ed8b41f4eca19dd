#define USE_LOCKING


using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using SDKTYPELIBLib;



namespace CWGenericSDKModule
{
	public class CWBaseGUILinkLabel : IXPComponent, ISDKLabelModuleCB
	{
		#region Enumerations

		private enum enumLabelModuleObserver
		{
			Tooltip,
			HelpFile,
			HelpTopic
		};

		#endregion

		#region Memeber Variable

		private const int _ciInvalidHandler = -1;

        public const string _cstrInitStringKeyHelpApplication = "HelpApplication";
		public const string _cstrInitStringKeyHelpParameter = "HelpParameter";
		public const string _cstrInitStringPatternHelpApplication = "[HELPAPPLICATION]";
		public const string _cstrInitStringPatternHelpFilePathName = "[HELPFILEPATHNAME]";
		public const string _cstrInitStringPatternHelpMenuId = "[HELPMENUID]";
		public const string _cstrInitStringPatternHelpTopic = "[HELPTOPIC]";
		public const string _cstrDefaultHelpApplication = "IExplore.exe";
		public const string _strDefaultHelpMenuId = "/Dummy";
		public const string _cstrAnchorsValueID = "EQTOID";
		public const string _cstrAnchorsValueTopic = "EQTOHELPTOPIC";
		public const string _cstrDefaultTopicSeparator = "#";
		private const string _cstrHelpParameterSeparator = "\\";
		public const string _cstrGlobalScope = "GLOBAL";

		private const string _cstrComponentIdToolTip = "CWBaseGUIToolTip";
		private const string _cstrComponentIdLinkLabel = "CWBaseGUILinkLabel";
		private const string _cstrRegExpression1 = @"^(.*)_\d+\s*$";
		private const string _cstrRegExpression2 = "$1";

		private CWBaseSDKControl _ParentControl        = null;
		private ISDKManager _SDKManager                = null;
		private ISDKLabelModule _SDKLabelModule        = null;
		private int _iLabelModuleHandle				= _ciInvalidHandler;
		private string _strCurrentLanguage			= String.Empty;
		private IXPComponentManager _ComponentManager		= null;
		private string _strVariableNameForLabel		= null;
		private string _strVariableNameForToolTip	= null;
		private int _iTooltipObserverHandle			= _ciInvalidHandler;
		private int _iHelpFileObserverHandle		= _ciInvalidHandler;
		private int _iHelpTopicObserverHandle		= _ciInvalidHandler;
		private CWBaseGUIToolTip _ctrlToolTip		= null;
		private LinkLabel _ctrlLinkLabel			= null;
		private string _strHelpFileName				= String.Empty;	
		private string _strHelpTopic				= String.Empty;
		private CSDKLabelModuleCBWrapper _SDKLabelModuleCBWrapper = null;

        private object _oSyncAccess = null;
		
		#endregion

		#region Construction

		public CWBaseGUILinkLabel(	CWBaseSDKControl ParentControl,
									LinkLabel ctrlLinkLabel,
									string strVariableNameForLabel,
									string strVariableNameForValue,
									string strVariableNameForToolTip)
		{
			if (ParentControl == null)
			{
				throw(new Exception("CWBaseGUILinkLabel doesn't make sense without reference to parent control\n"));
			}

			if (ctrlLinkLabel == null)
			{
				throw(new Exception("CWBaseGUILinkLabel doesn't make sense without referencing any control\n"));
			}

			_ParentControl					= ParentControl;
			_ctrlLinkLabel					= ctrlLinkLabel;				
			_strVariableNameForLabel		= strVariableNameForLabel;
			_strVariableNameForToolTip		= strVariableNameForToolTip;

			_SDKLabelModuleCBWrapper = new CSDKLabelModuleCBWrapper(ParentControl, this);

            _oSyncAccess = new object();
		}
		#endregion

		#region Public properties

        public string LabelID
        {
            get
            {
                return _strVariableNameForLabel;
            }
        }
		#endregion

		#region Public operations
		
		public virtual bool Initialize(	IXPComponentManager pComponentManager,
										ISDKManager pManager, 
										ISDKLabelModule pLabelModule,
										string strCurrentLanguage)
		{
			bool bRetVal = false;

			try
			{
				_SDKManager			= pManager;
				_ComponentManager	= pComponentManager;
				_strCurrentLanguage = strCurrentLanguage;
				_SDKLabelModule		= pLabelModule;

				if (_SDKLabelModule != null)
				{
					_iLabelModuleHandle = _SDKLabelModule.Attach(_SDKLabelModuleCBWrapper, _cstrComponentIdLinkLabel);
				}

				_ctrlLinkLabel.MouseHover   += new System.EventHandler(this._ctrlLinkLabel_MouseHover);
				_ctrlLinkLabel.MouseLeave   += new System.EventHandler(this._ctrlLinkLabel_MouseLeave);
				_ctrlLinkLabel.LinkClicked  += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._ctrlLinkLabel_LinkClicked);

				/// 
				/// set font
				/// 
				API.NONCLIENTMETRICS ncm = new API.NONCLIENTMETRICS();
				ncm.cbSize = Marshal.SizeOf(typeof(API.NONCLIENTMETRICS));

				try
				{
					if (API.SystemParametersInfo(API.SPI_GETNONCLIENTMETRICS, ncm.cbSize, ref ncm, 0))
					{
						_ctrlLinkLabel.Font = Font.FromLogFont(ncm.lfMenuFont);
					}
				}
				catch(Exception exc)
				{
					CWLog.Log("exception: " + exc.ToString());		    
				}

				_ctrlToolTip = new CWBaseGUIToolTip(_ParentControl, _strVariableNameForLabel, _strVariableNameForToolTip);
				if (_ComponentManager != null)
				{
					_ComponentManager.AddComponent(_cstrComponentIdToolTip, _ctrlToolTip);
				}

				StartLabelObservation();

				bRetVal = true;
			}
			catch(Exception exc) 
			{
	            CWLog.Log("exception: " + exc.ToString());		    
				Release();
			}

			return bRetVal;
		}

		public virtual void Release()
		{
			((ISDKLabelModuleCB) this).ReleaseLabelModule();

            if (_SDKLabelModuleCBWrapper != null)
            {
                _SDKLabelModuleCBWrapper.Dispose();
                _SDKLabelModuleCBWrapper = null;
            }

			if (_ctrlLinkLabel != null)
			{
				_ctrlLinkLabel.MouseHover	-= new System.EventHandler(this._ctrlLinkLabel_MouseHover);
				_ctrlLinkLabel.MouseLeave	-= new System.EventHandler(this._ctrlLinkLabel_MouseLeave);
				_ctrlLinkLabel.LinkClicked  -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._ctrlLinkLabel_LinkClicked);
				_ctrlLinkLabel				 = null;
			}

			if (_ctrlToolTip != null)
			{
				if (_ComponentManager != null)
				{
					_ComponentManager.RemoveComponent(_cstrComponentIdToolTip);
				}
				_ctrlToolTip = null;
			}

			_SDKManager       = null;
			_ComponentManager = null;
            _oSyncAccess      = null;
		}

		public virtual void OnLanguageIDChange(string strLangID)
		{
			StopLabelObservation();

			_strCurrentLanguage = strLangID;

			StartLabelObservation();
		}

		#endregion

		#region Event Handlers

		private void _ctrlLinkLabel_MouseHover(object sender, EventArgs e)
		{
			if (_ctrlToolTip != null)
			{
				_ctrlToolTip.ActivateToolTip(_ctrlLinkLabel, true);
			}
		}

		private void _ctrlLinkLabel_MouseLeave(object sender, EventArgs e)
		{
			if (_ctrlToolTip != null)
			{
				_ctrlToolTip.ActivateToolTip(null, false);
			}
		}

		private void _ctrlLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
	        System.Threading.Monitor.Enter(this._oSyncAccess);

#if USE_LOCKING
			try
			{
#endif
				bool bPrivate = false;
				
				if ((_SDKManager is ISDKUserInteraction))
				{
					 bPrivate = ((ISDKUserInteraction)_SDKManager).PrivateDialogEnabled();
				}

				if(bPrivate == true)
				{
					String strHelpApplication = _ParentControl.GetInitParameter(_cstrInitStringKeyHelpApplication);
					if (strHelpApplication != null)
					{
						strHelpApplication = strHelpApplication.Replace(_cstrInitStringPatternHelpApplication, _cstrDefaultHelpApplication);
					}
					else
					{
						strHelpApplication = _cstrDefaultHelpApplication;
					}

					String strHelpParameter = String.Empty;
					String strArgument = String.Empty;
		
					if (_SDKManager != null)
					{
						ISDKDDInformation SDKDDInformation = 
						(ISDKDDInformation)_SDKManager.DDInformation;
						if (SDKDDInformation != null)
						{
							strArgument = SDKDDInformation.DataPath;
						}
					}
		
					String strHelpFileNameTopic = String.Empty;
					if (strArgument != String.Empty)
					{
						strHelpFileNameTopic = strArgument + @"\" + _strHelpFileName;
					}
					else
					{
						strHelpFileNameTopic = _strHelpFileName;
					}

					if (_strHelpTopic == String.Empty)
					{
						strHelpParameter = strHelpFileNameTopic;
					}
					else
					{	
						strHelpParameter = _ParentControl.GetInitParameter(_cstrInitStringKeyHelpParameter);
						if (strHelpParameter != null)
						{
							strHelpParameter = strHelpParameter.Replace(_cstrInitStringPatternHelpFilePathName, strHelpFileNameTopic);
							strHelpParameter = strHelpParameter.Replace(_cstrInitStringPatternHelpMenuId, _strDefaultHelpMenuId);
							strHelpParameter = strHelpParameter.Replace(_cstrInitStringPatternHelpTopic, _strHelpTopic);
						}
						else
						{
                            String strHelpTopic = System.Text.RegularExpressions.Regex.Replace(_strHelpTopic, _cstrRegExpression1, _cstrRegExpression2);

							strHelpParameter = strHelpFileNameTopic + _cstrDefaultTopicSeparator + strHelpTopic;
						}
					}

					if (strHelpParameter != String.Empty)
					{
						try
						{
							if (strHelpApplication != String.Empty)
							{
								System.Diagnostics.Process.Start(strHelpApplication, strHelpParameter);
							}
							else
							{
								System.Diagnostics.Process.Start(strHelpParameter);
							}
						}
						catch (Exception exc)
						{
							CWLog.Log("exception: " + exc.ToString());		    
							if (_SDKManager is ISDKUserInteraction)
							{	
								(_SDKManager as ISDKUserInteraction).ErrorMessage(_cstrComponentIdLinkLabel, exc.ToString());
							}	
						}
					}
				}

				_ctrlLinkLabel.LinkVisited = true;
#if USE_LOCKING
			}
			finally
			{
				System.Threading.Monitor.Exit(this._oSyncAccess);
			}
#endif
		}

		#endregion

		#region ISDKLabelModuleCBInterface
			
		void ISDKLabelModuleCB.ReleaseLabelModule()
		{
			if (_SDKLabelModule != null)
			{
				StopLabelObservation();
				_SDKLabelModule.Detach(_iLabelModuleHandle);
				_iLabelModuleHandle = _ciInvalidHandler;
				
				_SDKLabelModule = null;
			}
		}

		void ISDKLabelModuleCB.Update(int hHandle, string strCurrentLabel)
		{
			switch ((enumLabelModuleObserver)hHandle)
			{
				case enumLabelModuleObserver.Tooltip:
					UpdateLabel(ref strCurrentLabel);
					if (_ctrlLinkLabel != null)
					{
						_ctrlLinkLabel.Text = strCurrentLabel;
					}
					break;
				case enumLabelModuleObserver.HelpFile:
					_strHelpFileName = strCurrentLabel;
					break;
				case enumLabelModuleObserver.HelpTopic:
					_strHelpTopic = strCurrentLabel;
					break;
			}
		}

		#endregion

		#region Operations

		public virtual void UpdateLabel(ref string label)
		{
			if (label == null)
			{
				label = String.Empty;
			}

			if (label != String.Empty)
			{
				label = label + ":";
			}
		}

		private void StartLabelObservation()
		{
			if (_SDKLabelModule != null)
			{
				_SDKLabelModule.StartLabelObservation(_iLabelModuleHandle,
													  enumSDKAccessType.SDK_DDI,
													  _strVariableNameForLabel,
													  _strCurrentLanguage,
													  _cstrGlobalScope,
													  (int) enumLabelModuleObserver.Tooltip,
													  out _iTooltipObserverHandle);

				ISDKLabelModule2 SDKLabelModule2 = (_SDKLabelModule as ISDKLabelModule2);
				if(SDKLabelModule2 != null)
				{
					SDKLabelModule2.StartHelpFileObservation(_iLabelModuleHandle,
															 _strCurrentLanguage,
															 (int) enumLabelModuleObserver.HelpFile,
															 out _iHelpFileObserverHandle);

					SDKLabelModule2.StartHelpTopicObservation(_iLabelModuleHandle,
															  enumSDKAccessType.SDK_DDI,
															  _strVariableNameForLabel,
															  _strCurrentLanguage,
															  _cstrGlobalScope,
															  (int) enumLabelModuleObserver.HelpTopic,
															  out _iHelpTopicObserverHandle);
				}
				else
				{
					_strHelpFileName = String.Empty;
					_strHelpTopic = _strVariableNameForLabel;
				}
			}
		}

		private void StopLabelObservation()
		{
			if (_SDKLabelModule != null)
			{
				if (_iTooltipObserverHandle != _ciInvalidHandler)
				{
					_SDKLabelModule.StopObservation(_iTooltipObserverHandle);
					_iTooltipObserverHandle = _ciInvalidHandler;
				}

				if (_iHelpFileObserverHandle != _ciInvalidHandler)
				{
					_SDKLabelModule.StopObservation(_iHelpFileObserverHandle);
					_iHelpFileObserverHandle = _ciInvalidHandler;
				}

				if (_iHelpTopicObserverHandle != _ciInvalidHandler)
				{
					_SDKLabelModule.StopObservation(_iHelpTopicObserverHandle);
					_iHelpTopicObserverHandle = _ciInvalidHandler;
				}
			}
		}
		#endregion
	}
}
