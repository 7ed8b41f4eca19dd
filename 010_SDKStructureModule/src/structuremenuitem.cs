using System.ComponentModel;   // For InstallerClass
using System.Configuration.Install;  // For installer, installEx
using System.Runtime.InteropServices; // For registration
using System.Xml;
using SDKSTRUCTURELib;
using CWGenericSDKModule;

namespace SDKStructureModule
{
	#region StructureMenuItem
	// --------------------------------------------------------------------
	#region class StructureMenuItem
	public class StructureMenuItem : IStructureMenuItem, IStructureXMLGetter
	{
		private string _strItemName;
		private XmlElement _xmlMenuItemElement = null;
		private XmlNamespaceManager _NameSpaceManager = null;
		/// <summary>
		/// Stays -1 when the element name matches none of the cases below, and the name then stays
		/// null.
		/// </summary>
		private enumMenuItemKind _enMenuItemKind = (enumMenuItemKind)(-1); // Invalid unless set below

		public StructureMenuItem()
		{
		}

		public StructureMenuItem(XmlElement xmlElement,XmlNamespaceManager NameSpaceMgr)
		{
			_xmlMenuItemElement = xmlElement;
			_NameSpaceManager = NameSpaceMgr;
			// Matches on Name, which includes any prefix, while the collections match on
			// LocalName; a prefixed element gets kind -1.
			switch(xmlElement.Name)
			{
				case "VARIABLE_NAV":
					_enMenuItemKind = enumMenuItemKind.structVariable;
					_strItemName = _xmlMenuItemElement.Attributes.GetNamedItem("VAR_REF").InnerText;
					break;
					
				case "METHOD_NAV":
					_enMenuItemKind = enumMenuItemKind.structMethod;
					_strItemName = _xmlMenuItemElement.Attributes.GetNamedItem("MET_REF").InnerText;
					break;
					
				case "MENU":
					_enMenuItemKind = enumMenuItemKind.structMenu;
					_strItemName = _xmlMenuItemElement.Attributes.GetNamedItem("MENU_REF").InnerText;
					break;
			}
		}

		public enumMenuItemKind Kind
		{
			get
			{
				return _enMenuItemKind;
			}
		}

		public IStructureDisplay Display
		{
			get 
			{
				return null;
			}
		}

		public string Name
		{
			get 
			{
				return _strItemName;
			}
		}
		#region IStructureXMLGetter Members
		public string InnerDoc()
		{
			return _xmlMenuItemElement.InnerXml;
		}
		#endregion
	}
	#endregion
	// --------------------------------------------------------------------
	#endregion
}
