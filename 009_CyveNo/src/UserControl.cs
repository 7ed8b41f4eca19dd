using System;
using System.ComponentModel;
using SDKTYPELIBLib;
using CWGenericSDKModule;
using CyriNo;

namespace CyveNo
{
	/// <summary>
	/// This is not really a user control... it is just the SDK entry point.
	/// </summary>
	[
		System.Runtime.InteropServices.ComVisible(true),
		System.Runtime.InteropServices.ProgId("CyveNo.UserControl"),
		System.Runtime.InteropServices.Guid(UserControl.ClassId)
	]
	public class UserControl : CWBaseSDKControl, ISDKModule
	{
		#region Component Designer generated code
		public const string ClassId = "F0B7A1A5-7960-479d-8BB3-7853FEC6102F";
		private string m_moduleID = "StartDC";

		private System.ComponentModel.Container components = null;
		public UserControl() : base()
		{
			// This call is required by the Component Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Opens the document once the host has handed over its manager, then asks the host to destroy this module.
		/// </summary>
		protected override void OnInitialized()
		{
			CyriNo.UserControl tmpUI = new CyriNo.UserControl();
			((ISDKModule)tmpUI).Initialize(ModuleID, FunctionID, InitString, SDKManager);
			tmpUI.ErrorMessage(m_moduleID, "DC");
			this.SDKManager.DestroyModule(m_moduleID);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		private void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
		}

		#region Com Registration Functions
		[System.Runtime.InteropServices.ComRegisterFunction()]
		static void ComRegister(Type t)
		{
			string keyname = "CLSID\\" + t.GUID.ToString("B");
			using(Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyname, true))
			{
				// Set flags
				using(Microsoft.Win32.RegistryKey  key = root.CreateSubKey("Control"))
				{
				}

				using(Microsoft.Win32.RegistryKey  key = root.CreateSubKey("MiscStatus"))
				{
					key.SetValue("", "131457");
				}

				using(Microsoft.Win32.RegistryKey  key = root.CreateSubKey("TypeLib"))
				{
					Guid g = System.Runtime.InteropServices.Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					key.SetValue("", g.ToString("B"));
				}

				using(Microsoft.Win32.RegistryKey  key = root.CreateSubKey("Version"))
				{
					Version v = t.Assembly.GetName().Version;
					string stringVersion = string.Format("{0}.{1}", v.Major, v.Minor);
					if(stringVersion == "0.0")
					{
						stringVersion = "1.0";				
					}
					key.SetValue("", stringVersion);
				}
			}
		}

		[System.Runtime.InteropServices.ComUnregisterFunction()]
		static void ComUnregister(Type t)
		{
			string keyname = @"CLSID\" + t.GUID.ToString("B");
			Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(keyname);
		}
		#endregion
		#endregion

		#region Designer generated code


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
