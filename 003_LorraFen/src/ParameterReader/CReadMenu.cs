using System;
using System.Runtime.InteropServices;
using SDKSTRUCTURELib;
using SDKTYPELIBLib;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace LorraFen.ParameterReader
{
	/// <summary>
	/// Summary description for CReadMenu.
	/// </summary>
	[ComVisible(false)] 
	public class CReadMenu: CReadItem
	{
		/// <summary>
		/// to guarantee correct receive attribut
		/// </summary>
		public enum MENUSTARTSTATE
		{
			MENUSTARTSTATE_INIT,
			MENUSTARTSTATE_VALIDITY,
			MENUSTARTSTATE_ITEMS,
			MENUSTARTSTATE_CHILDREN
		}

		#region constantes
		/// <summary>
		/// The menu's inner XML is wrapped in a MENU_DEC element so it parses as one document; each
		/// direct child holds an optional LABEL_REF attribute.
		/// </summary>
		const string _csXML_LABEL_REF		= "LABEL_REF";
		const string _csXML_MENU_OPEN_TAG	= "<MENU_DEC>";
		const string _csXML_MENU_CLOSE_TAG	= "</MENU_DEC>";
		const string _csXML_MENU_SELECT	= "//MENU_DEC/*";
		#endregion constantes

		#region variables
		/// <summary>
		/// as well a menu and a parameter could start after menu validity
		/// update without menu item, this to control stage
		/// </summary>
		private ArrayList _Children = null;
		/// <summary>
		/// Ordered stages: INIT, then VALIDITY while waiting for the menu's validity, ITEMS while
		/// waiting for its item list, and CHILDREN once the children are being read.
		/// </summary>
		private MENUSTARTSTATE _enMenuStartState = MENUSTARTSTATE.MENUSTARTSTATE_INIT;

		/// <summary>
		/// control when menu is ready to work
		/// </summary>
		private bool _bGotLabel = false;
		private bool _bGotMenuItemsExtUpdate = false;
		private CMenuMatchedItemArray _MenuMatchedItemsInit	= null;
		#endregion variables

		#region constructor/destructor
		public CReadMenu(string sMenuId, CWorkingInfo workInfo, CPRQueue cprQueue)
		{
			ItemId				= sMenuId;
			LabelRef			= null;
			WorkInfo			= workInfo;
			Queue				= cprQueue;
			// A menu built from an id only is the root, so its menu validity counts as known and
			// true.
			SetRootMenuItem();
		}

		public CReadMenu(IStructureModule strucModule, IStructureMenu strucMenu, string sMenuId, 
			CWorkingInfo workInfo, string sModuleId, bool bWorkingItem, CPRQueue cprQueue)
		{
			ItemId				= sMenuId;
			LabelRef			= null;
			WorkInfo			= workInfo;
			ModuleId			= sModuleId;
			WorkingItem			= bWorkingItem;
			Queue				= cprQueue;
			if(strucModule != null && strucMenu != null)
			{
				IStructureMenuItems menuItems		= strucMenu.MenuItems;
				_MenuMatchedItemsInit	= new CMenuMatchedItemArray(menuItems);
				// i follows the position in menuItems so it lines up with the LABEL_REF list,
				// which has one entry per child element, including skipped ones.
				int i		= -1;
				ArrayList labelRefList	= ParseLabelRefs(strucMenu.InnerDoc());
				foreach (IStructureMenuItem menuItem in menuItems)
				{
					++i;
					if(_bAborted)
					{
						break;
					}
					string sKid				= menuItem.Name;
					enumMenuItemKind eKind	= menuItem.Kind;
					switch(eKind)
					{
						case enumMenuItemKind.SDK_menuitemkind_unknown:
						case enumMenuItemKind.SDK_menuitemkind_menuref:
							continue;
						case enumMenuItemKind.SDK_menuitemkind_menu:
							IStructureMenu tempMenu			= strucModule.GetMenu(sKid);
							Add(new CReadMenu(strucModule, tempMenu, sKid, 
								workInfo, ModuleId, true, Queue));
							continue;
						case enumMenuItemKind.SDK_menuitemkind_parameter:
							break;
						default:
							Debug.Assert(false);
							continue;

					}
					string labelRef				= null;
					if(labelRefList != null)
					{
						labelRef				= (string)labelRefList[i];
					}
					Add(new CReadParameter(sKid, workInfo, ModuleId, labelRef, Queue));
				}
	
				// A menu that is not a working item never gets menu validity updates, so it and
				// its direct children are marked as valid at once.
				if(!WorkingItem)
				{
					// will always be true for include menu
					// second situation for empty menues
					SetRootMenuItem();
					if(_Children != null)
					{
						foreach(object oKid in _Children)
						{
							CReadItem kid		= oKid as CReadItem;
							if(kid != null)
							{
								kid.SetRootMenuItem();
							}
						}
					}
				}
			}
		}
		public void Add(CReadItem readItem)
		{	
			CheckDisposedStateThrowException();
			
            if(_Children == null)
			{
				_Children = new ArrayList();
			}
            _Children.Add(readItem);
			// Parent is set after the child joins the list; the Parent setter keeps it only when
			// this menu is a working item.
			readItem.Parent = this;
			readItem.OnDone += new CReadItem.DelOnDone(ReadItem_OnDone); 
			readItem.OnProgress += new CReadItem.DelOnProgress(ReadItem_OnProgress);
		}

		public override void Dispose()
		{
			if(!_bDisposed) 
			{
				if(_Children != null)
				{
					foreach (object oKid in _Children)
					{
						CReadItem kid		= oKid as CReadItem;
						if(kid != null)
						{
							kid.Dispose();
						}
					}

					_Children.Clear();
					_Children = null;
				}
				base.Dispose();
			}
		}
		#endregion constructor/destructor

		#region read 
		public override void StartObserver()
		{
			CheckDisposedStateThrowException();
			// A working menu waits for its own validity first; any other menu starts all of its
			// children directly.
			if(WorkingItem)
			{
				_enMenuStartState	= MENUSTARTSTATE.MENUSTARTSTATE_VALIDITY;
				StartObserverBase();
			}
			else
			{
				_enMenuStartState	= MENUSTARTSTATE.MENUSTARTSTATE_CHILDREN;
				if(_Children != null)
				{
					foreach (object oKid in _Children)
					{
						if(_bAborted)
						{
							break;
						}
						CReadItem kid	= oKid as CReadItem;
						if(kid != null)
						{
							kid.StartObserver();
						}
					}
				}
			}
			CheckDone();
		}

		public override void Update(enumSDKStdAttributeObserver enObserver, object newValue)
		{
			CheckDisposedStateThrowException();
			if(!_bAborted)
			{
				switch(enObserver)
				{
					case enumSDKStdAttributeObserver.SDK_std_attrobs_menueitemsext:
						GotMenuItemsExtUpdate(newValue);
						break;
					default:
						Debug.Assert(false);
						break;
				}
			}
		}
		#endregion read

		#region internal
		protected override void UpdateActive()
		{
			Active						= Validity;
			// The item list is requested only once, on the first valid update in the VALIDITY
			// stage; entering the menu comes first so the device reports items for this menu's
			// context.
			if(Validity && _enMenuStartState == MENUSTARTSTATE.MENUSTARTSTATE_VALIDITY)
			{
				_enMenuStartState	= MENUSTARTSTATE.MENUSTARTSTATE_ITEMS;
				if(!_bAborted)
				{
					StartMenu();
					AddAttributeObserver(enumSDKStdAttributeObserver.SDK_std_attrobs_menueitemsext);
				}
			}
			CheckDone();
		}
		
		private void GotMenuItemsExtUpdate(object newValue)
		{
			// The previous stage is kept so the first item list, received in ITEMS, handles every
			// child, while later lists handle only children whose validity changed.
			MENUSTARTSTATE enStart	= _enMenuStartState;
			_enMenuStartState		= MENUSTARTSTATE.MENUSTARTSTATE_CHILDREN;
			if(!_bAborted)
			{
				CObsMenuItemArray menuItemsObsArray	= new CObsMenuItemArray(newValue);
				if(menuItemsObsArray.Count > 0)
				{
					CMenuMatchedItemArray menuMatchedItemsForUpdate;
					CNotUnique.StrucObsMenuMatch(_MenuMatchedItemsInit, menuItemsObsArray, out menuMatchedItemsForUpdate);
					if(menuMatchedItemsForUpdate != null)
					{
						for(int i=0; i< menuMatchedItemsForUpdate.Count; ++i)
						{
							CMenuMatchedItem matchedItem	= menuMatchedItemsForUpdate[i];
							// Children are matched to items by position; a different id at the
							// same index restarts that parameter's observer with the new id.
							if(matchedItem._sItemId != ((CReadItem)_Children[i]).ItemId)
							{
								CReadParameter param		= _Children[i] as CReadParameter;
								param.RestartObserver(matchedItem._sItemId);
							}

							bool b = ((CReadItem)_Children[i]).MenuValidity;
							((CReadItem)_Children[i]).GotMenuValidityUpdate(matchedItem._bValid);
							if(enStart == MENUSTARTSTATE.MENUSTARTSTATE_ITEMS || //dirty: this allows the first time
								matchedItem._bValid	!= b)
							{
								// A newly valid menu is reset and read again; a parameter is
								// always restarted, and an invalid menu is finished as invalid.
								if(matchedItem._bValid || _Children[i] is CReadParameter)
								{
									if(_Children[i] is CReadMenu)
									{
										((CReadMenu)_Children[i]).ResetUpdateMembers();
									}
									else
									{
										((CReadParameter)_Children[i]).RestartObserver(matchedItem._sItemId);
									}
									((CReadItem)_Children[i]).GotMenuValidityUpdate(matchedItem._bValid);

									// Cleared because a restarted child is no longer finished, so
									// this menu cannot be done yet.
									Done				= false;
									if(_Children[i] is CReadMenu)
									{
										((CReadMenu)_Children[i]).StartObserver();
									}
								}
								else
								{
									((CReadItem)_Children[i]).SetItemInvalid();
								}
							}	
						}
					}
				}
				else
				{
					// An empty item list means no child is available, so all of them are finished
					// as invalid.
					for(int i=0; _Children != null && i< _Children.Count; ++i)
					{
						((CReadItem)_Children[i]).SetItemInvalid();
					}
				}
				// Submenus are in neither item list, so the first list starts them here, as valid.
				if(_Children != null)
				{
					foreach(object oKid in _Children)
					{
						if(enStart == MENUSTARTSTATE.MENUSTARTSTATE_ITEMS && menuItemsObsArray.Count > 0 && oKid is CReadMenu)
						{
							((CReadMenu)oKid).GotMenuValidityUpdate(true);
							((CReadMenu)oKid).StartObserver();
						}
					}
				}

				_bGotMenuItemsExtUpdate		= true;
				CheckDone();
			}
		}

		protected override void ResetUpdateMembers()
		{
			_bGotMenuItemsExtUpdate		= false;
			_bGotLabel					= false;
			_bGotMenuItemsExtUpdate		= false;
			_enMenuStartState			= MENUSTARTSTATE.MENUSTARTSTATE_INIT;
			base.ResetUpdateMembers();
		}

		private void CheckDone()
		{
			CheckDisposedStateThrowException();
			// A working menu is done once it has its label, its validity, and either its item list
			// or an invalid result; a non-working menu checks each time until done. Children are waited on
			// only when the menu is valid or non-working.
			if(!Done && ((_bGotLabel && GotValidityUpdate && (_bGotMenuItemsExtUpdate || !Validity)) || !WorkingItem))
			{
				bool bDone	= true;
				if(_Children != null)
				{
					if(Validity || !WorkingItem)
					{
						foreach (object oKid in _Children)
						{
							CReadItem kid	= oKid as CReadItem;
							if(kid != null && !kid.Done)
							{
								bDone		= false;
								break;
							}
						}
					}
				}
				if(bDone)
				{
					Done	= true;
					RaiseOnProgress();
					RaiseOnDone();
				}
			}
		}

		protected override void GotLabelText()
		{
			CheckDisposedStateThrowException();
			_bGotLabel		= true;
			CheckDone();
		}
		#endregion internal

		#region events from children
		private void ReadItem_OnDone()
		{
			CheckDisposedStateThrowException();
			CheckDone();
		}
		
        private void ReadItem_OnProgress(int iNbrProcessed)
		{
			CheckDisposedStateThrowException();
			RaiseOnProgress(iNbrProcessed);
		}
		#endregion events from children

		#region used by document printer
		public bool HasChildren
		{
			get
			{
				CheckDisposedStateThrowException();
				return _Children != null && _Children.Count > 0;
			}
		}

		public ArrayList Children
		{
			get
			{
				CheckDisposedStateThrowException();
				if(!HasChildren)
				{
					return null;
				}
				return _Children;
			}
		}
		#endregion used by document printer

		#region used for progress bar
		/// <summary>
		/// overloaded from CReadItem
		/// </summary>
		/// <returns></returns>
		public override int NumberOfItems()
		{
			// Counted once and cached: one for the menu itself plus the total of all children, for
			// example a menu with 2 parameters and a submenu holding 3 gives 1 + 2 + (1 + 3) = 7.
			if(_iNumberOfItems == 0)
			{
				_iNumberOfItems = 1;

				if(_Children != null)
				{
					foreach (object oKid in _Children)
					{
						CReadItem kid	= oKid as CReadItem;
						if(kid != null)
						{
							_iNumberOfItems	+= kid.NumberOfItems();
						}
					}
				}
			}
			return _iNumberOfItems;
		}

		public override void Abort()
		{
			base.Abort();
			if(_Children != null)
			{
				foreach (object item in _Children)
				{
					CReadItem kid	= item as CReadItem;
					if(kid != null)
					{
						kid.Abort();
					}
				}
			}
		}
		#endregion used for progress bar

		#region help methods
		private ArrayList ParseLabelRefs(string menuInnerXml)
		{
			ArrayList labelRefList	= null;
			// Searched from index 1 onward, so a match at position 0 is not counted; without
			// LABEL_REF the result is null and parameters get no label reference.
			if(menuInnerXml != null && menuInnerXml.IndexOf(_csXML_LABEL_REF) > 0)
			{
				XmlDocument doc		= new XmlDocument();
				doc.XmlResolver		= null;
				doc.LoadXml(_csXML_MENU_OPEN_TAG+menuInnerXml+_csXML_MENU_CLOSE_TAG);
				XmlNodeList nodeList	= doc.SelectNodes(_csXML_MENU_SELECT);
				if(nodeList != null)
				{
					labelRefList		= new ArrayList();
					foreach(XmlNode node in nodeList)
					{
						if(node.Attributes[_csXML_LABEL_REF] != null)
						{
							labelRefList.Add(node.Attributes[_csXML_LABEL_REF].InnerXml);
						}
						else
						{
							labelRefList.Add(null);
						}
					}
				}
			}
			return labelRefList;
		}
		#endregion help methods
	}

}
