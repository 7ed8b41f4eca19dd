/*
 * Shows label and value of every parameter chosen through an interface menu, one row each, inside
 * a host that calls SetLayout and GetDimension. OnInitialized reads the init parameters, attaches
 * the label module and requests the structure module; its arrival starts an observer of the
 * interface menu, whose variables each get a DynParam row and a value observer. A variable's value
 * names a module, menu, index and access; the menu's matched item at that index picks the
 * parameter, and SwitchParam then observes its type and value. All observer callbacks come through
 * OnUpdate with a handle of base plus row and are moved to the GUI thread. Once in error, the
 * control only shows the message.
 */
namespace GenericDynParamView
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using CWGenericSDKModule;
    using SDKTYPELIBLib;
    using SDKSTRUCTURELib;
    using STDGUITYPELIBLib;

    /**
     * init:
     * InterfaceMenu    ... Menu of interface variables, each holding a selected parameter as
     *                      "module|menu|param|idx|online/offline" (written by GenericParameterSelect)
     * InterfaceAccess  ... Type of access to the interface menu: offline or online
     *
     * Shows label and value of each selected parameter, one row each.
     */

    [ComVisible(false)]

    public class DynParamViewControl : CWBaseSDKControl, ISTDGUIModuleLayout, IXPComponent, IXPObserverCallback, IXPAsyncStatusCallback
    {
        #region Types

        /// <summary>
        /// Error is final: SwitchState never leaves it, and DoUpdate ignores all updates once in
        /// it.
        /// </summary>
        private enum enumControlState
        {
            ControlStateStartUp = 0,
            ControlStateActive = 1,
            ControlStateError = 2
        }

        /// <summary>
        /// One interface variable and the parameter it names, with its row of controls.
        /// </summary>
        private class DynParam
        {
            public string _sInterfaceVarId = null;
            public string _sModuleId = null;
            public string _sMenuId = null;
            public string _sParamId = null;
            /// <summary>
            /// Index into the matched items of the parameter's menu; -1 until an interface value is
            /// parsed.
            /// </summary>
            public int _iIdxStrucMenu = -1;
            public enumSDKAccessType _enAccess = (enumSDKAccessType)(-1);
            public MenuMatchedItemArray _initMenuMatchedItems = null;
            public CWSingleObserver _ObsInterfaceVar = null;
            public CWSingleObserver _ObsMenu = null;
            public CWSingleObserver _ObsParam = null;
            public bool _bIsEnum = false;
            public object _objValue = null;
            /// <summary>
            /// Handle of the running enumeration text observation of this row, or -1 when none
            /// runs.
            /// </summary>
            public int _iHdlLabelEnum = -1;
            public LinkLabel _linkLabel = null;
            public TextBox _textBoxValue = null;
        }

        #endregion // Types

        #region Member variables

        #region Constants

        private const string _csInitInterfaceMenu = "InterfaceMenu";
        private const string _csInitInterfaceAccess = "InterfaceAccess";

        private const string _csModuleId = "DynParamView";
        private const string _csStructureModule = "StructureModule";
        private const string _csComponentIdLabel = "GuiLinkLabelChannel";

        private const int _ciHdlGetStructureModule = 1;
        private const int _ciHdlObsInterfaceMenu = 2;
        /// <summary>
        /// Observer handles are base plus row; DoUpdate splits them by the remainder of division by
        /// 1000, so rows must stay below 1000, which _ciMaxParams caps.
        /// </summary>
        private const int _ciHdlObsInterfaceVarBase = 1000;     // + row
        private const int _ciHdlObsMenuBase = 2000;             // + row
        private const int _ciHdlObsParamBase = 3000;            // + row
        private const int _ciMaxParams = 1000;

        private const int _ciXCtrlOffsetLabel = -2;
        private const int _ciYCtrlOffsetLabel = 5;
        private const int _ciXCtrlSpacing = 5;
        private const int _ciXValueMinWidth = 60;
        private const int _ciYCtrlHeight = 23;
        /// <summary>
        /// Index passed to GetSystemMetrics in TextWidth, whose result is added twice to each
        /// measured width.
        /// </summary>
        private const int _ciSmCxEdge = 45;

        #endregion // Constants

        #region Attributes

        private System.Windows.Forms.LinkLabel linkLabel;

        /// <summary>
        /// Update and Row_TextChanged act only in the Active state, which the first interface menu
        /// content sets.
        /// </summary>
        private enumControlState _enControlState = enumControlState.ControlStateStartUp;
        private string _sCurrentLangID = "en";

        private ISTDGUIModuleLayoutCB _pModuleLayoutCB = null;

        private string _sInitInterfaceMenu = null;
        private enumSDKAccessType _enInitInterfaceAccess = (enumSDKAccessType)(-1);

        private IStructure _ISDKStructureModule = null;
        private CWSingleObserver _ObsInterfaceMenu = null;
        private ArrayList _DynParams = new ArrayList();

        /// <summary>
        /// -1 until SDKLabelModule.Attach succeeds and again after ReleaseLabelModule.
        /// </summary>
        private int _iHdlLabelAttach = -1;
        /// <summary>
        /// Raised each time rows are rebuilt or enumeration observations restarted, and passed to
        /// the label callback object.
        /// </summary>
        private int _iUpdateTimeStamp = 0;
        private clsLabelModuleCB _labelModuleCB = null;
        private ParamInterfaceHelper _ParamInterfaceHelper = new ParamInterfaceHelper();

        /// <summary>
        /// Created in the constructor and cleared in OnRelease.
        /// </summary>
        public ZenbeFen.JobManager.clsJobManager JobManager = null;

        #endregion // Attributes

        #endregion // Member variables

        #region Constructor, destructor

        public DynParamViewControl() : base(true)
        {
            InitializeComponent();

            // Instantiate Job Manager
            JobManager = new ZenbeFen.JobManager.clsJobManager(false, -1, GetType(), _csModuleId);
        }

        #endregion // Constructor, destructor

        #region Member functions

        #region Overrides

        // gets called by the framework when the control is initialized
        protected override void OnInitialized()
        {
            // Without a label module nothing else can start, so the control stays in error.
            if (SDKLabelModule == null)
            {
                FatalError("Label-Module == null!");
                return;
            }

            // The && stops at the first missing parameter, so only that one is reported.
            if (CheckParameter(_csInitInterfaceMenu) &&
                CheckParameter(_csInitInterfaceAccess))
            {
                _sInitInterfaceMenu = GetInitParameter(_csInitInterfaceMenu);
                string sAccess = GetInitParameter(_csInitInterfaceAccess).ToLower();
                // ToLower makes the test case-insensitive: "Offline" or "0" give offline access,
                // any other text such as "1" or "online" gives online access.
                if (sAccess == "0" || sAccess == "offline" || sAccess == "false")
                {
                    _enInitInterfaceAccess = enumSDKAccessType.SDKACCESS_OfflineOn;
                }
                else
                {
                    _enInitInterfaceAccess = enumSDKAccessType.SDKACCESS_Online;
                }

                // Register label module callback for enumeration texts
                _labelModuleCB = new clsLabelModuleCB(this);
                _iHdlLabelAttach = SDKLabelModule.Attach(_labelModuleCB, _csModuleId);
                // A handle below 1 is treated as failure: the control goes to error and never
                // requests the structure module.
                if (_iHdlLabelAttach < 1)
                {
                    FatalError("SDKLabelModule.Attach returned("
                        + _iHdlLabelAttach.ToString() + ")!");
                    return;
                }

                // Registered before the structure module is requested, so the component exists
                // before any observer is created.
                ComponentManager.AddComponent(_csModuleId, this);

                // Menus of the selected parameters come from the structure module
                SDKManager.RequestModule(_csStructureModule, new StructureModule(this, _ciHdlGetStructureModule));
            }
        }

        /// <summary>
        /// Overridden framework method. Unregisters all observers and releases resources.
        /// </summary>
        protected override void OnRelease()
        {
            // Observers are released before the label module is detached, so SwitchParam inside
            // ReleaseDynParams can still stop enumeration observations.
            if (_ObsInterfaceMenu != null)
            {
                _ObsInterfaceMenu.Release();
                _ObsInterfaceMenu = null;
            }
            ReleaseDynParams();
            ReleaseLabelModule();
            ReleaseLayout();

            _ISDKStructureModule = null;
            _labelModuleCB = null;
            JobManager = null;
        }

        /// <summary>
        /// Release the resources used by the user control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion // Overrides

        #region Init parameters

        // check for available init parameter and report error if not
        private bool CheckParameter(string parText)
        {
            // Null and empty text both count as missing.
            if ((GetInitParameter(parText) != null)
                && (GetInitParameter(parText).Length > 0))
            {
                return true;
            }

            FatalError("Init Parameter (" + parText + ") missing!");
            return false;
        }

        #endregion // Init parameters

        #region Interface menu and variables

        /// <summary>
        /// Start observation of the interface menu once the structure module is there.
        /// </summary>
        private void OnGotStructureModule()
        {
            // The interface menu is observed for its appearance; its content arrives in DoUpdate
            // under handle 2.
            _ObsInterfaceMenu = new CWSingleObserver(
                _enInitInterfaceAccess, _sInitInterfaceMenu, this, _ciHdlObsInterfaceMenu,
                new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.enSDKObserveMenuAppearance });
            _ObsInterfaceMenu.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);
        }

        /// <summary>
        /// New content of the interface menu: one row per interface variable.
        /// </summary>
        private void OnGotInterfaceMenu(object newValue)
        {
            ObsMenuItemArray obsMenu = new ObsMenuItemArray(newValue);

            // Every new menu content rebuilds all rows from scratch, dropping their observers and
            // controls.
            ReleaseDynParams();
            // The limit counts all menu items, variables or not, so rows stay below 1000 and their
            // handles stay distinct.
            for (int i = 0; i < obsMenu.Count && i < _ciMaxParams; i++)
            {
                if (obsMenu[i]._Kind != enumMenuItemKind.enSO_ITEM_VARIABLE)
                {
                    continue;
                }

                DynParam dp = new DynParam();
                dp._sInterfaceVarId = obsMenu[i]._Id;
                dp._linkLabel = new LinkLabel();
                dp._linkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
                dp._linkLabel.VisitedLinkColor = Color.Navy;
                // Both controls stay hidden until SwitchParam gives the row a parameter.
                dp._linkLabel.Visible = false;
                dp._linkLabel.TextChanged += new EventHandler(this.Row_TextChanged);
                dp._textBoxValue = new TextBox();
                dp._textBoxValue.ReadOnly = true;
                dp._textBoxValue.Visible = false;
                dp._textBoxValue.TextChanged += new EventHandler(this.Row_TextChanged);
                Controls.Add(dp._linkLabel);
                Controls.Add(dp._textBoxValue);
                _DynParams.Add(dp);

                // The observer is created after the row is added, so its handle uses the row's
                // index (Count - 1) and the row already exists if the first value comes back at
                // once.
                dp._ObsInterfaceVar = new CWSingleObserver(
                    _enInitInterfaceAccess, dp._sInterfaceVarId, this, _ciHdlObsInterfaceVarBase + _DynParams.Count - 1,
                    new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.enumSDKStdAttrObsValue });
                dp._ObsInterfaceVar.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);
            }

            // Rows are built before the state turns Active, so their text changes trigger layout
            // only from here on.
            SwitchState(enumControlState.ControlStateActive);
        }

        /// <summary>
        /// New value of an interface variable: observe the menu of the parameter it names.
        /// </summary>
        private void OnGotInterfaceValue(DynParam dp, object newValue)
        {
            // The old menu observer and parameter go first, so a value that doesn't parse leaves
            // the row empty and hidden.
            if (dp._ObsMenu != null)
            {
                dp._ObsMenu.Release();
                dp._ObsMenu = null;
            }
            SwitchParam(dp, null);
            dp._initMenuMatchedItems = null;

            if (_ParamInterfaceHelper.ParseActiveVarValue(Convert.ToString(newValue),
                out dp._sModuleId, out dp._sMenuId, out dp._sParamId, out dp._iIdxStrucMenu, out dp._enAccess))
            {
                // The parsed parameter is kept aside and the row shows none until the menu match
                // names it, so OnGotParamMenu sees a change and switches.
                string sParamId = dp._sParamId;
                dp._sParamId = null;

                IStructureModule structModule = _ISDKStructureModule.GetModuleByName(dp._sModuleId);
                if (structModule != null)
                {
                    IStructureMenu structMenu = structModule.GetMenu(dp._sMenuId);
                    if (structMenu != null && structMenu.MenuItems != null)
                    {
                        dp._initMenuMatchedItems = new MenuMatchedItemArray(structMenu.MenuItems);
                    }
                }

                // With a structure for the menu, the parameter is picked from the observed menu
                // appearance; without it, the parsed name is shown directly.
                if (dp._initMenuMatchedItems != null)
                {
                    dp._ObsMenu = new CWSingleObserver(
                        dp._enAccess, dp._sMenuId, this, _ciHdlObsMenuBase + _DynParams.IndexOf(dp),
                        new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.enSDKObserveMenuAppearance });
                    dp._ObsMenu.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);
                }
                else
                {
                    // no structure for the menu: show the parameter as named
                    SwitchParam(dp, sParamId);
                }
            }
            CallLayout();
        }

        /// <summary>
        /// New appearance of the parameter's menu: the matched item at the stored index is the parameter.
        /// </summary>
        private void OnGotParamMenu(DynParam dp, object newValue)
        {
            MenuMatchedItemArray menuMatched = null;
            // Matches the structure's items against the observed appearance; _iIdxStrucMenu then
            // indexes the matched list, e.g. index 2 in a list of five whose item 2 is matched and
            // valid yields that item's id.
            NotUnique.StrucObsMenuMatch(dp._initMenuMatchedItems, new ObsMenuItemArray(newValue), out menuMatched);

            string sParamId = null;
            // An index out of range or an unmatched or invalid item leaves sParamId null, which
            // hides the row.
            if (menuMatched != null && dp._iIdxStrucMenu >= 0 && dp._iIdxStrucMenu < menuMatched.Count)
            {
                MenuMatchedItem item = menuMatched[dp._iIdxStrucMenu];
                if (item._Matched && item._Valid)
                {
                    sParamId = item._Id;
                }
            }

            // Strings compare by value here, so observers are restarted only when the chosen
            // parameter really changes, not on each appearance update.
            if (sParamId != dp._sParamId)
            {
                SwitchParam(dp, sParamId);
                CallLayout();
            }
        }

        /// <summary>
        /// Show another parameter (or none) in the row: label channel and value observer.
        /// </summary>
        private void SwitchParam(DynParam dp, string sParamId)
        {
            // The row index names the label component and gives the parameter observer its handle,
            // 3000 plus row.
            int iRow = _DynParams.IndexOf(dp);

            if (dp._ObsParam != null)
            {
                dp._ObsParam.Release();
                dp._ObsParam = null;
            }
            // Removed by row name every time, whether or not a parameter was shown before.
            ComponentManager.RemoveComponent(_csComponentIdLabel + iRow.ToString());
            StopEnumLabelObserver(dp);
            dp._bIsEnum = false;
            dp._objValue = null;
            dp._linkLabel.Text = "";
            dp._textBoxValue.Text = "";

            dp._sParamId = sParamId;
            // SetLayout and GetDimension skip rows with no parameter, so hidden rows take no
            // space.
            dp._linkLabel.Visible = (sParamId != null);
            dp._textBoxValue.Visible = (sParamId != null);

            if (sParamId != null)
            {
                ComponentManager.AddComponent(_csComponentIdLabel + iRow.ToString(),
                    new GuiLinkLabelChannel(this, dp._linkLabel, sParamId, sParamId, sParamId));

                // Type and value are observed together; they may arrive in either order, which
                // OnGotParamType handles.
                dp._ObsParam = new CWSingleObserver(
                    dp._enAccess, sParamId, this, _ciHdlObsParamBase + iRow,
                    new enumSDKStdAttributeObserver[] {
                        enumSDKStdAttributeObserver.enumSDKStdAttrObsType,
                        enumSDKStdAttributeObserver.enumSDKStdAttrObsValue });
                dp._ObsParam.Initialize(ComponentManager, SDKManager, SDKLabelModule, _sCurrentLangID);
            }
        }

        /// <summary>
        /// Trigger functionality on event of changed parameter type
        /// </summary>
        private void OnGotParamType(DynParam dp, object newValue)
        {
            switch ((enumSDKVariableType)Convert.ToInt32(newValue))
            {
                case enumSDKVariableType.enSDKTypeEnum8:
                case enumSDKVariableType.enSDKTypeEnum16:
                case enumSDKVariableType.enSDKTypeEnum32:
                case enumSDKVariableType.enSDKTypeEnum:
                    dp._bIsEnum = true;
                    break;
                default:
                    dp._bIsEnum = false;
                    break;
            }
            // A value that came before its type is shown again now that the type is known.
            if (dp._objValue != null)
            {
                OnGotParamValue(dp, dp._objValue);
            }
        }

        /// <summary>
        /// Trigger functionality on event of changed parameter value
        /// </summary>
        private void OnGotParamValue(DynParam dp, object newValue)
        {
            dp._objValue = newValue;
            // Enumeration values get their text later through Update; other values are shown as
            // converted text at once.
            if (dp._bIsEnum)
            {
                StartEnumLabelObserver(dp);
            }
            else
            {
                StopEnumLabelObserver(dp);
                dp._textBoxValue.Text = Convert.ToString(newValue);
            }
        }

        /// <summary>
        /// Release all rows with their observers and controls.
        /// </summary>
        private void ReleaseDynParams()
        {
            foreach (DynParam dp in _DynParams)
            {
                if (dp._ObsInterfaceVar != null)
                {
                    dp._ObsInterfaceVar.Release();
                    dp._ObsInterfaceVar = null;
                }
                if (dp._ObsMenu != null)
                {
                    dp._ObsMenu.Release();
                    dp._ObsMenu = null;
                }
                // SwitchParam needs the component manager to remove the row's label component.
                if (ComponentManager != null)
                {
                    SwitchParam(dp, null);
                }
                Controls.Remove(dp._linkLabel);
                Controls.Remove(dp._textBoxValue);
                dp._linkLabel.Dispose();
                dp._textBoxValue.Dispose();
            }
            _DynParams.Clear();

            // Pending enumeration texts of the old rows are outdated
            if (_labelModuleCB != null)
            {
                _labelModuleCB.SetUpdateTimeStamp(++_iUpdateTimeStamp);
            }
        }

        #endregion // Interface menu and variables

        #region Enumeration labels

        /// <summary>
        /// Start enum text observation of the row's current value.
        /// </summary>
        private void StartEnumLabelObserver(DynParam dp)
        {
            // Only one observation per row runs; the callback handle is the row index, which
            // Update uses to find the row.
            StopEnumLabelObserver(dp);
            // Needs an attached label module and a value; otherwise the text box keeps its cleared
            // text.
            if (_iHdlLabelAttach >= 0 && dp._objValue != null)
            {
                SDKLabelModule.StartEnumItemObservation(
                    _iHdlLabelAttach,                       // module handle
                    dp._enAccess,
                    dp._sParamId,                           // enum parameter
                    Convert.ToInt32(dp._objValue),          // enum value
                    _sCurrentLangID,                        // linked language
                    "",                                     // default text
                    _DynParams.IndexOf(dp),                 // callback handle: row
                    out dp._iHdlLabelEnum);                 // observer handle
            }
        }

        private void StopEnumLabelObserver(DynParam dp)
        {
            // -1 marks no running observation, so stopping twice is harmless.
            if (dp._iHdlLabelEnum >= 0)
            {
                if (SDKLabelModule != null)
                {
                    SDKLabelModule.StopObservation(dp._iHdlLabelEnum);
                }
                dp._iHdlLabelEnum = -1;
            }
        }

        /// <summary>
        /// Restart enum text observations, e.g. in a new language.
        /// </summary>
        private void SwitchLabelObservers()
        {
            if (_labelModuleCB != null)
            {
                // Raising the stamp before restarting marks texts of the earlier observations as
                // outdated.
                _labelModuleCB.SetUpdateTimeStamp(++_iUpdateTimeStamp);
            }
            foreach (DynParam dp in _DynParams)
            {
                if (dp._bIsEnum)
                {
                    StartEnumLabelObserver(dp);
                }
            }
        }

        /// <summary>
        /// Label module released: forget its handles.
        /// </summary>
        public void ReleaseLabelModule()
        {
            // Observations are stopped before Detach, and the handle goes back to -1 so later
            // calls skip the label module.
            if (_iHdlLabelAttach >= 0)
            {
                foreach (DynParam dp in _DynParams)
                {
                    StopEnumLabelObserver(dp);
                }
                if (SDKLabelModule != null)
                {
                    SDKLabelModule.Detach(_iHdlLabelAttach);
                }
                _iHdlLabelAttach = -1;
            }
        }

        /// <summary>
        /// Enumeration text of a row's value (called through clsLabelModuleCB).
        /// </summary>
        /// <param name="hHandle">Row</param>
        /// <param name="bstrCurrentLabel">Text of the enumeration value</param>
        public void Update(int hHandle, string bstrCurrentLabel)
        {
            // Rows out of range, e.g. after a rebuild left fewer rows, and any state but Active
            // are ignored.
            if (_enControlState == enumControlState.ControlStateActive
                && hHandle >= 0 && hHandle < _DynParams.Count)
            {
                ((DynParam)_DynParams[hHandle])._textBoxValue.Text = bstrCurrentLabel;
            }
        }

        #endregion // Enumeration labels

        #region State and layout helpers

        private void Row_TextChanged(object sender, EventArgs e)
        {
            if (_enControlState == enumControlState.ControlStateActive)
            {
                CallLayout();
            }
        }

        private int TextWidth(Control ctrl)
        {
            // Width is the measured text, rounded down, plus 1 plus twice the system metric: text
            // measuring 80.4 with a metric of e gives 81 + 2e.
            using (Graphics g = CreateGraphics())
            {
                return (int)g.MeasureString(ctrl.Text, ctrl.Font).Width + 1
                    + CWGenericSDKModule.API.GetSystemMetrics(_ciSmCxEdge) * 2;
            }
        }

        private void CallLayout()
        {
            // Without a layout callback from the host, layout requests are dropped.
            if (_pModuleLayoutCB != null)
            {
                _pModuleLayoutCB.Layout();
            }
        }

        private void SwitchState(enumControlState state)
        {
            // Error state "eats" all other states
            if (_enControlState != enumControlState.ControlStateError)
            {
                _enControlState = state;
            }
            // The error label shows only in the error state, where SetLayout places it alone.
            linkLabel.Visible = (_enControlState == enumControlState.ControlStateError);
            CallLayout();
        }

        private void FatalError(string text)
        {
            linkLabel.Text = "Error: " + text;
            SwitchState(enumControlState.ControlStateError);
        }

        #endregion // State and layout helpers

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkLabel
            // 
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel.Location = new System.Drawing.Point(8, 8);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(64, 16);
            this.linkLabel.TabIndex = 0;
            this.linkLabel.Text = "...";
            this.linkLabel.Visible = false;
            this.linkLabel.VisitedLinkColor = System.Drawing.Color.Navy;
            // 
            // DynParamViewControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.linkLabel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "DynParamViewControl";
            this.Size = new System.Drawing.Size(400, 56);
            this.ResumeLayout(false);
        }

        #endregion // Windows Form Designer generated code

        #endregion // Member functions

        #region ISTDGUIModuleLayout

        /// <summary>
        /// Sets the layout: one row per shown parameter, label left, value right.
        /// </summary>
        public void SetLayout(int nLenLabel, int nLenValue, int nLenUnit)
        {
            if (nLenUnit > 0)
            {
                // The unit column is folded into the value column with one spacing: label 100,
                // value 60, unit 20 give value 85 and width 190.
                nLenValue += _ciXCtrlSpacing + nLenUnit;
            }
            // Negative lengths leave the width unchanged.
            if (nLenLabel >= 0 && nLenValue >= 0)
            {
                Width = nLenLabel + _ciXCtrlSpacing + nLenValue;
            }

            // In error only the message is placed, one row high.
            if (_enControlState == enumControlState.ControlStateError)
            {
                linkLabel.Top = _ciYCtrlOffsetLabel;
                linkLabel.Left = _ciXCtrlOffsetLabel;
                linkLabel.Width = nLenLabel + _ciXCtrlSpacing + nLenValue;
                Height = _ciYCtrlHeight;
                return;
            }

            // Shown rows stack 23 apart; each label sits 5 lower and 2 left of its row at height
            // 18, the text box at row top with height 21, e.g. the second shown row's label at y
            // 28.
            int iTop = 0;
            foreach (DynParam dp in _DynParams)
            {
                if (dp._sParamId != null)
                {
                    dp._linkLabel.SetBounds(_ciXCtrlOffsetLabel, iTop + _ciYCtrlOffsetLabel, nLenLabel, _ciYCtrlHeight - _ciYCtrlOffsetLabel);
                    dp._textBoxValue.SetBounds(nLenLabel + _ciXCtrlSpacing, iTop, nLenValue, _ciYCtrlHeight - 2);
                    iTop += _ciYCtrlHeight;
                }
            }
            // With no parameter shown the control is zero high.
            Height = iTop;
        }

        public void SetLayoutCallback(ISTDGUIModuleLayoutCB pModuleLayoutCB)
        {
            _pModuleLayoutCB = pModuleLayoutCB;
        }

        /// <summary>
        /// Space needed: widest label, widest value, one row height per shown parameter.
        /// </summary>
        public void GetDimension(out int nLenLabel, out int nLenValue, out int nLenUnit, out int nHeight)
        {
            nLenLabel = 0;
            nLenValue = 0;
            nLenUnit = 0;
            nHeight = 0;

            if (_enControlState == enumControlState.ControlStateError)
            {
                int iWidth = TextWidth(linkLabel);
                // The message width is split around the spacing with the odd pixel going to the
                // label: width 100 gives label 48 and value 47, so 48 + 5 + 47 returns 100.
                nLenLabel = (iWidth - _ciXCtrlSpacing + 1) / 2;
                nLenValue = (iWidth - _ciXCtrlSpacing) / 2;
                nHeight = _ciYCtrlHeight;
                return;
            }

            foreach (DynParam dp in _DynParams)
            {
                if (dp._sParamId != null)
                {
                    nLenLabel = Math.Max(nLenLabel, TextWidth(dp._linkLabel));
                    // Each value column is at least 60 wide even for short or empty texts.
                    nLenValue = Math.Max(nLenValue, Math.Max(_ciXValueMinWidth, TextWidth(dp._textBoxValue)));
                    nHeight += _ciYCtrlHeight;
                }
            }
        }

        public void ReleaseLayout()
        {
            // The callback is released once and then forgotten, so later CallLayout calls do
            // nothing.
            if (_pModuleLayoutCB != null)
            {
                _pModuleLayoutCB.ReleaseLayout();
                _pModuleLayoutCB = null;
            }
        }

        #endregion // ISTDGUIModuleLayout

        #region IXPComponent

        public void Release()
        {
        }

        public bool Initialize(
            IXPComponentManager pComponentManager,
            ISDKManager pManager,
            ISDKLabelModule pLabelModule,
            string strCurrentLanguage)
        {
            // Only the language is taken; the other arguments are unused and the result is always
            // false.
            OnLanguageIDChange(strCurrentLanguage);
            return false;
        }

        public void OnLanguageIDChange(string strLanguageID)
        {
            _sCurrentLangID = strLanguageID;
            // A new language restarts the enumeration text observations of all enumeration rows.
            SwitchLabelObservers();
        }

        #endregion // IXPComponent

        #region IXPAsyncStatusCallback

        private delegate void delOnGotStructureModule();

        /// <summary>
        /// Structure module requested: called on the host's thread, moved to the GUI thread.
        /// </summary>
        public void OnAsyncResult(int AsyncObjectID, object Value, bool bSuccess)
        {
            // A failed request or a result that isn't an IStructure puts the control into error.
            _ISDKStructureModule = bSuccess ? (Value as IStructure) : null;
            if (_ISDKStructureModule == null)
            {
                FatalError("RequestModule(StructureModule) failed");
            }
            else if (IsHandleCreated && InvokeRequired)
            {
                // Without a window handle there is no message loop to post to, so the call runs on
                // the calling thread.
                BeginInvoke(new delOnGotStructureModule(OnGotStructureModule));
            }
            else
            {
                OnGotStructureModule();
            }
        }

        #endregion // IXPAsyncStatusCallback

        #region IXPObserverCallback

        private delegate void delUpdateAttribute(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue);

        public void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
            // Same marshalling as OnAsyncResult: posted to the GUI thread when a handle exists and
            // the caller is on another thread.
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new delUpdateAttribute(DoUpdate), new object[] { iVariable, enObserver, newValue });
            }
            else
            {
                DoUpdate(iVariable, enObserver, newValue);
            }
        }

        private void DoUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
            if (_enControlState == enumControlState.ControlStateError)
            {
                return;
            }

            // Handle 2 is the interface menu; every other handle belongs to a row.
            if (iVariable == _ciHdlObsInterfaceMenu)
            {
                OnGotInterfaceMenu(newValue);
                return;
            }

            // Handles below 1000 other than 2 and rows no longer present are ignored; 3004 gives
            // row 4.
            int iRow = iVariable % _ciMaxParams;
            if (iVariable < _ciHdlObsInterfaceVarBase || iRow >= _DynParams.Count)
            {
                return;
            }
            DynParam dp = (DynParam)_DynParams[iRow];

            // Subtracting the row leaves the base, e.g. 3004 - 4 = 3000, the parameter observer.
            switch (iVariable - iRow)
            {
                case _ciHdlObsInterfaceVarBase:
                    OnGotInterfaceValue(dp, newValue);
                    break;
                case _ciHdlObsMenuBase:
                    OnGotParamMenu(dp, newValue);
                    break;
                case _ciHdlObsParamBase:
                    // The parameter observer reports type and value under the same handle, told
                    // apart by the observed attribute.
                    if (enObserver == enumSDKStdAttributeObserver.enumSDKStdAttrObsType)
                    {
                        OnGotParamType(dp, newValue);
                    }
                    else if (enObserver == enumSDKStdAttributeObserver.enumSDKStdAttrObsValue)
                    {
                        OnGotParamValue(dp, newValue);
                    }
                    break;
            }
        }

        #endregion // IXPObserverCallback
    }
}
