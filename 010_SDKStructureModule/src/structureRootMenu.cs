using System;
using System.Collections;
using System.ComponentModel;   // For InstallerClass
using System.Configuration.Install;  // For installer, installEx
using System.Runtime.InteropServices; // For registration
using System.Xml;
using SDKSTRUCTURELib;
using CWGenericSDKModule;

namespace SDKStructureModule
{
	#region StructureRootMenu
	// --------------------------------------------------------------------
	#region class StructureRootMenu
	public class StructureRootMenu : IStructureMenu, IStructureXMLGetter
	{
		private XmlNamespaceManager  _NameSpaceManager;
		private XmlElement _xmlMenuElement = null;
		private StructureRootMenuItems _MenuItems = null;

		public StructureRootMenu()
		{
		}

		/// <summary>
		/// Takes the module element itself; its root items are the MENU elements under
		/// NAVIGATION_AREA.
		/// </summary>
		public StructureRootMenu(XmlElement xmlElement,XmlNamespaceManager NameSpaceMgr)
		{
			_xmlMenuElement = xmlElement;
			_NameSpaceManager = NameSpaceMgr;
		}

		public IStructureMenuItems MenuItems
		{
			get 
			{
				if (_MenuItems==null)
				{
					_MenuItems = new StructureRootMenuItems(_xmlMenuElement,_NameSpaceManager);
				}
				return  _MenuItems;
			}
		}

		#region IStructureXMLGetter Members

		public string InnerDoc()
		{
			return _xmlMenuElement.InnerXml;
		}

		#endregion
	}
	#endregion
	// --------------------------------------------------------------------
	#endregion

	#region StructureRootMenuItems
	// --------------------------------------------------------------------
	#region class StructureRootMenuItems
	public class StructureRootMenuItems : IStructureMenuItems, IStructureXMLGetter, IEnumerable
	{
		private XmlElement _xmlMenuElement = null;
		private XmlNamespaceManager  _NameSpaceManager = null;

		private ArrayList _MenuItems = null;
		private Hashtable _MenuItemsList = null;

		public StructureRootMenuItems()
		{
		}

		public StructureRootMenuItems(XmlElement xmlMenuElement,XmlNamespaceManager NameSpaceMgr)
		{
			_xmlMenuElement = xmlMenuElement;
			_NameSpaceManager = NameSpaceMgr;
			_MenuItems = new ArrayList();
			_MenuItemsList = new Hashtable();

			string strXPathQuery;
			XmlNodeList menuList=null;

			// Add all user defined methods
			strXPathQuery = "NAVIGATION_AREA/MENU";

			// Only MENU children of NAVIGATION_AREA count; MENU_DEC definitions and other nodes
			// are left out.
			menuList = _xmlMenuElement.SelectNodes(strXPathQuery,_NameSpaceManager);
			
			if (menuList != null)
			{
				int n=0;
				foreach(XmlElement element in menuList)
				{
					switch(element.LocalName) /* case-sensitive */
					{
						case "MENU":
							_MenuItems.Add(new StructureMenuItem(element,_NameSpaceManager));
							_MenuItemsList[element.Attributes.GetNamedItem("MENU_REF").InnerText] = n++;
							break;
					}
				}
			}

		}

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return _MenuItems.GetEnumerator();
		}
		#endregion

		#region IStructureMenuItems
		public int Count
		{
			get 
			{
				return _MenuItems.Count;
			}
		}

		/// <summary>
		/// Unlike StructureMenuItems, an out-of-range position returns null here instead of
		/// throwing.
		/// </summary>
		public IStructureMenuItem get_Item(ref object pvarIndex)
		{
			IStructureMenuItem structureMethod = null;

			if (pvarIndex.GetType() == System.Type.GetType("System.String")) // Assume String
				{
				if (_MenuItemsList.Contains(pvarIndex))
				{
					try
					{
						structureMethod = (IStructureMenuItem)_MenuItems[(int)_MenuItemsList[pvarIndex]];
					}
					catch (Exception)
					{
						/* ignore error */
					}
				}
			}
			else // Assume Int
			{
				int nIndex = Convert.ToInt32(pvarIndex);
				// Positions are one-based: for 3 items, 1 to 3 are valid.
				if (nIndex >= 1 && nIndex <= _MenuItems.Count)
				{
					structureMethod = (IStructureMenuItem)_MenuItems[nIndex-1];
				}
			}
			return structureMethod;
		}

		#endregion


		#region IStructureXMLGetter Members

		public string InnerDoc()
		{
			return _xmlMenuElement.InnerXml;
		}

		#endregion
	}
	#endregion
	// --------------------------------------------------------------------
	#endregion
}
