/*
 * Loads ObservingModule into a HostManager on the sample device and drives the device through its
 * Command text. The tests check initialization order, reactions to the lock state and user level,
 * labels that depend on the language, the structure module's menu tree, and a write by one module
 * reaching another. Each test pumps messages until the expected event or value arrives and closes
 * its windows at the end.
 */
using System.Linq;
using SDKSTRUCTURELib;
using SDKTYPELIBLib;
using Xunit;

namespace Tests.Host
{
	/// <summary>Modules (001) driven by the host stand-in on the sample device.</summary>
	[Collection("Host")]
	public class ModuleHostTests
	{
		[Fact]
		public void ModuleIsInitializedAfterTheLabelModuleAnswersAndFollowsLockAndUserLevel()
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager();
			ObservingModule module = new ObservingModule();
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, module);

			// Pumps until the first unlock. By then the initialized entry must still be first, so
			// initialization ran before any lock state was reported.
			Assert.True(HostTestSupport.Pump(() => module.Events.Contains("unlock")));
			Assert.Equal("initialized READY", module.Events[0]);
			Assert.NotNull(module.SDKLabelModule);

			module.Events.Clear();
			manager.Device.Command("set __DDC__DATASETLOCKSTATE 1");
			Assert.True(HostTestSupport.Pump(() => module.Events.Contains("lock")));
			manager.Device.Command("set __DDC__DATASETLOCKSTATE 0");
			Assert.True(HostTestSupport.Pump(() => module.Events.Contains("unlock")));
			module.Events.Clear();
			// A user level of 0 is expected to lock the module just as the dataset lock does.
			manager.Device.Command("set __DDC__FDTUserLevel 0");
			Assert.True(HostTestSupport.Pump(() => module.Events.Contains("lock")));
			window.Close();
		}

		[Fact]
		public void LabelsFollowTheLanguageAndTheDevicesLabelReference()
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager("de");
			ObservingModule module = new ObservingModule();
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, module);

			Assert.True(HostTestSupport.Pump(() => "Druck".Equals(module.Seen(enumSDKStdAttributeObserver.SDKObserverLabel))));
			// Changing the label reference of PV must push a new label, in the current language,
			// to the existing observer.
			manager.Device.Command("set PV.label PV_LEVEL");
			Assert.True(HostTestSupport.Pump(() => "Füllstand".Equals(module.Seen(enumSDKStdAttributeObserver.SDKObserverLabel))));
			window.Close();
		}

		[Fact]
		public void StructureModuleGivesTheDevicesMenus()
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager();
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, new ObservingModule());
			// The host fills Result on this status object when it answers, and the pump waits for
			// that.
			CWGenericSDKModule.CWBaseAsyncStatus status = new CWGenericSDKModule.CWBaseAsyncStatus(0, null);
			manager.RequestModule("StructureModule", status);
			Assert.True(HostTestSupport.Pump(() => status.Result != null));

			bool online;
			IStructureModules modules = ((IStructure)status.Result).GetModulesForFunctionId(1, out online);
			// Single fails the test unless function id 1 yields exactly one structure module.
			IStructureModule standard = modules.Cast<IStructureModule>().Single();
			IStructureMenu setup = standard.GetMenu("menuSetup");
			Assert.True(online);
			Assert.Equal(new[] { "TAG", "PV_UNIT", "DAMPING", "methReset", "menuDisplay" },
				setup.MenuItems.Cast<IStructureMenuItem>().Select(item => item.Name).ToArray());
			window.Close();
		}

		[Fact]
		public void WriteValueChangesTheDeviceAndItsObserversHearIt()
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager();
			ObservingModule writer = new ObservingModule { Variable = "DAMPING" };
			ObservingModule reader = new ObservingModule { Variable = "DAMPING" };
			SDKHost.ModuleWindow writerWindow = HostTestSupport.Show(manager, writer, "Writer");
			SDKHost.ModuleWindow readerWindow = HostTestSupport.Show(manager, reader, "Reader");
			// The reader first waits for DAMPING's initial value of 2.5. Values arrive boxed as
			// float, so the comparisons use float literals.
			Assert.True(HostTestSupport.Pump(() => 2.5f.Equals(reader.Seen(enumSDKStdAttributeObserver.SDKObserverValue))));

			// The value is written as a double, but the device stores it and the other module's
			// observer sees it as a float.
			Assert.True(writer.WriteValue(enumSDKAccessType.SDK_DDI, "menuSetup", "DAMPING", 4.0));
			Assert.Equal(4.0f, manager.Device.Get("DAMPING", SDKHost.Device.ValueAttribute));
			Assert.True(HostTestSupport.Pump(() => 4.0f.Equals(reader.Seen(enumSDKStdAttributeObserver.SDKObserverValue))));
			writerWindow.Close();
			readerWindow.Close();
		}
	}
}
