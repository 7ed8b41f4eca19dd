using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Xml.Schema;
using System.Drawing;

using SDKControlWrapper;
using SectNodeEdit;
using CWEDIT;
using CWShared;
using TECO_Exec_Defs;

namespace DiagControls
{
  /// <summary>
  ///  Class to isolate loading and providing xml data to the bread crumb software component
  /// </summary>
  public class CDiagnosticData
  {
    public const string _cstrConfigFileParameterID = "Configuration";
    public const string _cstrConfigFileSchemaParameterID = "ConfigurationSchema";
    public const string _cstrConfigFileDefault = "diagnostic.xml";
    public const string _cstrConfigFileSchemaDefault = "diagnostic_schema.xsd";

    private const uint _cuiAlphaOpaque = 0xff000000;
    private const int _ciBaseHex = 16;
    private const string _csBoolTrueNumber = "1";
    private const string _csBoolTrueString = "TRUE";
    private const string _csBoolFalseNumber = "0";
    private const string _csBoolFalseString = "FALSE";
    private const string _csHexHeader = "0X";
    private const int _ciCategoriesMinimum = 2;


    string _sLangId = string.Empty;

    private bool _bInitialized = false;
    // categories
    Hashtable _htCategories = null;       // hashtable of categories indexed by cat id.  initialized in ReadCategory
    CCategoryData _CCategoryGood = null;  // special content category
    private CCategoryData[] _CCategories = null;  //non-special categories, does not include detault category
    // messages
    private CMessageData[] _CMessages = null;   // include default message

    // control element status
    private string _sStatusText = null;
    private int _iStatusColorFG = 0;
    private int _iStatusColorBG = 0;
    private bool _bStatusBackColorDefined = false;

    // control element header
    private string _sHeaderText = null;
    private int _iHeaderColorFG = 0;
    private int _iHeaderColorBG = 0;

    // control element category
    private int _iCategoryColorFG = 0;
    private int _iCategoryColorBG = 0;
    private string _sCategoryExpandIcon = null;
    private string _sCategoryCollapseIcon = null;
    private bool _bPriorityCategorized = false;

    // control element message
    private int _iMessageColorFG = 0;
    private int _iMessageColorBG = 0;
    private string _sMessageExpandIcon = null;
    private string _sMessageCollapseIcon = null;

    // control element Errorcontent
    private int _iContentColorFG = 0;
    private int _iContentColorBG = 0;
    private string _sContentCauseText = "Cause: ";
    private string _sContentRemedyText = "Remedy: ";

    // control element connection monitor
    private bool _bSdkOnConnectionStausChange = false;
    private bool _bMonitorStatusAttributes = false;

    // control element connection monitor connection status parameter
    private string _sConnectionStatusParameterVarId = null;
    private CMessageData.enumParamDataType _eConnectionStatusParameterType = CMessageData.enumParamDataType.ENUM;
    private object _oConnectionStatusParameterSubId = null;
    private bool _bConnectionStatusParameterInvert = false;

    /// <summary>
    /// Constructor
    /// </summary>
    public CDiagnosticData()
    {
    }

    /// <summary>
    /// Initialize the xml configuration data.
    /// </summary>
    /// <param name="sPath">Configuration path</param>
    /// <param name="sXmlConfigFileName">Name of the xml control document</param>
    /// <param name="sXmlConfigSchemaFileName">Name of the xml control schema</param>
    /// <param name="log">logging class</param>
    /// <returns>true if sucess</returns>
    public bool Initialize(string sPath, String sXmlConfigFileName, String sXmlConfigSchemaFileName, string sLangId, CLogger log)
    {
      _bInitialized = false;
      _sLangId = sLangId;

      // setup path names
      string sxmlFile = sPath + sXmlConfigFileName;
      // sPath is joined by plain concatenation, so it must already end with a directory separator.
      // The same applies to the icon paths in GetAttrFile.
      string sxmlSchema = sPath + sXmlConfigSchemaFileName;

      // check the xml parameters.
      XmlDocument doc=null;
      if (ReadAndValidateXML(sxmlFile, sxmlSchema, ref doc, log))
      {
        // read all the elements of the xml document

        // setup namespace
        XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
        InitializeXMLNSManager(ref nsm, doc.DocumentElement);
        // get the data from the document
        try
        {
          // The order matters and short-circuits. ReadMessages looks up categories in
          // _htCategories, which ReadCategories fills, so categories must be read first. The first
          // failure stops the later reads and leaves _bInitialized false.
          _bInitialized = ReadControl(doc, nsm, sPath, log) &&
            ReadCategories(doc, nsm, sPath, log) &&
            ReadMessages(doc, nsm, log);

        }
        catch (Exception e)
        {
          log.Add("Exception in xml extraction", e);
          _bInitialized = false;
        }
      }

      // wait until CCategorydata and CMessageData are created and then fill in priority.
      if (_bInitialized)
      {
        // This runs only after a full successful load. Every _CMessages slot is then filled, so
        // the sort never sees a null element.
        SetPriorityOrder();
      }

      return _bInitialized;
    }
    #region data property accessors
    /// <summary>
    /// Get value if StatusBackColorDefined is defined
    /// </summary>
    public bool StatusBackColorDefined
    {
      get { return _bStatusBackColorDefined; }
    }
    /// <summary>
    /// Status text for the diagnostic control.
    /// </summary>
    public string StatusText
    {
      get
      {
        // if a STATUS element overides defautl use.
        string s = _sStatusText;
        // A missing STATUS element leaves _sStatusText null, so the header text is shown instead.
        if (_sStatusText == null)
        {
          s = _sHeaderText;
        }
        return s;
      }
    }
    /// <summary>
    /// Status FGCOLOR color on diagnostic control. if no status color is defined use header otherwise black.
    /// </summary>
    public int StatusColorFG
    {
      get
      {
        // if a STATUS element overides defautl use.
        int i = _iStatusColorFG;
        // if there is no status color then use the header color
        if (_sStatusText == null)
        {
          i = _iHeaderColorFG;
        }
        return i;
      }
    }

    /// <summary>
    /// Status BGCOLOR color on diagnostic control. if no status color is defined use header otherwise black.
    /// </summary>
    public int StatusColorBG
    {
      get
      {
        // if a STATUS element overides defautl use.
        int i = _iStatusColorBG;
        // if there is no status color then use the header color
        if (!_bStatusBackColorDefined)
        {
          i = _iHeaderColorBG;
        }
        return i;
      }
    }
    /// <summary>
    /// Default text for the header text.
    /// </summary>
    public string HeaderText
    {
      get { return _sHeaderText; }
    }

    /// <summary>
    /// The RGBA color of the header FG (foreground) text
    /// (value for Color.FromARGB). 
    /// FG is optional, set RGB all to FF if not specified.
    /// </summary>
    public int HeaderColorFG
    {
      get { return _iHeaderColorFG; }
    }

    /// <summary>
    /// The RGBA color of the header BG (background) text
    /// (value for Color.FromARGB). 
    /// </summary>
    public int HeaderColorBG
    {
      get { return _iHeaderColorBG; }
    }

    /// <summary>
    /// The RGBA color of the FG (foreground) text for categories
    /// (value for Color.FromARGB). 
    /// BG is optional, set RGB all to FF if not specified.
    /// </summary>
    public int CategoryColorFG
    {
      get { return _iCategoryColorFG; }
    }
    /// <summary>
    /// The RGBA color of the BG (background) for categories
    /// (value for Color.FromARGB). 
    /// </summary>
    public int CategoryColorBG
    {
      get { return _iCategoryColorBG; }
    }

    /// <summary>
    /// Contains the full relative path for the icon when the message
    /// category row when it is collapsed.
    /// </summary>
    public string CategoryExpandIcon
    {
      get { return _sCategoryExpandIcon; }
    }
    /// <summary>
    /// Contains the full relative path for the icon when the message
    /// category row when it is collapsed.
    /// </summary>
    public string CategoryCollapseIcon
    {
      get { return _sCategoryCollapseIcon; }
    }

    /// <summary>
    /// The RGBA color of the FG (foreground) text for messages
    /// (value for Color.FromARGB). 
    /// </summary>
    public int MessageColorFG
    {
      get { return _iMessageColorFG; }
    }
    /// <summary>
    /// The RGBA color of the BG (background) color for messages
    /// (value for Color.FromARGB). 
    /// </summary>
    public int MessageColorBG
    {
      get { return _iMessageColorBG; }
    }

    /// <summary>
    /// Contains the full relative path for the icon when the
    /// message is collapsed.
    /// </summary>
    public string MessageExpandIcon
    {
      get { return _sMessageExpandIcon; }
    }
    /// <summary>
    /// Contains the full relative path for the icon when the
    /// message is expanded.
    /// </summary>
    public string MessageCollapseIcon
    {
      get { return _sMessageCollapseIcon; }
    }

    /// <summary>
    /// The RGBA color of the FG (foreground) text for the content text
    /// (value for Color.FromARGB).
    /// </summary>
    public int ContentColorFG
    {
      get { return _iContentColorFG; }
    }
    /// <summary>
    /// The RGBA color of the BG (background) for the content text
    /// (value for Color.FromARGB). 
    /// </summary>
    public int ContentColorBG
    {
      get { return _iContentColorBG; }
    }
    /// <summary>
    /// Text string use for the cause in the content of a message.
    /// </summary>
    public string ContentCauseText
    {
      get { return _sContentCauseText; }
    }
    /// <summary>
    /// Text string use for the remedy in the content of a message.
    /// </summary>
    public string ContentRemedyText
    {
      get { return _sContentRemedyText; }
    }

    /// <summary>
    /// Get the array of messages.
    /// </summary>
    public CMessageData[] Messages
    {
      get { return _CMessages; }
    }

    /// <summary>
    /// Get the array of Categories.
    /// </summary>
    public CCategoryData[] Categories
    {
      get { return _CCategories; }
    }

    public CCategoryData CategoryGood
    {
      get { return _CCategoryGood; }
    }

    public bool PriorityCategorized
    {
      get { return _bPriorityCategorized; }
    }

    public bool SdkOnConnectionStausChange
    {
      get { return _bSdkOnConnectionStausChange; }
    }
    public bool MonitorStatusAttributes
    {
      get { return _bMonitorStatusAttributes; }
    }

    public bool ConnectionStatusParameter
    {
      // if the parameter id is null or empty in the config file
      get { return (_sConnectionStatusParameterVarId != null && _sConnectionStatusParameterVarId != string.Empty); }
    }
    public string ConnectionStatusParameterVarId
    {
      get { return _sConnectionStatusParameterVarId; }
    }
    internal CMessageData.enumParamDataType ConnectionStatusParameterType
    {
      get { return _eConnectionStatusParameterType; }
    }
    public object ConnectionStatusParameterSubId
    {
      get { return _oConnectionStatusParameterSubId; }
    }
    public bool ConnectionStatusParameterInvert
    {
      get { return _bConnectionStatusParameterInvert; }
    }
    #endregion data property accessors

    #region internals to read xml data
    /// <summary>
    /// Set the orderid in each CMessageData element based on priority.
    /// </summary>
    private void SetPriorityOrder()
    {
      // The order comes from CMessageData's own comparison. Array.Sort is not stable, so messages
      // of equal priority may end up in any relative order.
      Array.Sort(_CMessages);   // the ArrayList (Messages) is sorted (highest Priority (number) to lowest priority (number))
      for (uint i = 0; i < _CMessages.Length; i++)
      {
        // OrderId is the position after sorting: 0 for the first message, up to Length - 1.
        _CMessages[i].OrderId = i;
      }
    }

    /// <summary>
    /// Read the element for control
    /// </summary>
    /// <param name="doc">xml document for xpath select methods</param>
    /// <param name="mgr">XmlNamespaceManager pointer for these selects</param>
    /// <param name="sPath">Configuration path</param>
    /// <param name="log">log parameter</param>
    /// <returns>true if found element</returns>
    bool ReadControl(XmlDocument doc, XmlNamespaceManager nsm, string sPath, CLogger log)
    {
      bool b = false;
      XmlNodeList nl = null;
      XmlElement elem = null;

      // STATUS is optional. When it is absent, b stays false and the later required elements set
      // it again.
      nl = doc.SelectNodes("//dn:DIAGNOSTIC/CONTROL/STATUS", nsm);      // STATUS is optional
      // if there is a STATUS element
      if (nl != null && nl.Count == 1)
      {
        elem = nl[0] as XmlElement;
        b = (elem != null && GetAttrString(elem, "TEXT", out _sStatusText) &&
          GetAttrColor(elem, "FGCOLOR", out _iStatusColorFG));
        // BGCOLOR is read on its own and does not affect b. When it is missing, StatusColorBG
        // falls back to the header background.
        _bStatusBackColorDefined = GetAttrColor(elem, "BGCOLOR", out _iStatusColorBG);
        if (!b)
        {
          log.Add("in //dn:DIAGNOSTIC/CONTROL/STATUS failure in attribute TEXT, FGCOLOR or BGCOLOR");
          return b;
        }
      }

      // only element should be header
      nl = doc.SelectNodes("//dn:DIAGNOSTIC/CONTROL/HEADER", nsm);
      b = (nl != null && nl.Count == 1);
      if (!b)
      {
        log.Add("xml select of //dn:DIAGNOSTIC/CONTROL/HEADER failed");
        return b;
      }
      elem = nl[0] as XmlElement;
      b = (elem != null && GetAttrString(elem, "TEXT", out _sHeaderText) &&
        GetAttrColor(elem, "FGCOLOR", out _iHeaderColorFG) &&
        GetAttrColor(elem, "BGCOLOR", out _iHeaderColorBG));
      if (!b)
      {
        log.Add("in //dn:DIAGNOSTIC/CONTROL/HEADER failure in attribute TEXT, FGCOLOR or BGCOLOR");
        return b;
      }

      // only element should be category
      nl = doc.SelectNodes("//dn:DIAGNOSTIC/CONTROL/CATEGORY", nsm);
      b = (nl != null && nl.Count == 1);
      if (!b)
      {
        log.Add("xml select of //dn:DIAGNOSTIC/CONTROL/CATEGORY failed");
        return b;
      }
      elem = nl[0] as XmlElement;
      b = (elem != null && 
        GetAttrColor(elem, "FGCOLOR", out _iCategoryColorFG) &&
        GetAttrColor(elem, "BGCOLOR", out _iCategoryColorBG) &&
        GetAttrFile(elem, "EXPANDICON", sPath, out _sCategoryExpandIcon) &&
        GetAttrFile(elem, "COLLAPSEICON", sPath, out _sCategoryCollapseIcon)
        );
      if (!b)
      {
        log.Add("in //dn:DIAGNOSTIC/CONTROL/CATEGORY failure ",
          "attribute FGCOLOR, BGCOLOR, EXPANDICON, COLLAPSEICON or PRIORITYCATEGORIZED");
        return b;
      }

      // PRIORITYCATEGORIZED is optional
      GetAttrBool(elem, "PRIORITYCATEGORIZED", out _bPriorityCategorized);

      // only element should be message
      nl = doc.SelectNodes("//dn:DIAGNOSTIC/CONTROL/MESSAGE", nsm);
      b = (nl != null && nl.Count == 1);
      if (!b)
      {
        log.Add("xml select of //dn:DIAGNOSTIC/CONTROL/MESSAGE failed");
        return b;
      }
      elem = nl[0] as XmlElement;
      b = (elem != null && GetAttrColor(elem, "FGCOLOR", out _iMessageColorFG) &&
        GetAttrColor(elem, "BGCOLOR", out _iMessageColorBG) &&
        GetAttrFile(elem, "EXPANDICON", sPath, out _sMessageExpandIcon) &&
        GetAttrFile(elem, "COLLAPSEICON", sPath, out _sMessageCollapseIcon));
      if (!b)
      {
        log.Add("in //dn:DIAGNOSTIC/CONTROL/MESSAGE failure ",
          "in attribute FGCOLOR, BGCOLOR, EXPANDICON or COLLAPSEICON");
        return b;
      }

      // only element should be content
      nl = doc.SelectNodes("//dn:DIAGNOSTIC/CONTROL/CONTENT", nsm);
      b = (nl != null && nl.Count == 1);
      if (!b)
      {
        log.Add("xml select of //dn:DIAGNOSTIC/CONTROL/CONTENT failed");
        return b;
      }
      elem = nl[0] as XmlElement;
      b = (elem != null && GetAttrColor(elem, "FGCOLOR", out _iContentColorFG) &&
        GetAttrColor(elem, "BGCOLOR", out _iContentColorBG) &&
        GetAttrString(elem, "CAUSETEXT", out _sContentCauseText) &&
        GetAttrString(elem, "REMEDYTEXT", out _sContentRemedyText));
      if (!b)
      {
        log.Add("in //dn:DIAGNOSTIC/CONTROL/CONTENT failure ",
          "in attribute FGCOLOR, BGCOLOR, CAUSETEXT or REMEDYTEXT");
        return b;
      }

      //connectionmonitor can be missing
      nl = doc.SelectNodes("//dn:DIAGNOSTIC/CONTROL/CONNECTIONMONITOR", nsm);
      // When CONNECTIONMONITOR is absent, b still holds true from CONTENT, and the connection
      // flags keep their false defaults.
      if (nl != null && nl.Count == 1)
      {
        elem = nl[0] as XmlElement;
        b = (elem != null && GetAttrBool(elem, "SDKONCONNECTIONSTATUSCHANGE", out _bSdkOnConnectionStausChange) &&
          GetAttrBool(elem, "MONITORSTATUSATTRIBUTES", out _bMonitorStatusAttributes));
        if (!b)
        {
          log.Add("in //dn:DIAGNOSTIC/CONTROL/CONNECTIONMONITOR failure ",
            "in attribute SDKONCONNECTIONSTATUSCHANGE or MONITORSTATUSATTRIBUTES");
          return b;
        }

        // connectionstatusparameter is optional
        nl = doc.SelectNodes("//dn:DIAGNOSTIC/CONTROL/CONNECTIONMONITOR/CONNECTIONSTATUSPARAMETER", nsm);
        if (nl != null && nl.Count == 1)
        {
          elem = nl[0] as XmlElement;
          b = (elem != null && GetAttrString(elem, "VARID", out _sConnectionStatusParameterVarId) &&
            CMessageData.GetAttrType(elem, "TYPE", out _eConnectionStatusParameterType));
          if (!b)
          {
            log.Add("in //dn:DIAGNOSTIC/CONTROL/CONNECTIONMONITOR/CONNECTIONSTATUSPARAMETER failure ",
              "in attribute VARID or TYPE");
            return b;
          }
          // subid in CMessageData is used by conditions for the Initialize function and  ownership
          if (_eConnectionStatusParameterType == CMessageData.enumParamDataType.STRING)
          {
            string sValue;  // stored as an object
            b = GetAttrString(elem, "SUBID", out sValue);
            _oConnectionStatusParameterSubId = sValue;
          }
          else
          {
            uint uiValue;  // stored as an object
            b = GetAttrUInt(elem, "SUBID", out uiValue);
            _oConnectionStatusParameterSubId = uiValue;
          }

          if (!b)
          {
            log.Add("Message attribute SUBID failed. VARID: " + _sConnectionStatusParameterVarId);
            return b;
          }
          // INVERT is optional and defaults to false when it is missing or invalid.
          GetAttrBool(elem, "INVERT", out _bConnectionStatusParameterInvert);
        }
      }
      return b;
    }


    /// <summary>
    /// Read the elements that specify the categories.
    /// </summary>
    /// <param name="doc">xml document for xpath select methods</param>
    /// <param name="mgr">XmlNamespaceManager pointer for these selects</param>
    /// <param name="sPath">Configuration path</param>
    /// <param name="log">log parameter</param>
    /// <returns>true if all CATEGORY elements could be initialized in CCategories[*].Initialize</returns>
    ///   note that the _CCategories may have some null elements.
    bool ReadCategories(XmlDocument doc, XmlNamespaceManager nsm, string sPath, CLogger log)
    {
      bool b = false;
      XmlNodeList nl = doc.SelectNodes("//dn:DIAGNOSTIC/CATEGORIES/CATEGORY", nsm);
      // At least two CATEGORY elements are required. One of them is the good category, which is
      // kept apart from the others.
      b = (nl != null && nl.Count >= _ciCategoriesMinimum);      // always a Garbage category

      if (b)
      {
        int j;
        // There is one slot fewer than the number of elements, because the single good category is
        // stored in _CCategoryGood and not in this array.
        _CCategories = new CCategoryData[nl.Count - 1];       // exclude the Default category
        _htCategories = new Hashtable();
        XmlElement elem;
        j = 0;
        // initiase all CCategory items. Note that the collection can have empty categories.
        for (int i = 0; b && i < nl.Count; i++)
        {
          CCategoryData cat = new CCategoryData();
          // j is the index this category gets in _CCategories if it is not the good one. It is
          // passed to Initialize before being incremented.
          b = cat.Initialize(nl[i], nsm, sPath, this, j, log);
          // see if it is the content category
          if (b)
          {
            if (cat.IsGood)
            {
              // A second good category fails the whole load.
              if (_CCategoryGood == null)
              {
                _CCategoryGood = cat;
              }
              else
              {
                b = false;
                log.Add("Error: Only one good category allowed.");
              }
            }
            else
            {
              _CCategories[j++] = cat;
              // A duplicate Id makes Hashtable.Add throw. Initialize catches and logs that, and
              // the load fails.
              _htCategories.Add(cat.Id, cat);
            }
          }
        } // for (int i = 0; b && i < nl.Count; i++)
      }
      else
      {
        log.Add("xml select of //dn:DIAGNOSTIC/CATEGORIES/CATEGORY failed. list", nl);
        if (nl != null)
        {
          log.Add("xml select of //dn:DIAGNOSTIC/CATEGORIES/CATEGORY failed. list.Count", nl.Count);
        }
      }

      return b;
    }


    /// <summary>
    /// Read the elements that specify the messages.
    /// </summary>
    /// <param name="doc">xml document for xpath select methods</param>
    /// <param name="mgr">XmlNamespaceManager pointer for these selects</param>
    /// <param name="log">log parameter</param>
    /// <returns>true if all MESSAGE elements could be initialized in CMessages[*].Initialize</returns>
    bool ReadMessages(XmlDocument doc, XmlNamespaceManager nsm, CLogger log)
    {
      bool b = false;
      XmlNodeList nl = doc.SelectNodes("//dn:DIAGNOSTIC/MESSAGES/MESSAGE", nsm);
      b = (nl != null && nl.Count > 0);

      if (b)
      {
        _CMessages = new CMessageData[nl.Count];
        int j = 0;
        for (int i = 0; b && i < nl.Count; i++)
        {
          CMessageData msg = new CMessageData();
          // Messages resolve their category through _htCategories and take _sLangId. The first
          // failing message stops the loop and fails the load.
          b = msg.Initialize(nl[i], nsm, _htCategories, _sLangId, log);
          if (b)
          {
            _CMessages[j++] = msg;
          }
        }
      }
      else
      {
        log.Add("xml select of //dn:DIAGNOSTIC/MESSAGES/MESSAGE failed. list", nl);
        if (nl != null)
        {
          log.Add("xml select of //dn:DIAGNOSTIC/MESSAGES/MESSAGE failed. list.Count", nl.Count);
        }
      }

      return b;
    }
    #endregion internal methods to read xml data

    #region static helpers for reading and converting parameter values
    /// <summary>
    /// Get a string attribute from an element.
    /// </summary>
    /// <param name="elem">XmlElement to get the attribute from.</param>
    /// <param name="sattr">Name of the attribute.</param>
    /// <param name="sValue">Reference to set the value in.</param>
    /// <returns>True if attribute was present and not null</returns>
    internal static bool GetAttrString(XmlElement elem, string sattr, out string sValue)
    {
      bool b = (elem != null && sattr != null && sattr != string.Empty);
      // When the attribute is missing, the out value is an empty string, not null.
      sValue = string.Empty;
      if (b)
      {
        XmlNode node = elem.Attributes.GetNamedItem(sattr);
        if (node != null)
        {
          sValue = node.InnerText;
        }
        else
        {
          b = false;
        }
      }
      return b;
    }

    /// <summary>
    /// Get a filename attribute from an element.
    /// Check that the file exists.
    /// </summary>
    /// <param name="elem">XmlElement to get the attribute from.</param>
    /// <param name="sattr">Name of the attribute.</param>
    /// <param name="sValue">Reference to set the value in.</param>
    /// <returns>True if attribute was present and file exists</returns>
    internal static bool GetAttrFile(XmlElement elem, string sattr, string sPath, out string sFilePath)
    {
      bool b = (elem != null && sattr != null && sattr != string.Empty);
      // The out value is null when the attribute is missing. When the file does not exist, it
      // holds the combined path even though the method returns false.
      sFilePath = null;
      if (b)
      {
        XmlNode node = elem.Attributes.GetNamedItem(sattr);
        if (node != null)
        {
          sFilePath = sPath + node.InnerText;
          b = File.Exists(sFilePath);
        }
        else
        {
          b = false;
        }
      }
      return b;
    }

    /// <summary>
    /// Get a bool attribute for the given attribute name.
    /// Value must be true, false or a uint; not case sensitive.
    /// 0 or FALSE becomes false, any other number is true
    /// </summary>
    /// <param name="elem">xml element</param>
    /// <param name="sattr">attribute name</param>
    /// <param name="sFlag">bool to store the attribute value</param>
    /// <returns>true if the attribute exists and string is valid</returns>
    internal static bool GetAttrBool(XmlElement elem, string sattr, out bool sFlag)
    {
      sFlag = false;
      bool b = (elem != null && sattr != null && sattr != string.Empty);
      if (b)
      {
        XmlNode node = elem.Attributes.GetNamedItem(sattr);
        if (node != null)
        {

          // Only 0, 1, TRUE and FALSE are accepted, in any case. Any other text, including other
          // numbers, fails and leaves the flag false.
          string s = node.InnerText.ToUpper();
          if (s == _csBoolFalseNumber || s == _csBoolFalseString)
          {
            sFlag = false;
          }
          else if (s == _csBoolTrueNumber || s == _csBoolTrueString)
          {
            sFlag = true;
          }
          else
          {
            b = false;
          }
        }
        else
        {
          b = false;
        }
      }
      return b;
    }

    /// <summary>
    /// Get a unsigned int attribute for the given attribute name.
    /// </summary>
    /// <param name="elem">xml element</param>
    /// <param name="sattr">attribute name</param>
    /// <param name="u">uint to store the attribute value</param>
    /// <returns>true if the attribute exists and string is valid</returns>
    internal static bool GetAttrUInt(XmlElement elem, string sattr, out uint ui)
    {
      bool b = (elem != null && sattr != null && sattr != string.Empty);
      ui = 0U;
      if (b)
      {
        XmlNode node = elem.Attributes.GetNamedItem(sattr);
        if (node != null)
        {
          // Accepts decimal or a 0x-prefixed hex value. A value that does not parse gives false
          // with ui set to 0.
          b &= NbrString2uint(node.InnerText, out ui);
        }
        else
        {
          b = false;
        }
      }
      return b;
    }
    /// <summary>
    /// Get a color attribute for the given attribute name.
    /// Adjust the value by an opaque constant.
    /// </summary>
    /// <param name="elem">xml element</param>
    /// <param name="sattr">attribute name</param>
    /// <param name="color">reference for the color value</param>
    /// <returns>true if the attribute value is read correctly</returns>
    internal static bool GetAttrColor(XmlElement elem, string sattr, out int color)
    {
      color = 0;
      uint ui = 0;
      bool b = GetAttrUInt(elem, sattr, out ui);
      if (b)
      {
        // Values are given as RGB, for example "0x336699". OR-ing in the alpha byte makes
        // 0xFF336699, so the colour is always fully opaque. The cast to int gives -13408615, which
        // is the form Color.FromArgb(int) takes. A stated alpha byte is therefore always
        // overridden.
        ui |= _cuiAlphaOpaque;      // because this value comes in as ARGB and we need to force that additional opaque part.
        color = (int)ui;
      }
      return b;
    }
    #endregion static helpers for reading and converting parameter values

    #region xml helpers
    /// <summary>
    /// 
    /// Public method to load and validate an xml file.
    /// </summary>
    /// <param name="strFileName">xml data file</param>
    /// <param name="strSchemaName">xml schema file</param>
    /// <param name="docXml">xml document container to read in</param>
    /// <returns></returns>
    bool ReadAndValidateXML(string strFileName, string strSchemaName, ref XmlDocument docXml, CLogger log)
    {
      log.Add("config xmlfile", strFileName);
      log.Add("config schema", strSchemaName);

      bool b = true;

      FileStream fs = null;
      FileStream fsSchema = null;

      try
      {
        fsSchema = File.OpenRead(strSchemaName);
      }
      catch (Exception e)
      {
        log.Add("Schema failed File.OpenRead" , e);
        b = false;
      }

      try
      {
        fs = File.OpenRead(strFileName);
      }
      catch (Exception e)
      {
        log.Add("xml file failed File.OpenRead", e);
        b = false;
      }
      // Parsing is attempted only when both files opened. Otherwise docXml stays null and
      // Initialize skips every read.
      if (b)
      {
        XmlValidatingReader docReader = new XmlValidatingReader(fs, XmlNodeType.Element, null);
        // A resolver that has no permission stops external entities and references from being
        // resolved while reading.
        docReader.XmlResolver = new XmlSecureResolver(new XmlUrlResolver(), new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));
        try
        {
          XmlSchema schema = XmlSchema.Read(fsSchema, null);
          // add in the schema
          docReader.Schemas.Add(schema);
          // set validation
          docReader.ValidationType = ValidationType.Schema;
          //read the xml document
          docXml = new XmlDocument();
          docXml.Load(docReader);
        }
        catch (Exception e)
        {
          log.Add("xml validation failed", e);
          b = false;
        }

      }
      // Close failures are only logged and do not change the result.
      try
      {
        fs.Close();
      }
      catch (Exception e)
      {
        log.Add("xml file close failed", e);
      }
      try
      {
        fsSchema.Close();
      }
      catch (Exception e)
      {
        log.Add("schema file close failed", e);
      }
      return b;
    }

    /// <summary>
    /// Initialize an XmlNamespaceManager by scanning for explicit xmlns statements.
    /// This must cover all namespaces used in routines calling this method 
    /// </summary>
    /// <param name="nsMgr">XmlNamespaceManager used for lookup by the program data</param>
    /// <param name="node">Should be XmlNode dcoment.DocumentElement; used to initialize the manager</param>
    /// <param name="DefaultAlias">Alias for the default namespace</param>
    /// <returns></returns>
    public static bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node, string DefaultAlias)
    {
      bool b = false;

      // Only an empty alias is replaced. A null alias is passed through as it is.
      if (DefaultAlias == string.Empty)
      {
        DefaultAlias = "x";
      }

      foreach (XmlAttribute att in node.Attributes)
      {
        // Each prefixed xmlns:p declaration on the root is registered under its own prefix.
        if (att.Prefix == "xmlns")
        {
          nsMgr.AddNamespace(att.LocalName, att.Value);
        }
        else if (att.LocalName == "xmlns")
        {
          b = true;
          nsMgr.AddNamespace(DefaultAlias, att.Value);
        }
      }

      // force the right name space if it doesn't exist
      if (!b)
      {
        // When the root declares no default namespace, a fixed namespace is bound to the alias.
        // The result is true either way.
        nsMgr.AddNamespace(DefaultAlias, "http://www.vendor.example/2008/diagnostic");
      }


      return true;
    }
    /// <summary>
    /// Initialize an XmlNamespaceManager by scanning for explicit xmlns statements.
    /// This must cover all namespaces used in routines calling this method 
    /// </summary>
    /// <param name="nsMgr">XmlNamespaceManager used for lookup by the program data</param>
    /// <param name="node">Should be XmlNode dcoment.DocumentElement; used to initialize the manager</param>
    /// <returns></returns>
    public bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node)
    {
      // Initialize's queries use the prefix "dn", so the "dn" binding must come from an xmlns:dn
      // declaration on the root element. The alias "x" only covers the default namespace.
      return InitializeXMLNSManager(ref nsMgr, node, "x");
    }
    #endregion xml helpers

    #region backup numeric conversion routines
    // some local helpers
    public static bool NbrString2uint(string sNbr, out uint uiValue)
    {
      bool b = false;
      uiValue = 0;

      if (sNbr != null)
      {
        // Trimming and upper-casing let " 0x1f " parse as hex 31. "42" parses as decimal 42.
        // Negative numbers and values above uint.MaxValue fail and leave uiValue at 0.
        sNbr = sNbr.Trim().ToUpper();
        if (sNbr.StartsWith(_csHexHeader))
        {
          try
          {
            sNbr = sNbr.Substring(_csHexHeader.Length);
            // Only the digits after the prefix are converted with base 16.
            uiValue = Convert.ToUInt32(sNbr, _ciBaseHex);
            b = true;
          }
          catch
          {
          }
        }
        else
        {
          try
          {
            uiValue = Convert.ToUInt32(sNbr);
            b = true;
          }
          catch
          {
          }
        }
      }

      return b;
    }
    #endregion backup numeric conversion routines
  }
}
