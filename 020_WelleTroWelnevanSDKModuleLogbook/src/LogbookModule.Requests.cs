/*
 * Builds logbook requests for a field device over HART or over a PB bus, and shows each logbook's
 * entry counts in its own set of controls. Every request is a Masq write with a 7-byte payload
 * (command counter, access code, attribute code, 32-bit value), followed by a read of the device
 * response. On PB each write gets its own response read at Slot 3 Index 211; on HART several
 * writes can share one read through command 161. Each transaction carries a context (a logbook
 * type byte, a LogBookControl or null) as OwnerData and reports back through
 * OnGotDirectCommunication. _busID picks the protocol and the byte order. The five logbooks each
 * have a matching set of label, progress bar, track bar, read and clear buttons and expandable
 * group, and their handlers differ only by index.
 */
using System;
using System.Windows.Forms;
using System.Text;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraLayout;


using SDKTYPELIBLib;
using CWBASEINTERFACESLib;

namespace WelleTro.Welnevan.SDKModule.LogbookModule
{
    /// <summary>
    /// Summary description for LogbookModule.
    /// </summary>
    public partial class LogbookModule : DevExpress.XtraEditors.XtraUserControl, ISDKModule, ISDKObserverCallback, ISDKModuleProvider
    {
        #region Constants

        /// <summary>
        /// Access codes sent as the second byte of every Masq payload; the attribute in the third
        /// byte is either written with the given value or read, with the value field sent as zero.
        /// </summary>
        private enum _LogBookAccess : byte
        {
            Read = 50,
            Write = 51
        }

        /// <summary>
        /// Values for the AccessMethod attribute; readNumberOfLogbookEntries writes
        /// DecrementingBurstAccess on non-HART buses after queuing the count requests.
        /// </summary>
        private enum _LogBookAccessMethods : byte
        {
            DirectAccess = 0,
            BurstAccess = 1,
            ResetBurstAccess = 2,
            DecrementingBurstAccess = 3
        }

        /// <summary>
        /// Attribute codes sent as the third byte of a Masq payload; bytes four to seven carry the
        /// value.
        /// </summary>
        private enum _LogBookAttributes : byte
        {
            Type = 100,
            Name = 101,
            AccessMethod = 102,
            MaxEntries = 103,
            RecentEntries = 104,
            SelectedEntry = 107,
            MaxRows = 108,
            RecentRows = 109,
            SelectedRow = 110,
            GlobalDirtyFlag = 111,
            LocalDirtyFlag = 112,
            EntryOverview = 113,
            EntryDetails = 114,
            SpecificDeleteFlag = 115,
            EntryOverviewPart1 = 116,
            EntryOverviewPart2 = 117,
            Freeze = 118,
            EntryDetailsDescription = 119,
            EntryDetailsValue = 120
        }

        /// <summary>
        /// Status byte values defined for logbook responses.
        /// </summary>
        private enum _LogBookResponseStatus : byte
        {
            OK = 48,
            BadParamAccess = 49,
            InvalidAttribute = 50,
            InvalidAccess = 51,
            InProgress = 255
        }

        /// <summary>
        /// Text table indexed [row, language]: column 0 is English and column 1 German, picked when
        /// _languageID is "de". Rows 0 to 4 name the logbooks in the order of clear buttons 1 to 5.
        /// Row 8 is appended after a space, so row 2 gives "Parameter logbook is deleted in the
        /// device. Continue?".
        /// </summary>
        private static readonly string[,] _logbookLabels = new string[,] {
            {"Calibration logbook", "Kalibrierlogbuch"},
            {"Event logbook", "Ereignislogbuch"},
            {"Parameter logbook", "Parameterlogbuch"},
            {"User logbook", "Benutzerlogbuch"},
            {"Device history", "Gerätehistorie"},
            {"Number of entries to read", "Anzahl der zu lesenden Einträge"},
            {"Read", "Lesen"},
            {"Delete", "Löschen"},
            {"is deleted in the device. Continue?", "wird im Gerät gelöscht. Fortfahren?"}
        };

        #endregion Constants


        /// <summary>
        /// Applies the RecentEntries count for the logbook named by context. The count is stored
        /// first so the read label and the track bar handlers can look it up. _maxLogbookEntries
        /// must already hold the same context, which is why readNumberOfLogbookEntries asks for
        /// MaxEntries before RecentEntries. Both values are handled as bytes, so counts run from 0
        /// to 255.
        /// </summary>
        private void HandleLogBookAttributesRecentEntries(object context, byte resultAsOneByte)
        {
            _recentLogbookEntries.Add(context, resultAsOneByte);
            byte maximumValue = (byte)_maxLogbookEntries[context];

            // Each case drives one logbook's controls. Example: 12 recent entries of a 50 maximum
            // show "12 / 50", put the progress bar at 12 of 50 and set the track bar to the range
            // 1..12 at 12. A read therefore starts out asking for all stored entries.
            switch ((_LogBookTypes)context)
            {
                case _LogBookTypes.Calibration:
                    labelNumEntriesLogbook1.Text = resultAsOneByte.ToString() + " / " + maximumValue.ToString();
                    progressBarLogbook1.Position = resultAsOneByte;
                    progressBarLogbook1.Properties.Maximum = maximumValue;
                    trackBarControlLogbook1.Properties.Maximum = resultAsOneByte;
                    trackBarControlLogbook1.Properties.Minimum = 1;
                    trackBarControlLogbook1.Value = resultAsOneByte;

					// With entries present the read label starts at "n / n", since the count was
					// just stored. With none, the group is collapsed and its expand button hidden,
					// so no read can be started from it.
					if (resultAsOneByte > 0)
					{
						labelControlNumReadLogbook1.Text = resultAsOneByte + " / " + _recentLogbookEntries[(byte)_LogBookTypes.Calibration];
						layoutControlGroupLogbook1.ExpandButtonVisible = true;
					}
					else
					{
						layoutControlGroupLogbook1.ExpandButtonVisible = false;
						layoutControlGroupLogbook1.Expanded = false;
					}
					break;
                    
                // The Event, Parameter, User and DeviceHistory cases repeat the Calibration steps
                // on control sets 2 to 5.
                case _LogBookTypes.Event:
                    labelNumEntriesLogbook2.Text = resultAsOneByte.ToString() + " / " + maximumValue.ToString();
                    progressBarLogbook2.Position = resultAsOneByte;
                    progressBarLogbook2.Properties.Maximum = maximumValue;
                    trackBarControlLogbook2.Properties.Maximum = resultAsOneByte;
                    trackBarControlLogbook2.Properties.Minimum = 1;
                    trackBarControlLogbook2.Value = resultAsOneByte;

					if (resultAsOneByte > 0)
					{
						labelControlNumReadLogbook2.Text = resultAsOneByte + " / " + _recentLogbookEntries[(byte)_LogBookTypes.Event];
						layoutControlGroupLogbook2.ExpandButtonVisible = true;
					}
					else
					{
						layoutControlGroupLogbook2.ExpandButtonVisible = false;
						layoutControlGroupLogbook2.Expanded = false;
					}
					break;
                
                case _LogBookTypes.Parameter:
                    labelNumEntriesLogbook3.Text = resultAsOneByte.ToString() + " / " + maximumValue.ToString();
                    progressBarLogbook3.Position = resultAsOneByte;
                    progressBarLogbook3.Properties.Maximum = maximumValue;
                    trackBarControlLogbook3.Properties.Maximum = resultAsOneByte;
                    trackBarControlLogbook3.Properties.Minimum = 1;
                    trackBarControlLogbook3.Value = resultAsOneByte;

					if (resultAsOneByte > 0)
					{
						labelControlNumReadLogbook3.Text = resultAsOneByte + " / " + _recentLogbookEntries[(byte)_LogBookTypes.Parameter];
						layoutControlGroupLogbook3.ExpandButtonVisible = true;
					}
					else
					{
						layoutControlGroupLogbook3.ExpandButtonVisible = false;
						layoutControlGroupLogbook3.Expanded = false;
					}
					break;
                
                case _LogBookTypes.User:
                    labelNumEntriesLogbook4.Text = resultAsOneByte.ToString() + " / " + maximumValue.ToString();
                    progressBarLogbook4.Position = resultAsOneByte;
                    progressBarLogbook4.Properties.Maximum = maximumValue;
                    trackBarControlLogbook4.Properties.Maximum = resultAsOneByte;
                    trackBarControlLogbook4.Properties.Minimum = 1;
                    trackBarControlLogbook4.Value = resultAsOneByte;

					if (resultAsOneByte > 0)
					{
						labelControlNumReadLogbook4.Text = resultAsOneByte + " / " + _recentLogbookEntries[(byte)_LogBookTypes.User];
						layoutControlGroupLogbook4.ExpandButtonVisible = true;
					}
					else
					{
						layoutControlGroupLogbook4.ExpandButtonVisible = false;
						layoutControlGroupLogbook4.Expanded = false;
					}
					break;
                
                case _LogBookTypes.DeviceHistory:
                    labelNumEntriesLogbook5.Text = resultAsOneByte.ToString() + " / " + maximumValue.ToString();
                    progressBarLogbook5.Position = resultAsOneByte;
                    progressBarLogbook5.Properties.Maximum = maximumValue;
                    trackBarControlLogbook5.Properties.Maximum = resultAsOneByte;
                    trackBarControlLogbook5.Properties.Minimum = 1;
                    trackBarControlLogbook5.Value = resultAsOneByte;

					if (resultAsOneByte > 0)
					{
						labelControlNumReadLogbook5.Text = resultAsOneByte + " / " + _recentLogbookEntries[(byte)_LogBookTypes.DeviceHistory];
						layoutControlGroupLogbook5.ExpandButtonVisible = true;
					}
					else
					{
						layoutControlGroupLogbook5.ExpandButtonVisible = false;
						layoutControlGroupLogbook5.Expanded = false;
					}
					break;
            }
        }

		/// <summary>
		/// Asks the device for one entry's details. It selects the logbook type, selects the entry
		/// index, then requests RecentRows with read access, passing the index again as the value.
		/// logBookCtrl must be a LogBookControl, or the cast throws InvalidCastException. The type
		/// write carries the type byte as context, and the later requests carry the control.
		/// </summary>
		private void requestDetails(byte logBookType, byte logBookIndex, object logBookCtrl)
		{
			LogBookControl logbook = (LogBookControl)logBookCtrl;

			if (_busID == "HART")
			{
				// HART queues all three writes first and then a single response read with command
				// 161 for the control.
				WriteLogbookMasqParamHART(_LogBookAttributes.Type, logBookType, (byte)_LogBookAccess.Write, logBookType);
				WriteLogbookMasqParamHART(_LogBookAttributes.SelectedEntry, logBookIndex, (byte)_LogBookAccess.Write, logbook);
				WriteLogbookMasqParamHART(_LogBookAttributes.RecentRows, logBookIndex, (byte)_LogBookAccess.Read, logbook);
				ReadLogbookMasqParamHART(logbook);
			}
			else
			{
				// On other buses each write is followed at once by its own response read at Index
				// 211, using the same context as the write.
				WriteLogbookMasqParamPB(_LogBookAttributes.Type, logBookType, (byte)_LogBookAccess.Write, logBookType);		// log book type
				ReadLogbookMasqParamPB(logBookType);
		
				WriteLogbookMasqParamPB(_LogBookAttributes.SelectedEntry, logBookIndex, (byte)_LogBookAccess.Write, logbook);	// selected entry index
				ReadLogbookMasqParamPB(logbook);

				WriteLogbookMasqParamPB(_LogBookAttributes.RecentRows, logBookIndex, (byte)_LogBookAccess.Read, logbook);
				ReadLogbookMasqParamPB(logbook);
			}
		}
		
		/// <summary>
		/// Requests the maximum and recent counts for all five logbooks in the order Calibration,
		/// Event, Parameter, User, DeviceHistory. Every request is queued as an asynchronous
		/// transaction, and the results come back later through OnGotDirectCommunication.
		/// </summary>
		private void readNumberOfLogbookEntries()
		{
			readNumberOfLogbookEntries((byte)_LogBookTypes.Calibration); 
			readNumberOfLogbookEntries((byte)_LogBookTypes.Event);
			readNumberOfLogbookEntries((byte)_LogBookTypes.Parameter);
			readNumberOfLogbookEntries((byte)_LogBookTypes.User);
			readNumberOfLogbookEntries((byte)_LogBookTypes.DeviceHistory);

			// Only non-HART buses then write AccessMethod as DecrementingBurstAccess; both this
			// write and its response read carry a null context.
			if (_busID != "HART")
			{
				WriteLogbookMasqParamPB(_LogBookAttributes.AccessMethod, (byte)_LogBookAccessMethods.DecrementingBurstAccess, (byte)_LogBookAccess.Write, null);
				ReadLogbookMasqParamPB(null);
			}
		}

		/// <summary>
		/// Selects the logbook type, then reads MaxEntries and RecentEntries in that order. The
		/// order matters because HandleLogBookAttributesRecentEntries looks up _maxLogbookEntries
		/// for the same context when the recent count arrives. For the reads the value field is
		/// sent as zero, and every request carries the type byte as context.
		/// </summary>
		private void readNumberOfLogbookEntries(byte logbookType)
		{
			if (_busID == "HART")
			{
				// On HART the type write gets no response read of its own; only the MaxEntries and
				// RecentEntries writes are each followed by a command 161 read.
				WriteLogbookMasqParamHART(_LogBookAttributes.Type, logbookType, (byte)_LogBookAccess.Write, logbookType);
				WriteLogbookMasqParamHART(_LogBookAttributes.MaxEntries, 0x000000, (byte)_LogBookAccess.Read, logbookType);
				ReadLogbookMasqParamHART(logbookType);

				WriteLogbookMasqParamHART(_LogBookAttributes.RecentEntries, 0x000000, (byte)_LogBookAccess.Read , logbookType);
				ReadLogbookMasqParamHART(logbookType);
			}
			else
			{
				WriteLogbookMasqParamPB(_LogBookAttributes.Type, logbookType, (byte)_LogBookAccess.Write, logbookType);
				ReadLogbookMasqParamPB(logbookType);

				WriteLogbookMasqParamPB(_LogBookAttributes.MaxEntries, 0x000000, (byte)_LogBookAccess.Read, logbookType);
				ReadLogbookMasqParamPB(logbookType);

				WriteLogbookMasqParamPB(_LogBookAttributes.RecentEntries, 0x000000, (byte)_LogBookAccess.Read, logbookType);
				ReadLogbookMasqParamPB(logbookType);
			}
		}
		
		/// <summary>
		/// Deletes one logbook on the device by selecting its type and writing SpecificDeleteFlag
		/// with value 1. On HART no response read is queued; on other buses each write is followed
		/// by a read at Index 211. The clear button handlers reset their controls themselves,
		/// without waiting for a reply.
		/// </summary>
		private void clearLogbook(byte logbookType)
		{
			if (_busID == "HART")
			{
				WriteLogbookMasqParamHART(_LogBookAttributes.Type, logbookType, (byte)_LogBookAccess.Write, logbookType);
				WriteLogbookMasqParamHART(_LogBookAttributes.SpecificDeleteFlag, 0x000001, (byte)_LogBookAccess.Write, logbookType);
			}
			else
			{
				WriteLogbookMasqParamPB(_LogBookAttributes.Type, logbookType, (byte)_LogBookAccess.Write, logbookType);
				ReadLogbookMasqParamPB(logbookType);

				WriteLogbookMasqParamPB(_LogBookAttributes.SpecificDeleteFlag, 0x000001, (byte)_LogBookAccess.Write, logbookType);
				ReadLogbookMasqParamPB(logbookType);
			}
		}

		/// <summary>
		/// Queues one Masq write on a non-HART bus, to Slot 3 Index 210, with the 7-byte payload
		/// from Concatenate. The command counter is passed as a byte and incremented after use, so
		/// successive requests carry 0, 1, 2 and so on, wrapping from 255 to 0 in the default
		/// unchecked context.
		/// </summary>
		private void WriteLogbookMasqParamPB(_LogBookAttributes attributeToWrite, uint valueToWrite, byte logBookAccessType, object context)
		{
			SDKPBProtocol request1 = new SDKPBProtocol();
			request1.Slot = 3;
			request1.Index = 210; // Masq command
			request1.RequestData = Concatenate(_currentCommandCount++, logBookAccessType, (byte)attributeToWrite, valueToWrite);	// single request
			request1.CommunicationType = enumSDKPBProtocolType.saveReadOnly;

			// Each request gets its own wrapper, which holds the job manager, the
			// OnGotDirectCommunication callback, the request and the caller's context as
			// OwnerData.
			SDKModuleAsyncStatusWrapper asyncState = new SDKModuleAsyncStatusWrapper(this);
			asyncState.JobManager = _JobManager;
			asyncState.OnGotDirectCommunication+=new delOnGotDirectCommunication(OnGotDirectCommunication);   
			asyncState.WorkerData = request1;
			asyncState.OwnerData = context;

			_sdkCommServer.AsynchronousTransaction(asyncState, request1);
		}
		/// <summary>
		/// HART counterpart of the write: command 160 carries the same 7-byte payload, which
		/// Concatenate builds with the value in big-endian order when _busID is "HART".
		/// </summary>
		private void WriteLogbookMasqParamHART(_LogBookAttributes attributeToWrite, uint valueToWrite, byte logBookAccessType, object context)
		{
			SDKHProtocol HRequest = new SDKHProtocol();
			HRequest.Command = 160;
			HRequest.RequestData = Concatenate(_currentCommandCount++, logBookAccessType, (byte)attributeToWrite, valueToWrite);	// single request
			SDKModuleAsyncStatusWrapper asyncState = new SDKModuleAsyncStatusWrapper(this);
			asyncState.JobManager = _JobManager;
			asyncState.OnGotDirectCommunication+=new delOnGotDirectCommunication(OnGotDirectCommunication);   
			asyncState.WorkerData = HRequest;
			asyncState.OwnerData = context;

			_sdkCommServer.AsynchronousTransaction(asyncState, HRequest);
		}


		/// <summary>
		/// Queues a read of the Masq response at Slot 3 Index 211 with normalReadOnly and no
		/// request data. Callers issue it right after the write it belongs to and pass the same
		/// context.
		/// </summary>
		private void ReadLogbookMasqParamPB(object context)
		{
			SDKPBProtocol request1 = new SDKPBProtocol();
			request1.Slot = 3;
			request1.Index = 211; // Masq response
			request1.CommunicationType = enumSDKPBProtocolType.normalReadOnly;

			SDKModuleAsyncStatusWrapper asyncState = new SDKModuleAsyncStatusWrapper(this);
			asyncState.JobManager = _JobManager;
			asyncState.OnGotDirectCommunication+=new delOnGotDirectCommunication(OnGotDirectCommunication);   
			asyncState.WorkerData = request1;
			asyncState.OwnerData = context;

			_sdkCommServer.AsynchronousTransaction(asyncState, request1);
		}

		/// <summary>
		/// HART response read through command 161, with no request data and the caller's context as
		/// OwnerData.
		/// </summary>
		private void ReadLogbookMasqParamHART(object context)
		{
			SDKHProtocol HRequest = new SDKHProtocol();
			HRequest.Command = 161;
			SDKModuleAsyncStatusWrapper asyncState = new SDKModuleAsyncStatusWrapper(this);
			asyncState.JobManager = _JobManager;
			asyncState.OnGotDirectCommunication+=new delOnGotDirectCommunication(OnGotDirectCommunication);   
			asyncState.WorkerData = HRequest;
			asyncState.OwnerData = context;
			
			_sdkCommServer.AsynchronousTransaction(asyncState, HRequest);
		}

		/// <summary>
		/// Builds the 7-byte Masq payload: byte 0 is the counter, byte 1 the access code, byte 2
		/// the attribute code and bytes 3 to 6 the 32-bit value. BitConverter returns bytes in
		/// machine order, and for HART that order is reversed to big-endian. Example: counter 5,
		/// Write 51, SpecificDeleteFlag 115 and value 1 give 05 33 73 00 00 00 01 on HART, and 05
		/// 33 73 01 00 00 00 on other buses on a little-endian machine.
		/// </summary>
		private byte[] Concatenate(byte firstByte, byte secondByte, byte thirdByte, uint firstUnsignedInteger)
		{
			byte[] concatenatedByteArray = new byte[7];

			concatenatedByteArray[0] = firstByte;
			concatenatedByteArray[1] = secondByte;
			concatenatedByteArray[2] = thirdByte;
	
			if (_busID == "HART")
			{
				byte[] firstByteArrayReversed = System.BitConverter.GetBytes(firstUnsignedInteger);
				System.Array.Reverse(firstByteArrayReversed);
				System.Array.Copy(firstByteArrayReversed, 0, concatenatedByteArray, 3, 4);
			}
			else
			{
				byte[] firstByteArray = System.BitConverter.GetBytes(firstUnsignedInteger);
				System.Array.Copy(firstByteArray, 0, concatenatedByteArray, 3, 4);
			}
			
			return concatenatedByteArray;
		}

		/// <summary>
		/// Decodes the bytes as ASCII; .NET turns bytes above 0x7F into '?'.
		/// </summary>
		private string ByteArrayToString(byte[] arr)
		{
			ASCIIEncoding enc = new System.Text.ASCIIEncoding();
			return enc.GetString(arr);
		}

		/// <summary>
		/// Shows the count chosen on the track bar against the stored recent count, for example "5
		/// / 12". The lookup needs the count stored by HandleLogBookAttributesRecentEntries. Track
		/// bars 2 to 5 below do the same for their logbooks.
		/// </summary>
		private void trackBarControlLogbook1_EditValueChanged(object sender, System.EventArgs e)
		{
			labelControlNumReadLogbook1.Text = trackBarControlLogbook1.Value.ToString() + " / " + this._recentLogbookEntries[(byte)_LogBookTypes.Calibration];
		}

		private void trackBarControlLogbook2_EditValueChanged(object sender, System.EventArgs e)
		{
			labelControlNumReadLogbook2.Text = trackBarControlLogbook2.Value.ToString() + " / " + this._recentLogbookEntries[(byte)_LogBookTypes.Event];
		}

		private void trackBarControlLogbook3_EditValueChanged(object sender, System.EventArgs e)
		{
			labelControlNumReadLogbook3.Text = trackBarControlLogbook3.Value.ToString() + " / " + this._recentLogbookEntries[(byte)_LogBookTypes.Parameter];
		}

		private void trackBarControlLogbook4_EditValueChanged(object sender, System.EventArgs e)
		{
			labelControlNumReadLogbook4.Text = trackBarControlLogbook4.Value.ToString() + " / " + this._recentLogbookEntries[(byte)_LogBookTypes.User];
		}

		private void trackBarControlLogbook5_EditValueChanged(object sender, System.EventArgs e)
		{
			labelControlNumReadLogbook5.Text = trackBarControlLogbook5.Value.ToString() + " / " + this._recentLogbookEntries[(byte)_LogBookTypes.DeviceHistory];
		}

        /// <summary>
        /// Empties the group's item list, then calls ReadLogbook with the logbook type, the track
        /// bar count and the stored recent count, each cast to byte. Read buttons 2 to 5 repeat
        /// this for their own logbooks and item groups.
        /// </summary>
        private void simpleButtonReadLogbook1_Click(object sender, System.EventArgs e)
        {
            this.layoutControlGroupLogbookItems1.Clear();
			ReadLogbook(((byte)_LogBookTypes.Calibration), (byte)trackBarControlLogbook1.Value, (byte)_recentLogbookEntries[(byte)_LogBookTypes.Calibration]);
        }

        private void simpleButtonReadLogbook2_Click(object sender, System.EventArgs e)
        {
            this.layoutControlGroupLogbookItems2.Clear();
			ReadLogbook(((byte)_LogBookTypes.Event), (byte)trackBarControlLogbook2.Value, (byte)_recentLogbookEntries[(byte)_LogBookTypes.Event]);
        }

        private void simpleButtonReadLogbook3_Click(object sender, System.EventArgs e)
        {
            this.layoutControlGroupLogbookItems3.Clear();
			ReadLogbook(((byte)_LogBookTypes.Parameter), (byte)trackBarControlLogbook3.Value, (byte)_recentLogbookEntries[(byte)_LogBookTypes.Parameter]);
        }

        private void simpleButtonReadLogbook4_Click(object sender, System.EventArgs e)
        {
            this.layoutControlGroupLogbookItems4.Clear();
			ReadLogbook(((byte)_LogBookTypes.User), (byte)trackBarControlLogbook4.Value, (byte)_recentLogbookEntries[(byte)_LogBookTypes.User]);
        }

        private void simpleButtonReadLogbook5_Click(object sender, System.EventArgs e)
        {
            this.layoutControlGroupLogbookItems5.Clear();
			ReadLogbook(((byte)_LogBookTypes.DeviceHistory), (byte)trackBarControlLogbook5.Value, (byte)_recentLogbookEntries[(byte)_LogBookTypes.DeviceHistory]);
        }

        /// <summary>
        /// Builds the confirmation text from the logbook name (row 0) and row 8 in the current
        /// language. If PrivateDialogEnabled returns false, no dialog appears and nothing is
        /// deleted.
        /// </summary>
        private void simpleButtonClearLogbook1_Click(object sender, System.EventArgs e)
        {
			string message;
			if (_languageID == "de")
			{
				message = _logbookLabels[0, 1] + " " + _logbookLabels[8, 1];
			}
			else
			{
				message = _logbookLabels[0, 0] + " " + _logbookLabels[8, 0];
			}
		    if((_sdkManager as ISDKUserInteraction).PrivateDialogEnabled())
		    {
				enumSDKMessageBoxButton messageBoxAnswer = (_sdkManager as ISDKUserInteraction).MessageBox(this._moduleID, message, enumSDKMessageBoxTypes.msb_Manual, enumSDKMessageBoxButtonGroup.msbGroupOkCancel ,enumSDKMessageBoxButton.msbDefaultButton3);
				// Only an OK answer queues the delete. The count label is then reset at once to "0
				// / max", the progress bar to 0 and the group collapsed and locked, without
				// waiting for the device reply.
				if(messageBoxAnswer == enumSDKMessageBoxButton.msbOk)
				{
					clearLogbook((byte)_LogBookTypes.Calibration);

					this.layoutControlGroupLogbookItems1.Clear();
					this.labelNumEntriesLogbook1.Text = "0" + " / " + _maxLogbookEntries[(byte)_LogBookTypes.Calibration].ToString();
					this.progressBarLogbook1.Position = 0;
					this.layoutControlGroupLogbook1.ExpandButtonVisible = false;
					this.layoutControlGroupLogbook1.Expanded = false;
				}
			}
		}

        /// <summary>
        /// Same confirm-then-delete flow for the Event logbook, using label row 1 and control set
        /// 2.
        /// </summary>
        private void simpleButtonClearLogbook2_Click(object sender, System.EventArgs e)
        {
			string message;
			if (_languageID == "de")
			{
				message = _logbookLabels[1, 1] + " " + _logbookLabels[8, 1];
			}
			else
			{
				message = _logbookLabels[1, 0] + " " + _logbookLabels[8, 0];
			}
		    if((_sdkManager as ISDKUserInteraction).PrivateDialogEnabled())
		    {
				enumSDKMessageBoxButton messageBoxAnswer = (_sdkManager as ISDKUserInteraction).MessageBox(this._moduleID, message, enumSDKMessageBoxTypes.msb_Manual, enumSDKMessageBoxButtonGroup.msbGroupOkCancel ,enumSDKMessageBoxButton.msbDefaultButton3);
				if(messageBoxAnswer == enumSDKMessageBoxButton.msbOk)
				{
					clearLogbook((byte)_LogBookTypes.Event);

					this.layoutControlGroupLogbookItems2.Clear();
					this.labelNumEntriesLogbook2.Text = "0" + " / " + _maxLogbookEntries[(byte)_LogBookTypes.Event].ToString();
					this.progressBarLogbook2.Position = 0;
					this.layoutControlGroupLogbook2.ExpandButtonVisible = false;
					this.layoutControlGroupLogbook2.Expanded = false;
				}
			}
		}

        /// <summary>
        /// Same flow for the Parameter logbook, using label row 2 and control set 3.
        /// </summary>
        private void simpleButtonClearLogbook3_Click(object sender, System.EventArgs e)
        {
			string message;
			if (_languageID == "de")
			{
				message = _logbookLabels[2, 1] + " " + _logbookLabels[8, 1];
			}
			else
			{
				message = _logbookLabels[2, 0] + " " + _logbookLabels[8, 0];
			}
		    if((_sdkManager as ISDKUserInteraction).PrivateDialogEnabled())
		    {
				enumSDKMessageBoxButton messageBoxAnswer = (_sdkManager as ISDKUserInteraction).MessageBox(this._moduleID, message, enumSDKMessageBoxTypes.msb_Manual, enumSDKMessageBoxButtonGroup.msbGroupOkCancel ,enumSDKMessageBoxButton.msbDefaultButton3);
				if(messageBoxAnswer == enumSDKMessageBoxButton.msbOk)
				{
					clearLogbook((byte)_LogBookTypes.Parameter);

					this.layoutControlGroupLogbookItems3.Clear();
					this.labelNumEntriesLogbook3.Text = "0" + " / " + _maxLogbookEntries[(byte)_LogBookTypes.Parameter].ToString();
					this.progressBarLogbook3.Position = 0;
					this.layoutControlGroupLogbook3.ExpandButtonVisible = false;
					this.layoutControlGroupLogbook3.Expanded = false;
				}
			}
        }

        /// <summary>
        /// Same flow for the User logbook, using label row 3 and control set 4.
        /// </summary>
        private void simpleButtonClearLogbook4_Click(object sender, System.EventArgs e)
        {
			string message;
			if (_languageID == "de")
			{
				message = _logbookLabels[3, 1] + " " + _logbookLabels[8, 1];
			}
			else
			{
				message = _logbookLabels[3, 0] + " " + _logbookLabels[8, 0];
			}
			
			if((_sdkManager as ISDKUserInteraction).PrivateDialogEnabled())
		    {
				enumSDKMessageBoxButton messageBoxAnswer = (_sdkManager as ISDKUserInteraction).MessageBox(this._moduleID, message, enumSDKMessageBoxTypes.msb_Manual, enumSDKMessageBoxButtonGroup.msbGroupOkCancel ,enumSDKMessageBoxButton.msbDefaultButton3);
				if(messageBoxAnswer == enumSDKMessageBoxButton.msbOk)
				{
					clearLogbook((byte)_LogBookTypes.User);

					this.layoutControlGroupLogbookItems4.Clear();
					this.labelNumEntriesLogbook4.Text = "0" + " / " + _maxLogbookEntries[(byte)_LogBookTypes.User].ToString();
					this.progressBarLogbook4.Position = 0;
					this.layoutControlGroupLogbook4.ExpandButtonVisible = false;
					this.layoutControlGroupLogbook4.Expanded = false;
				}
			}
		}

        /// <summary>
        /// Same flow for the DeviceHistory logbook, using label row 4 and control set 5.
        /// </summary>
        private void simpleButtonClearLogbook5_Click(object sender, System.EventArgs e)
        {
			string message;
			if (_languageID == "de")
			{
				message = _logbookLabels[4, 1] + " " + _logbookLabels[8, 1];
			}
			else
			{
				message = _logbookLabels[4, 0] + " " + _logbookLabels[8, 0];
			}
		    if((_sdkManager as ISDKUserInteraction).PrivateDialogEnabled())
		    {
				enumSDKMessageBoxButton messageBoxAnswer = (_sdkManager as ISDKUserInteraction).MessageBox(this._moduleID, message, enumSDKMessageBoxTypes.msb_Manual, enumSDKMessageBoxButtonGroup.msbGroupOkCancel ,enumSDKMessageBoxButton.msbDefaultButton3);
				if(messageBoxAnswer == enumSDKMessageBoxButton.msbOk)
				{
					clearLogbook((byte)_LogBookTypes.DeviceHistory);

					this.layoutControlGroupLogbookItems5.Clear();
					this.labelNumEntriesLogbook5.Text = "0" + " / " + _maxLogbookEntries[(byte)_LogBookTypes.DeviceHistory].ToString();
					this.progressBarLogbook5.Position = 0;
					this.layoutControlGroupLogbook5.ExpandButtonVisible = false;
					this.layoutControlGroupLogbook5.Expanded = false;
				}
			}
		}

        /// <summary>
        /// Runs at mouse-down on the group. When the group reads as collapsed, its item list is
        /// emptied and the other four groups are collapsed. When it is already expanded, nothing
        /// changes.
        /// </summary>
        private void layoutControlGroupLogbook1_MouseDown(object sender, MouseEventArgs e)
        {
            // collapsed
            if (this.layoutControlGroupLogbook1.Expanded == false)
            {
                this.layoutControlGroupLogbookItems1.Clear();

                this.layoutControlGroupLogbook2.Expanded = false;
                this.layoutControlGroupLogbook3.Expanded = false;
                this.layoutControlGroupLogbook4.Expanded = false;
                this.layoutControlGroupLogbook5.Expanded = false;
            }
        }

        /// <summary>
        /// Same as group 1: if group 2 is collapsed at mouse-down, its items are cleared and groups
        /// 1, 3, 4 and 5 are collapsed.
        /// </summary>
        private void layoutControlGroupLogbook2_MouseDown(object sender, MouseEventArgs e)
        {
            // collapsed
            if (this.layoutControlGroupLogbook2.Expanded == false)
            {
                this.layoutControlGroupLogbookItems2.Clear();

                this.layoutControlGroupLogbook1.Expanded = false;
                this.layoutControlGroupLogbook3.Expanded = false;
                this.layoutControlGroupLogbook4.Expanded = false;
                this.layoutControlGroupLogbook5.Expanded = false;
            }
        }

        /// <summary>
        /// Same rule for group 3, collapsing groups 1, 2, 4 and 5.
        /// </summary>
        private void layoutControlGroupLogbook3_MouseDown(object sender, MouseEventArgs e)
        {
            // collapsed
            if (this.layoutControlGroupLogbook3.Expanded == false)
            {
                this.layoutControlGroupLogbookItems3.Clear();

                this.layoutControlGroupLogbook1.Expanded = false;
                this.layoutControlGroupLogbook2.Expanded = false;
                this.layoutControlGroupLogbook4.Expanded = false;
                this.layoutControlGroupLogbook5.Expanded = false;
            }
        }

        /// <summary>
        /// Same rule for group 4, collapsing groups 1, 2, 3 and 5.
        /// </summary>
        private void layoutControlGroupLogbook4_MouseDown(object sender, MouseEventArgs e)
        {
            // collapsed
            if (this.layoutControlGroupLogbook4.Expanded == false)
            {
                this.layoutControlGroupLogbookItems4.Clear();

                this.layoutControlGroupLogbook1.Expanded = false;
                this.layoutControlGroupLogbook2.Expanded = false;
                this.layoutControlGroupLogbook3.Expanded = false;
                this.layoutControlGroupLogbook5.Expanded = false;
            }
        }

        /// <summary>
        /// Same rule for group 5, collapsing groups 1 to 4.
        /// </summary>
        private void layoutControlGroupLogbook5_MouseDown(object sender, MouseEventArgs e)
        {
            // collapsed
            if (this.layoutControlGroupLogbook5.Expanded == false)
            {
                this.layoutControlGroupLogbookItems5.Clear();

                this.layoutControlGroupLogbook1.Expanded = false;
                this.layoutControlGroupLogbook2.Expanded = false;
                this.layoutControlGroupLogbook3.Expanded = false;
                this.layoutControlGroupLogbook4.Expanded = false;
            }
        }
    }
}
