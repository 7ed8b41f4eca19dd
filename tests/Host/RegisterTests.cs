/*
 * Registers CyriNo.dll through Registrar.Run and checks the printed output for the MiscStatus,
 * Control and InprocServer32 keys under the control's CLSID. It then unregisters and expects that
 * CLSID key to be gone from HKEY_CLASSES_ROOT.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Tests.Host
{
	[Collection("Host")]
	public class RegisterTests
	{
		[Fact]
		public void RegisterWritesTheClassKeysAndCallsTheModulesRegisterFunction()
		{
			string assembly = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CyriNo.dll");
			// The class id goes in braces under CLSID. The checks below compare case-insensitively
			// because the subkey names may come back in lower case.
			string clsid = @"CLSID\{" + CyriNo.UserControl.ClassId + "}";
			StringWriter output = new StringWriter();

			// Mono has no Marshal.GetTypeLibGuidForAssembly, so the function stops after MiscStatus.
			SDKHost.Registrar.Run(assembly, true, output);
			// Mono's registry gives subkey names in lower case.
			Assert.Contains(@"HKEY_CLASSES_ROOT\" + clsid + @"\MiscStatus" + Environment.NewLine + "    (Default) = 131457", output.ToString(), StringComparison.OrdinalIgnoreCase);
			Assert.Contains(@"HKEY_CLASSES_ROOT\" + clsid + @"\Control", output.ToString(), StringComparison.OrdinalIgnoreCase);
			Assert.Contains(@"HKEY_CLASSES_ROOT\" + clsid + @"\InprocServer32", output.ToString(), StringComparison.OrdinalIgnoreCase);

			SDKHost.Registrar.Run(assembly, false, new StringWriter());
			Assert.Null(Registry.ClassesRoot.OpenSubKey(clsid));
		}
	}
}
