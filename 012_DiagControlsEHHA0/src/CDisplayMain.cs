/*
 * Adds ActiveX registry entries for a COM-visible display class when it is registered, and removes
 * them when it is unregistered. Both hooks work on the same key, HKEY_CLASSES_ROOT\CLSID\{guid},
 * where the guid comes from ClassId.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using DiagControls;

namespace DiagControlsEHHA0
{
	[ComVisible(true)]
	[GuidAttribute(ClassId)]
	public class CDisplayMain : CDiagDisplayGeneric
	{
		/// <summary>
		/// ClassId feeds GuidAttribute, so it becomes t.GUID in both registration hooks.
		/// </summary>
		public const String ClassId = "9DFB6622-105F-47AA-A769-240EAC1D3061";

		public CDisplayMain() { }

		[System.Runtime.InteropServices.ComRegisterFunction]
		static void ComRegister(Type t)
		{
			// The "B" format gives the braced form, here
			// "CLSID\{9DFB6622-105F-47AA-A769-240EAC1D3061}".
			String inprocServer = "CLSID\\" + t.GUID.ToString("B");
			using (RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(inprocServer, true))
			{
				// make this ActiveX control
				rk.CreateSubKey("Control").Close();

				// let windows know this is ok inside and internet explorer
				using (RegistryKey mscHandle = rk.CreateSubKey("MiscStatus"))
					mscHandle.SetValue("", "131457");

				// activex control typelib
				using (RegistryKey typeLib = rk.CreateSubKey("TypeLib"))
				{
					Guid libid = System.Runtime.InteropServices.Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					typeLib.SetValue("", libid.ToString("B"));
				}

				// set the version - use major.minor
				using (RegistryKey version = rk.CreateSubKey("Version"))
				{
					Version ver = t.Assembly.GetName().Version;
					String fmt = String.Format("{0}.{1}", ver.Major, ver.Minor);
					if (fmt == "0.0") fmt = "1.0";
					version.SetValue("", fmt);
				}
			}
		}

		[System.Runtime.InteropServices.ComUnregisterFunction]
		static void ComUnregister(Type t)
		{
			String inprocServer = "CLSID\\" + t.GUID.ToString("B");
			// Removes the whole CLSID key, including every subkey that ComRegister added.
			Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(inprocServer);
		}
	}
}
