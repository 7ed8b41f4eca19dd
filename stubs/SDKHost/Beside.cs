// Stand-in for the SDK host showing two modules of one device side by side (added for the parameter views
// 014/017): `SDKHost <Class> [init] --beside <Namespace.Class> [--beside-init <init string>]` starts the second
// module in its own window on the same manager and device, so what one writes the other observes.
using System.Drawing;
using System.Windows.Forms;

namespace SDKHost
{
	public static partial class Program
	{
		static partial void OnWindowCreated(ModuleWindow window, HostOptions options)
		{
			string className;
			if (!options.Extra.TryGetValue("beside", out className))
				return;
			string init;
			options.Extra.TryGetValue("beside-init", out init);
			ModuleWindow beside = new ModuleWindow(window.Manager, CreateModule(className), className, options.FunctionID, init ?? "");
			beside.StartPosition = FormStartPosition.Manual;
			window.Shown += delegate
			{
				beside.Location = new Point(window.Right, window.Top);
				beside.Show(window);
			};
		}
	}
}
