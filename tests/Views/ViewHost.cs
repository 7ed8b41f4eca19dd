using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SDKHost;

namespace Tests.Views
{
	/// <summary>Runs a view module in the host stand-in on the sample device, in this process.</summary>
	internal sealed class ViewHost : IDisposable
	{
		public readonly HostManager Manager;
		public readonly ModuleWindow Window;

		public ViewHost(object module, string initString, HostManager manager = null)
		{
			Manager = manager ?? new HostManager(new Device(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleDevice"), "HART", "en")) { ShowMessageBoxes = false };
			Window = new ModuleWindow(Manager, module, module.GetType().Name, 1, initString);
			Window.Show();
		}

		public Device Device { get { return Manager.Device; } }

		/// <summary>Runs the message loop until the condition holds (or fails after 10 s).</summary>
		public static void Pump(Func<bool> until, string what)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!until())
			{
				if (watch.ElapsedMilliseconds > 10000)
					throw new TimeoutException("waited for " + what);
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		public void Dispose()
		{
			Window.Close();
			Window.Dispose();
		}
	}
}
