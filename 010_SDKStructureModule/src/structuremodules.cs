using System;
using System.Collections;
using System.ComponentModel;   // For InstallerClass
using System.Configuration.Install;  // For installer, installEx
using System.Runtime.InteropServices; // For registration
using System.Reflection;
using System.Xml;
using SDKSTRUCTURELib;
using CWGenericSDKModule;

namespace SDKStructureModule
{
	#region StructureModules
	// --------------------------------------------------------------------
	#region class StructureModules
	public class StructureModules : IStructureModules, IEnumerable
	{
		private ArrayList _ModuleItems = null;
		private Hashtable _ModuleItemsList = null;

		public StructureModules()
		{
		}

		/// <summary>
		/// Items follow the order of the MODULE nodes that carry MOD_REF; others are skipped.
		/// </summary>
		public StructureModules(SDKStructure sdkStructure, XmlNodeList xmlModuleList,XmlNamespaceManager NameSpaceMgr)
		{
			_ModuleItems = new ArrayList();
			_ModuleItemsList = new Hashtable();

			if (xmlModuleList != null)
			{
				int n = 0;
				foreach(XmlNode node in xmlModuleList)
				{
					// Get Module Attribute
					XmlElement nodeElement = node as XmlElement;
					if (nodeElement != null)
					{
						XmlNode modNode = nodeElement.Attributes.GetNamedItem("MOD_REF");
						if (modNode != null)
						{
							// A MOD_REF not found in the file adds a null entry, which still
							// counts toward Count.
							_ModuleItems.Add(sdkStructure.GetModuleByName(modNode.InnerText));
							// Hashtable.Add throws ArgumentException on a repeated MOD_REF, after
							// the module has already been added to the list.
							_ModuleItemsList.Add(modNode.InnerText,n++);
						}
					}
				}
			}

		}

		#region IEnumerable Member
		public IEnumerator GetEnumerator()
		{
			return _ModuleItems.GetEnumerator();
		}
		#endregion

		#region IStructureModules Member

		public int Count
		{
			get
			{
				return _ModuleItems.Count;
			}
		}

		/// <summary>
		/// Same rules as for menu items: a string picks by MOD_REF and yields null if unknown;
		/// anything else is a one-based position that throws when out of range.
		/// </summary>
		public IStructureModule get_Item(ref object pvarIndex)
		{
			IStructureModule structureModuleItem=null;

			if (pvarIndex.GetType()== System.Type.GetType("System.String"))// Assume String
			{
				if (_ModuleItemsList.Contains(pvarIndex))
				{
					try
					{
						structureModuleItem = (IStructureModule)_ModuleItems[(int)_ModuleItemsList[pvarIndex]];
					}
					catch(Exception)
					{
						/* ignore error */
					}
				}
			}
			else // Assume Int
			{
				int nIndex = Convert.ToInt32(pvarIndex);
				structureModuleItem = (IStructureModule)_ModuleItems[nIndex-1];
			}

			return structureModuleItem;
		}

		#endregion
	}
	#endregion
	// --------------------------------------------------------------------
	#endregion

}
