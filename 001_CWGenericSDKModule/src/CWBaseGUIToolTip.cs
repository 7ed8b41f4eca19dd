/*
 * Shows a Win32 tooltip window over a parent control. Its text arrives through label-module
 * callbacks, and when a machine-wide registry flag is set, a variable-name line is appended.
 * Initialize attaches to the label module through a callback wrapper and starts tooltip
 * observation. Update then stores each received text in _strToolTipText, which ActivateToolTip
 * reads when it builds the window. A language change stops and restarts the observation, and
 * Release detaches, disposes the wrapper and destroys any open window.
 */
using System;
using Microsoft.Win32;

namespace CWGenericSDKModule
{
	public class CWBaseGUIToolTip : System.Windows.Forms.NativeWindow, IXPComponent, SDKTYPELIBLib.ISDKLabelModuleCB
	{
		private const string _cRegistryKeyForShowVariableName	=	@"SOFTWARE\DDConverter\EDD";
		private const string	_cRegistryItemForShowVariableName	=	@"ShowVariableName";

		/// <summary>
		/// Cache for the registry flag. The Set field records that a read was done, so later calls
		/// skip the registry even when that read failed.
		/// </summary>
		private bool						_bRequestToShowVariableNameInToolTip	=	false;
		private bool						_bRequestToShowVariableNameInToolTipSet	=	false;
		/// <summary>
		/// Passed to TTM_SETMAXTIPWIDTH as the tip's maximum width, so longer text wraps onto
		/// further lines.
		/// </summary>
		private const int		_ciMaxTTTLength			=	270;

		private SDKTYPELIBLib.ISDKManager		_SDKManager			=	null;
		private SDKTYPELIBLib.ISDKLabelModule	_SDKLabelModule		=	null;
		private int								_iLabelModuleHandle	=	-1;
		// the language when the ISDKLabelModule is created with attach function 
		private string							_strCurrentLanguage	=	"";

		// observer: 0 is tooltip for entire control
		private enum OBSERVER
		{
			VAR_TOOLTIP,
			_MAX_
		}
		// below is the var used in attachtooltip handle
		// attach handle for Tooltip observation is received when tooltip classId is monitered
		private int		_iAttachToolTipHandle						= -1;
		private string  _strToolTipText								= null;
		private string	_strVariableNameForLabel					= null;
		private string	_strVariableNameForToolTip					= null;
		private	CSDKLabelModuleCBWrapper			_SDKLabelModuleCBWrapper		=	null;

		public CWBaseGUIToolTip(CWBaseSDKControl ParentControl, string strVariableNameForLabel, string strVariableNameForToolTip)
		{
			_strVariableNameForLabel		=	strVariableNameForLabel;
			_strVariableNameForToolTip		=	strVariableNameForToolTip;
			_SDKLabelModuleCBWrapper		=	new CSDKLabelModuleCBWrapper(ParentControl, this);
		}

		public bool ShowVariableNameInToolTip()
		{
			bool	result		=	false;
			if (_bRequestToShowVariableNameInToolTipSet) return _bRequestToShowVariableNameInToolTip;
			try
			{
				RegistryKey k = Registry.LocalMachine.OpenSubKey(_cRegistryKeyForShowVariableName);
				object o = k.GetValue(_cRegistryItemForShowVariableName);
				k.Close();
				// Any nonzero value turns the variable line on. A missing value or any failure
				// leaves it off, and the outcome is cached below either way.
				if (o != null && Convert.ToInt32(o) != 0)
				{
					result	=	true;
				}
			}
			catch (Exception e)
			{
				CWLog.Log( String.Format("exception: {0}", e.ToString()) );
			}
			_bRequestToShowVariableNameInToolTipSet		= true;
			_bRequestToShowVariableNameInToolTip		= result;
			return result;
		}

		// formulate tooltip based on modified tooltip text
		// we do it a non-durable way avoid that registry is read frequently
		private string CompleteToolTipText()
		{
			// With text "Range" and the flag set, this yields "Range\n\nVariable: " plus the label
			// variable name. With no text yet, only the variable line remains; with neither, the
			// result is empty.
			string	result	=	_strToolTipText != null ? _strToolTipText : string.Empty;
			if (ShowVariableNameInToolTip())
			{
				if( result != string.Empty )
				{
					result	+=	"\n\n";
				}
				result		+=	"Variable: " + _strVariableNameForLabel;
			}
			return result;
		}

		// show or dismiss tooltip
		public bool ActivateToolTip(System.Windows.Forms.Control ctrlParent, bool bShow)
		{
			bool	bResult		=	false;
			try
			{
				// Any earlier tooltip window is destroyed first, so each call shows at most one
				// window and a call with bShow false simply hides it.
				DestroyHandle();
				if (bShow)
				{
					string	strToolTipText = CompleteToolTipText();
					// Empty text creates no window, and the method returns false.
					if (strToolTipText != string.Empty)
					{
						System.Windows.Forms.CreateParams createparams = new System.Windows.Forms.CreateParams();
						createparams.ClassName	=	"tooltips_class32";
						createparams.Style		=	unchecked((int)0x80000003);
						createparams.Parent		=	ctrlParent.Handle;
		
						this.CreateHandle(createparams);
						API.SetWindowPos(Handle, API.HWND_TOPMOST, 0,0,0,0,0x0013);
		
						API.TOOLINFO tw = new API.TOOLINFO();
						tw.cbSize		=	System.Runtime.InteropServices.Marshal.SizeOf(tw);
						tw.uFlags		=	0x0110;
						tw.hwnd			=	ctrlParent.Handle;
						tw.lpszText		=	strToolTipText;
						API.GetClientRect(ctrlParent.Handle, ref tw.rect);
		
						// The TOOLINFO is copied into unmanaged memory because SendMessage takes
						// its address. The same block is reused for TTM_TRACKACTIVATE.
						IntPtr	ptr	=	System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(tw));
						bool	bMarshalled	=	false;
						try
						{
							System.Runtime.InteropServices.Marshal.StructureToPtr(tw, ptr, false);
							bMarshalled		=	true;
		
							API.SendMessage(Handle, API.TTM_ADDTOOLW, 0, ptr);
							tw = (API.TOOLINFO)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(API.TOOLINFO));
	
							API.SendMessage( Handle, API.TTM_SETMAXTIPWIDTH, 0, new IntPtr(_ciMaxTTTLength));
							API.SendMessage( Handle, API.TTM_TRACKACTIVATE, 1, ptr);
						}
						finally
						{
							// DestroyStructure frees the unmanaged copy of lpszText that
							// StructureToPtr allocated, so it runs only after that copy succeeded.
							// The block itself is freed in every case.
							if (bMarshalled)
							{
								System.Runtime.InteropServices.Marshal.DestroyStructure(ptr, typeof(API.TOOLINFO));
							}
							System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
						}
						bResult			=	true;
					}
				}
				else
				{
					bResult			=	true;
				}
			}
			catch (Exception e)
			{
				CWLog.Log( String.Format("exception: {0}", e.ToString()) );
			}
			return bResult;
		}

		// implement interface IXPComponent
		bool IXPComponent.Initialize(IXPComponentManager pComponentManager, SDKTYPELIBLib.ISDKManager pManager, SDKTYPELIBLib.ISDKLabelModule pLabelModule, string strCurrentLanguage)
		{
			bool	result	=	false;
			try
			{
				_SDKManager			= pManager;
				_strCurrentLanguage	=	strCurrentLanguage;

				_SDKLabelModule = pLabelModule;
				if(_SDKLabelModule != null)
				{
					_iLabelModuleHandle = _SDKLabelModule.Attach(_SDKLabelModuleCBWrapper, "CWBaseGUILinkLabel");
				}
				// Observation starts only if the attach above produced a non-negative handle;
				// otherwise StartLabelObservation does nothing.
				StartLabelObservation ();
				result		=	true;
			}
			catch (Exception e)
			{
				CWLog.Log(String.Format("exception: {0}", e.ToString()) );
			}
			return result;
		}

		void IXPComponent.Release()
		{
			((SDKTYPELIBLib.ISDKLabelModuleCB)this).ReleaseLabelModule();
			if (_SDKLabelModuleCBWrapper != null)
			{
				_SDKLabelModuleCBWrapper.Dispose();
				_SDKLabelModuleCBWrapper	=	null;
			}
			DestroyHandle();
			_SDKManager = null;
		}

		void IXPComponent.OnLanguageIDChange(string strLangID)
		{
			// Stopping first ends the old observation before a new one is started under the new
			// language.
			StopLabelObservation();
			_strCurrentLanguage		=	strLangID;
			StartLabelObservation();
		}
		
		// implement interface SDKLabelModuleCB
		void SDKTYPELIBLib.ISDKLabelModuleCB.ReleaseLabelModule()
		{
			if ( _SDKLabelModule != null && _iLabelModuleHandle >= 0 )
			{
				// Observation is stopped before detaching. Resetting the handle to -1 turns later
				// Start and Stop calls into no-ops.
				StopLabelObservation();
				_SDKLabelModule.Detach(_iLabelModuleHandle);
				_iLabelModuleHandle = -1;
			}
			_SDKLabelModule		=	null;
		}

		void SDKTYPELIBLib.ISDKLabelModuleCB.Update(int hHandle, string strCurrentLabel)	// the methods gets context of the label
		{
			try
			{
				// we are only interested in tooltip
				switch ((OBSERVER)hHandle)
				{
					// Only observer 0 is handled. A null label is stored as empty, so
					// CompleteToolTipText gets no null from this path.
					case OBSERVER.VAR_TOOLTIP:
						_strToolTipText	=	strCurrentLabel == null ? string.Empty : strCurrentLabel;					
						break;

					default:
						break;
				}
			}
			catch (Exception e)
			{
				CWLog.Log( String.Format("exception: {0}", e.ToString()) );
			}
		}
		
		// a mandatory command to start the process of getting value
		private void StartLabelObservation()
		{
			if (_SDKLabelModule != null && _iLabelModuleHandle >= 0)
			{
				// The returned handle is kept in _iAttachToolTipHandle so StopLabelObservation can
				// end this observation later.
				_SDKLabelModule.StartTooltipObservation(_iLabelModuleHandle, SDKTYPELIBLib.enumSDKAccessType.ACT_LOCAL, _strVariableNameForToolTip, _strCurrentLanguage, "GLOBAL", 0, out _iAttachToolTipHandle);
			}
		}

		private void StopLabelObservation()
		{
			if (_SDKLabelModule != null && _iLabelModuleHandle >= 0 && _iAttachToolTipHandle >= 0)
			{
				_SDKLabelModule.StopObservation(_iAttachToolTipHandle);
				_iAttachToolTipHandle = -1;
			}
		}
	}
}
