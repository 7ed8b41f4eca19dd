using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;
using System.Xml.Schema;

namespace SDKOCTitlePage.Classes
{
	/// <summary>
	/// clsXml is used to create and validate new Xml.
	/// </summary>
	[ComVisible(false)]
	public class clsXml
	{

		public const string c_uriSchema = "http://www.zenbefen.biz/XMLPrintCatalog.xsd";
		private string m_sXml;

		// Xml Validation Results
		private string m_sParseResult = "";

		/// <summary>
		/// Determines if Xml document loaded has errors.
		/// </summary>
		private bool m_bHasErrors = false;

		/// <summary>
		/// Validate Xml method returns the results in ValidationResult.
		/// </summary>
		/// <remarks>
		/// Updates upon return of LoadValidateXml.
		/// </remarks>
		public string ValidationResult
		{
			get { return m_sParseResult; }
		}

		/// <summary>
		/// Auto loaded validated xml resource to this property. 
		/// </summary>
		/// <remarks>
		/// Updated on Return of LoadValidateXml (when method returns true).
		/// </remarks>
		public string ResourceXmlFile
		{
			get { return m_sXml; }
		}

		public clsXml() { }
		public void Destroy() { }

		/// <summary>
		/// Load and Validate Xml Document using this method. 
		/// </summary>
		/// <remarks>
		/// Validation Results canbe obtained from the ValidationResult property.
		/// </remarks>
		public bool LoadValidateXml(string XmlSchemaPath, string XmlFile, enumXmlLoadingType LoadingType)
		{
			XmlSchema xmlObj;
			XmlValidatingReader xmlValidator = null;
			XmlDocument	doc = null;
			bool bLoaded = false;

			// Reset error Cache
			// =================
			m_bHasErrors = false;
            m_sParseResult = "";

			// Setup File Streams for reading the validation data
			// ==================================================
			Assembly assem =	Assembly.GetExecutingAssembly();
			Stream xmlSchemaStream = null;

			try 
			{
				
				// Xml given as text is validated against the schema resource.
				if ( LoadingType == enumXmlLoadingType.XmlAsResource || LoadingType == enumXmlLoadingType.XmlAsText)
				{
					xmlSchemaStream = assem.GetManifestResourceStream(XmlSchemaPath);
					if ( xmlSchemaStream == null)
						throw new FileNotFoundException("Schema resource not found", XmlSchemaPath);
				}
				if ( LoadingType == enumXmlLoadingType.XmlAsFile)
				{
					xmlSchemaStream = new FileStream(XmlSchemaPath, FileMode.Open);
				}
			
			} 
 			catch (Exception e) 
			{
				m_sParseResult = e.Message;
				m_bHasErrors = true;
				return false;
			}
		
			// File Streams for reading the xml content and the xml validation reader
			// ======================================================================
			Stream xmlStream = null;

			try
			{
				if ( LoadingType == enumXmlLoadingType.XmlAsResource)
				{
					xmlStream = assem.GetManifestResourceStream(XmlFile);
					xmlValidator = new XmlValidatingReader(xmlStream, XmlNodeType.Element, null);
				}
				if ( LoadingType == enumXmlLoadingType.XmlAsText)
				{
					xmlValidator = new XmlValidatingReader(XmlFile,XmlNodeType.Element, null);
				}
				if ( LoadingType == enumXmlLoadingType.XmlAsFile)
				{
					xmlStream = new FileStream(XmlFile, FileMode.Open);
					xmlValidator = new XmlValidatingReader(xmlStream, XmlNodeType.Element, null);
				}
			}
			catch ( Exception e)
			{
				m_sParseResult = e.Message;
				m_bHasErrors = true;
				if ( xmlSchemaStream != null)
					xmlSchemaStream.Close();
				return false;
			}
		
			// Set Event Handlers For Errors During Validation.
			// ================================================
			xmlValidator.ValidationEventHandler += new ValidationEventHandler(this.xmlValidator_ValidationEventHandler);
			xmlValidator.Schemas.ValidationEventHandler += new ValidationEventHandler(xmlValidator_ValidationEventHandler);
			xmlValidator.XmlResolver = new XmlSecureResolver(new XmlUrlResolver(), new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));

			try
			{		
				// Load Xml Schema into schema collection
				// ======================================
				m_sParseResult += "Loading Schema\r\n--------------------------\r\n";
				xmlObj = XmlSchema.Read(xmlSchemaStream, null);
                xmlValidator.Schemas.Add(xmlObj);

				// Perform validation
				// ==================
				xmlValidator.ValidationType = ValidationType.Schema;
	
				m_sParseResult += "Validation Started\r\n--------------------------\r\n";
				doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(xmlValidator);
					
				// Output validity status
				// ======================
				bLoaded = true;
			}

			catch( XmlException xmlException)
			{
				m_sParseResult += "***Xml error\r\n";
				m_sParseResult += String.Format("  Message:{0}\r\n", xmlException.Message);
				m_bHasErrors = true;
			}
			catch ( XmlSchemaException xmlSchemaException)
			{
				m_sParseResult += "***Xml error\r\n";
				m_sParseResult += String.Format("  Message:{0}\r\n", xmlSchemaException.Message);
				m_bHasErrors = true;
			}

			m_sParseResult +="Validation finished\r\n--------------------------\r\n";
			m_sParseResult += "Validation Type was:" + xmlValidator.ValidationType.ToString();

			if ( xmlSchemaStream != null)
				xmlSchemaStream.Close();

			if ( xmlStream != null )
				xmlStream.Close();


			if ( m_bHasErrors )
			{
				bLoaded = false;
			}
			else
			{
				if ( doc != null )
					m_sXml = doc.OuterXml;
			}
			doc = null;
			return bLoaded;
		}

		private void xmlValidator_ValidationEventHandler(object sender, ValidationEventArgs e)
		{

			// set error flag
			// ==============
			m_bHasErrors = true;
			m_sParseResult += "***Validation error\r\n";

			// Dump error Resonse out.
			// =======================
			m_sParseResult += String.Format("  Severity:{0}\r\n", e.Severity);
			m_sParseResult += String.Format("  Message:{0}\r\n", e.Message);
		}

		/// <summary>
		/// GetAttribute of node
		/// </summary>
		public static string GetAttribute(XmlNode node, string id, string defaultValue)
		{
			string strRet = defaultValue;

			try 
			{
				XmlNode nodeName = node.Attributes.GetNamedItem(id);

				if ( nodeName != null )
					strRet = nodeName.Value;
			}
			catch
			{
			}
			return strRet;
		}

		/// <summary>
		/// Returns Node from XPath and Node
		/// </summary>
		public static XmlNode GetNode(string XPath, XmlNode node)
		{
			XmlNode rNode = null;
			XmlNamespaceManager ns = InitializeXMLNSManager(node);

			if ( ns != null )
			{
				try 
				{
					rNode = node.SelectSingleNode(XPath, ns);
				}
				catch
				{
				}
			}
			return rNode;
		}

		/// <summary>
		/// Loads xml Resource and return as String.
		/// </summary>
		public static string LoadResourceXml(string id)
		{
			string ret = "";
			Stream sr = null;
			// Load Resource Assembly.
			Assembly assem =	Assembly.GetExecutingAssembly();

			try 
			{
				sr = assem.GetManifestResourceStream(id);

				if ( sr != null )
				{
                    XmlTextReader xr = new XmlTextReader(sr);
                    xr.XmlResolver = null;
                    xr.MoveToContent();
					ret = xr.ReadOuterXml();
                    sr.Close();
                    sr = null;
				}
			}
			catch 
			{
				ret = "";
			}
			return ret;
		}

		/// <summary>
		/// LoadTextResource is for loading text data from the assembly's resources
		/// </summary>
		public static string LoadTextResource(string id)
		{
			string ret = "";
			Stream sr = null;
			// Load Resource Assembly.
			Assembly assem =	Assembly.GetExecutingAssembly();

			try 
			{
				sr = assem.GetManifestResourceStream(id);

				if ( sr != null )
				{
					StreamReader fr = new StreamReader (sr);
					ret = fr.ReadToEnd();
					sr.Close();
					sr = null;
				}
			}
			catch 
			{
				ret = "";
			}
			return ret;
		}

		/// <summary>
		/// creates document from XML String.
		/// </summary>
		public static XmlDocument CreateXmlDoc(string xml)
		{
		    XmlDocument docXML = new XmlDocument();
		    docXML.XmlResolver = null;
		    docXML.LoadXml(xml);
			return docXML;
		}

		/// <summary>
		/// Initialize Name Space Manager for Parsing using XPath. 
		/// </summary>
		public static XmlNamespaceManager InitializeXMLNSManager(XmlNode doc)
		{
			XmlNamespaceManager ns = null;

			// Handle if we're passed the documentNode (which has to be within
			//   a document context).
			if ( doc.OwnerDocument == null)
			{
				ns	= new XmlNamespaceManager(((XmlDocument)doc).NameTable);
			}
			else
			{
				ns = new XmlNamespaceManager(doc.OwnerDocument.NameTable);
			}
			if ( ns != null)
			{
                ns.AddNamespace("x", c_uriSchema);
			}
			return ns;
		}

		public enum enumXmlLoadingType
		{ 
			XmlAsResource=0, 
			XmlAsFile=1,
			XmlAsText=2
		};

	}
}
