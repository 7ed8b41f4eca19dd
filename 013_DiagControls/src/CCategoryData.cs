using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace DiagControls
{
    /// <summary>
    /// Category of diagnostic messages read from one XML element. It forwards message activation
    /// changes and category moves to its subscribers.
    /// </summary>
    public class CCategoryData
    {
        internal delegate void CategoryMessageUpdate(CCategoryData cat, CMessageData msg, bool bActivated);
        internal event CategoryMessageUpdate OnCategoryMessageUpdate;
        internal delegate void MessageChangesCategory(CCategoryData cat, CMessageData msg);
        internal event MessageChangesCategory OnMessageChangesCategory;

        private CDiagnosticData _CDiagnosticData = null;

        private bool _bExpanded = false;
        private string _sId = null;
        private string _sLabel = null;
        private string _sDisplayIcon = null;
        private string _sHeaderIcon = null;

        private bool _bIsGoodCategory = false;
        private bool _bShowInactive = true;
        private uint _uiDynamicId = 0;
        private int _iIndex = 0;

        public CCategoryData()
        {
        }

        /// <summary>
        /// Fills the category from an XML element. Returns false if node is not an element or nsm
        /// is null. Also returns false if ID, LABEL or ISGOOD is missing, or if an icon file
        /// attribute fails. Errors are logged with a one-based position, so index 0 is reported as
        /// "1. category".
        /// </summary>
        public bool Initialize(XmlNode node, XmlNamespaceManager nsm, string sPath, CDiagnosticData diag, int index, CLogger log)
        {
            _iIndex = index;
            _CDiagnosticData = diag;

            bool bOk = ((node is XmlElement) && (nsm != null));
            if (bOk)
            {
                XmlElement elCat = node as XmlElement;
                bOk = ((CDiagnosticData.GetAttrString(elCat, "ID", out _sId)) &&
                    (CDiagnosticData.GetAttrString(elCat, "LABEL", out _sLabel)) &&
                    (CDiagnosticData.GetAttrBool(elCat, "ISGOOD", out _bIsGoodCategory)));
                if (!bOk)
                {
                    log.Add(elCat, @"Error in " + (index + 1).ToString() + ". category", "Attribute ID, LABEL or ISGOOD failed");
                }
                else
                {
                    // SHOWINACTIVE is optional; if it is absent or unreadable, it falls back to
                    // true.
                    if (!CDiagnosticData.GetAttrBool(elCat, "SHOWINACTIVE", out _bShowInactive))
                    {
                        _bShowInactive = true;
                    }
                    // HEADERICON is checked only after DISPLAYICON succeeds, so one call logs at
                    // most one icon error.
                    if (!CDiagnosticData.GetAttrFile(elCat, "DISPLAYICON", sPath, out _sDisplayIcon))
                    {
                        bOk = false;
                        log.Add(elCat, @"Error in " + (index + 1).ToString() + ". category. Attribute DISPLAYICON failed. File path", _sDisplayIcon);
                    }
                    else if (!CDiagnosticData.GetAttrFile(elCat, "HEADERICON", sPath, out _sHeaderIcon))
                    {
                        bOk = false;
                        log.Add(elCat, @"Error in " + (index + 1).ToString() + ". category. Attribute HEADERICON failed. File path", _sHeaderIcon);
                    }
                }

                if (bOk)
                {
                    // DYNAMICID is optional and its result is ignored; the field keeps whatever
                    // the out parameter received.
                    CDiagnosticData.GetAttrUInt(elCat, "DYNAMICID", out _uiDynamicId);
                }
            }

            return bOk;
        }


        /// <summary>
        /// Called by a message whose activation changed; passes it on to OnCategoryMessageUpdate
        /// listeners.
        /// </summary>
        internal void MessageActivationChanged(CMessageData msg, bool bActivated)
        {
            RaiseUpdate(msg, bActivated);
        }

        /// <summary>
        /// Lets a message ask listeners to move it to another category. Nothing happens if there
        /// are no subscribers.
        /// </summary>
        internal void ChangeMessageCategory( CMessageData msg )
        {
            if (OnMessageChangesCategory != null)
            {
                OnMessageChangesCategory(this, msg);
            }
        }

        public bool Expanded
        {
            get { return _bExpanded; }
        }

        public string Id
        {
            get { return _sId; }
        }

        public string Label
        {
            get { return _sLabel; }
        }

        public string HeaderIcon
        {
            get { return _sHeaderIcon; }
        }

        public string DisplayIcon
        {
            get { return _sDisplayIcon; }
        }

        public bool IsGood
        {
            get { return _bIsGoodCategory; }
        }

        public bool ShowInactive
        {
            get { return _bShowInactive; }
        }

        public uint DynamicId
        {
            get { return _uiDynamicId; }
        }

        public int Index
        {
            get { return _iIndex; }
        }

        public CDiagnosticData DiagnosticData
        {
            get { return _CDiagnosticData; }
        }

        /// <summary>
        /// The null check is needed because invoking an event with no handlers would throw.
        /// </summary>
        private void RaiseUpdate(CMessageData msg, bool bActivated)
        {
            if( OnCategoryMessageUpdate != null )
            {
                OnCategoryMessageUpdate(this, msg, bActivated);
            }
        }
    }
}
