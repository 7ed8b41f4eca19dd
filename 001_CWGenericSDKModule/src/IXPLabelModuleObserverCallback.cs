/*
 * Names the label-module attribute an observer watches, and declares the callback that receives a
 * variable's new value for that attribute; the first four enum names all share the value 0.
 */
namespace CWGenericSDKModule
{
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum enumLabelModuleObserverType 
	{ 
		Label = 0, LabelModuleObserverText = 0, enValue = 0, enObserverChannel = 0,
		ValidEnumItemList,
		EnumItemList,
		Tooltip,
		HelpFile,
		HelpTopic,
		CurrentEnumItem,
	}

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IXPLabelModuleObserverCallback
	{
		void	OnUpdate( int iVariable, enumLabelModuleObserverType enObserver, object newValue );
	}
}
