/*
 * Shows the diagnosis state of a PROFIBUS or HART device inside a host SDK manager and lets the
 * user choose how each diagnosis event is classified. Host calls that return a value run at once
 * on the caller's thread. Void calls are packed into object arrays and, since the constructor
 * enables the job manager, queued as jobs that JobExecuter later unpacks into the matching
 * Internal method. Initialization reads the two Dianav XML files into bit-to-text tables and event
 * lists, builds the configuration tabs, and attaches attribute observers for parameters registered
 * in diagnosisParameters under a running identifier. Update stores observed values and starts a
 * one-shot timer, whose tick rebuilds the category groups from the set bits. Parsing and tab
 * building branch on whatever busID and langID hold when Initialize runs.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DevExpress.XtraLayout;
using WelleTro.Welnevan.SDKModule;
using ZenbeFen.JobManager;
using SDKTYPELIBLib;

namespace WelleTro.Welnevan.SDKModule.DiagnosisModule
{
    /// <summary>
    /// SDK module for device diagnosis.
    /// </summary>
	[System.Runtime.InteropServices.Guid("48494c08-ce12-40e4-95ec-0ddc37b5ef69"),
	System.Runtime.InteropServices.ComVisibleAttribute(true)]
	public class DiagnosisModule : DevExpress.XtraEditors.XtraUserControl, SDKTYPELIBLib.ISDKModule, SDKTYPELIBLib.ISDKObserverCallback, CWBASEINTERFACESLib.ISDKModuleProvider
	{
        /// <summary>
        /// Set to true by the constructor once the job manager exists. While it is true,
        /// HandleISDKModuleCall and the layout timer queue their work as jobs instead of invoking
        /// it on the control or running it in place.
        /// </summary>
        private bool _bEnableJobManager = false;
        /// <summary>
        /// Created once in the constructor and handed to the observer wrapper in
        /// InternalInitialize, so queued SDK calls and layout refreshes share the same queue.
        /// </summary>
        private readonly ZenbeFen.JobManager.clsJobManager _JobManager;

        /// <summary>
        /// Control used for the thread test and the BeginInvoke fallback in HandleISDKModuleCall
        /// and the timer handler; the constructor points it at this module.
        /// </summary>
        internal object _ControlToInvoke;

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDiag;
		/// <summary>
		/// Category groups for Failure, Function check, Out of specification and Maintenance
		/// request. SetDiagnosisTexts clears them on every rebuild, and AddStatusItem fills them
		/// with one nested group per active diagnosis text.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupFailure;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupFunctionCheck;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupOOS;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupMaintenance;
		/// <summary>
		/// Root of layoutControl1, holding the category container and an empty space item below it
		/// that takes up the rest of the page.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDiagTop;
        /// <summary>
        /// Shown expanded only when no diagnosis text is active; it never receives child items,
        /// only its Expanded and TextVisible flags change.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupGood;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// One-shot delay before the diagnosis display is rebuilt: TriggerSetDiagnosisTexts starts
        /// it and its own tick handler stops it again.
        /// </summary>
        private System.Windows.Forms.Timer layoutDelayTimer;

		/// <summary>
		/// Callback object passed to Attach for every observer. It is created lazily by
		/// GetSDKModuleInterface or InternalInitialize, whichever runs first, and dropped by
		/// InternalDisconnect.
		/// </summary>
		private SDKModuleObserverWrapper _SDKWrapper = null;
		/// <summary>
		/// Host manager stored by InternalInitialize. ParseDianav, RequestObservers and
		/// WriteParameter all dereference it, so they depend on it being set; InternalDisconnect
		/// resets it to null.
		/// </summary>
		private SDKTYPELIBLib.ISDKManager _sdkManager = null;
		/// <summary>
		/// Maps each running identifier, boxed as int, to its diagnosisParameter. The same number
		/// is passed to Attach, and Update looks up the handle it receives under that key.
		/// </summary>
		private Hashtable diagnosisParameters = new Hashtable();

        private string moduleID = null;
        private string langID = null;
		/// <summary>
		/// Placed between the assembly directory and an icon file name, so icons are read from an
		/// Images folder next to the module assembly, for example &lt;dir&gt;\Images\good_Big.gif
		/// on Windows.
		/// </summary>
		private string imagesPathPrefix = Path.DirectorySeparatorChar + "Images" + Path.DirectorySeparatorChar;

        /// <summary>
        /// Running identifier for diagnosisParameters. It is only ever incremented, never reset, so
        /// keys stay unique even when initialization registers entries a second time.
        /// </summary>
        private int incrementIdentifier = 0;
        /// <summary>
        /// Compared with busID by ordinary case-sensitive string equality; every value other than
        /// the exact text, including null, falls into the else branch of each test.
        /// </summary>
        private const string busIDProfibus = "PROFIBUS";
        private const string busIDHART = "HART";
        /// <summary>
        /// Last bus ID stored by InternalOnConnectionStatusChange. Parsing, tab building, Update
        /// and the display all branch on it, so its value at Initialize time decides which
        /// parameter set is built.
        /// </summary>
        private string busID = null;

		/// <summary>
		/// Raw bit patterns last received for each diagnosis list, stored unsigned after the
		/// reinterpretation in Update. SetDiagnosisTexts reads lists 0 to 2 for every bus and lists
		/// 3 to 11 only for HART.
		/// </summary>
		private ulong DiagnosisList0Value = 0;
		private ulong DiagnosisList1Value = 0;
		private ulong DiagnosisList2Value = 0;
		private ulong DiagnosisList3Value = 0;
		private ulong DiagnosisList4Value = 0;
		private ulong DiagnosisList5Value = 0;
		private ulong DiagnosisList6Value = 0;
		private ulong DiagnosisList7Value = 0;
		private ulong DiagnosisList8Value = 0;
		private ulong DiagnosisList9Value = 0;
		private ulong DiagnosisList10Value = 0;
		private ulong DiagnosisList11Value = 0;

        /// <summary>
        /// Tables from bit value to localized text for the matching DiagnosisListNValue fields.
        /// ParseDianavId fills them with boxed ulong keys, and a table left null contributes no
        /// text.
        /// </summary>
        private Hashtable htDiagnosisList0Items;
        private Hashtable htDiagnosisList1Items;
        private Hashtable htDiagnosisList2Items;
        private Hashtable htDiagnosisList3Items;
        private Hashtable htDiagnosisList4Items;
        private Hashtable htDiagnosisList5Items;
        private Hashtable htDiagnosisList6Items;
        private Hashtable htDiagnosisList7Items;
        private Hashtable htDiagnosisList8Items;
        private Hashtable htDiagnosisList9Items;
        private Hashtable htDiagnosisList10Items;
        private Hashtable htDiagnosisList11Items;

        private Hashtable htPBDiagnosisListItems;
        private Hashtable htPBDiagnosisListExt0Items;
        private Hashtable htPBDiagnosisListExt1Items;
        private Hashtable htPBDiagnosisListExt2Items;

        /// <summary>
        /// Handed to every configuration control as its SetDiagItems and SetStatusItems; for HART
        /// both are read from the same Dianav ID.
        /// </summary>
        private Hashtable htStatusLinkDiagItems;
        private Hashtable htStatusLinkStatusItems;
        /// <summary>
        /// Maps a numeric error code, boxed as ulong, to remedy text. DisplayDiagnosisListStrings
        /// looks a code up from the first three characters of a diagnosis text.
        /// </summary>
        private Hashtable htErrorCodeRemedyItems;

        /// <summary>
        /// Tells Update how to treat an observed value. Only the twelve list values and the three
        /// config entries have a case there; values of other members are ignored.
        /// </summary>
        internal enum enumObserverDisplayTypes
        {
            diagList0Value       = 0,
            diagList1Value       = 1,
            diagList2Value       = 2,
            diagList3Value       = 3,
            diagList4Value       = 4,
            diagList5Value       = 5,
            diagList6Value       = 6,
            diagList7Value       = 7,
            diagList8Value       = 8,
            diagList9Value       = 9,
            diagList10Value      = 10,
            diagList11Value      = 11,
            PBdiagListValue      = 12,
            PBdiagListExt0Value  = 13,
            PBdiagListExt1Value  = 14,
            PBdiagListExt2Value  = 15,
            configDiagValue      = 16,
            configStatusValue    = 17,
            configLabel          = 18,
            DiagnosisConfigurationMenu       = 19,
            DiagnosisConfigurationExpertMenu = 20
        }  //  enum enumObserverDisplayTypes

        /// <summary>
        /// One observed device parameter: its name, the standard attribute kind to observe, the
        /// identifier used as key and passed to Attach, the object Update writes to, and the
        /// observer with its handle once attached. Handle starts at -1 and is set by
        /// RequestObservers.
        /// </summary>
        internal class diagnosisParameter
        {
            internal string ParameterName = null;
            internal SDKTYPELIBLib.enumSDKStdAttributeObserver ObserverType;
            internal int Identifier;
            internal object DisplayObject = null;
            internal enumObserverDisplayTypes DisplayType;
            internal SDKTYPELIBLib.ISDKObserver AttributeObserver = null;
            internal int Handle = -1;
            internal int PlotAxisHandle = -1;

            /// <summary>
            /// AttributeObserver and Handle keep their defaults here; RequestObservers fills them
            /// once the manager resolves the parameter.
            /// </summary>
            internal diagnosisParameter(string newParameterName, 
                                        SDKTYPELIBLib.enumSDKStdAttributeObserver newObserverType, 
                                        int newIdentifier, 
                                        object newDisplayObject, 
                                        enumObserverDisplayTypes newDisplayType)
            {
                this.ParameterName = newParameterName;
                this.ObserverType = newObserverType;
                this.Identifier = newIdentifier;
                this.DisplayObject = newDisplayObject;
                this.DisplayType = newDisplayType;
            }  //  diagnosisParameter()

        }  //  internal class diagnosisParameter

        internal enum CallName
        {
            OnConnectionStatusChange = 0,
	        UnlockGUI                = 1,
	        QueryDestroyModule       = 2,
	        Disconnect               = 3,
	        SetPersistentData        = 4,
	        QueryDisconnect          = 5,
	        OnIdle                   = 6,
	        OnPrint                  = 7,
	        GetModuleKey             = 8,
	        Initialize               = 9,
	        GetPersistentData        = 10,
	        OnLanguageIDChange       = 11,
	        OnFdtPrint               = 12,
	        LockGUI                  = 13,
        }  //  enum CallName

        // class for diagnosisParameters from dianav.xml and DianavLoc.xml
        internal class EventParameter : IComparable 
        {
            /// <summary>
            /// Menu the entry came from, its localized label, and the device parameters holding the
            /// diagnosis setting and the status link. For HART entries the status name is null.
            /// </summary>
            internal string menuName;
            internal string parameterLabel;
            internal string diagParameterName;
            internal string statusParameterName;

            /// <summary>
            /// Orders entries by label with culture-sensitive String.Compare, so ArrayList.Sort
            /// lists configuration rows alphabetically. A null label sorts before any text, and
            /// comparing with any other type throws ArgumentException.
            /// </summary>
            int IComparable.CompareTo(object obj) 
            {
                if (obj is EventParameter)
                {
                    EventParameter comp = (EventParameter)obj;
                    return String.Compare(this.parameterLabel, comp.parameterLabel);
                }     
                throw new ArgumentException("object is not a diagnosisParameter");
            }

            internal EventParameter(string newMenuName, string newParameterLabel, string newDiagParameterName, string newStatusParameterName)
            {
                this.menuName = newMenuName;
                this.parameterLabel = newParameterLabel;
                this.diagParameterName = newDiagParameterName;
                this.statusParameterName = newStatusParameterName;
            }  //  EventParameter()

        }  // class EventParameter

        /// <summary>
        /// Event lists for the normal and the expert configuration tab, recreated by ParseDianav on
        /// each initialization and sorted by createTabDiagnosisConfiguration.
        /// </summary>
        private ArrayList alEventParameter;
        private ArrayList alEventParameterExpert;
        /// <summary>
        /// Holds every configuration control created. Their type is chosen by busID when they are
        /// created, and DisplayDiagnosisListStrings casts each entry by busID at display time, so
        /// the two must agree.
        /// </summary>
        private ArrayList alConfigItems;

        /// <summary>
        /// Signature for BeginInvoke: the single array carries the call name followed by the
        /// original argument array.
        /// </summary>
        private delegate void delCallback(object[] objNewValue);

		/// <summary>
		/// Builds the designer layout, loads the category icons, creates the job manager and
		/// prepares the refresh timer. A missing icon file makes Image.FromFile throw, so
		/// construction then fails.
		/// </summary>
		public DiagnosisModule()
		{
			InitializeComponent();

			// Load NE107 symbols
			setNE107Images();

			string strModuleAssemblyName = this.GetType().Assembly.FullName;
			this._JobManager = new clsJobManager(false, -1, this.GetType(), strModuleAssemblyName);
            // From here on, every void host call and every delayed refresh goes through the job
            // queue.
            this._bEnableJobManager = true;

            // The module itself serves as the control for the invoke fallback in
            // HandleISDKModuleCall and the timer handler.
            this._ControlToInvoke = this;

            this.layoutDelayTimer = new System.Windows.Forms.Timer();
            // Only the first refresh after construction waits 2000 ms; the tick handler lowers the
            // interval to 100 ms afterwards.
            this.layoutDelayTimer.Interval = 2000; //initial wait time
            this.layoutDelayTimer.Tick += new System.EventHandler(this.layoutDelayTimer_Tick);

            this.layoutControl1.AllowCustomizationMenu = false;
		} // DiagnosisModule()

        /// <summary>
        /// Loads five GIF icons from the Images folder beside the assembly and shows each one as
        /// the caption image of its category group. Image.FromFile keeps each file open for the
        /// lifetime of its bitmap, and a missing file throws FileNotFoundException out of the
        /// constructor.
        /// </summary>
        private void setNE107Images()
        {
            // Assembly.Location gives the full path of the module file; FileInfo.DirectoryName
            // then strips the file name, leaving the folder the icons are read from.
            string modulePath = this.GetType().Assembly.Location;
            FileInfo info = new FileInfo(modulePath);

			// Set failure icon
			Bitmap bitmapImage_Bad = (Bitmap)System.Drawing.Image.FromFile(Path.Combine(info.DirectoryName + imagesPathPrefix, "failure_big.gif"), true);
			layoutControlGroupFailure.CaptionImage = bitmapImage_Bad;
			layoutControlGroupFailure.CaptionImageIndex = 0;
			layoutControlGroupFailure.CaptionImageVisible = true;
            
			// Set Maintenance icon
			Bitmap bitmapImage_Uncertain = (Bitmap)System.Drawing.Image.FromFile(Path.Combine(info.DirectoryName + imagesPathPrefix, "maintenance_Big.gif"), true);
			layoutControlGroupMaintenance.CaptionImage = bitmapImage_Uncertain;
			layoutControlGroupMaintenance.CaptionImageIndex = 0;
			layoutControlGroupMaintenance.CaptionImageVisible = true;
            
			// Set OOS icon
			Bitmap bitmapImage_OOS = (Bitmap)System.Drawing.Image.FromFile(Path.Combine(info.DirectoryName + imagesPathPrefix, "off_specification_Big.gif"), true);
			layoutControlGroupOOS.CaptionImage = bitmapImage_OOS;
			layoutControlGroupOOS.CaptionImageIndex = 0;
			layoutControlGroupOOS.CaptionImageVisible = true;
            
            // Set Check icon
			Bitmap bitmapImage_Check = (Bitmap)System.Drawing.Image.FromFile(Path.Combine(info.DirectoryName + imagesPathPrefix, "Check_Big.gif"), true);
			layoutControlGroupFunctionCheck.CaptionImage = bitmapImage_Check;
			layoutControlGroupFunctionCheck.CaptionImageIndex = 0;
			layoutControlGroupFunctionCheck.CaptionImageVisible = true;
                        
            // Set Good icon
			Bitmap bitmapImage_Good = (Bitmap)System.Drawing.Image.FromFile(Path.Combine(info.DirectoryName + imagesPathPrefix, "good_Big.gif"), true);
			layoutControlGroupGood.CaptionImage = bitmapImage_Good;
			layoutControlGroupGood.CaptionImageIndex = 0;
			layoutControlGroupGood.CaptionImageVisible = true;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on explicit disposal, not when called from a
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
		    this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
		    this.layoutControlGroupDiagTop = new DevExpress.XtraLayout.LayoutControlGroup();
		    this.layoutControlGroupDiag = new DevExpress.XtraLayout.LayoutControlGroup();
		    this.layoutControlGroupFailure = new DevExpress.XtraLayout.LayoutControlGroup();
		    this.layoutControlGroupFunctionCheck = new DevExpress.XtraLayout.LayoutControlGroup();
		    this.layoutControlGroupOOS = new DevExpress.XtraLayout.LayoutControlGroup();
		    this.layoutControlGroupMaintenance = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupGood = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDiagTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDiag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupFailure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupFunctionCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOOS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMaintenance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGood)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(792, 536);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            this.xtraTabControl1.Text = "xtraTabControl1";
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.layoutControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(783, 505);
            this.xtraTabPage1.Text = "Fehler / Meldungen";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroupDiagTop;
            this.layoutControl1.Size = new System.Drawing.Size(783, 505);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // layoutControlGroupDiagTop
            // 
            this.layoutControlGroupDiagTop.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupDiag,
            this.emptySpaceItem2});
            this.layoutControlGroupDiagTop.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupDiagTop.Name = "layoutControlGroupDiagTop";
            this.layoutControlGroupDiagTop.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupDiagTop.Size = new System.Drawing.Size(783, 505);
            this.layoutControlGroupDiagTop.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupDiagTop.Text = "layoutControlGroupDiagTop";
            this.layoutControlGroupDiagTop.TextVisible = false;
            // 
            // layoutControlGroupDiag
            // 
            this.layoutControlGroupDiag.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupFailure,
            this.layoutControlGroupFunctionCheck,
            this.layoutControlGroupOOS,
            this.layoutControlGroupMaintenance,
            this.layoutControlGroupGood});
            this.layoutControlGroupDiag.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupDiag.Name = "layoutControlGroupDiag";
            this.layoutControlGroupDiag.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupDiag.Size = new System.Drawing.Size(781, 51);
            this.layoutControlGroupDiag.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroupDiag.Text = "layoutControlGroupDiag";
            this.layoutControlGroupDiag.TextVisible = false;
            // 
            // layoutControlGroupFailure
            // 
            this.layoutControlGroupFailure.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutControlGroupFailure.AppearanceGroup.Options.UseFont = true;
            this.layoutControlGroupFailure.AppearanceGroup.Options.UseTextOptions = true;
            this.layoutControlGroupFailure.AppearanceGroup.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.layoutControlGroupFailure.AppearanceGroup.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.layoutControlGroupFailure.Expanded = false;
            this.layoutControlGroupFailure.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupFailure.Name = "layoutControlGroupFailure";
            this.layoutControlGroupFailure.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupFailure.Size = new System.Drawing.Size(775, 9);
            this.layoutControlGroupFailure.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroupFailure.Text = "Failure";
            this.layoutControlGroupFailure.TextVisible = false;
            // 
            // layoutControlGroupFunctionCheck
            // 
            this.layoutControlGroupFunctionCheck.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutControlGroupFunctionCheck.AppearanceGroup.Options.UseFont = true;
            this.layoutControlGroupFunctionCheck.AppearanceGroup.Options.UseTextOptions = true;
            this.layoutControlGroupFunctionCheck.AppearanceGroup.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.layoutControlGroupFunctionCheck.AppearanceGroup.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.layoutControlGroupFunctionCheck.Expanded = false;
            this.layoutControlGroupFunctionCheck.Location = new System.Drawing.Point(0, 9);
            this.layoutControlGroupFunctionCheck.Name = "layoutControlGroupFunctionCheck";
            this.layoutControlGroupFunctionCheck.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupFunctionCheck.Size = new System.Drawing.Size(775, 9);
            this.layoutControlGroupFunctionCheck.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroupFunctionCheck.Text = "Function check";
            this.layoutControlGroupFunctionCheck.TextVisible = false;
            // 
            // layoutControlGroupOOS
            // 
            this.layoutControlGroupOOS.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutControlGroupOOS.AppearanceGroup.Options.UseFont = true;
            this.layoutControlGroupOOS.AppearanceGroup.Options.UseTextOptions = true;
            this.layoutControlGroupOOS.AppearanceGroup.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.layoutControlGroupOOS.AppearanceGroup.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.layoutControlGroupOOS.Expanded = false;
            this.layoutControlGroupOOS.Location = new System.Drawing.Point(0, 18);
            this.layoutControlGroupOOS.Name = "layoutControlGroupOOS";
            this.layoutControlGroupOOS.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupOOS.Size = new System.Drawing.Size(775, 9);
            this.layoutControlGroupOOS.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroupOOS.Text = "Out of specification";
            this.layoutControlGroupOOS.TextVisible = false;
            // 
            // layoutControlGroupMaintenance
            // 
            this.layoutControlGroupMaintenance.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutControlGroupMaintenance.AppearanceGroup.Options.UseFont = true;
            this.layoutControlGroupMaintenance.AppearanceGroup.Options.UseTextOptions = true;
            this.layoutControlGroupMaintenance.AppearanceGroup.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.layoutControlGroupMaintenance.AppearanceGroup.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.layoutControlGroupMaintenance.Expanded = false;
            this.layoutControlGroupMaintenance.Location = new System.Drawing.Point(0, 27);
            this.layoutControlGroupMaintenance.Name = "layoutControlGroupMaintenance";
            this.layoutControlGroupMaintenance.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupMaintenance.Size = new System.Drawing.Size(775, 9);
            this.layoutControlGroupMaintenance.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroupMaintenance.Text = "Maintenance request";
            this.layoutControlGroupMaintenance.TextVisible = false;
            // 
            // layoutControlGroupGood
            // 
            this.layoutControlGroupGood.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 12F);
            this.layoutControlGroupGood.AppearanceGroup.Options.UseFont = true;
            this.layoutControlGroupGood.AppearanceGroup.Options.UseTextOptions = true;
            this.layoutControlGroupGood.AppearanceGroup.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.layoutControlGroupGood.AppearanceGroup.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.layoutControlGroupGood.Location = new System.Drawing.Point(0, 36);
            this.layoutControlGroupGood.Name = "layoutControlGroupGood";
            this.layoutControlGroupGood.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupGood.Size = new System.Drawing.Size(775, 9);
            this.layoutControlGroupGood.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroupGood.Text = "Good";
            this.layoutControlGroupGood.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 51);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.emptySpaceItem2.Size = new System.Drawing.Size(781, 452);
            this.emptySpaceItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.emptySpaceItem2.Text = "emptySpaceItem2";
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DiagnosisModule
            // 
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "DiagnosisModule";
            this.Size = new System.Drawing.Size(792, 536);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDiagTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDiag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupFailure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupFunctionCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOOS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMaintenance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGood)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#region ISDKModule (JobManager) functions

        /// <summary>
        /// Called by SDK Manager when a device is connected (iStatus = Connect) 
        /// or disconnected (iStatus = Disconnect).
        /// </summary>
        /// <param name="BusID">Device bus: PROFIBUS, HART, FF, ...</param>
        /// <param name="iStatus">Device status: Connect, Disconnect</param>
        public void InternalOnConnectionStatusChange(string BusID, SDKTYPELIBLib.enumSDKConnectionState iStatus)
        {
            // Only the bus ID is kept; the connection state is ignored. The stored value selects
            // the PROFIBUS or HART path in everything built afterwards.
            this.busID = BusID;
        } // InternalOnConnectionStatusChange()

		/// <summary>
		/// Called by SDK Manager after module done function call.
		/// </summary>
		public void InternalUnlockGUI()
		{
		} // InternalUnlockGUI()


        /// <summary>
        /// Called by SDK Manager to determine if module can be disconnected.
        /// </summary>
        /// <param name="moduleID">Module to disconnect GUID as string</param>
        /// <returns>enumSDKQueryDisconnectResult.DISCONNECT_CONTINUE</returns>
        public enumSDKQueryDisconnectResult InternalQueryDestroyModule(string moduleID)
		{
			// Agrees to destruction without any cleanup; observers are removed by QueryDisconnect
			// or Disconnect instead.
			return enumSDKQueryDisconnectResult.DISCONNECT_CONTINUE;
		} // InternalQueryDestroyModule()

        /// <summary>
		/// Called by SDK Manager to finish disconnect from device.
		/// </summary>
		public void InternalDisconnect()
		{
			// Observers are disabled and detached before the manager and wrapper are dropped.
			// diagnosisParameters keeps its entries with cleared observers, so a later
			// RequestObservers could attach them again.
			DestroyObservers();
			_sdkManager = null;
			_SDKWrapper = null;
		} // InternalDisconnect()


        /// <summary>
		/// Called by SDK Manager to set module persistent data.
		/// </summary>
		/// <param name="varData">Last persistent data stored by module.</param>
        public void InternalSetPersistentData(object varData)
		{
		} // InternalSetPersistentData()


		/// <summary>
		/// Called by SDK Manager to determine if module can be disconnected.
		/// </summary>
		public enumSDKQueryDisconnectResult InternalQueryDisconnect()
		{
			// Runs on the caller's thread, so every observer is disabled and detached before the
			// answer is returned.
			DestroyObservers();
			return enumSDKQueryDisconnectResult.DISCONNECT_CONTINUE;
		} // InternalQueryDisconnect()


		/// <summary>
		/// Called by SDK Manager to do module idle processing.
		/// </summary>
		/// <param name="lCount">Iteration count of not processed messages.</param>
		/// <returns>Processed message state.</returns>
		public bool InternalOnIdle(int lCount)
		{
			return false;
		} // InternalOnIdle()


		/// <summary>
		/// Called by SDK Manager to do modules report printing
		/// </summary>
		/// <param name="PrintData">Document data to print.</param>
		/// <param name="lType">Printing type configuration: 0 all, 1 changed.</param>
        public bool InternalOnPrint(ref object PrintData, int lType)
		{
			return false;
		} // InternalOnPrint()


		/// <summary>
		/// Called by SDK Manager to get unique key for module
		/// </summary>
		/// <remarks>For functional intrinsic should be the Device Rev, Device ID, and Device Type, 
        /// for functional extrinsic the module tag and profile number are used.</remarks>
		public object InternalGetModuleKey()
		{
			return null;
		} // InternalGetModuleKey()


		/// <summary>
		/// Called by SDK Manager to initialize module
		/// </summary>
		/// <param name="strModuleID">Module unique ID.</param>
		/// <param name="lFunctionId">Function ID to select certain module version.</param>
		/// <param name="bstrInitialization">Device specific module initialization data.</param>
		/// <param name="pSDKManager">SDK Manager callback.</param>
        public void InternalInitialize(string strModuleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
		{
            // Runs from a queued job. Steps depend on each other: the manager must be stored first
            // because ParseDianav reads its data path, and the lists parsed there feed the tabs
            // built afterwards.
            this.moduleID = strModuleID;

            this._sdkManager = pSDKManager;

            // ParseDianav also reads busID and langID, so the parameter names and language of the
            // texts follow the values set before this call.
            ParseDianav();

			// Reuses a wrapper already handed out by GetSDKModuleInterface, so that same instance
			// is the one passed to Attach.
			if(_SDKWrapper == null)
			{
				_SDKWrapper = new SDKModuleObserverWrapper(this);
			}
			_SDKWrapper.JobManager = _JobManager;

            this.alConfigItems = new ArrayList();

			// Builds both configuration tabs and registers two observed parameters per event; this
			// method also calls RequestObservers, which attaches those entries straight away.
			createTabDiagnosisConfiguration();

			// Registers the diagnosis list parameters. The RequestObservers call after it attaches
			// them, while entries attached by the earlier call are skipped because their
			// AttributeObserver is already set.
			createTabDiagnosisDisplay();

            RequestObservers();

		} // InternalInitialize()


		/// <summary>
		/// Called by SDK Manager to get module specific persistent data.
		/// </summary>
		public object InternalGetPersistentData()
		{
			return null;
		}  // InternalGetPersistentData()


		/// <summary>
		/// Called by SDK Manager when user changes GUI language.
		/// </summary>
		/// <param name="bstrNewLanguageID">New language PLT Name.</param>
		public void InternalOnLanguageIDChange(string bstrNewLanguageID)
		{
            // The new language is used at once for the tab title and remedy prefix on the next
            // rebuild; Dianav tables and configuration labels already loaded keep their previous
            // language.
            this.langID = bstrNewLanguageID;
			SetDiagnosisTexts();
		} // InternalOnLanguageIDChange()


		/// <summary>
		/// Called by SDK Manager to print device data to FdtPrintServer.
		/// </summary>
		/// <param name="xmlDocument">String to transfer module HTML data.</param>
		/// <returns>True, when new data available, False otherwise.</returns>
		public bool InternalOnFdtPrint(ref string xmlDocument)
		{
			return false;
		} //InternalOnFdtPrint()

		/// <summary>  
		/// Called by SDK Manager before module function or shutdown call.
		/// </summary>
		public void InternalLockGUI()
		{
		} // InternalLockGUI()

		#endregion ISDKModule (JobManager) functions

		#region ISDKModule functions

		/// <summary>  
		/// Called by SDK Manager when a device is connected (iStatus = Connect) 
		/// or disconnected (iStatus = Disconnect).
		/// </summary>
		/// <param name="BusID">Device bus: PROFIBUS, HART, FF, ...</param>
		/// <param name="iStatus">Device status: Connect, Disconnect</param>
		public void OnConnectionStatusChange(string BusID, SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
			// Void host calls are packed into an object array in parameter order; JobExecuter
			// unpacks index 0 as the bus ID and index 1 as the connection state.
			object[] objNewValue = new object[2];
			objNewValue[0] = BusID; 
			objNewValue[1] = iStatus; 
			HandleISDKModuleCall(CJobModuleSDK.CallName.OnConnectionStatusChange, objNewValue);
		} // OnConnectionStatusChange()


		/// <summary>
		/// Called by SDK Manager after module function call.
		/// </summary>
		public void UnlockGUI()
		{
			// No arguments are needed, so null is passed as the argument array.
			HandleISDKModuleCall(CJobModuleSDK.CallName.UnlockGUI, null);
		} // UnlockGUI()


		/// <summary>
		/// Called by SDK Manager to determine if module can be disconnected.
		/// </summary>
		public SDKTYPELIBLib.enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
		{
			// Calls that return a value bypass the job queue and run the internal method on the
			// caller's thread, so the result can be returned.
			return InternalQueryDestroyModule(moduleID);
		} // QueryDestroyModule()

        /// <summary>
		/// Called by SDK Manager to finish disconnect from device.
		/// </summary>
		public void Disconnect()
		{
			// Queued like the other void calls, so observers are removed when the job runs, not
			// before this method returns.
			HandleISDKModuleCall(CJobModuleSDK.CallName.Disconnect, null);
		} // Disconnect()


		/// <summary>
		/// Called by SDK Manager to set module persistent data.
		/// </summary>
		/// <param name="varData">Last persistent data stored by module.</param>
		public void SetPersistentData(object varData)
		{
			object[] objNewValue = new object[1];
			objNewValue[0] = varData;
			HandleISDKModuleCall(CJobModuleSDK.CallName.SetPersistentData, objNewValue);
		} // SetPersistentData()


		/// <summary>
		/// Called by SDK Manager to determine if module can be disconnected.
		/// </summary>
		public SDKTYPELIBLib.enumSDKQueryDisconnectResult QueryDisconnect()
		{
			// Runs directly so its result can be returned; this also detaches the observers on the
			// calling thread.
			return InternalQueryDisconnect();
		} // QueryDisconnect()


		/// <summary>
		/// Called by SDK Manager to do module idle processing.
		/// </summary>
		/// <param name="lCount">Iteration count of not processed messages.</param>
		/// <returns>Processed message state.</returns>
		public bool OnIdle(int lCount)
		{
			return InternalOnIdle(lCount);
		} // OnIdle()


		/// <summary>
		/// Called by SDK Manager to do modules report printing
		/// </summary>
		/// <param name="PrintData">Document data to print.</param>
		/// <param name="lType">Printing type configuration: 0 all, 1 changed.</param>
		public bool OnPrint(ref object PrintData, int lType)
		{
			return InternalOnPrint(ref PrintData, lType);
		} // OnPrint()


		/// <summary>
		/// Called by SDK Manager to get unique key for module
		/// </summary>
		/// <remarks>For functional intrinsic should be the Device Rev, 
        /// Device ID, and Device Type, for functional extrinsic the 
        /// module tag and profile number are used.</remarks>
		public object GetModuleKey()
		{
			return InternalGetModuleKey();
		} // GetModuleKey()


		/// <summary>
		/// Called by SDK Manager to initialize module
		/// </summary>
		/// <param name="moduleID">Module unique ID.</param>
		/// <param name="lFunctionId">Function ID to select certain module version.</param>
		/// <param name="bstrInitialization">Device specific module initialization data.</param>
		/// <param name="pSDKManager">SDK Manager callback.</param>
		public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, SDKTYPELIBLib.ISDKManager pSDKManager)
		{
			// Packed as module ID, function ID, initialization string and manager at indices 0 to
			// 3, matching the casts in JobExecuter and in the direct path of HandleISDKModuleCall.
			object[] objNewValue = new object[4];
			objNewValue[0] = moduleID;
			objNewValue[1] = lFunctionId;
			objNewValue[2] = bstrInitialization;
			objNewValue[3] = pSDKManager;
			HandleISDKModuleCall(CJobModuleSDK.CallName.Initialize, objNewValue);
		} // Initialize()


		/// <summary>
		/// Called by SDK Manager to get module specific persistent data.
		/// </summary>
		public object GetPersistentData()
		{
			return InternalGetPersistentData();
		}  // GetPersistentData()


		/// <summary>
		/// Called by SDK Manager when user changes GUI language.
		/// </summary>
		/// <param name="bstrNewLanguageID">New language PLT Name.</param>
		public void OnLanguageIDChange(string bstrNewLanguageID)
		{
			object[] objNewValue = new object[1];
			objNewValue[0] = bstrNewLanguageID;
			// Queued like the other void calls, so langID changes only when this job runs.
			HandleISDKModuleCall(CJobModuleSDK.CallName.OnLanguageIDChange, objNewValue);
		} // OnLanguageIDChange()


		/// <summary>
		/// Called by SDK Manager to print device data to FdtPrintServer.
		/// </summary>
		/// <param name="xmlDocument">String to transfer module HTML data.</param>
		/// <returns>True, when new data available, False otherwise.</returns>
		public bool OnFdtPrint(ref string xmlDocument)
		{
			return InternalOnFdtPrint(ref xmlDocument);
		} // OnFdtPrint()


		/// <summary>  
		/// Called by SDK Manager before module function or shutdown call.
		/// </summary>
		public void LockGUI()
		{
			// Queued even though InternalLockGUI does nothing, keeping its place in order with the
			// other void calls.
			HandleISDKModuleCall(CJobModuleSDK.CallName.LockGUI, null);
		} // LockGUI()

		#endregion ISDKModule functions


        /// <summary>
		/// Remove Sdk observer from the device
		/// </summary>
		private void DestroyObservers()
		{
			// Each entry is handled in its own try so one failing observer does not stop the rest.
			// When Disable or Detach throws, that entry keeps its observer reference; Handle is
			// never reset here.
			foreach (DictionaryEntry de in this.diagnosisParameters)
			{
				try
				{
					diagnosisParameter myParameter = (diagnosisParameter)de.Value;
					if (myParameter.AttributeObserver != null)
					{
						// Disable before Detach, both using the handle that Attach returned in
						// RequestObservers.
						myParameter.AttributeObserver.Disable(myParameter.Handle);
						myParameter.AttributeObserver.Detach(myParameter.Handle);
					}
					// Clearing the reference marks the entry as unattached, which is exactly what
					// RequestObservers tests.
					myParameter.AttributeObserver = null;
				}
				catch
				{
				}
			}
		} // DestroyObservers()


		/// <summary>
		/// Attaches an observer to each registered entry that has none yet, so repeated calls only
		/// pick up new entries. The manager resolves a variable ID from the name, then an object
		/// observer, then the standard attribute observer of the entry's kind; a null at any step
		/// leaves the entry unattached, and exceptions are swallowed per entry.
		/// </summary>
		private void RequestObservers()
		{
			foreach (DictionaryEntry de in diagnosisParameters)
			{
				try
				{
					diagnosisParameter myParameter = (diagnosisParameter)de.Value;
					if (myParameter.AttributeObserver == null)
					{
						SDKTYPELIBLib.ISDKDDObjectID myDDObjectID = this._sdkManager.GetObjectID(enumSDKAccessType.ACCESS_TYPE_VARIABLE, myParameter.ParameterName);
						if(myDDObjectID != null)
						{
							SDKTYPELIBLib.ISDKObjectObserver myObjectObserver = this._sdkManager.GetObjectObserver(myDDObjectID);               
							if(myObjectObserver != null)
							{
								myParameter.AttributeObserver = myObjectObserver.GetStdAttributeObserver(myParameter.ObserverType);
								if(myParameter.AttributeObserver != null)
								{
                                    // The Identifier goes to Attach together with the wrapper, and
                                    // the returned handle is kept for Enable, Disable and Detach.
                                    // Update finds the entry by the number it receives, so that
                                    // number must equal the key.
                                    myParameter.Handle = myParameter.AttributeObserver.Attach(myParameter.Identifier, (ISDKObserverCallback)_SDKWrapper);
									myParameter.AttributeObserver.Enable(myParameter.Handle);
								}
							}
						}
					}
				}
				catch
				{
				}
			}
		} // RequestObservers()


		/// <summary>
		/// Update myGroup with newValue based on hObserver
		/// </summary>
		public void Update(int hObserver, object varNewValue)
		{
			// Unknown numbers are ignored. The Identifier check holds for every entry registered
			// in this class because key and Identifier are taken from the same counter value.
			if (diagnosisParameters.Contains(hObserver))
			{
				diagnosisParameter myParameter = (diagnosisParameter)diagnosisParameters[hObserver];
				if (myParameter.Identifier == hObserver)
				{
					try
					{
						switch (myParameter.DisplayType)
						{
                            case enumObserverDisplayTypes.diagList0Value:
                                // Convert.ToInt32 followed by a byte round trip reinterprets the
                                // signed value as unsigned: -1 becomes 4294967295 and -2147483648
                                // becomes 2147483648, so bit 31 is kept. A value outside the Int32
                                // range throws and is swallowed by the catch below.
                                this.DiagnosisList0Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                // Only starts the delay timer; the rebuild happens on its tick, so
                                // a burst of list updates inside one interval leads to a single
                                // rebuild.
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList1Value:
                                this.DiagnosisList1Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList2Value:
                                this.DiagnosisList2Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList3Value:
                                this.DiagnosisList3Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList4Value:
                                this.DiagnosisList4Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList5Value:
                                this.DiagnosisList5Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList6Value:
                                this.DiagnosisList6Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList7Value:
                                this.DiagnosisList7Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList8Value:
                                this.DiagnosisList8Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList9Value:
                                this.DiagnosisList9Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList10Value:
                                this.DiagnosisList10Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.diagList11Value:
                                this.DiagnosisList11Value = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToInt32(varNewValue)), 0);
                                TriggerSetDiagnosisTexts();
                                break;                                

                            // The display object is the configuration control registered in
                            // createConfigItem, whose type was chosen by busID. Convert.ToByte
                            // throws for values above 255 or below 0, and the catch swallows that.
                            case enumObserverDisplayTypes.configDiagValue:
                                if (busID == busIDHART)
                                {
                                    ((ConfigurationItemHART)myParameter.DisplayObject).SetDiagValue = Convert.ToByte(varNewValue);
                                }
                                else
                                {
                                    ((ConfigurationItem)myParameter.DisplayObject).SetDiagValue = Convert.ToByte(varNewValue);
                                }
                                // A change of the diagnosis setting also schedules a display
                                // rebuild, while the status value below does not.
                                TriggerSetDiagnosisTexts();
                                break;

                            case enumObserverDisplayTypes.configStatusValue:
                                if (busID == busIDHART)
                                {
                                    ((ConfigurationItemHART)myParameter.DisplayObject).SetStatusValue = Convert.ToByte(varNewValue);
                                }
                                else
                                {
                                    ((ConfigurationItem)myParameter.DisplayObject).SetStatusValue = Convert.ToByte(varNewValue);
                                }
                                break;

                            // The value is cast to string, so a non-string value throws and is
                            // swallowed by the catch.
                            case enumObserverDisplayTypes.configLabel:
                                if (busID == busIDHART)
                                {
                                    ((ConfigurationItem)myParameter.DisplayObject).Label = (string)varNewValue;
                                }
                                else
                                {
                                    ((ConfigurationItem)myParameter.DisplayObject).Label = (string)varNewValue;
                                }
                                break;
                        }  //  switch
					}
					catch
					{
					}
				}  //  if
			}  //  if

		} // Update()


		/// <summary>
		/// Returns the callback wrapper, creating it on first request so the same instance is later
		/// reused by InternalInitialize.
		/// </summary>
		public object GetSDKModuleInterface()
		{
			if(_SDKWrapper == null)
			{
				_SDKWrapper = new SDKModuleObserverWrapper(this);
			}
			return _SDKWrapper;
		} // GetSDKModuleInterface()


		/// <summary>
		/// Routes a void host call. With the job manager enabled it queues a CJobModuleSDK job
		/// whose executer is JobExecuter; otherwise, if the control has a handle and the caller is
		/// on a foreign thread, it posts the call through BeginInvoke; in the remaining case it
		/// runs the matching Internal method here. Exceptions from queuing or running are
		/// swallowed.
		/// </summary>
		private void HandleISDKModuleCall(CJobModuleSDK.CallName callName, object[] objNewValue)
		{
			try
			{
				bool bDoIt = true;

				if (this._bEnableJobManager)
				{
					bDoIt = false;

					// Queue SDKModule call new type job.
                    this._JobManager.QueueJob(new CJobModuleSDK(callName, new delAsyncJobExecute(JobExecuter), objNewValue));
				}
				else if (this._ControlToInvoke is System.Windows.Forms.Control)
				{
					// Reading Handle creates the window handle if none exists; a nonzero handle
					// together with InvokeRequired means the caller is not on the thread that owns
					// the control.
					if (((System.Windows.Forms.Control)this._ControlToInvoke).Handle.ToInt32() != 0
						&& ((System.Windows.Forms.Control)this._ControlToInvoke).InvokeRequired)
					{
						bDoIt = false;

						// Queue SDKModule call to SDK main thread.
						object[] objParams = new object[2];
						// The call name and the whole argument array are wrapped together because
						// delCallback takes a single array.
						objParams[0] = callName;
						objParams[1] = objNewValue;
						((System.Windows.Forms.Control)this._ControlToInvoke).BeginInvoke(new delCallback(this.delegateCallback), objParams);
					}
				}

				// Reached only when no job was queued and no invoke was posted.
				if (bDoIt)
				{
					// Run asyncjob type directly.
					switch (callName)
					{
						case CJobModuleSDK.CallName.Disconnect:
							InternalDisconnect();
							break;

						case CJobModuleSDK.CallName.GetModuleKey:
							InternalGetModuleKey();
							break;

						case CJobModuleSDK.CallName.GetPersistentData:
							InternalGetPersistentData();
							break;

						case CJobModuleSDK.CallName.Initialize:
							// Casts must match the packing order in Initialize: module ID,
							// function ID, initialization string, manager.
							InternalInitialize((string)objNewValue[0], (int)objNewValue[1], (string)objNewValue[2], (SDKTYPELIBLib.ISDKManager)objNewValue[3]);
							break;

						case CJobModuleSDK.CallName.LockGUI:
							InternalLockGUI();
							break;

						case CJobModuleSDK.CallName.OnConnectionStatusChange:
							InternalOnConnectionStatusChange((string)objNewValue[0], (SDKTYPELIBLib.enumSDKConnectionState)objNewValue[1]);
							break;

						case CJobModuleSDK.CallName.OnIdle:
							InternalOnIdle((int)objNewValue[0]);
							break;

						case CJobModuleSDK.CallName.OnLanguageIDChange:
							InternalOnLanguageIDChange((string)objNewValue[0]);
							break;

						case CJobModuleSDK.CallName.QueryDestroyModule:
							InternalQueryDestroyModule((string)objNewValue[0]);
							break;

						case CJobModuleSDK.CallName.QueryDisconnect:
							InternalQueryDisconnect();
							break;

						case CJobModuleSDK.CallName.SetPersistentData:
							InternalSetPersistentData(objNewValue[0]);
							break;

						case CJobModuleSDK.CallName.UnlockGUI:
							InternalUnlockGUI();
							break;
					}
				}
			}
			catch (Exception)
			{
			}
		} // HandleISDKModuleCall()


		/// <summary>
		/// Called by job manager for processing jobs.
		/// </summary>
		/// <param name="job">CJOBSDK instance to handle.</param>
		/// <param name="bSynchronous">Always false.</param>
		private bool JobExecuter(clsAsyncJob job, bool bSynchronous)
		{
			// Handles both job kinds: a layout job rebuilds the display and leaves the result
			// false, while a module job replays its host call and returns true.
			bool bReturn = false;

			if (job is CJobLayout)
			{
                SetDiagnosisTexts();
			}

			if (job is CJobModuleSDK)
			{
				bReturn = true;

				CJobModuleSDK jobModule = (CJobModuleSDK)job;
				// ObjectParams is the array packed by the public method, so index 0 holds its
				// first argument.
				object[] objParams = jobModule.ObjectParams;

				switch (jobModule.CallType)
				{
					case CJobModuleSDK.CallName.Disconnect:
						InternalDisconnect();
						break;

					case CJobModuleSDK.CallName.GetModuleKey:
						InternalGetModuleKey();
						break;

					case CJobModuleSDK.CallName.GetPersistentData:
						InternalGetPersistentData();
						break;

					case CJobModuleSDK.CallName.Initialize:
						InternalInitialize((string)objParams[0], (int)objParams[1], (string)objParams[2], (SDKTYPELIBLib.ISDKManager)objParams[3]);
						break;

					case CJobModuleSDK.CallName.LockGUI:
						InternalLockGUI();
						break;

					case CJobModuleSDK.CallName.OnConnectionStatusChange:
						InternalOnConnectionStatusChange((string)objParams[0], (SDKTYPELIBLib.enumSDKConnectionState)objParams[1]);
						break;

					case CJobModuleSDK.CallName.OnIdle:
						InternalOnIdle((int)objParams[0]);
						break;

					case CJobModuleSDK.CallName.OnLanguageIDChange:
						InternalOnLanguageIDChange((string)objParams[0]);
						break;

					case CJobModuleSDK.CallName.QueryDestroyModule:
						InternalQueryDestroyModule((string)objParams[0]);
						break;

					case CJobModuleSDK.CallName.QueryDisconnect:
						InternalQueryDisconnect();
						break;

					case CJobModuleSDK.CallName.SetPersistentData:
						InternalSetPersistentData(objParams[0]);
						break;

					case CJobModuleSDK.CallName.UnlockGUI:
						InternalUnlockGUI();
						break;
				}
			}

			return bReturn;
		} // JobExecuter()


		/// <summary>
		/// Delegate method to handle calls to the SDK main thread.
		/// </summary>
		/// <param name="objNewValue">Callback parameters array.</param>
		private void delegateCallback(object[] objNewValue)
		{
			// Element 0 is the call name placed there by HandleISDKModuleCall; element 1 holds the
			// original argument array.
			CJobModuleSDK.CallName callName = (CJobModuleSDK.CallName)objNewValue[0];
			switch (callName)
			{
				case CJobModuleSDK.CallName.Disconnect:
					InternalDisconnect();
					break;

				case CJobModuleSDK.CallName.GetModuleKey:
					InternalGetModuleKey();
					break;

				case CJobModuleSDK.CallName.GetPersistentData:
					InternalGetPersistentData();
					break;

				case CJobModuleSDK.CallName.Initialize:
                    InternalInitialize((string)objNewValue[1], (int)objNewValue[2], (string)objNewValue[3], (SDKTYPELIBLib.ISDKManager)objNewValue[4]);
					break;

				case CJobModuleSDK.CallName.LockGUI:
					InternalLockGUI();
					break;

				case CJobModuleSDK.CallName.OnConnectionStatusChange:
					InternalOnConnectionStatusChange((string)objNewValue[0], (SDKTYPELIBLib.enumSDKConnectionState)objNewValue[1]);
					break;

				case CJobModuleSDK.CallName.OnIdle:
					InternalOnIdle((int)objNewValue[1]);
					break;

				case CJobModuleSDK.CallName.OnLanguageIDChange:
					InternalOnLanguageIDChange((string)objNewValue[1]);
					break;

				case CJobModuleSDK.CallName.QueryDestroyModule:
					InternalQueryDestroyModule((string)objNewValue[1]);
					break;

				case CJobModuleSDK.CallName.QueryDisconnect:
					InternalQueryDisconnect();
					break;

				case CJobModuleSDK.CallName.SetPersistentData:
					InternalSetPersistentData(objNewValue[1]);
					break;

				case CJobModuleSDK.CallName.UnlockGUI:
					InternalUnlockGUI();
					break;
			}
		} // delegateCallback()

		#region Creation of the diagnosis display at start

		/// <summary>
		/// create all diagnosisDisplay items with their parameter names
		/// this function is called once when the module is initialized
		/// </summary>
		private void createTabDiagnosisDisplay()
		{
            // Only an exact PROFIBUS bus ID registers the three PROFIBUS lists; any other value,
            // null included, registers the twelve HART status parameters.
            if (this.busID == busIDProfibus) // PROFIBUS
            {
                // containing strings for diagnosis display
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("PB_DEVICE_DIAGNOSIS_DIAG_LIST_0", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList0Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("PB_DEVICE_DIAGNOSIS_DIAG_LIST_1", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList1Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("PB_DEVICE_DIAGNOSIS_DIAG_LIST_2", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList2Value));
            }
            else // HART
            {
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_0", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList0Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_1", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList1Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_2", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList2Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_3", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList3Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_4", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList4Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_5", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList5Value));
                // HART lists 6 to 11 map to device_specific_status_14, 15 and 17 to 20;
                // ParseDianav loads the texts under the same names, so both places must stay in
                // step.
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_14", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList6Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_15", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList7Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_17", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList8Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_18", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList9Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_19", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList10Value));
                this.diagnosisParameters.Add(incrementIdentifier, new diagnosisParameter("device_specific_status_20", enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, incrementIdentifier++, this.diagnosisParameters, enumObserverDisplayTypes.diagList11Value));
            }
		} // createTabDiagnosisDisplay()


		/// <summary>
		/// create all configItems with their parameter names
		/// this function is called once when the module is initialized
		/// </summary>
		private void createTabDiagnosisConfiguration()
		{
            // delete existing config items;
            this.alConfigItems = new ArrayList();

			// sorting for alphabetical order of parameter names
			alEventParameter.Sort();
		    // Both lists always exist here, since ParseDianav creates them before its try block
		    // even when a file fails to load; sorting uses the label order of EventParameter.
		    alEventParameterExpert.Sort();
			
			LayoutControlGroup currentLayoutControlGroup;

			// Only the exact language ID de gives German captions; null or any other value uses
			// English.
			if(langID == "de")
			{
				// The caption also becomes the tab page Name.
				currentLayoutControlGroup = createNewConfigTab("Diagnosekonfiguration");
			}
			else
			{
				currentLayoutControlGroup = createNewConfigTab("Diagnosis configuration");
			}

			// Each event adds one control and two observed parameters, so n events add 2n entries
			// to diagnosisParameters.
			foreach(EventParameter parameter in alEventParameter)
			{
				createConfigItem(parameter, currentLayoutControlGroup);
			}

			if(langID == "de")
			{
				currentLayoutControlGroup = createNewConfigTab("Diagnosekonfiguration (Experte)");
			}
			else
			{
				currentLayoutControlGroup = createNewConfigTab("Diagnosis configuration (expert)");
			}

			foreach(EventParameter parameter in alEventParameterExpert)
			{
				createConfigItem(parameter, currentLayoutControlGroup);
			}

            // Attaches the configuration entries just registered; the display list entries are
            // registered afterwards and attached by the second call in InternalInitialize.
            RequestObservers();

		} // createTabDiagnosisConfiguration()


        /// <summary>
        /// This function creates a configuration tab page with a given
        /// menu name and a unique identifier making it possible to easily
        /// populate a tab page with the correct parameter controls.
        /// </summary>
        /// <param name="tabName">Name and caption of the new tab page</param>
        /// <returns>LayoutControlGroup</returns>
		private LayoutControlGroup createNewConfigTab(string tabName)
		{
			// The tab is appended after the existing ones, with the given caption as both its text
			// and its Name.
			DevExpress.XtraTab.XtraTabPage XtraTabPage = xtraTabControl1.TabPages.Add(tabName);
			XtraTabPage.Name = tabName;

			// create new layout control, configure it and add it to the tab
			DevExpress.XtraLayout.LayoutControl layoutControlDiagnosisConfig = new DevExpress.XtraLayout.LayoutControl();
			// Hides the runtime customization menu, as the constructor does for layoutControl1.
			layoutControlDiagnosisConfig.AllowCustomizationMenu = false;
			layoutControlDiagnosisConfig.Dock = DockStyle.Fill;
			XtraTabPage.Controls.Add(layoutControlDiagnosisConfig);

			// create new layout control group, configure it and add it to the layout control
			LayoutControlGroup layoutControlGroupConfig = new LayoutControlGroup();
			layoutControlGroupConfig.TextVisible = false;
			layoutControlDiagnosisConfig.Root = layoutControlGroupConfig;

			ConfigurationHeader configurationHeader;
            ConfigurationHeaderHART configurationHeaderHART;
			LayoutControlItem layoutControlItemHeader;
            // HART gets its own header control; any other bus, null included, gets the PROFIBUS
            // header.
            if (busID == busIDHART) // HART
            {
                configurationHeaderHART = new ConfigurationHeaderHART();
                // BeginInit and EndInit bracket the change so the group lays out once; equal
                // minimum and maximum heights of 45 pin the header height, and the width has a
                // minimum of 100.
                layoutControlGroupConfig.BeginInit();
                layoutControlItemHeader = layoutControlGroupConfig.AddItem(" ", configurationHeaderHART);
                layoutControlItemHeader.TextVisible = false;
                layoutControlItemHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                layoutControlItemHeader.MaxSize = new Size(0, 45);
                layoutControlItemHeader.MinSize = new Size(100, 45);
                layoutControlGroupConfig.EndInit();
            }
            else // PROFIBUS
            {
                configurationHeader = new ConfigurationHeader();
		        layoutControlGroupConfig.BeginInit();
		        layoutControlItemHeader = layoutControlGroupConfig.AddItem(" ", configurationHeader);
		        layoutControlItemHeader.TextVisible = false;
		        layoutControlItemHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		        layoutControlItemHeader.MaxSize = new Size(0, 45);
		        layoutControlItemHeader.MinSize = new Size(100, 45);
		        layoutControlGroupConfig.EndInit();
            }

			// create new layout control, configure it and add it to the tab
			DevExpress.XtraLayout.LayoutControl layoutControlDiagnosisConfigFooter = new DevExpress.XtraLayout.LayoutControl();
			layoutControlDiagnosisConfigFooter.AllowCustomizationMenu = false;
			// Docked to the bottom with a height of 52, so the fill layout above keeps the rest of
			// the page.
			layoutControlDiagnosisConfigFooter.Dock = DockStyle.Bottom;
			layoutControlDiagnosisConfigFooter.Size = new Size(0, 52);
			XtraTabPage.Controls.Add(layoutControlDiagnosisConfigFooter);

			// create new layout control group, configure it and add it to the layout control
			LayoutControlGroup layoutControlGroupConfigFooter = new LayoutControlGroup();
			layoutControlGroupConfigFooter.TextVisible = false;
			layoutControlGroupConfigFooter.GroupBordersVisible = false;
			layoutControlDiagnosisConfigFooter.Root = layoutControlGroupConfigFooter;

			// The footer is given the configuration group, which createConfigItem fills after this
			// method returns.
			ConfigurationFooter configurationFooter = new ConfigurationFooter(layoutControlGroupConfig);

			LayoutControlItem layoutControlItemFooter;

			layoutControlGroupConfigFooter.BeginInit();
			layoutControlItemFooter = layoutControlGroupConfigFooter.AddItem(" ", configurationFooter);
			layoutControlItemFooter.TextVisible = false;
			layoutControlItemFooter.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItemFooter.MaxSize = new Size(0, 45);
			layoutControlItemFooter.MinSize = new Size(100, 45);
			layoutControlGroupConfigFooter.EndInit();

			// Callers add configuration rows to this returned group.
			return layoutControlGroupConfig;
		} // createNewConfigTab()


        /// <summary>
		/// creates a configuration item (status and label) with the given
		/// menu name and parameter name
		/// </summary>
		/// <param name="parameter">the EventParameter object already created from the Dianav file and saved in alEventParameters</param>
        /// <param name="newLayoutControlGroup">group the configuration item is added to</param>
		private void createConfigItem(EventParameter parameter, LayoutControlGroup newLayoutControlGroup)
        {
            LayoutControlItem layoutControlItemStatusConfig;

            // Only an exact HART bus ID builds a ConfigurationItemHART; any other value builds a
            // ConfigurationItem, and that choice must match the casts in Update and
            // DisplayDiagnosisListStrings.
            if (this.busID == busIDHART) // HART
            {
                ConfigurationItemHART newConfigurationItemHART = new ConfigurationItemHART();

                // provide configurationItem with SetDiagItems and SetStatusItems for text display
                newConfigurationItemHART.SetDiagItems = htStatusLinkDiagItems;
                // The label stored here is what DisplayDiagnosisListStrings compares with each
                // diagnosis text to find the status index of that text.
                newConfigurationItemHART.SetStatusItems = htStatusLinkStatusItems;
                newConfigurationItemHART.Label = parameter.parameterLabel;
                newConfigurationItemHART.SetEventParameter = parameter;
                // Changes made in the control raise WriteParameter on this module, which writes
                // the value to the device through the manager.
                newConfigurationItemHART.WriteParameter += new delRequestParameterWriteHART(this.WriteParameter);

                // add the configurationitem to the list for item count results
                this.alConfigItems.Add(newConfigurationItemHART);

                newLayoutControlGroup.BeginInit();
                layoutControlItemStatusConfig = newLayoutControlGroup.AddItem(" ", newConfigurationItemHART);
                layoutControlItemStatusConfig.TextVisible = false;
                layoutControlItemStatusConfig.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                layoutControlItemStatusConfig.MaxSize = new Size(0, 45);
                layoutControlItemStatusConfig.MinSize = new Size(100, 45);
                newLayoutControlGroup.EndInit();

                // register the parameters with observer callbacks
                this.diagnosisParameters.Add(this.incrementIdentifier, new diagnosisParameter(parameter.diagParameterName, enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, this.incrementIdentifier++, newConfigurationItemHART, enumObserverDisplayTypes.configDiagValue));

                this.diagnosisParameters.Add(this.incrementIdentifier, new diagnosisParameter(parameter.statusParameterName, enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, this.incrementIdentifier++, newConfigurationItemHART, enumObserverDisplayTypes.configStatusValue));
            }
            else // PROFIBUS
            {
                ConfigurationItem newConfigurationItem = new ConfigurationItem();

                // provide configurationItem with SetDiagItems and SetStatusItems for text display
                newConfigurationItem.SetDiagItems = htStatusLinkDiagItems;
                newConfigurationItem.SetStatusItems = htStatusLinkStatusItems;
                newConfigurationItem.Label = parameter.parameterLabel;
                newConfigurationItem.SetEventParameter = parameter;
                newConfigurationItem.WriteParameter +=new delRequestParameterWrite(this.WriteParameter);

                // add the configurationitem to the list for item count results
                this.alConfigItems.Add(newConfigurationItem);

                newLayoutControlGroup.BeginInit();
                layoutControlItemStatusConfig = newLayoutControlGroup.AddItem(" ", newConfigurationItem);
                layoutControlItemStatusConfig.TextVisible = false;
                layoutControlItemStatusConfig.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                layoutControlItemStatusConfig.MaxSize = new Size(0, 45);
                layoutControlItemStatusConfig.MinSize = new Size(100, 45);
                newLayoutControlGroup.EndInit();

                // register the parameters with observer callbacks
                this.diagnosisParameters.Add(this.incrementIdentifier, new diagnosisParameter(parameter.diagParameterName, enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, this.incrementIdentifier++, newConfigurationItem, enumObserverDisplayTypes.configDiagValue));

                this.diagnosisParameters.Add(this.incrementIdentifier, new diagnosisParameter(parameter.statusParameterName, enumSDKStdAttributeObserver.SDK_STDATTROBSERVER_BIT_ENUM, this.incrementIdentifier++, newConfigurationItem, enumObserverDisplayTypes.configStatusValue));
            }


		} // createConfigItem()

		#endregion Creation of the diagnosis display at start


		#region jobs

		/// <summary>
		/// handling a layoutDelayTimer event
		/// </summary>
		/// <param name="obj">timer that raised the event</param>
		/// <param name="eventArgs">event data</param>
		private void layoutDelayTimer_Tick(Object obj, EventArgs eventArgs)
		{
			// Runs once per Start: queues a layout job, or posts or rebuilds directly when the job
			// manager is off, then stops the timer. Exceptions are swallowed, so the timer is
			// stopped even when queuing fails.
			try
			{
				bool bDoIt = true;

				if (this._bEnableJobManager)
				{
					bDoIt = false;

					// Queue SDKModule call new type job.
					this._JobManager.QueueJob(new CJobLayout(new delAsyncJobExecute(JobExecuter)));
				}
				else if (this._ControlToInvoke is System.Windows.Forms.Control)
				{
					if (((System.Windows.Forms.Control)this._ControlToInvoke).Handle.ToInt32() != 0
						&& ((System.Windows.Forms.Control)this._ControlToInvoke).InvokeRequired)
					{
						bDoIt = false;

						// Queue SDKModule call to SDK main thread.
						((System.Windows.Forms.Control)this._ControlToInvoke).BeginInvoke(new delCallback(this.delegateCallback), null);
					}
				}

				if (bDoIt)
				{
					SetDiagnosisTexts();					
				}
			}
			catch (Exception)
			{
			}
			
			// Stopping after the work makes the timer one-shot; the new 100 ms interval applies
			// from the next Start, so only the first refresh after construction waits 2000 ms.
			this.layoutDelayTimer.Stop();
            this.layoutDelayTimer.Interval = 100;
		} // layoutDelayTimer_Tick()

		private void TriggerSetDiagnosisTexts()
		{
			// Start on a Windows Forms timer that is already running leaves it running without
			// restarting the countdown, so several updates inside one interval produce a single
			// refresh.
			this.layoutDelayTimer.Start();
		} // TriggerSetDiagnosisTexts()

		#endregion jobs

		#region diagnosis handling

		/// <summary>
		/// tries to find strings for the different categories of diagnosis information
		/// and display these strings according to the category, no item set = "good" signal
		/// </summary>
		private void SetDiagnosisTexts()
		{
			//update title
			if(langID == "de")
			{
				// The title follows langID on every rebuild, which is how a language change
				// reaches the first tab.
				this.xtraTabPage1.Text = "Fehler / Meldungen";
			}
			else
			{
				this.xtraTabPage1.Text = "Errors / Messages";
			}

			//delete everything in groups
			layoutControlGroupFailure.Clear();
			layoutControlGroupFunctionCheck.Clear();
			layoutControlGroupOOS.Clear();
			// The Good group is not cleared because it never holds items; only its flags change in
			// DisplayDiagnosisListStrings.
			layoutControlGroupMaintenance.Clear();

			//collect all diagnosis strings
			ArrayList alDiagnosisList = new ArrayList();
			// Lists 0 to 2 are collected for every bus, lists 3 to 11 only for HART below.
			GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList0Items, DiagnosisList0Value);
			GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList1Items, DiagnosisList1Value);
			GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList2Items, DiagnosisList2Value);

            if (busID == busIDHART) // HART
            {
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList3Items, DiagnosisList3Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList4Items, DiagnosisList4Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList5Items, DiagnosisList5Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList6Items, DiagnosisList6Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList7Items, DiagnosisList7Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList8Items, DiagnosisList8Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList9Items, DiagnosisList9Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList10Items, DiagnosisList10Value);
                GetDiagnosisListStrings(alDiagnosisList, htDiagnosisList11Items, DiagnosisList11Value);
            }

			//sort diagnosis strings for alphabetical output
			alDiagnosisList.Sort();
			// The texts arrive sorted, since the line above sorts them; Hashtable enumeration
			// gives no defined order, so without it the order within a category would vary.
			DisplayDiagnosisListStrings(alDiagnosisList);
		} // SetDiagnosisTexts()

		/// <summary>
		/// add all diagnosis strings according to the current value
		/// </summary>
		/// <param name="DiagnosisStrings">string collection that is being updated</param>
		/// <param name="htEnumItems">the enum items, bit value to text</param>
		/// <param name="newValue">the bit encoded value</param>
		private void GetDiagnosisListStrings(ArrayList DiagnosisStrings, Hashtable htEnumItems, ulong newValue)
		{
			// A table missing from the Dianav data is null and adds nothing.
			if (htEnumItems != null)
			{			
                foreach (DictionaryEntry ht in htEnumItems)
                {
                    // Each key is ANDed with the value: for a value of 5 and keys 1, 2 and 4, the
                    // texts for 1 and 4 are added, and a key spanning several bits matches when
                    // any of them is set. The unboxing cast needs keys stored as ulong, which
                    // ParseDianavId provides.
                    if ((newValue & (ulong)ht.Key) > 0)
                    {
                        DiagnosisStrings.Add((string)ht.Value);
                    }
                }
			}
		}  //  GetDiagnosisListStrings()


		/// <summary>
		/// loop through string collection and display strings accordingly
		/// </summary>
		/// <param name="DiagnosisStrings">diagnosis strings to display</param>
		private void DisplayDiagnosisListStrings(ArrayList DiagnosisStrings)
		{
			// if no diagnosis string exists, we are fine
			if (DiagnosisStrings.Count == 0)
			{
				// No active text: only the Good group is expanded and captioned, and all category
				// groups collapse.
				this.layoutControlGroupGood.Expanded = true;
				this.layoutControlGroupGood.TextVisible = true;

				this.layoutControlGroupFailure.Expanded = false;
				this.layoutControlGroupFailure.TextVisible = false;

				this.layoutControlGroupOOS.Expanded = false;
				this.layoutControlGroupOOS.TextVisible = false;

				this.layoutControlGroupFunctionCheck.Expanded = false;
				this.layoutControlGroupFunctionCheck.TextVisible = false;

				this.layoutControlGroupMaintenance.Expanded = false;
				this.layoutControlGroupMaintenance.TextVisible = false;
			}
			else
			{
				// With texts present, Good is hidden even if no text ends up in any category.
				this.layoutControlGroupGood.Expanded = false;
				this.layoutControlGroupGood.TextVisible = false;

				// collapse the main group, if empty
				this.layoutControlGroupFailure.Expanded = false;
				this.layoutControlGroupFailure.TextVisible = false;

				byte type = 0;
				
				// loop through all strings, to display them
				foreach (string diagnosisItem in DiagnosisStrings)
				{
                    // Type 0 means no configuration item matched; such a text is placed in no
                    // group.
                    type = 0;
									
                    string remedyItem = "";
					
					// grab the configItem for the status link
                    int conversion;

                    // A text whose first three characters parse as an integer is taken as an error
                    // code: a text starting 042 gives 42, looked up as ulong 42 in the remedy
                    // table. Otherwise the remedy stays empty and only the prefix is shown.
                    if (diagnosisItem.Length >= 3 && int.TryParse(diagnosisItem.Substring(0,3), out conversion)
                        && htErrorCodeRemedyItems != null && htErrorCodeRemedyItems.Contains((ulong)conversion))
                    {
                        remedyItem = (string)htErrorCodeRemedyItems[(ulong)conversion];
                    }

                    if (busID == busIDHART) // HART
                    {
                        // The whole list is scanned without stopping, so when several items share
                        // the label the last one decides the type.
                        foreach (ConfigurationItemHART configItem in alConfigItems)
                        {
                            if (configItem.Label == diagnosisItem)
                            {
                                type = configItem.GetStatusDiagIndex;
                            }
                        }
                    }
                    else // PROFIBUS
                    {
                        foreach (ConfigurationItem configItem in alConfigItems)
                        {
                            if (configItem.Label == diagnosisItem)
                            {
                                type = configItem.GetStatusDiagIndex;
                            }
                        }
                    }				

					// add to correct display category according to type
					switch (type)
					{
                        // Status index 1 to 4 maps to Maintenance, Out of specification, Function
                        // check and Failure; any other index leaves the text undisplayed.
                        case 1:
                            AddStatusItem(this.layoutControlGroupMaintenance, diagnosisItem, remedyItem);
                            break;
                        case 2:
                            AddStatusItem(this.layoutControlGroupOOS, diagnosisItem, remedyItem);
                            break;
                        case 3:
                            AddStatusItem(this.layoutControlGroupFunctionCheck, diagnosisItem, remedyItem);
                            break;
                        case 4:
                            AddStatusItem(this.layoutControlGroupFailure, diagnosisItem, remedyItem);
                            break;
					}//switch	

					//set category visibility for group
					if (this.layoutControlGroupFailure.Count > 0)
					{
						// Visibility of all four groups is recomputed after every text, so the
						// state after the last text is what remains.
						this.layoutControlGroupFailure.Expanded = true;
						this.layoutControlGroupFailure.TextVisible = true;
					}
					else
					{
						this.layoutControlGroupFailure.Expanded = false;
						this.layoutControlGroupFailure.TextVisible = false;
					}
					//set category visibility for group
					if (this.layoutControlGroupOOS.Count > 0)
					{
						this.layoutControlGroupOOS.Expanded = true;
						this.layoutControlGroupOOS.TextVisible = true;
					}
					else
					{
						this.layoutControlGroupOOS.Expanded = false;
						this.layoutControlGroupOOS.TextVisible = false;
					}
					//set category visibility for group
					if (this.layoutControlGroupFunctionCheck.Count > 0)
					{
						this.layoutControlGroupFunctionCheck.Expanded = true;
						this.layoutControlGroupFunctionCheck.TextVisible = true;
					}
					else
					{
						this.layoutControlGroupFunctionCheck.Expanded = false;
						this.layoutControlGroupFunctionCheck.TextVisible = false;
					}
					//set category visibility for group
					if (this.layoutControlGroupMaintenance.Count > 0)
					{
						this.layoutControlGroupMaintenance.Expanded = true;
						this.layoutControlGroupMaintenance.TextVisible = true;
					}
					else
					{
						this.layoutControlGroupMaintenance.Expanded = false;
						this.layoutControlGroupMaintenance.TextVisible = false;
					}
				}//for
			}//else
		} // DisplayDiagnosisListStrings()


		/// <summary>
		/// adds a group with the diagnosis text and its remedy to a category group
		/// </summary>
		/// <param name="layoutControlGroup">group object for box display</param>
		/// <param name="diagnosisText">diagnosis text shown as group caption</param>
		/// <param name="remedyText">remedy text shown inside the group</param>
		private void AddStatusItem(LayoutControlGroup layoutControlGroup, string diagnosisText, string remedyText)
		{
			// Each diagnosis becomes a nested group captioned with its text, shown expanded with
			// an expand button before the caption, so the user can fold away its remedy.
			LayoutControlGroup layoutControlGroupItem = layoutControlGroup.AddGroup();
			layoutControlGroupItem.Text = diagnosisText;
			layoutControlGroupItem.AppearanceGroup.Font = new Font("Tahoma", 12F, FontStyle.Regular);
			layoutControlGroupItem.TextVisible = true;
			layoutControlGroupItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 0);
			layoutControlGroupItem.ExpandButtonVisible = true;
			layoutControlGroupItem.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
			layoutControlGroupItem.Expanded = true;
			
			DevExpress.XtraEditors.LabelControl labelControlRemedy = new DevExpress.XtraEditors.LabelControl();
			// Vertical auto size lets a long remedy text grow downwards over more lines instead of
			// widening the group.
			labelControlRemedy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			if(langID == "de")
			{
				// An empty remedy still shows the prefix.
				labelControlRemedy.Text = "Abhilfe: " + remedyText;
			}
			else
			{
				labelControlRemedy.Text = "Remedy: " + remedyText;
			}

			// The label sits in a single layout item inside the nested group, with the item
			// caption hidden.
			LayoutControlItem layoutControlItemRemedy = layoutControlGroupItem.AddItem();
			layoutControlItemRemedy.TextVisible = false;
			layoutControlItemRemedy.Control = labelControlRemedy;
		} // AddStatusItem()


		#endregion diagnosis handling


        #region parsing of dianav.xml and DianavLoc.xml

        /// <summary>
        /// Parses Dianav and fills the lists
        /// </summary>
        private void ParseDianav()
        {
            // Lists are created before the try, so later sorting finds them even when a file fails
            // to load.
            this.alEventParameter = new ArrayList();
            this.alEventParameterExpert = new ArrayList();

            // Any exception, such as a missing file, a non-numeric ENUM ID or a duplicate one,
            // ends parsing at that point: tables assigned earlier keep their new values and the
            // rest keep what they held.
            try
            {
                // load the localization dianav config file for the selected language page
                XmlDocument dianavLocXMLDoc = new XmlDocument();
                // A null XmlResolver keeps the loader from resolving external resources such as
                // DTDs.
                dianavLocXMLDoc.XmlResolver = null;
                // Both files come from the manager's data path: the localization file supplies
                // texts per language, dianav.xml the menu structure.
                dianavLocXMLDoc.Load(_sdkManager.DDInformation.DataPath + "\\DianavLoc.xml");
                XmlNamespaceManager dianavLocNamespaceManager = new XmlNamespaceManager(dianavLocXMLDoc.NameTable);
                // The dn prefix must be registered for the XPath queries below; the two files use
                // different namespaces, so each has its own manager.
                dianavLocNamespaceManager.AddNamespace("dn", "http://www.zenbefen.biz/2003/dianavloc");

                // load the dianav configuration file
                XmlDocument dianavXMLDoc = new XmlDocument();
                dianavXMLDoc.XmlResolver = null;
                dianavXMLDoc.Load(_sdkManager.DDInformation.DataPath + "\\dianav.xml");
                XmlNamespaceManager dianavNamespaceManager = new XmlNamespaceManager(dianavXMLDoc.NameTable);
                dianavNamespaceManager.AddNamespace("dn", "http://www.zenbefen.biz/2002/dianav");

                // Only an exact PROFIBUS ID takes this branch; null or any other bus reads the
                // HART parameter names.
                if (this.busID == busIDProfibus) // PROFIBUS
                {
                    htDiagnosisList0Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "PB_DEVICE_DIAGNOSIS_DIAG_LIST_0");
                    htDiagnosisList1Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "PB_DEVICE_DIAGNOSIS_DIAG_LIST_1");
                    htDiagnosisList2Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "PB_DEVICE_DIAGNOSIS_DIAG_LIST_2");
                    htPBDiagnosisListItems = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "PB_DIAGNOSIS");
                    htPBDiagnosisListExt0Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "PB_DIAGNOSIS_EXTENSION_0");
                    htPBDiagnosisListExt1Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "PB_DIAGNOSIS_EXTENSION_1");
                    htPBDiagnosisListExt2Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "PB_DIAGNOSIS_EXTENSION_2");
                    htStatusLinkDiagItems = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "STATUS_LINK_DIAG");
                    htStatusLinkStatusItems = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "STATUS_LINK_STATUS");


                    // parse first menu (labels to config menu)
                    string[] menus = ParseDianavMenuForMenus(dianavNamespaceManager, dianavXMLDoc, "DIAGNOSIS_CONFIGURATION");

                    // A missing menu yields null and is treated as an empty list. Each submenu
                    // names one event: its label comes from the localization file, and its first
                    // two variables are the diagnosis and status parameters.
                    foreach (string menu in (menus != null ? menus : new string[0]))
                    {
                        // present variable name (MENU_REF)
                        string parameterLabel = ParseDianavLabel(dianavLocNamespaceManager, dianavLocXMLDoc, langID, menu);
                        
                        // variable name (VAR_REF)
                        string[] variables = ParseDianavMenuForVariables(dianavNamespaceManager, dianavXMLDoc, menu);
                        
                        // Submenus with fewer than two variables cannot supply both parameters and
                        // are skipped.
                        if (variables == null || variables.Length < 2)
                        {
                            continue;
                        }
                        EventParameter eventParameter = new EventParameter(menu, parameterLabel, variables[0], variables[1]);

                        if (!alEventParameter.Contains(eventParameter))
                        {
                            alEventParameter.Add(eventParameter);
                        }
                    } // foreach

                    // parse second menu (labels to expert menu)
                    string[] menusExpert = ParseDianavMenuForMenus(dianavNamespaceManager, dianavXMLDoc, "DIAGNOSIS_CONFIGURATION_EXPERT");

                    foreach (string menu in (menusExpert != null ? menusExpert : new string[0]))
                    {
                        // present variable name (MENU_REF)
                        string parameterLabel = ParseDianavLabel(dianavLocNamespaceManager, dianavLocXMLDoc, langID, menu);
                        
                        // variable name (VAR_REF)
                        string[] variables = ParseDianavMenuForVariables(dianavNamespaceManager, dianavXMLDoc, menu);
                        
                        if (variables == null || variables.Length < 2)
                        {
                            continue;
                        }
                        EventParameter eventParameterExpert = new EventParameter(menu, parameterLabel, variables[0], variables[1]);
                        
                        if (!alEventParameterExpert.Contains(eventParameterExpert))
                        {
                            alEventParameterExpert.Add(eventParameterExpert);
                        }
                    }

                    // Loaded after the menu parsing, so an exception there leaves this table
                    // unset.
                    htErrorCodeRemedyItems = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "ERROR_CODE_TO_REMEDY");
                }
                else // HART
                {
                    htDiagnosisList0Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_0");
                    htDiagnosisList1Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_1");
                    htDiagnosisList2Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_2");
                    htDiagnosisList3Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_3");
                    htDiagnosisList4Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_4");
                    htDiagnosisList5Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_5");
                    htDiagnosisList6Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_14");
                    htDiagnosisList7Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_15");
                    htDiagnosisList8Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_17");
                    htDiagnosisList9Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_18");
                    htDiagnosisList10Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_19");
                    htDiagnosisList11Items = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "device_specific_status_20");
                    // HART reads both status link tables from the same ID, so diagnosis and status
                    // selections offer the same texts.
                    htStatusLinkDiagItems = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "HA_DIAG_CONFIG_003");
                    htStatusLinkStatusItems = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "HA_DIAG_CONFIG_003");

                    // parse normal menu for config items
                    string[] variables = ParseDianavMenuForVariables(dianavNamespaceManager, dianavXMLDoc, "DIAGNOSIS_CONFIGURATION");
                    
                    // For HART the menu lists variables directly; each variable serves as label
                    // key and diagnosis parameter, with no status parameter.
                    foreach (string variable in (variables != null ? variables : new string[0]))
                    {
                        string parameterLabel = ParseDianavLabel(dianavLocNamespaceManager, dianavLocXMLDoc, langID, variable);
                        
                        // null, is not used for hart, as there are no expert lables
                        EventParameter eventParameter = new EventParameter("DIAGNOSIS_CONFIGURATION", parameterLabel, variable, null);

                        if (!alEventParameter.Contains(eventParameter))
                        {
                            alEventParameter.Add(eventParameter);
                        }
                    }

                    // parse expert menu for config items
                    string[] variablesExpert = ParseDianavMenuForVariables(dianavNamespaceManager, dianavXMLDoc, "DIAGNOSIS_CONFIGURATION_EXPERT");
                    
                    foreach (string variable in (variablesExpert != null ? variablesExpert : new string[0]))
                    {
                        string parameterLabel = ParseDianavLabel(dianavLocNamespaceManager, dianavLocXMLDoc, langID, variable);
                        
                        // null, is not used for hart, as there are no expert lables
                        EventParameter eventParameterExpert = new EventParameter("DIAGNOSIS_CONFIGURATION_EXPERT", parameterLabel, variable, null);

                        if (!alEventParameterExpert.Contains(eventParameterExpert))
                        {
                            alEventParameterExpert.Add(eventParameterExpert);
                        }
                    }

                    htErrorCodeRemedyItems = ParseDianavId(dianavLocNamespaceManager, dianavLocXMLDoc, langID, "ERROR_CODE_TO_REMEDY");
                }

                dianavLocNamespaceManager = null;
                dianavLocXMLDoc = null;
            }
            catch (Exception)
            {
            }
        } // ParseDianav()


        /// <summary>
        /// Parses Dianav file for all parameter values (per annotation id) that can be set
        /// </summary>
        private Hashtable ParseDianavId(XmlNamespaceManager dianavLocNamespaceManager, XmlDocument dianavLocXMLDoc, string langID, string parameterName)
        {
            Hashtable na = null;
            
            // A null langID yields the test ID='' in the query, which matches nothing, so the
            // English search below is used.
            XmlNodeList dianavLocXMLNodes = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='" + langID + "']/SCOPE/ID[@NAME='" + parameterName + "']", dianavLocNamespaceManager);
            
            if (dianavLocXMLNodes.Count == 0)
            {
                //if requested laguage is not present, try English
                dianavLocXMLNodes = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='en']/SCOPE/ID[@NAME='" + parameterName + "']", dianavLocNamespaceManager);
            }

            // XmlNodeList returns null for an index past its end, so this is false when neither
            // language has the ID and the method returns null.
            if (dianavLocXMLNodes[0] != null) 
            {
                XmlNode parent = dianavLocXMLNodes[0];
                na = null;
                XmlElement xmlParameter = (XmlElement)parent;
				// GetElementsByTagName also finds ENUM elements nested deeper below the ID
				// element.
				XmlNodeList xmlNodeList = xmlParameter.GetElementsByTagName("ENUM");
				if (xmlNodeList.Count > 0)
                {
                    na = new Hashtable();;
                    UInt64 itemValue;
                    string itemText;
                    foreach (XmlElement xmlChild in xmlNodeList)
					{
						// The ID attribute becomes the ulong key, so 16 becomes 16UL; an empty or
						// non-numeric ID throws FormatException and a duplicate ID makes Add
						// throw, both ending ParseDianav.
						itemValue = Convert.ToUInt64(xmlChild.GetAttribute("ID"));
						if (xmlChild.FirstChild != null)
						{
							// The first child node supplies the text; an ENUM without children
							// maps to an empty string.
							itemText = xmlChild.FirstChild.Value;
						}
						else
						{
							itemText = "";
						}
                        na.Add(itemValue, itemText);
					}  //  foreach (XmlElement xmlChild in xmlNodeList)
				}  //  if (xmlNodeList.Count > 0)
                else
                {
                    //if requested laguage has no parameter text, try English
                    dianavLocXMLNodes = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='en']/SCOPE/ID[@NAME='" + parameterName + "']", dianavLocNamespaceManager);
                    // The ID was found but had no ENUM entries in the requested language, so the
                    // search repeats in English; null is returned if that finds none either.
                    if (dianavLocXMLNodes[0] != null)
                    {
                        parent = dianavLocXMLNodes[0];
                        na = null;
                        xmlParameter = (XmlElement)parent;
				        xmlNodeList = xmlParameter.GetElementsByTagName("ENUM");
				        if (xmlNodeList.Count > 0)
                        {
                            na = new Hashtable();;
                            UInt64 itemValue;
                            string itemText;
                            foreach (XmlElement xmlChild in xmlNodeList)
					        {
						        itemValue = Convert.ToUInt64(xmlChild.GetAttribute("ID"));
						        if (xmlChild.FirstChild != null)
						        {
							        itemText = xmlChild.FirstChild.Value;
						        }
						        else
						        {
							        itemText = "";
						        }
                                na.Add(itemValue, itemText);
					        }  //  foreach (XmlElement xmlChild in xmlNodeList)
				        }  //  if (xmlNodeList.Count > 0)
                    }
                }

            }
            dianavLocXMLNodes = null;

            return na;

        }  //  ParseDianavId()


        /// <summary>
        /// Parses Dianav file for parameter label that will be presented for parameter setting
        /// </summary>
        private string ParseDianavLabel(XmlNamespaceManager dianavLocNamespaceManager, XmlDocument dianavLocXMLDoc, string langID, string parameterName)
        {
            string labelText = "";
            // Every matching LABEL overwrites labelText, so the last one wins.
            XmlNodeList dianavLocXMLNodes = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='" + langID + "']/SCOPE/ID[@NAME='" + parameterName + "']/LABEL", dianavLocNamespaceManager);
            
            foreach (XmlNode xmlNode in dianavLocXMLNodes)
            {
                labelText = ((XmlElement)xmlNode).InnerText;
            }

            // A missing or blank label falls back to English; if that also fails the result is an
            // empty string.
            if (labelText == "")
            {
                //if requested language is not present, try English
                dianavLocXMLNodes = dianavLocXMLDoc.SelectNodes("//dn:DIANAVLOC/LANG[@ID='en']/SCOPE/ID[@NAME='" + parameterName + "']/LABEL", dianavLocNamespaceManager);

                foreach (XmlNode xmlNode in dianavLocXMLNodes)
                {
                    labelText = ((XmlElement)xmlNode).InnerText;
                }
            }
            dianavLocXMLNodes = null;
            dianavLocNamespaceManager = null;
            dianavLocXMLDoc = null;

            return labelText;

        }  //  ParseDianavLabel()


        /// <summary>
        /// Parses Dianav file for the variables of a menu
        /// </summary>
		private string[] ParseDianavMenuForVariables(XmlNamespaceManager dianavNamespaceManager, XmlDocument dianavXMLDoc, string menuName)
		{
            // Returns null when the menu is not found under the module or has no VARIABLE_NAV
            // element.
            string[] variables = null;
            int index = 0;

            // use Xpath to select interesting nodes
            XmlNodeList dianavXMLNodes = dianavXMLDoc.SelectNodes("//dn:DIANAV/MODULES/MODULE_DEC[@MOD_ID='modEHStandardmodule_online']" + "/NAVIGATION_AREA/MENU_DEC[@MENU_ID='" + menuName + "']", dianavNamespaceManager);
			
            // loop through the selected portion of the document
            foreach (XmlNode xmlNode in dianavXMLNodes)
			{
				XmlElement xmlMenu = (XmlElement)xmlNode;

				// loop through all variables
				XmlNodeList xmlNodeList = xmlMenu.GetElementsByTagName("VARIABLE_NAV");

				if (xmlNodeList.Count > 0)
				{
                    // Sized by the count of VARIABLE_NAV elements, nested ones included; VAR_REF
                    // values fill it in document order, with an empty string for a missing
                    // attribute.
                    variables = new string[xmlNodeList.Count];

					foreach (XmlElement xmlChild in xmlNodeList)
					{
							string variableName = Convert.ToString(xmlChild.GetAttribute("VAR_REF"));
                            // add parameter name to array
							variables[index++] = variableName;
					}
				}
			}
            dianavXMLNodes = null;
            return variables;

		} // ParseDianavMenuForVariables()


        /// <summary>
        /// Parses Dianav file for the sub menus of a menu
        /// </summary>
		private string[] ParseDianavMenuForMenus(XmlNamespaceManager dianavNamespaceManager, XmlDocument dianavXMLDoc, string menuName)
		{
            // Returns null only when the menu is not found; a found menu without MENU children
            // yields an empty array.
            string[] menus = null;
            int index = 0;

            // use Xpath to select interesting nodes
			XmlNodeList dianavXMLNodes = dianavXMLDoc.SelectNodes("//dn:DIANAV/MODULES/MODULE_DEC[@MOD_ID='modEHStandardmodule_online']" + "/NAVIGATION_AREA/MENU_DEC[@MENU_ID='" + menuName + "']", dianavNamespaceManager);
            
            // loop through the selected portion of the document
            foreach (XmlNode xmlNode in dianavXMLNodes)
			{
				XmlElement xmlMenu = (XmlElement)xmlNode;

				// loop through all menus
				XmlNodeList xmlNodeList = xmlMenu.GetElementsByTagName("MENU");
            
                // Sized before the count test, which is why a found menu never yields null.
                menus = new string[xmlNodeList.Count];

				if (xmlNodeList.Count > 0)
				{
                    foreach (XmlElement xmlChild in xmlNodeList)
					{
						string menuEntry = Convert.ToString(xmlChild.GetAttribute("MENU_REF"));
                        // add parameter name to array
                        menus[index++] = menuEntry;
					}
				}
			}
            dianavXMLNodes = null;
            return menus;

		} // ParseDianavMenuForMenus()

        #endregion parsing of dianav.xml and DianavLoc.xml


        #region write to the device

        /// <summary>
        /// call the setParameter method of the device
        /// called from each ConfigItem, whenever a new parameter is set
        /// </summary>
        /// <param name="parameter">Parameter name, for example: "HA_DIAG_CONFIG_DEFAULT_BEHAVIOUR"</param>
        /// <param name="menu">Menu name, for example: parameter.parameterLabel: "Set behavior of all diagnosis"</param>
        /// <param name="newValue">value to write</param>
        private void WriteParameter(string parameter, string menu, object newValue)
        {
            // Called through the WriteParameter events wired in createConfigItem; it needs
            // _sdkManager, which is null after InternalDisconnect.
            SDKTYPELIBLib.ISDKDDObjectID myDDObjectIDMenu = null;
            SDKTYPELIBLib.ISDKDDObjectID myDDObjectIDParameter = null;

            myDDObjectIDMenu = _sdkManager.GetObjectID(SDKTYPELIBLib.enumSDKAccessType.ACCESS_TYPE_VARIABLE, menu);
            // Convert.ToByte limits the written value to 0 to 255; a larger or non-numeric value
            // throws here, and with no catch in this method the exception reaches the control that
            // raised the event.
            myDDObjectIDParameter = _sdkManager.GetObjectID(SDKTYPELIBLib.enumSDKAccessType.ACCESS_TYPE_VARIABLE, parameter);

            //myDDObjectIDMenu, not used, because then still device intern checks are done.
            this._sdkManager.DDProcessing.ExecuteMenuObject(null, myDDObjectIDParameter, Convert.ToByte(newValue), null);
        } // WriteParameter()
        #endregion write to the device
    }  //  public class DiagnosisModule
}  //  namespace WelleTro.Welnevan.SDKModule.DiagnosisModule
