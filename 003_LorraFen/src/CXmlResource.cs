using System;
using System.Xml; 
using System.Xml.Schema; // W3C XML Schema Definition support.
using System.IO; 
using System.Reflection; // to accessassembly resources
using System.Runtime.InteropServices;

namespace LorraFen
{
	/// <summary>
	/// Summary description for CXmlResource.
	/// </summary>
	[ComVisibleAttribute(false)]
	public class CXmlResource: IDisposable
	{
		#region Public Methods

		public string ValidationResult							{ get { return m_sParseResult; } }
		public string ResourceXmlFile
		{
			get
			{
				string strReturn								= string.Empty;
				if (m_XmlDocument != null)
					strReturn									= m_XmlDocument.OuterXml;
				return strReturn;
			}
		}

		public XmlDocument XmlDocumentObject					{ get { return m_XmlDocument; } }

		#endregion Public Methods

		#region Private Variables

		private string m_sParseResult							="";
		private bool m_bHasErrors								= false;

		private XmlDocument m_XmlDocument						= null;

		#endregion Private Variables

		#region Constructor/Destructor

		public CXmlResource()
		{
		}

		public void Dispose()
		{
			m_XmlDocument														= null;
			m_sParseResult														= "";
		}
		#endregion Constructor/Destructor

		#region Enumeration Definition

		public const string c_uriSchema											= "http://www.zenbefen.biz/XMLPrintCatalog.xsd";

		// will be used to specify if we want to load the xml data from a resource or from a string
		public enum enumXmlLoadingType { XmlAsResource, XmlAsText }
		#endregion Enumeration Definition

		#region Public Methods

		/// <summary>
		/// Validates XML against a schema loaded from an embedded resource. XmlFile is either a
		/// resource name or the XML text itself, depending on LoadingType. It returns false on any
		/// validation event or XML error; ValidationResult holds the log text.
		/// </summary>
		public bool LoadValidateXml(string XmlSchemaPath,string XmlFile, enumXmlLoadingType LoadingType)
		{
			XmlSchema objSchema												= null;
			XmlValidatingReader objXmlValidator								= null;
			m_XmlDocument													= null;

			bool bSuccess													= false;
			m_bHasErrors													= false;
			m_sParseResult													= "";

			Assembly asmExecuting											= Assembly.GetExecutingAssembly();
			Stream objStreamXmlSchema										= null;
			try
			{
				//load XML schema from assembly
				objStreamXmlSchema											= asmExecuting.GetManifestResourceStream(XmlSchemaPath);
				if (objStreamXmlSchema == null)
					throw new FileNotFoundException("Schema resource not found", XmlSchemaPath);
			}
			catch (Exception ex)
			{
				this.m_sParseResult											= ex.Message;
				m_bHasErrors												= true;
				return false;
			}

			Stream objStreamXml												= null;
			if (LoadingType == enumXmlLoadingType.XmlAsResource)
			{
				try
				{
					//load XML data from assembly
					objStreamXml											= asmExecuting.GetManifestResourceStream(XmlFile);

					// instance of validating xml reader working on a XmlTextReader
					objXmlValidator											= new XmlValidatingReader(objStreamXml, XmlNodeType.Element,null);
				}
				catch (Exception ex)
				{
					objStreamXmlSchema.Close();
					this.m_sParseResult										= ex.Message;
					m_bHasErrors											= true;
					return false;
				}

			}
			if (LoadingType == enumXmlLoadingType.XmlAsText)
			{
				// XmlNodeType.Element makes the text parse as element content.
				objXmlValidator												= new XmlValidatingReader(XmlFile, XmlNodeType.Element,null);
			}

			//enable event handling
			objXmlValidator.ValidationEventHandler							+= new ValidationEventHandler(xmlValidator_ValidationEventHandler);
			// Errors found while compiling the schema are also logged and mark the load as failed.
			objXmlValidator.Schemas.ValidationEventHandler					+= new ValidationEventHandler(xmlValidator_ValidationEventHandler);

			// do not resolve external entities
			objXmlValidator.XmlResolver										= new XmlSecureResolver(new XmlUrlResolver(), new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));

			try
			{
				this.m_sParseResult											+= "Loading Schema\r\n--------------------------\r\n";
				objSchema													= XmlSchema.Read(objStreamXmlSchema, null);
				objXmlValidator.Schemas.Add(objSchema);

				// Read the XML doc from the validating reader.
				// we can use this action to set the type of validation to perform.
				// xml data is parsed during this Read.
				objXmlValidator.ValidationType								= ValidationType.Schema;
				this.m_sParseResult											+= "Validation Started\r\n--------------------------\r\n";

				// Create a new document and load it from this XML Validating Reader.
				m_XmlDocument												= new XmlDocument();
				// With a handler attached, validation errors do not throw. They only set
				// m_bHasErrors, which turns bSuccess back to false below.
				m_XmlDocument.Load(objXmlValidator);

				bSuccess													= true;

			}
			catch (XmlException e)
			{
				this.m_sParseResult											+= "***Xml error\r\n";
				this.m_sParseResult											+= string.Format("  Message:{0}\r\n", e.Message);
				m_bHasErrors												= true;
			}
			catch (XmlSchemaException e)
			{
				this.m_sParseResult											+= "***Xml error\r\n";
				this.m_sParseResult											+= string.Format("  Message:{0}\r\n", e.Message);
				m_bHasErrors												= true;
			}

			this.m_sParseResult												+= "Validation finished\r\n--------------------------\r\n";
			this.m_sParseResult												= this.m_sParseResult + "Validation Type was:" + objXmlValidator.ValidationType.ToString();
			
			if (objStreamXml != null)
				// close the stream
				objStreamXml.Close();
			objXmlValidator.Close();
			objStreamXmlSchema.Close();

			if (m_bHasErrors == true)
				bSuccess													= false;
			
			return bSuccess;
		}
		#endregion Public Methods	

		#region Helper function for handling of XmlValidator errors

		private void xmlValidator_ValidationEventHandler(object sender,ValidationEventArgs e)
		{
			m_bHasErrors													= true;
			this.m_sParseResult												+= "***Validation error\r\n";
			this.m_sParseResult												+= string.Format("  Severity:{0}\r\n", e.Severity);
			this.m_sParseResult												+= string.Format("  Message:{0}\r\n", e.Message);

		}	
		#endregion

		#region Xml helper functions

		/// <summary>
		/// Get an attribute value of a xml node.
		/// </summary>
		/// <param name="node">Parent XmlNode</param>
		/// <param name="id">Name of the attribute</param>
		/// <param name="defaultValue">- optional - default return value</param>
		/// <returns>Value of the attribute otherwise default value</returns>
		public static string GetAttribute(XmlNode node, string id, string defaultValue)
		{
			string selection												= defaultValue;

			try
			{
				// For nodes without an attribute collection, the resulting exception is swallowed
				// and the default value is returned.
				XmlNode type											= node.Attributes.GetNamedItem(id);

				if (type != null)
					selection											= type.Value;
			}
			catch
			{}

			return selection;
		}

		/// <summary>
		/// Searches the XML documents for a node with a specified XPath
		/// </summary>
		/// <param name="XPath">XPath to the node</param>
		/// <param name="node">XmlNode to search in</param>
		/// <returns>The XmlNode if the XPath was found otherwise null</returns>
		public static XmlNode GetNode(string XPath, XmlNode node)
		{
			XmlNode objNode													= null;

			// The XPath must use the prefix "x" for elements in the print catalog namespace.
			XmlNamespaceManager objNSmgr									= InitializeXMLNSManager(node);

			if (objNSmgr != null)
				// got a valid namespace manager
				try
				{
					// search for the node
					objNode													= node.SelectSingleNode(XPath, objNSmgr);
				}
				catch
				{}
			return objNode;
		}

		#endregion Xml helper functions

		#region Resource support functions

		public static string LoadResourceXml(string id)
		{
			string strReturn												= "";

			Stream stream													= null;
			Assembly assembly												= Assembly.GetExecutingAssembly();
			try
			{
				stream														= assembly.GetManifestResourceStream(id);
				if (stream != null)
				{
					XmlTextReader objReader									= new XmlTextReader(stream);
					objReader.MoveToContent();
					strReturn												= objReader.ReadOuterXml();
					stream.Close();
					stream													= null;
				}
			}
			catch
			{
				strReturn													= "";
			}
			return strReturn;

		}

		public static string LoadTextResource(string id)
		{
			string strReturn												= "";

			Stream stream													= null;
			Assembly assembly												= Assembly.GetExecutingAssembly();
			try
			{
				stream														= assembly.GetManifestResourceStream(id);
				if (stream != null)
				{
					StreamReader objReader									= new StreamReader(stream);
					strReturn												= objReader.ReadToEnd();
					stream.Close();
					stream													= null;
				}
			}
			catch
			{
				strReturn													= "";
			}
			return strReturn;

		}

		public static XmlDocument CreateXmlDoc(string xml)
		{
			XmlDocument doc													= new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched.
			doc.XmlResolver													= null;
			doc.LoadXml(xml);
			return doc;
		}

		#endregion

		#region Support Functions

		/// <summary>
		/// Initialize a namespace manager with the namespace of the print catalog schema
		/// </summary>
		/// <param name="doc">Valid XmlDocument or XmlNode</param>
		/// <returns>Valid XmlNamespaceManager</returns>
		public static XmlNamespaceManager InitializeXMLNSManager(XmlNode doc)
		{
			XmlNamespaceManager objNSManager								= null;

			// Only an XmlDocument has a null OwnerDocument; any other node uses its document's
			// name table.
			if (doc.OwnerDocument == null)
			// doc is a document object...
				objNSManager												= new XmlNamespaceManager(((XmlDocument)doc).NameTable);
			else
				objNSManager												= new XmlNamespaceManager(doc.OwnerDocument.NameTable);

			if (objNSManager != null)
			{
				// Binds the prefix "x" that callers must use in XPath queries.
				objNSManager.AddNamespace("x", c_uriSchema);
			}
			return objNSManager;
		}
		#endregion Support Functions

	}
}
