using System;
using System.IO;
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
	public class Const
	{
		public const string _cstrProgId = "TorteLor.StructureModule";
		public const string _cstrClassId = "CD3FFF06-D29B-4D5D-B930-E547B4681B44";
	}
}

namespace TorteLor
{
	/// <summary>
	/// Do the COM registration when the assembly's installed
	/// Derives from the Installer class and has the RunInstallerAttribute set to true
	/// </summary>
	[RunInstaller(true),ComVisible(false)]
	public class InstallHelper:Installer
	{
		public InstallHelper()
		{
		}

		/// <summary>
		/// Override the Install method, take the registration steps.
		/// </summary>
		/// <param name="stateSaver"></param>
		public override void Install(System.Collections.IDictionary stateSaver)
		{
			//Call the Installer class's Install method
			base.Install(stateSaver);

			//Get a reference to the executing assembly
			Assembly ass = this.GetType().Assembly;

			// Create an instance of RegistrationServices object - this contains
			// the methods for creating the registry entries
			RegistrationServices regsrv = new RegistrationServices();

			// SetCodeBase records the assembly path in the registry so COM can load it without the
			// global assembly cache; a false result aborts the install.
			if (! regsrv.RegisterAssembly(ass,AssemblyRegistrationFlags.SetCodeBase))
			{
				throw new System.Configuration.Install.InstallException("Failed To Register for COM");
			}

		}


		/// <summary>
		/// Override the Unistall so that we can clean the registry at uninstall time
		/// </summary>
		/// <param name="savedState"> A dictionary that reflects the current system state.</param>
		public override void Uninstall(System.Collections.IDictionary savedState)
		{
			//Call the Installer class's Uninstall method
			base.Uninstall(savedState);

			//Get a reference to the executing assembly
			Assembly ass = this.GetType().Assembly;

			// Create an instance of RegistrationServices object - this contains
			// the methods for deleting the COM registry entries
			RegistrationServices regsrv = new RegistrationServices();

			// A false result aborts the uninstall, leaving any registry entries in place.
			if (! regsrv.UnregisterAssembly(ass))
			{
				throw new System.Configuration.Install.InstallException("Failed To Unregister for COM");
			}
		}
	}
}

namespace SDKStructureModule
{
	/// <summary>
	/// ProgId and Guid repeat the strings in Const; COM clients find the class by these values, so
	/// both places must change together.
	/// </summary>
	[ProgIdAttribute("TorteLor.StructureModule"),GuidAttribute("CD3FFF06-D29B-4D5D-B930-E547B4681B44")]
	public class SDKStructure : CWBaseSDKControl, IStructure, IStructureXMLGetter
	{
		#region Members
		private XmlDocument _Dianav = null;
		private bool _bDianavActivated = false;
		private object _LockMemberAccess = new object(); // Lock member access variables
		#endregion
		#region Member-Variables

		private XmlNamespaceManager  _NameSpaceMgrDianav;
		private Hashtable _Modules;
		#endregion


		#region Construction

		public SDKStructure()
		{
		}

		#endregion

		protected override void OnInitialized()
		{
			_Modules = new Hashtable();
			base.OnInitialized ();
		}

		protected override void OnRelease()
		{
			base.OnRelease();

			if (_Modules != null)
			{
				_Modules.Clear();
				_Modules = null;
			}

		}

		/// <summary>
		/// Loads the file at most once; if reading or validation fails the flag stays false and the
		/// next call tries again, while _Dianav may still be null.
		/// </summary>
		private void dynActivateDianav()
		{
			if (!_bDianavActivated)
			{
				// ReadDianav
				string db = this.SDKDDInformation.DataPath;;
				// Both files are expected side by side in the data path, under these fixed names.
				string dbXml = db + "\\Dianav.xml";
				string dbXsd = db + "\\Dianav_schema.xsd";
				if (ReadAndValidateXML(dbXml, dbXsd, ref _Dianav))
				{
					_NameSpaceMgrDianav = new XmlNamespaceManager(_Dianav.NameTable);
					InitializeXMLNSManager(ref _NameSpaceMgrDianav, _Dianav.DocumentElement);
					_bDianavActivated=true;
				}
			}
		}


		/// <summary>
		/// Returns false when either file cannot be opened or the document breaks the schema;
		/// docXml is set only after the schema has been read, so on failure it may stay unchanged.
		/// </summary>
		private bool ReadAndValidateXML(string strFileName, string strSchemaName, ref XmlDocument docXml)
		{
			bool bOk = true;

			// Open XML-Scheme
			FileStream fileXSD=null;
			FileStream fileXML=null;
			try
			{	
				fileXSD = File.OpenRead(strSchemaName);
				fileXML = File.OpenRead(strFileName);
			}
			catch
			{
				bOk = false;
				if (fileXSD != null) fileXSD.Close();
			}

			if (bOk)
			{
				// Create validating XMl - reader
				XmlValidatingReader xmlValidator = new XmlValidatingReader(fileXML,XmlNodeType.Element,null);

				try
				{
					// Read XMLSchema
					System.Xml.Schema.XmlSchema xsd = System.Xml.Schema.XmlSchema.Read(fileXSD,null);

					xmlValidator.Schemas.Add(xsd);
					xmlValidator.ValidationType = ValidationType.Schema;
					// With a resolver that has no permission, nothing outside the two opened files is
					// fetched while validating.
					xmlValidator.XmlResolver = new XmlSecureResolver(new XmlUrlResolver(), new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));
					docXml = new XmlDocument();

					// Read XML
					docXml.Load(xmlValidator);
				}
				catch
				{
					bOk = false;
				}

				// Both streams are closed here only when both opened; if just the schema opened, it
				// is closed where the open failed.
				fileXML.Close();
				fileXSD.Close();
			}

			return bOk;
		}

		#region XML - NameSpaces
		/// <summary>
		/// Registers every prefixed xmlns of the node, and binds the default namespace to
		/// DefaultAlias ("x" when empty).
		/// </summary>
		public static bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node, string DefaultAlias)
		{
			// Parse for namespace aliases
			bool bHasDefaultAlias = false;
			if (DefaultAlias == "")
			{
				DefaultAlias = "x";
			}

			XmlAttribute x;
			foreach (XmlAttribute attr in node.Attributes) 
			{
				x = attr; // (XmlAttribute)
				if (x.Prefix == "xmlns") 
				{
					nsMgr.AddNamespace(x.LocalName, x.Value);
				}
				else if (x.LocalName == "xmlns") 
				{
					// The flag is never set to true, so the fixed namespace below is always added
					// under DefaultAlias and replaces any default namespace found here.
					bHasDefaultAlias = false;
					nsMgr.AddNamespace(DefaultAlias, x.Value);
				}
			
			}

			if (!bHasDefaultAlias)
			{
				nsMgr.AddNamespace(DefaultAlias, "http://www.zenbefen.biz/2003/dianavloc");
			}

			return true;
		}

		public bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node)
		{
			return InitializeXMLNSManager(ref nsMgr, node, "x");
		}
		#endregion

		#region IStructureProjImpl
		/// <summary>
		/// Modules are cached by name under the lock, so each MOD_ID element is wrapped once; a
		/// name not in the file returns null and is not cached.
		/// </summary>
		public SDKSTRUCTURELib.IStructureModule GetModuleByName(string strModuleName)
		{
			StructureModule structureModule = null;  // Default return value
			lock(_LockMemberAccess)
			{
				if (_Modules.Contains(strModuleName))
				{
					structureModule = (StructureModule)_Modules[strModuleName];
				}
				else
				{
					dynActivateDianav();

					// The name is pasted into the XPath as is; a quote in it breaks the query.
					string strXPathQuery = "//dn:DIANAV/MODULES/MODULE_DEC[@MOD_ID='" + strModuleName + "']";
					if (_bDianavActivated && _Dianav.SelectSingleNode(strXPathQuery,_NameSpaceMgrDianav) != null)
					{
						structureModule = new StructureModule((XmlElement)_Dianav.SelectSingleNode(strXPathQuery,_NameSpaceMgrDianav),_NameSpaceMgrDianav);
						if (structureModule != null)
						{
							_Modules.Add(strModuleName, structureModule);
						}
					}
				}
			}
			return structureModule;
		}

		/// <summary>
		/// Returns null when no FUNCTION_ID matches; bIsOnline is then false.
		/// </summary>
		public SDKSTRUCTURELib.IStructureModules GetModulesForFunctionId(int iFunctionId, out bool bIsOnline)
		{
			bIsOnline = false;
			StructureModules structureModuleList = null;
			lock (_LockMemberAccess)
			{
				dynActivateDianav();

				string strXPathQueryFuncID = "//dn:DIANAV/FUNCTION_IDS/FUNCTION_ID[@ID='" + iFunctionId.ToString() + "']";
				XmlNode xmlFuncNode = _bDianavActivated ? _Dianav.SelectSingleNode(strXPathQueryFuncID,_NameSpaceMgrDianav) : null;

				if (xmlFuncNode != null)
				{
					XmlElement nodeFuncElem = xmlFuncNode as XmlElement;
					if (nodeFuncElem != null)
					{
						XmlNode funcNode = nodeFuncElem.Attributes.GetNamedItem("IS_ONLINE");
						string strIsOnline=null;
						if (funcNode != null) strIsOnline = funcNode.InnerText;
						if (strIsOnline != null)
						{
							// IS_ONLINE counts as online for "1" or "true" in any case; any other
							// value means offline.
							bIsOnline = strIsOnline=="1" || strIsOnline.ToLower()=="true";
						}
						else  bIsOnline = (iFunctionId!=4);
						XmlNodeList xmlNodeList = nodeFuncElem.SelectNodes("MODULE",_NameSpaceMgrDianav);
						// Each MODULE child is resolved through GetModuleByName, which takes
						// _LockMemberAccess again; the lock is re-entrant on the same thread.
						structureModuleList = new StructureModules(this, xmlNodeList,_NameSpaceMgrDianav);
					}
				}
			}
			return structureModuleList;
		}

		public SDKSTRUCTURELib.IStructureModules GetModules()
		{
			return null;
		}

		#endregion

		#region IStructureProj Member

		public string Document
		{
			get
			{
				return "DIANAV";
			}
		}

		public int Version
		{
			get
			{
				return 1;
			}
		}

		public SDKSTRUCTURELib.IStructureObjects Objects
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region IStructureXMLGetter
		/// <summary>
		/// Loads the navigation file if no lookup has; null when it cannot be loaded.
		/// </summary>
		public string InnerDoc()
		{
			lock(_LockMemberAccess)
			{
				dynActivateDianav();
				return _bDianavActivated ? _Dianav.InnerXml : null;
			}
		}

		#endregion
	}
}
