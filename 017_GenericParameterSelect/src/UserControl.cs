/*
 * Hosts a COM-visible WinForms control that first shows a link label with a ">>" button and, once
 * started, expands into a framed tab control. Each tab is built from one child of a configured
 * main menu. Start-up is a chain of callbacks: both handle creation and OnInitialized must happen,
 * then the structure module is requested asynchronously. Observers then deliver the main menu, the
 * four-variable config menu, and that menu's access and module values. When both values are known,
 * label components are registered and the tabs are created on the next layout. Size is negotiated
 * through ISTDGUIModuleLayout, and every state change triggers a relayout and writes an
 * expanded/minimized status back to the config menu.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using Microsoft.Win32;			// Registry-Zugriffe
using STDGUITYPELIBLib;			// MIDL-Daten
using System.Runtime.InteropServices;	// COMVisible



namespace GenericParameterSelect
{
	/// <summary>
	/// This Control illustrates usage of some of the many SDK user-interface (GUI) interfaces.
	/// <para>Usage: Handling of dynamic control-size to the GUI's layout.</para>
	/// <para>Usage: Handling of Labels accordingly to GUIs language-settings.</para>
	/// <para>Usage: Creation and dynamical use of a Tab-Control, with each Tab representing one user-menu, and some buttons to configure the controls behaviour.</para>
	///	</summary>
	[ComVisible(true)]
	public class UserControl : CWGenericSDKModule.CWBaseSDKControl, CWGenericSDKModule.IXPLabelModuleObserverCallback, CWGenericSDKModule.IXPObserverCallback, ISTDGUIModuleLayout, CWGenericSDKModule.IXPAsyncStatusCallback, TabManagerCB, CWGenericSDKModule.IXPComponent, IParameterSelectAccess
	{
		#region Internal Decl
		
		/// <summary>
		/// Internal Constants - GUI-Layout-Spacing-Configuration.
		/// </summary>
		const int	_ciYCtrlOffsetButton = 0;				//Pos-Correction for Button
		/// <summary>
		/// Label offsets are applied in SetLayout to every state, placing the label 5 pixels down
		/// and 2 pixels left of the control origin.
		/// </summary>
		const int	_ciXCtrlOffsetLabel = -2;				//Pos-Correction for Label
		const int	_ciYCtrlOffsetLabel = 5;				//Pos-Correction for Label
		/// <summary>
		/// Inserted between label, value and unit widths both when sizing this control in SetLayout
		/// and when splitting widths in GetDimension.
		/// </summary>
		const int	_cixCtrlSpacing = 5;					//Pixel spacing between controls
		const int	_ciYCtrlMinHeight = 23;					//Minimum controls height
		const int	_cButtonMinWidth	= 30;				//Minimum button width
		
		/// <summary>
		/// Added to the group box width and height in GetDimension while in Select state, so the
		/// framework reserves a little more than the frame itself.
		/// </summary>
		const int	_cixCtrlGridSize	= 8;					//Pixel-Size to which controls are sizes are adjusted

		const int	_ciXSelectViewWidth = 550;					//Dimension of SelectControl
		const int	_ciXSelectViewHeight = 450;					//Dimension of SelectControl

		/// <summary>
		/// Passed to GetSystemMetrics in Label_TextChanged and doubled, so the label width covers
		/// the border on both sides of the measured text.
		/// </summary>
		const int	_ciSmCxEdge = 45;						//System metric index of the 3D-border width


		/// <summary>
		/// Labels end with this char
		/// </summary>
		const string	_csLabelEnd = ":";


		//CFG - required Init-Parameters of the Control.
		//ModuleId
		public const string _csModuleId = "ParSelCtrl";			//Component-Id of the Control for Parameter-Select, This Settings allows GenericSDKControls to initialize this one.
		
		//LabelConfiguration
		public const string _csLabelIdScope = "ParameterSelectControl";	//From this scope the labels are taken
		public const string _csLabelIdButtonDefault = "ButtonDefault";	//To show at the button, if there is nothing else to show
		public const string _csLabelIdButtonOk = "ButtonOk";			//To show at ok button when in Select-State
		public const string _csLabelIdButtonCancel = "ButtonCancel";	//To show at cancel button when in Select-State

		//private Const - configuration of the control.
		//Given Init-Parameters
		const string _csInitMainMenu = "MainMenu";			//Next higher Menu. Its childs are the list of possible parameter selections, each child on same level. MainMenuItemList, this MenuItem currently must be configuration by the Tool for the Control instance.
		/// <summary>
		/// DoOnInitialize compares the lower-cased value: "0", "offline" or "false" select offline
		/// access, and every other value selects online.
		/// </summary>
		const string _csInitMainAccess="MainMenuAccess";	//Access of MainMenu, 0=Online, 1=Offline
		/// <summary>
		/// Optional; when absent or empty, DoOnInitialize falls back to _csStructureModule.
		/// </summary>
		const string _csInitStructureModuleID="StructureModuleID";			//StructureModule where to request tree from.
		//Internal CFG - Modules of the Control
		const string _csStructureModule = "StructureModule";	//Component-ID of StructerModule to request at the Project.

		//TabPanelSelect Config Menuitems
		const string _csComponentIdLabel = "GuiLinkLabelChannel";					//Component-ID to register this Component with ComponentManager
		const string _csComponentIdButtonOk = "CompButtonOk";                       //Component-ID to register this Component with ComponentManager
		const string _csComponentIdButtonCancel = "CompButtonCancel";               //Component-ID to register this Component with ComponentManager

		/// <summary>
		/// Handles passed to observers and echoed back as iVariable; DoUpdate and the label
		/// OnUpdate switch on them, so each value must stay distinct.
		/// </summary>
		const int	_ciHdlGetStructureModule = 1;
		const int	_csHdlInitMainMenu = 2;
		const int	_csHdlInitConfigMenu = 3;
		const int	_csHdlInitConfigAccess = 4;
		const int	_csHdlInitConfigModule = 5;
		/// <summary>
		/// The OK and Cancel label handles are registered with the label module in
		/// OnGotConfigMenuVariableValues and OnLanguageIDChange.
		/// </summary>
		const int	_ciHdlButtonOkLabel = 6;
		const int	_ciHdlButtonCancelLabel = 7;
		/// <summary>
		/// ShowCurrentControls registers base + i for main-menu item i, starting at i = 1, so the
		/// first tab uses 101; the label OnUpdate subtracts base + 1 to get the tab index back.
		/// </summary>
		const int	_ciHdlTabHeaderLabelBase = 100; //Tab-index+100 for current language
		const int	_ciHdlTabHeaderLabelEnd = 199;

		/// <summary>
		/// GetUniqueId pre-increments, so the first id handed out is 1000001.
		/// </summary>
		const int	_ciInitialUniqueId = 1000000;

		private System.Windows.Forms.Button buttonOK;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TabControl	  tabControlSelect;

		/// <summary>
		/// WaitStructure is set while the structure module is requested, and ButtonInserted once
		/// config values arrive. ShowCurrentControls turns ButtonInserted into Button after
		/// building tabs. Select is the expanded view, Hidden is held only while OK is executed,
		/// and Error is entered by FatalError.
		/// </summary>
		private enum enumControlState
		{
			ControlStateWaitStructure		= 0,
			ControlStateHidden				= 1,
			ControlStateButtonInserted		= 2,
			ControlStateButton				= 3,
			ControlStateSelect				= 4,
			ControlStateError				= 5,
		}

		/// <summary>
		/// Mirrors the 0/1 status last written to the config menu; Unknown guarantees the first
		/// SwitchState with known access performs a write.
		/// </summary>
		private enum enumControlStatusValue
		{
			ControlStatusUnknown			= -1,
			ControlStatusMinimized			= 0,
			ControlStatusExpanded			= 1,
		}

		public interface WriteParameterValueCB
		{
			bool WriteParameterValue(SDKTYPELIBLib.enumSDKAccessType enSDKAccessType, string strMenu, string strVariable, object oValue);
		}

		/// <summary>
		/// Overwritten with WaitStructure by DoOnInitialize before any structure request.
		/// </summary>
		enumControlState	_enControlState	= enumControlState.ControlStateButton;
		
		/// <summary>
		/// TabPageSelect objects in main-menu order (item i at index i-1), so a tab id is also its
		/// index here; null until the first ButtonInserted layout.
		/// </summary>
		System.Collections.ArrayList tabPages = null;
		private System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.LinkLabel linkLabelConfigure;
		private System.Windows.Forms.GroupBox groupBoxFrame;

		private ISTDGUIModuleLayoutCB			_pModuleLayoutCB = null;		//Interface-Pointer of CB given from framework. Used when something happens that requires a new layout call.

		private CWGenericSDKModule.CWSingleObserver	_ObserverMainMenu = null;						//The configured main-menu
		private SDKSTRUCTURELib.IStructure			_ISDKStructureModule = null;	//Pointer to Structure Element
		

		//GUI-Configuration
		int				_iControlParamLabelTextWidth = 0;		//Width

		//Configuration
		SDKTYPELIBLib.enumSDKAccessType	_enMainAccess = SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline;	//Holds access to MainMenuItem on Which Tabs are based

		/// <summary>
		/// Item 0 is the config menu; items 1..n each become one tab.
		/// </summary>
		ObsMenuItemArray				_ObsMainMenuArray = null;			//Structure of MainMenu 1 Level [ControlID, {TabName...}...]
		

		CWGenericSDKModule.CWSingleObserver	_ObserverConfigMenu = null;							//The Control COnfig-Menu (enable/disable, visibility, status)
		/// <summary>
		/// Must hold exactly four variables, read by position: access, module, control and status.
		/// </summary>
		ObsMenuItemArray				_ObsConfigMenuArray = null;			//Structure of ConfigMenu 1 Level [MenuID,[VariableId...]...]
		CWGenericSDKModule.CWSingleObserver	_ObserverConfigMenuAccess = null;					//Observer of ConfigMenu.AccessVariable.

		CWGenericSDKModule.CWSingleObserver	_ObserverConfigMenuModule = null;					//Observer of ConfigMenu.Module.

		string _sConfigMenuId = "";						//Config Menu Id read from configuration InitParam
		string _sConfigMenuAccessId = "";				//Config Menu Id read from observed configuration node
		string _sConfigMenuModuleId = "";				//Config Menu Id read from observed configuration node
		string _sConfigMenuControlId ="";				//Config Menu Id read from observed configuration node
		string _sConfigMenuStatusId  = "";				//Config Menu Id read from observed configuration node
		
		/// <summary>
		/// -1 marks "not read yet": SwitchState skips the status write and OnGotConfigMenuModule
		/// defers the final step until OnGotConfigMenuAccess sets it.
		/// </summary>
		SDKTYPELIBLib.enumSDKAccessType		_enDDAccess = (SDKTYPELIBLib.enumSDKAccessType)(-1);	//Data Dictionary access type for most DD-Config access

		//Results
		string								_sConfigMenuModuleIdValue = null;				//Read from ConfigMenu if configured. Holds the BaseID of Tab and the root-node of each Tab.Tree

		//Status
		enumControlStatusValue _enControlStatusValue = enumControlStatusValue.ControlStatusUnknown;

		string	_sCurrentLangID = "en";	//Initial LanguageId

		GuiLinkLabelChannel _GUILinkLabelChannel =null;

		#endregion

		#region Init/De-Init

		/// <summary>
		/// HandleCreated is hooked before InitializeComponent so the handle event cannot be missed;
		/// the handler only proceeds once OnInitialized has also run.
		/// </summary>
		public UserControl(): base (true)
		{
			this.HandleCreated += new EventHandler(UserControl_HandleCreated);

			InitializeComponent();
			SetLabelText("Initializing ... ");
		}

		private int _iNextUniqueId = _ciInitialUniqueId;
		private object _oUniqueIdLock = new object();
		/// <summary>
		/// Thread-safe counter: the increment runs under its own lock, so concurrent callers get
		/// distinct ids.
		/// </summary>
		public int GetUniqueId()
		{
			int rc=0;

			lock(_oUniqueIdLock) //Prevent Modification while reading.
			{
				rc = ++_iNextUniqueId;
			}

			return rc;
		}

		/// <summary>
		/// Treats a null and an empty init parameter alike as missing.
		/// </summary>
		private bool InitParameterExists(string parText)
		{
			if ( GetInitParameter( parText )!= null  && GetInitParameter( parText ).Length > 0 )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Reports a missing parameter through FatalError, which also switches the control into
		/// Error state.
		/// </summary>
		private bool CheckParameter( string parText )
		{
			if ( InitParameterExists(parText) )
				return true;
			else
			{
				FatalError( "Init Parameter (" + parText + ") missing!");
				return false;
			}
		}

		/// <summary>
		/// These two flags, guarded by _startObserverLock, let DoOnInitialize run from whichever of
		/// OnInitialized and HandleCreated happens second; the handle must exist before BeginInvoke
		/// can marshal later callbacks.
		/// </summary>
		private bool _handleCreated = false;
		private bool _initializeCalled = false;
		private object _startObserverLock = new object();

		protected override void OnInitialized()
		{
			lock(_startObserverLock)
			{
				_initializeCalled = true;
			
				if(_handleCreated)
				{
					DoOnInitialize();
				}
			}
		}

		private void UserControl_HandleCreated(object sender, EventArgs e)
		{
			lock(_startObserverLock)
			{
				_handleCreated = true;

				if (_initializeCalled)
				{
					DoOnInitialize();
				}
			}
		}
		
		/// <summary>
		/// Needs the label module and both required init parameters. The &amp;&amp; short-circuits,
		/// so a missing MainMenu reports only that error and MainMenuAccess is not checked.
		/// </summary>
		private void DoOnInitialize()
		{
			if (SDKLabelModule == null)
			{
				FatalError("Label-Module == null!");
				return;
			}

			if (	CheckParameter( _csInitMainMenu ) 
				&&	CheckParameter( _csInitMainAccess )
				)
			{
				//Main Access
				if (GetInitParameter( _csInitMainAccess ).ToLower() == "0" || GetInitParameter( _csInitMainAccess ).ToLower() == "offline" || GetInitParameter( _csInitMainAccess ).ToLower() == "false")
					_enMainAccess = SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline;
				else
					_enMainAccess = SDKTYPELIBLib.enumSDKAccessType.sdkAccessOnline;

				String structureModule = _csStructureModule;
				if ( InitParameterExists( _csInitStructureModuleID ) )
				{
					structureModule = GetInitParameter( _csInitStructureModuleID );
				}
				// Set before the request so a layout pass during the wait gets zero dimensions
				// (GetDimension default case) and all controls hidden.
				SwitchState( enumControlState.ControlStateWaitStructure );
				// Completion arrives in OnAsyncResult; the handle constant identifies the request.
				SDKManager.RequestModule(structureModule, new StructureModule(this, _ciHdlGetStructureModule));
			}
		}

		/// <summary>
		/// Dispatches observer callbacks on the UI thread. Structure callbacks for the main and
		/// config menus are accepted only once (their arrays must still be null). Value callbacks
		/// for access and module go to their handlers. Any other combination becomes a fatal error.
		/// </summary>
		public void DoUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			bool success = true;
			switch (enObserver)
			{
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.sdkObserverAttributeStd:
					switch ( iVariable )
					{
						case _csHdlInitMainMenu:
							if (_ObsMainMenuArray == null)
							{
								_ObsMainMenuArray = new ObsMenuItemArray(newValue);
								OnGotMainMenu();
							}
							break;

						case _csHdlInitConfigMenu:
							if (_ObsConfigMenuArray == null)
							{
								_ObsConfigMenuArray = new ObsMenuItemArray(newValue);
								OnGotConfigMenu();
							}
							break;

						default:
							success = false;
							break;
					}
					break;
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.sdkObserverValue:
					switch ( iVariable )
					{
						case _csHdlInitConfigAccess:
							OnGotConfigMenuAccess(newValue);
							break;

						case _csHdlInitConfigModule:
							OnGotConfigMenuModule(newValue);
							break;

						default:
							success = false;
							break;
					}
					break;
				default:
					success = false;
					break;
			}
			if (!success)
				FatalError("ParameterSelect: OnUpdate unhandled(" + iVariable.ToString() + "," + enObserver.ToString() + ")(" + newValue. ToString() +")");
		}

		private delegate void delOnGotStructureModule();
		/// <summary>
		/// Starts the observer chain: the main menu's structure attribute is delivered to DoUpdate
		/// under handle 2.
		/// </summary>
		private void OnGotStructureModule()
		{
			_ObserverMainMenu = new CWGenericSDKModule.CWSingleObserver(_enMainAccess, GetInitParameter(_csInitMainMenu),				this, _csHdlInitMainMenu, new SDKTYPELIBLib.enumSDKStdAttributeObserver[1]{SDKTYPELIBLib.enumSDKStdAttributeObserver.sdkObserverAttributeStd});
			_ObserverMainMenu.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);
		}

		/// <summary>
		/// Validates the main menu: at least two items, all of them menus. Item 0's id then becomes
		/// the config-menu id, which is observed next. For example, [Config, TabA, TabB] passes and
		/// yields two tabs.
		/// </summary>
		private void OnGotMainMenu()
		{
			//Level of Mainmenu is [Control][Variables]
			if (_ObsMainMenuArray == null)
			{
				FatalError("MainMenu null!");
			}
				//MainMenu must contain control at level 0 and a list of tab's at level 1 => Structure = [x][y,...]
			else if (_ObsMainMenuArray.Count < 2)
			{
				FatalError("MainMenu should have at least 2 items but contains " + _ObsMainMenuArray.Count.ToString() + "items!");
			}
			else
			{
				// The loop stops at the first wrong item, so only one error is reported.
				bool	bCheckLevel = true;
				for (int i = 0; bCheckLevel && i < _ObsMainMenuArray.Count ; i++)
				{
					if (_ObsMainMenuArray[i]._Kind != SDKSTRUCTURELib.enumMenuItemKind.sdkMenuKindMenu)
					{
						FatalError("MainMenu item[" + i.ToString() + "] should be of type menu(" + SDKSTRUCTURELib.enumMenuItemKind.sdkMenuKindMenu.ToString() + ") but is of type " + _ObsMainMenuArray[i]._Kind.ToString() + "!");
						bCheckLevel = false;
					}
				}

				if (bCheckLevel)
				{
					//Level 0 contains control, must be Menu
					_sConfigMenuId = _ObsMainMenuArray[0]._Id;
					if (_sConfigMenuId == null)
					{
						FatalError("ConfigMenuId null!");
					}
					else if (_sConfigMenuId.Length < 1)
					{
						FatalError("ConfigMenuId empty!");
					}
					else
					{
						//At most access types observe the config-menu, as other wise there wouldn't be any chance to update the changed 
						//Config-Menu values, as 'current' config-menu always has write access (as it has to be updated on Fatal-Errors.
						//So if DD of parameters is changed into the project, only a objserver with current parameter-access can add the Tab-Select Control,
						//otherwise update won't work in runtime and properties would stuck forever on the first configuration.
						_ObserverConfigMenu = new CWGenericSDKModule.CWSingleObserver(_enMainAccess, _sConfigMenuId, this, _csHdlInitConfigMenu, new SDKTYPELIBLib.enumSDKStdAttributeObserver[1]{SDKTYPELIBLib.enumSDKStdAttributeObserver.sdkObserverAttributeStd});
						_ObserverConfigMenu.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);
					}
				}
			}

		}

		/// <summary>
		/// Validates that the config menu has exactly four variable items, then reads their ids by
		/// position and observes the values of the access and module variables.
		/// </summary>
		private void OnGotConfigMenu()
		{
			bool bSuccess = false;
			if (_ObsConfigMenuArray == null)
			{
				FatalError("ConfigMenu null!");
			}
			else
			{
				if (_ObsConfigMenuArray.Count != 4)
				{
					FatalError("ConfigMenu should have exact 4 items but contains " + _ObsConfigMenuArray.Count.ToString() + "items!");
				}
				else
				{
					bSuccess = true;
					for (int i = 0; bSuccess && i < _ObsConfigMenuArray.Count; i++)
					{
						if (_ObsConfigMenuArray[i]._Kind != SDKSTRUCTURELib.enumMenuItemKind.sdkMenuKindVariable)
						{
							FatalError("ConfigMenu item[" + i.ToString() + "] should be of type variable(" + SDKSTRUCTURELib.enumMenuItemKind.sdkMenuKindVariable.ToString() + ") but is of type " + _ObsConfigMenuArray[i]._Kind.ToString() + "!");
							bSuccess = false;
						}
					}
				}
			}
			if (bSuccess)
			{


				_sConfigMenuAccessId	= _ObsConfigMenuArray[0]._Id;
				_sConfigMenuModuleId	= _ObsConfigMenuArray[1]._Id;
				_sConfigMenuControlId	= _ObsConfigMenuArray[2]._Id;
				_sConfigMenuStatusId	= _ObsConfigMenuArray[3]._Id;

				// Both observers use the main-menu access type and report values (not structure)
				// to DoUpdate under their own handles.
				_ObserverConfigMenuAccess	= new CWGenericSDKModule.CWSingleObserver(_enMainAccess, _sConfigMenuAccessId,	this, _csHdlInitConfigAccess, new SDKTYPELIBLib.enumSDKStdAttributeObserver[1]{SDKTYPELIBLib.enumSDKStdAttributeObserver.sdkObserverValue});
				_ObserverConfigMenuAccess.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);

				_ObserverConfigMenuModule	= new CWGenericSDKModule.CWSingleObserver(_enMainAccess, _sConfigMenuModuleId,	this, _csHdlInitConfigModule, new SDKTYPELIBLib.enumSDKStdAttributeObserver[1]{SDKTYPELIBLib.enumSDKStdAttributeObserver.sdkObserverValue});
				_ObserverConfigMenuModule.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);
			}
		}

		/// <summary>
		/// One-shot: the observer is released on its first value, so later changes are not
		/// followed. 0 maps to offline and any other integer to online. If the module value is
		/// already known, setup finishes here.
		/// </summary>
		private void OnGotConfigMenuAccess(object newValue)
		{
			_ObserverConfigMenuAccess.Release();
			_ObserverConfigMenuAccess = null;
			if (newValue == null)
			{
				FatalError("ConfigMenuAccess == null!");
			}
			else
			{
				int iModuleAccess = Convert.ToInt32(newValue);
				if (iModuleAccess == 0)
					_enDDAccess = SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline;
				else
					_enDDAccess = SDKTYPELIBLib.enumSDKAccessType.sdkAccessOnline;

				if ( _sConfigMenuModuleIdValue != null )
					OnGotConfigMenuVariableValues();
			}
		}

		/// <summary>
		/// One-shot like the access handler. An empty string is fatal. Setup finishes here only if
		/// the access value arrived first, checked through the -1 sentinel.
		/// </summary>
		private void OnGotConfigMenuModule(object newValue)
		{
			_ObserverConfigMenuModule.Release();
			_ObserverConfigMenuModule = null;
			if (newValue == null)
			{
				FatalError("ConfigMenuModule == null!");
			}
			else
			{
				string strModule = Convert.ToString(newValue);
				if (strModule.Length < 1)
				{
					FatalError("ConfigMenuModule empty!");
				}
				else
				{
					_sConfigMenuModuleIdValue = strModule;
					if (_enDDAccess != (SDKTYPELIBLib.enumSDKAccessType)(-1))
						OnGotConfigMenuVariableValues();
				}
			}
		}

		/// <summary>
		/// Runs once both config values are known. Any earlier label channel is removed first so
		/// its component id is not registered twice. The OK, Cancel and module registrations
		/// follow.
		/// </summary>
		private void OnGotConfigMenuVariableValues()
		{
			if (_GUILinkLabelChannel != null)
			{
				ComponentManager.RemoveComponent(_csComponentIdLabel);
				_GUILinkLabelChannel = null;
			}
			_GUILinkLabelChannel = new GuiLinkLabelChannel(this, linkLabelConfigure, _sConfigMenuControlId, _sConfigMenuControlId, _sConfigMenuControlId);
			ComponentManager.AddComponent(_csComponentIdLabel, _GUILinkLabelChannel);

			ComponentManager.AddComponent(_csComponentIdButtonOk, new CWGenericSDKModule.CWLabelModuleObserver(	SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline, _csLabelIdScope, _csLabelIdButtonOk,		this, _ciHdlButtonOkLabel,		new CWGenericSDKModule.enumLabelModuleObserverType[1]));
			ComponentManager.AddComponent(_csComponentIdButtonCancel, new CWGenericSDKModule.CWLabelModuleObserver( SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline, _csLabelIdScope, _csLabelIdButtonCancel, this, _ciHdlButtonCancelLabel,	new CWGenericSDKModule.enumLabelModuleObserverType[1]));
			
			// Registers this control under its module id so other generic SDK controls can reach
			// it.
			ComponentManager.AddComponent(_csModuleId, this);

			// ButtonInserted is the state in which the next SetLayout call makes
			// ShowCurrentControls build the tab pages.
			SwitchState(enumControlState.ControlStateButtonInserted);
		}


		/// <summary>
		/// Releases the four observers and the layout callback, drops the structure module, lets
		/// each tab release itself, then clears both menu arrays. Observers already released by the
		/// one-shot handlers are null and skipped.
		/// </summary>
		protected override void OnRelease()
		{
			if (_ObserverMainMenu != null)
			{
				_ObserverMainMenu.Release();
				_ObserverMainMenu = null;
			}
			if (_ObserverConfigMenu != null)
			{
				_ObserverConfigMenu.Release();
				_ObserverConfigMenu = null;
			}
			if (_ObserverConfigMenuAccess != null)
			{
				_ObserverConfigMenuAccess.Release();
				_ObserverConfigMenuAccess = null;
			}
			if (_ObserverConfigMenuModule != null)
			{
				_ObserverConfigMenuModule.Release();
				_ObserverConfigMenuModule = null;
			}

			ReleaseLayout();

			_ISDKStructureModule = null;


			if (tabPages != null)
			{
				foreach ( object o in tabPages)
				{
					((TabPageSelect)o).OnRelease();
				}
				tabPages.Clear();
				tabPages = null;
			}
		
			if (_ObsConfigMenuArray != null)
				_ObsConfigMenuArray.Clear();
			if (_ObsMainMenuArray != null)
				_ObsMainMenuArray.Clear();
		}

	
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Applies visibility for the current state. In ButtonInserted it also creates one
		/// TabPageSelect per main-menu item after item 0, then drops to Button. If the main menu is
		/// missing, nothing changes and the controls keep their previous visibility.
		/// </summary>
		private void ShowCurrentControls()
		{
			switch (_enControlState )
			{
				case enumControlState.ControlStateButtonInserted:
					//Only if Mainmenu is as expected its tabs will be initialized
					if ( _ObsMainMenuArray != null)
					{
						tabPages = new ArrayList();

						// Starts at 1 because item 0 is the config menu; tab ids are i - 1.
						for ( int i = 1; i < _ObsMainMenuArray.Count ; i++)
						{
							TabPageSelect page = new TabPageSelect(this, _ObsMainMenuArray[i]._Id, i-1,new System.Drawing.Point (4,22), new Size (608, 446));
							tabPages.Add(page);
							tabControlSelect.Controls.Add(page);
							// Each tab builds its tree from the structure module, using the module
							// value as root and the DD access type; this control is passed as
							// callback for the TabManagerCB events.
							page.SetupTree(ComponentManager, SDKManager, SDKLabelModule, _ISDKStructureModule, _sConfigMenuModuleIdValue, _enDDAccess, this);

							//Create registration for label-observer
							ComponentManager.AddComponent("CompTabMenu" + (i - 1), new CWGenericSDKModule.CWLabelModuleObserver(SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline, _csLabelIdScope, _ObsMainMenuArray[i]._Id, this, _ciHdlTabHeaderLabelBase + i, new CWGenericSDKModule.enumLabelModuleObserverType[1]));
						}
						// Set directly rather than through SwitchState, so this transition neither
						// triggers another layout nor writes a status value.
						_enControlState = enumControlState.ControlStateButton;
						buttonStart.Visible			= true;
						linkLabelConfigure.Visible		= true;
						tabControlSelect.Visible	= false;
						groupBoxFrame.Visible		= false;
						buttonCancel.Visible		= false;
						buttonOK.Visible			= false;
					}
					break;
				case enumControlState.ControlStateButton:
					buttonStart.Visible			= true;
					linkLabelConfigure.Visible		= true;
					tabControlSelect.Visible	= false;
					groupBoxFrame.Visible		= false;
					buttonCancel.Visible		= false;
					buttonOK.Visible			= false;
					break;
				case enumControlState.ControlStateSelect:
					buttonStart.Visible			= false;
					linkLabelConfigure.Visible		= false;
					tabControlSelect.Visible	= true;
					groupBoxFrame.Visible		= true;
					buttonCancel.Visible		= true;
					buttonOK.Visible			= true;
					break;
				case enumControlState.ControlStateError:
					buttonStart.Visible			= false;
					linkLabelConfigure.Visible		= true;
					tabControlSelect.Visible	= false;
					groupBoxFrame.Visible		= false;
					buttonCancel.Visible		= false;
					buttonOK.Visible			= false;
					break;
				default:
					buttonStart.Visible			= false;
					linkLabelConfigure.Visible		= false;
					tabControlSelect.Visible	= false;
					groupBoxFrame.Visible		= false;
					buttonCancel.Visible		= false;
					buttonOK.Visible			= false;
					break;
			}
		}

		/// <summary>
		/// Stores the state and asks for a relayout, then writes 1 for Select and 0 for all other
		/// states to the status variable. The write happens only when that value changes and the DD
		/// access is already known, so OK's Hidden then Button writes 0 at most once.
		/// </summary>
		private void SwitchState(enumControlState state)
		{
			_enControlState = state;
			CallLayout();

			enumControlStatusValue enValue = enumControlStatusValue.ControlStatusMinimized;
			if (state == enumControlState.ControlStateSelect)
				enValue = enumControlStatusValue.ControlStatusExpanded;

			if (_enControlStatusValue != enValue && _enDDAccess != (SDKTYPELIBLib.enumSDKAccessType)(-1))
			{
				_enControlStatusValue = enValue;
				int iValue = 0;

				if (_enControlStatusValue == enumControlStatusValue.ControlStatusExpanded)
					iValue = 1;

				WriteValue(_enDDAccess, _sConfigMenuId, _sConfigMenuStatusId, iValue);
			}
		}

		/// <summary>
		/// No-op until the framework has provided its callback through SetLayoutCallback.
		/// </summary>
		private void CallLayout()
		{
			if (_pModuleLayoutCB != null)
				_pModuleLayoutCB.Layout();
		}

		/// <summary>
		/// Recomputes the label width from its text: measured width, truncated, plus 1 plus two
		/// edge widths. A 120.6-pixel text gives 121 + 2·edge. A relayout is requested only in
		/// button states; Error state reads the width again at the next layout.
		/// </summary>
		private void Label_TextChanged(object sender, System.EventArgs e)
		{
			SizeF lenText;
			lenText = new SizeF();
			using (Graphics g = CreateGraphics())
			{
				lenText = g.MeasureString(linkLabelConfigure.Text, linkLabelConfigure.Font);
			}

			_iControlParamLabelTextWidth = (int)lenText.Width + 1 + CWGenericSDKModule.API.GetSystemMetrics(_ciSmCxEdge) * 2;
			if (	_enControlState == enumControlState.ControlStateButton
				|| _enControlState == enumControlState.ControlStateButtonInserted )
				CallLayout();
		}

		#endregion


		#region Generated Code

		
		/// <summary>
		/// Designer-generated layout; SetLayout later overrides the position and width of the label
		/// and start button.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonStart = new System.Windows.Forms.Button();
			this.linkLabelConfigure = new System.Windows.Forms.LinkLabel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxFrame = new System.Windows.Forms.GroupBox();
			this.tabControlSelect = new System.Windows.Forms.TabControl();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxFrame.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonStart
			// 
			this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonStart.Location = new System.Drawing.Point(200, 544);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(144, 22);
			this.buttonStart.TabIndex = 0;
			this.buttonStart.Text = ">>";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// linkLabelConfigure
			// 
			this.linkLabelConfigure.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkLabelConfigure.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkLabelConfigure.Location = new System.Drawing.Point(8, 544);
			this.linkLabelConfigure.Name = "linkLabelConfigure";
			this.linkLabelConfigure.Size = new System.Drawing.Size(184, 23);
			this.linkLabelConfigure.TabIndex = 1;
			this.linkLabelConfigure.VisitedLinkColor = System.Drawing.Color.Navy;
			this.linkLabelConfigure.TabStop = true;
			this.linkLabelConfigure.Text = "Initializing ...";
			this.linkLabelConfigure.TextChanged += new System.EventHandler(this.Label_TextChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(424, 496);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(96, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBoxFrame
			// 
			this.groupBoxFrame.Controls.Add(this.tabControlSelect);
			this.groupBoxFrame.Controls.Add(this.buttonOK);
			this.groupBoxFrame.Controls.Add(this.buttonCancel);
			this.groupBoxFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBoxFrame.Location = new System.Drawing.Point(8, 0);
			this.groupBoxFrame.Name = "groupBoxFrame";
			this.groupBoxFrame.Size = new System.Drawing.Size(632, 528);
			this.groupBoxFrame.TabIndex = 2;
			this.groupBoxFrame.TabStop = false;
			// 
			// tabControlSelect
			// 
			this.tabControlSelect.Location = new System.Drawing.Point(8, 16);
			this.tabControlSelect.Name = "tabControlSelect";
			this.tabControlSelect.SelectedIndex = 0;
			this.tabControlSelect.Size = new System.Drawing.Size(616, 472);
			this.tabControlSelect.TabIndex = 2;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(528, 496);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 24);
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// UserControl
			// 
			this.Controls.Add(this.groupBoxFrame);
			this.Controls.Add(this.linkLabelConfigure);
			this.Controls.Add(this.buttonStart);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "UserControl";

			this.Size = new System.Drawing.Size(648, 576);
			this.groupBoxFrame.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		#endregion


		#region COM-Registration

		#region ComRegistration
		/// <summary>
		/// Adds the ActiveX-style registry entries under the type's CLSID key: a Control marker,
		/// MiscStatus, the assembly's type library GUID, and a major.minor version.
		/// </summary>
		[ComRegisterFunction]
		static void ComRegister( Type t )
		{
			string guid_value = "CLSID\\" + t.GUID.ToString("B");		//Über die Assemblyinformation die GUID des Types erfragen.
			using (RegistryKey rk = Registry.ClassesRoot.OpenSubKey( guid_value , true ))//CLSID - Sub-Key öffnen (auf true für "writable" achten!!!)
			{
				rk.CreateSubKey("Control").Close();					    //'Control'-Sub-Key erstellen und sofort wieder schließen.
				using (RegistryKey miscStatusKey = rk.CreateSubKey("MiscStatus"))
				{
					miscStatusKey.SetValue("", "131457");
				}
				using (RegistryKey typeLibKey = rk.CreateSubKey("TypeLib"))
				{
					// The type library GUID is derived from the assembly, so it follows the
					// assembly's own identity.
					Guid typeLibGuid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					typeLibKey.SetValue("", typeLibGuid.ToString("B"));
				}
				using (RegistryKey versionKey = rk.CreateSubKey("Version"))
				{
					Version version = t.Assembly.GetName().Version;
					string ver = String.Format("{0}.{1}", version.Major, version.Minor);
					if (ver == "0.0")//If registration assembly is set to auto-version with '*' => register version 1.0
					{
						ver = "1.0";
					}
					versionKey.SetValue("", ver);
				}
			}
		}

		/// <summary>
		/// Removes the whole CLSID key with every subkey that ComRegister created.
		/// </summary>
		[ComUnregisterFunction]
		static void ComUnregister( Type t )
		{
			string guid_value = "CLSID\\" + t.GUID.ToString("B");	//Über die Assemblyinformation die GUID des Types erfragen.
			Registry.ClassesRoot.DeleteSubKeyTree( guid_value ); //CLSID-Key zur Klasse rauslöschen (alle enthaltenen Sub-Keys werden mit entfernt!!!)
		}

		#endregion

		#endregion COM-Registration

		#region Events

		/// <summary>
		/// Observer callbacks may arrive on another thread; they are queued to the UI thread with
		/// BeginInvoke, which returns without waiting for DoUpdate.
		/// </summary>
		public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if (InvokeRequiredSafe())
			{
				delUpdateAttribute del = new delUpdateAttribute(DoUpdate);
				BeginInvoke(del, new object[]{iVariable, enObserver, newValue});

			}
			else
			{
				DoUpdate(iVariable, enObserver, newValue);
			}
		}

		public delegate void delUpdateAttribute(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

		/// <summary>
		/// Returns false while no handle exists, so callbacks before handle creation run directly
		/// on the calling thread instead of failing in BeginInvoke.
		/// </summary>
		public bool InvokeRequiredSafe()
		{
			bool bRC = false;
			if (IsHandleCreated )
			{
				bRC = InvokeRequired;
			}
			return bRC;
		}

		#endregion


		#region Internal Functions

		/// <summary>
		/// Shows the message in the link label and enters Error state. That state also writes
		/// status 0 when access is known, and suppresses further label updates.
		/// </summary>
		protected void FatalError(string text)
		{
			SetLabelText("Error: " + text);
			SwitchState(enumControlState.ControlStateError);
		}

		
		protected void SetLabelText(string text)
		{
			linkLabelConfigure.Text = text;
		}

		#endregion

		
		public SDKSTRUCTURELib.IStructure GetStructureModule()
		{
			return _ISDKStructureModule;
		}
		#region IModuleLayout Members

		/// <summary>
		/// With unit 30, label 100 and value 200, the width is 100+5+200+5+30 = 340. Negative label
		/// or value lengths leave the width unchanged. In Error state the label spans label +
		/// spacing + value. Otherwise the start button follows the label with width value + unit.
		/// Visibility is applied last.
		/// </summary>
		public void SetLayout(int nLenLabel, int nLenValue, int nLenUnit)
		{
			if (nLenLabel >= 0 && nLenValue >= 0)
			{
				if (nLenUnit > 0)
				{
					this.Width = nLenLabel + _cixCtrlSpacing + nLenValue + _cixCtrlSpacing + nLenUnit;
				}
				else
				{
					this.Width = nLenLabel + _cixCtrlSpacing + nLenValue;
				}
			}

			switch (_enControlState)
			{
				case enumControlState.ControlStateError:
					linkLabelConfigure.Top	= _ciYCtrlOffsetLabel;
					linkLabelConfigure.Left	= _ciXCtrlOffsetLabel;
					linkLabelConfigure.Width = nLenLabel + _cixCtrlSpacing + nLenValue;
					break;
				default:
						if (nLenLabel >= 0)
					{
						linkLabelConfigure.Top = _ciYCtrlOffsetLabel;
						linkLabelConfigure.Left = _ciXCtrlOffsetLabel;
						linkLabelConfigure.Width = nLenLabel;
					}
					if (nLenValue + nLenUnit > 0)
					{
						buttonStart.Top = _ciYCtrlOffsetButton;
						buttonStart.Left = nLenLabel + _cixCtrlSpacing;
						buttonStart.Width = nLenValue + nLenUnit;
					}
					break;
			}

			ShowCurrentControls();

		}

		public void SetLayoutCallback(ISTDGUIModuleLayoutCB pModuleLayoutCB)
		{
			_pModuleLayoutCB = pModuleLayoutCB;
		}


		/// <summary>
		/// Reports the sizes the framework should allocate. Select splits the frame width: 632
		/// gives label (632-5+8+1)/2 = 318 and value 317, which with 5 spacing makes 640, and
		/// height 528+8 = 536. Error splits the label text width so label + spacing + value covers
		/// it again. Unlisted states report zero.
		/// </summary>
		public void GetDimension(out int nLenLabel, out int nLenValue, out int nLenUnit, out int nHeight)
		{
			switch (_enControlState)
			{
				case enumControlState.ControlStateButtonInserted:
				case enumControlState.ControlStateButton:
					nLenLabel	= _iControlParamLabelTextWidth;
					nLenValue	= _cButtonMinWidth + _cixCtrlSpacing;
					nLenUnit	= 0;
					nHeight		= _ciYCtrlMinHeight;
					break;
				case enumControlState.ControlStateSelect:
					nLenLabel	= (groupBoxFrame.Width - _cixCtrlSpacing + _cixCtrlGridSize + 1) / 2;
					nLenValue	= (groupBoxFrame.Width - _cixCtrlSpacing + _cixCtrlGridSize) / 2;
					nLenUnit	= 0;
					nHeight		= groupBoxFrame.Height + _cixCtrlGridSize;
					break;
				case enumControlState.ControlStateError:
					nLenLabel	= (_iControlParamLabelTextWidth - _cixCtrlSpacing + 1) / 2;
					nLenValue	= (_iControlParamLabelTextWidth - _cixCtrlSpacing) / 2;
					nLenUnit	= 0;
					nHeight		= _ciYCtrlMinHeight;
					break;
				default:
					nLenLabel	= 0;
					nLenValue	= 0;
					nLenUnit	= 0;
					nHeight		= 0;
					break;
			}
		}

		/// <summary>
		/// Notifies the framework before dropping the callback; calling it again is harmless
		/// because the field is then null.
		/// </summary>
		public void ReleaseLayout()
		{
			if (_pModuleLayoutCB != null)
			{
				_pModuleLayoutCB.ReleaseLayout();
				_pModuleLayoutCB = null;
			}
		}

		#endregion

		/// <summary>
		/// Expands into the tab view; the status variable becomes 1.
		/// </summary>
		private void buttonStart_Click(object sender, System.EventArgs e)
		{
			SwitchState(enumControlState.ControlStateSelect);
		}

		/// <summary>
		/// Hidden hides every control while each tab applies its selection through ExecuteOk; the
		/// control then returns to the collapsed button view.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			SwitchState(enumControlState.ControlStateHidden);
			if (tabPages != null)
			{
				TabPageSelect tab;
				foreach ( object o in tabPages)
				{
					tab = (TabPageSelect)o;
					if (tab != null)
						tab.ExecuteOk();
				}
			}
			SwitchState(enumControlState.ControlStateButton);
		}

		/// <summary>
		/// Collapses first, then lets each tab discard its pending selection.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			SwitchState(enumControlState.ControlStateButton);
			if (tabPages != null)
			{
				TabPageSelect tab;
				foreach ( object o in tabPages)
				{
					tab = (TabPageSelect)o;
					if (tab != null)
						tab.ExecuteCancel();
				}
			}
		}

		/// <summary>
		/// Completion of the structure-module request from DoOnInitialize. A failed request, a
		/// value of the wrong interface, or a null module each end in FatalError. On success, the
		/// observer chain continues on the UI thread.
		/// </summary>
		public void OnAsyncResult(int AsyncObjectID, object Value, bool bSuccess)
		{
			if ( bSuccess == true)
			{
				try
				{
					_ISDKStructureModule = (SDKSTRUCTURELib.IStructure) Value;
				}
				catch (InvalidCastException castexcread)
				{
					FatalError("Got incompatible StructureModule! " + castexcread.ToString());
					bSuccess = false;
				}
			
				if ( bSuccess == true )
				{
					if ( _ISDKStructureModule != null)
					{
						if (InvokeRequiredSafe())
						{
							BeginInvoke( new delOnGotStructureModule(OnGotStructureModule) );
						}
						else
						{
							OnGotStructureModule();
						}
					}
					else
						FatalError( "RequestModule(StructureModule) succeeded but returned null");
				}
			}
			else
				FatalError("RequestModule(StructureModule) returned false");
		}

		#region TabManagerCB Member

		public void OnTabFatalError(string text, int tabId)
		{
			FatalError("TabId(" + tabId.ToString() + ").Msg: " + text);
		}

		public void OnTabInitProgress(int tabId)
		{
		}

		/// <summary>
		/// Bounds are checked against the tab control's page count while the page is taken from
		/// tabPages; both lists are filled together in ShowCurrentControls.
		/// </summary>
		public void OnTabInitialized(int tabId)
		{
			if (tabId >= 0 && tabId < tabControlSelect.Controls.Count)
			{
				((TabPageSelect)this.tabPages[tabId]).Expand(2, 1);
			}
			else
				FatalError("OnTabInitialized(" + tabId + ") out of Range [0.." + tabControlSelect.Controls.Count.ToString() + "] !");
		}

		/// <summary>
		/// Forwards a tab's write request to the base WriteValue, using the access type, menu and
		/// variable the tab supplies.
		/// </summary>
		public bool WriteParameterValue(SDKTYPELIBLib.enumSDKAccessType enSDKAccessType, string strMenu, string strVariable, object oValue)
		{
			return WriteValue( enSDKAccessType, strMenu, strVariable, oValue);
		}

		#endregion

		#region IXPComponent Member

		public void Release()
		{
		}

		/// <summary>
		/// Only applies the given language; the component manager and SDK arguments are not used
		/// here.
		/// </summary>
		public bool Initialize(CWGenericSDKModule.IXPComponentManager pComponentManager, SDKTYPELIBLib.ISDKManager pManager, SDKTYPELIBLib.ISDKLabelModule pLabelModule, string strCurrentLanguage)
		{
			OnLanguageIDChange(strCurrentLanguage);

			return true;
		}

		/// <summary>
		/// Stores the language and re-registers the label-driven components so their texts are
		/// fetched again. The link-label channel is rebuilt only if it already exists, OK and
		/// Cancel observers are replaced unconditionally, and each tab handles its own headers.
		/// </summary>
		public void OnLanguageIDChange(string strLangID)
		{
			_sCurrentLangID = strLangID;
			
			//recreate observer for button
			if (_GUILinkLabelChannel != null)
			{
				ComponentManager.RemoveComponent(_csComponentIdLabel);
				_GUILinkLabelChannel = null;
				_GUILinkLabelChannel = new GuiLinkLabelChannel(this, linkLabelConfigure, _sConfigMenuControlId, _sConfigMenuControlId, _sConfigMenuControlId);
				ComponentManager.AddComponent(_csComponentIdLabel, _GUILinkLabelChannel);
			}

			//recreate observer for label (currently simple...)
			ComponentManager.RemoveComponent(_csComponentIdButtonOk);
			ComponentManager.RemoveComponent(_csComponentIdButtonCancel);
			ComponentManager.AddComponent(_csComponentIdButtonOk,		new CWGenericSDKModule.CWLabelModuleObserver(	SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline, _csLabelIdScope, _csLabelIdButtonOk,		this, _ciHdlButtonOkLabel,	 new CWGenericSDKModule.enumLabelModuleObserverType[1]));
			ComponentManager.AddComponent(_csComponentIdButtonCancel,	new CWGenericSDKModule.CWLabelModuleObserver(	SDKTYPELIBLib.enumSDKAccessType.sdkAccessOffline, _csLabelIdScope, _csLabelIdButtonCancel, this, _ciHdlButtonCancelLabel, new CWGenericSDKModule.enumLabelModuleObserverType[1]));
			
			//recreate observer for tabitems
			if (tabPages != null)
			{
				TabPageSelect tab;
				foreach ( object o in tabPages)
				{
					tab = (TabPageSelect)o;
					if (tab != null)
						tab.OnLanguageIDChange(_sCurrentLangID);
				}
			}
		}

		#endregion

		#region IXPLabelModuleObserverCallback Member

		/// <summary>
		/// Ignored in Error state so the error text stays visible. Tab handles are accepted from
		/// base+1 to base+Count; handle 103 maps to tab index 1, and a null text becomes empty.
		/// </summary>
		void CWGenericSDKModule.IXPLabelModuleObserverCallback.OnUpdate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
		{
			if ( _enControlState != enumControlState.ControlStateError)
			{
				if (iVariable == _ciHdlButtonOkLabel)
				{
					buttonOK.Text = Convert.ToString(newValue);
				}
				else if (iVariable == _ciHdlButtonCancelLabel)
				{
					buttonCancel.Text = Convert.ToString(newValue);
				}
				else if (tabPages != null && iVariable > _ciHdlTabHeaderLabelBase && iVariable <= _ciHdlTabHeaderLabelBase + tabPages.Count)
				{
					if ( newValue == null)
						newValue = string.Empty;

					int tabIndex = iVariable - _ciHdlTabHeaderLabelBase - 1;
					((TabPageSelect)tabPages[tabIndex]).Text = newValue.ToString();
				}
				else
					FatalError("Label update handle(" + iVariable.ToString() + ") unknown. Text(" + newValue.ToString() + ")!");
			}
		}

		#endregion
	}
}
