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
	#region StructureModule
	// --------------------------------------------------------------------
	#region class StructureModule
	public class StructureModule : IStructureModule, IStructureXMLGetter
	{
		private XmlElement _xmlModuleElement;
		private Hashtable _Menus;
		private XmlNamespaceManager _NameSpaceManager;
		private StructureRootMenu _RootMenu;
		
		public StructureModule()
		{
		}

		/// <summary>
		/// Menus are looked up lazily by GetMenu and cached per name.
		/// </summary>
		public StructureModule(XmlElement xmlNode,XmlNamespaceManager NameSpaceMgr)
		{
			_xmlModuleElement = xmlNode;
			_NameSpaceManager = NameSpaceMgr;
			_Menus = new Hashtable();
		}


		#region IStructureModule Member

		public enumModuleKind Kind
		{
			get 
			{
				enumModuleKind enKind = (enumModuleKind)(-1);
				// Only the xsi:type value "dn:standardmoduleType" is recognised, compared as
				// literal text with that prefix; anything else, or no type, gives -1.
				XmlNode typeNode = _xmlModuleElement.Attributes.GetNamedItem("type","http://www.w3.org/2001/XMLSchema-instance");
				if (typeNode != null && typeNode.InnerText=="dn:standardmoduleType")
				{
					enKind = enumModuleKind.structStandardModule;
				}
				return enKind;
			}
		}

		public IStructureHeader GetHeader()
		{
			return null;
		}

		public IStructureMenu GetHomeMenu()
		{
			return null;
		}

		public IStructureDisplay GetDisplay(string strDisplayName)
		{
			return null;
		}

		public string Name
		{
			get 
			{
				// Throws NullReferenceException when the element has no MOD_ID attribute.
				string strName = _xmlModuleElement.Attributes.GetNamedItem("MOD_ID").InnerText;
				return strName;
			}
		}

		#endregion

		#region IStructureModuleImpl
		public IStructureMenu GetRootMenu()
		{
			if (_RootMenu == null)
			{
				_RootMenu = new StructureRootMenu(_xmlModuleElement,_NameSpaceManager);
			}
			return _RootMenu;
		}

		public IStructureMenu GetMenu(string strMenuName)
		{
			IStructureMenu structureMenu = null;
			// A null or empty name returns the root menu.
			if (  strMenuName == null || strMenuName == "" )
			{
				structureMenu = GetRootMenu();
			}
			else
			{
				if (_Menus.Contains(strMenuName))
				{
					structureMenu = (StructureMenu)_Menus[strMenuName];
				}
				else
				{
					// Auf keinen Fall die navigation notwendig, da in der Dianav schon Modul und Menüname ausreichend eindeutig sind
					string strXPathQuery = "NAVIGATION_AREA/MENU_DEC[@MENU_ID='" + strMenuName + "']";
					// Only menus directly under this module's NAVIGATION_AREA are searched; an
					// unknown name returns null and is not cached.
					if (_xmlModuleElement.SelectSingleNode(strXPathQuery,_NameSpaceManager) != null)
					{
						StructureMenu structureProjMenu = new StructureMenu((XmlElement)_xmlModuleElement.SelectSingleNode(strXPathQuery,_NameSpaceManager),_NameSpaceManager);
						_Menus.Add(strMenuName,structureProjMenu);
						structureMenu = structureProjMenu;
					}
				}
			}
			return structureMenu;
		}
		#endregion

		#region IStructureXMLGetter Members

		public string InnerDoc()
		{
			return _xmlModuleElement.InnerXml;
		}

		#endregion

	}
	#endregion
	// --------------------------------------------------------------------
	#endregion
}
