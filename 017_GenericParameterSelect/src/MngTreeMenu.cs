/*
 * Manages one level of a parameter menu tree and keeps it matched to a WinForms
 * TreeNodeCollection. Expand loads the menu structure once from the structure module. It creates
 * one MngTreeItem and tree node per menu item, plus an unexpanded child MngTreeMenu for each
 * submenu item. Attach, Enable, Disable and Detach walk the same tree by a level count, creating,
 * initializing and releasing an observer on the menu's appearance. Observer updates are moved to
 * the UI thread and matched against a snapshot taken at load time, and each match then updates the
 * tree item at the same position. Attach must run before Enable, because Enable initializes the
 * observer that Attach creates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace GenericParameterSelect
{
	/// <summary>
	/// Zusammenfassung für MngTreeMenu.
	/// </summary>
    [ComVisibleAttribute(false)]
	public class MngTreeMenu : CWGenericSDKModule.IXPObserverCallback
	{
        /// <summary>
        /// Structure handles; _strucMenu and _strucMenuItems stay null until the first successful
        /// Expand with a GUI level above zero.
        /// </summary>
        private SDKSTRUCTURELib.IStructureModule _strucModule;
        private SDKSTRUCTURELib.IStructureMenu _strucMenu;
        private SDKSTRUCTURELib.IStructureMenuItems _strucMenuItems;
        //
        private MngTreeItemArray _treeMenuItems;                // children, meine Childs, mir bekannte Klassen
        //
        private System.Windows.Forms.TreeNodeCollection _guiNodeColl;
        //
        private CWGenericSDKModule.IXPComponentManager _ComponentManager;
        //
        private SDKTYPELIBLib.ISDKManager _SDKManager;
        /// <summary>
        /// Label module and access type are passed unchanged to the observer and to child menus.
        /// </summary>
        private SDKTYPELIBLib.ISDKLabelModule _SDKLabelModule;
        private SDKTYPELIBLib.enumSDKAccessType _sdkAccessType;
        //
        private IParameterSelectAccess _IParameterSelectAccess;

        /// <summary>
        /// Identifies this menu both for GetMenu and as the observed variable; child menus receive
        /// the submenu item's Name here.
        /// </summary>
        private string _strucMenuId = null;
        private string _strucMenuInnerDoc = null;
        /// <summary>
        /// Snapshot of the loaded items, built after the structure loads and used as the reference
        /// for every later observer match.
        /// </summary>
        private MenuMatchedItemArray _initMenuMatchedItems = null;
        //
		private MngTreeMenu		_treeMenuParent = null;
        /// <summary>
        /// Callback sink that is shared unchanged with every child menu this menu creates.
        /// </summary>
        private TreeEventsCB _TreeEventsCB = null;
        //
        private CWGenericSDKModule.CWSingleObserver _obsMenuUpdates = null;
        //
        private bool	_bHasStructure = false;
        /// <summary>
        /// Set by Enable and cleared by Disable or Detach, so Initialize runs once per enable cycle
        /// and not on every recursive Enable call.
        /// </summary>
        private bool _bIsEnabled = false;
        /// <summary>
        /// Language used when the observer is initialized and handed to child menus created later;
        /// it changes through OnLanguageIDChange.
        /// </summary>
        private string _sCurrentLangID = "en";

        /// <summary>
        /// Only stores references and creates an empty item list; nothing is loaded and no observer
        /// exists until Expand or Attach runs.
        /// </summary>
        public MngTreeMenu(IParameterSelectAccess ipsa
            , CWGenericSDKModule.IXPComponentManager	ComponentManager
            , SDKTYPELIBLib.ISDKManager SDKManager
            , SDKTYPELIBLib.ISDKLabelModule SDKLabelModule
            , TreeEventsCB                          treeEventsCB
            , MngTreeMenu                           parentMenu
            , SDKSTRUCTURELib.IStructureModule      strucModule
            , string strucMenuId
            , System.Windows.Forms.TreeNodeCollection guiNodeColl
            , SDKTYPELIBLib.enumSDKAccessType sdkAccessType
            , string sCurrentLangID)
		{
            _IParameterSelectAccess     = ipsa;
			_ComponentManager			= ComponentManager;
			_SDKManager					= SDKManager;
			_SDKLabelModule				= SDKLabelModule;
            _TreeEventsCB               = treeEventsCB;
            _treeMenuParent             = parentMenu;
            _strucModule                = strucModule;
            _strucMenuId                = strucMenuId;
            // Node collection owned by the parent item's tree node, or the root collection; this
            // menu adds and removes its item nodes here.
            _guiNodeColl                = guiNodeColl;
            _sdkAccessType              = sdkAccessType;
            _sCurrentLangID             = sCurrentLangID;
            //
            _treeMenuItems = new MngTreeItemArray();
		}

		/// <summary>
		/// Tears down in this order: observer, then every tree item, then the matched snapshot,
		/// then the component manager, and finally all remaining references are dropped.
		/// </summary>
		public void OnRelease()
		{
            // The observer is released first and set to null, so the next Attach would create a
            // new one.
            if (_obsMenuUpdates != null)
            {
                _obsMenuUpdates.Release();
                _obsMenuUpdates = null;
            }

            #region Mngr
            foreach (MngTreeItem mti in _treeMenuItems)
            {
                mti.OnRelease();
            }
            if (_treeMenuItems != null)
            {
                _treeMenuItems.Clear();
                _treeMenuItems = null;
            }
            #endregion
            
            #region initMatchItems
            if (_initMenuMatchedItems != null)
            {
                _initMenuMatchedItems.OnRelease();
                _initMenuMatchedItems = null;
            }
            #endregion

            #region ComponentManager
            if (_ComponentManager != null)
            {
                _ComponentManager.Release();
                _ComponentManager = null; 
            }
            #endregion

            _SDKManager = null;
            _SDKLabelModule = null;
            _strucModule = null;
            _strucMenu = null;
            _strucMenuItems = null;
            
            _TreeEventsCB = null;
            _treeMenuParent = null;
            _guiNodeColl = null;
            _IParameterSelectAccess = null;
		}

        #region GUI Collapsing/UnCollapsing
        /// <summary>
        /// Puts an item's node back into the visible collection at the position that keeps GUI
        /// order equal to item order, skipping items that are not valid.
        /// </summary>
        public void GuiAddElement(MngTreeItem mti, System.Windows.Forms.TreeNode tn)
        {
            // With an empty collection the node can only go first.
            if (_guiNodeColl.Count == 0)
            {
                _guiNodeColl.Add(tn);
            }
            else
            {
                // A node already present is left where it is, so repeated calls do not create
                // duplicates.
                if (!_guiNodeColl.Contains(tn))
                {
                    // IndexOf
                    int i = _treeMenuItems.IndexOf(mti);
                    // suche nächstes Item, das valid ist
                    for (i++; 
                        (i < _treeMenuItems.Count) && (!_treeMenuItems[i].valid);
                        i++)
                    {
                    }
                    // Example: with items A, B, C where B is not valid, re-adding A starts at B,
                    // skips it, and inserts A's node before C's node; if no valid item follows,
                    // the node is appended.
                    if (i < _treeMenuItems.Count)
                    {
                        _guiNodeColl.Insert(_guiNodeColl.IndexOf(_treeMenuItems[i].guiTreeNode), tn);
                    }
                    else
                    {
                        _guiNodeColl.Add(tn);
                    }
                }
            }

        }
        /// <summary>
        /// Removes only this one node; its item and child menu stay in _treeMenuItems.
        /// </summary>
        public void GuiRemoveElement(System.Windows.Forms.TreeNode tn)
        {
            if (_guiNodeColl.Contains(tn))
            {
                _guiNodeColl.Remove(tn);
            }
        }

        /// <summary>
        /// Rebuilds the visible list from scratch; each item decides in its own GuiAddElement
        /// whether and where its node goes back.
        /// </summary>
        public void GuiAddElements()
        {
            _guiNodeColl.Clear();
            foreach (MngTreeItem mti in _treeMenuItems)
            {
                mti.GuiAddElement();
            }
        }

        /// <summary>
        /// Clears only the GUI nodes; the items, child menus and observer are kept.
        /// </summary>
        public void GuiRemoveElements()
        {
            _guiNodeColl.Clear();
        }
        #endregion

        #region Attach/Enable/Disable/Detach
        /// <summary>
        /// A negative level does nothing, and level 0 affects only this menu. Each higher level
        /// reaches one more generation of child menus. With expandedOnly set, recursion enters a
        /// child menu only when its item's node exists and is expanded. Example: Attach(1, true)
        /// attaches this menu and the child menus of expanded nodes, but no grandchildren.
        /// </summary>
        public void Attach(int level, bool expandedOnly)
        {
            if (level >= 0)
            {
                // The observer is created once per menu and kept across repeated Attach calls
                // until Detach or OnRelease clears it.
                if (_obsMenuUpdates == null)
                {
                    _obsMenuUpdates = new CWGenericSDKModule.CWSingleObserver(
                            _sdkAccessType,
                            _strucMenuId,
                            this,
                            0,
                            new SDKTYPELIBLib.enumSDKStdAttributeObserver[] { 
                                SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKObserveMenuAppearance});
                }

                // Items attach before recursion, so a parent's items are attached before those of
                // its children.
                foreach (MngTreeItem mti in _treeMenuItems)
                {
                    mti.Attach();
                }
                if (level > 0)
                {
                    foreach (MngTreeItem mti in _treeMenuItems)
                    {
                        if (mti.childMenu != null)
                        {
                            if (!expandedOnly || 
                                ((mti.guiTreeNode != null) &&  mti.guiTreeNode.IsExpanded))
                            {
                                mti.childMenu.Attach(level - 1, expandedOnly);
                            } 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same level and expandedOnly rules as Attach. It must follow Attach at the same
        /// level, because it calls Initialize on the observer Attach created.
        /// </summary>
        public void Enable(int level, bool expandedOnly)
        {
            if (level >= 0)
            {
                // Initialize runs with the language current at this moment; a later language
                // change reaches the items but not an observer that is already initialized.
                if (!_bIsEnabled)
                {
                    _bIsEnabled = true;
                    _obsMenuUpdates.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, this._sCurrentLangID);
                }

                foreach (MngTreeItem mti in _treeMenuItems)
                {
                    mti.Enable();
                }
                if (level > 0)
                {
                    foreach (MngTreeItem mti in _treeMenuItems)
                    {
                        if (mti.childMenu != null)
                        {
                            if (!expandedOnly ||
                                ((mti.guiTreeNode != null) && mti.guiTreeNode.IsExpanded))
                            {
                                mti.childMenu.Enable(level - 1, expandedOnly);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Attach, recursion goes into every child menu no matter how deep or whether
        /// expanded, and level only decides which menus shut down. A menu disables itself only when
        /// its level is 0 or below. Example: Disable(1) leaves this menu enabled but disables all
        /// children (level 0) and everything below them (negative levels).
        /// </summary>
        public void Disable(int level)
        {
            foreach (MngTreeItem mti in _treeMenuItems)
            {
                if (mti.childMenu != null)
                {
                    mti.childMenu.Disable(level - 1);
                }
            }
            if (level <= 0)
            {
                foreach (MngTreeItem mti in _treeMenuItems)
                {
                    mti.Disable();
                }
                // The observer is released but the reference is kept, so a later Attach does not
                // create a new one.
                if (_obsMenuUpdates != null)
                {
                    _obsMenuUpdates.Release();
                }
                _bIsEnabled = false;
            }
        }

        /// <summary>
        /// Uses the same level rule as Disable. It also clears the observer reference, so the next
        /// Attach on this menu builds a new observer.
        /// </summary>
        public void Detach(int level)
        {
            foreach (MngTreeItem mti in _treeMenuItems)
            {
                if (mti.childMenu != null)
                {
                    mti.childMenu.Detach(level - 1);
                }
            }
            if (level <= 0)
            {
                foreach (MngTreeItem mti in _treeMenuItems)
                {
                    mti.Detach();
                }
                if (_obsMenuUpdates != null)
                {
                    _obsMenuUpdates.Release();
                    _obsMenuUpdates = null;
                }
                _bIsEnabled = false;
            }

        }
        #endregion

        /// <summary>
        /// Stores the new language and tells each item to refresh; child menus are reached only
        /// through the items.
        /// </summary>
        public void OnLanguageIDChange(string strLangID)
        {
            _sCurrentLangID = strLangID;
            if (_treeMenuItems != null)
            {
                foreach (MngTreeItem mti in _treeMenuItems)
                {
                    mti.OnLanguageIDChange();
                }
            }
        }

        /// <summary>
        /// Loads this menu's structure if needed and then loads child menus down to additLevelGUI
        /// levels in total. After that it attaches and enables observers for additLevelObserver
        /// levels, recursing only below expanded nodes. Returns the first non-Ok result code, and
        /// on failure no observer is attached.
        /// </summary>
        public enumResultCode Expand(int additLevelGUI, int additLevelObserver)
        {
            //
            MngTreeItem curTreeItem;
            //
            enumResultCode res = enumResultCode.ResultCodeOk;
            if (additLevelGUI > 0)
            {
                // Structure is loaded only once; after a failure _bHasStructure stays false, so
                // the next Expand tries again.
                if (!_bHasStructure)
                {
                    if (_strucModule == null)
                    {
                        res = enumResultCode.ResultCodeModuleNull;
                    }
                    else
                    {
                        _strucMenu = _strucModule.GetMenu(_strucMenuId);
                        if (_strucMenu == null)
                        {
                            res = enumResultCode.ResultCodeMenuNull;
                        }
                    }
                    if (res == enumResultCode.ResultCodeOk)
                    {
                        _strucMenuInnerDoc = _strucMenu.InnerDoc();
                        // An empty inner document is normalized to null, so callers only have to
                        // test for null.
                        if ((_strucMenuInnerDoc != null) && (_strucMenuInnerDoc.Length < 1))
                        {
                            _strucMenuInnerDoc = null;
                        }
                    }

                    if (res == enumResultCode.ResultCodeOk)
                    {
                        _strucMenuItems = _strucMenu.MenuItems;
                        if (_strucMenuItems == null)
                        {
                            res = enumResultCode.ResultCodeMenuItemsNull;
                        }
                    }

                    if (res == enumResultCode.ResultCodeOk)
                    {
                        // Items are added in the order the module returns them, and that order is
                        // the index used by GuiAddElement and DoUpdate.
                        foreach (SDKSTRUCTURELib.IStructureMenuItem item in _strucMenuItems)
                        {
                            // Im Normalfall kommen die Items sortiert, nicht aber im Falle von Sort by xml ...
                            // ------------------------------------------------------
                            // inserting GUI element (MngTreeItem)
                            //          to GUI tree (MngTreeMenu)
                            //          to tree (MngTreeItemArray) 
                            // -> => !!!  keine children anhängen  !!!
                            // -------------------------------------------------------
                            curTreeItem = new MngTreeItem(_IParameterSelectAccess, _ComponentManager, item.Name, this);
                            _guiNodeColl.Add(curTreeItem.guiTreeNode);
                            _treeMenuItems.Add(curTreeItem);

                            // ------------------------------------------------
                            // Falls aktuelle Item childs hat, MngTreeMenu anlegen
                            // -> noch keine children in der MngTreeMenu anhängen  ...
                            // ------------------------------------------------
                            if (item.Kind == SDKSTRUCTURELib.enumMenuItemKind.enMenuItemMenu)
                            {
                                // Child menus are created but not expanded; their own items load
                                // only when Expand is called on them.
                                curTreeItem.childMenu = new MngTreeMenu(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule,
                                    _TreeEventsCB, this, _strucModule, item.Name, curTreeItem.guiTreeNode.Nodes, _sdkAccessType, _sCurrentLangID);
                                if (curTreeItem.childMenu == null)
                                {
                                    res = enumResultCode.ResultCodeMenuCreation;
                                    break;
                                }
                            }
                        } // foreach (item in ...)
                    }
                    if (res == enumResultCode.ResultCodeOk)
                    {
                        // The snapshot is taken only after every item was created without error,
                        // and it marks the structure as loaded.
                        _initMenuMatchedItems = new MenuMatchedItemArray(_treeMenuItems);
                        _bHasStructure = true;
                    }
                }
                // Children are expanded one GUI level less and with observer level 0, so each
                // loaded child attaches only its own observer. Example: Expand(2, 1) loads this
                // menu and each submenu's items. It then attaches this menu and the children of
                // expanded nodes.
                if ((res == enumResultCode.ResultCodeOk) && (additLevelGUI - 1 > 0))
                {
                    foreach (MngTreeItem mti in _treeMenuItems)
                    {
                        if (mti.childMenu != null)
                        {
                            res = mti.childMenu.Expand(additLevelGUI - 1, 0);
                            if (res != enumResultCode.ResultCodeOk)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Observers are attached even when additLevelGUI is 0, which lets Expand only widen
            // observing on menus that are already loaded.
            if (res == enumResultCode.ResultCodeOk)
            {
                Attach(additLevelObserver, true);
	            Enable(additLevelObserver, true);
            }
            return res;
        }

        /// <summary>
        /// levelObserver is capped at levelGUI, so no menu keeps observing once it is collapsed.
        /// Children collapse first with both levels lowered by one, and then this menu disables and
        /// detaches menus at or below the observer level.
        /// </summary>
        public void Collapse(int levelGUI, int levelObserver)
        {
            if (levelObserver > levelGUI)
            {
                levelObserver = levelGUI;
            }
            foreach (MngTreeItem mti in _treeMenuItems)
            {
                if (mti.childMenu != null)
                {
                    mti.childMenu.Collapse(levelGUI - 1, levelObserver - 1);
                }
            }
            Disable(levelObserver);
            Detach(levelObserver);
        }

        /// <summary>
        /// Read-only accessors for the handles and settings this menu was built with.
        /// </summary>
        public CWGenericSDKModule.IXPComponentManager ComponentManagerRef
        {
            get
            {
                return _ComponentManager;
            }
        }

        public SDKTYPELIBLib.ISDKManager SDKManagerRef
        {
            get
            {
                return _SDKManager;
            }
        }

        public SDKTYPELIBLib.ISDKLabelModule SDKLabelModuleRef
        {
            get
            {
                return _SDKLabelModule;
            }
        }

        public SDKTYPELIBLib.enumSDKAccessType SDKAccessType
        {
            get
            {
                return _sdkAccessType;
            }
        }

        public string CurrentLangID
        {
            get
            {
                return _sCurrentLangID;
            }
        }

        public TreeEventsCB TreeEventsCBRef
        {
            get
            {
                return _TreeEventsCB;
            }
        }
        
        public string menuId
        {
            get
            {
                return _strucMenuId;
            }
        }

        /// <summary>
        /// Null until the structure has been loaded by Expand.
        /// </summary>
        public MenuMatchedItemArray initMenuMatchedItems
        {
            get
            {
                return _initMenuMatchedItems;
            }
        }

        /// <summary>
        /// Null both before loading and when the menu's inner document was empty.
        /// </summary>
        public string initMenuInnerDoc
        {
            get 
            {
                return _strucMenuInnerDoc;
            }
        }

        /// <summary>
        /// Position of an item in load order, the same order used when inserting GUI nodes and
        /// applying updates.
        /// </summary>
        public int IndexOfElement(MngTreeItem item)
        {
            return _treeMenuItems.IndexOf(item);
        }
        #region CWObserverCallback overrides

        /// <summary>
        /// Observer callbacks may arrive on another thread. When InvokeRequiredSafe reports that,
        /// DoUpdate is queued on the UI thread with BeginInvoke and does not wait; otherwise it
        /// runs directly.
        /// </summary>
        public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            if (_IParameterSelectAccess.InvokeRequiredSafe())
            {
                _IParameterSelectAccess.BeginInvoke(new UserControl.delUpdateAttribute(DoUpdate)
                    , new Object[] { iVariable, enObserver, newValue });
            }
            else
            {
                DoUpdate(iVariable, enObserver, newValue);
            }
        }

        /// <summary>
        /// newValue is parsed into observed menu items; an empty result is ignored, and the tree
        /// stays as it was.
        /// </summary>
        public void DoUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            ObsMenuItemArray newObsMenuItems = new ObsMenuItemArray(newValue);
            if (newObsMenuItems.Count > 0)
            {
                MenuMatchedItemArray matchMnuItms;
                // Matches the observed items against the snapshot from load time; a null result
                // means nothing is applied.
                NotUnique.StrucObsMenuMatch(_initMenuMatchedItems, newObsMenuItems
                    , out matchMnuItms);
                if (matchMnuItms != null)
                {
                    // Die Elemente sind eins - einander zugeordnet
                    int i = 0;
                    foreach (MenuMatchedItem mi in matchMnuItms)
                    {
                        // Match entries are applied by position: entry i updates tree item i. Null
                        // entries are skipped, but the index still advances so later entries stay
                        // aligned.
                        MngTreeItem mti = _treeMenuItems[i];
                        if ((mi != null) && (mti != null))
                        {
                            mti.UpdateMenuItem(mi._Id, mi._Valid);
                        }
                        i++;
                    }
                }
            }
        }
        #endregion
	}
}
