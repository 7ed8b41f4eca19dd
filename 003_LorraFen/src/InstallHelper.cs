using System.Collections;

using System.Reflection;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;			// marshalling



namespace LorraFen
{
	/// <summary>
	/// Summary description for InstallHelper.
	/// </summary>
	[RunInstaller(true)]
	[ComVisibleAttribute(false)]
	public class InstallHelper : System.Configuration.Install.Installer
	{
		public InstallHelper()
		{
		}

		/// <summary>
		/// The base install runs first. A failed COM registration throws InstallException, which
		/// makes the installer roll back.
		/// </summary>
		public override void Install(System.Collections.IDictionary stateSaver)
		{
			base.Install(stateSaver);

			RegistrationServices objRegHelper = new RegistrationServices();
			// SetCodeBase records the assembly's path so COM clients can load it from its install
			// folder.
			if (!objRegHelper.RegisterAssembly(base.GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase))
			{
				throw new InstallException("Failed To Register for COM");
			}
		}

		public override void Uninstall(System.Collections.IDictionary savedState)
		{
			base.Uninstall(savedState);

			RegistrationServices objRegHelper = new RegistrationServices();
			if (!objRegHelper.UnregisterAssembly(base.GetType().Assembly))
			{
				throw new InstallException("Failed To Unregister for COM");
			}
		}
	}
}
