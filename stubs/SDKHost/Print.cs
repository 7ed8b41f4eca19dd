// Stand-in for the SDK host's print manager: `SDKHost --print <outdir> <Namespace.Class> [init]` starts the
// module as usual, hands the print manager's callback to it (Notify), takes its print catalog and prints
// each entry selected for printing with the project's print engine for the module's callbacks (JalleRex
// for ISDKOCPrintCallbackTornado, SDKOCPrintEngineDC for ISDKOCPrintCallbackDC) onto a printer DC of
// stubs/Win32's gdi32, which writes each page as <outdir>/<entry>_<page>.png. The "printer" is a page
// printer installed into Mono's printing services (Printer.cs). Status, errors and progress of the module
// and the engine go to standard error; the exit code is 0 when every entry printed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SDKOCPRINTTYPELIBLib;

namespace SDKHost
{
	public static partial class Program
	{
		/// <summary>Runs the module in its window and prints its catalog once it is started.</summary>
		public static int Print(HostOptions options)
		{
			Application.EnableVisualStyles();
			Printer.Install();
			HostManager manager = new HostManager(new Device(options.DeviceFolder, options.Bus, options.Language)) { ConnectionState = options.ConnectionState };
			Type own = typeof(Program).Assembly.GetType(options.ClassName);
			object module = own != null ? Activator.CreateInstance(own) : CreateModule(options.ClassName);
			ModuleWindow window = new ModuleWindow(manager, module, options.ModuleID, options.FunctionID, options.InitString);
			PrintManager print = new PrintManager(window, Path.GetFullPath(options.Extra["print"]));
			window.Started += delegate { print.Start(); };
			StartConsole(manager.Device);
			Application.Run(window);
			manager.Release();
			return print.Failed ? 1 : 0;
		}
	}

	/// <summary>
	/// The print manager's side of a print: the module's callback (ISDKOCPrintModuleCallback), header and
	/// footer of the pages (ISDKOCPrintCallbackHeaFoo), and the print of the catalog on its own thread.
	/// </summary>
	public class PrintManager : ISDKOCPrintModuleCallback, ISDKOCPrintCallbackHeaFoo
	{
		private readonly ModuleWindow _Window;
		private readonly string _OutDir;
		private int _Page = 1;

		public bool Failed { get; private set; }

		public PrintManager(ModuleWindow window, string outDir)
		{
			_Window = window;
			_OutDir = outDir;
		}

		public void Start()
		{
			ISDKOCModulePrint module = _Window.ModuleObject as ISDKOCModulePrint;
			if (module == null)
			{
				Console.Error.WriteLine("SDKHost: " + _Window.ModuleObject.GetType().FullName + " is no print module");
				Failed = true;
				_Window.Close();
				return;
			}
			module.Notify(enumNotifyType.SDKOPM_NOTIFY_INIT_REFERENCE, this);
			Thread thread = new Thread(delegate () { PrintCatalog(module, GetPrintCatalog(module)); });
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// The module's catalog, asked for on the module's thread until it has one (a module may load it
		/// only once its requests to the host are answered), at most 10 s.
		/// </summary>
		private string GetPrintCatalog(ISDKOCModulePrint module)
		{
			string catalog = "";
			for (int i = 0; i < 100 && catalog == ""; i++)
			{
				catalog = (string)_Window.Invoke((Func<string>)delegate
				{
					string entry = "";
					module.GetPrintCatalog(_Window.ModuleID, ref entry);
					return entry;
				});
				if (catalog == "")
					Thread.Sleep(100);
			}
			Console.WriteLine("print catalog: " + catalog);
			return catalog;
		}

		/// <summary>Prints each entry selected for printing, one document each.</summary>
		private void PrintCatalog(ISDKOCModulePrint module, string catalog)
		{
			try
			{
				Directory.CreateDirectory(_OutDir);
				ISDKOCModulePrint job = module is ISDKOCPrintCallbackTornado ? new TornadoModuleProxy(_Window, module) : module;
				ISDKOCPrintEngine engine = (ISDKOCPrintEngine)Program.CreateModule(module is ISDKOCPrintCallbackTornado
					? "JalleRex.clsJalleRex" : "SDKOCPrintEngineDC.clsSDKOCPrintEngineDC");
				XmlDocument document = new XmlDocument();
				document.LoadXml(catalog);
				foreach (XmlElement entry in document.SelectNodes("//PrintCatalogEntry[PrintData]"))
				{
					if (entry.GetAttribute("selectedForPrinting") != "true" || entry.GetAttribute("enabled") == "false")
						continue;
					string name = entry.GetAttribute("name");
					bool landscape = ((XmlElement)entry.SelectSingleNode("PrintData")).GetAttribute("orientation") == "landscape";
					if (!PrintEntry(engine, job, entry.OuterXml, entry.GetAttribute("description"), landscape, Path.Combine(_OutDir, name)))
						Failed = true;
				}
				engine.Finalize();
			}
			catch (Exception exc)
			{
				Console.Error.WriteLine("SDKHost: " + exc);
				Failed = true;
			}
			_Window.BeginInvoke((Action)_Window.Close);
		}

		/// <summary>One document on a new printer DC: the job, then waiting until the queue is empty.</summary>
		public bool PrintEntry(ISDKOCPrintEngine engine, ISDKOCModulePrint module, string entry, string description, bool landscape, string output)
		{
			int hdc = Printer.CreateDC(landscape);
			Printer.StartDoc(hdc, output);
			engine.SetPrintHDC((uint)hdc);
			PrinterSettings printer = new PrinterSettings();
			PageSettings page = new PageSettings(printer);
			page.Landscape = landscape;
			_Page = 1;
			engine.AddPrintJob(description, module, this, entry, printer, page, "");
			engine.StartPrint(1);
			enumPrintQueueStatus status;
			string progress = null;
			do
			{
				Thread.Sleep(100);
				status = engine.GetPrintQueueStatus();
				enumPrintJobStatus jobStatus;
				string text;
				engine.GetPrintingJobStatus(0, out jobStatus, out text);
				if (jobStatus == enumPrintJobStatus.eStatusPrinting && text != progress && text != "")
					Console.Error.WriteLine("SDKHost: printing " + description + ": " + (progress = text));
			}
			while (status == enumPrintQueueStatus.ePQBusy);
			if (status == enumPrintQueueStatus.ePQError)
			{
				Console.Error.WriteLine("SDKHost: " + engine.GetErrors());
				engine.RemoveJob(0);
			}
			Printer.EndDoc(hdc);
			Printer.DeleteDC(hdc);
			Console.WriteLine("printed " + description + ": " + (_Page - 1) + " page(s) to " + output + "_*.png");
			return status != enumPrintQueueStatus.ePQError;
		}

		#region ISDKOCPrintModuleCallback
		public void OnStatusChanged(string bstrID, enumModuleStatus eStatus)
		{
			Console.Error.WriteLine("SDKHost: module " + bstrID + " status " + eStatus);
		}

		public void OnError(string bstrID, string bstrMessage)
		{
			Console.Error.WriteLine("SDKHost: module " + bstrID + " error: " + bstrMessage);
		}

		public void OnProgress(string bstrID, int iPercent, string bstrText)
		{
			Console.Error.WriteLine("SDKHost: module " + bstrID + " " + iPercent + "% " + bstrText);
		}

		public void OnPrintCatalogChanged(string bstrModuleDataID)
		{
			Console.Error.WriteLine("SDKHost: print catalog changed: " + bstrModuleDataID);
		}
		#endregion

		#region ISDKOCPrintCallbackHeaFoo
		/// <summary>The module's name above the page bounds.</summary>
		public void DrawHeaderDirect(int hDC, int x, int y, int width, int height, int flag)
		{
			using (Graphics graphics = Graphics.FromHdc((IntPtr)hDC))
			using (Font font = new Font("Arial", 8))
				graphics.DrawString(_Window.ModuleObject.GetType().FullName, font, Brushes.Gray, x, y - 25);
		}

		/// <summary>The page number below the page bounds.</summary>
		public void DrawFooterDirect(int hDC, int x, int y, int width, int height, int flag)
		{
			using (Graphics graphics = Graphics.FromHdc((IntPtr)hDC))
			using (Font font = new Font("Arial", 8))
			using (StringFormat format = new StringFormat { Alignment = StringAlignment.Far })
				graphics.DrawString("Page " + _Page, font, Brushes.Gray, new RectangleF(x, y + height + 10, width, 20), format);
		}

		public void IncreasePageNumber()
		{
			_Page++;
		}
		#endregion
	}

	/// <summary>
	/// What COM's apartment marshalling does for a Tornado module: the engine's calls from its print
	/// thread run on the module's (the window's) thread.
	/// </summary>
	public class TornadoModuleProxy : ISDKOCModulePrint, ISDKOCPrintCallbackTornado
	{
		private readonly Control _Thread;
		private readonly ISDKOCModulePrint _Module;
		private readonly ISDKOCPrintCallbackTornado _Callback;

		public TornadoModuleProxy(Control thread, ISDKOCModulePrint module)
		{
			_Thread = thread;
			_Module = module;
			_Callback = (ISDKOCPrintCallbackTornado)module;
		}

		private T Call<T>(Func<T> call)
		{
			return (T)_Thread.Invoke(call);
		}

		public void Notify(enumNotifyType eNotifyType, object VarNotifyInfo)
		{
			Call(() => { _Module.Notify(eNotifyType, VarNotifyInfo); return 0; });
		}

		public void GetPrintCatalog(string bstrModuleID, ref string XMLPrintCatalogEntry)
		{
			string catalog = XMLPrintCatalogEntry;
			XMLPrintCatalogEntry = Call(() => { _Module.GetPrintCatalog(bstrModuleID, ref catalog); return catalog; });
		}

		public int OnBeginPrint(string bstrID, string XMLPrintCatalogEntry)
		{
			return Call(() => _Callback.OnBeginPrint(bstrID, XMLPrintCatalogEntry));
		}

		public int IsPrintReady(string bstrID)
		{
			return Call(() => _Callback.IsPrintReady(bstrID));
		}

		public int OnGetResult(string bstrID, string XMLPrintCatalogEntry, out string bstrTemplate, out string bstrTemplateSchema, out string bstrData, out string bstrDataSchema)
		{
			string[] result = Call(() =>
			{
				string[] r = new string[4];
				int ok = _Callback.OnGetResult(bstrID, XMLPrintCatalogEntry, out r[0], out r[1], out r[2], out r[3]);
				return new string[] { ok.ToString(), r[0], r[1], r[2], r[3] };
			});
			bstrTemplate = result[1];
			bstrTemplateSchema = result[2];
			bstrData = result[3];
			bstrDataSchema = result[4];
			return int.Parse(result[0]);
		}

		public void OnEndPrint(string bstrID, enumModuleStatus eModuleStatus)
		{
			Call(() => { _Callback.OnEndPrint(bstrID, eModuleStatus); return 0; });
		}

		public void OnPrintCancel(string bstrID)
		{
			Call(() => { _Callback.OnPrintCancel(bstrID); return 0; });
		}
	}
}
