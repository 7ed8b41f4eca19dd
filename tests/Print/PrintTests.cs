/*
 * Rendering and print tests around the JalleRex clsDrawing engine and several print modules.
 * PrintSupport.Render draws a layout and its data into white 100 dpi A4 bitmaps, one per page,
 * until DrawPage reports no more or ten pages exist. Ink counts dark pixels so a test can check
 * that something was drawn in a region. The title page and parameter print tests take a catalog
 * entry, call OnBeginPrint, IsPrintReady and OnGetResult in that order, and pass the four strings
 * returned to Render. The DC engine tests queue DCModule jobs on a printer DC from SDKHost.Printer
 * and poll the queue status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using JalleRex.Classes;
using Xunit;

namespace Tests.Print
{
	/// <summary>Renders layouts with 024's clsDrawing into 100 dpi A4 page bitmaps, as the JalleRex engine does.</summary>
	static class PrintSupport
	{
		public static string Bin { get { return AppDomain.CurrentDomain.BaseDirectory; } }

		/// <summary>
		/// Stops at ten pages, so a layout whose DrawPage never reports the end still returns. The
		/// assertion on StartDrawing stops the test if the inputs are rejected.
		/// </summary>
		public static List<Bitmap> Render(bool landscape, string layout, string layoutXsd, string data, string dataXsd)
		{
			List<Bitmap> pages = new List<Bitmap>();
			clsDrawing drawing = new clsDrawing();
			Assert.True(drawing.StartDrawing(landscape, layout, layoutXsd, data, dataXsd));
			bool more = true;
			while (more && pages.Count < 10)
			{
				// A4 at 100 dpi is 8.27 by 11.69 inches, which gives 827 by 1169 pixels, swapped
				// for landscape.
				Bitmap page = landscape ? new Bitmap(1169, 827) : new Bitmap(827, 1169);
				page.SetResolution(100, 100);
				using (Graphics graphics = Graphics.FromImage(page))
				{
					// A plain local is needed because SetScalingFactor and DrawPage take the
					// Graphics by ref, and a using variable cannot be passed by ref.
					Graphics g = graphics;
					g.Clear(Color.White);
					// Leaves a 50-pixel margin on each side, so a portrait page offers 727 by 1069
					// pixels before CorrectPageSize adjusts the rectangle.
					RectangleF bounds = drawing.CorrectPageSize(new RectangleF(50, 50, page.Width - 100, page.Height - 100));
					drawing.SetScalingFactor(ref g, bounds);
					drawing.DrawPage(ref g, bounds, out more);
				}
				pages.Add(page);
			}
			drawing.StopDrawing();
			return pages;
		}

		/// <summary>Count of non-white pixels in a region of a page.</summary>
		public static int Ink(Bitmap page, Rectangle region)
		{
			// A pixel counts as ink when its brightness is below 0.9, so white and very light grey
			// are skipped. The region must lie inside the page, or GetPixel throws.
			int ink = 0;
			for (int y = region.Top; y < region.Bottom; y++)
				for (int x = region.Left; x < region.Right; x++)
					if (page.GetPixel(x, y).GetBrightness() < 0.9f)
						ink++;
			return ink;
		}
	}

	public class LayoutDrawingTests
	{
		/// <summary>
		/// Builds the tables Info, Tag, Grp and Item in a DataSet named Test, with each Item row
		/// pointing to its group through the group id in grp. For 2 groups of 4 items, the ids are
		/// g0 and g1 and the values are 0 to 3 and 100 to 103.
		/// </summary>
		private static DataSet Data(int groups, int items)
		{
			DataSet data = new DataSet("Test");
			DataTable info = data.Tables.Add("Info");
			info.Columns.Add("title");
			info.Columns.Add("logo", typeof(byte[]));
			// The logo is a 40 by 20 red image, saved as PNG bytes into the single Info row.
			using (Bitmap logo = new Bitmap(40, 20))
			using (MemoryStream png = new MemoryStream())
			{
				using (Graphics g = Graphics.FromImage(logo))
					g.Clear(Color.Red);
				logo.Save(png, ImageFormat.Png);
				info.Rows.Add("Layout test", png.ToArray());
			}
			DataTable tag = data.Tables.Add("Tag");
			tag.Columns.Add("name");
			// There are six tag rows whatever the arguments, which is enough to fill the
			// two-column tag list.
			for (int t = 0; t < 6; t++)
				tag.Rows.Add("Tag " + t);
			DataTable grp = data.Tables.Add("Grp");
			grp.Columns.Add("id");
			grp.Columns.Add("name");
			DataTable item = data.Tables.Add("Item");
			item.Columns.Add("grp");
			item.Columns.Add("name");
			item.Columns.Add("value");
			for (int g = 0; g < groups; g++)
			{
				grp.Rows.Add("g" + g, "Group " + g);
				for (int i = 0; i < items; i++)
					item.Rows.Add("g" + g, "Item " + g + "." + i, (g * 100 + i).ToString());
			}
			return data;
		}

		private static List<Bitmap> Render(DataSet data)
		{
			// The layout comes from TestData/Print and the schema from Templates, both next to the
			// test binaries. The data and its schema are passed as XML text.
			return PrintSupport.Render(false, Path.Combine(PrintSupport.Bin, "TestData", "Print", "Layout.xml"),
				Path.Combine(PrintSupport.Bin, "Templates", "XmlPenSchema.xsd"), data.GetXml(), data.GetXmlSchema());
		}

		[Fact]
		public void LayoutAndDataRenderToPagesWhileDataRemain()
		{
			// 2 groups of 4 items fit on one page, while 4 groups of 60 items, 240 item rows in
			// all, must spill onto more pages.
			List<Bitmap> one = Render(Data(2, 4));
			Assert.Single(one);
			List<Bitmap> more = Render(Data(4, 60));
			Assert.True(more.Count > 1);
			// item values, docked right in the floating panels of the group rows; the two-column tag list
			Assert.True(PrintSupport.Ink(more[1], new Rectangle(480, 210, 100, 280)) > 300);
			Assert.True(PrintSupport.Ink(more[1], new Rectangle(420, 50, 100, 60)) > 100);
		}
	}
}

namespace Tests.Print
{
	using System.Reflection;
	using System.Threading;
	using System.Xml;
	using SDKOCPRINTTYPELIBLib;
	using SDKOCTitlePage;
	using SDKOCPrintEngineDC;

	/// <summary>The title page module (025) as the print manager drives it; pages rendered by 024's clsDrawing.</summary>
	[Collection("Host")]
	public class TitlePageTests
	{
		/// <summary>
		/// Takes the named entry from the module's catalog and sets its orientation and module data
		/// before returning its XML. An unknown name leaves entry null, and the next line throws.
		/// </summary>
		private static string Entry(clsSDKOCTitlePage module, string name, string orientation, string moduleData)
		{
			string catalog = "";
			module.GetPrintCatalog("TitlePage", ref catalog);
			XmlDocument document = new XmlDocument();
			document.LoadXml(catalog);
			XmlElement entry = (XmlElement)document.SelectSingleNode("//PrintCatalogEntry[@name='" + name + "']");
			((XmlElement)entry.SelectSingleNode("PrintData")).SetAttribute("orientation", orientation);
			((XmlElement)entry.SelectSingleNode("PrintData/ModuleData")).SetAttribute("moduleData", moduleData);
			return entry.OuterXml;
		}

		/// <summary>
		/// The title page tests use this order: set the language, Initialize with no manager, then
		/// send the INIT_REFERENCE notify that hands over a PrintCallback.
		/// </summary>
		public static clsSDKOCTitlePage Start()
		{
			clsSDKOCTitlePage module = new clsSDKOCTitlePage();
			module.OnLanguageIDChange("en");
			module.Initialize("TitlePage", 1, "", null);
			module.Notify(enumNotifyType.SDKOPM_NOTIFY_INIT_REFERENCE, new PrintCallback());
			return module;
		}

		/// <summary>The stored settings with one title field set.</summary>
		public static string WithCompany(string company)
		{
			// Starts from the settings LoadFromRegistry returns and changes only title/company, so
			// every other stored field keeps its value.
			XmlDocument data = new XmlDocument();
			data.LoadXml(ctrlPrintSettings.LoadFromRegistry());
			data.SelectSingleNode("//title/company").InnerText = company;
			return data.OuterXml;
		}

		/// <summary>
		/// Each of the three calls must return 1. The four out strings are the layout path, layout
		/// schema, data and data schema, in the order PrintSupport.Render takes them.
		/// </summary>
		private static string[] Print(clsSDKOCTitlePage module, string entry)
		{
			string[] result = new string[4];
			Assert.Equal(1, module.OnBeginPrint("TitlePage", entry));
			Assert.Equal(1, module.IsPrintReady("TitlePage"));
			Assert.Equal(1, module.OnGetResult("TitlePage", entry, out result[0], out result[1], out result[2], out result[3]));
			return result;
		}

		[Fact]
		public void CatalogIsLocalised()
		{
			string catalog = "";
			Start().GetPrintCatalog("TitlePage", ref catalog);
			Assert.Contains("name=\"TitlePage\" description=\"Title page\"", catalog);
			Assert.Contains("name=\"ReportPage\" description=\"Report page\"", catalog);
		}

		[Fact]
		public void CatalogGivenAsTextIsValidated()
		{
			string catalog = "";
			Start().GetPrintCatalog("TitlePage", ref catalog);
			SDKOCTitlePage.Classes.clsXml xml = new SDKOCTitlePage.Classes.clsXml();
			// The catalog text must pass validation against the module's schema, and
			// ValidationResult becomes the failure message if it does not.
			Assert.True(xml.LoadValidateXml(clsSDKOCTitlePage.XmlSchemaPath, catalog, SDKOCTitlePage.Classes.clsXml.enumXmlLoadingType.XmlAsText), xml.ValidationResult);
		}

		[Theory]
		[InlineData("TitlePage", "portrait")]
		[InlineData("TitlePage", "landscape")]
		[InlineData("ReportPage", "landscape")]
		public void PagesRenderFromModuleData(string page, string orientation)
		{
			clsSDKOCTitlePage module = Start();
			string[] result = Print(module, Entry(module, page, orientation, WithCompany("ACME Instruments")));
			// The returned path may use backslashes, so they become slashes before GetFullPath.
			// The result is compared with the Templates file for the page and orientation, for
			// example XmlPenUserPage_landscape.xml for ReportPage.
			Assert.Equal(Path.Combine(PrintSupport.Bin, "Templates", (page == "TitlePage" ? "XmlPenTitlePage_" : "XmlPenUserPage_") + orientation + ".xml"), Path.GetFullPath(result[0].Replace('\\', '/')));
			// Only the title page's data must contain the company from the module data.
			Assert.Equal(page == "TitlePage", result[2].Contains("ACME Instruments"));
			List<Bitmap> pages = PrintSupport.Render(orientation == "landscape", result[0], result[1], result[2], result[3]);
			Assert.Single(pages);
			Assert.Equal(orientation == "landscape", pages[0].Width > pages[0].Height);
			// Expects more than 1000 dark pixels in the top half of the page, inside the margins.
			Assert.True(PrintSupport.Ink(pages[0], new Rectangle(50, 50, pages[0].Width - 100, pages[0].Height / 2)) > 1000);
		}

		[Fact]
		public void EntryWithoutOrientationPrintsPortrait()
		{
			clsSDKOCTitlePage module = Start();
			XmlDocument entry = new XmlDocument();
			entry.LoadXml(Entry(module, "TitlePage", "portrait", WithCompany("ACME Instruments")));
			((XmlElement)entry.SelectSingleNode("//PrintData")).RemoveAttribute("orientation");
			Assert.EndsWith("XmlPenTitlePage_portrait.xml", Print(module, entry.OuterXml)[0]);
		}

		[Fact]
		public void TitleDataComesFromRegistryReportDataFromDefaults()
		{
			clsSDKOCTitlePage module = Start();
			// Stores the settings first and then prints with empty module data. The title page is
			// expected to pick up the stored company, and the report page is not.
			ctrlPrintSettings.SaveToRegistry(WithCompany("Registry Corp"));
			Assert.Contains("Registry Corp", Print(module, Entry(module, "TitlePage", "portrait", ""))[2]);
			Assert.DoesNotContain("Registry Corp", Print(module, Entry(module, "ReportPage", "portrait", ""))[2]);
		}
	}

	/// <summary>The title page settings control (ctrlPrintSettings).</summary>
	[Collection("Host")]
	public class PrintSettingsTests
	{
		[Fact]
		public void SetDataFillsFieldsGetDataReturnsAndStoresEdits()
		{
			using (ctrlPrintSettings control = new ctrlPrintSettings())
			{
				TitlePageTests.Start();
				string entry = "<PrintCatalogEntry name=\"TitlePage\"><PrintData><ModuleData id=\"TitlePage\" moduleData=\"\" /></PrintData></PrintCatalogEntry>";
				XmlDocument document = new XmlDocument();
				document.LoadXml(entry);
				((XmlElement)document.SelectSingleNode("//ModuleData")).SetAttribute("moduleData", TitlePageTests.WithCompany("ACME Instruments"));
				control.SetData(null, "en", document.OuterXml);
				TextBox company = (TextBox)typeof(ctrlPrintSettings).GetField("textBoxCompany", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
				Assert.Equal("ACME Instruments", company.Text);
				company.Text = "Edited Sons";
				string result = "";
				// GetData is expected to return the edit in the entry's moduleData and also to
				// store it, which LoadFromRegistry then shows.
				control.GetData(ref result);
				document.LoadXml(result);
				Assert.Contains("Edited Sons", ((XmlElement)document.SelectSingleNode("//ModuleData")).GetAttribute("moduleData"));
				Assert.Contains("Edited Sons", ctrlPrintSettings.LoadFromRegistry());
			}
		}
	}

	public class PrintCallback : ISDKOCPrintModuleCallback, ISDKOCPrintCallbackHeaFoo
	{
		/// <summary>
		/// Each write locks the list, so calls arriving on different threads do not corrupt it.
		/// Progress and catalog changes are not recorded.
		/// </summary>
		public readonly List<string> Calls = new List<string>();

		public void OnStatusChanged(string id, enumModuleStatus status) { lock (Calls) Calls.Add("status " + status); }
		public void OnError(string id, string message) { lock (Calls) Calls.Add("error " + message); }
		public void OnProgress(string id, int percent, string text) { }
		public void OnPrintCatalogChanged(string id) { }
		public void DrawHeaderDirect(int hDC, int x, int y, int width, int height, int flag) { lock (Calls) Calls.Add("header"); }
		public void DrawFooterDirect(int hDC, int x, int y, int width, int height, int flag) { lock (Calls) Calls.Add("footer"); }
		/// <summary>
		/// Records one entry per printed page, so a two-page job and a one-page job give three.
		/// </summary>
		public void IncreasePageNumber() { lock (Calls) Calls.Add("page"); }
	}

	/// <summary>A DC print module: fills a band per page on the printer DC, for a given number of pages.</summary>
	public class DCModule : ISDKOCModulePrint, ISDKOCPrintCallbackDC
	{
		/// <summary>
		/// The number of pages the job has; int.MaxValue gives a job that never ends on its own.
		/// </summary>
		public int Pages;
		public int Printed;
		public bool Fails;
		/// <summary>
		/// Stays null until OnEndPrint runs, then holds the status the engine ended the job with.
		/// </summary>
		public enumModuleStatus? Ended;

		public void Notify(enumNotifyType type, object info) { }
		public void GetPrintCatalog(string id, ref string entry) { }
		/// <summary>
		/// Resets Printed, so a reused module starts again at page 0.
		/// </summary>
		public void OnBeginPrint(string id, string entry, ref int cancel) { Printed = 0; }
		/// <summary>
		/// With Pages set to 2, this answers 1, then 1, then 0 after the second page.
		/// </summary>
		public int IsNextPageAvailable(string id) { return Printed < Pages ? 1 : 0; }
		public int IsPageComplete(string id, ref int cancel) { return 1; }
		public void OnEndPrint(string id, enumModuleStatus status) { Ended = status; }

		public void OnPrintNextPage(string id, int hDC, ref int cancel)
		{
			// Throws before drawing, so no page is counted, and the engine is expected to report
			// the error and end the job.
			if (Fails)
				throw new InvalidOperationException("page");
			using (Graphics graphics = Graphics.FromHdc((IntPtr)hDC))
				graphics.FillRectangle(Brushes.Black, 100, 100 + 50 * Printed, 300, 40);
			Printed++;
		}
	}

	/// <summary>The DC print engine (023) on a printer DC of the gdi32 stand-in, which writes pages as PNG files.</summary>
	[Collection("Host")]
	public class PrintEngineDCTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets a fresh output folder with a new GUID in its name, and Dispose
		/// deletes it.
		/// </summary>
		private readonly string _Out = Path.Combine(Path.GetTempPath(), "dcprint_" + Guid.NewGuid().ToString("N"));
		private readonly clsSDKOCPrintEngineDC _Engine = new clsSDKOCPrintEngineDC();
		private readonly PrintCallback _Callback = new PrintCallback();
		private int _Hdc;

		/// <summary>
		/// The printer functions are installed before any DC is made. The document started here
		/// names its page files dc_1.png, dc_2.png and so on, as the first test expects.
		/// </summary>
		public PrintEngineDCTests()
		{
			SDKHost.Printer.Install();
			Directory.CreateDirectory(_Out);
			_Hdc = SDKHost.Printer.CreateDC(false);
			SDKHost.Printer.StartDoc(_Hdc, Path.Combine(_Out, "dc"));
			_Engine.SetPrintHDC((uint)_Hdc);
		}

		public void Dispose()
		{
			// Undoes the constructor's setup: the engine first, then the document, the DC and the
			// folder.
			_Engine.Finalize();
			SDKHost.Printer.EndDoc(_Hdc);
			SDKHost.Printer.DeleteDC(_Hdc);
			Directory.Delete(_Out, true);
		}

		private void Add(DCModule module)
		{
			PrinterSettings printer = new PrinterSettings();
			// AddPrintJob must return -1 for an accepted job. Every job uses the same portrait
			// catalog entry and default printer settings.
			Assert.Equal(-1, _Engine.AddPrintJob("DC job", module, _Callback,
				"<PrintCatalogEntry name=\"DC\"><PrintData orientation=\"portrait\"><ModuleData id=\"DC\" moduleData=\"\" /></PrintData></PrintCatalogEntry>",
				printer, new PageSettings(printer), ""));
		}

		private bool Wait(Func<bool> done)
		{
			// Polls up to 200 times at 50 ms, about ten seconds, without pumping messages, then
			// checks the condition once more.
			for (int i = 0; i < 200 && !done(); i++)
				Thread.Sleep(50);
			return done();
		}

		[Fact]
		public void JobsPrintPagesWithHeaderAndFooter()
		{
			DCModule first = new DCModule { Pages = 2 }, second = new DCModule { Pages = 1 };
			Add(first);
			Add(second);
			int jobs, pending;
			_Engine.GetQueueInformation(out jobs, out pending);
			Assert.Equal(2, jobs);
			enumPrintJobStatus status;
			string description;
			_Engine.GetPrintingJobStatus(0, out status, out description);
			Assert.Equal(enumPrintJobStatus.statusNew, status);
			_Engine.StartPrint(2);
			Assert.True(Wait(() => _Engine.GetPrintQueueStatus() == enumPrintQueueStatus.ePQEmpty));
			Assert.Equal(enumModuleStatus.SDKOPM_PRINTED, first.Ended);
			Assert.Equal(enumModuleStatus.SDKOPM_PRINTED, second.Ended);
			// Three pages in all, two from the first job and one from the second, give three
			// headers, three footers and three page increments.
			Assert.Equal(3, _Callback.Calls.Count(c => c == "header"));
			Assert.Equal(3, _Callback.Calls.Count(c => c == "footer"));
			Assert.Equal(3, _Callback.Calls.Count(c => c == "page"));
			// Page files are numbered across both jobs, because all pages go into one document.
			Assert.Equal(new[] { "dc_1.png", "dc_2.png", "dc_3.png" }, Directory.GetFiles(_Out).Select(Path.GetFileName).OrderBy(f => f));
			using (Bitmap page = new Bitmap(Path.Combine(_Out, "dc_2.png")))
				Assert.True(PrintSupport.Ink(page, new Rectangle(100, 150, 300, 40)) > 10000);
		}

		[Fact]
		public void FailedJobIsReportedAndLaterJobsPrintPastIt()
		{
			DCModule failing = new DCModule { Pages = 1, Fails = true };
			Add(failing);
			_Engine.StartPrint(1);
			// Waits only until the queue stops being busy, then expects the error state rather
			// than empty.
			Assert.True(Wait(() => _Engine.GetPrintQueueStatus() != enumPrintQueueStatus.ePQBusy));
			Assert.Equal(enumPrintQueueStatus.ePQError, _Engine.GetPrintQueueStatus());
			Assert.Contains("Error in OnPrintPage callback call", _Engine.GetErrors());
			Assert.Equal(enumModuleStatus.eStatusPrintingCancel, failing.Ended);
			// The failed job stays at the head until it is removed; the next job prints past it,
			// and removing the failed one does not cancel it.
			DCModule endless = new DCModule { Pages = int.MaxValue };
			Add(endless);
			_Engine.StartPrint(1);
			Assert.True(Wait(() => endless.Printed >= 2), "printed");
			_Engine.RemoveJob(0);
			int printed = endless.Printed;
			// Three more pages after the removal show that printing went on.
			Assert.True(Wait(() => endless.Printed >= printed + 3), "printing on");
			Assert.Null(endless.Ended);
			// Cancels the endless job so it stops printing before Dispose ends the document.
			_Engine.CancelPrinting(enumModuleStatus.eStatusPrintingCancel);
		}

		[Fact]
		public void CancelStopsPrintingAndEmptiesQueue()
		{
			DCModule endless = new DCModule { Pages = int.MaxValue };
			Add(endless);
			_Engine.StartPrint(1);
			// Once two pages have printed the job is running, so its status must read printing.
			Assert.True(Wait(() => endless.Printed >= 2), "printed");
			enumPrintJobStatus status;
			string description;
			_Engine.GetPrintingJobStatus(0, out status, out description);
			Assert.Equal(enumPrintJobStatus.eStatusPrinting, status);
			_Engine.CancelPrinting(enumModuleStatus.eStatusPrintingCancel);
			// The job must end with the status passed to CancelPrinting, and the queue must then
			// empty. The current queue status is added to the failure message.
			Assert.True(Wait(() => endless.Ended != null), "ended");
			Assert.Equal(enumModuleStatus.eStatusPrintingCancel, endless.Ended);
			Assert.True(Wait(() => _Engine.GetPrintQueueStatus() == enumPrintQueueStatus.ePQEmpty), "empty " + _Engine.GetPrintQueueStatus());
		}
	}
}

namespace Tests.Print
{
	using System.Xml;
	using LorraFen;
	using SDKOCPRINTTYPELIBLib;
	using SDKTYPELIBLib;
	using Tests.Host;

	/// <summary>The parameter print (003) in the host on the sample device.</summary>
	[Collection("Host")]
	public class ParameterPrintTests
	{
		/// <summary>
		/// The two connection states give the online and offline entries with different menu text.
		/// The third case adds pre and post values for DAMPING to the init string.
		/// </summary>
		[Theory]
		[InlineData(enumSDKConnectionState.SDK_CONNECTED, "OnlineParameters", "Online parameters", "Setup / Display", "")]
		[InlineData(enumSDKConnectionState.SDK_DISCONNECTED, "OfflineParameters", "Offline parameters", "Setup (offline)", "")]
		// The read starts once the pre value is written.
		[InlineData(enumSDKConnectionState.SDK_CONNECTED, "OnlineParameters", "Online parameters", "Setup / Display", "|PrePostParameterID=DAMPING|PrePostValuePre=1|PrePostValuePost=3")]
		public void PrintReadsMenusAndParametersOfFunctionIds(enumSDKConnectionState state, string entry, string description, string menu, string prePost)
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager();
			manager.ConnectionState = state;
			CParameterPrint module = new CParameterPrint();
			// The init string passes function ids 4;2 and the structure module id. Any pre and
			// post settings are appended with |.
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, module, "ParameterPrint", "FunctionID=4;2|StructureModuleID=StructureModule" + prePost);
			try
			{
				module.Notify(enumNotifyType.enumNotifyType_CALLBACK, new PrintCallback());
				string catalog = "";
				// The catalog comes back empty at first, so each pass asks again until some text
				// is returned.
				Assert.True(HostTestSupport.Pump(() => { module.GetPrintCatalog("ParameterPrint", ref catalog); return catalog != ""; }));
				XmlDocument document = new XmlDocument();
				document.LoadXml(catalog);
				XmlElement online = (XmlElement)document.SelectSingleNode("//PrintCatalogEntry[@name='" + entry + "']");
				Assert.Equal(description, online.GetAttribute("description"));
				Assert.Equal("true", online.GetAttribute("selectedForPrinting"));
				Assert.Equal("true", online.GetAttribute("enabled"));

				Assert.Equal(1, module.OnBeginPrint("ParameterPrint", online.OuterXml));
				// Reading the parameters gets 30 seconds instead of the default ten.
				Assert.True(HostTestSupport.Pump(() => module.IsPrintReady("ParameterPrint") == 1, 30000));
				string[] result = new string[4];
				Assert.Equal(1, module.OnGetResult("ParameterPrint", online.OuterXml, out result[0], out result[1], out result[2], out result[3]));
				module.OnEndPrint("ParameterPrint", enumModuleStatus.SDKOPM_PRINTED);
				Assert.Equal(Path.Combine(PrintSupport.Bin, "Templates", "Parameters_portrait.xml"), Path.GetFullPath(result[0].Replace('\\', '/')));
				DataSet data = new DataSet();
				// The schema in result[3] is read before the data in result[2], so the columns
				// take their types from the schema.
				data.ReadXmlSchema(new StringReader(result[3]));
				data.ReadXml(new StringReader(result[2]));
				// The tables must appear in exactly this order.
				Assert.Equal(new[] { "RootMenu", "Menu", "Parameter", "HeaderParameter", "HeaderLabels" }, data.Tables.Cast<DataTable>().Select(t => t.TableName));
				Assert.Contains(data.Tables["Parameter"].Rows.Cast<DataRow>(), r => (string)r["Text"] == "Device tag" && (string)r["Value"] == "PT-101");
				Assert.Contains(">" + menu + "<", result[2]);
				List<Bitmap> pages = PrintSupport.Render(false, result[0], result[1], result[2], result[3]);
				Assert.True(PrintSupport.Ink(pages[0], new Rectangle(50, 50, pages[0].Width - 100, 300)) > 1000);
			}
			finally
			{
				// Closes the window even when an assertion fails, so the next case does not start
				// with it still open.
				window.Close();
			}
		}
	}
}
