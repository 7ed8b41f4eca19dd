/*
 * Tests CWBaseSDKControl and the observers built on it. The cases cover how the init string is
 * parsed into parameters and how Initialize requests the label module and reaches READY. They also
 * cover how WriteValue drives the host's menu calls and how lock observers reach the OnLock and
 * OnUnlock hooks. A control that already has a handle only reaches READY through its message loop.
 * CWComponentManager delivers host and label module values to callbacks, again after a language
 * change. Module logs its hook calls and Cb logs both kinds of callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using Xunit;
using State = CWGenericSDKModule.CWBaseSDKControl.MODULE_STATE;

namespace Tests.Core
{
	[Collection("Core")]
	public class GenericSDKModuleTests
	{
		class Module : CWBaseSDKControl
		{
			public readonly List<string> Calls = new List<string>();
			public Module() : base(true) { }
			/// <summary>
			/// Logs the state and whether the label module is set, both taken at the moment the
			/// hook runs.
			/// </summary>
			protected override void OnInitialized() => Calls.Add("init " + CurrentState + " " + (SDKLabelModule != null));
			protected override void OnLock() => Calls.Add("lock");
			protected override void OnUnlock() => Calls.Add("unlock");
		}

		class Cb : IXPObserverCallback, IXPLabelModuleObserverCallback
		{
			public readonly List<string> Got = new List<string>();
			public void OnUpdate(int i, enumSDKStdAttributeObserver o, object v) => Got.Add(i + " " + (int)o + " " + v);
			public void OnUpdate(int i, enumLabelModuleObserverType o, object v) => Got.Add(i + " L" + (int)o + " " + v);
		}

		[Fact]
		public void InitString_GivesParametersByUppercasedKey()
		{
			var c = new CWBaseSDKControl();
			// A doubled '|' inside a value stands for a literal '|', so 'Two=b||c' gives 'b|c' and
			// the trailing 'x||' gives 'x|'. 'empty=' gives an empty string, not null.
			c.Initialize("m", 1, "Key=a|Two=b||c|empty=|Last=x||", new FakeHost());
			// Lookups ignore case, so 'key' finds 'Key'. A key that was never given returns null.
			Assert.Equal("a", c.GetInitParameter("key"));
			Assert.Equal("b|c", c.GetInitParameter("TWO"));
			Assert.Equal("", c.GetInitParameter("Empty"));
			Assert.Equal("x|", c.GetInitParameter("last"));
			Assert.Null(c.GetInitParameter("none"));
		}

		[Fact]
		public void InitString_RepeatedKey_KeepsTheParametersAfterIt()
		{
			var c = new CWBaseSDKControl();
			// The same key given twice in different case must not stop parsing. Only the parameter
			// after it is checked.
			c.Initialize("m", 1, "Key=a|key=b|Next=c", new FakeHost());
			Assert.Equal("c", c.GetInitParameter("Next"));
		}

		[Fact]
		public void Initialize_WithLabelModule_GoesReady_WriteValueRunsMenu_LockObserversWork()
		{
			var host = new FakeHost();
			host.LabelModule = FakeHost.NewLabelModule(host);
			var m = new Module();
			// The control was never created, and READY holds as soon as Initialize returns, with
			// the init hook already called once.
			m.Initialize("Mod", 1, "", host);
			Assert.Equal(State.READY, m.CurrentState);
			Assert.Equal(new[] { "init READY True" }, m.Calls);
			Assert.Contains("Request LabelModule", host.Log);

			host.Log.Clear();
			// One WriteValue walks the whole menu sequence on the host: start the menu, enter the
			// object, execute it with the value, exit the object, exit the menu.
			Assert.True(m.WriteValue(enumSDKAccessType.SDK_DDI, "M", "V", 5));
			Assert.Equal(new[] { "StartMenu M", "EnterMenuObject M V", "ExecuteMenuObject M V 5", "ExitMenuObject M V", "ExitMenu M" }, host.Log);

			// user level and data set lock come through the observers attached at READY (gap 2b2)
			host.Fire("__DDC__FDTUserLevel", enumSDKStdAttributeObserver.SDK_STD_ACTUAL_VALUE, 2);
			host.Fire("__DDC__DATASETLOCKSTATE", enumSDKStdAttributeObserver.SDK_STD_ACTUAL_VALUE, 1);
			// The user level push leads to OnUnlock and the lock state push to OnLock, in the
			// order they were fired.
			Assert.Equal(new[] { "init READY True", "unlock", "lock" }, m.Calls);
		}

		// A created control gets the label module's answer on its own thread (BeginInvoke).
		[Fact]
		public void Initialize_OnCreatedControl_GoesReadyThroughItsMessageLoop()
		{
			var host = new FakeHost();
			host.LabelModule = FakeHost.NewLabelModule(host);
			var m = new Module();
			m.CreateControl();
			m.Initialize("Mod", 1, "", host);
			// Until messages are processed the control waits for the label module. DoEvents runs
			// the queued call that moves it to READY.
			Assert.Equal(State.WAIT_FOR_LABELMODULE, m.CurrentState);
			Application.DoEvents();
			Assert.Equal(State.READY, m.CurrentState);
		}

		[Fact]
		public void Observers_DeliverHostAndLabelModuleUpdates()
		{
			var host = new FakeHost();
			var mgr = new CWComponentManager();
			// The manager gets the host, a label module on the same host and the start language.
			mgr.Initialize(host, FakeHost.NewLabelModule(host), "en");
			var cb = new Cb();
			mgr.AddComponent("s", new CWSingleObserver(enumSDKAccessType.SDK_DDI, "P1", cb, 7,
				enumSDKStdAttributeObserver.SDKObserverValue, enumSDKStdAttributeObserver.SDKObserverLabel));
			host.Fire("P1", enumSDKStdAttributeObserver.SDKObserverValue, 42);
			// Attaching already pushes the label with cookie 7. Firing the value then delivers 42.
			Assert.Equal(new[] { "7 11 Pressure", "7 1 42" }, cb.Got);

			cb.Got.Clear();
			mgr.AddComponent("l", new CWLabelModuleObserver(enumSDKAccessType.SDK_DDI, "GLOBAL", "P1", cb, 3,
				enumLabelModuleObserverType.Label, enumLabelModuleObserverType.Tooltip, enumLabelModuleObserverType.EnumItemList));
			// Label module pushes may arrive in any order, so the results are sorted ordinally
			// before comparing.
			Assert.Equal(new[] { "3 L0 Pressure", "3 L2 1=On|2=Off", "3 L3 Pressure tip" }, cb.Got.OrderBy(x => x, StringComparer.Ordinal));

			cb.Got.Clear();
			// The language change pushes all three label module values again, plus the single
			// observer's label. Only the label texts turn German, while the tooltip and the list
			// stay as they were.
			mgr.OnLanguageIDChange("de");
			Assert.Equal(new[] { "3 L0 Druck", "3 L2 1=On|2=Off", "3 L3 Pressure tip", "7 11 Druck" }, cb.Got.OrderBy(x => x, StringComparer.Ordinal));
		}
	}
}
