using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;
using LorraFen.ParameterReader;
using CWGenericSDKModule;
using SDKOCPRINTTYPELIBLib;
using SDKTYPELIBLib;
using Microsoft.Win32;

namespace LorraFen
{
	//**************************************************
	/// <summary>
	/// This SDK OCPrint (Print Plugin) prints parameter data. This are data for a specified parameter block and/or menu data for a header module. 
	/// It receives a xml catalog with some configuration data. The parent document is responsible for initialising the appropriate parameter print modules.
	/// The names read from parameter names and parameter contents are translated by referencing the SDKLabel module. When any resource is not available or cannot be read this will be displayed by 
	/// the parent document.
	/// </summary>
	//**************************************************
	[ComVisible(true)]
	[ProgId("LorraFen.CParameterPrint")]
	[Guid("0A2D65AE-CB98-4201-933E-D46F6622B0C6")]	
	public class CParameterPrint : CWBaseSDKControl, SDKOCPRINTTYPELIBLib.ISDKOCModulePrint, SDKOCPRINTTYPELIBLib.ISDKOCPrintCallbackTornado, IDisposable
	{
		private bool _bDisposed = false;
		private string _strXMLCatalogEntryTemplate = null;
		private CPreparePrintData _PreparePrintData = null;
		private ISDKOCPrintModuleCallback m_PrintModuleCallback = null;
		private string m_strModuleId = string.Empty;

		private const string c_strPrintCatalogEntryXmlPath = @"//PrintCatalogEntry";
		private const string c_strCatalogAttibuteName = @"name";
		private const string c_strCatalogAttibuteSelected = @"selectedForPrinting";
		private const string c_strCatalogEntryNameOfflineParameters = @"OfflineParameters";
		private const string c_strCatalogEntryNameOnlineParameters = @"OnlineParameters";

		private const string c_strModuleDataId = @"5B4A8EE2-D0CD-4230-9F81-1C29FCC0B8AA";
		public  const string c_strClassId = @"0A2D65AE-CB98-4201-933E-D46F6622B0C6";
		public  const string c_strProgId = @"LorraFen.CParameterPrint";
		private const string c_strXmlPrintCatalogEntrySchemaPath = @"LorraFen.Resources.XMLPrintCatalog.xsd";
		private const string c_strXmlPrintCatalogEntryFilePath = @"LorraFen.Resources.XMLPrintCatalog.xml";
		private const string c_strLayoutSchemaPath = @"Templates\XmlPenSchema.xsd";

		private const string c_strInitStringParameterFunctionID = @"FunctionID";
		private const string c_strInitStringParameterStructureModuleID = @"StructureModuleID";
		private const string c_strInitStringPrePostParameterID = @"PrePostParameterID";
		private const string c_strInitStringPrePostMenuID = @"PrePostMenuID";
		private const string c_strInitStringPrePostValuePre = @"PrePostValuePre";
		private const string c_strInitStringPrePostValuePost = @"PrePostValuePost";
		private const string c_strExecuteMenuParameter = @"ExecuteMenu";
		private const string c_strRefreshDataSet = @"RefreshDataSet";
		private const string c_strRegistryPathRefreshDataSet = @"SOFTWARE\DDConverter\SDKModules\OneClickPrint\ParameterPrint";
		#region public methods
		//**************************************************************

		#region constructor/destructor

		//==================================================
		/// <summary>
		/// Constructor
		/// </summary>
		//==================================================
		public CParameterPrint() : base(true) 
		{
		}

		~CParameterPrint()
		{
			// The finalizer only sets the disposed flag.
			Dispose();
		}
		#endregion

		#region internal methods


		//==================================================
		/// <summary>
		/// Normal or Dispose.
		/// </summary>
		//==================================================
		public void Dispose()
		{
			// Dispose only sets the flag and frees nothing. Afterwards every print interface
			// method throws ObjectDisposedException.
			if(!_bDisposed)
			{
				_bDisposed = true;
			}
		}


		//==================================================
		/// <summary>
		/// Throws exception if the object was disposed before.
		/// </summary>
		//==================================================
		void checkDisposedStateThrowException()
		{
			if(_bDisposed)
				throw new ObjectDisposedException(this.ToString());
		}

		//==================================================
		/// <summary>
		/// initPrintCatalogEntry.
		/// </summary>
		//==================================================
		private void initPrintCatalogEntry(ref string XMLPrintCatalogEntry)
		{
			// With no loaded template, the caller's string is left as it was passed in.
			if(_strXMLCatalogEntryTemplate != null) 
			{
				XMLPrintCatalogEntry = _strXMLCatalogEntryTemplate;
				XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{description.root}", LocHelper.GetString(@"Label.ModuleDescriptionRoot"));
				XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{description.offline}", LocHelper.GetString(@"Label.ModuleDescriptionOffline"));
				XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{description.online}", LocHelper.GetString(@"Label.ModuleDescriptionOnline"));
				// When connected, online is preselected and enabled. Otherwise only offline is
				// preselected, and online is disabled.
				if (CurrentConnectionState == enumSDKConnectionState.enumCONNECTED)
				{
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{select.offline}", @"false");
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{select.online}", @"true");
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{enable.online}", @"true");
				}
				else
				{
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{select.offline}", @"true");
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{select.online}", @"false");
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace(@"{enable.online}", @"false");
				}
			}
		}

		//==================================================
		/// <summary>
		/// OnConnectionStateChange.
		/// </summary>
		//==================================================
		protected override void OnConnectionStateChange(enumSDKConnectionState newstate)
		{
			base.OnConnectionStateChange (newstate);

			// The callback is copied into a local first, so a Notify that clears the field between
			// the check and the call cannot make this call use null.
			ISDKOCPrintModuleCallback pcb = m_PrintModuleCallback;
			if(pcb != null)
			{
				// The host is told to ask for the catalog again, because initPrintCatalogEntry
				// chooses the selected and enabled modes from the connection state.
				pcb.OnPrintCatalogChanged(c_strModuleDataId);
			}
		}


		//==================================================
		/// <summary>
		/// loadPrintCatalog.
		/// </summary>
		//==================================================
		private bool loadPrintCatalog(out string strErrorText)
		{
			bool bSucessful = false;
			strErrorText = string.Empty;
			CXmlResource XmlCatalog = new CXmlResource();
			bSucessful = XmlCatalog.LoadValidateXml(c_strXmlPrintCatalogEntrySchemaPath, c_strXmlPrintCatalogEntryFilePath, CXmlResource.enumXmlLoadingType.XmlAsResource);
			if(bSucessful == true)
			{
				// The template text is kept only when it validates against the embedded schema.
				// Otherwise GetPrintCatalog leaves the entry unchanged.
				_strXMLCatalogEntryTemplate = XmlCatalog.ResourceXmlFile;
			}
			else
			{
				strErrorText = XmlCatalog.ValidationResult;
			}
			XmlCatalog.Dispose();
			XmlCatalog = null;
			return bSucessful;
		}

		//==================================================
		//==================================================
		private void displayErrorMessage(string strMessage)
		{
			if(m_PrintModuleCallback != null)
			{
				// Exceptions thrown by the host callback are swallowed, so reporting an error can
				// never interrupt printing.
				try
				{
					m_PrintModuleCallback.OnError(m_strModuleId, strMessage);
				}
				catch{}
			}
		}

		//==================================================
		/// <summary>
		/// Get the layout XSD file used to check the layout template file.
		/// </summary>
		//==================================================
		private string getLayoutSchemaPath()
		{
			string strLayoutSchemaPath = string.Empty;

			Assembly assembly = Assembly.GetExecutingAssembly();
			strLayoutSchemaPath = Path.GetDirectoryName(assembly.Location);
			// This gives the assembly folder plus "\Templates\XmlPenSchema.xsd". The Templates
			// folder must be deployed next to the DLL.
			strLayoutSchemaPath += Path.DirectorySeparatorChar + c_strLayoutSchemaPath;
			return strLayoutSchemaPath;
		}

		//==================================================
		/// <summary>
		/// Get the filepath for the OS2Win XML layout template used for printing.
		/// </summary>
		//==================================================
		private string getLayoutTemplatePath(bool bPortrait)
		{
			string strLayoutSchemaPath = string.Empty;

			Assembly assembly = Assembly.GetExecutingAssembly();
			strLayoutSchemaPath = Path.GetDirectoryName(assembly.Location);
			// Portrait maps to Parameters_portrait.xml and anything else to
			// Parameters_landscape.xml, both in the same Templates folder.
			if(bPortrait == true)
				strLayoutSchemaPath += Path.DirectorySeparatorChar + @"Templates\Parameters_portrait.xml";
			else
				strLayoutSchemaPath += Path.DirectorySeparatorChar + @"Templates\Parameters_landscape.xml";
			return strLayoutSchemaPath;
		}

		//==================================================
		//==================================================
		private bool isPortraitOrientation(string strXMLPrintCatalogEntry)
		{
			bool bPortrait = true;
			XmlNode node = null;
			XmlAttribute orientation = null;

			CXmlResource resultVersion = new CXmlResource();
			if(resultVersion.LoadValidateXml(c_strXmlPrintCatalogEntrySchemaPath, strXMLPrintCatalogEntry, CXmlResource.enumXmlLoadingType.XmlAsText))
			{
				node = ((XmlNode)resultVersion.XmlDocumentObject).SelectSingleNode(@"PrintCatalogEntry/PrintData");

				if(node != null)
				{
					orientation = (XmlAttribute)node.Attributes.GetNamedItem(@"orientation");
					if(orientation != null)
					{
						// Any orientation value other than exactly "portrait" selects landscape. A
						// missing PrintData node or attribute keeps portrait.
						if(orientation.Value != @"portrait")
						{
							bPortrait = false;
						}
					}
				}
				resultVersion.Dispose();
				resultVersion = null;
			}
			else
			{
				// When validation fails, portrait is returned after the error is reported, so
				// printing can continue with the default layout.
				this.displayErrorMessage(LocHelper.GetString("Error.ValidatePrintCatalogEntry") + resultVersion.ValidationResult);
				resultVersion.Dispose();
			}
			return bPortrait;
		}

		//==================================================
		//==================================================
		private bool convertDataForPrint(out string xmlDataSet, out string xmlDataSchema)
		{
			bool bSucessful = false;
			CConvertPrintData print = new CConvertPrintData();
			xmlDataSet = string.Empty;
			xmlDataSchema = string.Empty;
			print.LabelActive = LocHelper.GetString("Label.Active");
			print.LabelNotActive = LocHelper.GetString("Label.NotActive");

			if(_PreparePrintData != null)
			{
				// One result container that is unknown or fails conversion stops the loop. The
				// error is reported once, and no dataset is serialized.
				bSucessful = !_PreparePrintData.FinishedWithErrors;

				if(bSucessful == true)
				{
					ArrayList strResults = _PreparePrintData.ResultData;
					foreach(CResultContainer resultContainer in strResults)
					{
						if(CKnownFunctionId.IsKnown(resultContainer.FunctionId) == true) 
						{
							ParameterReader.COutputMenu rootMenu = new ParameterReader.COutputMenu(true, LocHelper.GetString(CKnownFunctionId.GetFunctionIdLabel(resultContainer.FunctionId)));
							ParameterReader.COutputMenu moduleResults = (ParameterReader.COutputMenu)resultContainer.OutputItem;
							bSucessful = convertMenuForPrint(print, rootMenu, moduleResults);
						}
						else
						{
							bSucessful = false;
						}

						if(bSucessful == false)
						{
							displayErrorMessage(LocHelper.GetString("Error.DataConversionFailed"));
							break;
						}
					}
				}
			}
			// Serialization happens only if every container converted. With no _PreparePrintData,
			// bSucessful stays false.
			if(bSucessful == true)
			{
				bSucessful = print.GetSerializedData(out xmlDataSet, out xmlDataSchema);
			}
			print.Dispose();
			print = null;
			return bSucessful;
		}

		//==================================================
		//==================================================
		private bool convertMenuForPrint(CConvertPrintData printDataConverter, ParameterReader.COutputMenu rootMenu, ParameterReader.COutputMenu menuTreeWithData)
		{
			bool bSucessful = false;

			// A menu tree without children counts as a failure, so an empty module result fails
			// the whole conversion. Child menus that have no children of their own are skipped.
			if(menuTreeWithData.HasChildren == true)
			{
				bSucessful = true;
				// strCopyText is shared by reference across every AddPrintData call for this root
				// menu.
				string strCopyText = string.Empty;
				foreach(COutputItem item in menuTreeWithData.Children)
				{
					COutputMenu moduleItem = (COutputMenu)item;
					if(moduleItem.HasChildren == true)
					{
						// The header module marker makes AddPrintData treat the children as one
						// multiline value, which is the true argument.
						if(moduleItem.LabelText == "__HEADERMODULE__")  // this is a special multiline value from the header module
						{
							if(printDataConverter.AddPrintData(rootMenu, moduleItem.Children, true, ref strCopyText) == false)
							{
								bSucessful = false;
								break;
							}
						}
						else
						{
							if(printDataConverter.AddPrintData(rootMenu, moduleItem.Children, false, ref strCopyText) == false)
							{
								bSucessful = false;
								break;
							}
						}
					}
				}
			}
			return bSucessful;
		}

		//==================================================
		/// <summary>
		/// Reads initialize string and set up all parameter readers
		/// </summary>
		//==================================================
		private CParameterReader[] getParameterReaders(bool printOffline, bool printOnline)
		{
			ArrayList arrReaders = new ArrayList();
			CParameterReader[] readers = null;

			string strModuleInitString = GetInitParameter(c_strInitStringParameterFunctionID);
			string strStructureModuleId = GetInitParameter(c_strInitStringParameterStructureModuleID);
			string strPrePostParameterId = GetInitParameter(c_strInitStringPrePostParameterID);
			string strPrePostMenuId = GetInitParameter(c_strInitStringPrePostMenuID);
			string strPrePostValuePre = GetInitParameter(c_strInitStringPrePostValuePre);
			string strPrePostValuePost = GetInitParameter(c_strInitStringPrePostValuePost);
			string strexecutemenu = GetInitParameter(c_strExecuteMenuParameter);
			
			bool bExecuteMenu = false;
			// An unparsable ExecuteMenu value leaves bExecuteMenu false.
			try
			{
				if(strexecutemenu != null)
					bExecuteMenu = System.Convert.ToBoolean(strexecutemenu);
			}
			catch{}
 
		// Get the refresh dataset from registry if not found in inistring.
		// INIstring setting has higher priority
	
			bool bRefreshDataSet = true;
			
			// If the key or value is missing, or cannot be converted, the exception is swallowed
			// and the previous value stays. A stored 0 gives false; any other integer gives true.
			try
			{
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(c_strRegistryPathRefreshDataSet);
				object oValue = key.GetValue(c_strRefreshDataSet);
				key.Close();
	
				if(oValue != null)
				{
					bRefreshDataSet = (Convert.ToInt32(oValue) != 0)? true:false;
				}
			}
			catch{}
  
			string strrefreshdataset = GetInitParameter(c_strRefreshDataSet);
			// Convert.ToBoolean accepts only "true" or "false" (case-insensitive). Other text
			// throws here and leaves the registry or default value in place.
			try
			{
				if(strrefreshdataset != null)
					bRefreshDataSet = System.Convert.ToBoolean(strrefreshdataset);
			}
			catch{}

			string strHeaderOfflineMenuId = GetInitParameter(@"HeaderOfflineMenuId");
			string strHeaderOnlineMenuId = GetInitParameter(@"HeaderOnlineMenuId");
			string strHeaderOfflineParameterIds = GetInitParameter(@"HeaderOfflineParameterIds");
			string strHeaderOnlineParameterIds = GetInitParameter(@"HeaderOnlineParameterIds");

			string headerOfflineValues = string.Empty;
			string headerOnlineValues = string.Empty;

			// Only one header value is passed per mode. If both the menu ID and the parameter IDs
			// are set, the parameter IDs assignment comes later and replaces the menu ID.
			if(strHeaderOfflineMenuId != null && strHeaderOfflineMenuId != string.Empty)
				headerOfflineValues = @"HeaderOfflineMenuId=" + strHeaderOfflineMenuId;
			if(strHeaderOfflineParameterIds != null && strHeaderOfflineParameterIds != string.Empty)
				headerOfflineValues = @"HeaderOfflineParameterIds=" + strHeaderOfflineParameterIds;
			// The same rule holds for online: HeaderOnlineParameterIds overrides
			// HeaderOnlineMenuId when both are given.
			if(strHeaderOnlineMenuId != null && strHeaderOnlineMenuId != string.Empty)
				headerOnlineValues = @"HeaderOnlineMenuId=" + strHeaderOnlineMenuId;
			if(strHeaderOnlineParameterIds != null && strHeaderOnlineParameterIds != string.Empty)
				headerOnlineValues = @"HeaderOnlineParameterIds=" + strHeaderOnlineParameterIds;


			bool bConnected = false;
			if (CurrentConnectionState == enumSDKConnectionState.enumCONNECTED)
				bConnected = true;

			if( (strModuleInitString != null && strModuleInitString != string.Empty) && 
				(strStructureModuleId != null && strStructureModuleId != string.Empty)
			) 
			{
				// Trimming every trailing ';' and adding exactly one makes each ID end in a
				// separator. For example, "12;34;;" becomes "12;34;" and yields "12" and "34". An
				// empty entry in the middle, as in "12;;34", gives an empty string that fails to
				// parse.
				strModuleInitString = strModuleInitString.TrimEnd(new char[]{';'});
				strModuleInitString += ';';
				int indexOfSemicolon = strModuleInitString.IndexOf(@";");
				while(indexOfSemicolon >= 0)
				{
					string strFunctionId = strModuleInitString.Substring(0, indexOfSemicolon);
			
					strModuleInitString = strModuleInitString.Remove(0, indexOfSemicolon + 1);
					// Any entry that fails to parse, whether empty, non-numeric, negative or above
					// UInt32.MaxValue, discards all readers collected so far and stops. An unknown
					// but numeric ID only reports an error, and parsing continues.
					try
					{
						long ulFunctionId = System.Convert.ToUInt32(strFunctionId);
						bool bAdd = false;
						string strHeaderSpecialIdsList = string.Empty;

						if(CKnownFunctionId.IsKnown(ulFunctionId) == true)
						{
							// Online function IDs need all three conditions: the function is
							// known, the device is connected and online printing is selected.
							// Offline IDs need only the offline selection.
							if(CKnownFunctionId.IsOnlineFunction(ulFunctionId) == true)
							{
								if(bConnected == true)
								{
									if(printOnline == true)
									{
										bAdd = true;
										strHeaderSpecialIdsList = headerOnlineValues;
									}
								}
							}
							else
							{
								if(printOffline == true)
								{
									bAdd = true;
									strHeaderSpecialIdsList = headerOfflineValues;
								}
							}
						}
						else
						{
							this.displayErrorMessage(LocHelper.GetString("Error.UnsupportedFunctionId") + strFunctionId);
						}

						if(bAdd == true)
						{
							CParameterReader reader = new CParameterReader(
								SDKManager, ComponentManager, 
								this.SDKLabelModule, this.CurrentLanguageID,
								strStructureModuleId,
								ulFunctionId, 
								strPrePostParameterId, strPrePostMenuId, strPrePostValuePre, strPrePostValuePost, strHeaderSpecialIdsList, 
								bExecuteMenu, bRefreshDataSet);
							arrReaders.Add(reader);
						}
					}
					catch
					{
						this.displayErrorMessage(LocHelper.GetString("Error.ParsingInitString"));
						arrReaders.Clear();
						break;
					}
					indexOfSemicolon = strModuleInitString.IndexOf(@";");
				}
				if(arrReaders.Count > 0)
					readers = (CParameterReader[])arrReaders.ToArray(typeof(CParameterReader));
			}
			// Null is returned when either required init parameter is empty, when parsing failed,
			// or when no ID matched the current selection. The caller receives null in all these
			// cases, and each one reports the same parsing error.
			if(readers == null)
			{
				this.displayErrorMessage(LocHelper.GetString("Error.ParsingInitString"));
			}
			return readers;
		}

		//==================================================
		//==================================================
		private void setPrintingStatus(string strId, enumModuleStatus status)
		{
			if(m_PrintModuleCallback != null)
			{
				// Status callbacks follow the same rule: a failing host callback is ignored.
				try
				{
					m_PrintModuleCallback.OnStatusChanged(strId, status);
				}
				catch{}
			}
		}

		//==================================================
		//==================================================
		protected override void OnInitialized()
		{
			string strErrorText = string.Empty;
			base.OnInitialized();
			// The language is set before the catalog loads, so any validation error text comes out
			// in the current language.
			LocHelper.LanguageId = this.CurrentLanguageID;
			if(loadPrintCatalog(out strErrorText) == false)
			{
				strErrorText = LocHelper.GetString("Error.ValidatePrintCatalogEntry") + strErrorText;
				displayErrorMessage(strErrorText);
			}
		}

		//==================================================
		//==================================================
		protected override void OnLangIDChange(string strNewLangId)
		{
			base.OnLangIDChange (strNewLangId);
			LocHelper.LanguageId = strNewLangId;
		}

		//==================================================
		//==================================================
		protected override void OnRelease()
		{
			// Clearing the template makes later GetPrintCatalog calls leave the entry unchanged
			// until OnInitialized loads it again.
			_strXMLCatalogEntryTemplate = null;
			base.OnRelease ();
		}

		//==================================================
		//==================================================
		public int OnBeginPrint(string bstrID, string XMLCatalogEntry)
		{
			int iResult = 0;
			checkDisposedStateThrowException();
			m_strModuleId = bstrID;
			setPrintingStatus(m_strModuleId, enumModuleStatus.enumStatusBusy);

			// A new read starts only when no previous one is pending. _PreparePrintData is cleared
			// only in OnEndPrint, so a second OnBeginPrint before OnEndPrint returns 0 and reports
			// cancel.
			if(_PreparePrintData == null)
			{
				bool bPrintOffline;
				bool bPrintOnline;

				GetOnlineOfflineSelections(XMLCatalogEntry, out bPrintOffline,  out bPrintOnline);

				CParameterReader[] readers = getParameterReaders(bPrintOffline, bPrintOnline );
				_PreparePrintData = new CPreparePrintData(readers, false, false);
				// These handlers are attached once per print run. OnEndPrint detaches them with
				// equal delegates before disposing.
				_PreparePrintData.OnError += new ParameterReader.CParameterReader.DelOnError(_PreparePrintData_OnError);
				_PreparePrintData.OnFinished += new CPreparePrintData.delOnFinished(_PreparePrintData_OnFinished);
				_PreparePrintData.OnProgress += new ParameterReader.CParameterReader.DelOnProgress(_PreparePrintData_OnProgress);
				// The connection state is copied when the print starts. Later changes are not
				// forwarded to this run.
				_PreparePrintData.ConnectionState = this.CurrentConnectionState;
				if(_PreparePrintData.StartParameterReading() == true)
					iResult = 1;
			}
			if(iResult == 0)
			{
				// Any failure to start, or a run already pending, is reported to the host as
				// cancel.
				setPrintingStatus(m_strModuleId, enumModuleStatus.enumStatusCancel);
			}
			return iResult;
		}

		//==================================================
		/// <summary>
		/// Determine if user wants to print offline, online or both
		/// </summary>
		//==================================================

		private void GetOnlineOfflineSelections(string XMLCatalogEntry, out bool printOffline, out bool printOnline)
		{
			// Both modes default to true. An entry that cannot be parsed, or that lacks the name
			// or selection attribute, prints offline and online.
			printOffline = true;
			printOnline = true;
			XmlDocument document = new XmlDocument();
			try
			{
				document.LoadXml(XMLCatalogEntry);
				XmlNode	node = document.SelectSingleNode(c_strPrintCatalogEntryXmlPath);
				if(node!=null)
				{
					XmlNode nameNode = node.Attributes.GetNamedItem(c_strCatalogAttibuteName);
					XmlNode selectedNode = node.Attributes.GetNamedItem(c_strCatalogAttibuteSelected);
					if(nameNode !=null && selectedNode!=null)
					{
							// An entry named OfflineParameters turns online off, and one named
							// OnlineParameters turns offline off. The selection attribute then
							// decides the remaining mode. If XmlConvert.ToBoolean throws, the mode
							// already switched off stays off and the other keeps its default of
							// true.
							if (nameNode.Value.Equals(c_strCatalogEntryNameOfflineParameters))
							{
								printOnline = false;
								printOffline = XmlConvert.ToBoolean(selectedNode.Value);
							}
							if (nameNode.Value.Equals(c_strCatalogEntryNameOnlineParameters))
							{
								printOffline = false;
								printOnline = XmlConvert.ToBoolean(selectedNode.Value);
							}
					}
				}
			}
			catch {}
		}

		//==================================================
		//==================================================
		public Int32 IsPrintReady(string bstrID)
		{
			// Returns 1 when no read is running or none was ever started. 0 means the reader is
			// still busy.
			Int32 iResult = 1;
			checkDisposedStateThrowException();
			if(_PreparePrintData != null)
			{
				if(_PreparePrintData.IsBusy == true)
					iResult = 0;
			}
			return iResult;
		}

		//==================================================
		//==================================================
		public Int32 OnGetResult(string bstrID, string XMLCatalogEntry, 
			out string bstrTemplateFilePath, 
			out string bstrTemplateSchemaFilePath, 
			out string xmlDataSet, 
			out string xmlDataSchema)
		{
			bool bPortrait = true;
			Int32 iResult = 0;
			checkDisposedStateThrowException();
			xmlDataSet = string.Empty;
			xmlDataSchema = string.Empty;
			bstrTemplateFilePath = string.Empty;
			bstrTemplateSchemaFilePath = string.Empty;

			// Conversion runs only when reading finished without errors. Otherwise the out paths
			// stay empty and the host gets cancel status.
			if(_PreparePrintData != null && _PreparePrintData.FinishedWithErrors == false)
			{
				bPortrait = isPortraitOrientation(XMLCatalogEntry);

				bstrTemplateSchemaFilePath = getLayoutSchemaPath();
				bstrTemplateFilePath = getLayoutTemplatePath(bPortrait);

				if(convertDataForPrint(out xmlDataSet, out xmlDataSchema) == true)
					iResult = 1;
			}
			if(iResult == 0)
			{
				setPrintingStatus(m_strModuleId, enumModuleStatus.enumStatusCancel);
			}
			return iResult;			
		}

		//==================================================
		//==================================================
		public void OnEndPrint(string bstrID, enumModuleStatus moduleStatus)
		{
			checkDisposedStateThrowException();
			if(_PreparePrintData != null)
			{
				// Removing a freshly created delegate works because delegates compare equal when
				// they share the same target and method.
				_PreparePrintData.OnError -= new ParameterReader.CParameterReader.DelOnError(_PreparePrintData_OnError);
				_PreparePrintData.OnFinished -= new CPreparePrintData.delOnFinished(_PreparePrintData_OnFinished);
				_PreparePrintData.OnProgress -= new ParameterReader.CParameterReader.DelOnProgress(_PreparePrintData_OnProgress);
				_PreparePrintData.Dispose();
				_PreparePrintData = null;
			}
			// The final status is sent with the module ID before that ID is cleared. Status or
			// progress reported after this carries an empty ID.
			this.setPrintingStatus(m_strModuleId, moduleStatus);
			m_strModuleId = string.Empty;
		}

		//==================================================
		//==================================================
		public void OnPrintCancel(string bstrID)
		{
			checkDisposedStateThrowException();
			if(_PreparePrintData != null)
			{
				// Cancel only asks the reader to stop. Cleanup still waits for OnEndPrint.
				_PreparePrintData.CancelRequest();
			}
		}


		//==================================================
		//==================================================
		public void GetPrintCatalog(string bstrModuleID, ref string XMLPrintCatalogEntry)
		{
			initPrintCatalogEntry(ref XMLPrintCatalogEntry);
		}

		//==================================================
		//==================================================
		public void Notify(enumNotifyType eNotifyType, object VarNotifyInfo)
		{
			switch(eNotifyType)
			{
				// Losing the connection drops the callback. From then on, errors, status and
				// progress are silently not sent until a new CALLBACK notification arrives.
				case SDKOCPRINTTYPELIBLib.enumNotifyType.enumNotifyType_NOCONNECTION:
					m_PrintModuleCallback = null;
					break;
				case SDKOCPRINTTYPELIBLib.enumNotifyType.enumNotifyType_CALLBACK:
					m_PrintModuleCallback = (ISDKOCPrintModuleCallback)VarNotifyInfo;
					break;
			}
		}
		#endregion

		#region Event Processing

		//==================================================
		//==================================================
		private void _PreparePrintData_OnError(long lFunctionId, CParameterReader.ERRORLEVEL enErrorlevel, string sErrorText)
		{
			displayErrorMessage(sErrorText);
		}

		//==================================================
		//==================================================
		private void _PreparePrintData_OnFinished(bool bSuccess, ArrayList Result)
		{
			// Reading errors are reported here. OnGetResult then refuses conversion through
			// FinishedWithErrors.
			if(bSuccess == false)
			{
				displayErrorMessage(LocHelper.GetString("Error.ReadingParameters"));
			}
		}

		//==================================================
		//==================================================
		private void _PreparePrintData_OnProgress(long lFunctionId, int iPercent, string sProgressText)
		{
			if(m_PrintModuleCallback != null)
			{
				// Progress is forwarded only while a callback is registered. Host exceptions are
				// ignored.
				try
				{
					m_PrintModuleCallback.OnProgress(m_strModuleId, iPercent, sProgressText);
				}
				catch{}
			}
		}
		#endregion
		#endregion
	}
}
