// Stand-in for the SDK host's communication server (ISDKManager.CreateCommunicationObject) and for the
// device's logbook object behind it, as the logbook module (020) talks to it: "masq" commands of 7 bytes
// {counter, access (50 read, 51 write), attribute, value (4 bytes: HART most significant byte first,
// PROFIBUS least significant first)} go to HART command 160 or PROFIBUS slot 3 index 210; HART command
// 161 or PROFIBUS slot 3 index 211 reads the answer {logbook type, attribute, version, payload}.
//
// The logbooks live in Device.values (the variables are the device's own, so a clear is seen there):
//   [LOGBOOK_<type>]       type = int, value = number of entries (type 2 parameter, 3 user, 4 calibration,
//                          6 event, 10 device history logbook)
//   [LOGBOOK_<type>_MAX]   type = int, value = the most entries the logbook holds
//   [LOGBOOK_<type>_<i>]   entry i (1 = oldest): value = date|message|detail line|detail line|...
using System;
using System.Collections.Generic;
using System.Text;
using SDKTYPELIBLib;

namespace SDKHost
{
	public partial class HostManager
	{
		public ISDKCommServer CreateCommunicationObject()
		{
			return new HostCommServer(this);
		}
	}

	/// <summary>
	/// One communication object of one module. Transactions are answered in the order they come, on the
	/// host's thread: ReplyData is filled, then the status set to finished.
	/// </summary>
	public class HostCommServer : ISDKCommServer
	{
		// The device's logbook attributes, access codes and answer states.
		const byte Type = 100, AccessMethod = 102, MaxEntries = 103, RecentEntries = 104, SelectedEntry = 107,
			RecentRows = 109, SelectedRow = 110, EntryOverview = 113, EntryDetails = 114, SpecificDeleteFlag = 115,
			EntryOverviewPart1 = 116, EntryOverviewPart2 = 117, Freeze = 118;
		const byte AccessRead = 50;
		const byte StatusOK = 48, StatusBadParamAccess = 49, StatusInvalidAttribute = 50;
		const byte DecrementingBurstAccess = 3;
		const byte Version = 1;

		private readonly HostManager _Manager;
		private readonly Queue<Action> _Transactions = new Queue<Action>();
		private object _Client;
		// The logbook's state as the commands leave it.
		private byte _Type;
		private int _Entry;
		private int _Row;
		private uint _AccessMethod;
		private byte _Attribute;
		private bool _Part2;

		public HostCommServer(HostManager manager)
		{
			_Manager = manager;
		}

		/// <summary>The exclusive connection is up: the client hears that it is connected.</summary>
		public void Attach(object pCommClient)
		{
			_Client = pCommClient;
			_Manager.Post(delegate
			{
				ISDKModule client = _Client as ISDKModule;
				if (client != null)
					client.OnConnectionStatusChange(_Manager.Bus, _Manager.ConnectionState);
			});
		}

		public void Detach()
		{
			_Client = null;
		}

		/// <summary>
		/// Queued, so the answers come in the order of the calls whatever order the posts run in (Mono
		/// doesn't keep the order of BeginInvoke).
		/// </summary>
		public void AsynchronousTransaction(ISDKAsyncStatus pStatus, object pProtocol)
		{
			lock (_Transactions)
			{
				_Transactions.Enqueue(delegate
				{
					string error = null;
					ISDKHProtocol hart = pProtocol as ISDKHProtocol;
					ISDKPBProtocol pb = pProtocol as ISDKPBProtocol;
					if (_Manager.Bus == "HART" && hart != null && hart.Command == 160)
						Command((byte[])hart.RequestData, true);
					else if (_Manager.Bus == "HART" && hart != null && hart.Command == 161)
						hart.ReplyData = Answer();
					else if (_Manager.Bus != "HART" && pb != null && pb.Slot == 3 && pb.Index == 210)
						Command((byte[])pb.RequestData, false);
					else if (_Manager.Bus != "HART" && pb != null && pb.Slot == 3 && pb.Index == 211)
						pb.ReplyData = Answer();
					else
						error = "the device doesn't answer this " + (hart != null ? "HART command " + hart.Command : pb != null ? "PROFIBUS slot " + pb.Slot + " index " + pb.Index : "transaction") + " on " + _Manager.Bus;
					if (error != null)
						Console.Error.WriteLine("SDKHost: " + error);
					pStatus.ErrorInformation = error ?? "";
					pStatus.Status = error == null ? enumSDKAsyncStatus.SDK_ASYNCSTATUS_FINISHED : enumSDKAsyncStatus.enumSDKAsyncStatus_FAILURE;
				});
			}
			_Manager.Post(NextTransaction);
		}

		private void NextTransaction()
		{
			Action transaction;
			lock (_Transactions)
				transaction = _Transactions.Dequeue();
			transaction();
		}

		/// <summary>Carries out a masq command; its answer waits for the next read.</summary>
		private void Command(byte[] request, bool mostSignificantFirst)
		{
			byte[] valueBytes = new byte[4];
			Array.Copy(request, 3, valueBytes, 0, 4);
			if (mostSignificantFirst == BitConverter.IsLittleEndian)
				Array.Reverse(valueBytes);
			uint value = BitConverter.ToUInt32(valueBytes, 0);
			_Attribute = request[2];
			_Part2 = false;
			switch (_Attribute)
			{
				case Type: _Type = (byte)value; break;
				case AccessMethod: _AccessMethod = value; break;
				case SelectedEntry: _Entry = (int)value; break;
				case SelectedRow:
				case EntryDetails: _Row = (int)value; break;
				case EntryOverviewPart1: _Entry = (int)value; break;
				case SpecificDeleteFlag:
					if (value == 1)
						_Manager.Device.Set(LogbookName(""), Device.ValueAttribute, 0);
					break;
			}
		}

		/// <summary>The answer to the last command; entry and row reads step on to the next one.</summary>
		private byte[] Answer()
		{
			switch (_Attribute)
			{
				case MaxEntries:
					return Reply(new byte[] { Convert.ToByte(_Manager.Device.Get(LogbookName("_MAX"), Device.ValueAttribute)) });
				case RecentEntries:
					return Reply(new byte[] { (byte)Count() });
				case RecentRows:
					string[] rowsEntry = EntryFields(_Entry);
					return rowsEntry != null ? Reply(new byte[] { (byte)(rowsEntry.Length - 2) }) : Status(StatusBadParamAccess);
				case EntryOverview:
				case EntryOverviewPart1:
				case EntryOverviewPart2:
					string[] entry = EntryFields(_Entry);
					if (entry == null)
						return Status(StatusBadParamAccess);
					string message = _Entry.ToString("000000") + entry[1];
					byte[] answer;
					if (_Attribute == EntryOverview)
						answer = Reply(Ascii(Fit(message, 46) + entry[0]));
					else if (!_Part2)
						answer = Reply(EntryOverviewPart1, Ascii(Fit(message, 41)));
					else
						answer = Reply(EntryOverviewPart2, Ascii(Fit(entry[0], 41)));
					if (_Attribute == EntryOverview || _Part2)
						NextEntry();
					if (_Attribute != EntryOverview)
						_Part2 = !_Part2;
					return answer;
				case EntryDetails:
					string[] detailsEntry = EntryFields(_Entry);
					if (detailsEntry == null || _Row < 1 || _Row > detailsEntry.Length - 2)
						return Status(StatusBadParamAccess);
					return Reply(Ascii(detailsEntry[1 + _Row++]));
				case Type:
				case AccessMethod:
				case SelectedEntry:
				case SelectedRow:
				case SpecificDeleteFlag:
				case Freeze:
					return Status(StatusOK);
				default:
					return Status(StatusInvalidAttribute);
			}
		}

		private void NextEntry()
		{
			if (_AccessMethod == DecrementingBurstAccess)
				_Entry--;
		}

		private string LogbookName(string suffix)
		{
			return "LOGBOOK_" + _Type + suffix;
		}

		private int Count()
		{
			return Convert.ToInt32(_Manager.Device.Get(LogbookName(""), Device.ValueAttribute));
		}

		/// <summary>Date, message and detail lines of entry i; null when the logbook has no such entry.</summary>
		private string[] EntryFields(int i)
		{
			if (i < 1 || i > Count())
				return null;
			object value = _Manager.Device.Get(LogbookName("_" + i), Device.ValueAttribute);
			return value != null ? value.ToString().Split('|') : null;
		}

		private byte[] Status(byte status)
		{
			return Reply(new byte[] { status });
		}

		private byte[] Reply(byte[] payload)
		{
			return Reply(_Attribute, payload);
		}

		private byte[] Reply(byte attribute, byte[] payload)
		{
			byte[] reply = new byte[3 + payload.Length];
			reply[0] = _Type;
			reply[1] = attribute;
			reply[2] = Version;
			payload.CopyTo(reply, 3);
			return reply;
		}

		private static string Fit(string text, int length)
		{
			return text.Length > length ? text.Substring(0, length) : text.PadRight(length);
		}

		private static byte[] Ascii(string text)
		{
			return Encoding.ASCII.GetBytes(text);
		}
	}
}
