// Stand-in for the host's COM type library SDKSTRUCTURELib (the structure module's interfaces, which
// 010 implements and the modules call). Written from the parts' calls and implementations.
using System.Collections;

namespace SDKSTRUCTURELib
{
	public enum enumModuleKind
	{
		structStandardModule = 0,
	}

	public enum enumMenuItemKind
	{
		SDK_menuitemkind_unknown = -1, enSO_NA = -1,
		structVariable = 0, enumMenuItemKind_PARAMETER = 0, SDK_menuitemkind_parameter = 0, MenuItemKind_Measure = 0,
		enSO_ITEM_VARIABLE = 0, sdkMenuKindVariable = 0, enumMenuItemKind_Var = 0,
		structMethod = 1,
		structMenu = 2, enumMenuItemKind_FOLDER = 2, SDK_menuitemkind_menu = 2, MenuItemKind_Intervention = 2,
		enSO_ITEM_MENU = 2, sdkMenuKindMenu = 2, enumMenuItemKind_Menu = 2, enMenuItemMenu = 2,
		SDK_menuitemkind_menuref = 3,
		enumMenuItemKind_READ = 4,
		MenuItemKind_Timeslice = 5, enSO_ITEM_STATUS = 5,
	}

	/// <summary>
	/// These interfaces also carry none of the COM import and GUID attributes that an interop
	/// assembly's interfaces have, so here they are plain .NET interfaces.
	/// </summary>
	public interface IStructureXMLGetter
	{
		string InnerDoc();
	}

	public interface IStructureHeader
	{
	}

	public interface IStructureDisplay
	{
	}

	public interface IStructureObjects
	{
	}

	public interface IStructureMenuItem
	{
		enumMenuItemKind Kind { get; }
		IStructureDisplay Display { get; }
		string Name { get; }
	}

	public interface IStructureMenuItems : IEnumerable
	{
		int Count { get; }
		IStructureMenuItem get_Item(ref object pvarIndex);
	}

	public interface IStructureMenu
	{
		IStructureMenuItems MenuItems { get; }
		string InnerDoc();
	}

	public interface IStructureModule
	{
		enumModuleKind Kind { get; }
		IStructureHeader GetHeader();
		IStructureMenu GetHomeMenu();
		IStructureDisplay GetDisplay(string strDisplayName);
		string Name { get; }
		IStructureMenu GetRootMenu();
		IStructureMenu GetMenu(string strMenuName);
	}

	public interface IStructureModules : IEnumerable
	{
		int Count { get; }
		IStructureModule get_Item(ref object pvarIndex);
	}

	public interface IStructure
	{
		IStructureModule GetModuleByName(string strModuleName);
		IStructureModules GetModulesForFunctionId(int iFunctionId, out bool bIsOnline);
		IStructureModules GetModules();
		string Document { get; }
		int Version { get; }
		IStructureObjects Objects { get; }
	}
}
