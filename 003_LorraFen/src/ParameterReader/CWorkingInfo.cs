using SDKTYPELIBLib;
using CWGenericSDKModule;
using System.Runtime.InteropServices;




namespace LorraFen.ParameterReader
{
  /// <summary>
  /// This class manages the value handling with SDk and program fortran library. 
  /// 
  /// Also there are all settings from user configuration and control room templates saved.
  /// </summary>
	
	/// <remarks>
	/// This class manages the value handling with SDk and program fortran library. 
	/// 
	/// Also there are all settings from user configuration and control room templates saved.
	/// </remarks>
	[ComVisible(false)] 
  public class CWorkingInfo : CBaseDisposable
  {
     
     
    /// <summary>
    /// The SDK manager pointer.
    /// </summary>
    private ISDKManager _pSDKManager = null;

    /// <summary>
    /// The SDK label module pointer.
    /// </summary>
    private ISDKLabelModule _pSDKLabelModule = null;

    /// <summary>
    /// The SDK component manager pointer
    /// </summary>
    private IXPComponentManager _pComponentManager = null;

    /// <summary>
    /// The new LanguageID to set ( empty if not used ).
    /// </summary>
    string _sNewLanguageID = null;

    /// <summary>
    /// The flag to read online from WODB else from wtache file.
    /// </summary>
    private bool _bReadOnline = false;

    /// <summary>
    /// Flag to read the invalid parameter items from the SDK
    /// </summary>
    private bool _bShowInvalidParameters = false;

    /// <summary>
    /// Flag to show invalid menu items
    /// </summary>
    private bool _bTraverseInvalidMenus = false;

    /// <summary>
    /// Flag to execute the menu context of the menu item.
    /// </summary>
    private bool _bExecuteMenuContext = false;

    /// <summary>
    /// Refresh the SDK Data with PollingItemList examination
    /// All Parameters will updated at the beginning of report creation
    /// </summary>
    private bool _bRefreshDataSet = true; 

    /// <summary>
    /// The actual clicked menu.
    /// </summary>
    private CReadItem _uCurrentMenuEntered = null;
    #region CWorkingInfo constructor/destructor
    /// <summary>
    /// Create a new instance of the object.
    /// </summary>

    public CWorkingInfo(
									ISDKManager pSDKManager, 
									IXPComponentManager pComponentManager,
									ISDKLabelModule pSDKLabelModule
									)
    {
					// References are stored as given and are not checked; any of them may be null.
					_pSDKManager = pSDKManager;
					_pComponentManager = pComponentManager;
					_pSDKLabelModule = pSDKLabelModule;
    }

    /// <summary>
    /// Clears only the label module; after this, SDKLabelModule returns null while the other
    /// managers stay usable.
    /// </summary>
    public void NullLabelModule()
    {
      _pSDKLabelModule = null;
    }

    /// <summary>
    /// The destructor
    /// </summary>
    public override void Dispose()
    {
      if (!_bDisposed)
      {
        // Base dispose runs first, then the references are dropped; any later property access
        // throws through CheckDisposedStateThrowException.
        base.Dispose();
        _pSDKManager = null;
        _pComponentManager = null;
        _pSDKLabelModule = null;
      }
    }
    #endregion

    #region CWorkingInfo Properties

    /// <summary>
    /// The get accesor to get the SDKManager object. 
    /// </summary>
    public ISDKManager SDKManager
    {
      get
      {
        CheckDisposedStateThrowException();
        return _pSDKManager;
      }
    }
    /// <summary>
    /// The get accesor to get the XPComponentManager object.
    /// </summary>
    public IXPComponentManager ComponentManager
    {
      get
      {
        CheckDisposedStateThrowException();
        return _pComponentManager;
      }
    }
    /// <summary>
    /// The get accesor to get the SDKLabelModule object.
    /// </summary>
    public ISDKLabelModule SDKLabelModule
    {
      get
      {
        CheckDisposedStateThrowException();
        return _pSDKLabelModule;
      }
    }
    /// <summary>
    /// The accessor to set the new language id.
    /// </summary>
    public string LanguageID
    {
      set
      {
        CheckDisposedStateThrowException();
        _sNewLanguageID = value;
      }
      get
      {
        CheckDisposedStateThrowException();
        return _sNewLanguageID;
      }
    }
    /// <summary>
    /// The flag to set and get the state to read from WODB respectively from watchf file.
    /// </summary>
    public bool ReadOnline
    {
      get
      {
        CheckDisposedStateThrowException();
        return _bReadOnline;
      }
      set
      {
        CheckDisposedStateThrowException();
        _bReadOnline = value;
      }
    }
    /// <summary>
    /// getter method for the SDK reason for the actual read access
    /// </summary>
    public enumSDKAccessType SKDAccessType
    {
      get
      {
        CheckDisposedStateThrowException();
				// The access type follows ReadOnline only: true gives online, false gives offline
				// reading.
				if (_bReadOnline)
				{
					return enumSDKAccessType.SDKACC_READ_ONLINE;
				}
				else
				{
					return enumSDKAccessType.SDKACC_READ_OFFLINE;
				}
      }
    }

    /// <summary>
    /// The flag to read the invalid parameter items from the SDK 
    /// </summary>
    public bool ShowInvalidParameters
    {
      get
      {
        CheckDisposedStateThrowException();
        return _bShowInvalidParameters;
      }
      set
      {
        CheckDisposedStateThrowException();
        _bShowInvalidParameters = value;
      }
    }

    /// <summary>
    /// The flag to show invalid menu items   
    /// </summary>
    public bool TraverseInvalidMenus
    {
      get
      {
        CheckDisposedStateThrowException();
        return _bTraverseInvalidMenus;
      }
      set
      {
        CheckDisposedStateThrowException();
        _bTraverseInvalidMenus = value;
      }
    }
    /// <summary>
    /// The flag to execute the menu context of the selected menu.
    /// </summary>
    public bool ExecuteMenuContext
    {
      get
      {
        CheckDisposedStateThrowException();
        return _bExecuteMenuContext;
      }
      set
      {
        CheckDisposedStateThrowException();
        _bExecuteMenuContext = value;
      }
    }
    /// <summary>
    /// The flag to refresh all values before output.
    /// </summary>
    public bool RefreshDataSet
    {
      get
      {
        CheckDisposedStateThrowException();
        return _bRefreshDataSet;
      }
      set
      {
        CheckDisposedStateThrowException();
        // True by default, so values are refreshed before output unless turned off.
        _bRefreshDataSet = value;
      }
    }
    /// <summary>
    /// The menu to printed.
    /// </summary>
    public CReadItem CurrentMenuEntered
    {
      get
      {
        CheckDisposedStateThrowException();
        return _uCurrentMenuEntered;
      }
      set
      {
        CheckDisposedStateThrowException();
        _uCurrentMenuEntered = value;
      }								
    }
    #endregion 
  }
}
