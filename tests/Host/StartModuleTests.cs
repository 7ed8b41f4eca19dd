/*
 * Tests for the CyriNo document module and the CyveNo launcher. An xdg-open script on PATH appends
 * each argument to a file, so the tests can read back what a module asked the system to open. The
 * constructor writes the script into a fresh temp folder and puts that folder first on PATH.
 * Dispose restores the saved PATH and deletes the folder.
 */
using System;
using System.IO;
using Xunit;

namespace Tests.Host
{
	/// <summary>CyriNo (006) and its launcher CyveNo (009) in the host, with a recording stand-in for the system's opener.</summary>
	[Collection("Host")]
	public class StartModuleTests : IDisposable
	{
		private readonly string _Folder = Path.Combine(Path.GetTempPath(), "opener" + Guid.NewGuid().ToString("N"));
		private readonly string _Opened;
		private readonly string _Path = Environment.GetEnvironmentVariable("PATH");

		public StartModuleTests()
		{
			Directory.CreateDirectory(_Folder);
			_Opened = Path.Combine(_Folder, "opened.txt");
			string opener = Path.Combine(_Folder, "xdg-open");
			// Each call appends one line, and Opened trims the file, so a single opened path reads
			// back exactly.
			File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> " + _Opened + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", _Folder + ":" + _Path);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("PATH", _Path);
			Directory.Delete(_Folder, true);
		}

		private string Opened()
		{
			return File.Exists(_Opened) ? File.ReadAllText(_Opened).Trim() : null;
		}

		[Fact]
		public void CyriNoOpensTheDocumentOfTheCurrentLanguage()
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager("de");
			CyriNo.UserControl module = new CyriNo.UserControl();
			// The init string pairs languages with file names, separated by |. With language de,
			// the de file under DataPath is expected to be opened.
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, module, "Doc", "en|Manual_en.pdf|de|Handbuch_de.pdf");

			module.ErrorMessage("Doc", "");
			Assert.True(HostTestSupport.Pump(() => Opened() != null));
			Assert.Equal(manager.DataPath + "/Handbuch_de.pdf", Opened());
			window.Close();
		}

		[Fact]
		public void CyveNoOpensTheDocumentAndIsDestroyed()
		{
			SDKHost.HostManager manager = HostTestSupport.NewManager("fr");
			// fr has no pair in the init string. The test expects the en file to be opened and the
			// window to be disposed afterwards.
			SDKHost.ModuleWindow window = HostTestSupport.Show(manager, new CyveNo.UserControl(), "StartDC", "en|DC_enu.PDF|de|DC_deu.PDF");

			Assert.True(HostTestSupport.Pump(() => window.IsDisposed && Opened() != null));
			Assert.Equal(manager.DataPath + "/DC_enu.PDF", Opened());
		}
	}
}
