using System.Configuration.Install;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace JalleRex
{
    [RunInstaller(true)]
    [ComVisible(false)]
    public class InstallHelper : Installer
    {
        public InstallHelper()
        { 
        } 

        /// <summary>
        /// SetCodeBase records the assembly path so COM clients can load it from outside the GAC.
        /// </summary>
        public override void Install(IDictionary stateSaver)             { 
            base.Install(stateSaver); 
            RegistrationServices regsrv = new RegistrationServices(); 
            // A false return fails the install instead of letting it finish unregistered.
            if (!regsrv.RegisterAssembly(this.GetType().Assembly,AssemblyRegistrationFlags.SetCodeBase)) 
                throw new InstallException("Failed To Register for COM");             
        } 
        public override void Uninstall(IDictionary savedState)              { 
            base.Uninstall(savedState); 
            RegistrationServices regsrv = new RegistrationServices(); 
            // A false return fails the uninstall so the COM registration is not silently left
            // behind.
            if (!regsrv.UnregisterAssembly(this.GetType().Assembly))                  throw new InstallException("Failed To Unregister for COM");             
        }
    }
}
