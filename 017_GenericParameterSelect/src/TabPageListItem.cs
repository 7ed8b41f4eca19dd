/*
 * Each list item follows one parameter picked from a structure menu and writes that parameter's
 * display text into a ListViewItem. SDK observer callbacks come in through OnUpdate, are moved
 * onto the UI thread with IParameterSelectAccess.BeginInvoke when needed, and end in a DoUpdate
 * overload that updates validity, the current id or the label text before calling UpdateText. In
 * the active state an item first reads a stored "|"-separated value offline, parses it into
 * module, menu, parameter, index and access, and looks the menu up in the structure.
 * TabPageListItemArray creates one item per matched menu entry and initializes them. In the active
 * state it counts OnInitialized callbacks, drops items that came back empty and then reports to
 * its own caller.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using SDKSTRUCTURELib;
using CWGenericSDKModule;

namespace GenericParameterSelect
{
    /// <summary>
    /// One selectable parameter entry. It is built by the constructor, started by Initialize and
    /// torn down by OnRelease, and it acts as the callback for both its SDK observers and its label
    /// observer.
    /// </summary>
    [ComVisible(false)]
    public class TabPageListItem : IXPObserverCallback, IXPLabelModuleObserverCallback
    {
        /// <summary>
        /// Handles passed to CWSingleObserver and returned as iVariable, so DoUpdate can tell the
        /// menu observer (1) from the variable observer (2); the label observer is registered with
        /// 0.
        /// </summary>
        const int ciHdlMenuObserver = 1;
        const int ciHdlVariableObserver = 2;
        const int ciHdlLabel = 3;

        /// <summary>
        /// A stored active value must split at "|" into exactly this many non-empty fields, for
        /// example "ModA|MenuB|Par_3|2|online".
        /// </summary>
        const int ciNbrOfActiveParElements = 5;

        const string csActiveParElementsSeparator = "|";

        /// <summary>
        /// Field positions within the stored value: module name, menu id, parameter id, index in
        /// the menu, and access mode.
        /// </summary>
        const int ciIdxActiveParElemModule = 0;
        const int ciIdxActiveParElemMenu = 1;
        const int ciIdxActiveParElemParam = 2;
        const int ciIdxActiveParElemIndex = 3;
        const int ciIdxActiveParElemAccess = 4;

        IParameterSelectAccess _IParameterSelectAccess = null;

        /// <summary>
        /// Set only by a successful ParseActiveVarValue and read by GetActiveParamMenu to find the
        /// module.
        /// </summary>
        string _sActiveModuleId = null;
        /// <summary>
        /// Raw text read by the offline observer; it is replaced by "" when that text is null or
        /// empty.
        /// </summary>
        string _sActiveValueText = null;
        string _sMenuId = null;
        string _sCurId = null;
        /// <summary>
        /// Position of this item's entry in the menu's matched items; when negative,
        /// SwitchLabelObserver skips the inner-doc lookup and uses the current id as label id.
        /// </summary>
        int _iIdxStrucMenu = -1;
        /// <summary>
        /// Label text from the label module; while null or empty, UpdateText shows the id instead.
        /// </summary>
        string _sCurText = null;
        /// <summary>
        /// isValid is true only while both flags hold; the menu flag comes from menu matching in
        /// DoUpdate, the variable flag from the LOCERROR value.
        /// </summary>
        bool _bMenuValid = true;
        bool _bVarValid = true;
        /// <summary>
        /// Stays true until a stored value or a resolved menu shows otherwise; TabPageListItemArray
        /// reads it through isEmpty to drop items.
        /// </summary>
        bool _bIsEmpty = true;

        IXPComponentManager _ComponentManager = null;
        ISDKManager _SDKManager = null;
        ISDKLabelModule _SDKLabelModule = null;

        /// <summary>
        /// Access mode for the edit-state observers and the label observer; a parsed stored value
        /// overwrites it.
        /// </summary>
        enumSDKAccessType _enDDAccess = enumSDKAccessType.SDKACCESS_ONLINE;

        /// <summary>
        /// The menu observer exists only in the edit state; the variable observer watches LOCERROR
        /// in the edit state and the OFFLINE value in the active state.
        /// </summary>
        CWSingleObserver _obsMenu = null;
        CWSingleObserver _obsVariable = null;

        /// <summary>
        /// Matched items this item was built from; DoUpdate matches fresh menu contents against it,
        /// and GetActiveParamMenu replaces it when it finds menu items.
        /// </summary>
        MenuMatchedItemArray _initMenuMatchedItems = null;
        string _sInitMenuInnerDoc = null;

        ListViewItem _ListViewItem = null;

        enumListItemState _enListItemState = enumListItemState.ListItemStateUnknown;

        /// <summary>
        /// Receives OnInitialized once the active value has been resolved; items created by the
        /// array in the default state get null here.
        /// </summary>
        IsInitializedCB _IsInitializedCB = null;

        string _sCurrentLangID = "en";

        /// <summary>
        /// Key for the label observer in the component manager: the type name from ToString plus
        /// the access object's unique id, so items differ whenever GetUniqueId returns different
        /// values.
        /// </summary>
        string _sLabelComponentId = null;


        /// <summary>
        /// Only stores state; no observer is created until Initialize runs.
        /// </summary>
        public TabPageListItem(IParameterSelectAccess ipsa,
                                IXPComponentManager ComponentManager,
                                ISDKManager sdkManager,
                                ISDKLabelModule sdkLabelModule,
                                enumSDKAccessType enDDAccess,
                                MenuMatchedItemArray initMenuMatchedItems,
                                string initMenuInnerDoc,
                                int idxStrucMenu,
                                string menuId,
                                string curId,
                                enumListItemState enListItemState,
                                string currentLangID)
        {
            _IParameterSelectAccess = ipsa;
            _ComponentManager = ComponentManager;
            _SDKManager = sdkManager;
            _SDKLabelModule = sdkLabelModule;
            _enDDAccess = enDDAccess;
            // The item keeps its own MenuMatchedItemArray built from the one passed in, and
            // OnRelease releases it.
            _initMenuMatchedItems = new MenuMatchedItemArray(initMenuMatchedItems);
            _sInitMenuInnerDoc = initMenuInnerDoc;
            _iIdxStrucMenu = idxStrucMenu;
            _sMenuId = menuId;
            _sCurId = curId;
            _enListItemState = enListItemState;
            _sCurrentLangID = currentLangID;
            _sLabelComponentId = ToString();
            if (_IParameterSelectAccess != null)
            {
                _sLabelComponentId += _IParameterSelectAccess.GetUniqueId().ToString();
            }
        }

        /// <summary>
        /// Starts observation according to the list item state. The callback given here is used
        /// only on the active path.
        /// </summary>
        public void Initialize(IsInitializedCB isInitializedCB)
        {
            _IsInitializedCB = isInitializedCB;

            switch (_enListItemState)
            {
                case enumListItemState.ListItemStateEdit:
                    // Edit state: watches the menu's value so changes in menu contents can move
                    // this item to a different parameter id.
                    _obsMenu = new CWSingleObserver(_enDDAccess,
                                _sMenuId,
                                this,
                                ciHdlMenuObserver,
                                new enumSDKStdAttributeObserver[]{enumSDKStdAttributeObserver.SDKSTDOBSERVER_VALUE});

                    _obsMenu.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _sCurrentLangID);

                    // Also registers the label observer, so in the edit state the label text
                    // follows the current id from the start.
                    SwitchVariableObserver();

                    break;

                // Default state starts no observers; the item shows the id-based text once a
                // Viewer is assigned.
                case enumListItemState.ListItemStateDefault:
                    break;
                case enumListItemState.ListItemStateActive:
                    // The stored selection is read with offline access no matter what _enDDAccess
                    // holds, and only its OFFLINE attribute is requested.
                    _obsVariable = new CWSingleObserver(enumSDKAccessType.SDKACCESS_OFFLINE,
                                                        _sCurId,
                                                        this,
                                                        ciHdlVariableObserver,
                                                        new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SDKSTDOBSERVER_OFFLINE });

                    if (_obsVariable != null) _obsVariable.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _sCurrentLangID);

                    break;
            }
        }

        /// <summary>
        /// Drops any label observer registered under this item's key, then registers a new one. The
        /// label id comes from the menu inner doc at this item's index, or from the current id when
        /// there is no index or ParseLabelRef returns null.
        /// </summary>
        void SwitchLabelObserver()
        {
            _ComponentManager.RemoveComponent(_sLabelComponentId);

            string sLabelId = null;
            if (_iIdxStrucMenu >= 0)
            {
                sLabelId = ParseLabel.ParseLabelRef(_sInitMenuInnerDoc, _iIdxStrucMenu);
            }
            if (sLabelId == null)
            {
                sLabelId = _sCurId;
            }

            _ComponentManager.AddComponent(
                                _sLabelComponentId,
                                new CWLabelModuleObserver(_enDDAccess,
                                                          "ParameterSelectControl",
                                                          sLabelId,
                                                          this,
                                                          0,
                                                          new enumLabelModuleObserverType[] { enumLabelModuleObserverType.enValue })
                                                                    );
        }

        /// <summary>
        /// Replaces the variable observer for the current id. The old one is released first so that
        /// only one observer under this handle calls back, and the label observer is then
        /// re-registered to match the new id.
        /// </summary>
        void SwitchVariableObserver()
        {
            if (_obsVariable != null)
            {
                _obsVariable.Release();
                _obsVariable = null;
            }

            _obsVariable = new CWSingleObserver(_enDDAccess,
                                                _sCurId,
                                                this,
                                                ciHdlVariableObserver,
                                                new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SDKSTDOBSERVER_LOCERROR });

            if (_obsVariable != null) _obsVariable.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _sCurrentLangID);

            SwitchLabelObserver();
        }

        /// <summary>
        /// Detaches the view, releases both observers and the owned matched-item array, unregisters
        /// the label observer, and clears the references to the managers and to the access object.
        /// </summary>
        public void OnRelease()
        {
            _ListViewItem = null;
            if (_obsMenu != null)
            {
                _obsMenu.Release();
                _obsMenu = null;
            }
            if (_obsVariable != null)
            {
                _obsVariable.Release();
                _obsVariable = null;
            }
            _IsInitializedCB = null;

            _ComponentManager.RemoveComponent(_sLabelComponentId);
            _ComponentManager = null;
            _SDKManager = null;
            if (_initMenuMatchedItems != null)
            {
                _initMenuMatchedItems.OnRelease();
                _initMenuMatchedItems = null;
            }
            _IParameterSelectAccess = null;
        }

        /// <summary>
        /// Handles observer values on the UI thread. Menu case: the new menu contents are matched
        /// against the initial items, and the entry at this item's index gives validity and
        /// possibly a new id. For example, with current id "Par_1" and a matched entry "Par_2", the
        /// variable and label observers switch to "Par_2" and the text is redrawn.
        /// </summary>
        public void DoUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
            switch (iVariable)
            {
                case ciHdlMenuObserver:
                    ObsMenuItemArray obsMenuItemArray = new ObsMenuItemArray(newValue);
                    // An empty menu value is ignored and leaves validity and id unchanged.
                    if (obsMenuItemArray.Count > 0)
                    {
                        MenuMatchedItemArray actMenuMatchedItems = null;
                        NotUnique.StrucObsMenuMatch(_initMenuMatchedItems, obsMenuItemArray, out actMenuMatchedItems);
                        // The matched result must have an entry at this item's index before it is
                        // read.
                        if ((actMenuMatchedItems != null) && (actMenuMatchedItems.Count > _iIdxStrucMenu))
                        {
                            MenuMatchedItem menuMatchedItem = actMenuMatchedItems[_iIdxStrucMenu];
                            // Validity is captured before the flags change so the later comparison
                            // shows whether isValid actually flipped.
                            bool bValid = isValid;
                            bool bIdChanged = false;
                            if (menuMatchedItem._Matched)
                            {
                                _bMenuValid = menuMatchedItem._Valid;
                                if (_sCurId != menuMatchedItem._Id)
                                {
                                    _sCurId = menuMatchedItem._Id;
                                    bIdChanged = true;
                                }
                            }
                            else
                            {
                                // An entry that no longer matches marks the menu part invalid but
                                // keeps the old id.
                                _bMenuValid = false;
                            }
                            if (bIdChanged)
                            {
                                SwitchVariableObserver();
                            }
                            // The text is redrawn only when the combined validity flips or the id
                            // changes; other menu updates cost nothing.
                            if ((bValid != isValid) || bIdChanged)
                            {
                                UpdateText();
                            }
                        }
                    }
                    break;
                case ciHdlVariableObserver:
                    if(enObserver == enumSDKStdAttributeObserver.SDKSTDOBSERVER_LOCERROR)
                    {
                        bool bValid = isValid;
                        // Any nonzero LOCERROR value counts as valid and zero as invalid.
                        _bVarValid = (System.Convert.ToInt32(newValue) != 0);
                        if (bValid != isValid)
                        {
                            UpdateText();
                        }
                    }
                    else if (enObserver == enumSDKStdAttributeObserver.SDKSTDOBSERVER_OFFLINE)
                    {
                        // The stored value is read once: the offline observer is released as soon
                        // as its value arrives.
                        if (_obsVariable != null)
                        {
                            _obsVariable.Release();
                            _obsVariable = null;
                        }
                        _sActiveValueText = System.Convert.ToString(newValue);

                        // A well-formed value goes on to the menu lookup, which reports
                        // initialization itself. Otherwise the item reports directly: "" reports
                        // false, while a one-field text such as "abc" is kept and reports true.
                        if (ParseActiveVarValue(_sActiveValueText))
                        {
                            GetActiveParamMenu();
                        }
                        else
                        {
                            _bIsEmpty = (_sActiveValueText == null) || (_sActiveValueText.Length < 1);
                            if (_bIsEmpty)
                            {
                                _sActiveValueText = "";
                            }
                            if (_IsInitializedCB != null)
                            {
                                _IsInitializedCB.OnInitialized(0, !_bIsEmpty);
                            }
                        }
                    }
                    break;
            }
        }
    
        /// <summary>
        /// Assigning a ListViewItem writes the current text into it at once; null only detaches the
        /// view.
        /// </summary>
        public ListViewItem Viewer
        {
            get
            {
                return _ListViewItem;
            }
            set
            {
                _ListViewItem = value;
                if (_ListViewItem != null)
                {
                    UpdateText();
                }
            }
        }

        public string ActiveValueText
        {
            get
            {
                return _sActiveValueText;
            }
        }

        /// <summary>
        /// True only while both the menu entry and the variable are valid.
        /// </summary>
        public bool isValid
        {
            get
            {
                return _bMenuValid && _bVarValid;
            }
        }

        public enumSDKAccessType accessType
        {
            get
            {
                return _enDDAccess;
            }
        }
        
        /// <summary>
        /// Returns the item's current array, which GetActiveParamMenu may have replaced.
        /// </summary>
        public MenuMatchedItemArray menuMatchedItems
        {
            get
            {
                return _initMenuMatchedItems;
            }
        }

        public string menuInnerDoc
        {
            get
            {
                return _sInitMenuInnerDoc;
            }
        }
        public int indexStrucMenu
        {
            get
            {
                return _iIdxStrucMenu;
            }
        }
        public string menuId
        {
            get
            {
                return _sMenuId;
            }
        }
        public string currentId
        {
            get
            {
                return _sCurId;
            }
        }

        /// <summary>
        /// Read by TabPageListItemArray after initialization to decide which active items to
        /// remove.
        /// </summary>
        public bool isEmpty
        {
            get
            {
                return _bIsEmpty;
            }
        }
    
        /// <summary>
        /// Builds the display text. With label "Pressure" and id "PV_12" the text is
        /// "Pressure(12)". With id "PV" the suffix is dropped, giving "Pressure". With no label the
        /// text is "&lt;PV_12&gt;", or "..." when there is no id either. When isValid is false the
        /// text is wrapped as "[Pressure(12)]".
        /// </summary>
        private void UpdateText()
        {
            string sText = _sCurText;
            if (sText == null || sText.Length < 1)
            {
                if (_sCurId == null || _sCurId.Length < 1)
                {
                    sText = "...";
                }
                else
                {
                    sText = "<" + _sCurId + ">";
                }
            }
            else
            {
                // The greedy pattern keeps only the digits after the last underscore; if it does
                // not match, Replace returns the whole id, so the check below keeps it only when
                // the id is all digits, for example "42" giving "(42)".
                string sNbr = System.Text.RegularExpressions.Regex.Replace(_sCurId, @"^.*_(\d+)\s*$", "$1");
                // A failed Regex.Match returns the shared Match.Empty instance, so this comparison
                // tests for no match.
                if (System.Text.RegularExpressions.Match.Empty == System.Text.RegularExpressions.Regex.Match(sNbr, @"^\d+$"))
                {
                    sNbr = "";
                }
                if (sNbr != null && sNbr.Length > 0)
                {
                    sText += "(" + sNbr + ")";
                }
            }

            if (!isValid)
            {
                sText = "[" + sText + "]";
            }
            if(_ListViewItem != null)
            {
                _ListViewItem.Text = sText;
            }
        }

        /// <summary>
        /// Only stores the language; observers created later by SwitchVariableObserver are
        /// initialized with it.
        /// </summary>
        public void OnLanguageIDChange(string strLangID)
        {
            _sCurrentLangID = strLangID;
        }

        /// <summary>
        /// Returns true only for exactly five non-empty fields with access "online" or "offline" in
        /// any case. Only then are module, menu, current id, index and access overwritten. For
        /// example, "ModA|MenuB|Par_3|2|Offline" sets index 2 and offline access, while four or six
        /// fields leave every field as it was.
        /// </summary>
        bool ParseActiveVarValue(string interfaceValueText)
        {
            bool bFormatMatched = false;
            if (interfaceValueText != null)
            {
                string[] arrData = interfaceValueText.Split(csActiveParElementsSeparator.ToCharArray());
                // Upper bound plus one is the number of fields after the split.
                bFormatMatched = (arrData.GetUpperBound(0) + 1) == ciNbrOfActiveParElements;
                for (int i = 0; bFormatMatched && (i < ciNbrOfActiveParElements); i++)
                { 
                    if(arrData[i] == null || arrData[i].Length < 1)
                    {
                        bFormatMatched = false;
                    }
                }

                if (bFormatMatched)
                {
                    string accInOutText = arrData[ciIdxActiveParElemAccess].ToLower();
                    if(accInOutText != "online" && accInOutText != "offline")
                    {
                        bFormatMatched = false;
                    }
                    else
                    {;
                        _sActiveModuleId = arrData[ciIdxActiveParElemModule];
                        _sMenuId = arrData[ciIdxActiveParElemMenu];
                        _sCurId = arrData[ciIdxActiveParElemParam];
                        _iIdxStrucMenu = System.Convert.ToInt32(arrData[ciIdxActiveParElemIndex]);
                        if(accInOutText == "online")
                        {
                            _enDDAccess = enumSDKAccessType.SDKACCESS_ONLINE;
                        }
                        else
                        {
                            _enDDAccess = enumSDKAccessType.SDKACCESS_OFFLINE;
                        }
                    }
                }
            }
            return bFormatMatched;
        }

        /// <summary>
        /// Finds the module by the parsed name and the menu by the parsed menu id, then takes its
        /// items and inner doc. An empty inner doc is stored as null. The item counts as empty when
        /// no menu items were found, and that result is reported to the callback.
        /// </summary>
        void GetActiveParamMenu()
        {
            IStructureMenuItems structureMenuItems = null;
            IStructureMenu structureMenu = null;
            IStructureModule activeModule = null;
            if(_IParameterSelectAccess != null)
            {
                // get module
                IStructure IActTopLevelStructure = _IParameterSelectAccess.GetStructureModule();
                if (IActTopLevelStructure != null)
                {
                    activeModule = IActTopLevelStructure.GetModuleByName(_sActiveModuleId);
                }
            }
            if (activeModule != null)
            {
                // get menu
                structureMenu = activeModule.GetMenu(_sMenuId);
                if (structureMenu != null)
                {
                    structureMenuItems = structureMenu.MenuItems;
                    _sInitMenuInnerDoc = structureMenu.InnerDoc();
                    if(_sInitMenuInnerDoc != null && _sInitMenuInnerDoc.Length < 1)
                    {
                        _sInitMenuInnerDoc = null;
                    }
                }
            }
            if(structureMenuItems != null)
            {
                // Replaces the initial matched items with entries built from the resolved menu;
                // when the lookup fails the previous array stays.
                _initMenuMatchedItems = new MenuMatchedItemArray(structureMenuItems);
            }
            if(_IsInitializedCB != null)
            {
                _bIsEmpty = (structureMenuItems == null);
                _IsInitializedCB.OnInitialized(0, !_bIsEmpty);
            }
            structureMenuItems = null;
            structureMenu = null;
            activeModule = null;
        }

        /// <summary>
        /// Observer callback; when it arrives off the UI thread it is queued with BeginInvoke so
        /// DoUpdate always touches the list view on the control's thread.
        /// </summary>
        public void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
            if (_IParameterSelectAccess.InvokeRequiredSafe())
            {
                _IParameterSelectAccess.BeginInvoke(new UserControl.delUpdateAttribute(this.DoUpdate), new object[] { iVariable, enObserver, newValue });
            }
            else
            {
                this.DoUpdate(iVariable, enObserver, newValue);
            }
        }

        /// <summary>
        /// Label callback with the same thread marshalling, sent to the label overload of DoUpdate.
        /// </summary>
        void IXPLabelModuleObserverCallback.OnUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
        {
            if (_IParameterSelectAccess.InvokeRequiredSafe())
            {
                _IParameterSelectAccess.BeginInvoke(new TabPageSelect.delUpdateLabel(this.DoUpdate), new object[] { iVariable, enObserver, newValue });
            }
            else
            {
                this.DoUpdate(iVariable, enObserver, newValue);
            }
        }

        /// <summary>
        /// Stores the new label text and redraws; the handle and observer type are not used.
        /// </summary>
        private void DoUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
        {
            _sCurText = System.Convert.ToString(newValue);
            UpdateText();
        }
    }


    /// <summary>
    /// ArrayList of TabPageListItem entries that also collects their initialization callbacks and
    /// passes one combined callback on to its owner.
    /// </summary>
    [ComVisible(false)]
    public class TabPageListItemArray : ArrayList,  IsInitializedCB
    {
        IXPComponentManager _ComponentManager = null;
        ISDKManager _SDKManager = null;
        ISDKLabelModule _SDKLabelModule = null;
        enumSDKAccessType _enDDAccess = enumSDKAccessType.SDKACCESS_ONLINE;

        /// <summary>
        /// Expected number of entries: isFull compares Count with it, and OnInitialized waits for
        /// this many callbacks.
        /// </summary>
        int _iMaxNbrEntries = 0;

        enumListItemState _enListeItemState = enumListItemState.ListItemStateUnknown;

        bool _bIsChanged = false;
        bool _bIsInitialized = false;
        /// <summary>
        /// Number of OnInitialized calls received from items so far.
        /// </summary>
        int _iCntInitialized = 0;

        IsInitializedCB _IsInitializedCB = null;
        /// <summary>
        /// Handle passed back to the owner's callback so it can tell this array apart.
        /// </summary>
        int _iHdlIsInitializedCB = 0;

        string _sCurrentLangID = "en";

        IParameterSelectAccess _IParameterSelectAccess = null;
        
        /// <summary>
        /// Only stores the shared managers and the state; Initialize creates the items.
        /// </summary>
        public TabPageListItemArray(IParameterSelectAccess iParameterSelectAccess,
                                    IXPComponentManager ComponentManager,
                                    ISDKManager sdkManager,
                                    ISDKLabelModule sdkLabelModule,
                                    enumSDKAccessType enDDAccess,
                                    enumListItemState state,
                                    string currentLangID)
        {
            _IParameterSelectAccess = iParameterSelectAccess;
            _ComponentManager = ComponentManager;
            _SDKManager = sdkManager;
            _SDKLabelModule = sdkLabelModule;
            _enDDAccess = enDDAccess;
            _enListeItemState = state;
            _sCurrentLangID = currentLangID;
        }

        /// <summary>
        /// Edit state creates no items and is initialized at once. Default state creates one item
        /// per matched menu entry, starts them without a callback and is initialized at once.
        /// Active state creates the same items with this array as their callback and waits in
        /// OnInitialized before it counts as initialized.
        /// </summary>
        public void Initialize(string menuId, MenuMatchedItemArray menuItemArray, string sInitMenuInnerDoc, int MaxNbr, IsInitializedCB isInitializedCB, int iHdlIsInitializedCB)
        {
            _iMaxNbrEntries = MaxNbr;
            _IsInitializedCB = isInitializedCB;
            _iHdlIsInitializedCB = iHdlIsInitializedCB;

            switch (_enListeItemState)
            {
                case enumListItemState.ListItemStateEdit:
                    _bIsInitialized = true;
                    break;

                case enumListItemState.ListItemStateDefault:
                    if (menuItemArray != null)
                    {
                        int idxStrucMenu = 0;
                        foreach (MenuMatchedItem item in menuItemArray)
                        {
                            // All items share the source array and inner doc but each gets its own
                            // index and starts with that entry's id.
                            this.Add(new TabPageListItem(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, _enDDAccess, menuItemArray, sInitMenuInnerDoc, idxStrucMenu, menuId, item._Id, _enListeItemState, _sCurrentLangID));
                            idxStrucMenu++;
                        }

                        foreach(TabPageListItem item in this)
                        {
                            item.Initialize(null);
                        }
                    }
                    _bIsInitialized = true;
                    break;

                case enumListItemState.ListItemStateActive:
                    if (menuItemArray != null)
                    {
                        int idxStrucMenu = 0;
                        foreach (MenuMatchedItem item in menuItemArray)
                        {
                            this.Add(new TabPageListItem(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, _enDDAccess, menuItemArray, sInitMenuInnerDoc, idxStrucMenu, menuId, item._Id, _enListeItemState, _sCurrentLangID));
                            idxStrucMenu++;
                        }
                        // Counts the index back down so the items are initialized from last to
                        // first.
                        while(--idxStrucMenu >= 0)
                        {
                            this[idxStrucMenu].Initialize(this);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns null for an index out of range or a non-item element instead of throwing; the
        /// setter writes through without any check.
        /// </summary>
        public new TabPageListItem this[int index]
        {
            get
            {
                TabPageListItem tabPageListItem = null;
                if (index >= 0 && index < base.Count)
                {
                    object el = base[index];
                    if (el is TabPageListItem)
                    {
                        tabPageListItem = (TabPageListItem)el;
                    }
                }
                return tabPageListItem;
            }
            set { base[index] = value; }
        }

        /// <summary>
        /// Releases every item before clearing the list, then drops the shared references.
        /// </summary>
        public void OnRelease()
        {
            foreach (TabPageListItem item in this)
            {
                item.OnRelease();
            }
            Clear();
            _IsInitializedCB = null;
            _SDKLabelModule = null;
            _ComponentManager = null;
            _SDKManager = null;
            _IParameterSelectAccess = null;
        }

        /// <summary>
        /// Passes the language change on to every item.
        /// </summary>
        public void OnLanguageIDChange(string strLangID)
        {
            _sCurrentLangID = strLangID;
            foreach (TabPageListItem tabPageListItem in this)
            {
                tabPageListItem.OnLanguageIDChange(strLangID);
            }
        }

        public bool isInitialized
        {
            get
            {
                return _bIsInitialized;
            }
        }
        public bool isChanged
        {
            get
            {
                return _bIsChanged;
            }
        }
        public bool isFull
        {
            get
            {
                return _iMaxNbrEntries <= this.Count;
            }
        }

        /// <summary>
        /// An entry matches only when both its menu id and its index in the menu are equal.
        /// </summary>
        public bool Contains(string menuId, int menuIdx)
        {
            foreach (TabPageListItem item in this)
            {
                if ((item.menuId == menuId) && item.indexStrucMenu == menuIdx)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts item callbacks; the success flag is not used. When the count reaches the expected
        /// number in the active state, empty items are removed and the owner is told that
        /// initialization finished. In other states callbacks are only counted.
        /// </summary>
        public void OnInitialized(int iHandle, bool success)
        {
            _iCntInitialized++;
            if (_iCntInitialized == _iMaxNbrEntries)
            {
                if (_enListeItemState == enumListItemState.ListItemStateActive)
                {
                    // Empty flags are read before any removal, because each removal shifts the
                    // indices of later items.
                    bool[] aEmpty = new bool[_iMaxNbrEntries];
                    for (int idx = 0; idx < _iMaxNbrEntries; idx++)
                    {
                        aEmpty[idx] = this[idx].isEmpty;
                    }
                    // Removal runs from the back so earlier indices stay valid. For example, with
                    // three items where 0 and 2 are empty, item 2 goes first, then item 0, and the
                    // old item 1 ends up at index 0.
                    for (int idx = _iMaxNbrEntries - 1; idx >= 0; idx--)
                    {
                        if (aEmpty[idx])
                        {
                            this[idx].OnRelease();
                            this.Remove(this[idx]);
                        }
                    }
                    _bIsInitialized = true;

                    if (_IsInitializedCB != null)
                    {
                        _IsInitializedCB.OnInitialized(_iHdlIsInitializedCB, true);
                    }
                }
            }
        }
    }
}
