using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DiagControls;
using SDKTYPELIBLib;
using STDGUITYPELIBLib;
using Tests.Host;
using WelleTro.Welnevan.SDKModule.DiagnosisModule;
using Xunit;

namespace Tests.Diag
{
	/// <summary>The diagnosis parts in the host stand-in on the sample device (diagnostic.xml, Dianav.xml, DianavLoc.xml).</summary>
	[Collection("Host")]
	public class DiagTests
	{
		/// <summary>
		/// Given to each module as its init string: online access, plus the names of the
		/// configuration file and its schema.
		/// </summary>
		const string Init = "Access=online|Configuration=diagnostic.xml|ConfigurationSchema=diagnostic_schema.xsd";

		/// <summary>
		/// Walks depth first, yielding each control before its children, so controls nested in
		/// panels and groups are found too.
		/// </summary>
		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control inner in All(child)) yield return inner;
			}
		}

		/// <summary>
		/// Single throws unless the module holds exactly one display control as a direct child.
		/// </summary>
		static CDiagDisplayControl Inner(Control module) { return module.Controls.OfType<CDiagDisplayControl>().Single(); }

		/// <summary>Ids of the shown categories, top to bottom.</summary>
		static string Shown(CDiagDisplayControl inner)
		{
			// Sorting by Top gives the order on screen, whatever order the Controls collection
			// holds.
			return string.Join(" ", inner.Controls.OfType<CDiagCategoryControl>().Where(c => c.Visible).OrderBy(c => c.Top).Select(c => c.Id));
		}

		static string Texts<T>(Control parent) where T : Control
		{
			// Only visible controls count. Their texts are joined with '|' in tree order.
			return string.Join("|", All(parent).OfType<T>().Where(c => c.Visible).Select(c => c.Text));
		}

		static bool IconEnabled(CDiagDisplayControl inner, string id)
		{
			// The category control must be unique by id and hold exactly one PictureBox named
			// 'pictureBox'. That box's Enabled state is what the panel greys.
			return All(inner.Controls.OfType<CDiagCategoryControl>().Single(c => c.Id == id)).OfType<PictureBox>().Single(p => p.Name == "pictureBox").Enabled;
		}

		static void Run(Control module, string bus, System.Action<SDKHost.ModuleWindow> test, string init = Init)
		{
			// The bus name is handed to the simulated device together with en as its language.
			SDKHost.HostManager manager = new SDKHost.HostManager(new SDKHost.Device(HostTestSupport.SampleDevice, bus, "en")) { ShowMessageBoxes = false };
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, module, "Diagnosis", init);
			// The window is closed and disposed even when an assertion inside test throws.
			try { test(window); }
			finally { window.Close(); window.Dispose(); }
		}

		[Fact]
		public void Panel_ShowsActiveCategoriesWithMessagesByPriority_HighestExpanded_DeviceValueMovesThem()
		{
			Run(new DiagControlsEHHA0.CDisplayMain(), "HART", window =>
			{
				CDiagDisplayControl inner = Inner((Control)window.ModuleObject);
				// Pump returns whether the condition became true while messages were processed,
				// and false fails the test.
				Assert.True(HostTestSupport.Pump(() => inner.Running && Shown(inner) == "F S M"));
				// hidden categories leave no gap
				List<CDiagCategoryControl> shown = inner.Controls.OfType<CDiagCategoryControl>().Where(c => c.Visible).OrderBy(c => c.Top).ToList();
				// Each shown category starts exactly where the one above it ends.
				Assert.Equal(shown[0].Bottom, shown[1].Top);
				Assert.Equal(shown[1].Bottom, shown[2].Top);
				Assert.Contains("Diagnosis", Texts<Label>(inner));
				Assert.Equal("Remedy: Check the sensor cable; replace the sensor.|Cause: The sensor does not answer.", Texts<RichTextBox>(shown[0]));
				// Only the top, highest category shows its remedy and cause. The second shows no
				// rich text at all.
				Assert.Equal("", Texts<RichTextBox>(shown[1]));

				// This status change makes F and S vanish and brings C in above M.
				window.Manager.Device.Set("device_specific_status_0", 1, 8);
				Assert.True(HostTestSupport.Pump(() => Shown(inner) == "C M"));
				// C is now the highest active category, so it heads the list.
				Assert.Equal("C", inner.GetHighestActiveCategory().Id);
				Assert.Contains("003 Simulation active", Texts<Label>(inner));

				// the message follows its configured category
				window.Manager.Device.Set("HA_DIAG_CONFIG_003", 1, 4);
				Assert.True(HostTestSupport.Pump(() => Shown(inner) == "F M"));
				window.Manager.Device.Set("device_specific_status_0", 1, 0);
				window.Manager.Device.Set("device_specific_status_1", 1, 0);
				// With both status values cleared, no message is active and only OK is shown.
				Assert.True(HostTestSupport.Pump(() => Shown(inner) == "OK"));
			});
		}

		[Fact]
		public void Panel_IconsGreyUntilEveryValueArrived_AndWhileDisconnected_ObserversRestartOnReconnect()
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager();
			// Set before the module starts, this value keeps the panel from running. Categories
			// still show, but the icons stay grey until the test changes the value below.
			manager.Device.Set("device_specific_status_1", 16, 0);
			DiagControlsEHHA0.CDisplayMain module = new DiagControlsEHHA0.CDisplayMain();
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, module, "Diagnosis", Init);
			try
			{
				CDiagDisplayControl inner = Inner(module);
				Assert.True(HostTestSupport.Pump(() => Shown(inner) == "F S M"));
				Assert.False(inner.Running);
				Assert.False(IconEnabled(inner, "F"));

				manager.Device.Set("device_specific_status_1", 16, 1);
				Assert.True(HostTestSupport.Pump(() => inner.Running && IconEnabled(inner, "F")));

				// Disconnecting greys the icons at once, with no pumping. After reconnecting,
				// Running and the enabled icon show that the observers started again.
				window.Module.OnConnectionStatusChange("HART", enumSDKConnectionState.SDK_DISCONNECTED);
				Assert.False(inner.ConnectState());
				Assert.False(IconEnabled(inner, "F"));
				window.Module.OnConnectionStatusChange("HART", enumSDKConnectionState.SDK_CONNECTED);
				Assert.True(HostTestSupport.Pump(() => inner.Running && IconEnabled(inner, "F")));
				manager.Device.Set("device_specific_status_1", 1, 0);
				// Device changes still reach the panel after the reconnection.
				Assert.True(HostTestSupport.Pump(() => Shown(inner) == "F S"));

				// the device's own connection parameter and a communication error state grey it as well
				manager.Device.Set("comm_status", 1, 0);
				// comm_status 0 greys the icons and 1 restores them. The last change greys them
				// through the status value instead.
				Assert.True(HostTestSupport.Pump(() => !IconEnabled(inner, "F")));
				manager.Device.Set("comm_status", 1, 1);
				Assert.True(HostTestSupport.Pump(() => IconEnabled(inner, "F")));
				manager.Device.Set("device_specific_status_0", 17, 8);
				Assert.True(HostTestSupport.Pump(() => !IconEnabled(inner, "F")));
			}
			finally { window.Close(); window.Dispose(); }
		}

		[Fact]
		public void Panel_LanguageSwitch_TranslatesHeaderCategoriesAndMessages()
		{
			Run(new DiagControlsEHHA0.CDisplayMain(), "HART", window =>
			{
				CDiagDisplayControl inner = Inner((Control)window.ModuleObject);
				Assert.True(HostTestSupport.Pump(() => inner.Running && Shown(inner) == "F S M"));
				// There is no pumping after the switch, so the texts are already German when
				// OnLanguageIDChange returns.
				window.Module.OnLanguageIDChange("de");
				string labels = Texts<Label>(inner);
				Assert.Contains("Diagnose", labels);
				Assert.Contains("Ausfall", labels);
				Assert.Contains("001 Sensorfehler", labels);
				Assert.Contains("Ursache: Der Sensor antwortet nicht.", Texts<RichTextBox>(inner));
			});
		}

		[Fact]
		public void Panel_StdGuiLayout_AnswersTheInnerSize()
		{
			Run(new DiagControlsEHHA0.CDisplayMain(), "HART", window =>
			{
				ISTDGUIModuleLayout layout = (ISTDGUIModuleLayout)window.ModuleObject;
				CDiagDisplayControl inner = Inner((Control)window.ModuleObject);
				int label = 0, value = 0, unit, height = 0;
				// GetDimension is polled until the reported height equals the inner control's
				// height and exceeds 96.
				Assert.True(HostTestSupport.Pump(() => { layout.GetDimension(out label, out value, out unit, out height); return inner.Running && height == inner.Height && height > 96; }));
				// The label and value widths split the inner width less 26. They differ by at most
				// one, with value taking the odd pixel.
				Assert.Equal(inner.Width - 26, label + value);
				Assert.True(value - label <= 1 && value >= label);
				((Control)window.ModuleObject).Dock = DockStyle.None;
				layout.SetLayout(100, 150, 0);
				Assert.Equal(276, ((Control)window.ModuleObject).Width);
			});
		}

		[Fact]
		public void Header_ShowsStatusTextAndIconOfTheHighestActiveCategory()
		{
			Run(new CDiagHeaderGeneric(), "HART", window =>
			{
				Control header = (Control)window.ModuleObject;
				TextBox category = All(header).OfType<TextBox>().Single();
				// The header starts in the failure state that the sample device holds at start.
				Assert.True(HostTestSupport.Pump(() => category.Text == "Failure"));
				Assert.Equal("Device status", All(header).OfType<LinkLabel>().Single().Text);
				Assert.NotNull(All(header).OfType<PictureBox>().Single().Image);
				window.Manager.Device.Set("device_specific_status_0", 1, 0);
				window.Manager.Device.Set("device_specific_status_1", 1, 0);
				// Once both status values are cleared, the header shows 'Device OK'.
				Assert.True(HostTestSupport.Pump(() => category.Text == "Device OK"));
			});
		}

		static LayoutControlGroup Group(LayoutControlGroup parent, string text)
		{
			// Only direct child groups are searched, and Single fails on a missing or repeated
			// caption.
			return parent.Items.OfType<LayoutControlGroup>().Single(g => g.Text == text);
		}

		[Fact]
		public void LanguageTextKeepsAnEscapedSeparator()
		{
			// LangText is private and static, so reflection is used. In '|en|Terminals
			// 1||2|de|Klemmen 1||2' the doubled '|' stays a literal '|' in the en text.
			MethodInfo langText = typeof(CDiagDisplayControl).GetMethod("LangText", BindingFlags.NonPublic | BindingFlags.Static);
			Assert.Equal("Terminals 1|2", (string)langText.Invoke(null, new object[] { "|en|Terminals 1||2|de|Klemmen 1||2", "en" }));
		}

		[Fact]
		public void DiagnosticXmlBreakingTheSchemaIsRefused()
		{
			string good = Path.Combine(HostTestSupport.SampleDevice, "diagnostic.xml");
			string bad = Path.Combine(Path.GetTempPath(), "diagnostic_unknownElement.xml");
			// An unknown element inside CONTROL must fail validation. The bad copy goes to the
			// temp path so the sample stays intact.
			File.WriteAllText(bad, File.ReadAllText(good).Replace("<CONTROL>", "<CONTROL><UNKNOWN/>"));
			MethodInfo read = typeof(CDiagnosticData).GetMethod("ReadAndValidateXML", BindingFlags.NonPublic | BindingFlags.Instance);
			// The third argument is the out document and the fourth a logger.
			object[] args = { bad, Path.Combine(HostTestSupport.SampleDevice, "diagnostic_schema.xsd"), null, new CLogger() };
			Assert.False((bool)read.Invoke(new CDiagnosticData(), args));
			args[0] = good;
			Assert.True((bool)read.Invoke(new CDiagnosticData(), args));
			File.Delete(bad);
		}

		[Fact]
		public void DiagnosisModule_Hart_GroupsActiveBitsUnderNE107GroupsWithRemedy()
		{
			Run(new DiagnosisModule(), "HART", window =>
			{
				TabControl tabs = All((Control)window.ModuleObject).OfType<TabControl>().Single();
				// The first item of the layout root on the first tab holds the category groups
				// that the messages are sorted into.
				LayoutControlGroup diag = (LayoutControlGroup)All(tabs.TabPages[0]).OfType<LayoutControl>().Single().Root.Items[0];
				Assert.True(HostTestSupport.Pump(() => Group(diag, "Failure").Count == 1));
				Assert.Equal("Errors / Messages", tabs.TabPages[0].Text);
				Assert.Equal(new[] { "Errors / Messages", "Diagnosis configuration", "Diagnosis configuration (expert)" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
				LayoutControlGroup item = Group(Group(diag, "Failure"), "001 Sensor failure");
				// Each message is a group titled with its text, and its first item shows the
				// remedy.
				Assert.Equal("Remedy: Check the sensor cable; replace the sensor.", ((LayoutControlItem)item.Items[0]).Control.Text);
				Assert.Equal("011 Calibration overdue", ((LayoutControlGroup)Group(diag, "Maintenance request").Items[0]).Text);
				// A caption shows only while its group holds messages. Good stays hidden while
				// errors are active, and once both status values are cleared it shows expanded
				// while the emptied Failure group hides its caption.
				Assert.True(Group(diag, "Out of specification").TextVisible);
				Assert.False(Group(diag, "Good").TextVisible);

				window.Manager.Device.Set("device_specific_status_0", 1, 0);
				window.Manager.Device.Set("device_specific_status_1", 1, 0);
				Assert.True(HostTestSupport.Pump(() => Group(diag, "Good").TextVisible && Group(diag, "Good").Expanded));
				Assert.Equal(0, Group(diag, "Failure").Count);
				Assert.False(Group(diag, "Failure").TextVisible);
			});
		}

		[Fact]
		public void DiagnosisModule_Profibus_ConfigurationChangeIsWrittenToTheDeviceAndRegroups()
		{
			Run(new DiagnosisModule(), "PROFIBUS", window =>
			{
				TabControl tabs = All((Control)window.ModuleObject).OfType<TabControl>().Single();
				LayoutControlGroup diag = (LayoutControlGroup)All(tabs.TabPages[0]).OfType<LayoutControl>().Single().Root.Items[0];
				Assert.True(HostTestSupport.Pump(() => Group(diag, "Failure").Count == 1 && Group(diag, "Function check").Count == 1));
				// The configuration tab lists one item per configurable message, by label. The
				// expert tab holds two items.
				Assert.Equal(new[] { "101 Electronics failure", "102 Sensor break", "103 Process value out of range" },
					All(tabs.TabPages[1]).OfType<ConfigurationItem>().Select(c => c.Label));
				Assert.Equal(2, All(tabs.TabPages[2]).OfType<ConfigurationItem>().Count());

				ConfigurationItem item = All(tabs.TabPages[1]).OfType<ConfigurationItem>().First();
				ComboBox category = All(item).OfType<ComboBox>().First();
				Assert.Equal("Failure", category.Text);
				Assert.Equal("Bad", All(item).OfType<ComboBox>().Last().Text);
				// Choosing a new category writes it to the device at once, with no pumping before
				// the read. Regrouping on the first tab follows only after messages are processed.
				category.SelectedIndex = category.FindStringExact("Function check");

				Assert.Equal(3, window.Manager.Device.Get("PB_DIAG_EVENT_101_DIAG", 1));
				Assert.True(HostTestSupport.Pump(() => Group(diag, "Function check").Count == 2 && Group(diag, "Failure").Count == 0));
				Assert.Equal(3, item.GetStatusDiagIndex);
			});
		}
	}
}
