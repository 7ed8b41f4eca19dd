/*
 * Helpers shared by the Host tests: a device folder beside the test binaries, a HostManager built
 * on it with message boxes turned off, a loop that pumps Windows Forms messages until a condition
 * holds or a timeout passes, and a shown ModuleWindow. ObservingModule is the module most tests
 * load. It records its lifecycle calls in Events and the newest value per observer attribute in
 * Last. Last is filled through OnUpdate once OnInitialized has registered a single observer on
 * Variable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CWGenericSDKModule;
using SDKTYPELIBLib;

namespace Tests.Host
{
	/// <summary>Runs modules in the host stand-in on the sample device, pumping the window's messages.</summary>
	static class HostTestSupport
	{
		/// <summary>
		/// Resolved against the application base directory, so the SampleDevice folder must be
		/// copied next to the test binaries.
		/// </summary>
		public static string SampleDevice
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleDevice"); }
		}

		public static SDKHost.HostManager NewManager(string language = "en")
		{
			return new SDKHost.HostManager(new SDKHost.Device(SampleDevice, "HART", language)) { ShowMessageBoxes = false };
		}

		/// <summary>
		/// The result is done() evaluated once more after the loop, so a condition met on the last
		/// pass still counts. Callers that only want messages to flow pass a condition that never
		/// holds and ignore the false result.
		/// </summary>
		public static bool Pump(Func<bool> done, int timeoutMs = 10000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < timeoutMs)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return done();
		}

		public static SDKHost.ModuleWindow Show(SDKHost.HostManager manager, object module, string moduleID = "TestModule", string init = "")
		{
			SDKHost.ModuleWindow window = new SDKHost.ModuleWindow(manager, module, moduleID, 1, init);
			window.Show();
			return window;
		}
	}

	/// <summary>A module as the parts write them: a CWBaseSDKControl that asks for the label module.</summary>
	public class ObservingModule : CWBaseSDKControl, IXPObserverCallback
	{
		/// <summary>
		/// Holds strings such as "initialized READY", "lock" and "unlock", in the order the
		/// overrides below were called.
		/// </summary>
		public readonly List<string> Events = new List<string>();
		public readonly Dictionary<enumSDKStdAttributeObserver, object> Last = new Dictionary<enumSDKStdAttributeObserver, object>();
		/// <summary>
		/// Must be set before the window is shown, because OnInitialized uses it both as the
		/// component name and as the observed DDI variable.
		/// </summary>
		public string Variable = "PV";

		public ObservingModule() : base(true)
		{
		}

		public new ISDKLabelModule SDKLabelModule { get { return base.SDKLabelModule; } }

		protected override void OnInitialized()
		{
			Events.Add("initialized " + CurrentState);
			// One observer covers both the value and the label attribute of Variable, and its
			// updates land in OnUpdate.
			ComponentManager.AddComponent(Variable, new CWSingleObserver(enumSDKAccessType.SDK_DDI, Variable, this, 0,
				enumSDKStdAttributeObserver.SDKObserverValue, enumSDKStdAttributeObserver.SDKObserverLabel));
		}

		protected override void OnLock() { Events.Add("lock"); }
		protected override void OnUnlock() { Events.Add("unlock"); }

		public void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			// Overwrites any earlier entry, so only the newest value per attribute is kept.
			Last[enObserver] = newValue;
		}

		public object Seen(enumSDKStdAttributeObserver attribute)
		{
			object value;
			return Last.TryGetValue(attribute, out value) ? value : null;
		}
	}
}
