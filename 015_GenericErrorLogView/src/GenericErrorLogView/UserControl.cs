namespace GenericErrorLogView
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using ZenbeFen.JobManager;
    using CWGenericSDKModule;
    using SDKTYPELIBLib;
    using STDGUITYPELIBLib;
    using GUIPixelHelper;

    /**
     * init:
     * LabParam     ... Label parameter for displayed text,
     *                  e.g. Parameter.Stichworte.szText
     * LabAccess    ... Type of parameter access: o.k. for offline mode; online all parameters allowed
     * ParParam     ... Parameter for toggled status,
     *                  e.g. Parameter.ADF2.Prog.Fehler.iUpdateNr
     * ParAccess    ... Type of parameter access: o.k. for offline mode; online all parameters allowed
     *
     * C#-Assembly Info:
     * - Assembly registration for c2v
     */

    [ComVisible(false)]

    public class UserControl : CWBaseSDKControl, ISTDGUIModuleLayout, IXPComponent, IXPObserverCallback
    {
        #region Types

        private enum enumControlState
        {
            ControlStateStartUp = 0,
            ControlStateActive = 1,
            ControlStateError = 2
        }

        #endregion // Types

        #region Member variables

        #region Constants

        private const string _csInitLabParam = "LabParam";
        private const string _csInitLabAccess = "LabAccess";
        private const string _csInitParParam = "ParParam";
        private const string _csInitParAccess = "ParAccess";

        private const string _csModuleId = "ErrorLogView";
        private const string _csLabelEnd = ":";
        private const string _csComponentIdLabel = "GuiLinkLabelChannel";

        private const int _ciHdlParamEnumLabel = 1;
        private const int _ciHdlObsMenu = 2;
        private const int _ciHdlObsLogPar = 3;

        private const int _ciMaxLogEntries = 60;

        private const int _ciXCtrlOffsetLabel = -2;
        private const int _ciYCtrlOffsetLabel = 5;
        private const int _ciYCtrlOffsetComboBox = 0;
        private const int _ciXCtrlSpacing = 5;
        private const int _ciXPictureBox = 21;
        private const int _ciXPictureBoxSpacing = 4;
        private const int _ciYCtrlOffsetPictureBox = 0;
        private const int _ciYCtrlHeight = 21;

        #endregion // Constants


        #region Attributes


        private System.Windows.Forms.LinkLabel linkLabel;
        private System.Windows.Forms.ComboBox comboBox;
        private System.Windows.Forms.Button buttonCurrent;
        private System.Windows.Forms.Button buttonClear;

        private enumControlState _enControlState = enumControlState.ControlStateStartUp;
        private string _sCurrentLangID = "en";

        private ISTDGUIModuleLayoutCB _pModuleLayoutCB = null;
        private ErrorLogManager _ErrorLogManager = null;

        private string _sInitLabParam = null;
        private enumSDKAccessType _enInitLabAccess = (enumSDKAccessType)(-1);
        private string _sInitParParam = null;
        private enumSDKAccessType _enInitParAccess = (enumSDKAccessType)(-1);

        private int _iHdlLabelAttach = -1;
        private int _iHdlLabelEnum = -1;
        private int _iControlLabelTextWidth = 0;
        private int _iControlValueTextWidth = 0;
        private int _iPreventRecursivePaints = 0;

        private CWSingleObserver _ObsLogPar = null;
        private bool _bCurParValidity = false;
        private enumSDKVariableType _enCurParType = enumSDKVariableType.enSDKTypeNone;
        private bool _bCurParIsEnum = false;
        private object _objCurParLogValue = null;

        private clsLabelModuleCB _labelModuleCB = null;

        public ZenbeFen.JobManager.clsJobManager JobManager = null;
        private GuiLinkLabelChannel _GUILinkLabelChannel = null;

        #endregion // Attributes

        #endregion // Member variables

        #region Constructor, destructor

        public UserControl() : base(true)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Under Mono a child measured before its parent has a handle is never shown
            CreateControl();

            // Instantiate Log Manager
            _ErrorLogManager = new ErrorLogManager(comboBox, _ciMaxLogEntries);

            // Instantiate Job Manager
            JobManager = new ZenbeFen.JobManager.clsJobManager(false, -1, GetType(), _csModuleId);
        }

        #endregion // Constructor, destructor

        #region Member functions

        #region Overrides

        // gets called by the framework when the control is initialized
        protected override void OnInitialized()
        {
            // check for objects
            if (SDKLabelModule == null)
            {
                FatalError("Label-Module == null!");
                return;
            }

            if (CheckParameter(_csInitLabParam) &&      // check init parameters
                CheckParameter(_csInitLabAccess) &&
                CheckParameter(_csInitParParam) &&
                CheckParameter(_csInitParAccess))
            {
                _sInitLabParam = GetInitParameter(_csInitLabParam);
                _enInitLabAccess = GetInitAccess(_csInitLabAccess);
                _sInitParParam = GetInitParameter(_csInitParParam);
                _enInitParAccess = GetInitAccess(_csInitParAccess);

                // Register label and menu observer
                _labelModuleCB = new clsLabelModuleCB(this);
                _iHdlLabelAttach = SDKLabelModule.Attach(_labelModuleCB, _csModuleId);
                if (_iHdlLabelAttach < 1)
                {
                    FatalError("SDKLabelModule.Attach returned("
                        + _iHdlLabelAttach.ToString() + ")!");
                    return;
                }

                // Register additional components
                ComponentManager.AddComponent(_csModuleId, this);

                // Start observation
                SwitchLabelObservers();
                _ObsLogPar = new CWSingleObserver(
                    _enInitParAccess, _sInitParParam, this, 3,
                    new enumSDKStdAttributeObserver[] {
                        enumSDKStdAttributeObserver.enumSDKStdAttrObsValidity, 
                        enumSDKStdAttributeObserver.enumSDKStdAttrObsType,
                        enumSDKStdAttributeObserver.enumSDKStdAttrObsEnumItems, 
                        enumSDKStdAttributeObserver.enumSDKStdAttrObsValue});
                if (_ObsLogPar != null)
                {
                    _ObsLogPar.Initialize(
                        ComponentManager,
                        SDKManager,
                        SDKLabelModule,
                        _sCurrentLangID);
                }
                
                // Completed
                SwitchState(enumControlState.ControlStateActive);
            }
        }

        // check for available init parameter
        private bool InitParameterExists(string parText)
        {
            if ((GetInitParameter(parText) != null)
                && (GetInitParameter(parText).Length > 0))
            {
                return true;
            }

            return false;
        }
              
        // check for available init parameter and report warning if not
        private bool CheckParameter(string parText)
        {
            if (InitParameterExists(parText))
            {
                return true;
            }

            FatalError("Init Parameter (" + parText + ") missing!");
            return false;
        }

        // Get access type enumeration
        private enumSDKAccessType GetInitAccess(string initID)
        {
            if  ((GetInitParameter(initID) == "0")
                || (GetInitParameter(initID).ToLower() == "offline")
                || (GetInitParameter(initID).ToLower() == "false"))
            {
                return enumSDKAccessType.enSDKAccessOfflineData;
            }
            else
            {
                return enumSDKAccessType.enSDKAccessOnlineData;
            }
        }

        /// <summary>
        /// Sets the text value of the label control. Additional formating
        /// rules are applied.
        /// </summary>
        /// <param name="text">Text for label</param>
        private void SetLabelText(string text)
        {
            linkLabel.Text = text;
        }

        /// <summary>
        /// Calculates needed space for label after set of new value, e.g.
        /// for log entry number.
        /// </summary>
        private void Label_TextChanged(object sender, EventArgs e)
        {
            // Calculate needed space for complete label control
            int iTextWidthOld = _iControlLabelTextWidth;

            _iControlLabelTextWidth = FontCalculator.CtrlTextWidthInPixel(linkLabel)  // w/o button
                + API.GetSystemMetrics(45) * 2;                                       // add frame around (SM_CXEDGE)

            // adapt layout if necessary
            if (_iControlLabelTextWidth > iTextWidthOld && _enControlState != enumControlState.ControlStateStartUp)
            {
                CallLayout();
            }
        }

        /// <summary>
        /// Adds text to log display and increments opened log entry number.
        /// Resets used width value depending on actual log entries.
        /// </summary>
        /// <param name="text">Text of next had occured error message or 
        /// error count</param>
        private void SetValueText(string text)
        {
            if (_ErrorLogManager != null && comboBox != null)
            {
                // prepare log entry state depending on parameter type
                int iParValue = -1;

                if (_bCurParIsEnum
                    && _objCurParLogValue != null)
                {
                    iParValue = System.Convert.ToInt32(_objCurParLogValue);
                }

                // add log entry to display
                if (_ErrorLogManager.Update(comboBox, iParValue, text, _sCurrentLangID))
                {
                    // count of displayed error log entries is increased/decreased
                    _iControlValueTextWidth = _ErrorLogManager.MaxPixelWidth()
                        + API.GetSystemMetrics(45) * 4      // SM_CXEDGE
                        + API.GetSystemMetrics(2)           // SM_CXVSCROLL
                        + 50;

                    // adapt layout if necessary
                    CallLayout();
                }
            }
        }

        /// <summary>
        /// Switch enum label observer if parameter is enum type
        /// </summary>
        private void SwitchEnumLabelObserver()
        {
            // Stop actual observation
            if (_iHdlLabelEnum >= 0)
            {
                SDKLabelModule.StopObservation(_iHdlLabelEnum);
                _iHdlLabelEnum = -1;
            }

            // Start Enum label observation
            if (_bCurParIsEnum 
                && _objCurParLogValue != null)
            {
                // Start new observation
                SDKLabelModule.StartEnumItemObservation(
                    _iHdlLabelAttach,                           // module handle
                    _enInitParAccess,
                    _sInitParParam,                             // enum parameter
                    System.Convert.ToInt32(_objCurParLogValue), // enum value
                    _sCurrentLangID,                            // linked language
                    "",                                         // default text
                    _ciHdlParamEnumLabel,                       // callback handle
                    out _iHdlLabelEnum);                        // observer handle
            }
        }

        /// <summary>
        /// Deactivate 'old' language dependent labels and 'switch' to new
        /// labels in 'new' language.
        /// </summary>
        private void SwitchLabelObservers()
        {
            // (De-)Activate component
            if (_GUILinkLabelChannel != null)
            {
                ComponentManager.RemoveComponent(_csComponentIdLabel);
                _GUILinkLabelChannel = null;
            }

            // Re-Activate Enum observer
            SwitchEnumLabelObserver();

            // Redirect fixed label channel
            _GUILinkLabelChannel = new GuiLinkLabelChannel(
               this,
               linkLabel,
               _sInitLabParam,
               _sInitLabParam, // unused
               _sInitLabParam  // unused
               );

            ComponentManager.AddComponent(_csComponentIdLabel, _GUILinkLabelChannel);
        }

        /// <summary>
        /// Trigger functionality on event of changed parameter validity to variable
        /// </summary>
        private void OnGotLogParValidity(object newValue)
        {
            Boolean bOldParValidity = _bCurParValidity;
            _bCurParValidity = !(System.Convert.ToInt32(newValue) == 0);

            if (!bOldParValidity
                && _bCurParValidity
                && _objCurParLogValue != null)
            {
                OnGotLogParValue(_objCurParLogValue);
            }
        }

        /// <summary>
        /// Trigger functionality on event of changed parameter type
        /// </summary>
        private void OnGotLogParType(object newValue)
        {
            _enCurParType = (enumSDKVariableType)System.Convert.ToInt32(newValue);

            switch (_enCurParType)
            {
                case enumSDKVariableType.enSDKTypeEnum8:
                case enumSDKVariableType.enSDKTypeEnum16:
                case enumSDKVariableType.enSDKTypeEnum32:
                case enumSDKVariableType.enSDKTypeEnum:
                    _bCurParIsEnum = true;
                    SwitchEnumLabelObserver();
                    break;

                case enumSDKVariableType.enSDKTypeSInt16:
                case enumSDKVariableType.enSDKTypeSInt32:
                    _bCurParIsEnum = false;

                    // Initial Log value (if available)
                    if (_objCurParLogValue != null)
                    {
                        OnGotLogParValue(_objCurParLogValue);
                    }
                    break;

                default:
                    _bCurParIsEnum = false;
                    FatalError("Log parameter type(" + _enCurParType.ToString()
                        + ") is not enum!");
                    break;
            }
        }

        /// <summary>
        /// Trigger functionality on event of changed parameter value
        /// </summary>
        private void OnGotLogParValue(object newValue)
        {
            _objCurParLogValue = newValue;

            if (_bCurParValidity)
            {
                // Renew observation depending on new value
                if (_bCurParIsEnum)
                {
                    SwitchEnumLabelObserver();
                }
                else
                {
                    if (_enCurParType != enumSDKVariableType.enSDKTypeNone)
                    {
                        SetValueText(_objCurParLogValue.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Trigger functionality on event of changed enumeration values
        /// </summary>
        private void OnGotLogParEnumItems(object newValue)
        {
            // Renew observation depending on new value
            if (_objCurParLogValue != null
                && _bCurParIsEnum)
            {
                SwitchEnumLabelObserver();
            }
        }

        /// <summary>
        /// Activates controls depending on actual control state.
        /// </summary>
        private void ShowCurrentControls()
        {
            switch (_enControlState)
            {
                case enumControlState.ControlStateActive:
                    linkLabel.Visible = true;
                    comboBox.Visible = true;
                    buttonCurrent.Visible = true;
                    buttonClear.Visible = true;
                    break;
                case enumControlState.ControlStateError:
                    linkLabel.Visible = true;
                    comboBox.Visible = false;
                    buttonCurrent.Visible = false;
                    buttonClear.Visible = false;
                    break;
                default:
                    linkLabel.Visible = false;
                    comboBox.Visible = false;
                    buttonCurrent.Visible = false;
                    buttonClear.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Call callback for layout calculation. Works only if available.
        /// </summary>
        private void CallLayout()
        {
            if (_pModuleLayoutCB != null)
            {
                _pModuleLayoutCB.Layout();
            }
        }

        /// <summary>
        /// Switch internal control state depending on passed state and states
        /// of other functionalities.
        /// </summary>
        /// <param name="state">Desired control state.</param>
        private void SwitchState(enumControlState state)
        {
            // Error state "eats" all other states
            if (_enControlState != enumControlState.ControlStateError)
            {
                _enControlState = state;
            }

            // After state change, control has to resize itself
            CallLayout();
        }

        /// <summary>
        /// Shows the error text in the label and switches the control
        /// into error state.
        /// </summary>
        /// <param name="text">Error description.</param>
        private void FatalError(string text)
        {
            SetLabelText("Error: " + text);
            SwitchState(enumControlState.ControlStateError);
        }

        /// <summary>
        /// Part of Visual Control Panel 'button-row'. Shows current log
        /// entry at intended position.
        /// </summary>
        private void buttonCurrent_Click(object sender, System.EventArgs e)
        {
            if ((_ErrorLogManager != null) && (comboBox != null))
            {
                _ErrorLogManager.ShowCurrent(comboBox);
            }
        }

        /// <summary>
        /// Part of Visual Control Panel 'button-row'. Clears log display.
        /// </summary>
        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            if ((_ErrorLogManager != null) && (comboBox != null))
            {
                _ErrorLogManager.ClearLog(comboBox);
            }
        }

        /// <summary>
        /// Functionality to trigger label, text field and combobox
        /// checking for used screen area and resizing, if needed.
        /// </summary>
        /// <param name="sender">Control, that sends paint event. Unused.</param>
        /// <param name="e">Event arguments. Unused.</param>
        private void UserControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Refresh label area on every paint event
            linkLabel.Refresh();

            // Refresh combo box area on every paint event
            comboBox.Refresh();

            if (++_iPreventRecursivePaints == 1)
            {
                // Refresh buttons on first paint event
                buttonCurrent.Refresh();    // overdrawn by combo box paint event
                buttonClear.Refresh();
            }
            _iPreventRecursivePaints--;
        }

        #endregion // Overrides

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Overridden framework method. Gets called when control is released
        /// by framework. Unregisters all observer and releases resources.
        /// </summary>
        protected override void OnRelease()
        {
            // Release observer
            if (_ObsLogPar != null)
            {
                _ObsLogPar.Release();
                _ObsLogPar = null;
            }

            // release control specific ressources
            if (_ErrorLogManager != null)
            {
                _ErrorLogManager.OnRelease();
            }
            ReleaseLabelModule();
            ReleaseLayout();

            if (_labelModuleCB != null)
            {
                _labelModuleCB = null;
            }

            if (JobManager != null)
            {
                JobManager = null;
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserControl));
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.buttonCurrent = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // linkLabel
            // 
            this.linkLabel.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel.Location = new System.Drawing.Point(8, 8);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.linkLabel.Size = new System.Drawing.Size(64, 16);
            this.linkLabel.TabIndex = 0;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "...";
            this.linkLabel.Visible = false;
            this.linkLabel.VisitedLinkColor = System.Drawing.Color.Navy;
            this.linkLabel.TextChanged += new System.EventHandler(this.Label_TextChanged);
            // 
            // comboBox
            // 
            this.comboBox.BackColor = System.Drawing.SystemColors.Window;
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.Location = new System.Drawing.Point(80, 8);
            this.comboBox.MaxDropDownItems = 20;
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(121, 21);
            this.comboBox.TabIndex = 1;
            this.comboBox.TabStop = false;
            this.comboBox.Visible = false;
            // 
            // buttonCurrent
            // 
            this.buttonCurrent.Image = ((System.Drawing.Image)(resources.GetObject("buttonCurrent.Image")));
            this.buttonCurrent.Location = new System.Drawing.Point(208, 8);
            this.buttonCurrent.Name = "buttonCurrent";
            this.buttonCurrent.Size = new System.Drawing.Size(21, 21);
            this.buttonCurrent.TabIndex = 2;
            this.buttonCurrent.Visible = false;
            this.buttonCurrent.Click += new System.EventHandler(this.buttonCurrent_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Image = ((System.Drawing.Image)(resources.GetObject("buttonClear.Image")));
            this.buttonClear.Location = new System.Drawing.Point(240, 8);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(21, 21);
            this.buttonClear.TabIndex = 3;
            this.buttonClear.Visible = false;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // UserControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCurrent);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.linkLabel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "UserControl";
            this.Size = new System.Drawing.Size(544, 56);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControl_Paint);
            this.ResumeLayout(false);
        }

        // This function should contain code necessary to register the control as a 
        // COM control. This code is executed during regasm and should not be 
        // deleted or otherwise altered.
        [ComRegisterFunction]
        static void ComRegister(Type t)
        {
            string keyString = "CLSID\\" + t.GUID.ToString("B");
            using (Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyString, true))
            {
                using(Microsoft.Win32.RegistryKey subKey = baseKey.CreateSubKey("Control")) { }
                using (Microsoft.Win32.RegistryKey subKey = baseKey.CreateSubKey("MiscStatus")) { subKey.SetValue("", "131457"); }
                using (Microsoft.Win32.RegistryKey subKey = baseKey.CreateSubKey("TypeLib"))
                {
                    Guid g = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    subKey.SetValue("", g.ToString("B"));
                }
                using (Microsoft.Win32.RegistryKey subKey = baseKey.CreateSubKey("Version"))
                {
                    System.Version v = t.Assembly.GetName().Version;
                    string ver = string.Format("{0}.{1}", v.Major, v.Minor);
                    if (ver == "0.0")
                        ver = "1.0";
                    subKey.SetValue("", ver);
                }
            }
        }

        // This function should contain code necessary to unregister the control as a 
        // COM control. This code is executed during regasm/u and should not be deleted or 
        // otherwise altered.
        [ComUnregisterFunction]
        static void ComUnregister(Type t)
        {
            string keyString = "CLSID\\" + t.GUID.ToString("B");
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(keyString);
        }

        #endregion // Windows Form Designer generated code
        #endregion // Member functions

        #region ISTDGUIModuleLayoutInterface

        /// <summary>
        /// Interface function from memory management. Release needed ressources.
        /// </summary>
        public void ReleaseLabelModule()
        {
            // Deactivate Component
            if (_GUILinkLabelChannel != null)
            {
                ComponentManager.RemoveComponent(_csComponentIdLabel);
                _GUILinkLabelChannel = null;
            }

            if (_iHdlLabelAttach >= 0)
            {
                if (SDKLabelModule != null)
                {
                    if (_iHdlLabelEnum >= 0)
                    {
                        SDKLabelModule.StopObservation(
                            _iHdlLabelEnum);
                    }

                    SDKLabelModule.Detach(_iHdlLabelAttach);
                }
                _iHdlLabelAttach = -1;
            }
            _iHdlLabelEnum = -1;
        }

        /// <summary>
        /// Called by framework to trigger functionality for new observation
        /// update. Passes the enumeration label to the log display.
        /// </summary>
        /// <param name="hHandle">Observer handle</param>
        /// <param name="bstrCurrentLabel">Text of observed enumeration value</param>
        public void Update(int hHandle, string bstrCurrentLabel)
        {
            // Functionality could only be handled if in active state.
            if (_enControlState != enumControlState.ControlStateError)
            {
                if (hHandle == _ciHdlParamEnumLabel)
                {
                    SetValueText(bstrCurrentLabel);
                }
                else
                {
                    FatalError("Label update hHandle(" + hHandle.ToString()
                        + ") unknown. Text(" + bstrCurrentLabel + ")!");
                }
            }
        }

        /// <summary>
        /// Sets the layout of the control with given size for label,
        /// line log value entry and units.
        /// </summary>
        /// <param name="nLenLabel">Pixel width fixed label text</param>
        /// <param name="nLenValue">Pixel width variable log values entry</param>
        /// <param name="nLenUnit">Unused, units not realized via frame</param>
        private bool setLayout(int nLenLabel, int nLenValue, int nLenUnit)
        {
            // Controls unit space into label space!
            if (nLenUnit > 0)
            {
                nLenLabel += _ciXCtrlSpacing + nLenUnit;
                nLenUnit = 0;
            }

            // Frame size depends on label and value only
            if (nLenLabel >= 0 && nLenValue >= 0)
            {
                Width = nLenLabel + _ciXCtrlSpacing + nLenValue;
            }

            // Layout depends on active state
            switch(_enControlState)
            {
                case enumControlState.ControlStateError:
                    linkLabel.Top     = _ciYCtrlOffsetLabel;
                    linkLabel.Left    = _ciXCtrlOffsetLabel;     // no Xblank
                    linkLabel.Width   = nLenLabel + _ciXCtrlSpacing + nLenValue;
                    break;

                case enumControlState.ControlStateActive:
                case enumControlState.ControlStateStartUp:
                default:
                    if (nLenLabel >= 0)
                    {
                        linkLabel.Top = _ciYCtrlOffsetLabel;
                        linkLabel.Left = _ciXCtrlOffsetLabel;     // no Xblank
                        linkLabel.Width = nLenLabel + _ciXCtrlSpacing;
                    }

                    // Render only if minimal control entry space is available
                    if (nLenValue > (_ciXPictureBox + _ciXPictureBoxSpacing + _ciXPictureBoxSpacing + _ciXPictureBox))
                    {
                        comboBox.Left = nLenLabel + _ciXCtrlSpacing;
                        comboBox.Top = _ciYCtrlOffsetComboBox;
                        comboBox.Width = nLenValue - (_ciXPictureBox + _ciXPictureBoxSpacing + _ciXPictureBoxSpacing + _ciXPictureBox);

                        buttonCurrent.Left = comboBox.Right + _ciXPictureBoxSpacing;
                        buttonCurrent.Top = _ciYCtrlOffsetPictureBox;
                        buttonCurrent.Width = _ciXPictureBox;

                        buttonClear.Left = buttonCurrent.Right + _ciXPictureBoxSpacing;
                        buttonClear.Top = _ciYCtrlOffsetPictureBox;
                        buttonClear.Width = _ciXPictureBox;
                    }
                    else
                    {
                        comboBox.Left = 11111;
                        buttonClear.Left = 11111;
                        buttonCurrent.Left = 11111;
                    }
                break;
            }

            // Render/ Deactivate controls
            ShowCurrentControls();

            return true;
        }

        /// <summary>
        /// Sets the layout of the control with given size for label,
        /// line log value entry and units.
        /// </summary>
        /// <param name="nLenLabel">Pixel width fixed label text</param>
        /// <param name="nLenValue">Pixel width variable log values entry</param>
        /// <param name="nLenUnit">Unused, units not realized via frame</param>
        public void SetLayout(int nLenLabel, int nLenValue, int nLenUnit)
        {
            setLayout(nLenLabel, nLenValue, nLenUnit);
        }

        /// <summary>
        /// Sets the control's callback, if control enters framework.
        /// Used for return values like needed layout values.
        /// </summary>
        /// <param name="pModuleLayoutCB">Callback pointer</param>
        public void SetLayoutCallback(ISTDGUIModuleLayoutCB pModuleLayoutCB)
        {
            _pModuleLayoutCB = pModuleLayoutCB;
        }

        /// <summary>
        /// Called by framework to obtain layout dimensions necessary for the
        /// associated labels, input fields, units whose values' are supposed
        /// to be rendered within the same row.
        /// </summary>
        /// <param name="nLenLabel">Minimal weidth of the associated label control in pixel</param>
        /// <param name="nLenValue">Minimal weidth of the associated value control in pixel</param>
        /// <param name="nLenUnit">Minimal weidth of the associated unit control in pixel</param>
        /// <param name="nHeight">Minimal heigt of the module's control</param>
        public void GetDimension(out int nLenLabel, out int nLenValue, out int nLenUnit, out int nHeight)
        {
            // Provide needed space depending on active state
           if (_enControlState == enumControlState.ControlStateError)
            {
                // use complete space
                nLenLabel = (_iControlLabelTextWidth
                    - _ciXCtrlSpacing 
                    + 1) / 2;
                nLenValue = (_iControlLabelTextWidth
                    - _ciXCtrlSpacing) / 2;
            }
            else
            {
                // detailed space calculation
                nLenLabel = _iControlLabelTextWidth;
                nLenValue = _iControlValueTextWidth; 
            }

            // Always the same
            nLenUnit = 0;
            nHeight = _ciYCtrlHeight;
        }

        /// <summary>
        /// Called by framework to signal the module that it should release
        /// the layout callback reference.
        /// </summary>
        public void ReleaseLayout()
        {
            if (_pModuleLayoutCB != null)
            {
                _pModuleLayoutCB.ReleaseLayout();
                _pModuleLayoutCB = null;
            }
        }

        #endregion // ISTDGUIModuleLayoutInterface

        #region IXPComponent

        /*! 
            CWComponent interface functions
        */
        public void Release() 
        {
            // Errors not evaluated here any longer
        }

        public bool Initialize(
            IXPComponentManager pComponentManager,
            ISDKManager pManager,
            ISDKLabelModule pLabelModule,
            string strCurrentLanguage)
        {
            OnLanguageIDChange(strCurrentLanguage);
            return false;
        }

        public void OnLanguageIDChange(string strLanguageID)
        {
            // Save GUI language ID
            _sCurrentLangID = strLanguageID;
            
            // Actualise label observation
            this.SwitchLabelObservers();
        }

        #endregion // IXPComponent

        #region IXPObserverCallback

        /*! 
            Implements IXPObserverCallback interface
        */
        public void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
            bool bProcessed = true;

            switch(iVariable)
            {
                case _ciHdlObsLogPar:
                    switch(enObserver)
                    {
                        case enumSDKStdAttributeObserver.enumSDKStdAttrObsValidity:
                            OnGotLogParValidity(newValue);
                            break;
                        case enumSDKStdAttributeObserver.enumSDKStdAttrObsType:
                            OnGotLogParType(newValue);
                            break;
                        case enumSDKStdAttributeObserver.enumSDKStdAttrObsEnumItems:
                            OnGotLogParEnumItems(newValue);
                            break;
                        case enumSDKStdAttributeObserver.enumSDKStdAttrObsValue:
                            OnGotLogParValue(newValue);
                            break;
                        default:
                            bProcessed = false;
                            break;
                    }
                    break;
                default:
                    bProcessed = false;
                    break;
            }

            // unhandled observer?
            if (bProcessed == false)
            {
                FatalError("ErrorLogView: OnUpdate unhandled("
                    + iVariable.ToString() + ","
                    + enObserver.ToString() + ")("
                    + newValue.ToString() + ")");
            }
        }

        #endregion // IXPObserverCallback
    }
}
