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
	#region StructureMenu
	// --------------------------------------------------------------------
	#region class StructureMenu
	public class StructureMenu : IStructureMenu, IStructureXMLGetter
	{
		private XmlNamespaceManager  _NameSpaceManager;
		private XmlElement _xmlMenuElement = null;
		private StructureMenuItems _MenuItems = null;

		public StructureMenu()
		{
		}

		/// <summary>
		/// Keeps the MENU_DEC element; its items are built on the first read of MenuItems.
		/// </summary>
		public StructureMenu(XmlElement xmlElement,XmlNamespaceManager NameSpaceMgr)
		{
			_xmlMenuElement = xmlElement;
			_NameSpaceManager = NameSpaceMgr;
		}

		public IStructureMenuItems MenuItems
		{
			get 
			{
				// Built once and then reused; this check has no lock.
				if (_MenuItems==null)
				{
					_MenuItems = new StructureMenuItems(_xmlMenuElement,_NameSpaceManager);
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

	#region StructureMenuItems
	// --------------------------------------------------------------------
	#region class StructureMenuItems
	public class StructureMenuItems : IStructureMenuItems, IStructureXMLGetter, IEnumerable
	{
		private XmlElement _xmlMenuElement = null;
		private XmlNamespaceManager  _NameSpaceManager = null;

		private ArrayList _MenuItems = null;
		private Hashtable _MenuItemsList = null;
		private object _LockMemberAccess = new object(); // Lock member access variables

		public StructureMenuItems()
		{
		}

		/// <summary>
		/// Collects VARIABLE_NAV, METHOD_NAV and MENU children in document order; other children
		/// are skipped, and the reference attribute each one needs must exist or this throws.
		/// </summary>
		public StructureMenuItems(XmlElement xmlMenuElement,XmlNamespaceManager NameSpaceMgr)
		{
			_xmlMenuElement = xmlMenuElement;
			_NameSpaceManager = NameSpaceMgr;

			lock(_LockMemberAccess)
			{
				_MenuItems = new ArrayList();
				_MenuItemsList = new Hashtable();

				string strXPathQuery;
				XmlNodeList menuList=null;

				// Add all user defined methods
				strXPathQuery = "./*";

				menuList = _xmlMenuElement.SelectNodes(strXPathQuery,_NameSpaceManager);
			
				if (menuList != null)
				{
					int n=0;
					foreach(XmlElement element in menuList)
					{
						// LocalName is compared with exact case, so element names must match these
						// literals exactly.
						switch(element.LocalName)/* case-sensitive */ 
						{
							case "VARIABLE_NAV": // NICHT ÄNDERN WEGEN CASE SENSITIVE
								_MenuItems.Add(new StructureMenuItem(element,_NameSpaceManager));
								// n counts only kept items, so the stored value is the zero-based
								// slot in _MenuItems; a repeated reference overwrites the earlier
								// entry and points at the later item.
								_MenuItemsList[element.Attributes.GetNamedItem("VAR_REF").InnerText] = n++;
								break;
							
							case "METHOD_NAV": // NICHT ÄNDERN WEGEN CASE SENSITIVE
								_MenuItems.Add(new StructureMenuItem(element,_NameSpaceManager));
								_MenuItemsList[element.Attributes.GetNamedItem("MET_REF").InnerText] = n++;
								break;

							case "MENU": // NICHT ÄNDERN WEGEN CASE SENSITIVE
								_MenuItems.Add(new StructureMenuItem(element,_NameSpaceManager));
								_MenuItemsList[element.Attributes.GetNamedItem("MENU_REF").InnerText] = n++;
								break;
						}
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
		/// A string key looks the item up by reference name and yields null if unknown; any other
		/// type is read as a one-based position, so 1 gives the first item.
		/// </summary>
		public IStructureMenuItem get_Item(ref object pvarIndex)
		{
			IStructureMenuItem structureMethod = null;

			lock(_LockMemberAccess)
			{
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
					// There is no range check; 0 or a value past Count throws
					// ArgumentOutOfRangeException.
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
