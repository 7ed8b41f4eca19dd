// Stand-in for the device's menu observers (part of the SDK host stand-in, added for the parameter views
// 014/017): each menu of Dianav.xml answers the menu attribute (8, the menu's appearance) with its items as
// object[n,3] of {id, flags (1 read-only, 2 review, 4 hidden), kind (0 variable, 1 menu, 2 status, 3 method)},
// and with the same items the extended menu items attribute (7, read by the parameter print 003).
using System.Xml;

namespace SDKHost
{
	public partial class Device
	{
		public const int MenuAttribute = 8;
		public const int MenuItemsExtAttribute = 7;

		/// <summary>Makes each MENU_DEC an observable object whose menu attribute holds its items.</summary>
		private void AddMenuContents(XmlDocument doc)
		{
			foreach (XmlElement menu in doc.SelectNodes("//MENU_DEC"))
			{
				XmlNodeList items = menu.SelectNodes("VARIABLE_NAV|MENU|METHOD_NAV");
				object[,] content = new object[items.Count, 3];
				for (int i = 0; i < items.Count; i++)
				{
					XmlElement item = (XmlElement)items[i];
					content[i, 0] = item.GetAttribute(item.Name == "MENU" ? "MENU_REF" : item.Name == "METHOD_NAV" ? "MET_REF" : "VAR_REF");
					content[i, 1] = 0;
					content[i, 2] = item.Name == "VARIABLE_NAV" ? 0 : item.Name == "MENU" ? 1 : 3;
				}
				string id = menu.GetAttribute("MENU_ID");
				if (!_Variables.ContainsKey(id))
					_Variables[id] = new Variable();
				_Variables[id].Attributes[MenuAttribute] = content;
				_Variables[id].Attributes[MenuItemsExtAttribute] = content;
			}
		}
	}
}
