using System;
using System.Drawing.Printing;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using System.Data.SqlClient;

namespace JalleRex
{
    [ComVisible(false)]
    public class clsXml 
    {
        public enum enumXmlLoadingType
        {
            XmlAsResource = 0,
            XmlAsFile = 1,
            XmlAsText = 2
        }
        public const string c_uriSchema = "http://www.zenbefen.biz/XMLPrintCatalog.xsd";

        private string m_sXml = null;
        private string m_sParseResult = "";
        private bool m_bHasErrors = false;

        public string ValidationResult
        {
            get { return m_sParseResult; }
        }
        public string ResourceXmlFile
        {
            get { return m_sXml; }
        }

        public clsXml()
        {
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// Validates the XML against the schema and keeps its text in ResourceXmlFile only when
        /// both load and validation succeed. Messages collect in ValidationResult. XmlAsText for
        /// the schema leaves the schema stream null.
        /// </summary>
        public bool LoadValidateXml(string XmlSchemaPath, enumXmlLoadingType SchemaLoadingType, string XmlFile, enumXmlLoadingType LoadingType)
        {
            XmlSchema xmlSchema = null;
            XmlValidatingReader xmlValidator = null;
            XmlDocument doc = null;
            bool bLoaded = false;
            Stream SchemaStream = null;
            Stream XmlStream = null;

            // Reset per call, because the validation handler sets m_bHasErrors and appends to
            // m_sParseResult.
            m_bHasErrors = false;
            m_sParseResult = "";

            Assembly execAssembly = Assembly.GetExecutingAssembly();

            try
            {
                // XmlSchemaPath is a manifest resource name here. GetManifestResourceStream
                // returns null when no resource has that name.
                if (SchemaLoadingType == enumXmlLoadingType.XmlAsResource)
                    SchemaStream = execAssembly.GetManifestResourceStream(XmlSchemaPath);
                if (SchemaLoadingType == enumXmlLoadingType.XmlAsFile)
                    SchemaStream = new FileStream(XmlSchemaPath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception e)
            {
                m_sParseResult = e.Message;
                m_bHasErrors = true;
                return false;
            }

            try
            {
                // If LoadingType matches no branch, xmlValidator stays null and the next statement
                // throws.
                if (LoadingType == enumXmlLoadingType.XmlAsResource)
                {
                    XmlStream = execAssembly.GetManifestResourceStream(XmlFile);
                    xmlValidator = new XmlValidatingReader(XmlStream, XmlNodeType.Document, null);
                }
                // In this case XmlFile holds the XML text itself, not a path.
                if (LoadingType == enumXmlLoadingType.XmlAsText)
                    xmlValidator = new XmlValidatingReader(XmlFile, XmlNodeType.Document, null);
                if (LoadingType == enumXmlLoadingType.XmlAsFile)
                {
                    XmlStream = new FileStream(XmlFile, FileMode.Open, FileAccess.Read);
                    xmlValidator = new XmlValidatingReader(XmlStream, XmlNodeType.Document, null);
                }
            }
            catch (Exception e)
            {
                m_sParseResult = e.Message;
                m_bHasErrors = true;
                if (SchemaStream != null)
                    SchemaStream.Close();
                return false;
            }

            // Do not resolve external entities
            xmlValidator.XmlResolver = new XmlSecureResolver(new XmlUrlResolver(), new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));

            // Set the validation event handler
            xmlValidator.ValidationEventHandler += new ValidationEventHandler(this.xmlValidator_ValidationEventHandler);
            // Schema compile errors go to the same handler, so they count as validation failures
            // too.
            xmlValidator.Schemas.ValidationEventHandler += new ValidationEventHandler(this.xmlValidator_ValidationEventHandler);            
            try
            {
                // Read XML Schema
                m_sParseResult += "Loading Schema\r\n--------------------------\r\n";
                xmlSchema = XmlSchema.Read(SchemaStream, null);
                xmlValidator.Schemas.Add(xmlSchema);

                // Turn on validation using validation by schemas
                xmlValidator.ValidationType = ValidationType.Schema;

                m_sParseResult += "Validation Started\r\n--------------------------\r\n";
                doc = new XmlDocument();
                doc.Load(xmlValidator);
                // Handler errors do not throw. They only set m_bHasErrors, so success has to be
                // checked here.
                if (!m_bHasErrors)
                {
                    bLoaded = true;
                }
                // Cleared after being read, so the check at the end fails the call only for the
                // exceptions caught below.
                m_bHasErrors = false;
            }
            catch (System.Xml.XmlException e)
            {
                m_sParseResult += "***Xml error\r\n";
                m_sParseResult += string.Format("  Message:{0}\r\n", e.Message);
                m_bHasErrors = true;
            }
            catch (System.Xml.Schema.XmlSchemaException e)
            {
                m_sParseResult += "***Xml error\r\n";
                m_sParseResult += string.Format("  Message:{0}\r\n", e.Message);
                m_bHasErrors = true;
            }
            m_sParseResult += "Validation finished\r\n--------------------------\r\n";
            // This is appended without a trailing line break.
            m_sParseResult = m_sParseResult + "Validation Type was:" + xmlValidator.ValidationType.ToString();

            if (SchemaStream != null)
                SchemaStream.Close();
            if (XmlStream != null)
                XmlStream.Close();
            // Only exceptions reach this with m_bHasErrors set, because it was cleared after
            // loading. m_sXml keeps its previous value on failure.
            if (m_bHasErrors)
                bLoaded = false;
            else if (doc != null)
                m_sXml = doc.OuterXml;

            doc = null;
            return bLoaded;
        }
        /// <summary>
        /// Validation warnings are also counted as errors, since Severity is not checked.
        /// </summary>
        private void xmlValidator_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            m_bHasErrors = true;

            m_sParseResult += "***Validation error\r\n";
            m_sParseResult += string.Format("  Severity:{0}\r\n", e.Severity);
            m_sParseResult += string.Format("  Message:{0}\r\n", e.Message);
        }

        /// <summary>
        /// Returns defaultValue when the attribute is missing or the node has no attributes, since
        /// the null access is swallowed.
        /// </summary>
        public static string GetAttribute(XmlNode node, string id, string defaultValue)
        {
            string sRet = defaultValue;
            try
            {
                XmlNode nd = node.Attributes.GetNamedItem(id);
                if (nd != null)
                    sRet = nd.Value;
            }
            catch { }
            return sRet;
        }

        /// <summary>
        /// XPath names in the catalog namespace must use the prefix "x". A bad expression returns
        /// null instead of throwing.
        /// </summary>
        public static XmlNode GetNode(string XPath, XmlNode node)
        {
            XmlNode nodeRet = null;

            // Get the namespace pre-loaded
            XmlNamespaceManager nmsManager = InitializeXMLNSManager(node);

            if (nmsManager != null)
            {
                try
                {
                    nodeRet = node.SelectSingleNode(XPath, nmsManager);
                }
                catch { }
            }

            return nodeRet;
        }

        /// <summary>
        /// Returns null, not an empty list, when the XPath expression is invalid.
        /// </summary>
        public static XmlNodeList GetNodes(string XPath, XmlNode node)
        {
            XmlNodeList nodeRet = null;

            // Get the namespace pre-loaded
            XmlNamespaceManager nmsManager = InitializeXMLNSManager(node);

            if (nmsManager != null)
            {
                try
                {
                    nodeRet = node.SelectNodes(XPath, nmsManager);
                }
                catch { }
            }

            return nodeRet;
        }

        /// <summary>
        /// Returns "" when the resource is missing or is not readable XML.
        /// </summary>
        public static string LoadResourceXml(string id)
        {
            string sRet = "";
            Stream stream = null;
            Assembly execAssembly = Assembly.GetExecutingAssembly();

            try
            {
                // Read in all of the text from the manifest resource stream.
                stream = execAssembly.GetManifestResourceStream(id);
                if (stream != null)
                {
                    // Expect XML
                    XmlTextReader reader = new XmlTextReader(stream);

                    reader.MoveToContent();
                    sRet = reader.ReadOuterXml();

                    // Clean up the resource and resource stream.
                    stream.Close();
                    stream = null;
                }
            }
            catch { sRet = ""; }
            return sRet;
        }
        /// <summary>
        /// Returns "" when the resource is missing or cannot be read.
        /// </summary>
        public static string LoadTextResource(string id)
        {
            string sRet = "";
            Stream stream = null;
            Assembly execAssembly = Assembly.GetExecutingAssembly();

            try
            {
                // Read in all of the text from the manifest resource stream.
                stream = execAssembly.GetManifestResourceStream(id);
                if (stream != null)
                {
                    // Expect text
                    StreamReader reader = new StreamReader(stream);

                    sRet = reader.ReadToEnd();

                    // Clean up the resource and resource stream.
                    stream.Close();
                    stream = null;
                }
            }
            catch { sRet = ""; }
            return sRet;
        }

        // Will initialize the xml document version.
        public static XmlDocument CreateXmlDoc(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Null resolver keeps external DTDs and entities from being fetched. Malformed XML
            // throws from LoadXml.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            return xmlDoc;
        }

        //=========================================================
        // DESCRIPTION: Initialize the xml namespace nmsManager.
        // RETURN     : XmlNamespaceManager or null.
        //=========================================================
        public static XmlNamespaceManager InitializeXMLNSManager(XmlNode doc)
        {
            XmlNamespaceManager nmsManager = null;

            // A document itself has no owner document
            if (doc.OwnerDocument == null)
            {
                nmsManager = new XmlNamespaceManager(((XmlDocument)doc).NameTable);
            }
            else
            {
                nmsManager = new XmlNamespaceManager(doc.OwnerDocument.NameTable);
            }

            if (nmsManager != null)
            {
                // The prefix "x" must match the one used in GetNode and GetNodes XPath strings.
                nmsManager.AddNamespace("x", c_uriSchema);
            }

            return nmsManager;
        }
    }
}
