/*
 * Tests ObserveModule against an in-memory Device that acts as SDK manager, DD information, object
 * id and object observer, and creates one Observer per GetStdAttributeObserver call. Start creates
 * the control, sets English and a connected PROFIBUS state, calls Initialize, and records the
 * module so Dispose can dispose it after the test. Tests push values with Device.Set and pump
 * messages until the curve has its points. The host test uses HostManager on the sample device
 * instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SDKTYPELIBLib;
using Solvonex.Classes;
using WelleTro.Welnevan.SDKModule.ObserveModule;
using Xunit;

namespace Tests.Observe
{
    public class ObserveModuleTests : IDisposable
    {
        // The modules a test started; disposed after it, so that no curve's update timer still runs
        // when the runner unloads the tests (Mono can hang aborting a timer thread that is busy).
        readonly List<ObserveModule> _Started = new List<ObserveModule>();

        public void Dispose()
        {
            foreach (ObserveModule module in _Started) module.Dispose();
        }

        // The device: observers by variable name and attribute; Set calls the attached callbacks with their cookie.
        class Observer : ISDKObserver
        {
            /// <summary>
            /// Name and Attribute identify what the module observes. Cookie and Callback are what
            /// Attach received.
            /// </summary>
            public string Name; public enumSDKStdAttributeObserver Attribute; public int Cookie; public ISDKObserverCallback Callback;
            public bool Enabled, Detached;
            /// <summary>
            /// The handle is the cookie plus 1000, for example 1007 for cookie 7. Enable, Disable
            /// and Detach assert they get that same handle back, so passing a wrong handle fails
            /// the test.
            /// </summary>
            public int Attach(int lCookie, ISDKObserverCallback pCallback) { Cookie = lCookie; Callback = pCallback; return lCookie + 1000; }
            public void Enable(int hHandle) { Assert.Equal(Cookie + 1000, hHandle); Enabled = true; }
            public void Disable(int hHandle) { Assert.Equal(Cookie + 1000, hHandle); Enabled = false; }
            public void Detach(int hHandle) { Assert.Equal(Cookie + 1000, hHandle); Detached = true; }
        }

        class Device : ISDKManager, ISDKDDInformation, ISDKDDObjectID, ISDKObjectObserver
        {
            /// <summary>
            /// GetObjectID gives each new Device this same list, so observers created through any
            /// object id land in the one list the tests inspect.
            /// </summary>
            public List<Observer> Observers = new List<Observer>();
            /// <summary>
            /// The object name of a Device made by GetObjectID; it is null on the root device.
            /// </summary>
            string name;
            /// <summary>
            /// Resolved beside the test assembly, so TestData/Observe must be copied with the
            /// binaries.
            /// </summary>
            public string DataPath { get { return Path.Combine(Path.GetDirectoryName(typeof(Device).Assembly.Location), "TestData", "Observe"); } }
            public string LanguageIdentifier { get { return "en"; } }
            public ISDKDDProcessing DDProcessing { get { return null; } }
            public ISDKDDInformation DDInformation { get { return this; } }
            public void RequestModule(string bstrModuleName, ISDKAsyncStatus pStatus) { }
            public void DestroyModule(string bstrModuleID) { }
            public ISDKCommServer CreateCommunicationObject() { return null; }
            public ISDKDDObjectID GetObjectID(enumSDKAccessType enAccess, string bstrObject) { return new Device { name = bstrObject, Observers = Observers }; }
            /// <summary>
            /// Works only with ids made by GetObjectID, since it casts them back to Device.
            /// </summary>
            public ISDKObjectObserver GetObjectObserver(ISDKDDObjectID pObjectID) { return (Device)pObjectID; }
            public ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver enAttribute)
            {
                Observer observer = new Observer { Name = name, Attribute = enAttribute };
                Observers.Add(observer);
                return observer;
            }
            public void Set(string variable, enumSDKStdAttributeObserver attribute, object value)
            {
                // ToList copies the matches first, so a callback that adds observers does not
                // break the enumeration. Disabled observers receive nothing, and a variable that
                // nobody observes is ignored.
                foreach (Observer o in Observers.Where(o => o.Name == variable && o.Attribute == attribute && o.Enabled).ToList()) o.Callback.Update(o.Cookie, value);
            }
        }

        ObserveModule Start(Device device)
        {
            ObserveModule module = new ObserveModule();
            _Started.Add(module);
            module.CreateControl();
            module.OnLanguageIDChange("en");
            module.OnConnectionStatusChange("PROFIBUS", enumSDKConnectionState.SDK_CONNECTED);
            module.Initialize("observe", 0, "", device);
            return module;
        }

        static IEnumerable<Control> All(Control parent)
        {
            // Walks the whole control tree depth-first, yielding each child before its own
            // children.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }

        static void Pump(Func<bool> done)
        {
            // Gives up silently after five seconds, so a timeout shows up as a failed assertion on
            // the value that follows.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        [Fact]
        public void Initialize_BuildsOneTabPerMenuWithPlotBarsAxesCurvesAndAIPanel()
        {
            Device device = new Device();
            ObserveModule module = Start(device);
            TabPage[] tabs = All(module).OfType<TabPage>().ToArray();
            Assert.Equal(new[] { "AI 1", "Temperature" }, tabs.Select(t => t.Text).ToArray());

            LiveCurvePlotControl plot = All(tabs[0]).OfType<LiveCurvePlotControl>().Single();
            Assert.Equal(2, plot.YAxes.Count);
            Assert.Equal(2, plot.Channels.Count);
            Assert.Equal(2, All(tabs[0]).OfType<BarGraphControl>().Count());
            Assert.Single(All(tabs[0]).OfType<AIParameters>());
            Assert.Equal(1, All(tabs[1]).OfType<LiveCurvePlotControl>().Single().Channels.Count);
            Assert.Empty(All(tabs[1]).OfType<AIParameters>());
            // only the first tab observes
            Assert.Contains(device.Observers, o => o.Name == "AI1_Mode" && o.Enabled);
            Assert.DoesNotContain(device.Observers, o => o.Name == "T");
        }

        [Fact]
        public void ObservedValues_MoveBarGraphAndAddCurvePoints_UnitAndRangeSetAxis()
        {
            Device device = new Device();
            ObserveModule module = Start(device);
            BarGraphControl bar = All(module).OfType<BarGraphControl>().First();
            LiveCurvePlotControl plot = All(module).OfType<LiveCurvePlotControl>().First();
            PlotChannelTrace curve = plot.Channels[0];

            device.Set("PV", enumSDKStdAttributeObserver.SDKA_OBSERVE_LABEL, "PV");
            // Enum labels arrive as value:label strings, so unit value 2 is shown as psi.
            device.Set("PV_Unit", enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, new[] { "1:bar", "2:psi" });
            device.Set("PV_Unit", enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, 2);
            device.Set("PV_Min", enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, 0.0);
            device.Set("PV_Max", enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, 8.0);
            // Status 128 maps to the label good, which the bar is expected to show as Good.
            device.Set("PV_Status", enumSDKStdAttributeObserver.SDKA_OBSERVE_ENUM_ITEM_LABEL, new[] { "128:good" });
            device.Set("PV_Status", enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, 128);
            device.Set("PV", enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, 2.0);
            // Each PV value adds one point to the first curve, and waiting for the point count
            // makes sure the update was handled.
            Pump(() => curve.GetPoints().Length == 1);
            // With the range 0 to 8, a value of 2 fills 2 / 8 = 0.25 of the bar, and 6 later fills
            // 0.75.
            Assert.Equal(0.25, bar.BarFraction);
            Assert.Equal("psi", bar.UnitText);
            Assert.Equal("Good", bar.StatusText);
            // The axis title is expected to read Pressure with the unit in brackets, and the range
            // 0 to 8 to become the axis limits.
            Assert.Equal("Pressure [psi]", plot.YAxes[0].Title.Text);
            Assert.Equal(0.0, plot.YAxes[0].Min);
            Assert.Equal(8.0, plot.YAxes[0].Max);

            device.Set("PV", enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE, 6.0);
            Pump(() => curve.GetPoints().Length == 2);
            Assert.Equal(0.75, bar.BarFraction);
            Assert.Equal(6.0, curve.GetPoints()[1].Y);
        }

        [Fact]
        public void InTheHostOnHart_SampleDeviceStatusShowsItsLabel()
        {
            SDKHost.HostManager manager = Tests.Host.HostTestSupport.NewManager();
            ObserveModule module = new ObserveModule();
            _Started.Add(module);
            SDKHost.ModuleWindow window = Tests.Host.HostTestSupport.Show(manager, module, "Observe");
            // Yields the status text of the first bar graph, or null while no bar graph exists.
            Func<string> status = () => All(module).OfType<BarGraphControl>().Select(b => b.StatusText).FirstOrDefault();
            Assert.True(Tests.Host.HostTestSupport.Pump(() => status() == "Good"));

            // Changes the device's status variable, after which the status label is expected to
            // read Bad.
            manager.Device.Command("set PRESSURE_STATUS 2");
            Assert.True(Tests.Host.HostTestSupport.Pump(() => status() == "Bad"));
            window.Close();
        }

        [Fact]
        public void TabSwitch_StartsThatTabsObservers_DisconnectStopsThem()
        {
            Device device = new Device();
            ObserveModule module = Start(device);
            // Selecting the second tab is expected to create and enable the value observer of T,
            // which did not exist after Start.
            All(module).OfType<DevExpress.XtraTab.XtraTabControl>().Single().SelectedTabPageIndex = 1;
            Assert.Contains(device.Observers, o => o.Name == "T" && o.Attribute == enumSDKStdAttributeObserver.SDKA_OBSERVE_VALUE && o.Enabled);

            module.Disconnect();
            // After Disconnect every observer, from both tabs, must be disabled and detached.
            Assert.All(device.Observers, o => Assert.True(!o.Enabled && o.Detached));
        }
    }
}
