/*
 * Declares the label-module observation kinds, whose integer values CWLabelModuleObserver passes
 * to the SDK and casts back in Update, plus their callback.
 */
using SDKTYPELIBLib;

namespace CWGenericSDKModule
{
	[System.Runtime.InteropServices.ComVisible (false) ]
	public enum enumLabelModuleObserverType
	{
		Label				= 0,
		ValidEnumItemList	= 1,
		EnumItemList		= 2,
		Tooltip				= 3,
		HelpFile			= 4,
		HelpTopic			= 5,
		CurrentEnumItem		= 6
	}

	[System.Runtime.InteropServices.ComVisible (false) ]
	public interface IXPLabelModuleObserverCallback
	{
		void OnUpdate (int iVariable, enumLabelModuleObserverType enObserver, object newValue);
	}
}
