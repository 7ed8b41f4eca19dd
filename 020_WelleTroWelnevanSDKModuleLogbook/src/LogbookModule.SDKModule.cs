using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

using ZenbeFen.JobManager;

using CWBASEINTERFACESLib;
using SDKTYPELIBLib;


namespace WelleTro.Welnevan.SDKModule.LogbookModule
{
	#region SDK Module specific

	/// <summary>
	/// Class implements a SDK module
	/// </summary>
	public partial class LogbookModule : DevExpress.XtraEditors.XtraUserControl, ISDKModule, ISDKObserverCallback, ISDKModuleProvider
	{

		// -------------------------------------------------------------------
		// ENUMERATION
		// -------------------------------------------------------------------

		#region LogBookTypes Enum
#if LOGBOOK_TYPES_V1 // out of the build: LogbookModule.Wrappers.cs declares the byte _LogBookTypes the answers are cast to
		private enum _LogBookTypes 
		{
			/// <summary>
			/// Only values 1 to 5 have a panel in this control.
			/// </summary>
			Calibration = 0x01,
			Event = 0x02,
			Parameter = 0x03,
			User = 0x04,
			DeviceHistory = 0x05,
			Data = 0x06,
			DataHeader = 0x07,
			GeneralStatus = 0x08,
			AuditTrail = 0x09
		};
#endif
		#endregion

		#region LogBookAttributes Enum
#if LOGBOOK_STAGE_ATTRIBUTES // out of the build: LogbookModule.Requests.cs declares the _LogBookAttributes in use
		/// <summary>
		/// These values are compared with byte 1 of each device answer, so they must keep the
		/// device's codes.
		/// </summary>
		private enum _LogBookAttributes
		{
			// --- Stage 1 ---
			// Type
			Type = 0x01,
			// Freeze
			Freeze = 0x02,
			// AccessMethod
			AccessMethod = 0x08,
			// SelectedEntry
			SelectedEntry = 0x31,
			// EntryOverview
			EntryOverview = 0x32,
			// EntryOverviewPart1 (ZA-Properties for "Entry Overview")
			EntryOverviewPart1 = 0x33,
			// EntryOverviewPart2 (ZB-Properties for "Entry Overview")
			EntryOverviewPart2 = 0x34,

			// --- Stage 2 ---
			// Name
			Name = 0x14,
			// MaxEntries
			MaxEntries = 0x15,
			// RecentEntries
			RecentEntries = 0x16,
			// RecentRows
			RecentRows = 0x18,
			// SelectedRow
			SelectedRow = 0x39,
			// EntryDetails
			EntryDetails = 0x46,
			// GlobalDirtyFlag
			GlobalDirtyFlag = 0x50,
			// LocalDirtyFlag
			LocalDirtyFlag = 0x51,
			// SpecificDeleteFlag
			SpecificDeleteFlag = 0x52
		}
#endif
		#endregion

		#region COM Registration Functions
		[ComRegisterFunctionAttribute]
		public static void ComRegister(Type t)
		{
			String subKeyName = "CLSID\\" + t.GUID.ToString("B");

			// Relies on regasm having created the CLSID key already; OpenSubKey returns null if it
			// is missing.
			using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(subKeyName, true))
			{
				regKey.CreateSubKey("Control").Close();
				using (Microsoft.Win32.RegistryKey sk = regKey.CreateSubKey("MiscStatus"))
					sk.SetValue("", "131457");
				using (Microsoft.Win32.RegistryKey sk = regKey.CreateSubKey("TypeLib"))
					sk.SetValue("", Marshal.GetTypeLibGuidForAssembly(t.Assembly).ToString("B"));
				using (Microsoft.Win32.RegistryKey sk = regKey.CreateSubKey("Version"))
				{
					Version v = t.Assembly.GetName().Version;
					string  vstr = string.Format("{0}.{1}", v.Major, v.Minor);
					// Assembly version 2.3.x.y is stored as "2.3". A version of 0.0 is stored as
					// "1.0".
					if (vstr == "0.0")
						vstr = "1.0";
					sk.SetValue("", vstr);
				}
			}
		}

		[ComUnregisterFunctionAttribute]
		public static void ComUnregister(Type t)
		{
			String subKeyName = "CLSID\\" + t.GUID.ToString("B");
			// DeleteSubKeyTree throws if the CLSID key does not exist.
			Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(subKeyName);
		}
		#endregion // COM Registration Functions

		// -------------------------------------------------------------------
		// IMPLEMENTATION OF *ISDKObserverCallback* INTERFACE
		// -------------------------------------------------------------------

		/// <summary>
		/// Gets called when the communication state changes
		/// Here we want to detect the inital connection to exclusive the "OnConnectionStatusChange" call,
		/// so that we can tell there the right "bus" the user has been connected to (Types-Lib override the old value after closing the connection)
		/// </summary>
		/// <param name="BusID">Exclusive bus name</param>
		/// <param name="iStatus">new connection status</param>
		public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus)
		{
			// Copy the exclusive bus name
			_busID = BusID;

			// If we got disconnected, unregister our communication
			if (iStatus == enumSDKConnectionState.SDK_DISCONNECTED)
			{
				// Stops the trigger observer before the communication object goes, so a later
				// connect starts without an old observer.
				UnrequestOnline();
				if (_sdkCommServer != null)
				{
					_sdkCommServer.Detach();
					_sdkCommServer = null;
				}
			}

			// If we just got connected
			if (iStatus == enumSDKConnectionState.SDK_CONNECTED)
			{
				// Counts every connected notification; checkOnlineTrigger acts only when the count
				// is 2.
				_onConnectionStatusCount++;
				checkOnlineTrigger();
			}
		}

		/// <summary>
		/// Unlock the GUI
		/// </summary>
		public void UnlockGUI()
		{
		}

		/// <summary>
		/// Query module destruction
		/// </summary>
		/// <param name="moduleID">ID of module that seek for destruction</param>
		/// <returns>query result</returns>
		public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
		{
			// This module never releases communication when asked.
			return enumSDKQueryDisconnectResult.SDK_COMMUNICATION_NOT_RELEASED;
		}

		/// <summary>
		/// Disconnect announcement
		/// </summary>
		public void Disconnect()
		{
            // Unlike the disconnected notification, this path leaves the trigger observer in
            // place.
            if (_sdkCommServer != null)
            {
                _sdkCommServer.Detach();
                _sdkCommServer = null;
            }

            _sdkManager = null;
            _sdkWrapper = null;

            _JobManager = null;
		}

		/// <summary>
		/// Set persistence data object. Called only once after the ISDKModule
		/// object has been created
		/// </summary>
		/// <param name="varData">persistent data object for this module</param>
		public void SetPersistentData(object varData)
		{
		}

		/// <summary>
		/// Query disconnect. Will be called before all [Read/Write] Tx are closed
		/// </summary>
		/// <returns>query result</returns>
		public enumSDKQueryDisconnectResult QueryDisconnect()
		{
			// The trigger observer is removed even though the answer refuses the disconnect.
			UnrequestOnline();
			return enumSDKQueryDisconnectResult.SDK_COMMUNICATION_NOT_RELEASED;
		}

		/// <summary>
		/// Perform idle action
		/// </summary>
		/// <param name="lCount">A counter incremented between each call for different
		/// purposes by the SDK</param>
		/// <returns>If True, the SDK host should call this function again. If False,
		/// idle rate decreases (default is every 500mSec).</returns>
		public bool OnIdle(int lCount)
		{ 
			return false; 
		}

		/// <summary>
		/// Perform print action.
		/// </summary>
		/// <param name="PrintData">PrintData object SDK passes to the module</param>
		/// <param name="lType">Print content type</param>
		/// <returns>Currently not in use.</returns>
		public bool OnPrint(ref object PrintData, int lType)
		{ 
			return false; 
		}

		/// <summary>
		/// Returns a key that identifies the type of module to the SDK.
		/// SDK uses the module key to call QueryDestroyModule() only on modules belongs
		/// to the same type with the new module. 
		/// SDK posts this key for all loaded modules when creating a new module.
		/// </summary>
		/// <returns>The SDK module key.</returns>
		public object GetModuleKey()
		{ 
			return null; 
		}

		/// <summary>
		/// Initialize function, gets called once to attach the SDK manager
		/// </summary>
		/// <param name="strModuleID">The module ID.</param>
		/// <param name="lFunctionId">The functionID the module is created from.</param>
		/// <param name="bstrInitialization">Currently not used, ignore</param>
		/// <param name="pSDKManager">The SDK manager.</param>
		public void Initialize(string strModuleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
		{
			// SDK manager
			_moduleID = strModuleID;
			_sdkManager = pSDKManager;

			// Create the communication object
			_sdkCommServer = _sdkManager.CreateCommunicationObject();
			// CreateCommunicationObject may return null; then no client is attached and the module
			// goes on without one.
			if(_sdkCommServer != null)
			{
				// Attach the communication object
				_sdkCommServer.Attach(new SDKModuleCommClientWrapper(this));
			}

            // At this point _busID holds whatever the last connection notification set, which
            // decides the observed object.
            RequestOnline();
		}

		/// <summary>
		/// Method to allow SDK gets the persistent data of the module, i.e. the 
		/// data will be saved internally in SDK when the station is saved. SDK at the 
		/// time of save will call this function for getting the persistent object.
		/// </summary>
		/// <returns>The persistent object.</returns>
		public object GetPersistentData()
		{ 
			return null; 
		}

		/// <summary>
		/// Called by the SDK whenever the language becomes to change
		/// </summary>
		/// <param name="bstrNewLanguageID">The STRING that contains the new language ID</param>
		public void OnLanguageIDChange(string bstrNewLanguageID)
		{
			// change language IDs
			_languageID = bstrNewLanguageID;

			// de is the 'second' language, so the 'first' language (columnIndex = 0!) is source language defined within the resource
			int columnIndex = 0;
			// Only "de" selects the second column. Any other ID, including null, falls back to
			// column 0.
			if (_languageID == "de") 
			{
				columnIndex = 1;
			}

			//
			// translate names
			//
			labelControlNameLogbook1.Text = _logbookLabels[0, columnIndex];
			labelControlNameLogbook2.Text = _logbookLabels[1, columnIndex];
			labelControlNameLogbook3.Text = _logbookLabels[2, columnIndex];
			labelControlNameLogbook4.Text = _logbookLabels[3, columnIndex];
			labelControlNameLogbook5.Text = _logbookLabels[4, columnIndex];

			//
			// translate "entries"
			//
			labelControlFrontTextLogbook1.Text = _logbookLabels[5, columnIndex];
			labelControlFrontTextLogbook2.Text = _logbookLabels[5, columnIndex];
			labelControlFrontTextLogbook3.Text = _logbookLabels[5, columnIndex];
			labelControlFrontTextLogbook4.Text = _logbookLabels[5, columnIndex];
			labelControlFrontTextLogbook5.Text = _logbookLabels[5, columnIndex];

			//
			// buttons
			//
			simpleButtonReadLogbook1.Text = _logbookLabels[6, columnIndex];
			simpleButtonReadLogbook2.Text = _logbookLabels[6, columnIndex];
			simpleButtonReadLogbook3.Text = _logbookLabels[6, columnIndex];
			simpleButtonReadLogbook4.Text = _logbookLabels[6, columnIndex];
			simpleButtonReadLogbook5.Text = _logbookLabels[6, columnIndex];

			simpleButtonClearLogbook1.Text = _logbookLabels[7, columnIndex];
			simpleButtonClearLogbook2.Text = _logbookLabels[7, columnIndex];
			simpleButtonClearLogbook3.Text = _logbookLabels[7, columnIndex];
			simpleButtonClearLogbook4.Text = _logbookLabels[7, columnIndex];
			simpleButtonClearLogbook5.Text = _logbookLabels[7, columnIndex];
        }

		/// <summary>
		/// Handle FDT Print
		/// </summary>
		/// <param name="xmlDocument">XML node that describes the module to launch.</param>
		/// <returns>If FALSE SDK will proceed with the normal preview/print</returns>
		public bool OnFdtPrint(ref string xmlDocument)
		{ 
			return false; 
		}

		/// <summary>
		/// Lock the GUI. The lock may prevent closing, attach other communication or disconnect
		/// </summary>
		public void LockGUI()
		{
		}

		// -------------------------------------------------------------------
		// IMPLEMENTATION OF *ISDKCommClient* INTERFACE
		// -------------------------------------------------------------------

		/// <summary>
		/// Called by the SDK when the module is asked to release the communication object
		/// </summary>
		public void PrepareToReleaseCommServer()
		{
			// Detach from communication
			if(_sdkCommServer != null)
			{
				_sdkCommServer.Detach();
			}

			// Release all communication interfaces
			_sdkCommServer = null;
		}

		/// <summary>
		/// Device exclusive communication heartbeat.
		/// </summary>
		/// <param name="bAlive">Alive status of the exclusive ping. True if the ping succeeded</param>
		public void OnExclusivePing(bool bAlive)
		{
		}

		/// <summary>
		/// This call indicates the module the SDK is trying to take over the communication
		/// </summary>
		public void ReleaseCommServer()
		{
		}

        private void UnrequestOnline()
        {
            if (_onlineTriggerValueObserver != null)
            {
                // Disable comes before Detach, both with the handle from RequestOnline.
                _onlineTriggerValueObserver.Disable(_onlineTriggerValueObserverHandle);
                _onlineTriggerValueObserver.Detach(_onlineTriggerValueObserverHandle);
            }

            // Cleared in every case, so a second call does nothing.
            _onlineTriggerValueObserver = null;
        }

        private void RequestOnline()
        {
            try
            {
                // Request the value to catch up the default trigger
                ISDKDDObjectID idObject = null;
                // Only the exact string "HART" selects the HART object; any other bus ID uses the
                // PROFIBUS one. The same rule holds everywhere _busID is tested.
                if (_busID == "HART")
                    idObject = _sdkManager.GetObjectID(enumSDKAccessType.SDK_READ, "tag");
                else
                    idObject = _sdkManager.GetObjectID(enumSDKAccessType.SDK_READ, "AI1_OUT_Value");
                if (idObject != null)
                {
                    ISDKObjectObserver objectObserver = _sdkManager.GetObjectObserver(idObject);
                    if (objectObserver != null)
                    {
                        _onlineTriggerValueObserver =
                            objectObserver.GetStdAttributeObserver(enumSDKStdAttributeObserver.SDK_ATTR_SDK_OL_TRIGGER);
                        if (_onlineTriggerValueObserver != null)
                        {
                            _onlineTriggerValueObserverHandle =
                                _onlineTriggerValueObserver.Attach(42,
                                _sdkWrapper);
                            _onlineTriggerValueObserver.Enable(_onlineTriggerValueObserverHandle);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void Update(int hObserver, object varNewValue)
        {
            try
            {
                // Only the first non-zero trigger value counts; later values, and values that fail
                // to convert, change nothing.
                if (Convert.ToInt32(varNewValue) != 0 && !_onlineTriggerUpdateReceived)
                {
                    _onlineTriggerUpdateReceived = true;
                    checkOnlineTrigger();
                }
            }
            catch
            {
            }
        }

		// -------------------------------------------------------------------
		// ISDKModuleProvider INTERFACE IMPLEMENTATION
		// -------------------------------------------------------------------

		/// <summary>
		/// Gets the callback interface of the SDK module
		/// </summary>
		/// <returns>Object that implements the ISDKModuleObserverCallback interface</returns>
		public object GetSDKModuleInterface()
		{
			return _sdkWrapper;
		}

        private void checkOnlineTrigger()
        {
            // Fires at most once per module: it needs both the first non-zero trigger value and
            // exactly the second connected notification, in either order. The increment moves the
            // count past 2, so later calls and later reconnects never read again.
            if (_onlineTriggerUpdateReceived && _onConnectionStatusCount == 2)
            {
                readNumberOfLogbookEntries();
                _onConnectionStatusCount++;
            }
        }

        private void ReadLogbook(byte logbookType, byte entriesToRead, byte availableEntries)
        {
            if (_busID == "HART")
            {
                // setup HART
                WriteLogbookMasqParamHART(_LogBookAttributes.Type, logbookType, 51, logbookType);
                WriteLogbookMasqParamHART(_LogBookAttributes.Freeze, 0x01, 51, logbookType);
                // AccessMethod is written with a null context; answers with this attribute are
                // ignored.
                WriteLogbookMasqParamHART(_LogBookAttributes.AccessMethod, 0x03, 51, null);
                WriteLogbookMasqParamHART(_LogBookAttributes.SelectedEntry, Convert.ToByte(availableEntries), 51, logbookType);

                // step1: get OverviewHeader
                WriteLogbookMasqParamHART(_LogBookAttributes.EntryOverviewPart1, Convert.ToByte(availableEntries), 50, logbookType);
                // Reads run from the highest index down. With 10 available and 3 to read, i takes
                // 10, 9, 8. HART sends two reads per entry.
                for (byte i = Convert.ToByte(availableEntries); i > availableEntries - entriesToRead; i--)
                {
                    ReadLogbookMasqParamHART(logbookType);
                    ReadLogbookMasqParamHART(logbookType);
                }
            }
            else
            {
                // setup PB
                WriteLogbookMasqParamPB(_LogBookAttributes.Type, logbookType, 51, logbookType);
                // On PROFIBUS each setup write is followed by a read, unlike the HART branch.
                ReadLogbookMasqParamPB(logbookType);
                WriteLogbookMasqParamPB(_LogBookAttributes.Freeze, 0x01, 51, logbookType);
                ReadLogbookMasqParamPB(logbookType);
                WriteLogbookMasqParamPB(_LogBookAttributes.SelectedEntry, availableEntries, 51, logbookType);
                ReadLogbookMasqParamPB(logbookType);

                // step1: get OverviewHeader
                WriteLogbookMasqParamPB(_LogBookAttributes.EntryOverview, 0x0, 50, logbookType);
                // One read per entry on PROFIBUS, over the same index range as the HART loop.
                for (byte i = availableEntries; i > availableEntries - entriesToRead; i--)
                {
                    ReadLogbookMasqParamPB(logbookType);
                }
            }
        }

        public void OnGotDirectCommunication(object answer, object context)
        {
            if (answer != null && context != null)
            {
                // An answer needs at least four bytes: logbook type, attribute, version, then
                // payload. A shorter one throws below and is dropped by the catch, like any other
                // failing answer.
                byte[] resultAsByteArray = (byte[])answer;
                if (resultAsByteArray.Length > 0)
                {
                    try
                    {
                        byte logbookType = resultAsByteArray[0];
                        // The attribute byte picks the handler. An unknown code matches no case
                        // and the answer is ignored.
                        _LogBookAttributes logbookAttribute = (_LogBookAttributes)resultAsByteArray[1];
                        byte versionOfResult = resultAsByteArray[2];

                        byte[] asciiDataAsByteArray = new byte[resultAsByteArray.Length - 3];
                        Array.Copy(resultAsByteArray, 3, asciiDataAsByteArray, 0, resultAsByteArray.Length - 3);
                        string resultAsAsciiString = ByteArrayToString(asciiDataAsByteArray);

                        byte resultAsOneByte = resultAsByteArray[3];

                        switch (logbookAttribute)
                        {
                            // the context is actually a logbook type and our result show contains the "max number" of
                            // available (maximum) entries for this type. 
                            case _LogBookAttributes.MaxEntries:
                                // Keyed by the logbook type passed as context.
                                _maxLogbookEntries.Add(context, resultAsOneByte);
                                break;
                            case _LogBookAttributes.RecentEntries:
                                // the context is actually a logbook type and our result show contains the "recent number"
                                // available (given) entries just stored within the device. 
                                HandleLogBookAttributesRecentEntries(context, resultAsOneByte);
                                break;
                            case _LogBookAttributes.EntryOverview:
                                HandleLogBookAttributesEntryOverview(context, asciiDataAsByteArray);
                                break;
                            case _LogBookAttributes.EntryOverviewPart1:
                                HandleLogBookAttributesEntryOverviewPart1(asciiDataAsByteArray);
                                break;
                            case _LogBookAttributes.EntryOverviewPart2:
                                HandleLogBookAttributesEntryOverviewPart2(context, asciiDataAsByteArray);
                                break;
                            case _LogBookAttributes.Name:
                                HandleLogBookAttributesName(context, resultAsAsciiString);
                                break;
                            case _LogBookAttributes.RecentRows:
                                HandleLogBookAttributesRecentRows(context, resultAsOneByte);
                                break;
                            case _LogBookAttributes.EntryDetails:
                                ((LogBookControl)context).logBookDetails.addLine(resultAsAsciiString);
                                break;
                            case _LogBookAttributes.AccessMethod:
                            case _LogBookAttributes.SelectedRow:
                            case _LogBookAttributes.GlobalDirtyFlag:
                            case _LogBookAttributes.LocalDirtyFlag:
                            case _LogBookAttributes.SpecificDeleteFlag:
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        /* just continue if for any kind of exception */
                    }
                }
            }
        }

        private void HandleLogBookAttributesRecentRows(object context, byte resultAsOneByte)
        {
            if (_busID == "HART")
            {
                // Very important to read all stored entries backwards! (Three steps are required for setup...)
                // Do this for the entry per page:
                // Step 1: Set the variable selected entry to the same index or row.
                // Step 2: Read the attribute ”EntryDetails” of the object “Logbook”
                //         (Stage1: ProperyID = 50, Stage2: PropertyID = 70). This will transmit the
                //         data stored in the buffer (limited to 256 Bytes) line by line, i.E. the data
                //         will be written parted several times into the buffer. 
                WriteLogbookMasqParamHART(_LogBookAttributes.SelectedRow, 1, 51, context);
                WriteLogbookMasqParamHART(_LogBookAttributes.EntryDetails, 1, 50, context);

                // Reads once per reported row. A row count of zero sends the setup writes but
                // reads nothing.
                for (byte i = 1; i <= resultAsOneByte; i++)
                {
                    // Step 3: Sequend Read from the device
                    ReadLogbookMasqParamHART(context);
                }
            }
            else
            {
                // Very important to read all stored entries backwards! (Three steps required for setup...)
                // Do this for the entry per page:
                // Step 1: Set the variable selected entry to the same index or row.
                // Step 2: Read the attribute ”EntryDetails” of the object “Logbook”
                //         (Stage1: ProperyID = 50, Stage2: PropertyID = 70). This will transmit the
                //         data stored in the buffer (limited to 256 Bytes) line by line, i.E. the data
                //         will be written parted several times into the buffer. 
                WriteLogbookMasqParamPB(_LogBookAttributes.SelectedRow, 1, 51, context);
                // The PROFIBUS path reads back after the setup write; the HART path does not.
                ReadLogbookMasqParamPB(context);
                WriteLogbookMasqParamPB(_LogBookAttributes.EntryDetails, 1, 50, context);
                for (byte i = 1; i <= resultAsOneByte; i++)
                {
                    // Step 3: Sequend Read from the device
                    ReadLogbookMasqParamPB(context);
                }
            }
        }

        private void HandleLogBookAttributesName(object context, string resultAsString)
        {
            // Device names arrive padded, so they are trimmed before being shown.
            resultAsString = resultAsString.Trim();

            // Only types 1 to 5 have a label; the other logbook types are ignored.
            switch ((_LogBookTypes)context)
            {
                case _LogBookTypes.Calibration:
                    labelControlNameLogbook1.Text = resultAsString;
                    break;
                case _LogBookTypes.Event:
                    labelControlNameLogbook2.Text = resultAsString;
                    break;
                case _LogBookTypes.Parameter:
                    labelControlNameLogbook3.Text = resultAsString;
                    break;
                case _LogBookTypes.User:
                    labelControlNameLogbook4.Text = resultAsString;
                    break;
                case _LogBookTypes.DeviceHistory:
                    labelControlNameLogbook5.Text = resultAsString;
                    break;
            }
        }

        private void HandleLogBookAttributesEntryOverviewPart2(object context, byte[] resultAsByteArray)
        {
            if (resultAsByteArray.Length > 0)
            {
                // The payload must hold at least 41 bytes, or Array.Copy throws and the entry is
                // dropped.
                byte[] dataDateByteArray = new byte[41];
                Array.Copy(resultAsByteArray, 0, dataDateByteArray, 0, 41);

                byte[] logIndex = new byte[6];
                // Depends on the message cached by the preceding EntryOverviewPart1 answer. Its
                // first six bytes are parsed as the entry index.
                Array.Copy(_cachedlogBookAsciiData, 0, logIndex, 0, 6);

                string logIndexAsString = ByteArrayToString(logIndex);
                // The text must parse to a number from 0 to 255. Anything else throws, and the
                // entry is dropped without a control being added.
                byte logIndexAsByte = Convert.ToByte(logIndexAsString);

                LogBookControl logBook = new LogBookControl(this, _languageID);
                logBook.LogBookIndex = logIndexAsByte;
                logBook.LogBookType = (byte)context;
                // The date and message are trimmed here, unlike the PROFIBUS overview handler.
                logBook.LabelDate = ByteArrayToString(dataDateByteArray).Trim();
                logBook.LabelMessage = ByteArrayToString(_cachedlogBookAsciiData).Trim();
                logBook.RequestDetails += new RequestDetailsDelegate(requestDetails);

                LayoutControlItem _item;

                switch ((_LogBookTypes)context)
                {
                    case _LogBookTypes.Calibration:
                        _item = layoutControlGroupLogbookItems1.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        // A width of 0 leaves the width free; the height is pinned to 40 for every
                        // row.
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        // Each new item is moved to the top, so the list shows entries in reverse
                        // order of arrival.
                        layoutControlGroupLogbookItems1.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.Event:
                        _item = layoutControlGroupLogbookItems2.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems2.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.Parameter:
                        _item = layoutControlGroupLogbookItems3.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems3.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.User:
                        _item = layoutControlGroupLogbookItems4.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems4.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.DeviceHistory:
                        _item = layoutControlGroupLogbookItems5.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems5.Move(_item, InsertType.Top);
                        break;
                }

                // The flag is shared by all five logbooks, so the alternating row skins run on
                // across groups and across reads.
                if (this._changingColorsFlag)
                {
                    logBook.LookAndFeel.SetSkinStyle("Lilian");
                    this._changingColorsFlag = false;
                }
                else
                {
                    logBook.LookAndFeel.SetSkinStyle("Caramel");
                    this._changingColorsFlag = true;
                }
            }
        }

        private void HandleLogBookAttributesEntryOverviewPart1(byte[] resultAsByteArray)
        {
            // step2: overview. the first part contains the message text
            if (resultAsByteArray.Length > 0)
            {
                // Keeps the first 41 bytes for the next EntryOverviewPart2 answer. A payload
                // shorter than that throws after the cache has already been replaced.
                _cachedlogBookAsciiData = new byte[41];
                Array.Copy(resultAsByteArray, 0, _cachedlogBookAsciiData, 0, 41);
            }
        }

        private void HandleLogBookAttributesEntryOverview(object context, byte[] resultAsByteArray)
        {
            // step2: overview. the first part contains the message text
            if (resultAsByteArray.Length > 0)
            {
                // The first 46 bytes hold the message, with the index in its first six. The rest
                // is the date: a 66-byte payload gives 46 message bytes and 20 date bytes. A
                // payload under 46 bytes throws and the entry is dropped.
                byte[] dataMessageByteArray = new byte[46];
                Array.Copy(resultAsByteArray, 0, dataMessageByteArray, 0, 46);
                byte[] dataDateByteArray = new byte[resultAsByteArray.Length - 46];
                Array.Copy(resultAsByteArray, 46, dataDateByteArray, 0, resultAsByteArray.Length - 46);

                byte[] logIndex = new byte[6];
                Array.Copy(resultAsByteArray, 0, logIndex, 0, 6);
                string logIndexAsString = ByteArrayToString(logIndex);
                byte logIndexAsByte = Convert.ToByte(logIndexAsString);

                LogBookControl logBook = new LogBookControl(this, _languageID);
                logBook.LogBookIndex = logIndexAsByte;
                logBook.LogBookType = (byte)context;

                logBook.LabelDate = ByteArrayToString(dataDateByteArray);
                logBook.LabelMessage = ByteArrayToString(dataMessageByteArray);
                logBook.RequestDetails += new RequestDetailsDelegate(requestDetails);

                LayoutControlItem _item;

                switch ((_LogBookTypes)context)
                {
                    case _LogBookTypes.Calibration:
                        _item = layoutControlGroupLogbookItems1.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems1.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.Event:
                        _item = layoutControlGroupLogbookItems2.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems2.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.Parameter:
                        _item = layoutControlGroupLogbookItems3.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems3.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.User:
                        _item = layoutControlGroupLogbookItems4.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems4.Move(_item, InsertType.Top);
                        break;
                    case _LogBookTypes.DeviceHistory:
                        _item = layoutControlGroupLogbookItems5.AddItem(@" ", logBook);
                        _item.TextVisible = false;
                        _item.SizeConstraintsType = SizeConstraintsType.Custom;
                        _item.MaxSize = new System.Drawing.Size(0, 40);
                        _item.MinSize = new System.Drawing.Size(0, 40);
                        layoutControlGroupLogbookItems5.Move(_item, InsertType.Top);
                        break;
                }

                if (this._changingColorsFlag)
                {
                    logBook.LookAndFeel.SetSkinStyle("Lilian");
                    this._changingColorsFlag = false;
                }
                else
                {
                    logBook.LookAndFeel.SetSkinStyle("Caramel");
                    this._changingColorsFlag = true;
                }
            }
        }

    }
	#endregion

}
