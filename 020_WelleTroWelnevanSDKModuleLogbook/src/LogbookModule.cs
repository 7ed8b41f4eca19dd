using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using SDKTYPELIBLib;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using WelleTro.Welnevan.BaseHandler.Services.CommServerServices;
using ZenbeFen.JobManager;
using CWBASEINTERFACESLib;
using WelleTro.Welnevan.SDKModule.LogbookModule.Properties;

namespace WelleTro.Welnevan.SDKModule.LogbookModule
{
	/// <summary>
	/// Summary description for LogbookModule.
	/// </summary>
	[Guid(_classId),
	ProgId(_progId)]
	public partial class LogbookModule : DevExpress.XtraEditors.XtraUserControl, ISDKModule, ISDKObserverCallback, ISDKModuleProvider, ISDKCommClient
	{   
        #region "Member Variables"
		/// <summary>
		/// The Guid and ProgId attributes take these values as the module's COM class identity.
		/// Hosts that create the module by this CLSID or ProgId stop finding it if either value
		/// changes.
		/// </summary>
		public const string _classId = "4226F9FB-89C6-4fa4-90DA-2C11F9942811";
		public const string _progId = "WelleTro.Welnevan.SDKModule.LogbookModule.LogbookModule";
        const byte _logbookSlot = 3;
		const byte _logbookProfibusCommandIndex = 210;
		const byte _logbookProfibusReadIndex = 211;
        const byte _logbookHARTWriteCommandIndex = 160;
        const byte _logbookHARTReadCommandIndex = 161;
        const int _cyclicalTriggerTimeMS = -1;
        const byte _logBookAsciiDataLength = 46;
        const byte _logBookAsciiIndexLength = 6;
#if LOGBOOK_RESOURCE_LABELS // out of the build: the readers use rows 0-8 of the [9,2] table in LogbookModule.Requests.cs
        /// <summary>
        /// Rows 0 and 2 hold the logbook names and rows 1 and 3 their units. Each of the five
        /// columns is one logbook, matching the five sets of name, progress, read and clear
        /// controls. For example, _logbookLabels[1, 2] is "" because the system logbook shows no
        /// unit. A new logbook needs a column in all four rows.
        /// </summary>
        static readonly string[,] _logbookLabels = 
        {{Resources.labelText_workingHours, Resources.labelText_everRunupHistory, Resources.labelText_systemLogbook, Resources.labelText_signallogbook, Resources.labelText_opTimeSimulation}, 
         {Resources.unitText_hour, Resources.unitText_hour, "", "", Resources.unitText_hour}, 
         {Resources.labelText_workingHours, Resources.labelText_everRunupHistory, Resources.labelText_systemLogbook, Resources.labelText_signallogbook, Resources.labelText_opTimeSimulation}, 
         {Resources.unitText_hour, Resources.unitText_hour, "", "", Resources.unitText_hour}};
#endif

        private ZenbeFen.JobManager.clsJobManager _JobManager;
        internal Object _controlToInvoke = null;
        private string _moduleID;
        private string _languageID;
        private string _busID;
        private SDKModuleObserverWrapper _sdkWrapper = null;        
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.LabelControl labelNumEntriesLogbook1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarLogbook1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarLogbook2;
        private DevExpress.XtraEditors.LabelControl labelNumEntriesLogbook2;
        private DevExpress.XtraLayout.LayoutControlItem label2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonReadLogbook1;
        private DevExpress.XtraEditors.TrackBarControl trackBarControlLogbook1;
        private DevExpress.XtraEditors.TrackBarControl trackBarControlLogbook2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonReadLogbook2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClearLogbook2;
        private DevExpress.XtraEditors.LabelControl labelControlNameLogbook2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClearLogbook1;
        private DevExpress.XtraEditors.LabelControl labelControlFrontTextLogbook1;
        private DevExpress.XtraEditors.LabelControl labelControlNameLogbook1;        
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.LabelControl labelControlFrontTextLogbook2;        
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupLogbook1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupLogbook2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;        
        private Label labelControlNameLogbook3;
        private ProgressBarControl progressBarLogbook3;
        private LabelControl labelNumEntriesLogbook3;
        private LabelControl labelControlFrontTextLogbook3;
        private LabelControl labelControlNameLogbook4;
        private ProgressBarControl progressBarLogbook4;
        private LabelControl labelNumEntriesLogbook4;
        private LayoutControlGroup layoutControlGroupLogbook3;
        private LabelControl labelControlFrontTextLogbook4;
        private LabelControl labelControlNameLogbook5;
        private ProgressBarControl progressBarLogbook5;
        private LabelControl labelNumEntriesLogbook5;
        private LayoutControlGroup layoutControlGroupLogbook4;
        private LabelControl labelControlFrontTextLogbook5;
        private LayoutControlGroup layoutControlGroupLogbook5;
        private TrackBarControl trackBarControlLogbook3;
        private TrackBarControl trackBarControlLogbook4;
        private TrackBarControl trackBarControlLogbook5;
        private SimpleButton simpleButtonReadLogbook3;
        private SimpleButton simpleButtonClearLogbook3;
        private SimpleButton simpleButtonReadLogbook4;
        private SimpleButton simpleButtonClearLogbook4;
        private SimpleButton simpleButtonReadLogbook5;
        private SimpleButton simpleButtonClearLogbook5;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private LayoutControlItem layoutControlItem45;
        private Label labelControlNumReadLogbook1;
        private LayoutControlItem layoutControlItem11;
        private Label label1Logbook1;
        private Label label1Logbook2;
        private LayoutControlItem layoutControlItem46;
        private Label labelControlNumReadLogbook2;
        private LayoutControlItem layoutControlItem14;
        private Label label1Logbook3;
        private LayoutControlItem layoutControlItem47;
        private Label labelControlNumReadLogbook3;
        private LayoutControlItem layoutControlItem23;
        private Label label1Logbook4;
        private LayoutControlItem layoutControlItem48;
        private Label labelControlNumReadLogbook4;
        private LayoutControlItem layoutControlItem32;
        private Label label1Logbook5;
        private LayoutControlItem layoutControlItem49;
        private Label labelControlNumReadLogbook5;
        private LayoutControlItem layoutControlItem41;
        private LayoutControlGroup layoutControlGroupLogbookItems2;
        private LayoutControlGroup layoutControlGroupLogbookItems1;
        private LayoutControlGroup layoutControlGroupLogbookItems3;
        private LayoutControlGroup layoutControlGroupLogbookItems4;
        private LayoutControlGroup layoutControlGroupLogbookItems5;        
        private EmptySpaceItem emptySpaceItem6;
        private SplitterItem splitterItem1;
        private EmptySpaceItem emptySpaceItem7;

        private bool _changingColorsFlag = true;
        SDKTYPELIBLib.ISDKManager _sdkManager = null;
        SDKTYPELIBLib.ISDKCommServer _sdkCommServer = null;        
        private byte _currentCommandCount = 1;
        // Store the maximum number of logbook entries        
        Hashtable _maxLogbookEntries = new Hashtable();
        // Store the recent number of logbook entries per 1 click to read
        Hashtable _recentLogbookEntries = new Hashtable();
        ISDKObserver _onlineTriggerValueObserver = null;
        int _onlineTriggerValueObserverHandle = -1;
        byte _onConnectionStatusCount = 0;
        const byte _onConnectionStatusCountTrigger = 2;
        bool _onlineTriggerUpdateReceived = false;
        // cache the logbook AsciiData.
        byte[] _cachedlogBookAsciiData;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;
        #endregion
        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because it creates layoutControl1 and the other
        /// designer controls that the last line uses.
        /// </summary>
        public LogbookModule()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// enable the Job Manager
			string assemblyFullName = this.GetType().Assembly.FullName; 
			// The job manager is built from this control's type and assembly name, with
			// _cyclicalTriggerTimeMS as its cyclic trigger time. It has to exist before it is
			// handed to the wrapper below.
			_JobManager = new clsJobManager(false, _cyclicalTriggerTimeMS, this.GetType(), assemblyFullName);
			_controlToInvoke	= this;
            //set job manager references
            if (_sdkWrapper == null)
            {
                _sdkWrapper = new SDKModuleObserverWrapper(this);
            }
            // The wrapper shares the same job manager instance as the module, so both work through
            // one manager.
            _sdkWrapper.JobManager = _JobManager;
            //disable the customization of the layout at run-time
            layoutControl1.AllowCustomizationMenu = false;
            
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Standard dispose pattern. The designer container is released only when disposing is
        /// true, which is the explicit Dispose call. Managed objects are not touched on the
        /// finalizer path. base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}
     #endregion
    }
}
