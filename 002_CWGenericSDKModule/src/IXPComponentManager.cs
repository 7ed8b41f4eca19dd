/*
 * Manager contract with the same initialize, release and language-change lifecycle as a component,
 * plus adding, removing and looking up components by name.
 */
using SDKTYPELIBLib;

namespace CWGenericSDKModule
{
	[System.Runtime.InteropServices.ComVisible (false) ]
	public interface IXPComponentManager
	{
		bool Initialize (ISDKManager pManager, ISDKLabelModule pLabelModule, string strLanguageID);
		void Release ();
		void OnLanguageIDChange (string strLanguageID);

		bool AddComponent (string strComponentName, IXPComponent pNewObserver);
		bool RemoveComponent (string strComponentName);
		IXPComponent GetComponent (string strComponentName);
	}
}
