// Stand-in for the SDK host's module frame: creates a module, drives it the way the host does
// (language, connection, Initialize, the standard GUI layout, QueryDisconnect/Disconnect) and shows
// its control.
using System;
using System.Drawing;
using System.Windows.Forms;
using CWBASEINTERFACESLib;
using SDKTYPELIBLib;
using STDGUITYPELIBLib;

namespace SDKHost
{
	public class ModuleWindow : Form, ISTDGUIModuleLayoutCB
	{
		private readonly HostManager _Manager;
		private readonly string _ModuleID;
		private readonly int _FunctionID;
		private readonly string _InitString;
		private bool _Started;
		private bool _Stopped;

		/// <summary>Raised after the module is initialised and laid out.</summary>
		public event EventHandler Started;

		/// <summary>The module object as created (usually the control).</summary>
		public object ModuleObject { get; private set; }

		/// <summary>The module's ISDKModule, taken through ISDKModuleProvider where offered.</summary>
		public ISDKModule Module { get; private set; }

		public HostManager Manager { get { return _Manager; } }
		public string ModuleID { get { return _ModuleID; } }

		public ModuleWindow(HostManager manager, object module, string moduleID, int functionID, string initString)
		{
			_Manager = manager;
			_ModuleID = moduleID;
			_FunctionID = functionID;
			_InitString = initString;
			ModuleObject = module;

			ISDKModuleProvider provider = module as ISDKModuleProvider;
			Module = (provider != null ? provider.GetSDKModuleInterface() as ISDKModule : null) ?? module as ISDKModule;
			if (Module == null)
				throw new ArgumentException(module.GetType().FullName + " is not an SDK module");

			Text = moduleID + " - " + module.GetType().FullName + " - " + manager.DataPath;
			Control control = module as Control;
			if (control != null)
			{
				Size size = control.Size;
				ClientSize = new Size(Math.Max(size.Width, 400), Math.Max(size.Height, 300));
				control.Dock = DockStyle.Fill;
				Controls.Add(control);
			}
			if (_Manager.Invoker == null)
				_Manager.Invoker = this;
			_Manager.ModuleDestroyRequested += Manager_ModuleDestroyRequested;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Start();
		}

		/// <summary>Drives the module in the host's order; called once the window has its handle.</summary>
		public void Start()
		{
			if (_Started)
				return;
			_Started = true;
			CreateControl();

			Module.OnLanguageIDChange(_Manager.LanguageIdentifier);
			Module.OnConnectionStatusChange(_Manager.Bus, _Manager.ConnectionState);
			Module.Initialize(_ModuleID, _FunctionID, _InitString, _Manager);

			ISTDGUIModuleLayout layout = ModuleObject as ISTDGUIModuleLayout;
			if (layout != null)
			{
				layout.SetLayoutCallback(this);
				((ISTDGUIModuleLayoutCB)this).Layout();
			}

			if (Started != null)
				Started(this, EventArgs.Empty);
		}

		/// <summary>Asks the module to disconnect and disconnects it; then the window may close.</summary>
		public void Stop()
		{
			if (!_Started || _Stopped)
				return;
			_Stopped = true;
			_Manager.ModuleDestroyRequested -= Manager_ModuleDestroyRequested;

			ISTDGUIModuleLayout layout = ModuleObject as ISTDGUIModuleLayout;
			if (layout != null)
				layout.ReleaseLayout();

			enumSDKQueryDisconnectResult result = Module.QueryDisconnect();
			Console.Error.WriteLine("SDKHost: " + _ModuleID + " QueryDisconnect: " + result);
			Module.Disconnect();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			Stop();
			base.OnFormClosing(e);
		}

		private void Manager_ModuleDestroyRequested(string moduleID)
		{
			if (moduleID == _ModuleID)
			{
				Console.Error.WriteLine("SDKHost: destroying module " + moduleID);
				Close();
			}
		}

		#region ISTDGUIModuleLayoutCB
		/// <summary>The module asks for a new layout: give it the widths it asked for.</summary>
		void ISTDGUIModuleLayoutCB.Layout()
		{
			ISTDGUIModuleLayout layout = ModuleObject as ISTDGUIModuleLayout;
			if (layout == null || _Stopped)
				return;
			int label, value, unit, height;
			layout.GetDimension(out label, out value, out unit, out height);
			layout.SetLayout(label, value, unit);
			if (height > ClientSize.Height)
				ClientSize = new Size(ClientSize.Width, height);
		}

		void ISTDGUIModuleLayoutCB.ReleaseLayout()
		{
		}
		#endregion
	}
}
