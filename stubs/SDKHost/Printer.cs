// Stand-in for the machine's installed printer: a 100 dpi A4 page printer ("SDKHost Page Printer"),
// installed into Mono's printing services as its default printer, so that PrinterSettings and
// PageSettings are valid without a print server; and the printer DC of stubs/Win32's gdi32
// (libgdi32.so), whose pages are written as PNG files.
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SDKHost
{
	public static class Printer
	{
		public const string Name = "SDKHost Page Printer";

		[StructLayout(LayoutKind.Sequential)]
		private struct DOCINFO
		{
			public int cbSize;
			public string lpszDocName;
			public string lpszOutput;
			public string lpszDatatype;
			public int fwType;
		}

		[DllImport("libgdi32.so")]
		private static extern int CreateDCA(string driver, string device, string output, byte[] devmode);
		[DllImport("libgdi32.so")]
		private static extern int StartDocA(int hdc, ref DOCINFO info);
		[DllImport("libgdi32.so", EntryPoint = "EndDoc")]
		private static extern int EndDocGdi32(int hdc);
		[DllImport("libgdi32.so", EntryPoint = "DeleteDC")]
		private static extern int DeleteDCGdi32(int hdc);

		/// <summary>Makes the page printer Mono's installed default printer (once).</summary>
		public static void Install()
		{
			Assembly drawing = typeof(PrinterSettings).Assembly;
			Type unix = drawing.GetType("System.Drawing.Printing.PrintingServicesUnix");
			if (unix == null)
				return;
			BindingFlags all = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			Hashtable printers = (Hashtable)unix.GetField("installed_printers", all).GetValue(null);
			if (printers.Contains(Name))
				return;
			PrinterSettings settings = new PrinterSettings();
			Type type = typeof(PrinterSettings);
			type.GetField("printer_name", all).SetValue(settings, Name);
			type.GetField("supports_color", all).SetValue(settings, true);
			type.GetField("paper_sizes", all).SetValue(settings, new PrinterSettings.PaperSizeCollection(new PaperSize[] { new PaperSize("A4", 827, 1169) }));
			type.GetField("paper_sources", all).SetValue(settings, new PrinterSettings.PaperSourceCollection(new PaperSource[] { new PaperSource { SourceName = "Tray" } }));
			type.GetField("printer_resolutions", all).SetValue(settings, new PrinterSettings.PrinterResolutionCollection(
				new PrinterResolution[] { new PrinterResolution { Kind = PrinterResolutionKind.Custom, X = 100, Y = 100 } }));
			object printer = drawing.GetType("System.Drawing.Printing.SysPrn+Printer").GetConstructors(all)[0].Invoke(new object[] { "", "", "", "" });
			printer.GetType().GetField("Settings", all).SetValue(printer, settings);
			unix.GetField("cups_installed", all).SetValue(null, true);
			printers[Name] = printer;
			unix.GetField("default_printer", all).SetValue(null, Name);
		}

		/// <summary>A printer DC, portrait or landscape (DEVMODE dmOrientation 1 or 2).</summary>
		public static int CreateDC(bool landscape)
		{
			byte[] devmode = new byte[156];
			devmode[44] = (byte)(landscape ? 2 : 1);
			return CreateDCA("WINSPOOL", Name, null, devmode);
		}

		/// <summary>Starts a document whose pages are written as output_1.png, output_2.png, ...</summary>
		public static int StartDoc(int hdc, string output)
		{
			DOCINFO info = new DOCINFO { lpszDocName = output, lpszOutput = output };
			info.cbSize = Marshal.SizeOf(typeof(DOCINFO));
			return StartDocA(hdc, ref info);
		}

		public static int EndDoc(int hdc)
		{
			return EndDocGdi32(hdc);
		}

		public static int DeleteDC(int hdc)
		{
			return DeleteDCGdi32(hdc);
		}
	}
}
