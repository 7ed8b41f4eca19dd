using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Collections;
using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
    public class DianavLocExposer : IParamDataProvider
	{
		#region Static member definitions        
		public const string				_cstrDefaultLanguageName = "en";

		// Internal help file entry
		internal const string			_cstrInternalHelpFileParameters = "__LABEL_MODULE_PARAMETERS";
		internal const string			_cstrInternalParamHelpFileFRef = "__LABEL_MODULE_PARAM_HELPFILE_FREF";
		internal const string			_cstrInternalParamHelpFileAnchors = "__LABEL_MODULE_PARAM_HELPFILE_ANCHORS";

		// .xml parts namming definiton
		private const string			_cstrDianavLocName = "DianavLoc.xml";
		private const string			_cstrDianavLocSchemaName = "DianavLoc_schema.xsd";
		private const string			_cstrDianavLocNameSpace = "http://www.zenbefen.biz/2003/dianavloc";
		private const string			_cstrLangElementName = "LANG";
		private const string			_cstrLangIDAttributetName = "ID";
		private const string			_cstrScopeElementName = "SCOPE";
		private const string			_cstrScopeIDAttributetName = "ID";
		private const string			_cstrParamElementName = "ID";
		private const string			_cstrParamIDAttributetName = "NAME";
		private const string			_cstrHelpFileElementName = "HELPFILE";
		private const string			_cstrLabelElementName = "LABEL";
		private const string			_cstrTooltipElementName = "TOOLTIP";
		private const string			_cstrHelptopicElementName = "HELPTOPIC";
		private const string			_cstrEnumElementName = "ENUM";
		private const string			_cstrIDAttributetName = "ID";
		private const string			_cstrDDStringAttributetName = "DDSTRING";
		private const string			_cstrLegendAttributetName = "LEGEND";
		private const string			_cstrFREFAttribute = "FREF";
		private const string			_cstrAnchorAttibute = "ANCHORS";
		private const string			_cstrDefaultNamespaceAlias = "x";
		private const string			_cstrNameSpacePrefix = "xmlns";


		// Member definition
		private Hashtable				_LanguageList;
		private string					_strDataPath;
		private bool					_bIsDianavLocLoaded = false;
		#endregion Static member definitions        


		#region Constructor and Destructor
		public DianavLocExposer(string strDataPath, string[] strAdditionalFiles)
		{
			_LanguageList = new Hashtable();
			_strDataPath = strDataPath;
			// Only the main file's result is kept; failures of the additional files are silently
			// ignored.
			_bIsDianavLocLoaded = LoadDianavLoc(_cstrDianavLocName);

			// Load other DianavLoc.xml files
			if (strAdditionalFiles != null)
			{
				foreach (string strFileName in strAdditionalFiles)
				{
					// Additional files merge into the same tables, and entries already present
					// take precedence.
					LoadDianavLoc(strFileName);
				}
			}
		}

		public void Release()
		{
			// Release ParamData
			foreach (DictionaryEntry deLang in _LanguageList)
			{
				Hashtable htLangScope = deLang.Value as Hashtable;

				foreach (DictionaryEntry deScope in htLangScope)
				{
					Hashtable htScopeParam = deScope.Value as Hashtable;

					foreach (DictionaryEntry deParam in htScopeParam)
					{
						ParamDataBase pDataBase = deParam.Value as ParamDataBase;
						// Assumes every stored value is a ParamDataBase; any other value would
						// cause a null dereference.
						pDataBase.OnRelease();
					}

					htScopeParam.Clear();
				}
				htLangScope.Clear();
			}

			_LanguageList.Clear();
			// After Release the provider cannot be used for loading again; GetParameterData then
			// returns null because of the null check.
			_LanguageList = null;
		}
		#endregion Constructor and Destructor


		#region Public Interface Implementation: IParamDataProvider

		public IParamData GetParameterData(string bstrLanguageId, string bstrScope, string bstrParameter)
		{
			ParamDataBase			result = null;

			Hashtable htLangHashtable = _LanguageList;
			if (htLangHashtable != null && htLangHashtable.Contains(bstrLanguageId))
			{
				Hashtable htLangScopes = htLangHashtable[bstrLanguageId] as Hashtable;

				// Assumes every language entry holds a Hashtable; a non-Hashtable value would
				// throw here.
				if (htLangScopes.Contains(bstrScope))
				{
					Hashtable htLangParams = htLangScopes[bstrScope] as Hashtable;

					if (htLangParams.Contains(bstrParameter))
					{
						result = htLangParams[bstrParameter] as ParamDataBase;
					}
				}
			}

			// ファレールバックString情報の取得
			if (result != null && 
				bstrLanguageId != _cstrDefaultLanguageName && 
				result.FallbackParamData == null)
			{
				// Fills the fallback once, on the first lookup in a non-English language; later
				// lookups reuse it. When English lacks the same scope and parameter, this stays
				// null and the lookup is repeated on every call.
				result.FallbackParamData = GetParameterData(_cstrDefaultLanguageName, bstrScope, bstrParameter) as ParamDataBase;
			}

			return result;
		}
		#endregion Public Interface Implementation: IParamDataProvider


		#region Public Static Methods and utilities
		/// <summary>
		/// Returns false, with docXml null, when either file cannot be opened or the data fails
		/// schema validation; both streams are closed on every path except an exception thrown
		/// outside the try blocks.
		/// </summary>
		private bool ReadAndValidateXML(string strFileName, string strSchemaName, out XmlDocument docXml)
		{
			bool isSucceeded = true;
			docXml = null;

			// Check file exists			
			FileStream fsSchema = null;
			FileStream fsData = null;

			try
			{
				fsSchema = File.OpenRead(strSchemaName);
				fsData = File.OpenRead(strFileName);
			}
			catch
			{
				isSucceeded = false;
				// fsSchema opens first, so when the data file is missing only the schema stream is
				// open and must be closed.
				if (fsData != null)
				{
					fsData.Close();
				}
				fsData = null;
				if (fsSchema != null)
				{
					fsSchema.Close();
				}
				fsSchema = null;
			}

			if (isSucceeded)
			{
				XmlValidatingReader xvrData = new XmlValidatingReader(fsData, XmlNodeType.Document, null);
				// A resolver that has no permission keeps the reader from fetching external DTDs or
				// entities while loading.
				xvrData.XmlResolver = new XmlSecureResolver(new XmlUrlResolver(), new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));

				try
				{
					// Scheme validation
					XmlSchema xsDianavLoc = XmlSchema.Read(fsSchema, null);
					xvrData.Schemas.Add(xsDianavLoc);
					xvrData.ValidationType = ValidationType.Schema;

					// Create data
					docXml = new XmlDocument();
					docXml.Load(xvrData);
				}
				catch
				{
					docXml = null;
					isSucceeded = false;
				}

				fsData.Close();
				fsSchema.Close();
			}

			return isSucceeded;
		}

		/// <summary>
		/// Maps every prefixed xmlns declaration under its own prefix and the default xmlns under
		/// DefaultAlias; without a default declaration, the alias is bound to the DianavLoc
		/// namespace.
		/// </summary>
		public static bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node, string DefaultAlias)
		{
			bool found = false;

			// set default value
			if (DefaultAlias == string.Empty)
			{
				DefaultAlias = _cstrDefaultNamespaceAlias;
			}

			// getting Document Element from all attributes
			foreach (XmlAttribute attr in node.Attributes)
			{
				if (attr.Prefix == _cstrNameSpacePrefix)
				{
					nsMgr.AddNamespace(attr.LocalName, attr.Value);
				} 
				else if (attr.LocalName == _cstrNameSpacePrefix)
				{
					found = true;
					nsMgr.AddNamespace(DefaultAlias, attr.Value);
				}
			}

			if (! found)
			{
				// substitute default alias and DocumentElement
				nsMgr.AddNamespace(DefaultAlias, _cstrDianavLocNameSpace);
			}
			return true;
		}

		public bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node)
		{
			return InitializeXMLNSManager(ref nsMgr, node, _cstrDefaultNamespaceAlias);
		}
		#endregion Public Static Methods and utilities



        
		#region Private Methods
		private bool LoadDianavLoc(string strFileName)
		{
			bool result = false;

			XmlDocument xmlDianavLoc;
			if (ReadAndValidateXML(_strDataPath + "\\" + strFileName, _strDataPath + "\\" + _cstrDianavLocSchemaName, out xmlDianavLoc))
			{
				XmlNamespaceManager nsMgr = new XmlNamespaceManager(xmlDianavLoc.NameTable);
				// The namespace manager is built but the loader below matches plain element names
				// instead.
				InitializeXMLNSManager(ref nsMgr, xmlDianavLoc.DocumentElement);

				CreateHashtable(xmlDianavLoc);
				result = true;
			}

			return result;
		}

		private void CreateHashtable(XmlDocument xmlDianavLoc)
		{
			foreach (XmlNode node in xmlDianavLoc.DocumentElement.ChildNodes)
			{
				XmlElement xmlLang = node as XmlElement;

				// Non-element nodes such as comments and whitespace are skipped.
				if (xmlLang != null && xmlLang.Name == _cstrLangElementName)
				{
					Hashtable htLang = null;
					string strLang = xmlLang.GetAttribute(_cstrLangIDAttributetName, string.Empty);

					// Languages repeated across files or elements merge into one table.
					if (_LanguageList.Contains(strLang))
					{
						htLang = _LanguageList[strLang] as Hashtable;
					}
					else
					{
						htLang = new Hashtable();
						_LanguageList.Add(strLang, htLang);
					}

					ReadLanguage(xmlLang, htLang);
				}
			}

			// Runs after every file load, so conditional enums from English also reach languages
			// added by later files.
			CopyConditional();
		}

		// Dependent operation
		private void CopyConditional()
		{
			// Load conditional enum from default language to other language
			if (_LanguageList.ContainsKey(_cstrDefaultLanguageName))
			{
				Hashtable htDefaultLanguageList = _LanguageList[_cstrDefaultLanguageName] as Hashtable;

				foreach(string strLanguage in _LanguageList.Keys)
				{
					if (strLanguage != _cstrDefaultLanguageName)
					{
						CopyConditionalInLanguage(htDefaultLanguageList, _LanguageList[strLanguage] as Hashtable);
					}
				}
			}
		}

		private void CopyConditionalInLanguage(Hashtable defaultLanguage, Hashtable language)
		{
			foreach (string strScope in language.Keys)
			{
				if (defaultLanguage.ContainsKey(strScope))
				{
					CopyConditionalInScope(defaultLanguage[strScope] as Hashtable, language[strScope] as Hashtable);
				}
			}
		}

		private void CopyConditionalInScope(Hashtable defaultScope, Hashtable scope)
		{
			ArrayList copyToParamName = new ArrayList();
			ArrayList copyToParamData = new ArrayList();

			foreach (string strParameter in scope.Keys)
			{
				if (defaultScope.ContainsKey(strParameter))
				{
					IParamData newParamData = CopyConditionalInParameter(defaultScope[strParameter] as IParamData, scope[strParameter] as IParamData);
					if (newParamData != null)
					{
						copyToParamName.Add(strParameter);
						copyToParamData.Add(newParamData);
					}
				}
			}

			// Replace to new parameter
			for (int i = 0; i < copyToParamName.Count; i ++)
			{
				// Replacement happens after enumeration, because assigning to a Hashtable while
				// iterating its Keys would invalidate the enumerator.
				scope[copyToParamName[i]] = copyToParamData[i];
			}
		}

		private IParamData CopyConditionalInParameter(IParamData defaultParameter, IParamData parameter)
		{
			IParamData result = null;

			if (defaultParameter != null && 
				parameter != null && 
				defaultParameter.IsEnumerationConditional() && 
				! parameter.IsEnumerationConditional())
			{
				// COnvert to complex
				if (parameter is ParamDataSimple)
				{
					// A simple entry cannot carry the conditional flag, so it is replaced by a
					// complex copy; the caller must store the returned object, since the ref-less
					// parameter is only rebound locally.
					parameter = new ParamDataComplex((ParamDataSimple)parameter);
					result = parameter;
				}

				// Set as Conditional Enum
				parameter.SetEnumerationConditional(true);
			}

			// Null means the existing object was modified in place (already complex) or nothing
			// changed, so no replacement is needed.
			return result;
		}




		private void ReadLanguage(XmlElement xmlLang, Hashtable htLang)
		{
			foreach (XmlNode node in xmlLang)
			{
				XmlElement xmlScope = node as XmlElement;
				if (xmlScope != null)
				{
					Hashtable htScope = null;
					if (xmlScope.Name == _cstrScopeElementName)
					{
						string strScope = xmlScope.GetAttribute(_cstrScopeIDAttributetName, string.Empty);
						if (htLang.Contains(strScope))
						{
							htScope = htLang[strScope] as Hashtable;
						}
						else
						{
							htScope = new Hashtable();
							htLang.Add(strScope, htScope);
						}

						ReadScope(xmlScope, htScope);
					}
					else if (xmlScope.Name == _cstrHelpFileElementName)
					{
						// Help-file data is kept under a reserved scope name so that it can be
						// looked up like an ordinary parameter.
						if (! htLang.Contains(_cstrInternalHelpFileParameters))
						{
							htScope = new Hashtable();
							htLang.Add(_cstrInternalHelpFileParameters, htScope);
						}
						else
						{
							htScope = htLang[_cstrInternalHelpFileParameters] as Hashtable;
						}

						// A help file already present for the language takes precedence over a later
						// HELPFILE element, even from another file.
						if (! htScope.Contains(_cstrInternalParamHelpFileFRef))
						{
							ParamDataSimple pTemp = new ParamDataSimple(_cstrInternalParamHelpFileFRef);
							pTemp.AddLabel(xmlScope.GetAttribute(_cstrFREFAttribute, string.Empty), null);
							htScope.Add(_cstrInternalParamHelpFileFRef, pTemp);

							pTemp = new ParamDataSimple(_cstrInternalParamHelpFileAnchors);
							pTemp.AddLabel(xmlScope.GetAttribute(_cstrAnchorAttibute, string.Empty), null);
							htScope[_cstrInternalParamHelpFileAnchors] = pTemp;
						}
					}
				}
			}
		}

		private void ReadScope(XmlElement xmlScope, Hashtable htScope)
		{
			foreach (XmlNode node in xmlScope)
			{
				XmlElement xmlParam = node as XmlElement;
				if (xmlParam != null && xmlParam.Name == _cstrParamElementName)
				{
					ParamDataBase tpd = null;
					string strParam = xmlParam.GetAttribute(_cstrParamIDAttributetName, string.Empty);
					if (! htScope.Contains(strParam))
					{
						// The first definition of a parameter within a scope wins; later
						// duplicates, including those from additional files, are ignored.
						tpd = CreateParam(xmlParam);
						htScope.Add(strParam, tpd);
					}
				}
			}
		}

		private ParamDataBase CreateParam(XmlElement xmlParamElement)
		{
			// Starts simple; promoted to complex only when a child carries a DDSTRING.
			ParamDataBase result = new ParamDataSimple(xmlParamElement.GetAttribute(_cstrParamIDAttributetName, string.Empty));

			string strDDString = null;

			foreach (XmlNode node in xmlParamElement)
			{
				XmlElement xmlData = node as XmlElement;
				if (xmlData != null)
				{
					switch (xmlData.Name)
					{
						case _cstrEnumElementName:
						{
							strDDString = xmlData.GetAttribute(_cstrDDStringAttributetName, string.Empty);
							string strID = xmlData.GetAttribute(_cstrIDAttributetName, string.Empty);
							string strLegend = xmlData.GetAttribute(_cstrLegendAttributetName, string.Empty);

							if (strDDString != string.Empty)
							{
								// Any DDSTRING promotes the entry to complex, and it stays complex
								// for the rest of the elements.
								ConvertToComplex(ref result);
							}

							// Convert.ToInt64 throws on an empty or non-numeric ID; loading relies
							// on schema validation having rejected such values.
							result.AddEnumItem(Convert.ToInt64(strID), xmlData.InnerText, strDDString, strLegend);
							break;
						}

						case _cstrLabelElementName:
						{
							strDDString = xmlData.GetAttribute(_cstrDDStringAttributetName, string.Empty);
							if (strDDString != string.Empty)
							{
								ConvertToComplex(ref result);
							}

							result.AddLabel(xmlData.InnerText, strDDString);
							break;
						}

						case _cstrTooltipElementName:
						{
							strDDString = xmlData.GetAttribute(_cstrDDStringAttributetName, string.Empty);
							if (strDDString != string.Empty)
							{
								ConvertToComplex(ref result);
							}

							result.AddTooltip(xmlData.InnerText, strDDString);
							break;
						}

						case _cstrHelptopicElementName:
						{
							result.AddHelpTopic(xmlData.InnerText);
							break;
						}
					}
				}
			}
			return result;
		}

		private void ConvertToComplex(ref ParamDataBase ParamData)
		{
			if (!(ParamData is ParamDataComplex))
			{
				ParamData = new ParamDataComplex(ParamData as ParamDataSimple);
			}
		}



		#endregion Private Methods        
	}
}
