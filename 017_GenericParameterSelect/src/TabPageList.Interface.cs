using System;
using SDKTYPELIBLib;

namespace GenericParameterSelect
{
	/// <summary>
	/// managed list object: writing the active list to the interface menu
	/// </summary>
	public partial class TabPageList
	{
		private const string _csInterfaceSeparator = "|";

		/// <summary>
		/// write active elements to the variables of the interface menu,
		/// each as "module|menu|param|idx|online/offline", unused variables empty
		/// </summary>
		private void WriteActiveToInterface()
		{
			if ((_ObsInterfaceMenuArray != null) && (_listActive != null) && (_ListManagerCB != null))
			{
				for (int i = 0; i < _ObsInterfaceMenuArray.Count; i++)
				{
					string sValue = "";
					TabPageListItem item = _listActive[i];
					if (item != null)
					{
						sValue = String.Join(_csInterfaceSeparator, new string[] {
							_sModuleId, item.menuId, item.currentId, item.indexStrucMenu.ToString(),
							(item.accessType == enumSDKAccessType.SDKACCESS_ONLINE) ? "online" : "offline" });
					}
					_ListManagerCB.WriteParameterValue(enumSDKAccessType.enumSDKAccessWrite, _sInterfaceMenuId, _ObsInterfaceMenuArray[i]._Id, sValue);
				}
			}
		}
	}
}
