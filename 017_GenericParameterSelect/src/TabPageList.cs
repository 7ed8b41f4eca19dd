using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SDKTYPELIBLib;
using SDKSTRUCTURELib;
using CWGenericSDKModule;

namespace GenericParameterSelect
{
	/// <summary>
	/// managed list object and initialized data
	/// </summary>
	[ComVisible(false)]
	public partial class TabPageList : IXPObserverCallback, IsInitializedCB
	{
		// initialisation constants
		private const int _ciHdlInitDefaultMenu	= 0;
		private const int _ciHdlInitInterfaceMenu = 1;
		private const int _ciHdlInitMaxNbrMenu = 2;
		private const int _ciHdlInitListEdit = 3;
		private const int _ciHdlInitListActive = 4;
		private const int _ciHdlInitListDefault = 5;

		// callbacks, controlers: ...
		private IParameterSelectAccess _IParameterSelectAccess;			// parameter selection user control
		private TabPageSelect _TabPageSelect = null;	// tabpage select user control
		private ListView _ListView = null;				// list to be initialized to edit tabpage selection


		// list item arrays
		private TabPageListItemArray _listActive = null;		// active for Interface menu
		private TabPageListItemArray _listDefault = null;		// deafult menu selection
		private TabPageListItemArray _listEdit = null;			// selections

		// sdk ressources
		private IXPComponentManager _ComponentManager = null;
		private ISDKManager _SDKManager = null;					// SDK object
		private ISDKLabelModule _SDKLabelModule = null;			// label access module
		private IStructure _SDKStructureModule = null;			// access to attached xml structure tree
		private enumSDKAccessType _enDDAccess = enumSDKAccessType.enumSDKAccessUnknown;

		private string _sMaxNbrItemsId = null;	// max number of items to be selected
		private string _sModuleId = null;		// parameter selection module id
		private string _sDefaultMenuId = null;	// menu to be used as default menu
		private string _sInterfaceMenuId = null;// dynamic menu defined by the interface

		// observer
		private CWSingleObserver _ObserverDefaultMenu = null;
		private ObsMenuItemArray _ObsDefaultMenuArray = null;
		private CWSingleObserver _ObserverInterfaceMenu = null;
		private ObsMenuItemArray _ObsInterfaceMenuArray = null;
		private CWSingleObserver _ObserverMaxNbrMenu = null;
		private int _ObsMaxNbrMenu = -1;

		// message handling
		private ListManagerCB _ListManagerCB = null;

		// store active elements to restore after "cancel"
		private string[] _sActiveParameterStore = null;

		string _sCurrentLangID = "en";

		/// <summary>
		/// contructor
		/// connects UI events
		/// </summary>
		/// <param name="ipsa"></param>
		/// <param name="tabPageSelect"></param>
		/// <param name="listView"></param>
		public TabPageList(IParameterSelectAccess ipsa, TabPageSelect tabPageSelect, ListView listView)
		{
			_IParameterSelectAccess = ipsa;

			_TabPageSelect = tabPageSelect;
			_TabPageSelect.buttonSortDown.Click += new EventHandler(ButtonSortDown_Click);
			_TabPageSelect.buttonSortUp.Click += new EventHandler(ButtonSortUp_Click);
			_TabPageSelect.buttonDel.Click += new EventHandler(ButtonDel_Click);
			_TabPageSelect.buttonClear.Click += new EventHandler(ButtonClear_Click);
			_TabPageSelect.buttonDefault.Click += new EventHandler(ButtonDefault_Click);

			_ListView = listView;
			if (_ListView != null)
			{
				_ListView.DoubleClick += new EventHandler(ListView_DoubleClick);
				_ListView.Click += new EventHandler(ListView_Click);
				_ListView.GotFocus += new EventHandler(ListView_GotFocus);
				_ListView.SelectedIndexChanged += new EventHandler(_ListView_SelectedIndexChanged);
			}

			SetButtons();
		}

		/// <summary>
		/// initialization of array
		/// </summary>
		/// <param name="ComponentManager">Component manager (callback procedures will be handled to GUI thread)</param>
		/// <param name="SDKManager">SDK wrapper</param>
		/// <param name="SDKLabelModule">label module to access labels</param>
		/// <param name="SDKStructureModule">access to attached xml structure tree</param>
		/// <param name="enDDAccess">access type for the default menu</param>
		/// <param name="maxNbrItemsId">maximum number to be in list (selected from template)</param>
		/// <param name="moduleId">the module id for default selection</param>
		/// <param name="defaultMenuId">default menu selection</param>
		/// <param name="interfaceMenuId">the interface menu</param>
		/// <param name="listManagerCB">message handling callback</param>
		public void Initialize(IXPComponentManager ComponentManager, ISDKManager SDKManager, ISDKLabelModule SDKLabelModule, IStructure SDKStructureModule, enumSDKAccessType enDDAccess, string maxNbrItemsId, string moduleId, string defaultMenuId, string interfaceMenuId, ListManagerCB listManagerCB)
		{
			_ComponentManager = ComponentManager;
			_SDKManager = SDKManager;
			_SDKLabelModule = SDKLabelModule;
			_SDKStructureModule = SDKStructureModule;
			_enDDAccess = enDDAccess;
			_sMaxNbrItemsId = maxNbrItemsId;
			_sModuleId = moduleId;
			_sDefaultMenuId = defaultMenuId;
			_sInterfaceMenuId = interfaceMenuId;
			_ListManagerCB = listManagerCB;

			_ObserverMaxNbrMenu = new CWSingleObserver(enumSDKAccessType.enumSDKAccessWrite, _sMaxNbrItemsId, this, _ciHdlInitMaxNbrMenu,
				new enumSDKStdAttributeObserver[] {enumSDKStdAttributeObserver.enumSDKObserverAttrValue});
			_ObserverMaxNbrMenu.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _sCurrentLangID);
		}

		/// <summary>
		/// got MaxNbrMenu
		/// </summary>
		private void OnGotMaxNbrMenu()
		{
			_ObserverMaxNbrMenu.Release();
			_ObserverMaxNbrMenu = null;

			if (_ObsMaxNbrMenu < 0)
			{
				_ListManagerCB.OnListFatalError("ObsMaxNbrMenu < 0");
				return;
			}

			_listEdit = new TabPageListItemArray(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, _enDDAccess, enumListItemState.ListItemStateEdit, _sCurrentLangID);
			if (_listEdit != null)
			{
				_listEdit.Initialize(null, null, null, _ObsMaxNbrMenu, null, _ciHdlInitListEdit);
			}
			_ObserverDefaultMenu = new CWSingleObserver(_enDDAccess, _sDefaultMenuId, this, _ciHdlInitDefaultMenu,
				new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.enumSDKObserverAttrAMXML });
			_ObserverDefaultMenu.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _sCurrentLangID);
			_ObserverInterfaceMenu = new CWSingleObserver(enumSDKAccessType.enumSDKAccessWrite, _sInterfaceMenuId, this, _ciHdlInitInterfaceMenu,
				new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.enumSDKObserverAttrAMXML });
			_ObserverInterfaceMenu.Initialize(_ComponentManager, _SDKManager, _SDKLabelModule, _sCurrentLangID);
		}

		/// <summary>
		/// new default menu... 
		/// </summary>
		/// <remarks>
		/// if default is new set list to default not to be changed by
		/// interface menu...
		/// </remarks>
		private void OnGotDefaultMenu()
		{
			_ObserverDefaultMenu.Release();
			_ObserverDefaultMenu = null;

			if (_ObsDefaultMenuArray == null)
			{
				_ListManagerCB.OnListFatalError("ObsDefaultMenuArray null");
				return;
			}

			_listDefault = new TabPageListItemArray(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, _enDDAccess, enumListItemState.ListItemStateDefault, _sCurrentLangID);
			if (_listDefault != null)
			{
				IStructureMenuItems structMenuItems = null;
				IStructureMenu structMenu = null;
				IStructureModule structModule = _SDKStructureModule.GetModuleByName(_sModuleId);

				MenuMatchedItemArray initMenu = null;
				string sInnerDoc = null;
				if (structModule != null)
				{
					structMenu = structModule.GetMenu(_sDefaultMenuId);
					if (structMenu != null)
					{
						structMenuItems = structMenu.MenuItems;
						sInnerDoc = structMenu.InnerDoc();
						if ((sInnerDoc != null) && (sInnerDoc.Length < 1))
						{
							sInnerDoc = null;
						}
						if (structMenuItems != null)
						{
							initMenu = new MenuMatchedItemArray(structMenuItems);
						}
					}
				}
				// be aware of COM RCW, garbage collector, memory leaks
				// see: http://msdn.microsoft.com/en-us/library/system.runtime.interopservices.marshal.releasecomobject.aspx
				structMenuItems = null;
				structMenu = null;
				structModule = null;
				_listDefault.Initialize(_sDefaultMenuId, initMenu, sInnerDoc, _ObsMaxNbrMenu, null, _ciHdlInitListDefault);
			}
			if (_ObsInterfaceMenuArray != null)
			{
				OnGotAllBaseObserver();
			}
		}
		/// <summary>
		/// new interface menu
		/// </summary>
		private void OnGotInterfaceMenu()
		{
			_ObserverInterfaceMenu.Release();
			_ObserverInterfaceMenu = null;
			if (_ObsInterfaceMenuArray == null)
			{
				_ListManagerCB.OnListFatalError("ObsInterfaceMenuArray null");
				return;
			}

			_listActive = new TabPageListItemArray(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, _enDDAccess, enumListItemState.ListItemStateActive, _sCurrentLangID);
			if (_listActive != null)
			{
				_listActive.Initialize(_sInterfaceMenuId, new MenuMatchedItemArray(_ObsInterfaceMenuArray), null, _ObsMaxNbrMenu, this, _ciHdlInitListActive);
			}
			if (_ObsDefaultMenuArray != null)
			{
				OnGotAllBaseObserver();
			}
		}
		/// <summary>
		/// all initialization callbacks called
		/// do dimension checks
		/// </summary>
		private void OnGotAllBaseObserver()
		{
			if (_ObsMaxNbrMenu != _ObsInterfaceMenuArray.Count)
			{
				_ListManagerCB.OnListFatalError(String.Format("_ObsMaxNbrMenu({0})) != _ObsInterfaceMenuArray.Count({1})", _ObsMaxNbrMenu, _ObsInterfaceMenuArray.Count));
				return;
			}
			if (_ObsMaxNbrMenu < _ObsDefaultMenuArray.Count)
			{
				_ListManagerCB.OnListFatalError(String.Format("_ObsMaxNbrMenu({0})) < _ObsDefaultMenuArray.Count({1})", _ObsMaxNbrMenu, _ObsDefaultMenuArray.Count));
				return;
			}
			if (_ObsDefaultMenuArray.Count > _ObsMaxNbrMenu)
			{
				_ListManagerCB.OnListFatalError(String.Format("_ObsDefaultMenuArray.Count({0}) > _ObsMaxNbrMenu({1}))", _ObsDefaultMenuArray.Count, _ObsMaxNbrMenu));
				return;
			}
		}

		/// <summary>
		/// do update
		/// </summary>
		/// <param name="iVariable"></param>
		/// <param name="enObserver"></param>
		/// <param name="newValue"></param>
		public void DoUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			bool bHandled = true;
			switch (enObserver)
			{
				case (enumSDKStdAttributeObserver.enumSDKObserverAttrValue):
					{
						switch (iVariable)
						{
							case (_ciHdlInitMaxNbrMenu):
								if (_ObsMaxNbrMenu < 0)
								{
									_ObsMaxNbrMenu = Convert.ToInt32(newValue);
									OnGotMaxNbrMenu();
								}
								break;
							default:
								bHandled = false;
								break;
						}
					}
					break;
				case (enumSDKStdAttributeObserver.enumSDKObserverAttrAMXML):
					{
						switch (iVariable)
						{
							case (_ciHdlInitDefaultMenu):
								if (_ObsDefaultMenuArray == null)
								{
									_ObsDefaultMenuArray = new ObsMenuItemArray(newValue);
									OnGotDefaultMenu();
								}
								break;
							case (_ciHdlInitInterfaceMenu):
								if (_ObsInterfaceMenuArray == null)
								{
									_ObsInterfaceMenuArray = new ObsMenuItemArray(newValue);
									OnGotInterfaceMenu();
								}
								break;
							default:
								bHandled = false;
								break;
						}
					}
					break;
				default:
					{
						bHandled = false;
					}
					break;
			}
			if ((!bHandled) && (_ListManagerCB != null))
			{
				_ListManagerCB.OnListFatalError("TabPageList: OnUpdate unhandled(" + iVariable.ToString() + "," + enObserver.ToString() + ")(" + newValue.ToString() + ")");
			}
		}

		/// <summary>
		/// release all access to modules...
		/// </summary>
		public void OnRelease()
		{
			if (_ObserverDefaultMenu != null)
			{
				_ObserverDefaultMenu.Release();
				_ObserverDefaultMenu = null;
			}
			if (_ObserverInterfaceMenu != null)
			{
				_ObserverInterfaceMenu.Release();
				_ObserverInterfaceMenu = null;
			}
			if (_ObserverMaxNbrMenu != null)
			{
				_ObserverMaxNbrMenu.Release();
				_ObserverMaxNbrMenu = null;
			}

			if (_TabPageSelect!= null)
			{
				_TabPageSelect.buttonSortDown.Click -= new EventHandler(ButtonSortDown_Click);
				_TabPageSelect.buttonSortUp.Click -= new EventHandler(ButtonSortUp_Click);
				_TabPageSelect.buttonDel.Click -= new EventHandler(ButtonDel_Click);
				_TabPageSelect.buttonClear.Click -= new EventHandler(ButtonClear_Click);
				_TabPageSelect.buttonDefault.Click -= new EventHandler(ButtonDefault_Click);
				_TabPageSelect = null;
			}
			if (_ListView != null)
			{
				_ListView.DoubleClick -= new EventHandler(ListView_DoubleClick);
				_ListView.Click -= new EventHandler(ListView_Click);
				_ListView.GotFocus -= new EventHandler(ListView_GotFocus);
				_ListView.SelectedIndexChanged -= new EventHandler(_ListView_SelectedIndexChanged);
				_ListView = null;
			}

			if (_listActive != null)
			{
				_listActive.OnRelease();
				_listActive = null;
			}
			if (_listDefault != null)
			{
				_listDefault.OnRelease();
				_listDefault = null;
			}
			if (_listEdit != null)
			{
				_listEdit.OnRelease();
				_listEdit = null;
			}

			_ComponentManager = null;
			_SDKManager = null;
			_SDKStructureModule = null;
			_SDKLabelModule = null;
			_ListManagerCB = null;

			if (_ObsDefaultMenuArray != null)
			{
				_ObsDefaultMenuArray.Clear();
				_ObsDefaultMenuArray = null;
			}
			if (_ObsInterfaceMenuArray != null)
			{
				_ObsInterfaceMenuArray.Clear();
				_ObsInterfaceMenuArray = null;
			}
			_sActiveParameterStore = null;
			_IParameterSelectAccess = null;
		}

		/// <summary>
		/// disable add button
		/// </summary>
		private void SetAddButtonDisabled()
		{
			if ((_TabPageSelect != null) && (_ListView != null))
			{
				_TabPageSelect.SetButtonAddDisable();
			}
		}
		/// <summary>
		/// set add, delete, clear buttons
		/// </summary>
		private void SetAddDelClearButtons()
		{
			if ((_TabPageSelect != null) && (_ListView != null))
			{
				_TabPageSelect.SetButtonDelEnable(_ListView.SelectedItems.Count > 0);
				_TabPageSelect.SetButtonClearEnable((_listEdit != null) && (_listEdit.Count != 0));
				_TabPageSelect.SetButtonAddListHasSpace((_listEdit != null) && (!_listEdit.isFull));
			}
		}
		/// <summary>
		/// sort up and sort down buttons
		/// </summary>
		private void SetSortButtons()
		{
			bool sortUp = false;
			bool sortDown = false;
			if (ListElemSelected() && (_ListView != null))
			{
				if (_ListView.Items.Count > 1)
				{
					if (_ListView.SelectedItems[0].Index > 0)
					{
						sortUp = true;
					}
					if (_ListView.SelectedItems[0].Index + 1 < _ListView.Items.Count)
					{
						sortDown = true;
					}
				}
			}
			_TabPageSelect.buttonSortUp.Enabled = sortUp;
			_TabPageSelect.buttonSortDown.Enabled = sortDown;
		}

		/// <summary>
		/// set add, delete, clear and sort buttons
		/// </summary>
		private void SetButtons()
		{
			SetAddDelClearButtons();
			SetSortButtons();
		}

		/// <summary>
		/// add element to edit menu
		/// </summary>
		/// <param name="menuId"></param>
		/// <param name="curId"></param>
		public bool AddElementToEdit(enumSDKAccessType sdkAccessType, MenuMatchedItemArray initMenu, string menuInnerDoc, int idxStrucMenu, string menuId, string curId)
		{
			if ((_listEdit != null) && _listEdit.isInitialized && _listEdit.isFull == false && _ListView != null)
			{
				if (_listEdit.Contains(menuId, idxStrucMenu))
				{
					SetButtons();
					SetAddButtonDisabled();
					return (false);
				}

				TabPageListItem listItem = new TabPageListItem(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, sdkAccessType, initMenu, menuInnerDoc, idxStrucMenu, menuId, curId, enumListItemState.ListItemStateEdit, _sCurrentLangID);
				if (listItem != null)
				{
					listItem.Initialize(null);
					_listEdit.Add(listItem);
					ListViewItem viewItem = new ListViewItem(curId);
					viewItem.Tag = listItem;
					_ListView.Items.Add(viewItem);
					listItem.Viewer = viewItem;
				}
			}
			SetButtons();
			return !ListIsFull();
		}

		/// <summary>
		/// create element, to store active xp selection for Interface menu
		/// </summary>
		/// <param name="menuId"></param>
		/// <param name="curId"></param>
		public void AddElementToActive(enumSDKAccessType sdkAccessType, MenuMatchedItemArray initMenu, string menuInnerDoc, int idxStrucMenu, string menuId, string curId)
		{
			if ((_listActive != null) && _listActive.isInitialized && _listActive.isFull == false)
			{
				_listActive.Add(new TabPageListItem(_IParameterSelectAccess, _ComponentManager, _SDKManager, _SDKLabelModule, sdkAccessType, initMenu, menuInnerDoc, idxStrucMenu, menuId, curId, enumListItemState.ListItemStateActive, _sCurrentLangID));
			}
		}

		/// <summary>
		/// remove selected element from list
		/// </summary>
		public void RemoveSelectedElement()
		{
			if (ListElemSelected() && (_ListView != null) && (_listEdit != null))
			{
				int idx = _ListView.SelectedIndices[0];
				_listEdit[idx].OnRelease();
				_listEdit.RemoveAt(idx);
				_ListView.Items.RemoveAt(idx);
				SetButtons();

				if (_ListView.Items.Count <= idx)
				{
					idx = _ListView.Items.Count - 1;
				}
				if (idx >= 0)
				{
					_ListView.Items[idx].Selected = true;
				}
			}
		}

		/// <summary>
		/// remove all elements from list
		/// </summary>
		public void ClearAllElements()
		{
			if (_listEdit != null)
			{
				_listEdit.OnRelease();
			}
			if (_ListView != null)
			{
				_ListView.Items.Clear();
			}
			SetButtons();
		}

		public bool ListIsFull()
		{
			if (_listEdit == null)
			{
				return (true);
			}
			return (_listEdit.isFull);
		}
		/// <summary>
		/// true if a list element is selected
		/// </summary>
		public bool ListElemSelected()
		{
			return ((_ListView != null) && (_ListView.SelectedItems.Count > 0));
		}

		/// <summary>
		/// store active parameters
		/// </summary>
		private void StoreActiveParameters()
		{
			if (_ObsMaxNbrMenu > 0)
			{
				_sActiveParameterStore = new string[_ObsMaxNbrMenu];
				for (int i = 0; i < _ObsMaxNbrMenu; i++)
				{
					if (i < _listActive.Count)
					{
						_sActiveParameterStore[i] = _listActive[i].ActiveValueText;
					}
					else
					{
						_sActiveParameterStore[i] = "";
					}
				}
			}
		}

		/// <summary>
		/// copy active to edit
		/// </summary>
		public void CopyActiveToEdit()
		{
			if ((_listEdit != null) && (_listActive != null) && _listEdit.isInitialized && _listActive.isInitialized)
			{
				ClearAllElements();
				foreach (TabPageListItem tabPageListItem in _listActive)
				{
					if (AddElementToEdit(tabPageListItem.accessType, tabPageListItem.menuMatchedItems, tabPageListItem.menuInnerDoc, tabPageListItem.indexStrucMenu, tabPageListItem.menuId, tabPageListItem.currentId) == false)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// copy edit to active
		/// </summary>
		public void CopyEditToActive()
		{
			if ((_listEdit != null) && (_listActive != null) && _listEdit.isInitialized && _listActive.isInitialized)
			{
				_listActive.OnRelease();
				foreach (TabPageListItem tabPageListItem in _listEdit)
				{
					AddElementToActive(tabPageListItem.accessType, tabPageListItem.menuMatchedItems, tabPageListItem.menuInnerDoc, tabPageListItem.indexStrucMenu, tabPageListItem.menuId, tabPageListItem.currentId);
				}
			}
		}

		/// <summary>
		/// copy default to edit
		/// </summary>
		public void CopyDefaultToEdit()
		{
			if ((_listEdit != null) && (_listDefault != null) && _listEdit.isInitialized && _listDefault.isInitialized)
			{
				ClearAllElements();
				foreach (TabPageListItem tabPageListItem in _listDefault)
				{
					if (AddElementToEdit(tabPageListItem.accessType, tabPageListItem.menuMatchedItems, tabPageListItem.menuInnerDoc, tabPageListItem.indexStrucMenu, tabPageListItem.menuId, tabPageListItem.currentId) == false)
					{
						break;
					}
				}
			}
		}

		///////////////////////////////////////////////////////
		// UI event handling
		///////////////////////////////////////////////////////


		/// <summary>
		/// list view double click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListView_DoubleClick(object sender, EventArgs e)
		{
			RemoveSelectedElement();
			SetSortButtons();
		}

		/// <summary>
		/// list view click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListView_Click(object sender, EventArgs e)
		{
			SetButtons();
		}

		/// <summary>
		/// list view got focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListView_GotFocus(object sender, EventArgs e)
		{
			SetButtons();
		}

		/// <summary>
		/// list selection changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void _ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetButtons();
		}

		/// <summary>
		/// sort down button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ButtonSortDown_Click(object sender, EventArgs e)
		{
			if ((_listEdit != null) && (_ListView != null) && (_ListView.Items.Count > 1) && (ListElemSelected()))
			{
				ListView.SelectedIndexCollection selectedIdices = _ListView.SelectedIndices;
				if (selectedIdices.Count > 0)
				{
					int idx = selectedIdices[0];
					if (idx + 1 < _ListView.Items.Count)
					{
						// change list view
						ListViewItem viewItem = _ListView.Items[idx];
						_ListView.Items.RemoveAt(idx);
						if (idx + 1 >= _ListView.Items.Count)
						{
							_ListView.Items.Add(viewItem);
						}
						else
						{
							_ListView.Items.Insert(idx + 1, viewItem);
						}

						// change list edit
						TabPageListItem listItem = _listEdit[idx];
						_listEdit.RemoveAt(idx);
						if (idx + 1 >= _listEdit.Count)
						{
							_listEdit.Add(listItem);
						}
						else
						{
							_listEdit.Insert(idx + 1, listItem);
						}
					}
				}
			}
			_ListView.Select();
			SetSortButtons();
		}

		/// <summary>
		/// sort up button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ButtonSortUp_Click(object sender, EventArgs e)
		{
			if ((_listEdit != null) && (_ListView != null) && (_ListView.Items.Count > 1) && (ListElemSelected()))
			{
				ListView.SelectedIndexCollection selectedIdices = _ListView.SelectedIndices;
				if (selectedIdices.Count > 0)
				{
					int idx = selectedIdices[0];
					if (idx > 0)
					{
						// change list view
						ListViewItem viewItem = _ListView.Items[idx];
						_ListView.Items.RemoveAt(idx);
						_ListView.Items.Insert(idx - 1, viewItem);

						// change list edit
						TabPageListItem listItem = _listEdit[idx];
						_listEdit.RemoveAt(idx);
						_listEdit.Insert(idx - 1, listItem);
					}
				}
			}
			_ListView.Select();
			SetSortButtons();
		}

		/// <summary>
		/// remove display item from display list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ButtonDel_Click(object sender, EventArgs e)
		{
			RemoveSelectedElement();
			_ListView.Select();
			SetSortButtons();
		}

		/// <summary>
		/// remove all items from display list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ButtonClear_Click(object sender, EventArgs e)
		{
			ClearAllElements();
		}

		/// <summary>
		/// button to set default style
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ButtonDefault_Click(object sender, EventArgs e)
		{
			CopyDefaultToEdit();
			SetButtons();
		}

		/// <summary>
		/// validation handling ok button
		/// </summary>
		public void ExecuteOk()
		{
			if ((_listActive != null) && (_listEdit != null) && _listActive.isInitialized && _listEdit.isInitialized)
			{
				CopyEditToActive();
				WriteActiveToInterface();
			}
		}

		/// <summary>
		/// handling cancel button
		/// </summary>
		public void ExecuteCancel()
		{
			if ((_listActive != null) && (_listEdit != null) && _listActive.isInitialized && _listEdit.isInitialized)
			{
				CopyActiveToEdit();
				SetButtons();
			}
		}

		/// <summary>
		/// callback if label language changes
		/// </summary>
		/// <param name="strLangID"></param>
		public void OnLanguageIDChange(string strLangID)
		{
			_sCurrentLangID = strLangID;
			if (_listEdit != null)
			{
				_listEdit.OnLanguageIDChange(_sCurrentLangID);
			}
		}

		///////////////////////////////////////////////////////
		// CWGenericSDKModule methods
		///////////////////////////////////////////////////////

		/// <summary>
		/// Observer callback method
		/// </summary>
		/// <param name="iVariable"></param>
		/// <param name="enObserver"></param>
		/// <param name="newValue"></param>
		public void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, Object newValue)
		{
			if (_IParameterSelectAccess.InvokeRequiredSafe())
			{
				_IParameterSelectAccess.BeginInvoke(new UserControl.delUpdateAttribute(DoUpdate), new object[] { iVariable, enObserver, newValue });
			}
			else
			{
				DoUpdate(iVariable, enObserver, newValue);
			}
		}

		/// <summary>
		/// called if _ciHdlInitListActive initialized
		/// </summary>
		/// <param name="iHandle"></param>
		/// <param name="success"></param>
		public void OnInitialized(int iHandle, bool success)
		{
			if (iHandle == _ciHdlInitListActive)
			{
				StoreActiveParameters();
				CopyActiveToEdit();
				SetButtons();
			}
		}

	}
}
