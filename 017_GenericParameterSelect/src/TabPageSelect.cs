/*
 * A tab page that shows a tree of parameter menus on the left and a list of chosen items on the
 * right. Startup needs both SetupTree and creation of the window handle, in either order;
 * whichever comes second starts a single observer that reads the config menu. That menu's four
 * items give the ids for the maximum item count, the tree root, the defaults and the interface.
 * From them the page builds the MngTreeMenu root and initializes the TabPageList, and reports
 * results and errors to its TabManagerCB. SDK callbacks are moved onto the UI thread with
 * BeginInvoke once a handle exists.
 */
using System;
using System.Windows.Forms;
using CWGenericSDKModule;

namespace GenericParameterSelect
{
	/// <summary>
	/// Summary description for TabPageSelect.
	/// </summary>
	public class TabPageSelect : TabPage, IXPObserverCallback, ListManagerCB, TreeEventsCB, IXPLabelModuleObserverCallback
	{
		/// <summary>
		/// Handle the config-menu observer reports with; DoUpdate accepts only this value for
		/// BranchContentPtr updates.
		/// </summary>
		private const int _csHdlInitConfigMenu = 0;
		private const int _ciHdlButtonDefaultLabel = 1;
		/// <summary>
		/// TabHandleId adds this times TabIndex, so with 0 every tab keeps the bare handle: handle
		/// 1 on tab 3 gives 1 + 0*3 = 1.
		/// </summary>
		private const int _ciTabHandleOffset = 0; //increment to activate local &...& scheme!
		/// <summary>
		/// TabComponentId appends the tab index to this, e.g. CompTabMenu2 for TabIndex 2, which
		/// keeps the ids of different tabs apart.
		/// </summary>
		public const string _csComponentIdMenu = "CompTabMenu";
		private const string _csComponentIdButtonDefault = "CompButtonDefault";

		IXPComponentManager _ComponentManager;
		SDKTYPELIBLib.ISDKManager _SDKManager;
		SDKTYPELIBLib.ISDKLabelModule _SDKLabelModule;
		SDKSTRUCTURELib.IStructure _Structure;
		string _sModuleId;
		SDKTYPELIBLib.enumSDKAccessType _enDDAccess;
		int _iTabPageId;
		string _sConfigMenuId;
		public System.Windows.Forms.ListView listView;
		public System.Windows.Forms.TreeView treeView;
		public System.Windows.Forms.Button buttonDefault;
		public System.Windows.Forms.Button buttonSortUp;
		public System.Windows.Forms.Button buttonSortDown;
		public System.Windows.Forms.Button buttonAdd;
		public System.Windows.Forms.Button buttonDel;
		public System.Windows.Forms.Button buttonClear;
		public System.Windows.Forms.ColumnHeader columnHeader;
		MngTreeMenu _MngTreeMenuRoot = null;
		MngTreeItem _SelectedMngTreeItem = null;
		TabPageList _TabPageList = null;

		TabManagerCB _TabManagerCB = null;
		/// <summary>
		/// Lives only until the config menu arrives; OnGotConfigMenu releases it and sets it to
		/// null.
		/// </summary>
		CWSingleObserver _ObserverConfigMenu = null;
		/// <summary>
		/// Null until the first BranchContentPtr update. DoUpdate builds it only while it is null,
		/// so any later update is ignored.
		/// </summary>
		ObsMenuItemArray _ObsConfigMenuArray = null;
		/// <summary>
		/// This and the next three ids are filled from config-menu items 0 to 3 in OnGotConfigMenu.
		/// </summary>
		string _sMaxNbrItemsId = null;
		string _sRootMenuId = null;
		string _sDefaultMenuId = null;
		string _sInterfaceMenuId = null;
		IParameterSelectAccess _IParameterSelectAccess = null;
		/// <summary>
		/// The Add button is enabled only while both this flag and the next are true.
		/// </summary>
		bool _bButtonAddListHasSpace = true;
		bool _bButtonAddLeafSelected = false;
		/// <summary>
		/// Language passed to every observer; OnLanguageIDChange replaces it.
		/// </summary>
		string _sCurrentLangID = "en";

		/// <summary>
		/// Both flags are read and set under _startObserverLock, so StartObservers runs from
		/// whichever of SetupTree or HandleCreated happens second.
		/// </summary>
		bool _handleCreated = false;
		bool _setupTreeCalled = false;
		private object _startObserverLock = new object();

		/// <summary>
		/// tabIndex is used increasing in loop in managerComponent
		/// </summary>
		public TabPageSelect(IParameterSelectAccess ipsa, string confiMenuId, int tabIndex, System.Drawing.Point location, System.Drawing.Size size)
		{
			// Subscribed first so the handle half of the startup handshake is seen even if the
			// handle is created during construction.
			this.HandleCreated += new System.EventHandler(this.UserControl_HandleCreated);
			_IParameterSelectAccess = ipsa;
			_sConfigMenuId = confiMenuId;
			_iTabPageId = tabIndex;
			//
			// UserControl design support
			//
			this.SuspendLayout();

			this.Name = _sConfigMenuId;
			this.Text = " ... ";
			// TabComponentId and TabHandleId read TabIndex, so they follow the tabIndex argument.
			this.TabIndex = _iTabPageId;
			this.Location = location;
			this.Size = size;
			InitializeComponent();
			this.ResumeLayout(false);
			// Created after InitializeComponent because it needs the listView built there.
			_TabPageList = new TabPageList(_IParameterSelectAccess, this, listView);
		}

		/// <summary>
		/// Places the tree on the left and the list on the right, with Add, Del and Clear between
		/// them and sort and Default above the list; Add, Del and both sort buttons start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TabPageSelect));
			this.treeView = new System.Windows.Forms.TreeView();
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader = new System.Windows.Forms.ColumnHeader();
			this.buttonDefault = new System.Windows.Forms.Button();
			this.buttonSortUp = new System.Windows.Forms.Button();
			this.buttonSortDown = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonDel = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.ImageIndex = -1;
			this.treeView.Location = new System.Drawing.Point(8, 8);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = -1;
			this.treeView.Size = new System.Drawing.Size(296, 432);
			this.treeView.TabIndex = 2;
			this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
			this.treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
			this.treeView.DoubleClick += new System.EventHandler(this.treeView_DoubleClick);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader});
			this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView.Location = new System.Drawing.Point(360, 40);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(240, 400);
			this.listView.TabIndex = 1;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader
			// 
			this.columnHeader.Width = 200;
			// 
			// buttonDefault
			// 
			this.buttonDefault.Location = new System.Drawing.Point(512, 8);
			this.buttonDefault.Name = "buttonDefault";
			this.buttonDefault.Size = new System.Drawing.Size(88, 24);
			this.buttonDefault.TabIndex = 0;
			this.buttonDefault.Text = "Default";
			// 
			// buttonSortUp
			// 
			this.buttonSortUp.Enabled = false;
			this.buttonSortUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonSortUp.Image")));
			this.buttonSortUp.Location = new System.Drawing.Point(360, 8);
			this.buttonSortUp.Name = "buttonSortUp";
			this.buttonSortUp.Size = new System.Drawing.Size(40, 24);
			this.buttonSortUp.TabIndex = 3;
			// 
			// buttonSortDown
			// 
			this.buttonSortDown.Enabled = false;
			this.buttonSortDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonSortDown.Image")));
			this.buttonSortDown.Location = new System.Drawing.Point(408, 8);
			this.buttonSortDown.Name = "buttonSortDown";
			this.buttonSortDown.Size = new System.Drawing.Size(40, 24);
			this.buttonSortDown.TabIndex = 4;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Enabled = false;
			this.buttonAdd.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
			this.buttonAdd.Location = new System.Drawing.Point(312, 40);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(40, 24);
			this.buttonAdd.TabIndex = 5;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonDel
			// 
			this.buttonDel.Enabled = false;
			this.buttonDel.Image = ((System.Drawing.Image)(resources.GetObject("buttonDel.Image")));
			this.buttonDel.Location = new System.Drawing.Point(312, 72);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(40, 24);
			this.buttonDel.TabIndex = 6;
			// 
			// buttonClear
			// 
			this.buttonClear.Image = ((System.Drawing.Image)(resources.GetObject("buttonClear.Image")));
			this.buttonClear.Location = new System.Drawing.Point(312, 136);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(40, 24);
			this.buttonClear.TabIndex = 7;
			// 
			// TabPageSelect
			// 
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonDel);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonSortDown);
			this.Controls.Add(this.buttonSortUp);
			this.Controls.Add(this.treeView);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.buttonDefault);
			this.ResumeLayout(false);

		}

		#region observers
		/// <summary>
		/// Asks for the text of the ButtonDefault label under handle TabHandleId(1). The text comes
		/// back through the IXPLabelModuleObserverCallback.OnUpdate path, and the per-tab component
		/// id lets OnLanguageIDChange remove it again.
		/// </summary>
		private void AddLabelObserver()
		{
			_ComponentManager.AddComponent(TabComponentId(TabPageSelect._csComponentIdButtonDefault),
				new CWLabelModuleObserver(SDKTYPELIBLib.enumSDKAccessType.AccessTypeTxView,
					"ParameterSelectControl", "ButtonDefault", (IXPLabelModuleObserverCallback)this, TabHandleId(_ciHdlButtonDefaultLabel),
					new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LabelModuleObserverText }
					)
				);
		}

		/// <summary>
		/// E.g. "CompButtonDefault" on TabIndex 0 becomes "CompButtonDefault0".
		/// </summary>
		private string TabComponentId(string componentid)
		{
			return componentid + TabIndex.ToString();
		}

		private int TabHandleId(int handle)
		{
			return (handle + _ciTabHandleOffset * TabIndex);
		}

		#endregion observers
		#region setup
		/// <summary>
		/// Stores the SDK objects that StartObservers and OnGotConfigMenu use. It must be called
		/// before any observer can start; if the handle does not exist yet,
		/// UserControl_HandleCreated starts the observers later.
		/// </summary>
		public void SetupTree(IXPComponentManager ComponentManager, SDKTYPELIBLib.ISDKManager SDKManager, SDKTYPELIBLib.ISDKLabelModule SDKLabelModule, SDKSTRUCTURELib.IStructure structure,
			string strucModuleId, SDKTYPELIBLib.enumSDKAccessType enDDAccess, TabManagerCB tabManagerCB)
		{
			_ComponentManager = ComponentManager;
			_SDKManager = SDKManager;
			_SDKLabelModule = SDKLabelModule;
			_Structure = structure;
			_sModuleId = strucModuleId;
			_enDDAccess = enDDAccess;
			_TabManagerCB = tabManagerCB;

			lock(_startObserverLock)
			{
				_setupTreeCalled = true;
				if(_handleCreated)
				{
					StartObservers();
				}
			}
		}

		/// <summary>
		/// Watches only the branch content of the config menu under handle 0. The result goes
		/// through OnUpdate to DoUpdate and then to OnGotConfigMenu.
		/// </summary>
		private void StartObservers()
		{
			_ObserverConfigMenu =  new CWSingleObserver(_enDDAccess, _sConfigMenuId,
				this, _csHdlInitConfigMenu,
				new SDKTYPELIBLib.enumSDKStdAttributeObserver[] {SDKTYPELIBLib.enumSDKStdAttributeObserver.AttributeObserverBranchContentPtr
																});

			_ObserverConfigMenu.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _sCurrentLangID);
			AddLabelObserver();
		}

		/// <summary>
		/// The callers chain it with &amp;&amp;, so the first wrong kind stops the checks and only
		/// that one error is reported.
		/// </summary>
		private bool CheckMenuItemType(SDKSTRUCTURELib.enumMenuItemKind hasType, SDKSTRUCTURELib.enumMenuItemKind shouldHaveType, string varText, int idx)
		{
			if (hasType != shouldHaveType)
			{
				_TabManagerCB.OnTabFatalError(varText + " item[" + idx.ToString() + "] should be of type " +
					shouldHaveType.ToString() + " but is of type " + hasType.ToString() + "!", _iTabPageId);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The config menu is read only once, so the observer is released first. The menu must then
		/// hold exactly four items of kinds Var, Menu, Menu, Menu; otherwise a fatal error is
		/// reported and nothing is built.
		/// </summary>
		private void OnGotConfigMenu() //configMenu
		{
			_ObserverConfigMenu.Release();
			_ObserverConfigMenu = null;

			if (_ObsConfigMenuArray == null)
			{
				_TabManagerCB.OnTabFatalError("ConfigMenu null!", _iTabPageId);
				return;
			}
			// E.g. 3 items gives a fatal error naming the count, and the tab stays without a tree
			// or a list.
			if (_ObsConfigMenuArray.Count != 4)
			{
				_TabManagerCB.OnTabFatalError("ConfigMenu should have exact 4 items but contains " + _ObsConfigMenuArray.Count.ToString() + "items!", _iTabPageId);
				return;
			}

			if (CheckMenuItemType(_ObsConfigMenuArray[0]._Kind, SDKSTRUCTURELib.enumMenuItemKind.enumMenuItemKind_Var, "Config menu", 0)
				&& CheckMenuItemType(_ObsConfigMenuArray[1]._Kind, SDKSTRUCTURELib.enumMenuItemKind.enumMenuItemKind_Menu, "Config menu", 1)
				&& CheckMenuItemType(_ObsConfigMenuArray[2]._Kind, SDKSTRUCTURELib.enumMenuItemKind.enumMenuItemKind_Menu, "Config menu", 2)
				&& CheckMenuItemType(_ObsConfigMenuArray[3]._Kind, SDKSTRUCTURELib.enumMenuItemKind.enumMenuItemKind_Menu, "Config menu", 3)
				)
			{
				SDKSTRUCTURELib.IStructureModule structModule = _Structure.GetModuleByName(_sModuleId);

				_sMaxNbrItemsId = _ObsConfigMenuArray[0]._Id;
				_sRootMenuId = _ObsConfigMenuArray[1]._Id;
				_sDefaultMenuId = _ObsConfigMenuArray[2]._Id;
				_sInterfaceMenuId = _ObsConfigMenuArray[3]._Id;

				// The root has a null parent and fills treeView.Nodes directly.
				_MngTreeMenuRoot = new MngTreeMenu(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, this, null, structModule, _sRootMenuId, treeView.Nodes, _enDDAccess, _sCurrentLangID);
				if (_MngTreeMenuRoot == null)
				{
					_TabManagerCB.OnTabFatalError("MngTreeMenuRoot null!", _iTabPageId);
					return;
				}

				// start observer of list
				if (_TabPageList == null)
				{
					_TabManagerCB.OnTabFatalError("TabPageList null!", _iTabPageId);
					return;
				}
				// The list gets the max-items variable, the default menu and the interface menu,
				// and reports back through this page as its ListManagerCB.
				_TabPageList.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _Structure, _enDDAccess, _sMaxNbrItemsId, _sModuleId, _sDefaultMenuId, _sInterfaceMenuId, this);
				// OnListInitialized may later report the same tab id again.
				_TabManagerCB.OnTabInitialized(_iTabPageId);
			}
		}

		private void UserControl_HandleCreated(object sender, System.EventArgs e)
		{
			lock(_startObserverLock)
			{
				_handleCreated = true;
				if(_setupTreeCalled)
				{
					StartObservers();
				}
			}
		}
		#endregion setup

		#region release
		/// <summary>
		/// Each part is null-checked, so this works at any stage of startup and may be called more
		/// than once. The config observer and the component manager go first, then the tree, the
		/// selected item, the list and the config array.
		/// </summary>
		public void OnRelease()
		{
			if (_ObserverConfigMenu != null)
			{
				_ObserverConfigMenu.Release();
				_ObserverConfigMenu = null;
			}
			if (_ComponentManager != null)
			{
				_ComponentManager.Release(); // disconnects the observers not at release
				_ComponentManager = null;
			}
			_SDKManager = null;
			_Structure = null;
			_TabManagerCB = null;
			if (_MngTreeMenuRoot != null)
			{
				_MngTreeMenuRoot.OnRelease();
				_MngTreeMenuRoot = null;
			}
			if (_SelectedMngTreeItem != null)
			{
				_SelectedMngTreeItem.OnRelease();
				_SelectedMngTreeItem = null;
			}
			if (_TabPageList != null)
			{
				_TabPageList.OnRelease();
				_TabPageList = null;
			}
			if (_ObsConfigMenuArray != null)
			{
				_ObsConfigMenuArray.Clear();
				_ObsConfigMenuArray = null;
			}
			_IParameterSelectAccess = null;
		}
		#endregion release

		#region language id
		/// <summary>
		/// Removes and re-adds the label observer so the Default button text is fetched again in
		/// the new language; the tree and the list get the new id as well.
		/// </summary>
		public void OnLanguageIDChange(string strLangID)
		{
			_sCurrentLangID = strLangID;
			if(_ComponentManager != null) 
			{
				_ComponentManager.RemoveComponent(TabComponentId(_csComponentIdMenu));
				_ComponentManager.RemoveComponent(TabComponentId(_csComponentIdButtonDefault));
				AddLabelObserver();
			}
			if (_MngTreeMenuRoot != null)
			{
				_MngTreeMenuRoot.OnLanguageIDChange(_sCurrentLangID);
			}
			if (_TabPageList != null)
			{
				_TabPageList.OnLanguageIDChange(_sCurrentLangID);
			}
		}
		#endregion language id
		#region expand attach enable

		/// <summary>
		/// This and the four methods after it forward to the root, so they need OnGotConfigMenu to
		/// have built it first; before that _MngTreeMenuRoot is null.
		/// </summary>
		public enumResultCode Expand(int additLevelGUI, int additLevelObserver)
		{
			enumResultCode enRetVal = _MngTreeMenuRoot.Expand(additLevelGUI, additLevelObserver);
			return enRetVal;
		}

		public void Attach(int nestinglevels, bool expandedOnly)
		{
			_MngTreeMenuRoot.Attach(nestinglevels, expandedOnly);
		}

		public void Enable(int nestinglevels, bool expandedOnly)
		{
			_MngTreeMenuRoot.Enable(nestinglevels, expandedOnly);
		}

		public void Disable(int nestinglevels)
		{
			_MngTreeMenuRoot.Disable(nestinglevels);
		}

		public void Detach(int nestinglevels)
		{
			_MngTreeMenuRoot.Detach(nestinglevels);
		}
		#endregion expand
		#region tree view events

		// change of expansionstate by gui control
		private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			// Unknown is accepted so that expansions made from code are forwarded too, not only
			// those done by the user.
			if ((e.Action == TreeViewAction.Expand || e.Action == TreeViewAction.Unknown)
				&& (e.Node != null) && (e.Node.Tag != null))
			{ MngTreeItem mti = (MngTreeItem)e.Node.Tag;
				if (mti != null)
					mti.Expand();
			}
		}
		// change of expansionstate by gui control
		private void treeView_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			if ((e.Action == TreeViewAction.Collapse || e.Action == TreeViewAction.Unknown)
				&& (e.Node != null) && (e.Node.Tag != null))
			{ MngTreeItem mti = (MngTreeItem)e.Node.Tag;
				if (mti != null)
					mti.Collapse();
			}
		}
		// selected treeitem mouse click not double click
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			SetSelectedTreeItem(e.Node);
		}
		// sets valid treenode to item
		private void SetSelectedTreeItem(TreeNode tn)
		{
			if ((tn != null) && (tn.Tag != null))
			{
				MngTreeItem mti = (MngTreeItem)tn.Tag;
				if (mti != null) 
				{
					_SelectedMngTreeItem = mti;
					mti.AfterSelect();
				}
			}
		}
		// double click
		private void treeView_DoubleClick(object sender, System.EventArgs e)
		{
			// Selects the node, then tries Add; buttonAdd_Click still checks Enabled, so a
			// disabled button blocks the double-click add.
			if (treeView.SelectedNode != null)
				SetSelectedTreeItem(treeView.SelectedNode);
			buttonAdd_Click(null, null);
		}
		#endregion tree
		#region buttons
		/// <summary>
		/// E.g. the list has space but a menu rather than a leaf is selected: true &amp;&amp; false
		/// leaves Add disabled.
		/// </summary>
		private void SetButtonAddEnable()
		{
			this.buttonAdd.Enabled = _bButtonAddListHasSpace && _bButtonAddLeafSelected;
		}

		/// <summary>
		/// Leaves both flags as they are, so the next SetButtonAddListHasSpace or TreeLeafSelected
		/// call can enable Add again.
		/// </summary>
		public void SetButtonAddDisable()
		{
			this.buttonAdd.Enabled = false;
		}

		public void SetButtonAddListHasSpace(bool hasSpace)
		{
			_bButtonAddListHasSpace = hasSpace;
			SetButtonAddEnable();
		}

		public void SetButtonDelEnable(bool enabled)
		{
			this.buttonDel.Enabled = enabled;
		}

		public void SetButtonClearEnable(bool enabled)
		{
			this.buttonClear.Enabled = enabled;
		}

		#endregion buttons
		#region button	add
		/// <summary>
		/// Acts only for an enabled button and a valid selected item. If the item's parent is a
		/// MngTreeMenu, the call passes that menu's matched items, its inner-doc id and the item's
		/// index in it; otherwise it passes null, null and 0.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if (this.buttonAdd.Enabled && (_SelectedMngTreeItem != null) && _SelectedMngTreeItem.valid)
			{
				MenuMatchedItemArray parentMenuList = null;
				string parentMenuId = null;
				int parentInnerDocIndex = 0;
				if (_SelectedMngTreeItem.parent != null)
				{
					MngTreeMenu mtm = _SelectedMngTreeItem.parent as MngTreeMenu;
					if (mtm != null)
					{
						parentMenuList = mtm.initMenuMatchedItems;
						parentInnerDocIndex = mtm.IndexOfElement(_SelectedMngTreeItem);
						parentMenuId = mtm.initMenuInnerDoc;
					}
				}
				// new one: parent menulist, parent menu id, element in parentMid, childmenuid
				_TabPageList.AddElementToEdit(_enDDAccess, parentMenuList, parentMenuId, parentInnerDocIndex, _SelectedMngTreeItem.parentMenuId, _SelectedMngTreeItem.observerId);
			}
		}
		#endregion button
		#region add remove edit element

		/// <summary>
		/// Does nothing after OnRelease, because _TabPageList is null then.
		/// </summary>
		public void ExecuteOk()
		{
			if (_TabPageList != null)
			{
				_TabPageList.ExecuteOk();
			}
		}

		public void ExecuteCancel()
		{
			if (_TabPageList != null)
			{
				_TabPageList.ExecuteCancel();
			}
		}
		#endregion add remove edit element

		/// <summary>
		/// Before a handle exists it returns false, so callers run the work directly instead of
		/// calling BeginInvoke, which needs a handle.
		/// </summary>
		public bool InvokeRequiredSafe()
		{
			bool bRetVal = false;
			//avoid exception handle not yet created
			if (IsHandleCreated == false)
			{
				return bRetVal;
			}
			return InvokeRequired;
		}
		#region Observer
		#region attribute

		/// <summary>
		/// Called by the attribute observers; from another thread the call is queued with
		/// BeginInvoke through a UserControl.delUpdateAttribute delegate.
		/// </summary>
		public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if (InvokeRequiredSafe() == true)
			{
				UserControl.delUpdateAttribute delDoUpdate;
				delDoUpdate = new UserControl.delUpdateAttribute(this.DoUpdate);
				BeginInvoke(delDoUpdate, new object[] {iVariable, enObserver, newValue});
			}
			else
				DoUpdate(iVariable, enObserver, newValue);
		}

		/// <summary>
		/// The only case handled is BranchContentPtr on handle 0, and only its first value counts;
		/// any other observer or handle is reported as a fatal error for this tab.
		/// </summary>
		private void DoUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			bool bHandled = true;
			switch (enObserver)
			{
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.AttributeObserverBranchContentPtr:
					switch (iVariable)
					{
						case _csHdlInitConfigMenu:
							if (_ObsConfigMenuArray == null)
							{
								_ObsConfigMenuArray = new ObsMenuItemArray(newValue);
								OnGotConfigMenu(); // config menu
							}
							break;
						default:
							bHandled = false;
							break;
					}
					break;
				default:
					bHandled = false;
					break;
			}
			if (!bHandled)
			{
				_TabManagerCB.OnTabFatalError("ParameterSelect: OnUpdate unhandled(" + iVariable.ToString() + "," + enObserver.ToString() + ")(" + newValue.ToString() + ")", _iTabPageId);
			}
		}

		#endregion attribute
		#region label
		/// <summary>
		/// Matches the label DoUpdate overload so BeginInvoke can pick it.
		/// </summary>
		public delegate void delUpdateLabel(int iVariable, enumLabelModuleObserverType enObserver, object newValue);

		/// <summary>
		/// Implemented explicitly because the attribute OnUpdate above has the same name and the
		/// same number of parameters.
		/// </summary>
		void IXPLabelModuleObserverCallback.OnUpdate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
		{
			if (InvokeRequiredSafe() == true)
			{
				TabPageSelect.delUpdateLabel delDoUpdate;
				delDoUpdate = new TabPageSelect.delUpdateLabel(this.DoUpdate);
				BeginInvoke(delDoUpdate, new object[] {iVariable, enObserver, newValue});
			}
			else
				DoUpdate(iVariable, enObserver, newValue);
		}

		private void DoUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
		{
			// Must match the handle AddLabelObserver registered, TabHandleId(1).
			if (iVariable == TabHandleId(_ciHdlButtonDefaultLabel))
			{
				buttonDefault.Text = Convert.ToString(newValue);
			}
			else
				_TabManagerCB.OnTabFatalError("Label update hHandle(" + iVariable.ToString() + ") unknown. Text(" + Convert.ToString(newValue) + ")!", _iTabPageId);
		}
		#endregion label
		#endregion Observer
		#region callbacks from List

		/// <summary>
		/// These list callbacks add the tab id and are dropped once OnRelease has cleared
		/// _TabManagerCB.
		/// </summary>
		public void OnListFatalError(string text)
		{
			if (_TabManagerCB != null)
			{
				_TabManagerCB.OnTabFatalError("list(" + text + ")", _iTabPageId);
			}
		}
		public void OnListInitProgress()
		{
			if (_TabManagerCB != null)
			{
				_TabManagerCB.OnTabInitProgress(_iTabPageId);
			}
		}
		public void OnListInitialized()
		{
			if (_TabManagerCB != null)
			{
				_TabManagerCB.OnTabInitialized(_iTabPageId);
			}
		}

		public bool WriteParameterValue(SDKTYPELIBLib.enumSDKAccessType enSDKAccessType, string strMenu, string strVariable, object oValue)
		{
			if (_TabManagerCB != null)
			{
				// Returns the owner's result, or false after release.
				return _TabManagerCB.WriteParameterValue(enSDKAccessType, strMenu, strVariable, oValue);
			}
			return false;
		}
		#endregion callbacks from list
		#region treevent callbacks

		/// <summary>
		/// Called back by the tree code (TreeEventsCB); it updates one half of the Add condition.
		/// </summary>
		public void TreeLeafSelected(bool isLeaf)
		{
			_bButtonAddLeafSelected = isLeaf;
			SetButtonAddEnable();
		}
		#endregion treevent callbacks
	}
}
