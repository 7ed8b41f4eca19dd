/*
 * Keeps a tree of parameter menu entries in step with the observer's view of the menu.
 * MenuMatchedItemArray builds flat working lists from tree items, observer rows or structure
 * items. NotUnique recognises placeholder ids such as "__1_V1", and StrucObsMenuMatch reconciles a
 * structure list with an observer list, copying real ids onto placeholders and flagging validity
 * changes. MngTreeItem links one entry to a tree node and to validity and label observers, adding
 * or removing the node as its combined validity changes, and uses ParseLabel to pick the LABEL_REF
 * its label observer follows.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using SDKSTRUCTURELib;
using CWGenericSDKModule;
using System.Xml;

namespace GenericParameterSelect
{
    [ComVisible(false)]
    public class MenuMatchedItem
    {
        public string _Id;
        public bool _Changed;            // ist er im obsMenu?
        public bool _Matched;            // ist er im obsMenu geordnet?
        public bool _Valid;
        public bool _IsNotUnique;
        /// <summary>
        /// Number parsed from a placeholder id, such as 12 for "__12_V1". The observer and
        /// structure constructors leave it at -1 for ordinary ids. StrucObsMenuMatch uses it to
        /// find sibling placeholders that share a number.
        /// </summary>
        public int _NotUniqueIdx;
        /// <summary>
        /// Index of the observer row this entry was paired with. -10000 means none yet, and the
        /// look-ahead in StrucObsMenuMatch treats any negative value as unpaired.
        /// </summary>
        public int _ObsMatchIdx;

        public MenuMatchedItem(string id, bool valid, bool IsNotUnique, int notUniqueIdx)
        {
            _Id = id;
            _Valid = valid;
            _IsNotUnique = IsNotUnique;
            _NotUniqueIdx = notUniqueIdx;
            _Changed = false;
            _Matched = false;
            _ObsMatchIdx = -10000;
        }

        public void OnRelease()
        {
        }
    }

    [ComVisible(false)]
    public class MenuMatchedItemArray : ArrayList
    {
        //
        // construct
        //
        public MenuMatchedItemArray(MngTreeItemArray treeMenuItems): base()
        {
            if (treeMenuItems != null)
            {
                //enable those valid variables
                foreach (MngTreeItem treeItem in treeMenuItems)
                {
                    // Takes the tree item's current observer id, which may already differ from its
                    // structure id after earlier updates.
                    Add(new MenuMatchedItem(treeItem.observerId, treeItem.valid, treeItem.isNotUnique, treeItem.notUniqueIdx));
                }
            }            
        }

        //
        // construct
        //
        public MenuMatchedItemArray(MenuMatchedItemArray menuMatchedItems)
            : base()
        {
            if (menuMatchedItems != null)
            {
                //enable those valid variables
                foreach (MenuMatchedItem menuItem in menuMatchedItems)
                {
                    // Copies only the identity and validity fields. _Changed, _Matched and
                    // _ObsMatchIdx start fresh, so a match run works on a clean copy and leaves
                    // the source list untouched.
                    Add(new MenuMatchedItem(menuItem._Id, menuItem._Valid, menuItem._IsNotUnique, menuItem._NotUniqueIdx));
                }
            }
        }

        public MenuMatchedItemArray(ObsMenuItemArray menuItemArray)
            : base()
        {
            if (menuItemArray != null)
            {
                int notUniqueIdx;
                bool IsNotUnique;
                //enable those valid variables
                foreach (ObsMenuItem menuItem in menuItemArray)
                {
                    notUniqueIdx = -1;
                    // notUniqueIdx stays -1 for ordinary ids, because IsNotUniqueIdx writes it
                    // only on success.
                    IsNotUnique = NotUnique.IsNotUniqueIdx(menuItem._Id, ref notUniqueIdx);
                    Add(new MenuMatchedItem(menuItem._Id, true, IsNotUnique, notUniqueIdx));
                }
            }
        }

        public MenuMatchedItemArray(IStructureMenuItems smi)
            : base()
        {
            if (smi != null)
            {
                int notUniqueIdx;
                bool IsNotUnique;
                foreach (IStructureMenuItem menuItem in smi)
                {
                    notUniqueIdx = -1;
                    IsNotUnique = NotUnique.IsNotUniqueIdx(menuItem.Name, ref notUniqueIdx);
                    // Only variable entries start valid; menu, status and other kinds start
                    // invalid.
                    Add(new MenuMatchedItem(menuItem.Name, menuItem.Kind == SDKSTRUCTURELib.enumMenuItemKind.enSO_ITEM_VARIABLE, IsNotUnique, notUniqueIdx));
                }
            }
        }

        //
        // index accessor
        //
        public new MenuMatchedItem this[int index]
        {
            set
            {
                base[index] = value;
            }
            get
            {
                // Returns null for an out-of-range index or an element of another type.
                if (index >= 0 && index < Count)
                {
                    object item = base[index];
                    if (item is MenuMatchedItem)
                        return (MenuMatchedItem)item;
                }
                return null;
            }
        }

        public void OnRelease()
        {
            // Empties the list after notifying each entry.
            foreach (MenuMatchedItem treeMenuItem in this)
            {
                treeMenuItem.OnRelease();
            }
            Clear();
        }
    }

    [ComVisible(false)]
    public class NotUnique
    {
        /// <summary>
        /// test for variables like __1_V1, __2_FLOAT1, __3_ENUM1 ...
        /// </summary>
        public static bool IsNotUnique(string id)
        {
            // Example: "__3_ENUM1" passes, while "V1", "__" and "__x1" do not. A null id throws at
            // StartsWith.
            if (!id.StartsWith("__") || id.Length <= 2)
                return false;           // normal var, not for us
            id = id.Substring(2, 1);    // is next char a number?
            // Comparing the single character ordinally against "0" and "9" tests that it is an
            // ASCII digit.
            if (string.CompareOrdinal(id, "0") < 0)
                return false;
            if (string.CompareOrdinal(id, "9") > 0)
                return false;
            return true;                // not unique variable
        }

        public static bool IsNotUniqueIdx(string id, ref int idx)
        {
            if (IsNotUnique(id))
            {
                // The extra non-digit guarantees that the scan below stops before the end of the
                // string, so Substring never runs past it, even for ids like "__7".
                id += "x";  // need this for parsing
                int i = 3;
                string digit = id.Substring(i, 1);
                while (string.CompareOrdinal(digit, "0") >= 0 && string.CompareOrdinal(digit, "9") <= 0)
                {
                    i++;
                    digit = id.Substring(i, 1);
                }
                // Example: "__12_V1" becomes "__12_V1x", the scan stops at index 4 ('_'), and the
                // digits "12" give idx 12. A digit run too large for int makes Convert.ToInt32
                // throw OverflowException.
                idx = Convert.ToInt32(id.Substring(2, i - 2));
                return true;
            }
            return false;
        }

        public static int StrucObsMenuMatch(MenuMatchedItemArray initMatchedItems, ObsMenuItemArray obsMenu, out MenuMatchedItemArray menuMatched)
        {
            // With a null input, menuMatched stays null and the result is 0. Otherwise menuMatched
            // is a new copy of initMatchedItems, and the return value counts every entry change,
            // sibling placeholders included.
            menuMatched = null;
            int numUpdates = 0;
            if (initMatchedItems != null && obsMenu != null)
            {
                menuMatched = new MenuMatchedItemArray(initMatchedItems);
                // Equal counts are paired by position: entry n goes with observer row n.
                if (initMatchedItems.Count == obsMenu.Count)
                {
                    //einfachster Fall: die Anzeigereihenfolge der Variablen hat sich nicht geändert -> kein Eintrag wurde eingefügt oder gelöscht
                    int idxObs = 0;
                    foreach (MenuMatchedItem menuItem in menuMatched)
                    {
                        ObsMenuItem obsItem = obsMenu[idxObs];
                        if (menuItem != null && obsItem != null)
                        {
                            // A placeholder entry takes the observer's id when that id is
                            // non-empty and the row is not hidden; otherwise the entry becomes
                            // invalid.
                            if (menuItem._IsNotUnique)      // überschreibe __1_V1...
                            {
                                if (obsItem._Id.Length == 0 || obsItem._Hidden) //einige Elemente geben einfach keinen Observer her --> unsichtbar
                                {
                                    if (menuItem._Valid)
                                    {
                                        menuItem._Valid = false;
                                        menuItem._Changed = true;
                                        numUpdates++;
                                    }
                                }
                                else 
                                {
                                    if (obsItem._Id != menuItem._Id)
                                    {
                                        menuItem._Id = obsItem._Id;     // überschreibe __1_V1...
                                        menuItem._Valid = true;
                                        menuItem._Changed = true;
                                        numUpdates++;
                                    }
                                    else if (!menuItem._Valid)
                                    {
                                        menuItem._Valid = true;
                                        menuItem._Changed = true;
                                        numUpdates++;
                                    }
                                }
                            }
                            else if (obsItem._Hidden == menuItem._Valid)
                            {
                                menuItem._Valid = !obsItem._Hidden;
                                menuItem._Changed = true;
                                numUpdates++;
                            }
                            menuItem._Matched = true;
                            idxObs++;
                        }
                    }
                }
                else
                {
                // For unequal counts, the observer rows' flags are cleared first, because they
                // live on the caller's array and may carry marks from an earlier run.
                // Non-placeholder entries are then paired by id, and placeholders are placed
                // relative to those pairs.
                foreach (ObsMenuItem obsMenuItem in obsMenu)
                {
                    obsMenuItem._Matched = false;
                }
                int unmatchedObsItems = obsMenu.Count;
                int obsMenuIdx = 0;
                foreach (ObsMenuItem obsMenuItem in obsMenu)
                {
                    foreach (MenuMatchedItem matchedItem in menuMatched)
                    {   //look for match
                        // Each observer row takes the first still-unpaired, non-placeholder entry
                        // with the same id, so duplicate ids pair up in order.
                        if (obsMenuItem != null && matchedItem != null && !matchedItem._IsNotUnique && !matchedItem._Matched && matchedItem._Id == obsMenuItem._Id)
                        {   //found match
                            matchedItem._ObsMatchIdx = obsMenuIdx;              //store index of observer match
                            matchedItem._Matched = true;
                            obsMenuItem._Matched = true;
                            if (obsMenuItem._Hidden == matchedItem._Valid)
                            {
                                matchedItem._Valid = !obsMenuItem._Hidden;
                                matchedItem._Changed = true;
                                numUpdates++;
                            }
                            unmatchedObsItems--;
                            break;                                              //next potentially matching observer
                        }
                    }
                    obsMenuIdx++;
                }
                int lastMatchIdx = -1;
                int lastMatchMatched = -1;
                // Placeholders are handled in menu order. lastMatchIdx and lastMatchMatched
                // remember the most recent pairing as an observer index and a menu index.
                for (int menuIdx = 0; menuIdx < menuMatched.Count && unmatchedObsItems > 0; menuIdx++)
                {   //fix entries "__1_V1", ... for which no match has been found so far
                    MenuMatchedItem matchedMenuItem = menuMatched[menuIdx];
                    if (matchedMenuItem != null)
                    {
                        if (matchedMenuItem._Matched)
                        {
                            lastMatchIdx = matchedMenuItem._ObsMatchIdx;
                            lastMatchMatched = menuIdx;
                        }
                        if (matchedMenuItem._IsNotUnique && !matchedMenuItem._Matched)
                        {   //found a "__1_V1" etc in menu where no observer has shown up so far
                            int matchObsIdx = -1;
                            if (lastMatchIdx >= 0)
                            {   //try if close to the last match
                                // Assumes equal spacing in both lists: if menu entry 4 matched
                                // observer row 6, a placeholder at menu entry 5 tries row 7. The
                                // guess is dropped when it is out of range or the row is already
                                // taken.
                                matchObsIdx = lastMatchIdx + (menuIdx - lastMatchMatched);
                                if (matchObsIdx < 0 || matchObsIdx >= obsMenu.Count)
                                    matchObsIdx = -1;
                                else
                                {
                                    ObsMenuItem nextObsItem = obsMenu[matchObsIdx];
                                    if (nextObsItem != null && nextObsItem._Matched)
                                        matchObsIdx = -1;
                                }
                            }
                            // Otherwise the guess is measured back from the next paired entry: if
                            // menu entry 8 matched row 9, the placeholder at entry 5 tries row 6.
                            // Only the first paired entry ahead is consulted.
                            for (int nextMenuIdx = menuIdx + 1; matchObsIdx < 0 && nextMenuIdx < menuMatched.Count; nextMenuIdx++)
                            {   //poor man's look ahead: look for following matched (other than "__1_V1" etc) items
                                MenuMatchedItem nextMatchedMenuItem = menuMatched[nextMenuIdx];
                                if (nextMatchedMenuItem != null && nextMatchedMenuItem._ObsMatchIdx >= 0)
                                {   //found another, not "__1_V1..." entry that is matched
                                    matchObsIdx = nextMatchedMenuItem._ObsMatchIdx + (menuIdx - nextMenuIdx);
                                    if (matchObsIdx < 0 || matchObsIdx >= obsMenu.Count)
                                    {
                                        matchObsIdx = -1;
                                        break;                  //something went wrong: we are beyond item count and got to next matched item
                                    }
                                    ObsMenuItem nextObsItem = obsMenu[matchObsIdx];
                                    if (nextObsItem != null && !nextObsItem._Matched)
                                    {
                                        break;                  //yes, found it
                                    }
                                    else
                                    {
                                        matchObsIdx = -1;
                                        break;                  //something went wrong
                                    }
                                }
                            }
                            // As a last resort, the first observer row not yet paired is used, if
                            // there is one.
                            if (matchObsIdx < 0)
                            {   //no matched other items found: try sequence matching or use first unmatched observer item
                                int obsIdx = 0;
                                foreach (ObsMenuItem nextObsItem in obsMenu)
                                {
                                    if (nextObsItem != null && !nextObsItem._Matched)
                                    {   //found first unmatched item
                                        matchObsIdx = obsIdx;
                                        break;
                                    }
                                    else
                                        obsIdx++;
                                }
                            }
                            if (matchObsIdx >= 0 && matchObsIdx < obsMenu.Count)
                            {
                                ObsMenuItem matchObsItem = obsMenu[matchObsIdx];
                                if (matchObsItem != null)
                                {
                                    matchObsItem._Matched = true;
                                    matchedMenuItem._ObsMatchIdx = matchObsIdx;
                                    matchedMenuItem._Id = matchObsItem._Id;
                                    // The placeholder adopts the row's id and is valid unless the
                                    // row is hidden. It also becomes the new reference point for
                                    // later placeholders.
                                    matchedMenuItem._Valid = !matchObsItem._Hidden;
                                    matchedMenuItem._Changed = true;
                                    matchedMenuItem._Matched = true;
                                    numUpdates++;
                                    lastMatchIdx = matchObsIdx;
                                    lastMatchMatched = menuIdx;

                                    //also fix other items with same NotUniqueIdx
                                    int notUniqueIdx = matchedMenuItem._NotUniqueIdx;
                                    foreach (MenuMatchedItem otherMenuItem in menuMatched)
                                    {
                                        // Other unpaired entries with the same number get the same
                                        // id but stay invalid, so only one visible entry shows
                                        // that observer variable.
                                        if (otherMenuItem != null && otherMenuItem._NotUniqueIdx == notUniqueIdx && !otherMenuItem._Matched)
                                        { //found an unmatched item that belongs to this one
                                            numUpdates++;                                       //__20_V10-->V20, __10_V20-->V10, __30_BOOL-->BOOL, __20_BOOL-->BOOL
                                            otherMenuItem._Id = matchObsItem._Id;
                                            otherMenuItem._Valid = false;
                                            otherMenuItem._Changed = true;
                                            otherMenuItem._Matched = true;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                }
                //invalidate the items that didn't get a match
                foreach (MenuMatchedItem menuItem in menuMatched)
                {
                    // In either branch, every entry left without a pair is turned invalid if it
                    // was valid.
                    if (menuItem != null && !menuItem._Matched && menuItem._Valid)
                    {
                        numUpdates++;
                        menuItem._Changed = true;
                        menuItem._Valid = false;
                    }
                }
            }
            return numUpdates;
        }
    }

    [ComVisible(false)]
    public class ParseLabel
    {
        public static string ParseLabelRef(string menuInnerXml, int menuIdx)
        {
            // Wraps the fragment in a MENU_DEC root so several sibling elements parse as one
            // document. Malformed markup makes LoadXml throw XmlException.
            if (menuIdx >= 0 && menuInnerXml != null && menuInnerXml.Length > 0)
            {
                XmlDocument menuDoc = new XmlDocument();
                menuDoc.LoadXml("<MENU_DEC>" + menuInnerXml + "</MENU_DEC>");
                XmlNodeList children = menuDoc.SelectNodes("//MENU_DEC/*");
                if (children != null)
                {
                    foreach (XmlNode childNode in children)
                    {
                        // Counts menuIdx down once per direct child element, so the element at
                        // position menuIdx (0 for the first) supplies its LABEL_REF. The result is
                        // null when that element lacks the attribute, the index is beyond the last
                        // child, the input is empty or the index is negative.
                        if (menuIdx-- == 0)
                        {
                            if (childNode.Attributes["LABEL_REF"] != null)
                            {
                                string attValue = childNode.Attributes["LABEL_REF"].InnerXml;
                                return attValue;
                            }
                        }
                        // Stops once the target position has been passed.
                        if (menuIdx < 0)
                            break;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Ties one menu entry to a tree node and to two observers. A validity observer sets
    /// _isVarValid, and a label observer sets the node text. The node is shown only while both
    /// _isVarValid and _isMenuValid hold.
    /// </summary>
    [ComVisible(false)]
    public class MngTreeItem : IXPObserverCallback, IXPLabelModuleObserverCallback
    {
        private const int _ciHdlValidity = 1;
        /// <summary>
        /// The id given by the menu structure. It never changes, unlike _sItemObsId, which
        /// UpdateMenuItem replaces with the id the observer reports.
        /// </summary>
        private string _sItemStrucId;
        private string _sItemObsId;
        private MngTreeMenu _parentMenu = null;
        private MngTreeMenu _childMenu = null;
        private bool _isNotUnique;
        /// <summary>
        /// Left at 0 for ordinary ids, because IsNotUniqueIdx writes it only for placeholders.
        /// </summary>
        private int _NotUniqueIdx;
        private System.Windows.Forms.TreeNode _guiNode;
        private string _guiText;
        private bool _isVarValid = true;
        private bool _isMenuValid = true;
        private CWSingleObserver _obsValidity = null;
        private IXPComponentManager _ComponentManager = null;
        /// <summary>
        /// The key under which the label observer is registered with the component manager; the
        /// observer is removed and re-added under this same key.
        /// </summary>
        private string _sLabelComponentId = null;

        public MngTreeItem(IParameterSelectAccess ipsa, IXPComponentManager ComponentManager, string itemId, MngTreeMenu parentTreeMenu)
        {
            _ComponentManager = ComponentManager;
            _sItemStrucId = itemId;
            _sItemObsId = itemId;

            _isNotUnique = NotUnique.IsNotUniqueIdx(itemId, ref _NotUniqueIdx);

            _parentMenu = parentTreeMenu;

            // The "?" suffix marks text not yet replaced by the label observer.
            _guiText = itemId + "?";
            _guiNode = new System.Windows.Forms.TreeNode(_guiText);
            // The Tag lets tree events find the item behind a node.
            _guiNode.Tag = this;

            // Built from ToString() plus the access object's unique id when ipsa is given.
            _sLabelComponentId = ToString();
            if (ipsa != null)
                _sLabelComponentId += ipsa.GetUniqueId().ToString();
        }

        public void OnRelease()
        {
            // Releases both observers before dropping references, then releases the child menu
            // recursively.
            Disable(); // tagged for release
            _parentMenu = null;
            _guiNode = null;
            if (_childMenu != null)
            {
                _childMenu.OnRelease();
                _childMenu = null;
            }
        }

        private void SwitchLabelObserver()
        {
            // Removing the old component first lets the same key be added again when the id
            // changes.
            _ComponentManager.RemoveComponent(_sLabelComponentId);
            // The label comes from the LABEL_REF at this item's position in the parent's menu
            // markup, falling back to the observer id. This requires _parentMenu to be set.
            string SDKLabel_UniqueID = ParseLabel.ParseLabelRef(_parentMenu.initMenuInnerDoc, _parentMenu.IndexOfElement(this));
            if (SDKLabel_UniqueID == null)
                SDKLabel_UniqueID = _sItemObsId;
            _ComponentManager.AddComponent(_sLabelComponentId, new CWGenericSDKModule.CWLabelModuleObserver(
                    _parentMenu.SDKAccessType, "ParameterSelectControl", SDKLabel_UniqueID, //menu/@LABEL_REF
                    this, 
                    0,
                    CWGenericSDKModule.enumLabelModuleObserverType.enObserverChannel));
        }

        public void Attach()
        {


        }

        public void Enable()
        {
            SwitchLabelObserver();
            // The validity observer is created only once; calling Enable again only swaps the
            // label observer.
            if (_obsValidity == null)
            {
                _obsValidity = new CWSingleObserver(_parentMenu.SDKAccessType, _sItemObsId, this, _ciHdlValidity, SDKTYPELIBLib.enumSDKStdAttributeObserver.enObserverVariableValidity);
                _obsValidity.Initialize(_parentMenu.ComponentManagerRef, _parentMenu.SDKManagerRef, _parentMenu.SDKLabelModuleRef, _parentMenu.CurrentLangID);
            }
        }

        public void Disable()
        {
            // Releasing and nulling the observer lets a later Enable create a new one for the
            // current _sItemObsId.
            if (_obsValidity != null)
            {
                _obsValidity.Release();
                _obsValidity = null;
            }
            _ComponentManager.RemoveComponent(_sLabelComponentId);
        }

        public void Detach()
        {

        }

        public void GuiAddElement()
        {
            // Invalid items stay out of the tree, and the child menu is expanded only after this
            // node has been added.
            if (valid)
            {
                if (_parentMenu != null)
                    _parentMenu.GuiAddElement(this, _guiNode);

                if (_childMenu != null)
                    _childMenu.Expand(1, 0);
            }
        }

        public void GuiRemoveElement()
        {
            // Child nodes are removed before this node.
            if (_childMenu != null)
                _childMenu.GuiRemoveElements();

            if (_parentMenu != null)
                _parentMenu.GuiRemoveElement(_guiNode);
        }

        public void AfterSelect()
        {
            // Reports whether the selected node is a leaf, meaning it has no child menu.
            if (_parentMenu != null && _parentMenu.TreeEventsCBRef != null)
                _parentMenu.TreeEventsCBRef.TreeLeafSelected(_childMenu == null);
        }

        public void Expand()
        {
            if (_childMenu != null)
                _childMenu.Expand(2, 1);
        }

        public void Collapse()
        {
            if (_childMenu != null)
                _childMenu.Collapse(1, 0);
        }
        
        public void UpdateMenuItem(string newId, bool menuValid)
        {
            // If validity is lost, the item is removed and disabled, and a non-empty new id is
            // kept. If validity is gained with a non-empty id, the id is stored and the item is
            // enabled and added; with an empty id, only the flag changes. If the item stays valid
            // and gets a changed non-empty id, its observers and node are rebuilt under that id.
            // If it stays invalid, a changed non-empty id is only stored.
            bool oldValidity = valid;
            _isMenuValid = menuValid;
            if (valid != oldValidity)
            {
                //valid state changed
                if (!valid)
                {   //disable item if no longer valid
                    GuiRemoveElement();
                    Disable();
                    if (newId.Length > 0)
                    {   //save the new id
                        _sItemObsId = newId;
                    }
                }
                else if (newId.Length > 0)
                {   //id OK: save and activate it
                    _sItemObsId = newId;
                    Enable();
                    GuiAddElement();
                }
            }
            else if (valid && newId != _sItemObsId)
            {
                if (newId.Length > 0)
                {
                    GuiRemoveElement();
                    Disable();
                    _sItemObsId = newId;
                    Enable();
                    GuiAddElement();
                }                
            }
            else if (newId.Length > 0 && newId != _sItemObsId)
            {
                _sItemObsId = newId;
            }
        }
        
        public void OnLanguageIDChange()
        {
            if (_childMenu != null)
                _childMenu.OnLanguageIDChange(_parentMenu.CurrentLangID);
        }

        public bool valid
        {
            get
            {
                return _isVarValid && _isMenuValid;
            }
        }

        public MngTreeMenu parent
        {
            get
            {
                return _parentMenu;
            }
        }

        public string parentMenuId
        {
            get
            {
                if (_parentMenu == null)
                    return "";
                return _parentMenu.menuId;
            }
        }

        public MngTreeMenu childMenu
        {
            get
            {
                return _childMenu;
            }
            set
            {
                _childMenu = value;
            }
        }

        public System.Windows.Forms.TreeNode guiTreeNode
        {
            get
            {
                return _guiNode;
            }
        }

        public string structureId
        {
            get
            {
                return _sItemStrucId;
            }
        }

        public string observerId
        {
            get
            {
                return _sItemObsId;
            }
        }

        public bool isNotUnique
        {
            get
            {
                return _isNotUnique;
            }
        }

        public int notUniqueIdx
        {
            get
            {
                return _NotUniqueIdx;
            }
        }

        //IXPObserverCallback Members
        public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            if (enObserver == SDKTYPELIBLib.enumSDKStdAttributeObserver.enObserverVariableValidity)
            {
                // Any nonzero value counts as valid.
                bool newValidity = (Convert.ToInt32(newValue) != 0);
                bool oldValidity = valid;
                _isVarValid = newValidity;
                // The node is added or removed only when the combined validity flips; the
                // observers keep running either way.
                if (valid != oldValidity)
                {
                    if (!valid)
                        GuiRemoveElement();
                    else
                        GuiAddElement();
                }
            }
        }

        //IXPLabelModuleObserverCallback Members
        void IXPLabelModuleObserverCallback.OnUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
        {
            // Implemented explicitly so this OnUpdate, which takes the label observer type, can
            // coexist with the validity OnUpdate. It replaces the node text with the label value.
            _guiText = Convert.ToString(newValue);
            _guiNode.Text = _guiText;
        }
    }

    [ComVisible(false)]
    public class MngTreeItemArray : ArrayList
    {
        public new MngTreeItem this[int index]
        {
            set
            {
                base[index] = value;
            }
            get
            {
                // Returns null for an out-of-range index or an element of another type. The setter
                // uses the base indexer and throws on a bad index.
                if (index >= 0 && index < Count)
                {
                    object item = base[index];
                    if (item is MngTreeItem)
                        return (MngTreeItem)item;
                }
                return null;
            }
        }

    }
}
