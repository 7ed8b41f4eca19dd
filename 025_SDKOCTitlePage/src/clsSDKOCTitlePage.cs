using System;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Configuration.Assemblies;
using System.Reflection;
using System.Resources;
using SDKTYPELIBLib;
using SDKOCPRINTTYPELIBLib;
using SDKOCTitlePage.Classes;
using System.Xml;
using System.Windows.Forms;

namespace SDKOCTitlePage
{
	/// <summary>
	/// Klasse für das Sample-Titelseiten-Modul; 
	/// </summary>
	[ComVisible(true), Guid(ClassId)]
	public class clsSDKOCTitlePage : ISDKModule, ISDKOCModulePrint, ISDKOCPrintCallbackTornado
	{
		public const string ClassId = "5D49043B-19FF-43ef-B701-AF7D886DD653";
		public const string XmlSchemaPath = "SDKOCTitlePage.Resources.XMLPrintCatalog.xsd";
		public const string XmlFilePath = "SDKOCTitlePage.Resources.XMLPrintCatalogTornado.xml";

		private ISDKManager m_SDKManager = null;
		private ISDKOCPrintModuleCallback m_PrintModuleCallback = null;

		private DataSet m_ds = null;
            
		private DataTable title;
		private DataColumn titleCompany;
		private DataColumn titleUser;
		private DataColumn titleStreet;
		private DataColumn titlePostal;
		private DataColumn titleCity;
		private DataColumn titleCountry;
		private DataColumn titlePhone;
		private DataColumn titleFax;
		private DataColumn titleEmail;
		private DataColumn titleLogoPath; 
		private DataColumn titleLogoData;
		private DataColumn titleNote;		
		private DataColumn titleHeader;
		private DataColumn titleFooter;
		private DataTable crystal;
		private DataColumn crystalDoctitle;
		private DataColumn crystalUserinfo;
		private DataColumn crystalDeviceParam;
		private DataColumn crystalDeviceChecked;
		private DataColumn crystalDeviceReleased;
		private DataColumn crystalSignature;
		private DataColumn crystalCompany;
		private DataColumn crystalUser;
		private DataColumn crystalStreet;
		private DataColumn crystalPostal;
		private DataColumn crystalCity;
		private DataColumn crystalCountry;
		private DataColumn crystalPhone;
		private DataColumn crystalFax;
		private DataColumn crystalEmail;
		private DataColumn crystalAddress;
		private DataColumn crystalNote;

		private ResourceManager manager = null;

		private bool	m_bCheckingResult = false;
		private string m_sXMLPrintCatalogEntry = "";
		private string m_sModuleName = "";
		private string m_sLanguage = "en";

		private string m_oneoneimage = "SDKOCTitlePage.Resources.oneone.bmp";

		private string	m_bstrTemplateSchemaFilePath = string.Empty;
		private string	m_bstrTemplateFilePath = string.Empty;
		private string	m_xmlDataSchema = string.Empty;
		private string	m_xmlDataSet = string.Empty;
		private string	m_sId = "";

		public clsSDKOCTitlePage()
		{
			m_bCheckingResult = false;
			m_sLanguage = "en";
		}

		private void destroyAll()
		{
			m_SDKManager = null;
			m_PrintModuleCallback = null;
			m_ds = null;
                
			//die Garbage-Collection anstossen	
			GC.Collect();
		}

		#region ISDKModule Members
		/// <summary>
		/// wird aufgerufen, wenn sich der Gerätestatus geändert hat
		/// </summary>
		/// <param name="BusID"></param>
		/// <param name="iStatus"></param>
		public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus)
		{
		}

		/// <summary>
		/// enable user interface
		/// </summary>
		public void UnlockGUI()
		{
		}

		/// <summary>
		/// wird vom Manager aufgerufen, um das Modul zu fragen, ob es bereit zum Trennen ist
		/// </summary>
		/// <returns></returns>
		public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
		{
			destroyAll();
			return enumSDKQueryDisconnectResult.SDKOCDR_OK;
		}

		/// <summary>
		/// wird vom Manager aufgerufen, kurz bevor das Modul wieder "von Allem getrennt" wird.
		/// und das Modul "freigegeben" werden soll
		/// </summary>
		/// 
		public void Disconnect()
		{
			destroyAll();
		}

		/// <summary>
		/// wird vom Manager aufgerufen, um dem Modul Daten zu übergeben, 
		/// die es persistent machen sollte (mitloggen sollte)
		/// </summary>
		/// <param name="varData"></param>
		public void SetPersistentData(object varData)
		{
			//sollte nicht vorkommen
		}
                 
		/// <summary>
		/// wird vom Manager aufgerufen, quasi eine "endgültige Antwort", ob das Modul unbedingt getrennt werden möchte
		/// </summary>
		/// <returns></returns>
		public enumSDKQueryDisconnectResult QueryDisconnect()
		{
			destroyAll();                
			enumSDKQueryDisconnectResult returnValue = enumSDKQueryDisconnectResult.SDKOCDR_OK;
			return returnValue;
		}

		/// <summary>
		/// wird vom Manager aufgerufen, wenn die Anwendung nichts zu tun hat
		/// </summary>
		/// <param name="lCount"></param>
		/// <returns></returns>
		public bool OnIdle(int lCount)
		{
			return false;
		}        

		/// <summary>
		/// wird vom Manager aufgerufen, wenn die Anwendung drucken möchte
		/// </summary>
		/// <param name="PrintData"></param>
		/// <param name="lType"></param>
		/// <returns></returns>
		public bool OnPrint(ref object PrintData, int lType)
		{
			return false;
		}

		/// <summary>
		///  wird vom Manager aufgerufen, um den Modul-Key zu holen, falls es das Modul in mehrfacher Ausführung geben 
		///  kann
		/// </summary>
		/// <returns></returns>
		public object GetModuleKey()
		{
			return null;
		}

		/// <summary>
		/// wird vom Manager aufgerufen, er übergibt damit dem Modul Informationen beim "Einchecken"
		/// Sie werden dabei von der Anwendung in einem entsprechenden Subtype-Template bereitgestellt
		/// </summary>
		/// <param name="moduleID"></param>
		/// <param name="lFunctionId"></param>
		/// <param name="bstrInitialization"></param>
		/// <param name="pSDKManager"></param>
		public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager  pSDKManager)
		{
			m_SDKManager = pSDKManager;
			m_bCheckingResult = checkConsistency();
			m_sModuleName = bstrInitialization;
		}
        
		/// <summary>
		/// wird vom Manager aufgerufen, um dem Modul die Möglichkeit zu geben, die ihm 
		/// übergebenen Daten in geänderter Form (dann als Ergebnis) zurückzugeben
		/// </summary>
		/// <returns></returns>
		public object GetPersistentData() 
		{
			return null;
		}

		/// <summary>
		/// wird vom Manager aufgerufen, wenn die aktuelle Sprache umgestellt wird
		/// </summary>
		/// <param name="bstrNewLanguageID"></param>
		public void OnLanguageIDChange(string bstrNewLanguageID)
		{
			m_sLanguage = bstrNewLanguageID;
		}

		/// <summary>
		/// wird vom Manager, aufgerufen, wenn FDT mit der aktuellen Druckkonfiguration ausgeboeben wird.
		/// </summary>
		/// <param name="xmlDocument"></param>
		/// <returns></returns>
		public bool OnFdtPrint(ref string xmlDocument)
		{
			return false;
		}

		/// <summary>
		/// disable user interface
		/// </summary>
		public void LockGUI() 
		{
		}
		#endregion

		#region ISDKPrintModule
		/// <summary>
		/// wird von der Anwendung aufgerufen, wenn der Manager ihr ein neues "Druck-Callback-Objekt"
		/// zuweist
		/// </summary>
		/// <param name="eNotifyType"></param>
		/// <param name="VarNotifyInfo"></param>
		public void Notify(enumNotifyType eNotifyType, object VarNotifyInfo)
		{
			switch (eNotifyType)
			{
				case enumNotifyType.SDKOPM_NOTIFY_FINAL_RELEASE:
					m_PrintModuleCallback = null;
					break;
				case enumNotifyType.SDKOPM_NOTIFY_INIT_REFERENCE:
					m_PrintModuleCallback = (ISDKOCPrintModuleCallback)VarNotifyInfo;
                    
					//den Inhalt der zuletzt verwendeten View-Registry in die neue View-Registry schreiben
					//falls das nicht geht, die NeverUsed-Registry verwenden, und von der loslegen
					try
					{
						string xmlFromReg;
						if(""==(xmlFromReg = ctrlPrintSettings.LoadFromRegistry())) //no correct registry is available - probably never used?
						{
							ctrlPrintSettings.SaveToRegistry(getDefaultDataForTitlePage(true,true)); //We set a "not used yet" registry
						}
						else	//correct registry is available
						{
							ctrlPrintSettings.SaveToRegistry(getReportPageData(xmlFromReg));// We refresh the localized texts keeping the user's settings
						}	
					}
					catch(Exception ex)
					{
						string dbg = ex.Message;
					}
					break;
			}
		}
		
		/// <summary>
		/// wird vom Manager aufgerufen um den Druckkatalog aus dem Modul holen zu können
		/// </summary>
		/// <param name="bstrModuleID"></param>
		/// <param name="XMLPrintCatalogEntry"></param>
		public void GetPrintCatalog(string bstrModuleID, ref string XMLPrintCatalogEntry)
		{
			if (XMLPrintCatalogEntry == "")
			{
				if (m_bCheckingResult)
				{
					XMLPrintCatalogEntry = m_sXMLPrintCatalogEntry;

					string dummy = GetLangString("printcatalog", m_sLanguage, "description.module");
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace("{description.module}", dummy);

					dummy = GetLangString("printcatalog", m_sLanguage, "description.titlepage");
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace("{description.titlepage}", dummy);

					dummy = GetLangString("printcatalog", m_sLanguage, "description.reportpage");
					XMLPrintCatalogEntry = XMLPrintCatalogEntry.Replace("{description.reportpage}", dummy);
				}
			}											
			else
			{
				XmlDocument xdoc = new XmlDocument();
				xdoc = clsXml.CreateXmlDoc(XMLPrintCatalogEntry);
                
				if (xdoc != null)
				{
					XmlNode node; 
                
					node = clsXml.GetNode("//x:PrintCatalogEntry", xdoc);
					if(node == null)	// Try without namespace qualifier /x: 
					{	
						node = clsXml.GetNode("//PrintCatalogEntry", xdoc);
					}
					if (node != null)
					{
						string langResult = GetLangString("printcatalog", m_sLanguage, "description.module");
						node = node.Attributes.GetNamedItem("description");
						if (node != null)
						{
							node.Value = langResult;
						}
					}

					node = clsXml.GetNode("//x:PrintCatalogEntry/PrintCatalogEntry[@name=\"TitlePage\"]", xdoc);
					if(node == null)	// Try without namespace qualifier /x: 
					{	
						node = clsXml.GetNode("//PrintCatalogEntry/PrintCatalogEntry[@name=\"TitlePage\"]", xdoc);
					}
					if (node != null)
					{
						string langResult = GetLangString("printcatalog", m_sLanguage, "description.titlepage");
						node = node.Attributes.GetNamedItem("description");
						if (node != null)
						{
							node.Value = langResult;
						}
					}

					node = clsXml.GetNode("//x:PrintCatalogEntry/PrintCatalogEntry[@name=\"ReportPage\"]", xdoc);
					if(node == null)	// Try without namespace qualifier /x: 
					{	
						node = clsXml.GetNode("//PrintCatalogEntry/PrintCatalogEntry[@name=\"ReportPage\"]", xdoc);
					}
					if (node != null)
					{
						string langResult = GetLangString("printcatalog", m_sLanguage, "description.reportpage");
						node = node.Attributes.GetNamedItem("description");
						if (node != null)
						{
							node.Value = langResult;
						}
					}
					XMLPrintCatalogEntry = xdoc.OuterXml;
				}
			}

        
		}
                
		/// <summary>
		/// wird vom Manager aufgerufen, wenn die Anwendung den Druckauftrag an die angeschlossene Hardware schickt
		/// </summary>
		/// <param name="bstrID"></param>
		/// <param name="XMLCatalogEntry"></param>
		/// <returns></returns>
		public int OnBeginPrint(string	bstrID, string	XMLCatalogEntry)
		{
			bool error = true;
			int ok = 0;
			m_bstrTemplateFilePath = "";
			string moduleData = "";
			XmlDocument _doc = new XmlDocument();
			_doc.XmlResolver = null;
		
			m_sId = bstrID;
			m_bstrTemplateSchemaFilePath = "";
			m_xmlDataSchema = "";

			bool mode = true; // titlepage = true , reportpage = false
			setPrintingStatus( m_sId , enumModuleStatus.SDKOPM_PRINTING );
			try
			{
				//Catalogeintrag laden
				_doc.LoadXml( XMLCatalogEntry );
				XmlNode printcatalogentry = _doc.SelectSingleNode("//PrintCatalogEntry");
				XmlNode name = printcatalogentry.Attributes.GetNamedItem("name");
				
				if (name != null)
				{
					if (name.Value.Equals("TitlePage"))
						mode = true;

					if (name.Value.Equals("ReportPage"))
						mode = false;
				}

				if (mode) //just needed for Titlepage.
				{
					try
					{
						XmlNode printdata = _doc.SelectSingleNode("//PrintData/ModuleData");
						printdata = printdata.Attributes.GetNamedItem("moduleData");
						if(printdata != null)
						{
							moduleData = printdata.Value;
							if(!moduleData.Equals(""))
							{
								DataSet myds;
								GenerateDataSet ( out myds , true, false);
							
								m_xmlDataSchema = myds.GetXmlSchema();
							   
								myds = null;
								myds = new DataSet();

								moduleData = moduleData.Replace("&lt;","<");
								moduleData = moduleData.Replace("&gt;",">");
								moduleData = moduleData.Replace("&apos;","'");
								moduleData = moduleData.Replace("&quot;","\"");
								moduleData = moduleData.Replace("&amp;","&");

								XmlTextReader sr = new XmlTextReader(moduleData,XmlNodeType.Document,null);
								sr.XmlResolver = null;
								myds.ReadXml(sr);
							
								DataTable mytitle = myds.Tables["title"];
							
								if(mytitle.Rows.Count > 0)
								{
									m_xmlDataSet = moduleData;
								}
								else
								{
									moduleData = getDefaultDataForTitlePage(true,false);
									m_xmlDataSet = moduleData;
								}
						  
							}
							else
							{
								moduleData = ctrlPrintSettings.LoadFromRegistry(); 
								
								moduleData = moduleData.Replace("&lt;","<");
								moduleData = moduleData.Replace("&gt;",">");
								moduleData = moduleData.Replace("&apos;","'");
								moduleData = moduleData.Replace("&quot;","\"");
								moduleData = moduleData.Replace("&amp;","&");

								m_xmlDataSet = moduleData; 
								
								DataSet myds;
							
								GenerateDataSet ( out myds , true, false);
								m_xmlDataSchema = myds.GetXmlSchema();
							}
						}
					}
					catch
					{
						error = false;
					}
				}

				if (!mode)
				{
					DataSet myds = m_ds;
					m_ds = null;
						
					moduleData = getDefaultDataForTitlePage(true,true);
					m_xmlDataSet = moduleData;

					m_xmlDataSchema = m_ds.GetXmlSchema();
					m_ds = myds;
							
				}
        
				Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
				int pos = a.Location.LastIndexOf(Path.DirectorySeparatorChar);
				string folder = a.Location;
				string path = folder.Substring(0,pos);
				string resourcesFile = path + "\\Templates\\";

				m_bstrTemplateSchemaFilePath = resourcesFile + "XmlPenSchema.xsd";
				if(mode)
					resourcesFile += "XmlPenTitlePage";
				if(!mode)
					resourcesFile += "XmlPenUserPage";

				// get Orientation
				XmlNode orientation;
				orientation = _doc.SelectSingleNode("//PrintData");
				orientation = orientation.Attributes.GetNamedItem("orientation");
				if(orientation != null)
				{
					string orientationValue = orientation.Value;
                    
					if(orientationValue.Equals("landscape"))
					{
						resourcesFile += "_landscape.xml";
					}
					else
					{
						resourcesFile += "_portrait.xml";
					}
				}
				else
				{
					resourcesFile += "_portrait.xml";
				}
				m_bstrTemplateFilePath = resourcesFile;

			}
			catch
			{
				error = false;
			}

			//	filled dataset is optionally given to the user. Here its xml schema is used as the one being sent to the mobile device that 
			//	will be used for printing. 
			if(m_ds != null)
			{
				m_xmlDataSchema = m_ds.GetXmlSchema();
			}
			else
			{
				GenerateDataSet(out m_ds, false, false);
				m_xmlDataSchema = m_ds.GetXmlSchema();
			}

			m_xmlDataSet = moduleData;

			if (error)
			{
				ok = 1;
			}
			else
			{
				setPrintingStatus( m_sId , enumModuleStatus.SDKOPM_ERROR );
			}
			return	ok;
		}
         

		/// <summary>
		/// wird aufgerufen, wenn das aktuelle Drucken abgebrochen werden soll
		/// </summary>
		/// <param name="bstrID"></param>
		public void OnPrintCancel(string	bstrID)
		{
		}
        

		/// <summary>
		/// wird vom Manager aufgerufen um zu fragen, ob dieses Modul berteit ist, weitere Druck-Aufträge entgegenzunehmen
		/// Rückgabewert: 1 (JA), 0 (NEIN) oder -1 (erst gleich wieder fragen!)
		/// </summary>
		/// <returns></returns>
		public int IsPrintReady(string bstrID)
		{
			return 1;
		}

		/// <summary>
		/// wird aufgerufen, wenn der Druckauftrag beendet ist
		/// </summary>
		/// <param name="bstrID"></param>
		/// <param name="eModuleStatus"></param>
		public void OnEndPrint(string	bstrID, enumModuleStatus eModuleStatus)
		{
			//den übergebenen Status setzen
			setPrintingStatus( m_sId,eModuleStatus);
			m_sId = "";
			m_xmlDataSchema = "";
			m_xmlDataSet = "";
			m_bstrTemplateFilePath = "";
			m_bstrTemplateSchemaFilePath = "";
		}


		/// <summary>
		/// wird aufgerufen, um das Ergebnis des Druck-Auftrages abzuholen
		/// Rückgabewert 1 (Ergebnis wird abgefragt)
		/// </summary>
		/// <param name="bstrTemplateFilePath"></param>
		/// <param name="bstrTemplateSchemaFilePath"></param>
		/// <param name="xmlDataSet"></param>
		/// <param name="xmlDataSchema"></param>
		/// <returns></returns>
		public int OnGetResult(string bstrID, string XMLCatalogEntry, out string bstrTemplateFilePath, out string bstrTemplateSchemaFilePath, out string xmlDataSet, out string xmlDataSchema)
		{
			bstrTemplateFilePath = m_bstrTemplateFilePath;
			bstrTemplateSchemaFilePath  = m_bstrTemplateSchemaFilePath;
			xmlDataSet = m_xmlDataSet;
			xmlDataSchema  = m_xmlDataSchema;
		
			setPrintingStatus( m_sId , enumModuleStatus.SDKOPM_PRINTED );
      
			return 1;
		}
		#endregion

		#region Dataset
		/// <summary>
		/// Liefert FINAL die Struktrue des DataSet, welches auch auf dem m.processor
		/// existieren muss. Die Namensgebung des Objekts ist erzwungen. 
		/// </summary>
		/// <param name="bUseHeader">mehr Parameter, sobald es eingeführt wird....</param>
		/// <returns>ds_out bUseHeader bUseFooter</returns>
		public void GenerateDataSet(out DataSet ds_out, bool bUseHeader, bool bUseFooter)
		{
            if(m_ds != null)
            {
                ds_out = m_ds;
                return;
            }

			m_ds = new DataSet();

			try
			{
				m_ds.DataSetName="TitlePageInfo"; //--> den Tag nicht ändern! Hardcoded im Prozessor!
			}
			catch {}

			title = new DataTable("title"); 
    
			titleCompany  = new DataColumn("company", typeof(string));
			titleUser     = new DataColumn("user", typeof(string));
			titleStreet   = new DataColumn("street", typeof(string));
			titlePostal   = new DataColumn("postal", typeof(string));
			titleCity     = new DataColumn("city", typeof(string));
			titleCountry  = new DataColumn("country", typeof(string));
			titlePhone    = new DataColumn("phone", typeof(string));
			titleFax      = new DataColumn("fax", typeof(string));
			titleEmail    = new DataColumn("email", typeof(string));
			titleLogoPath = new DataColumn("logopath", typeof(string));
			titleLogoData = new DataColumn("logoimgdata", Type.GetType("System.Byte[]")); 
			titleNote	  = new DataColumn("note", typeof(string));

			if (bUseHeader)
				titleHeader = new DataColumn("header", Type.GetType("System.Byte[]"));                
			if (bUseFooter)        
				titleFooter = new DataColumn("footer", Type.GetType("System.Byte[]"));                

			title.Columns.Add(titleCompany);
			title.Columns.Add(titleUser);
			title.Columns.Add(titleStreet);
			title.Columns.Add(titlePostal);
			title.Columns.Add(titleCity);
			title.Columns.Add(titleCountry);
			title.Columns.Add(titlePhone);
			title.Columns.Add(titleFax);
			title.Columns.Add(titleEmail);
			title.Columns.Add(titleLogoPath);
			title.Columns.Add(titleLogoData);
			title.Columns.Add(titleNote);
			if (bUseHeader)
			{
				title.Columns.Add(titleHeader);
			}
			if (bUseFooter)
			{
				title.Columns.Add(titleFooter);
			}

			m_ds.Tables.Add(title);
                
			crystal = new DataTable("crystal");

			crystalDoctitle   = new DataColumn("doctitle", typeof(string));
			crystalUserinfo   = new DataColumn("userinfo", typeof(string));
			crystalDeviceParam = new DataColumn("deviceparam", typeof(string));
			crystalDeviceChecked = new DataColumn("devicechecked", typeof(string));
			crystalDeviceReleased = new DataColumn("devicereleased", typeof(string));
			crystalSignature  = new DataColumn("signature", typeof(string));
			crystalCompany    = new DataColumn("company", typeof(string));
			crystalUser       = new DataColumn("user", typeof(string));
			crystalStreet     = new DataColumn("street", typeof(string));
			crystalPostal     = new DataColumn("postal", typeof(string));
			crystalCity       = new DataColumn("city", typeof(string));
			crystalCountry    = new DataColumn("country", typeof(string));
			crystalPhone      = new DataColumn("phone", typeof(string));
			crystalFax        = new DataColumn("fax", typeof(string));
			crystalEmail      = new DataColumn("email", typeof(string));
			crystalAddress    = new DataColumn("address", typeof(string));
			crystalNote       = new DataColumn("note", typeof(string));

			crystal.Columns.Add(crystalDoctitle);
			crystal.Columns.Add(crystalUserinfo);
			crystal.Columns.Add(crystalDeviceParam);
			crystal.Columns.Add(crystalDeviceChecked);
			crystal.Columns.Add(crystalDeviceReleased);
			crystal.Columns.Add(crystalSignature);
			crystal.Columns.Add(crystalCompany);
			crystal.Columns.Add(crystalUser);
			crystal.Columns.Add(crystalStreet);
			crystal.Columns.Add(crystalPostal);
			crystal.Columns.Add(crystalCity);
			crystal.Columns.Add(crystalCountry);
			crystal.Columns.Add(crystalPhone);
			crystal.Columns.Add(crystalFax);
			crystal.Columns.Add(crystalEmail);
			crystal.Columns.Add(crystalAddress);
			crystal.Columns.Add(crystalNote);

			m_ds.Tables.Add(crystal);

			ds_out = m_ds;
		}

		#endregion

		#region Helper Functions
		public string GetLangString(string Domain , string Language, string Key)
		{
			return readLangString (Domain, Language,  Key);
		}

        private string getLangStringCrystal(string resourceKey)
        {
            return GetLangString("crystal", m_sLanguage, resourceKey);
        }
        #region Central language selection
		private string readLangString(string domain, string language, string resourceKey)
		{
			if (manager == null)
			{
				manager = new ResourceManager("SDKOCTitlePage.titlepage", Assembly.GetExecutingAssembly());
			}
 
			string result;
			string forResourceKey="";
			if(language.Equals("en"))
			{
				forResourceKey = domain + "." + resourceKey;
			}
			else
			{
				forResourceKey = domain + "." + language + "." + resourceKey;
			}
			try
			{
				result = manager.GetString(forResourceKey);
				if(result != null)
					return result;
			}
			catch{}

			forResourceKey = domain + "." + resourceKey;
			try
			{
				result = manager.GetString(forResourceKey);
				if(result != null)
					return result;

				return "Not Found";
			}
			catch{}            

			return "#NotFound#";
		}

        #endregion

		private bool checkConsistency()
		{
			bool ok;

			clsXml cXml = new clsXml();

			ok = cXml.LoadValidateXml(XmlSchemaPath, XmlFilePath, clsXml.enumXmlLoadingType.XmlAsResource);

			if (ok)
			{
				m_sXMLPrintCatalogEntry = cXml.ResourceXmlFile;
			}
			cXml.Destroy();
			cXml = null;

			return ok;
		}

		/// <summary>
		/// gets default dataset and returns DataSet as XML string
		/// </summary>
		/// <returns></returns>
		private string getDefaultDataForTitlePage(bool bUseHeader, bool bUseFooter)
		{
			if (m_ds == null)
			{
				GenerateDataSet(out	m_ds, bUseHeader, bUseFooter);
				initWithDefaults(ref m_ds, bUseHeader, bUseFooter);
			}
			return m_ds.GetXml();
		}

		/// <summary>
		/// traegt Defaultwerte ins Dataset ein.
		/// </summary>
		/// <param name="theDataSet">das zu fuellende Dataset</param>
		/// <param name="bUseHeader">flag fuer Header</param>
		/// <param name="bUseFooter">flag fuer Footer</param>
		private void initWithDefaults(ref DataSet theDataSet, bool bUseHeader, bool bUseFooter)
		{
			// Tabellenzeilen entfernen (wegen laden alter Versionen)
			theDataSet.Tables["title"].Rows.Clear();

			DataRow newRow = title.NewRow();

			// mit leeren Werten initialisieren
			newRow[titleCompany]  = "";
			newRow[titleUser]     = "";
			newRow[titleStreet]   = "";
			newRow[titlePostal]   = "";
			newRow[titleCity]  = "";
			newRow[titleCountry] = "";
			newRow[titlePhone]  = "";
			newRow[titleFax]   = "";
			newRow[titleEmail]  = "";
			newRow[titleLogoPath] = "";
			loadImageFromResource(newRow,titleLogoData);
			newRow[titleNote]    = "";
			if (bUseHeader)
			{
				newRow[titleHeader] = System.DBNull.Value; //header ist image - kein leerer String möglich
			}
			if (bUseFooter)
			{
				newRow[titleFooter] = System.DBNull.Value; //footer ist image - kein leerer String möglich
			}
       
			title.Rows.Add(newRow); // neue Zeile hinzufuegen

			// Report-Daten mit den Sprachtexten fuellen
            theDataSet.Tables["crystal"].Rows.Clear();

            DataRow newrow = crystal.NewRow();

            newrow[crystalDoctitle]    = getLangStringCrystal("doctitle");
            newrow[crystalUserinfo]    = getLangStringCrystal("userinfo");
            newrow[crystalDeviceParam] = getLangStringCrystal("device.param");
			newrow[crystalDeviceChecked] = getLangStringCrystal("device.checked");
			newrow[crystalDeviceReleased] = getLangStringCrystal("device.released");
			newrow[crystalSignature]   = getLangStringCrystal("signature");

			newrow[crystalCompany]     = GetLangString("settings", m_sLanguage, "company");
			newrow[crystalUser]        = GetLangString("settings", m_sLanguage, "username");
			newrow[crystalStreet]      = GetLangString("settings", m_sLanguage, "street");
			newrow[crystalPostal]      = GetLangString("settings", m_sLanguage, "zip");
			newrow[crystalCity]        = GetLangString("settings", m_sLanguage, "city");
			newrow[crystalCountry]     = GetLangString("settings", m_sLanguage, "country");
			newrow[crystalPhone]       = GetLangString("settings", m_sLanguage, "phone");
			newrow[crystalFax]         = GetLangString("settings", m_sLanguage, "fax");
			newrow[crystalEmail]       = GetLangString("settings", m_sLanguage, "email");
			newrow[crystalAddress]     = getLangStringCrystal("address");
            newrow[crystalNote]        = getLangStringCrystal("note");

            crystal.Rows.Add(newrow);
		}

		/// <summary>
		/// laedt das Logo-Bild aus den Ressourcen in die angegebene Spalte
		/// </summary>
		/// <param name="theDataRow"></param>
		/// <param name="theDataColumn"></param>
		private void loadImageFromResource(DataRow theDataRow, DataColumn theDataColumn)
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			Stream imgStream;
			byte[] imgData = null;
			bool imgOk = false;
			try
			{
				imgStream = executingAssembly.GetManifestResourceStream(m_oneoneimage);
				imgData = new byte[imgStream.Length];
				imgStream.Read(imgData,0, (int)imgStream.Length);
				imgStream.Close();
				imgOk = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			if (imgOk)
			{
				theDataRow[theDataColumn] = imgData;
			}
			else
			{
				theDataRow[theDataColumn] = System.DBNull.Value;
			}
		}
		
		/// <summary>
		/// used in Notify
		/// </summary>
		/// <param name="XMLEntry">Registry-Eintrag</param>
		/// <returns>the registry entry with the localized texts of the report data refreshed</returns>
		private string getReportPageData(string XMLEntry)
		{
			//load xml
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(XMLEntry);


			if(doc != null)
			{
				try
				{
					// crystal data
					ChangeNodeText(doc,"//TitlePageInfo/crystal/doctitle","doctitle","Crystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/userinfo","userinfo","Crystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/signature","signature","Crystal");

					// user data
					ChangeNodeText(doc,"//TitlePageInfo/crystal/company","company","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/user","username","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/street","street","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/postal","zip","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/city","city","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/country","country","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/phone","phone","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/fax","fax","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/email","email","NoCrystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/address","address","Crystal");
						
					// device data
					ChangeNodeText(doc,"//TitlePageInfo/crystal/note","note","Crystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/deviceparam","device.param","Crystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/devicechecked","device.checked","Crystal");
					ChangeNodeText(doc,"//TitlePageInfo/crystal/devicereleased","device.released","Crystal");

				}
				catch
				{
					doc.LoadXml(XMLEntry);
				}
            
			}
        
			return doc.OuterXml;
		}

		/// <summary>
		/// change the text of a xml node to display correct language
		/// </summary>
		/// <param name="doc">xml doc</param>
		/// <param name="strNodePath">absolute path to node</param>
		/// <param name="strSelectedNode">node text</param>
		/// <param name="strGetLanguage">select language for resource file: Crystal, NoCrystal</param>
		private void ChangeNodeText(XmlDocument doc, string strNodePath, string strSelectedNode, string strGetLanguage)
		{
			
			XmlNode node = doc.SelectSingleNode(strNodePath);
			if (node != null)
			{
				if (strGetLanguage == "Crystal")
				{
					node.InnerText = getLangStringCrystal(strSelectedNode);
				}
				else
				{
					node.InnerText = GetLangString("settings", m_sLanguage, strSelectedNode);
				}
			}
		}

		private void setPrintingStatus(string  strId , enumModuleStatus status)
		{
			// set document status
			if (m_PrintModuleCallback != null)
			{
				try
				{
					m_PrintModuleCallback.OnStatusChanged(strId, status);
				}
				catch{}
			}
		}
		#endregion
	}
}
