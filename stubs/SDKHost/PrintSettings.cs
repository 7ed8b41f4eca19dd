// Stand-in for the print manager's settings page: `SDKHost --print-settings <Namespace.ControlClass>
// <Namespace.Class> [init]` starts the print module as usual, takes its print catalog and shows the
// configuration control (ISDKOCPrintConfigCtl) of its first printable entry, filled by SetData. OK hands
// the edited entry back (GetData) and writes it to standard output; Cancel leaves it.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SDKOCPRINTTYPELIBLib;

namespace SDKHost
{
	public static partial class Program
	{
		/// <summary>Runs the module in its window and opens the settings of its catalog once it is started.</summary>
		public static int PrintSettings(HostOptions options)
		{
			Application.EnableVisualStyles();
			HostManager manager = new HostManager(new Device(options.DeviceFolder, options.Bus, options.Language)) { ConnectionState = options.ConnectionState };
			ModuleWindow window = new ModuleWindow(manager, CreateModule(options.ClassName), options.ModuleID, options.FunctionID, options.InitString);
			window.Started += delegate { window.BeginInvoke((Action)delegate { ShowPrintSettings(window, options.Extra["print-settings"], options.Language); }); };
			Application.Run(window);
			manager.Release();
			return 0;
		}

		/// <summary>The settings control of the first catalog entry with print data, in a dialog.</summary>
		public static void ShowPrintSettings(ModuleWindow window, string controlClass, string language)
		{
			ISDKOCModulePrint module = (ISDKOCModulePrint)window.ModuleObject;
			module.Notify(enumNotifyType.SDKOPM_NOTIFY_INIT_REFERENCE, new PrintManager(window, Path.GetTempPath()));
			string catalog = "";
			module.GetPrintCatalog(window.ModuleID, ref catalog);
			XmlDocument document = new XmlDocument();
			document.LoadXml(catalog);
			XmlElement entry = (XmlElement)document.SelectSingleNode("//PrintCatalogEntry[PrintData]");
			Control control = (Control)CreateModule(controlClass);
			ISDKOCPrintConfigCtl settings = (ISDKOCPrintConfigCtl)control;
			settings.SetData(module, language, entry.OuterXml);
			using (Form dialog = new Form())
			{
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
				dialog.Text = entry.GetAttribute("description") + " - " + controlClass;
				dialog.ClientSize = new Size(Math.Max(control.Width, 300), control.Height + ok.Height + cancel.Height);
				control.Dock = DockStyle.Fill;
				dialog.Controls.Add(control);
				dialog.Controls.Add(ok);
				dialog.Controls.Add(cancel);
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				if (dialog.ShowDialog(window) == DialogResult.OK)
				{
					string edited = "";
					settings.GetData(ref edited);
					Console.WriteLine("print catalog entry: " + edited);
				}
			}
			window.Close();
		}
	}
}
