/*
 * Callback that receives a variable's new value for one standard SDK attribute observer; it is
 * hidden from COM.
 */
using SDKTYPELIBLib;

namespace CWGenericSDKModule
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IXPObserverCallback
	{
		void	OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue );
	}
}
