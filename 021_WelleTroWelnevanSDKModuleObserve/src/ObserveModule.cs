namespace WelleTro.Welnevan.SDKModule.ObserveModule
{
    #region Using directives
    using System;
    using System.Xml;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ZenbeFen.JobManager;
    using SDKTYPELIBLib;
    using Solvonex.Instrumentation.WF.Plot;
    using DevExpress.XtraLayout;

    using System.Runtime.InteropServices;
    #endregion

    /// <summary>
    /// Implementation of the ISDKModule interface. 
    /// This class represents an Observer SDKModule sample implementation.
    /// </summary>
    public class ObserveModule : DevExpress.XtraEditors.XtraUserControl, ISDKModule, ISDKObserverCallback, CWBASEINTERFACESLib.ISDKModuleProvider
    {
        #region Windows Form Designer generated code

        #region Initializer

        // Initializer of JobManager
        private readonly ZenbeFen.JobManager.clsJobManager _JobManager;
        #endregion

        #endregion Windows Form Designer generated code

		/// <summary>
		/// Extended window styles
		/// </summary>
		[Flags]
		public enum ExtendedWindowStyleFlags : int
		{
			WS_EX_DLGMODALFRAME = 0x00000001,
			WS_EX_NOPARENTNOTIFY = 0x00000004,
			WS_EX_TOPMOST = 0x00000008,
			WS_EX_ACCEPTFILES = 0x00000010,
			WS_EX_TRANSPARENT = 0x00000020,
			WS_EX_MDICHILD = 0x00000040,
			WS_EX_TOOLWINDOW = 0x00000080,
			WS_EX_WINDOWEDGE = 0x00000100,
			WS_EX_CLIENTEDGE = 0x00000200,
			WS_EX_CONTEXTHELP = 0x00000400,
			WS_EX_RIGHT = 0x00001000,
			/// <summary>
			/// WS_EX_LEFT, WS_EX_LTRREADING and WS_EX_RIGHTSCROLLBAR are zero, so a bitwise AND can
			/// never detect them; they only mean that the matching nonzero flag is absent.
			/// </summary>
			WS_EX_LEFT = 0x00000000,
			WS_EX_RTLREADING = 0x00002000,
			WS_EX_LTRREADING = 0x00000000,
			WS_EX_LEFTSCROLLBAR = 0x00004000,
			WS_EX_RIGHTSCROLLBAR = 0x00000000,
			/// <summary>
			/// SetControlParent sets only this flag; Windows dialog navigation treats a window
			/// carrying it as a container whose child windows join Tab-key traversal.
			/// </summary>
			WS_EX_CONTROLPARENT = 0x00010000,
			WS_EX_STATICEDGE = 0x00020000,
			WS_EX_APPWINDOW = 0x00040000,

			WS_EX_LAYERED = 0x00080000,
			WS_EX_NOINHERITLAYOUT = 0x00100000, // Disable inheritence of mirroring by children
			WS_EX_LAYOUTRTL = 0x00400000, // Right to left mirroring
			WS_EX_COMPOSITED = 0x02000000,
			WS_EX_NOACTIVATE = 0x08000000
		}

		/// <summary>
		/// Index passed to GetWindowLong and SetWindowLong to address the extended-style value of a
		/// window instead of its ordinary style.
		/// </summary>
		public const int GWL_EXSTYLE = (-20);

		/// <summary>
		/// Reads a 32-bit window value; CharSet.Auto lets the runtime bind the ANSI or Unicode
		/// export of user32.
		/// </summary>
		[DllImport("user32", CharSet = CharSet.Auto)]
		public static extern uint GetWindowLong(IntPtr hwnd, int nIndex);

		/// <summary>
		/// Writes a 32-bit window value and returns the value it replaced, which
		/// SetExtendedWindowStyle passes back to its caller.
		/// </summary>
		[DllImport("user32", CharSet = CharSet.Auto)]
		public static extern uint SetWindowLong(IntPtr hwnd, int nIndex,	uint dwNewLong);

        /// <summary>
        /// structure to store the data associated with the obserable user configuration parameters
        /// </summary>
        private struct conditionedStatusEnumItem
        {
            /// <summary>
            /// Filled by ParseDianavId: enumItemID from the ENUM element's ID attribute,
            /// enumDDStringItem from its DDSTRING attribute and enumItemLabel from its first
            /// child's text; translateValidEnumItems matches incoming enum strings against either
            /// the DD string or the label depending on busID.
            /// </summary>
            public UInt64 enumItemID;
            public string enumDDStringItem;
            public string enumItemLabel;
        };

        /// <summary>
        /// structure to store the data associated with the observable attributes
        /// </summary>
        internal class observerParameter
        {
            /// <summary>
            /// ParameterName is the variable name handed to ISDKManager.GetObjectID, and
            /// ObserverType chooses which standard attribute of that variable is observed.
            /// </summary>
            internal string ParameterName;
            internal enumSDKStdAttributeObserver ObserverType;
            /// <summary>
            /// Identifier is drawn from incrementIdentifier, so it differs for every entry across
            /// all tabs; it is passed to Attach and is the key Update compares with hObserver.
            /// </summary>
            internal int Identifier;
            /// <summary>
            /// DisplayObject holds a BarGraphControl, LiveCurvePlotControl, TextEdit or
            /// AIParameters instance, and Update casts it according to DisplayType and
            /// PlotAxisHandle, so the two must be set consistently.
            /// </summary>
            internal object DisplayObject;
            internal enumObserverDisplayTypes DisplayType;
            /// <summary>
            /// Null means not yet attached; RequestObservers attaches only entries where this is
            /// null, and DestroyObservers sets it back to null so a later tab selection attaches
            /// again.
            /// </summary>
            internal ISDKObserver AttributeObserver = null;
            /// <summary>
            /// Stays -1 until Attach returns a handle, which Enable, Disable and Detach all take.
            /// </summary>
            internal System.Int32 Handle = -1;
            /// <summary>
            /// -1 marks an entry bound to a bar graph or panel; Update treats any value above zero
            /// as an axis id of the tab's LiveCurvePlotControl.
            /// </summary>
            internal int PlotAxisHandle = -1;

            /// <summary>
            /// Used for bar graph, text box and AIParameters targets, leaving PlotAxisHandle at -1
            /// so Update takes the non-plot branch.
            /// </summary>
            internal observerParameter(string newParameterName, enumSDKStdAttributeObserver newObserverType, int newIdentifier,
                object newDisplayObject, enumObserverDisplayTypes newDisplayType)
            {
                this.ParameterName = newParameterName;
                this.ObserverType = newObserverType;
                this.Identifier = newIdentifier;
                this.DisplayObject = newDisplayObject;
                this.DisplayType = newDisplayType;
            }

            /// <summary>
            /// Used for live plot targets; newPlotAxisHandle must equal the id given to
            /// AddAxisToDisplay and AddCurveToDisplay for that curve.
            /// </summary>
            internal observerParameter(string newParameterName, enumSDKStdAttributeObserver newObserverType, int newIdentifier,
                object newDisplayObject, enumObserverDisplayTypes newDisplayType, int newPlotAxisHandle)
            {
                this.ParameterName = newParameterName;
                this.ObserverType = newObserverType;
                this.Identifier = newIdentifier;
                this.DisplayObject = newDisplayObject;
                this.DisplayType = newDisplayType;
                this.PlotAxisHandle = newPlotAxisHandle;
            }
        };

        /// <summary>
        /// Each value selects one branch of the switch in Update and so fixes both the cast applied
        /// to DisplayObject and the property or plot call that receives the value.
        /// </summary>
        internal enum enumObserverDisplayTypes
        {
            unitValue,
            unitEnum,
            rangeMax,
            rangeMaxDisplayFormat,
            rangeMin,
            rangeMinDisplayFormat,
            parameterValue,
            parameterValueDisplayFormat,
            statusValue,
            statusEnum,
            statusCurrentEnumItemLabel,
            label,
            directParameterValue,
            AIMode,
            AIModeEnum,
            AIModeLabel,
            AISimulationEnabled,
            AISimulationEnabledEnum,
            AISimulationEnabledLabel,
            AISimulationValue,
            AISimulationValueLabel,
            AISimulationStatus,
            AISimulationStatusEnum,
            AISimulationStatusLabel,
            AddParam1,
            AddParam1Unit,
            AddParam1Label,
            AddParam2,
            AddParam2Type,
            AddParam2Enum,
            AddParam2Label,
            AddParam2Unit,
            AddParam3,
            AddParam3Unit,
            AddParam3Label,
            AddParam4,
            AddParam4Unit,
            AddParam4Label,
        };

        /// <summary>
        /// Maps a tab page index (boxed int) to an ArrayList of observerParameter entries for that
        /// tab; CreateTab adds one key per tab, and RequestObservers, DestroyObservers and Update
        /// read it.
        /// </summary>
        private Hashtable observerParameters = new Hashtable();
        private string moduleID;                                                 // holds the module ID
        /// <summary>
        /// Starts at 0 and is post-incremented for each observerParameter, so identifiers run 0, 1,
        /// 2 and onward in creation order across all tabs.
        /// </summary>
        private int incrementIdentifier;                                         // increment identifier used for observer parameters
        /// <summary>
        /// Starts at 1 and is incremented before any plot axis is created, so every axis handle is
        /// at least 2 and passes Update's greater-than-zero test.
        /// </summary>
        private int incrementPlotIdentifier;                                     // increment identifier used for plot attributes
        private string langID;                                                   // holds the language ID
        /// <summary>
        /// Null when ParseDianavId finds no matching ID or no ENUM children;
        /// translateValidEnumItems then returns an empty array for every status enum update.
        /// </summary>
        private ArrayList statusItems;                                           // holds the enum label values for the conditional parameter

        private XmlDocument dianavLocXMLDoc;                                     // the "dianavaloc.xml" document
        private string busID;                                                    // holds the bus ID
        private XmlNamespaceManager dianavLocNamespaceManager;                   // the "dianavaloc.xml" namespace
        private XmlDocument dianavXMLDoc;                                        // the "dianav.xml" document
        private XmlNamespaceManager dianavNamespaceManager;                      // the "dianav.xml" namespace
        /// <summary>
        /// CreateTab gives the n-th sub-menu of a tab color n, restarting at index 0 on each tab,
        /// so five entries cover tabs with up to five sub-menus; a sixth would index past the end
        /// and throw, stopping ParseDianav's tab loop.
        /// </summary>
        private System.Drawing.Color[] plotColors = {Color.Teal, Color.Blue, Color.Peru, Color.Red, Color.DarkMagenta};
        
        /// <summary>
        /// Created on first need by Initialize or GetSDKModuleInterface and reused afterwards; it
        /// is the callback object given to every Attach call.
        /// </summary>
        private SDKModuleObserverWrapper _SDKWrapper = null;                     // holds the SDK Wrapper
        /// <summary>
        /// Set in Initialize and cleared in Disconnect; RequestObservers and
        /// InitializeDianavParsing dereference it, so both need it set.
        /// </summary>
        private SDKTYPELIBLib.ISDKManager _sdkManager = null;                    // holds the SDK object

        private System.Boolean _bEnableJobManager = false;                       // flag indicating if job manager is used

        /// <summary>
        /// Created in InitializeComponent; its page indices are the keys of observerParameters, and
        /// its SelectedPageChanged event triggers RequestObservers.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;

        /// <summary>
        /// constructor
        /// </summary>
        public ObserveModule()
        {
            // Must run before anything touches xtraTabControl1, which CreateTab and
            // SetControlParent use.
            InitializeComponent();
            // increment the identifier
            this.incrementIdentifier = 0;
            // The plot counter starts one above zero; with the pre-increment in CreateTab the
            // first tab's first axis gets id 2.
            this.incrementPlotIdentifier = 1;

            // The assembly's full name and the runtime type of this control are handed to the job
            // manager, which Initialize later gives to the wrapper.
            string sAssemblyName = base.GetType().Assembly.FullName;
            _JobManager = new clsJobManager(false, -1, base.GetType(), sAssemblyName);
            _bEnableJobManager = true;
        }

        /// <summary>
        /// Disposes the SDK module.
        /// </summary>
        /// <param name="disposing">true if managed objects should be disposed; false otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the base disposal runs; the loaded XML documents and attached observers are
            // released by Disconnect, not here.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This function is registered to handle COM registration.
        /// For each class, the [ComRegisterFunctionAttribute] (Assembly: System.Runtime.InteropServices.dll) 
        /// causes the method to also be called when the control is registered on the host computer.
        /// </summary>
        [ComRegisterFunction]
        static void ComRegister(Type t)
        {
            // The "B" format gives the GUID in braces, producing the standard CLSID subkey path
            // under HKEY_CLASSES_ROOT.
            string key = "CLSID\\" + t.GUID.ToString("B");
            // Opened writable and expected to exist already; OpenSubKey returns null for a missing
            // key, and the next call would then throw.
            using (Microsoft.Win32.RegistryKey regClassID = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(key, true))
            {
                // Create this key to turn the "InprocHandler32" value into a String rather than a REG_EXPAND_SZ.
                regClassID.CreateSubKey("Control").Close();

                /* Use miscellaneous status flags to indicate that the control can be viewed but is not solid
                     (does not fill all of the rectangle in which it is drawn).
                     Refer to the user's manual on how to use this and other features in the registry information. */
                using (Microsoft.Win32.RegistryKey key2 = regClassID.CreateSubKey("MiscStatus"))
                {
                    key2.SetValue("", "131457");
                }

                // Refer to the user's manual on how to use the "Programmable" and "Insertable" keys.

                using (Microsoft.Win32.RegistryKey key2 = regClassID.CreateSubKey("TypeLib"))
                {
                    // Writes the assembly's type library GUID, braced, as the default value of the
                    // TypeLib subkey.
                    Guid LIBID = System.Runtime.InteropServices.Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    key2.SetValue("", LIBID.ToString("B"));
                }

                using (Microsoft.Win32.RegistryKey key2 = regClassID.CreateSubKey("Version"))
                {
                    System.Version ver = t.Assembly.GetName().Version;
                    string version = string.Format("{0}.{1}", ver.Major, ver.Minor);
                    if (version == "0.0") version = "1.0";  // Workaround.
                    key2.SetValue("", version);
                }
            }
        }

        /// <summary>
        /// Delete the keys created in the register function above.  
        /// </summary>
        [ComUnregisterFunction]
        static void ComUnregister(Type t)
        {
            string key = "CLSID\\" + t.GUID.ToString("B");
            // Removes the whole CLSID key, including every subkey ComRegister created and anything
            // else stored beneath it.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(key);
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        /// <param name="BusID"></param>
        /// <param name="iStatus"></param>    
        public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus)
        {
            // set the busID
            this.busID = BusID;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public void UnlockGUI()
        {
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
        {
            // The answer is fixed at SDKQDR_Disable whatever moduleID is passed.
            return enumSDKQueryDisconnectResult.SDKQDR_Disable;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public void Disconnect()
        {
            // The XML references go first, then observers are disabled and detached while
            // _sdkManager and the wrapper still exist; after this RequestObservers would hit a
            // null manager and its catch would leave everything unattached.
            this.ShutdownDianavParsing();
            this.DestroyObservers();
            this._sdkManager = null;
            // Initialize or GetSDKModuleInterface will build a new wrapper if the module is used
            // again.
            _SDKWrapper = null; // Remove reference.
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public void SetPersistentData(object varData)
        {
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public enumSDKQueryDisconnectResult QueryDisconnect()
        {
            // Detaches every observer but keeps all observerParameter entries, so selecting a tab
            // later attaches that tab's observers anew.
            this.DestroyObservers();
            return enumSDKQueryDisconnectResult.SDKQDR_Disable;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public bool OnIdle(int lCount)
        {
            return false;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public bool OnPrint(ref object PrintData, int lType)
        {
            return false;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public object GetModuleKey()
        {
            return null;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// Initializes the SDK module.
        /// </summary>
        /// <param name="strModuleID">Device ID.</param>
        /// <param name="lFunctionId">Obsolete and unused.</param>
        /// <param name="bstrInitialization">Initialization parameters.</param>
        /// <param name="pSDKManager">ISDKManager class factory.</param>
        public void Initialize(String strModuleID, int lFunctionId, String bstrInitialization, ISDKManager pSDKManager)
        {
            this.moduleID = strModuleID;
            this._sdkManager = pSDKManager;
            // A wrapper already handed out by GetSDKModuleInterface is kept, so the host and the
            // observers share one instance.
            if (this._SDKWrapper == null)
            {
                this._SDKWrapper = new SDKModuleObserverWrapper(this);
            }
            // The job manager is reassigned on every Initialize, whether the wrapper is new or
            // reused.
            this._SDKWrapper.JobManager = this._JobManager;
            // Depends on _sdkManager being set two lines above, because the XML files are located
            // through its DDInformation.DataPath; a missing file throws out of Initialize, since
            // there is no catch here.
            this.InitializeDianavParsing();
            // ParseDianav does not read bstrInitialization; it builds the tabs from the loaded
            // XML, busID and langID, and swallows its own errors.
            this.ParseDianav(bstrInitialization);
            // Only tab 0 is attached now; the others wait for SelectedPageChanged.
            // SetControlParent follows and reads the tab control's handle, creating it if needed.
            this.RequestObservers(0);

            // workaround:  have to set the parent window for Tab Control
            // design-time does not seem to function properly with this control, this
            // setting is not present and controls overlap errors occur
            SetControlParent();
        }

        /// <summary>
        /// The raw GWL_EXSTYLE value is cast to the flags enum unchanged, so bits with no enum
        /// member are carried along.
        /// </summary>
        public ExtendedWindowStyleFlags GetExtendedWindowStyle(IntPtr handle)
		{
			return (ExtendedWindowStyleFlags)GetWindowLong(handle, GWL_EXSTYLE);
		}

		/// <summary>
		/// Replaces the whole extended style with flags and returns the previous style, which
		/// callers may use to restore it.
		/// </summary>
		public ExtendedWindowStyleFlags SetExtendedWindowStyle(IntPtr handle, ExtendedWindowStyleFlags flags)
		{
			return (ExtendedWindowStyleFlags)SetWindowLong(handle, GWL_EXSTYLE, (uint)flags);
		}

        /// <summary>
        /// Performs a read, OR, write cycle so that WS_EX_CONTROLPARENT is added to the tab control
        /// window while every existing extended-style bit is kept.
        /// </summary>
        private void SetControlParent()
        {
            // Reading Handle forces creation of the native window if it has not been created yet,
            // so the style has a window to apply to.
            IntPtr handle = this.xtraTabControl1.Handle;
			ExtendedWindowStyleFlags flags;

			flags = GetExtendedWindowStyle(handle);
			flags |= ExtendedWindowStyleFlags.WS_EX_CONTROLPARENT;
			SetExtendedWindowStyle(handle, flags);
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public object GetPersistentData()
        {
            return null;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public void OnLanguageIDChange(string bstrNewLanguageID)
        {
            // hold the language ID
            this.langID = bstrNewLanguageID;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public bool OnFdtPrint(ref string xmlDocument)
        {
            return false;
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public void LockGUI()
        {
        }

        /// <summary>
        /// function to destroy all observers associated with this module
        /// </summary>
        private void DestroyObservers()
        {
            // Walks the lists of every tab, not just the selected one, because any tab visited
            // earlier may hold attached observers.
            foreach (ArrayList observerData in observerParameters.Values)
            {
                foreach (observerParameter parameter in observerData)
                {
                        // Each entry has its own try, so one failing Disable or Detach does not
                        // stop the rest; if either throws, the null assignment is skipped and
                        // RequestObservers will treat that entry as still attached.
                        try
                        {
                            if (parameter.AttributeObserver != null)
                            {
                                // Disable precedes Detach, both with the handle Attach returned.
                                parameter.AttributeObserver.Disable(parameter.Handle);
                                parameter.AttributeObserver.Detach(parameter.Handle);
                            }
                            parameter.AttributeObserver = null;
                        }
                        catch{;}
                }
            }
        }

        /// <summary>
        /// function to request all observers associated with this module
        /// </summary>
        private void RequestObservers(int tabPageIndex)
        {
            // Attaches observers for one tab only; the outer catch covers the Hashtable lookup and
            // cast, the inner one each entry.
            try
            {
                // A tab index with no list, such as 0 when ParseDianav created no tabs, makes this
                // a no-op.
                if (observerParameters.ContainsKey(tabPageIndex))
                {
                    ArrayList observerData = (ArrayList)observerParameters[tabPageIndex];
                    foreach (observerParameter parameter in observerData)
                    {
                        try
                        {
                            // Entries already attached are skipped, so reselecting a tab never
                            // attaches the same attribute twice.
                            if (parameter.AttributeObserver == null)
                            {
                                // Each entry resolves its variable by name through the manager; a
                                // null result at any step leaves AttributeObserver null, and the
                                // next call for this tab tries again.
                                ISDKDDObjectID newObjectID = this._sdkManager.GetObjectID(enumSDKAccessType.SDKAS_ACCESS_TYPE_VARIABLE, parameter.ParameterName);
                                if (newObjectID != null)
                                {
                                    ISDKObjectObserver objectObserver = this._sdkManager.GetObjectObserver(newObjectID);
                                    if (objectObserver != null)
                                    {
                                        // ObserverType picks which standard attribute of the
                                        // variable is watched, for example its value, label,
                                        // display format or enum item labels.
                                        parameter.AttributeObserver = objectObserver.GetStdAttributeObserver(parameter.ObserverType);
                                        if (parameter.AttributeObserver != null)
                                        {
                                            // Identifier goes to Attach together with the wrapper;
                                            // the returned Handle is what Enable, Disable and
                                            // Detach need, while Update matches on Identifier
                                            // rather than Handle.
                                            parameter.Handle = parameter.AttributeObserver.Attach(parameter.Identifier, this._SDKWrapper);
                                            parameter.AttributeObserver.Enable(parameter.Handle);
                                        }
                                    }
                                }
                            }
                        }
                        catch { ;}
                    }
                }
            }
            catch { ;}
        }

        /// <summary>
        /// function called from the observers to update the user interface with new parameter values
        /// </summary>
        /// <param name="hObserver"></param>
        /// <param name="varNewValue"></param>
        public void Update(int hObserver, object varNewValue)
        {
            // Holds a label looked up from DianavLoc for the label-type cases; other cases write
            // varNewValue directly.
            string translatedString = "";

            // Scans every tab's entries; identifiers are distinct, so at most one entry matches,
            // but the scan continues to the end and its cost grows with the total number of
            // entries.
            foreach (ArrayList observerData in observerParameters.Values)
            {
                foreach (observerParameter parameter in observerData)
                {
                    if (parameter.Identifier == hObserver)
                    {
                        try
                        {
                            // Each case casts DisplayObject to the type CreateTab stored for that
                            // display type; an unexpected type or value throws into the catch
                            // below and that update is dropped.
                            switch (parameter.DisplayType)
                            {
                                case enumObserverDisplayTypes.parameterValue:
                                    // Plot entries carry an axis id above zero, so a value for an
                                    // entry created with plot handle 2 becomes DisplayNewValue(2,
                                    // value) on the curve, while a bar entry with handle -1 sets
                                    // ParameterValue instead.
                                    if (parameter.PlotAxisHandle > 0)
                                    {
                                        ((LiveCurvePlotControl)parameter.DisplayObject).DisplayNewValue(parameter.PlotAxisHandle, Convert.ToDouble(varNewValue));
                                    }
                                    else
                                    {
                                        ((BarGraphControl)parameter.DisplayObject).ParameterValue = Convert.ToDouble(varNewValue);
                                    }

                                    break;
                                // The display format arrives as a string; any other type raises
                                // InvalidCastException, which the catch absorbs.
                                case enumObserverDisplayTypes.parameterValueDisplayFormat:
                                    ((BarGraphControl)parameter.DisplayObject).ParameterValueDisplayFormat = (String)(varNewValue);
                                    break;
                                // Range limits follow the same split: plot entries move the y-axis
                                // limit of their axis, bar entries set RangeMax or RangeMin on the
                                // bar graph.
                                case enumObserverDisplayTypes.rangeMax:
                                    if (parameter.PlotAxisHandle > 0)
                                    {
                                        ((LiveCurvePlotControl)parameter.DisplayObject).SetYAxisMax(parameter.PlotAxisHandle, Convert.ToDouble(Convert.ToDouble(varNewValue)));
                                    }
                                    else
                                    {
                                        ((BarGraphControl)parameter.DisplayObject).RangeMax = Convert.ToDouble(varNewValue);
                                    }
                                    break;
                                case enumObserverDisplayTypes.rangeMaxDisplayFormat:
                                    ((BarGraphControl)parameter.DisplayObject).RangeMaxDisplayFormat = (String)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.rangeMin:
                                    if (parameter.PlotAxisHandle > 0)
                                    {
                                        ((LiveCurvePlotControl)parameter.DisplayObject).SetYAxisMin(parameter.PlotAxisHandle, Convert.ToDouble(varNewValue));
                                    }
                                    else
                                    {
                                        ((BarGraphControl)parameter.DisplayObject).RangeMin = Convert.ToDouble(varNewValue);
                                    }
                                    break;
                                case enumObserverDisplayTypes.rangeMinDisplayFormat:
                                    ((BarGraphControl)parameter.DisplayObject).RangeMinDisplayFormat = (String)(varNewValue);
                                    break;
                                // The unit value is converted to Int32 before use, for both the
                                // plot axis and the bar graph.
                                case enumObserverDisplayTypes.unitValue:
                                    if (parameter.PlotAxisHandle > 0)
                                    {
                                        ((LiveCurvePlotControl)parameter.DisplayObject).SetYAxisUnitValue(parameter.PlotAxisHandle, Convert.ToInt32(varNewValue));
                                    }
                                    else
                                    {
                                        ((BarGraphControl)parameter.DisplayObject).UnitValue = Convert.ToInt32(varNewValue);
                                    }
                                    break;
                                // The enum item labels arrive as an array and are passed through
                                // unchanged; compare statusEnum, which goes through
                                // translateValidEnumItems first.
                                case enumObserverDisplayTypes.unitEnum:
                                    if (parameter.PlotAxisHandle > 0)
                                    {
                                        ((LiveCurvePlotControl)parameter.DisplayObject).SetYAxisUnitEnum(parameter.PlotAxisHandle, (Array)varNewValue);
                                    }
                                    else
                                    {
                                        ((BarGraphControl)parameter.DisplayObject).UnitArray = (Array)varNewValue;
                                    }
                                    break;
                                // varNewValue is not used here; a label notification only prompts
                                // a fresh lookup of the localized label for ParameterName in
                                // DianavLoc under langID, falling back to English.
                                case enumObserverDisplayTypes.label:
                                    translatedString = this.ParseDianavLabel(this.dianavLocNamespaceManager, this.dianavLocXMLDoc, this.langID, parameter.ParameterName);
                                    if (parameter.PlotAxisHandle > 0)
                                    {
                                        ((LiveCurvePlotControl)parameter.DisplayObject).SetYAxisName(parameter.PlotAxisHandle, translatedString);
                                    }
                                    else
                                    {
                                        ((BarGraphControl)parameter.DisplayObject).Label = translatedString;
                                    }
                                    break;
                                case enumObserverDisplayTypes.statusValue:
                                    ((BarGraphControl)parameter.DisplayObject).StatusValue = Convert.ToInt32(varNewValue);
                                    break;
                                // Status enum strings are filtered and relabelled by
                                // translateValidEnumItems against statusItems before they reach
                                // the bar graph.
                                case enumObserverDisplayTypes.statusEnum:
                                    ((BarGraphControl)parameter.DisplayObject).StatusArray = this.translateValidEnumItems((Array)varNewValue);
                                    break;
                                // The value is converted to Double and shown with Double.ToString,
                                // so its text follows the current culture.
                                case enumObserverDisplayTypes.directParameterValue:
                                    DevExpress.XtraEditors.TextEdit displayTextBox = (DevExpress.XtraEditors.TextEdit)parameter.DisplayObject;
                                    Double tempValue = (Double)Convert.ToDouble(varNewValue);
                                    displayTextBox.Text = tempValue.ToString();
                                    break;
                                case enumObserverDisplayTypes.AIMode:
                                    ((AIParameters)parameter.DisplayObject).SetModeValue = (Int32)Convert.ToInt32(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AIModeEnum:
                                    ((AIParameters)parameter.DisplayObject).SetModeArray = (Array)(varNewValue);
                                    break;
                                // The mode label is shown as delivered, while the
                                // simulation-enabled label below is looked up in DianavLoc
                                // instead.
                                case enumObserverDisplayTypes.AIModeLabel:
                                    ((AIParameters)parameter.DisplayObject).SetModeLabel = (String)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AISimulationEnabled:
                                    ((AIParameters)parameter.DisplayObject).SetSimulationModeValue = (Int32)Convert.ToInt32(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AISimulationEnabledEnum:
                                    ((AIParameters)parameter.DisplayObject).SetSimulationModeArray = (Array)(varNewValue);
                                    break;
                                // Like the label case, this ignores varNewValue and uses the
                                // translated DianavLoc label for ParameterName.
                                case enumObserverDisplayTypes.AISimulationEnabledLabel:
                                    translatedString = this.ParseDianavLabel(this.dianavLocNamespaceManager, this.dianavLocXMLDoc, this.langID, parameter.ParameterName);
                                    ((AIParameters)parameter.DisplayObject).SetSimulationModeLabel = translatedString;
                                    break;
                                case enumObserverDisplayTypes.AISimulationValue:
                                    ((AIParameters)parameter.DisplayObject).SetSimulationValue = (Int32)Convert.ToInt32(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AISimulationValueLabel:
                                    ((AIParameters)parameter.DisplayObject).SetSimulationValueLabel = (String)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AISimulationStatus:
                                    ((AIParameters)parameter.DisplayObject).SetSimulationStatusValue = (Int32)Convert.ToInt32(varNewValue);
                                    break;
                                // Simulation status enum strings share the translation used for
                                // the bar graph status, which relies on statusItems parsed for a
                                // single fixed status parameter.
                                case enumObserverDisplayTypes.AISimulationStatusEnum:
                                    ((AIParameters)parameter.DisplayObject).SetSimulationStatusArray = this.translateValidEnumItems((Array)varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AISimulationStatusLabel:
                                    ((AIParameters)parameter.DisplayObject).SetSimulationStatusLabel = (String)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam1:
                                    ((AIParameters)parameter.DisplayObject).SetPar1Value = (Double)Convert.ToDouble(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam1Unit:
                                    ((AIParameters)parameter.DisplayObject).SetPar1Unit = (String)(varNewValue);
                                    break;
                                // Labels for additional parameters 1 and 2 come from DianavLoc;
                                // labels for parameters 3 and 4 further down are taken from the
                                // observer value as delivered.
                                case enumObserverDisplayTypes.AddParam1Label:
                                    translatedString = this.ParseDianavLabel(this.dianavLocNamespaceManager, this.dianavLocXMLDoc, this.langID, parameter.ParameterName);
                                    ((AIParameters)parameter.DisplayObject).SetPar1Label = translatedString;
                                    break;
                                // Parameter 2's value type and value are both passed as plain
                                // objects, leaving their interpretation to AIParameters.
                                case enumObserverDisplayTypes.AddParam2Type:
                                    ((AIParameters)parameter.DisplayObject).SetPar2Type = (Object)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam2:
                                    ((AIParameters)parameter.DisplayObject).SetPar2Value = (Object)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam2Unit:
                                    ((AIParameters)parameter.DisplayObject).SetPar2Unit = (String)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam2Enum:
                                    ((AIParameters)parameter.DisplayObject).SetPar2Array = (Array)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam2Label:
                                    translatedString = this.ParseDianavLabel(this.dianavLocNamespaceManager, this.dianavLocXMLDoc, this.langID, parameter.ParameterName);
                                    ((AIParameters)parameter.DisplayObject).SetPar2Label = translatedString;
                                    break;

                                case enumObserverDisplayTypes.AddParam3:
                                    ((AIParameters)parameter.DisplayObject).SetPar3Value = (Double)Convert.ToDouble(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam3Unit:
                                    ((AIParameters)parameter.DisplayObject).SetPar3Unit = (String)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam3Label:
                                    ((AIParameters)parameter.DisplayObject).SetPar3Label = (String)(varNewValue);
                                    break;

                                case enumObserverDisplayTypes.AddParam4:
                                    ((AIParameters)parameter.DisplayObject).SetPar4Value = (Double)Convert.ToDouble(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam4Unit:
                                    ((AIParameters)parameter.DisplayObject).SetPar4Unit = (String)(varNewValue);
                                    break;
                                case enumObserverDisplayTypes.AddParam4Label:
                                    ((AIParameters)parameter.DisplayObject).SetPar4Label = (String)(varNewValue);
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// needed by the ISDKModule interface.
        /// </summary>
        public Object GetSDKModuleInterface()
        {
            // Creates the wrapper on first request so the host can receive it before Initialize;
            // Initialize later reuses this same instance.
            if (this._SDKWrapper == null)
            {
                this._SDKWrapper = new SDKModuleObserverWrapper(this);
            }
            return this._SDKWrapper;
        }

        /// <summary>
        /// create a tab for display of SDKmodule data
        /// </summary>
        /// <param name="strMenu"></param>
        private void CreateTab(String strMenu, XmlNamespaceManager dianavLocNamespaceManager, XmlDocument dianavLocXMLDoc,  
            string langID, XmlNamespaceManager dianavNamespaceManager, XmlDocument dianavXMLDoc)
        {
            // Indexes plotColors, one step per sub-menu, so a bar graph, its plot axis and its
            // curve share one color.
            int enumColor = 0;
            // The tab caption is the localized label of the menu id; it is also the page name and
            // later decides which AIParameters layout is used.
            string tabParameterLabel = this.ParseDianavLabel(dianavLocNamespaceManager, dianavLocXMLDoc, langID, strMenu);
            DevExpress.XtraTab.XtraTabPage myTabPage = this.xtraTabControl1.TabPages.Add(tabParameterLabel);
            myTabPage.Name = tabParameterLabel;

            // create a lay-out control
            LayoutControl newLayoutControl = new LayoutControl();
            newLayoutControl.AllowCustomizationMenu = false;
            newLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            myTabPage.Controls.Add(newLayoutControl);
            LayoutControlGroup layoutGroup = new LayoutControlGroup();
            layoutGroup.TextVisible = false;

            newLayoutControl.Root = layoutGroup;

            // Advances before the first axis so the ids used on this tab differ from the last ones
            // used on the previous tab.
            this.incrementPlotIdentifier++;
            LayoutControlItem myItem;
            // One live curve plot per tab shows all of the tab's sub-menu values, each on its own
            // axis.
            LiveCurvePlotControl mainPlot = new LiveCurvePlotControl();
            mainPlot.InitializePlotControl();
            mainPlot.ContextMenusEnabled = false;
            myItem = layoutGroup.AddItem(" ", mainPlot);
            myItem.TextVisible = false;
            myItem.SizeConstraintsType = SizeConstraintsType.Minimum;
            myItem.MaxSize = new Size(0, 0);
            // A minimum size of 800 by 400 with a 0, 0 maximum, which this layout uses for no
            // upper limit.
            myItem.MinSize = new Size(800, 400);
            ArrayList observerData = new ArrayList();
            // The key is the index of the page just appended, so tabs get keys 0, 1, 2 and so on,
            // matching the SelectedTabPageIndex the tab change handler passes to RequestObservers.
            this.observerParameters.Add(xtraTabControl1.TabPages.IndexOf(myTabPage), observerData);

            // parse dianav for the entries under the current tab and add them to the display
            string[] menus = this.ParseDianavMenuForMenus(dianavNamespaceManager, dianavXMLDoc, strMenu);
            // Each sub-menu becomes one bar graph plus one axis and curve on the shared plot; a
            // null menu array, when the menu id is not found, throws here and ParseDianav's catch
            // ends tab creation.
            foreach (string menu in menus)
            {
                BarGraphControl newBarTextBox;

                // Sub-menu ids containing "Impedance" get a bar graph and plot axis created with
                // their flag set to true; all others use false.
                if (menu.IndexOf("Impedance") >= 0)
                {
                    newBarTextBox = new BarGraphControl(true);
                }
                else
                {
                    newBarTextBox = new BarGraphControl(false);
                }
                
                myItem = layoutGroup.AddItem(" ", newBarTextBox);
                myItem.TextVisible = false;
                myItem.SizeConstraintsType = SizeConstraintsType.Minimum;
                // Bar graph rows have a fixed height of 110 and a minimum width of 100.
                myItem.MaxSize = new Size(0, 110);
                myItem.MinSize = new Size(100, 110);

                // Slot roles follow the entries below: 0 is the measured value, 1 the unit, 2 the
                // range minimum, 3 the range maximum and 4 the status.
                string[] variables = this.ParseDianavMenuForVariables(dianavNamespaceManager, dianavXMLDoc, menu);
                if (menu.IndexOf("Impedance") >= 0)
                {
                    mainPlot.AddAxisToDisplay(this.incrementPlotIdentifier, plotColors[enumColor], true);
                }
                else
                {
                    mainPlot.AddAxisToDisplay(this.incrementPlotIdentifier, plotColors[enumColor], false);
                }
                // The axis and curve share the current plot id, which the plot entries below store
                // as PlotAxisHandle.
                mainPlot.AddCurveToDisplay(this.incrementPlotIdentifier, plotColors[enumColor]);
                newBarTextBox.BargraphColor = plotColors[enumColor];

                // Seventeen entries are added per sub-menu, each taking the next identifier; if
                // incrementIdentifier is 0 at this point they get 0 to 16 and it is left at 17.
                observerData.Add(new observerParameter(variables[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.label));
                // The same label attribute is observed twice, once for the bar graph and once for
                // the plot axis name, because each entry drives a single display object.
                observerData.Add(new observerParameter(variables[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, mainPlot, enumObserverDisplayTypes.label, this.incrementPlotIdentifier));
                observerData.Add(new observerParameter(variables[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.parameterValue));
                observerData.Add(new observerParameter(variables[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_DISPLAY_FORMAT, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.parameterValueDisplayFormat));
                observerData.Add(new observerParameter(variables[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, mainPlot, enumObserverDisplayTypes.parameterValue, this.incrementPlotIdentifier));
                // The unit variable feeds both targets with its enum item labels and its current
                // value.
                observerData.Add(new observerParameter(variables[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.unitEnum));
                observerData.Add(new observerParameter(variables[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.unitValue));
                observerData.Add(new observerParameter(variables[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, this.incrementIdentifier++, mainPlot, enumObserverDisplayTypes.unitEnum, this.incrementPlotIdentifier));
                observerData.Add(new observerParameter(variables[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, mainPlot, enumObserverDisplayTypes.unitValue, this.incrementPlotIdentifier));
                observerData.Add(new observerParameter(variables[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.rangeMin));
                observerData.Add(new observerParameter(variables[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_DISPLAY_FORMAT, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.rangeMinDisplayFormat));
                observerData.Add(new observerParameter(variables[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, mainPlot, enumObserverDisplayTypes.rangeMin, this.incrementPlotIdentifier));
                observerData.Add(new observerParameter(variables[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.rangeMax));
                observerData.Add(new observerParameter(variables[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_DISPLAY_FORMAT, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.rangeMaxDisplayFormat));
                observerData.Add(new observerParameter(variables[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, mainPlot, enumObserverDisplayTypes.rangeMax, this.incrementPlotIdentifier));
                // Status is shown only on the bar graph; its enum item labels go through
                // translateValidEnumItems in Update.
                observerData.Add(new observerParameter(variables[4], enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.statusEnum));
                observerData.Add(new observerParameter(variables[4], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newBarTextBox, enumObserverDisplayTypes.statusValue));
                
                // Moving on gives the next sub-menu a new axis id and the next color.
                this.incrementPlotIdentifier++;
                enumColor++;
            }
            // Variables listed directly under the tab's own menu feed the AIParameters panel;
            // unused slots of the five-slot array stay null.
            string[] variables2 = this.ParseDianavMenuForVariables(dianavNamespaceManager, dianavXMLDoc, strMenu);
            // The panel is added only when the tab menu lists at least one variable.
            if (variables2[0] != null)
            {
                AIParameters newAIParameters = new AIParameters();
                myItem = layoutGroup.AddItem(" ", newAIParameters);
                myItem.TextVisible = false;
                myItem.SizeConstraintsType = SizeConstraintsType.Minimum;
                // The panel row has a fixed height of 120.
                myItem.MaxSize = new Size(0, 120);
                myItem.MinSize = new Size(100, 120);

                // The choice depends on the localized tab caption, so a language whose label for
                // this menu does not start with "AI" gets the additional-parameter layout.
                if (tabParameterLabel.StartsWith("AI"))
                {
                    // add observers for the AI1 parameters on their respective tabs
                    observerData.Add(new observerParameter(variables2[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AIModeEnum));
                    observerData.Add(new observerParameter(variables2[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AIModeLabel));
                    observerData.Add(new observerParameter(variables2[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AIMode));

                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationEnabledEnum));
                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationEnabledLabel));
                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationEnabled));

                    observerData.Add(new observerParameter(variables2[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationValue));
                    observerData.Add(new observerParameter(variables2[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationValueLabel));

                    observerData.Add(new observerParameter(variables2[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationStatusEnum));
                    observerData.Add(new observerParameter(variables2[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationStatusLabel));
                    observerData.Add(new observerParameter(variables2[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AISimulationStatus));
                }
                else
                {
                    // add observers for the AI2-AI8 parameters on their respective tabs
                    observerData.Add(new observerParameter(variables2[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_UNIT_REF, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam1Unit));
                    observerData.Add(new observerParameter(variables2[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam1Label));
                    observerData.Add(new observerParameter(variables2[0], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam1));

                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_SHORT_VALUE_TYPE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam2Type));
                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_UNIT_REF, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam2Unit));
                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam2Enum));
                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam2Label));
                    observerData.Add(new observerParameter(variables2[1], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam2));

                    observerData.Add(new observerParameter(variables2[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_UNIT_REF, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam3Unit));
                    observerData.Add(new observerParameter(variables2[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam3Label));
                    observerData.Add(new observerParameter(variables2[2], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam3));

                    observerData.Add(new observerParameter(variables2[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_UNIT_REF, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam4Unit));
                    observerData.Add(new observerParameter(variables2[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam4Label));
                    observerData.Add(new observerParameter(variables2[3], enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, this.incrementIdentifier++, newAIParameters, enumObserverDisplayTypes.AddParam4));
                }
            }
        }

        #region Dianav parsing

        /// <summary>
        /// parse the dianav document for the SDKset
        /// </summary>
        /// <param name="bstrInitialization"></param>
        private void ParseDianav(string bstrInitialization)
        {
            // Everything runs inside one try, so any exception stops further tabs while tabs
            // already created stay in place.
            try
            {
                // busID comes from OnConnectionStatusChange; only an exact "PROFIBUS" selects the
                // first status parameter, and any other value, including null, selects the second.
                if (this.busID == "PROFIBUS")
                {
                    // A failure here, such as a non-numeric ENUM ID, aborts the try before any tab
                    // is created.
                    this.statusItems = this.ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "AI1_OUT_Status");
                }
                else
                {
                    this.statusItems = this.ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "HA_paramMeasTempValue_0__STATUS");
                }
                // Each MENU_REF under the root process-variables menu becomes one tab, in document
                // order.
                string[] menunames = this.ParseDianavMenuForMenus(dianavNamespaceManager, dianavXMLDoc, "process_variables_root_menu");
                foreach (string menuname in menunames)
                {
                    this.CreateTab(menuname, dianavLocNamespaceManager, dianavLocXMLDoc,
                        langID, dianavNamespaceManager, dianavXMLDoc);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// parse the "dianavLoc" entries to get the "label"
        /// </summary>
        /// <param name="dianavLocNamespaceManager"></param>
        /// <param name="dianavLocXMLDoc"></param>
        /// <param name="langID"></param>
        /// <param name="parameterName"></param>
        /// returns the label
        /// <returns></returns>
        private string ParseDianavLabel(XmlNamespaceManager dianavLocNamespaceManager, XmlDocument dianavLocXMLDoc, string langID, string parameterName)
        {
            // Returns an empty string when no LABEL is found in either the requested language or
            // English.
            string label = "";
            // The language id and parameter name are inserted into the XPath text as literals, and
            // the dn prefix must be bound in the namespace manager passed in.
            XmlNodeList dianavLocIDs = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='" + langID + "']/SCOPE/ID[@NAME='" + parameterName + "']/LABEL", dianavLocNamespaceManager);

            foreach (XmlNode dianavLocID in dianavLocIDs)
            {
                // When several LABEL nodes match, the last one in document order wins.
                label = ((XmlElement)dianavLocID).InnerText;
            }

            // Falls back to the English entry whenever the first lookup produced an empty string,
            // whether no node matched or the label text itself was empty.
            if (label == "")
            {
                dianavLocIDs = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='en']/SCOPE/ID[@NAME='" + parameterName + "']/LABEL", dianavLocNamespaceManager);

                foreach (XmlNode dianavLocID in dianavLocIDs)
                {
                    label = ((XmlElement)dianavLocID).InnerText;
                }
            }
            // These assignments clear only this method's local copies; the class fields still hold
            // the documents and namespace manager.
            dianavLocIDs = null;
            dianavLocNamespaceManager = null;
            dianavLocXMLDoc = null;
            return label;
        }

        /// <summary>
        /// parse the "dianav" entries
        /// </summary>
        /// <param name="dianavNamespaceManager"></param>
        /// <param name="dianavXMLDoc"></param>
        /// <param name="menuName"></param>
        ///returns the list of variable names in an array
        /// <returns></returns>
        private string[] ParseDianavMenuForVariables(XmlNamespaceManager dianavNamespaceManager, XmlDocument dianavXMLDoc, string menuName)
        {
            // Holds at most five VAR_REF values; more VARIABLE_NAV elements would overflow the
            // array, and fewer leave the remaining slots null.
            string[] refs = new string[5];
            int j = 0;

            // Looks only inside the module declaration whose MOD_ID is
            // 'modEHStandardmodule_online' and the menu whose MENU_ID equals menuName.
            XmlNodeList dianavNodes = dianavXMLDoc.SelectNodes("//dn:DIANAV/MODULES/MODULE_DEC[@MOD_ID='modEHStandardmodule_online']/NAVIGATION_AREA/MENU_DEC[@MENU_ID='" + menuName + "']", dianavNamespaceManager);

            foreach (XmlNode dianavNode in dianavNodes)
            {
                XmlElement element = (XmlElement)dianavNode;
                // GetElementsByTagName returns every descendant with that name in document order,
                // and j keeps counting across matching menus, so all matches fill one array.
                XmlNodeList xnl = element.GetElementsByTagName("VARIABLE_NAV");
                if (xnl.Count > 0)
                {
                    foreach (XmlElement childElement in xnl)
                    {
                        // GetAttribute yields an empty string, not null, when VAR_REF is missing.
                        string strValue = Convert.ToString(childElement.GetAttribute("VAR_REF"));
                        refs[j++] = strValue;
                    }
                }
            }

            dianavNodes = null;
            return refs;
        }

        /// <summary>
        /// parse the "dianav" entries
        /// </summary>
        /// <param name="dianavNamespaceManager"></param>
        /// <param name="dianavXMLDoc"></param>
        /// <param name="menuName"></param>
        ///returns the list of sub-menu names in an array
        /// <returns></returns>
        private string[] ParseDianavMenuForMenus(XmlNamespaceManager dianavNamespaceManager, XmlDocument dianavXMLDoc, string menuName)
        {
            // Stays null when no menu matches, which makes the callers' foreach loops throw.
            string[] refs = null;
            int j = 0;

            XmlNodeList dianavNodes = dianavXMLDoc.SelectNodes("//dn:DIANAV/MODULES/MODULE_DEC[@MOD_ID='modEHStandardmodule_online']/NAVIGATION_AREA/MENU_DEC[@MENU_ID='" + menuName + "']", dianavNamespaceManager);

            foreach (XmlNode dianavNode in dianavNodes)
            {
                XmlElement element = (XmlElement)dianavNode;
                XmlNodeList xnl = element.GetElementsByTagName("MENU");
                // The array is sized from the current match while j is not reset, so the method
                // expects exactly one MENU_DEC per menu id.
                refs = new string[xnl.Count];
                if (xnl.Count > 0)
                {
                    foreach (XmlElement childElement in xnl)
                    {
                        string strValue = Convert.ToString(childElement.GetAttribute("MENU_REF"));
                        refs[j++] = strValue;
                    }
                }
            }
            dianavNodes = null;
            return refs;
        }

        /// <summary>
        /// parse the onlineType for the parameter
        /// works for "ENUM" type parameters
        /// </summary>
        /// <param name="dianavLocNamespaceManager"></param>
        /// <param name="dianavLocXMLDoc"></param>
        /// <param name="langID"></param>
        /// <param name="parameterName"></param>
        /// returns arrayrange values
        /// <returns></returns>
        private ArrayList ParseDianavId(XmlNamespaceManager dianavLocNamespaceManager, XmlDocument dianavLocXMLDoc, string langID, string parameterName)
        {
            // A single struct variable is reused; Add boxes a copy of it, so each list entry keeps
            // the values it had when added.
            conditionedStatusEnumItem newStatusEnumItem;
            ArrayList statusItems = null;
            // Only entries for the current langID are read here, with no English fallback, unlike
            // ParseDianavLabel.
            XmlNodeList dianavLocIDs = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='" + langID + "']/SCOPE/ID[@NAME='" + parameterName + "']", dianavLocNamespaceManager);
            foreach (XmlNode dianavLocID in dianavLocIDs)
            {
                // Each matching ID restarts the list, so the last match determines the result; an
                // ID without ENUM children leaves it null.
                statusItems = null;
                XmlElement element = (XmlElement)dianavLocID;

                XmlNodeList xnl = element.GetElementsByTagName("ENUM");
                if (xnl.Count > 0)
                {
                    statusItems = new ArrayList();
                    foreach (XmlElement childElement in xnl)
                    {
                        // Convert.ToUInt64 throws for an empty or non-numeric ID, and that
                        // exception ends ParseDianav's try.
                        UInt64 itemID = Convert.ToUInt64(childElement.GetAttribute("ID"));
                        newStatusEnumItem.enumItemID = itemID;

                        string DDString = childElement.GetAttribute("DDSTRING");
                        newStatusEnumItem.enumDDStringItem = DDString;
                        string strValue;

                        // very important - only add valid values
                        if (childElement.FirstChild != null)
                        {
                            // there is no NULL reference exception here!  need the check above to remove
                            // the XMLInvalidOperationException
                            strValue = childElement.FirstChild.Value;
                        }
                        else
                        {
                            strValue = "";
                        }
                        newStatusEnumItem.enumItemLabel = strValue;
                        // statusItems ends up with one entry per ENUM element, labels included
                        // even when empty.
                        statusItems.Add(newStatusEnumItem);
                    }
                }
            }

            dianavLocIDs = null;
            return statusItems;
        }

        /// <summary>
        /// private method used to translate from parameter values to readable string values
        /// </summary>
        /// <param name="inputArray"></param>
        private Array translateValidEnumItems(Array inputArray)
        {
            // Input strings have the form "number:text"; for example "5:Text  " splits into "5"
            // and "Text  ", the trailing spaces are trimmed, and on a non-PROFIBUS bus an item
            // labelled "Text" yields "5:Text".
            ArrayList outputList = new ArrayList();
            string[] strings;
            foreach (string str in inputArray)
            {
                // Splitting into at most two parts keeps any further colons inside the text; a
                // string without a colon has no second part and throws, which Update's catch
                // absorbs.
                strings = str.Split(new char[] { ':' }, 2);
                Int32 intValue = Convert.ToInt32(strings[0]);

                string strValue;
                if (this.statusItems != null)
                {
                    // The first matching item wins and later ones are not checked; strings with no
                    // matching item are left out of the result.
                    foreach (conditionedStatusEnumItem item in this.statusItems)
                    {
                        if (this.busID == "PROFIBUS")
                        {
                            // On PROFIBUS the text is compared with the DD string but the label is
                            // output, so "5:Raw" with an item whose DDSTRING is "Raw" and label
                            // "Lbl" becomes "5:Lbl".
                            if (item.enumDDStringItem == strings[1].TrimEnd(new char[] { ' ' }))
                            {
                                strValue = intValue.ToString() + ":" + item.enumItemLabel;
                                outputList.Add(strValue);
                                break;
                            }
                        }
                        else
                        {
                            if (item.enumItemLabel == strings[1].TrimEnd(new char[] { ' ' }))
                            {
                                strValue = intValue.ToString() + ":" + item.enumItemLabel;
                                outputList.Add(strValue);
                                break;
                            }
                        }
                    }
                }
            }
            // Returns an object array of strings, empty when statusItems is null or nothing
            // matched.
            return outputList.ToArray();
        }

        /// <summary>
        /// function to initialize the dianav parsing
        /// </summary>
        private void InitializeDianavParsing()
        {
            // Both files are read from the manager's DDInformation.DataPath with a backslash
            // separator; XmlDocument.Load throws if either cannot be loaded.
            this.dianavLocXMLDoc = new XmlDocument();
            this.dianavLocXMLDoc.Load(this._sdkManager.DDInformation.DataPath + "\\DianavLoc.xml");
            this.dianavLocNamespaceManager = new XmlNamespaceManager(this.dianavLocXMLDoc.NameTable);
            // Binds the dn prefix used by the first step of every XPath query; each file uses its
            // own namespace, so each document gets its own manager.
            this.dianavLocNamespaceManager.AddNamespace("dn", "http://www.zenbefen.biz/2003/dianavloc");
            this.dianavXMLDoc = new XmlDocument();
            this.dianavXMLDoc.Load(this._sdkManager.DDInformation.DataPath + "\\dianav.xml");
            this.dianavNamespaceManager = new XmlNamespaceManager(this.dianavXMLDoc.NameTable);
            this.dianavNamespaceManager.AddNamespace("dn", "http://www.zenbefen.biz/2002/dianav");
        }

        /// <summary>
        /// function to prepare the dianav parsed data for destruction
        /// </summary>
        private void ShutdownDianavParsing()
        {
            // After this, label lookups in Update dereference null documents and throw, which
            // Update's catch absorbs, so labels simply stop refreshing.
            this.dianavNamespaceManager = null;
            this.dianavXMLDoc = null;
            this.dianavLocNamespaceManager = null;
            this.dianavLocXMLDoc = null;
        }

        #endregion Dianav parsing

        #region Component Designer generated code

        /// <summary>
        /// Creates the docked tab control and wires SelectedPageChanged to the handler below;
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout group the setup into one layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(768, 576);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.Text = "xtraTabControl1";
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // ObserveModule
            // 
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "ObserveModule";
            this.Size = new System.Drawing.Size(768, 576);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion 

        /// <summary>
        /// this is called when a user selects a new TabPage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Attaches the newly selected tab's observers; tabs visited earlier stay attached, so
            // their controls keep receiving updates while hidden.
            this.RequestObservers(this.xtraTabControl1.SelectedTabPageIndex);
        }

    }
}
