/*
 * Tests LogbookModule in a HostManager on the sample device over HART and PROFIBUS, reaching the
 * module's private controls by field name through reflection. Start builds the manager and window,
 * then waits until the logbook 5 counter reads 0 / 10, the text expected once the counts are
 * shown. Read expands a logbook group, sets its slider to the entry count, clicks Read and waits
 * for that many rows. Dispose closes the window Start opened, so each test works on a new module.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SDKTYPELIBLib;
using Tests.Host;
using WelleTro.Welnevan.SDKModule;
using WelleTro.Welnevan.SDKModule.LogbookModule;
using Xunit;

namespace Tests.Logbook
{
	/// <summary>The logbook module (020) in the host on the sample device; logbook 1 = calibration (type 4), 2 = event (type 6).</summary>
	[Collection("Host")]
	public class LogbookTests : IDisposable
	{
		private SDKHost.ModuleWindow _Window;
		private SDKHost.HostManager _Manager;
		private LogbookModule _Module;

		private LogbookModule Start(string bus, string language = "en")
		{
			_Manager = new SDKHost.HostManager(new SDKHost.Device(HostTestSupport.SampleDevice, bus, language)) { ShowMessageBoxes = false };
			_Module = new LogbookModule();
			_Window = HostTestSupport.Show(_Manager, _Module, "Logbook");
			// Fails the test after the default ten seconds if the label never shows that text.
			Assert.True(HostTestSupport.Pump(() => Get<Control>("labelNumEntriesLogbook5").Text == "0 / 10"));
			return _Module;
		}

		public void Dispose()
		{
			if (_Window != null)
				_Window.Close();
		}

		private T Get<T>(string field, object owner = null)
		{
			owner = owner ?? _Module;
			// GetField searches only the runtime type of the owner, so private fields of base
			// classes are not found. A missing field throws NullReferenceException, and a field of
			// another type throws InvalidCastException.
			return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private LogBookControl[] Rows(LayoutControlGroup group)
		{
			// Assumes every item of the group is a LayoutControlItem holding a LogBookControl, and
			// returns the rows in layout order.
			return group.Items.Cast<LayoutControlItem>().Select(item => (LogBookControl)item.Control).ToArray();
		}

		private LogBookControl[] Read(int logbook, int entries)
		{
			LayoutControlGroup group = Get<LayoutControlGroup>("layoutControlGroupLogbookItems" + logbook);
			Get<LayoutControlGroup>("layoutControlGroupLogbook" + logbook).Expanded = true;
			Get<TrackBarControl>("trackBarControlLogbook" + logbook).Value = entries;
			Get<Button>("simpleButtonReadLogbook" + logbook).PerformClick();
			// Waits for exactly that many rows, so a read that returns fewer times out.
			Assert.True(HostTestSupport.Pump(() => group.Count == entries));
			return Rows(group);
		}

		[Theory]
		[InlineData("HART")]
		[InlineData("PROFIBUS")]
		public void CountsShowAfterConnectAndTrigger(string bus)
		{
			Start(bus);
			Assert.Equal("3 / 20", Get<Control>("labelNumEntriesLogbook1").Text);
			Assert.Equal("5 / 50", Get<Control>("labelNumEntriesLogbook2").Text);
			ProgressBarControl progress = Get<ProgressBarControl>("progressBarLogbook2");
			Assert.Equal(new[] { 5, 50 }, new[] { progress.Position, progress.Properties.Maximum });
			TrackBarControl slider = Get<TrackBarControl>("trackBarControlLogbook2");
			// The slider spans from 1 to the stored count of 5 and starts at its maximum.
			Assert.Equal(new[] { 1, 5, 5 }, new[] { slider.Properties.Minimum, slider.Properties.Maximum, slider.Value });
			Assert.True(Get<LayoutControlGroup>("layoutControlGroupLogbook2").ExpandButtonVisible);
			Assert.False(Get<LayoutControlGroup>("layoutControlGroupLogbook5").ExpandButtonVisible);
		}

		[Theory]
		[InlineData("HART")]
		[InlineData("PROFIBUS")]
		public void ReadShowsTheNewestEntriesInTheOrderTheyCome(string bus)
		{
			Start(bus);
			LogBookControl[] rows = Read(2, 3);
			Assert.Equal("3 / 5", Get<Control>("labelControlNumReadLogbook2").Text);
			// Reading 3 of 5 entries yields indexes 5, 4 and 3, newest first.
			Assert.Equal(new byte[] { 5, 4, 3 }, rows.Select(row => row.LogBookIndex).ToArray());
			Assert.Equal("2025-02-11 16:20:05", rows[0].LabelDate.Trim());
			// The message label starts with the entry index padded to six digits, followed by the
			// text.
			Assert.Equal("000005Loop current saturated", rows[0].LabelMessage.Trim());
			Assert.Equal("000003Sensor temperature high", rows[2].LabelMessage.Trim());
		}

		[Theory]
		[InlineData("HART")]
		[InlineData("PROFIBUS")]
		public void DetailsOfAnEntryArriveLineByLine(string bus)
		{
			Start(bus);
			// Reads the two newest calibration entries and opens the details of the second row.
			LogBookControl row = Read(1, 2)[1];
			Get<Button>("simpleButtonDetails", row).PerformClick();
			LogBookDetails details = Get<LogBookDetails>("logBookDetails", row);
			ListBox lines = Get<ListBox>("listBoxControlLines", details);
			// Details arrive line by line, so the loop waits for both lines before comparing them.
			Assert.True(HostTestSupport.Pump(() => lines.Items.Count == 2));
			Assert.Equal(new object[] { "Old zero: 0.002 bar", "New zero: 0.000 bar" }, lines.Items.Cast<object>().ToArray());
			details.Close();
		}

		[Theory]
		[InlineData(enumSDKMessageBoxButton.msbOk, "0 / 20", 0)]
		[InlineData(enumSDKMessageBoxButton.msbCancel, "3 / 20", 3)]
		public void ClearAfterConfirmationEmptiesTheDeviceLogbook(enumSDKMessageBoxButton answer, string shown, int left)
		{
			Start("HART");
			_Manager.MessageBoxAnswer = answer;
			Get<Button>("simpleButtonClearLogbook1").PerformClick();
			// Pumps for half a second with a condition that never holds, only to let the
			// confirmation and the clear run. The false result is ignored.
			HostTestSupport.Pump(() => false, 500);
			Assert.Equal(shown, Get<Control>("labelNumEntriesLogbook1").Text);
			// With msbOk the device count drops to 0. With msbCancel the 3 entries stay, and the
			// label and progress bar match the device.
			Assert.Equal(left, _Manager.Device.Get("LOGBOOK_4", SDKHost.Device.ValueAttribute));
			Assert.Equal(left, Get<ProgressBarControl>("progressBarLogbook1").Position);
		}

		[Fact]
		public void LanguageSwitchesNamesAndCaptions()
		{
			Start("HART", "de");
			Assert.Equal(new[] { "Kalibrierlogbuch", "Gerätehistorie", "Anzahl der zu lesenden Einträge", "Lesen", "Löschen" },
				new[] { "labelControlNameLogbook1", "labelControlNameLogbook5", "labelControlFrontTextLogbook3", "simpleButtonReadLogbook4", "simpleButtonClearLogbook2" }.Select(name => Get<Control>(name).Text).ToArray());
			// Switches the language on the same module through the window, without building a new
			// manager.
			_Window.Module.OnLanguageIDChange("en");
			Assert.Equal(new[] { "Calibration logbook", "Device history", "Number of entries to read", "Read", "Delete" },
				new[] { "labelControlNameLogbook1", "labelControlNameLogbook5", "labelControlFrontTextLogbook3", "simpleButtonReadLogbook4", "simpleButtonClearLogbook2" }.Select(name => Get<Control>(name).Text).ToArray());
		}

		[Fact]
		public void CommClientCallbacksReachTheModule()
		{
			Start("HART");
			// The wrapper passes PrepareToReleaseCommServer on to the module, which must then have
			// dropped its comm server reference.
			new SDKModuleCommClientWrapper(_Module).PrepareToReleaseCommServer();
			Assert.Null(Get<ISDKCommServer>("_sdkCommServer"));
		}
	}
}
