/*
 * Contract for a component that is set up with its manager, the SDK manager, a label module and a
 * language, is told of language changes, and is then released.
 */
using SDKTYPELIBLib;

namespace CWGenericSDKModule
{
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IXPComponent
	{
		bool	Initialize( IXPComponentManager pComponentManager, ISDKManager pManager, 
			ISDKLabelModule pLabelModule, string strCurrentLanguage );
		void	OnLanguageIDChange( string strLanguageID );
		void	Release();
	}
}
