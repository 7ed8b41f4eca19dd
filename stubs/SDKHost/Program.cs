// Stand-in for the SDK host program (the SDK manager that starts modules over COM): the start of every module.
//
//   SDKHost <Namespace.Class> [init string] [--device <folder>] [--bus HART|PROFIBUS] [--lang en|de]
//           [--module-id <id>] [--function-id <n>] [--offline]
//   SDKHost --register <assembly>     plays regasm: writes HKCR\CLSID\{guid} and calls [ComRegisterFunction]
//   SDKHost --unregister <assembly>   calls [ComUnregisterFunction] and removes what is left of the keys
//
// While a module runs, lines "set VAR VALUE" (or "set VAR.attribute VALUE", see Device.cs) on standard
// input change the device, and the module's observers hear it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SDKTYPELIBLib;

namespace SDKHost
{
	public partial class HostOptions
	{
		public string ClassName;
		public string InitString = "";
		public string DeviceFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleDevice");
		public string Bus = "HART";
		public string Language = "en";
		public string ModuleID;
		public int FunctionID = 1;
		/// <summary>--offline: the host reports the device as not connected.</summary>
		public enumSDKConnectionState ConnectionState = enumSDKConnectionState.SDK_CONNECTED;
		/// <summary>Other "--name value" options, for host extensions.</summary>
		public Dictionary<string, string> Extra = new Dictionary<string, string>();
	}

	public static partial class Program
	{
		/// <summary>Host extensions (new files) may hook the window before it runs.</summary>
		static partial void OnWindowCreated(ModuleWindow window, HostOptions options);

		[STAThread]
		public static int Main(string[] args)
		{
			try
			{
				if (args.Length == 2 && (args[0] == "--register" || args[0] == "--unregister"))
					return Registrar.Run(args[1], args[0] == "--register", Console.Out);

				HostOptions options = Parse(args);
				if (options == null)
				{
					Console.Error.WriteLine("usage: SDKHost <Namespace.Class> [init string] [--device <folder>] [--bus HART|PROFIBUS] [--lang en|de] [--module-id <id>] [--function-id <n>] [--offline]");
					Console.Error.WriteLine("       SDKHost --register|--unregister <assembly>");
					return 2;
				}
				if (options.Extra.ContainsKey("print"))
					return Print(options);
				if (options.Extra.ContainsKey("print-settings"))
					return PrintSettings(options);

				Application.EnableVisualStyles();
				HostManager manager = new HostManager(new Device(options.DeviceFolder, options.Bus, options.Language)) { ConnectionState = options.ConnectionState };
				ModuleWindow window = new ModuleWindow(manager, CreateModule(options.ClassName), options.ModuleID, options.FunctionID, options.InitString);
				OnWindowCreated(window, options);
				StartConsole(manager.Device);
				Application.Run(window);
				manager.Release();
				return 0;
			}
			catch (Exception exc)
			{
				Console.Error.WriteLine("SDKHost: " + exc);
				return 1;
			}
		}

		public static HostOptions Parse(string[] args)
		{
			HostOptions options = new HostOptions();
			List<string> positional = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--offline")
					options.ConnectionState = enumSDKConnectionState.SDK_DISCONNECTED;
				else if (args[i].StartsWith("--") && i + 1 < args.Length)
				{
					string value = args[++i];
					switch (args[i - 1])
					{
						case "--device": options.DeviceFolder = value; break;
						case "--bus": options.Bus = value; break;
						case "--lang": options.Language = value; break;
						case "--module-id": options.ModuleID = value; break;
						case "--function-id": options.FunctionID = int.Parse(value); break;
						default: options.Extra[args[i - 1].Substring(2)] = value; break;
					}
				}
				else
					positional.Add(args[i]);
			}
			if (positional.Count < 1 || positional.Count > 2 || positional[0].StartsWith("--"))
				return null;
			options.ClassName = positional[0];
			if (positional.Count > 1)
				options.InitString = positional[1];
			if (options.ModuleID == null)
				options.ModuleID = options.ClassName;
			return options;
		}

		/// <summary>
		/// Creates the class from the assemblies beside the host: first those whose name starts the
		/// class name, then all the others.
		/// </summary>
		public static object CreateModule(string className)
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			List<string> files = new List<string>(Directory.GetFiles(folder, "*.dll"));
			files.Sort((a, b) => Rank(b, className).CompareTo(Rank(a, className)));
			foreach (string file in files)
			{
				Type type = null;
				try
				{
					type = Assembly.LoadFrom(file).GetType(className);
				}
				catch (Exception)
				{
				}
				if (type != null)
					return Activator.CreateInstance(type);
			}
			throw new TypeLoadException("no assembly in " + folder + " holds " + className);
		}

		private static int Rank(string file, string className)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			return className.StartsWith(name + ".") ? name.Length : 0;
		}

		/// <summary>Reads "set VAR VALUE" lines from standard input while the host runs.</summary>
		private static void StartConsole(Device device)
		{
			Thread reader = new Thread(delegate ()
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					try
					{
						if (!device.Command(line) && line.Trim().Length > 0)
							Console.Error.WriteLine("SDKHost: use: set VAR VALUE | set VAR.attribute VALUE");
					}
					catch (Exception exc)
					{
						Console.Error.WriteLine("SDKHost: " + exc.Message);
					}
				}
			});
			reader.IsBackground = true;
			reader.Start();
		}
	}
}
