/*
 * Matches structure menu entries against Obs menu rows, and parses the pipe-separated text that
 * names an active parameter. ObsMenuItemArray unpacks a two-dimensional array into rows of id,
 * flags and kind. MenuMatchedItemArray builds matchable entries from such rows, from
 * IStructureMenuItems, or as a copy of another array. NotUnique.StrucObsMenuMatch copies the
 * entries and pairs them with Obs rows by position when the counts agree, otherwise by id and then
 * by neighbour alignment. It rewrites ids and validity and returns how many changes it made.
 * StructureModule relays asynchronous results to a callback, tagged with its own handle.
 */
using System;
using System.Collections.Generic;
using System.Collections;			// SortedList
using System.Globalization;			// number format
using System.Text.RegularExpressions;	// Regular expressions
using STDGUITYPELIBLib;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using System.Runtime.InteropServices;	// ComVisible
using SDKSTRUCTURELib;

namespace GenericDynParamView
{
    public class ObsMenuItem
    {
        public string                       _Id;
        public enumMenuItemKind             _Kind;
        public bool                         _ReadOnly;
        public bool                         _Review;
        public bool                         _Hidden;
        public bool                         _Matched;			// just as work area
    }

    public class ObsMenuItemArray : ArrayList
    {
        private const int _UnknownItemType = -1;

        /// <summary>
        /// Returns null instead of throwing for an out-of-range index or an element that is not an
        /// ObsMenuItem. The setter does no such check.
        /// </summary>
        public ObsMenuItem this[int index]
        {
            get
            {
                if ((0 <= index) && (index < this.Count))
                {
                    object temp = base[index];
                    if (temp is ObsMenuItem)
                    {
                        return temp as ObsMenuItem;
                    }
                }
                return null;
            }
            set { base[index] = value; }
        }

        /// <summary>
        /// Expects a two-dimensional array whose second dimension runs exactly 0..2: column 0 holds
        /// the id, 1 the flags, 2 the item type. Any other shape leaves the list empty. A non-Array
        /// argument throws InvalidCastException.
        /// </summary>
        public ObsMenuItemArray(object obsMenuUpdate)
        {
            if (null != obsMenuUpdate)
            {
                Array menuData = (Array)obsMenuUpdate;
                if (    (null != menuData) && 
                        (2 == menuData.Rank) &&
                        (0 == menuData.GetLowerBound(1)) &&
                        (2 == menuData.GetUpperBound(1)))
                {
                    // Rows run from the first dimension's own lower bound, which need not be zero.
                    for (int i = menuData.GetLowerBound(0); i <= menuData.GetUpperBound(0) ; i++)
                    {
                        ObsMenuItem o = new ObsMenuItem();

                        int flags = 0;
                        int itemType = _UnknownItemType;
                        // A failed conversion stops the remaining ones. For example, if flags
                        // cannot be converted, flags stay 0 and the type stays -1, giving an
                        // unknown kind. If the id itself fails, _Id stays null.
                        try
                        {
                            o._Id = Convert.ToString(menuData.GetValue(i, 0));
                            flags = Convert.ToInt32(menuData.GetValue(i, 1));
                            itemType = Convert.ToInt32(menuData.GetValue(i, 2));
                        }
                        catch
                        {
                        }
                        // Flag bits: 1 is read-only, 2 is review, 4 is hidden. For example, flags
                        // 5 give read-only and hidden.
                        o._ReadOnly = (0 == (flags & 1)) ? false : true;
                        o._Review =   (0 == (flags & 2)) ? false : true;
                        o._Hidden =   (0 == (flags & 4)) ? false : true;

                        switch (itemType)
                        {
                            case 0:
                                o._Kind = enumMenuItemKind.MenuItemKind_Measure;
                                break;
                            case 1:
                                o._Kind = enumMenuItemKind.MenuItemKind_Intervention;
                                break;
                            case 2:
                                o._Kind = enumMenuItemKind.MenuItemKind_Timeslice;
                                break;
                            default:
                                // An unread or out-of-range type becomes -1 cast to the enum,
                                // which is not one of the three named kinds.
                                o._Kind = (enumMenuItemKind) _UnknownItemType;
                                break;
                        }
                        this.Add(o);
                    }
                }
            }
        }
    }

    /// <summary>
    /// One structure-side entry that the matcher may re-point to another id. _Changed records
    /// whether its id or validity was altered.
    /// </summary>
    public class MenuMatchedItem
    {
        public string _Id;			// maybe changed
        public bool _Changed;
        public bool _Matched;		// just as work area
        public bool _Valid;
        public bool _IsNotUnique;
        public int _NotUniqueIdx;
        public int _ObsMatchIdx;	// just as work area
        public MenuMatchedItem(string id, bool valid, bool IsNotUnique, int notUniqueIdx)
        {
            _Id = id;
            _Valid = valid;
            _IsNotUnique = IsNotUnique;
            _NotUniqueIdx = notUniqueIdx;
            _Changed = false;
            _Matched = false;
            // A negative value means no Obs row has been assigned. The matcher reads an index only
            // when it is 0 or more.
            _ObsMatchIdx = (int)-10000;
        }

        public void OnRelease()
        {
        }
    }

    public class MenuMatchedItemArray : ArrayList
    {
        /// <summary>
        /// Copies only id, validity and the not-unique data. _Changed, _Matched and _ObsMatchIdx
        /// start fresh, so the matcher's work state never carries over from the source.
        /// </summary>
        public MenuMatchedItemArray(MenuMatchedItemArray menuMatchedItems)
        {
            if (null != menuMatchedItems)
            {
                foreach (MenuMatchedItem m in menuMatchedItems)
                {
                    this.Add(new MenuMatchedItem(m._Id, m._Valid, m._IsNotUnique, m._NotUniqueIdx));
                }
            }
        }

        /// <summary>
        /// Every entry built from Obs rows starts valid.
        /// </summary>
        public MenuMatchedItemArray(ObsMenuItemArray menuItemArray)
        {
            if (null != menuItemArray)
            {
                int notUniqueIdx;
                bool isNotUnique;
                foreach (ObsMenuItem o in menuItemArray)
                {
                    notUniqueIdx = -1;
                    isNotUnique = NotUnique.IsNotUniqueIdx(o._Id, ref notUniqueIdx);
                    this.Add(new MenuMatchedItem(o._Id, true, isNotUnique, notUniqueIdx));
                }
            }
        }

        /// <summary>
        /// Only entries of the Measure kind start valid.
        /// </summary>
        public MenuMatchedItemArray(IStructureMenuItems smi)
        {
            if (null != smi)
            {
                int notUniqueIdx;
                bool isNotUnique;
                foreach (IStructureMenuItem m in smi)
                {
                    notUniqueIdx = -1;
                    isNotUnique = NotUnique.IsNotUniqueIdx(m.Name, ref notUniqueIdx);
                    this.Add(new MenuMatchedItem(m.Name, (enumMenuItemKind.MenuItemKind_Measure == m.Kind), isNotUnique, notUniqueIdx));
                }
            }
        }

        public MenuMatchedItem this[int index]
        {
            get
            {
                if ((0 <= index) && (index < this.Count))
                {
                    object temp = base[index];
                    if (temp is MenuMatchedItem)
                    {
                        return temp as MenuMatchedItem;
                    }
                }
                return null;
            }
            set { base[index] = value; }
        }

        /// <summary>
        /// Releases each entry, then empties the list.
        /// </summary>
        public void OnRelease()
        {
            foreach (MenuMatchedItem m in this)
            {
                m.OnRelease();
            }
            this.Clear();
        }
    }

    public class NotUnique
    {
        /// <summary>
        /// True when the id starts with "__" followed by a digit. "__3abc" gives true; "__x" and
        /// "__" give false. A null id throws.
        /// </summary>
        public static bool IsNotUnique(string id)
        {
            if (!id.StartsWith("__") || id.Length <= 2)
            {	// there have to be a prefix "__".
                return false;
            }
            id = id.Substring(2, 1);
            if (String.CompareOrdinal(id, "0") < 0)
            {	// 1st digit has to be >= 0
                return false;
            }
            if (String.CompareOrdinal(id, "9") > 0)
            {	// 1st digit has to be <= 9
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the run of digits after "__" into idx. For "__12ab", the scan stops at i = 4 on
        /// "a", and Substring(2, 2) gives 12. When false is returned, idx keeps its incoming value.
        /// </summary>
        public static bool IsNotUniqueIdx(string id, ref int idx)
        {
            bool ret = false;
            if (IsNotUnique(id))
            {	// there have to be a prefix "__".
                // The appended sentinel stops the digit scan at the string's end. "__5" becomes
                // "__5x", so the scan halts on "x" instead of running past the end.
                id += "x";
                int i = 3;
                string c = id.Substring(i, 1);
                while ((0 <= String.CompareOrdinal(c, "0")) && (0 >= String.CompareOrdinal(c, "9")))
                {
                    i++;
                    c = id.Substring(i, 1);
                }
                // Now i-2 is index of non-digit character.
                // 1 digit: i is 3
                // 2 digits: i is 4
                // etc.
                ret = true;
                try
                {
                    // A digit run too long for an int throws here, and the id is then reported as
                    // not unique.
                    idx = Convert.ToInt32(id.Substring(2, i - 2));
                }
                catch
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the number of changes and sets menuMatched to a changed copy of
        /// initMatchedItems, which itself stays untouched. If either input is null, menuMatched is
        /// null and 0 is returned. Equal counts pair entries by position. Otherwise, unique ids are
        /// matched by name first, then not-unique entries are placed by aligning with matched
        /// neighbours. Finally, every valid entry left unmatched is invalidated.
        /// </summary>
        public static int StrucObsMenuMatch(MenuMatchedItemArray initMatchedItems, ObsMenuItemArray obsMenu, out MenuMatchedItemArray menuMatched)
        {
            menuMatched = null;
            int changeCount = (int)0;

            if ((null != initMatchedItems) && (null != obsMenu))
            {
                menuMatched = new MenuMatchedItemArray(initMatchedItems);

                if (initMatchedItems.Count == obsMenu.Count)
                {
                    int i = 0;
                    foreach (MenuMatchedItem m in menuMatched)
                    {
                        ObsMenuItem o = obsMenu[i];
                        if ((null != m) && (null != o))
                        {
                            // A not-unique entry takes the Obs row's id. For example, a valid
                            // "__2" facing a visible row "Speed" becomes "Speed", which adds one
                            // change. An empty or hidden row invalidates the entry instead.
                            if (m._IsNotUnique)
                            {
                                if ((0 == o._Id.Length) || (o._Hidden))
                                {
                                    if (m._Valid)
                                    {
                                        m._Valid = false;
                                        m._Changed = true;
                                        changeCount++;
                                    }
                                }
                                else if (o._Id != m._Id)
                                {
                                    m._Id = o._Id;
                                    m._Valid = true;
                                    m._Changed = true;
                                    changeCount++;
                                }
                                else if (! m._Valid)
                                {
                                    m._Valid = true;
                                    m._Changed = true;
                                    changeCount++;
                                }
                            }
                            else
                            {
                                // A unique entry keeps its id and only follows visibility. The two
                                // flags are equal exactly when they disagree, as with a hidden row
                                // and a valid entry, or a visible row and an invalid entry.
                                if (o._Hidden == m._Valid)
                                {
                                    m._Valid = ! o._Hidden;
                                    m._Changed = true;
                                    changeCount++;
                                }
                            }
                            // Marking every paired entry keeps the final sweep from invalidating
                            // it.
                            m._Matched = true;
                            i++;
                        }
                    }
                }
                else
                {   // id items don't match exactly.

                    // Direct match by id
                    foreach (ObsMenuItem o in obsMenu)
                    {
                        // Clears work flags possibly left set by an earlier call on the same rows.
                        o._Matched = false;
                    }

                    // The second pass stops as soon as this reaches zero. Only the first pass
                    // decrements it.
                    int nbrNotMatchedObs = obsMenu.Count;

                    int idxObsMenu = 0;
                    // First pass: each Obs row claims at most the first unmatched unique entry
                    // with the identical id.
                    foreach (ObsMenuItem o in obsMenu)
                    {
                        foreach (MenuMatchedItem m in menuMatched)
                        {   // maybe find unmatched item but with identical name
                            if ((null != o) && (null != m))
                            {
                                if ((! m._IsNotUnique) && (! m._Matched) && (m._Id == o._Id))
                                { // and m is not a candidate type
                                    // The row position is stored so the second pass can align
                                    // not-unique entries relative to this one.
                                    m._ObsMatchIdx = idxObsMenu;
                                    m._Matched = true;
                                    o._Matched = true;
                                    if (o._Hidden == m._Valid)
                                    {
                                        m._Valid = ! o._Hidden;
                                        m._Changed = true;
                                        changeCount++;
                                    }

                                    nbrNotMatchedObs--;
                                    break;
                                }
                            }
                        }
                        idxObsMenu++;
                    }

                    int prevMatchedObsIdx = -1;
                    int prevMatchedStrucIdx = -1;

                    // Second pass: walks the entries in order and assigns each unmatched
                    // not-unique entry to a free Obs row.
                    for (int i_menuMatch = (int)0;
                         (i_menuMatch < menuMatched.Count) && (0 < nbrNotMatchedObs);
                         i_menuMatch++)
                    {
                        MenuMatchedItem m = menuMatched[i_menuMatch];
                        if (null != m)
                        {
                            // The most recent matched entry becomes the anchor for the offset
                            // below.
                            if (m._Matched)
                            {
                                prevMatchedObsIdx = m._ObsMatchIdx;
                                prevMatchedStrucIdx = i_menuMatch;
                            }

                            if (m._IsNotUnique && (! m._Matched))
                            {
                                // possible match
                                int idxObs;

                                // first: center it (align between prev and next matched sim and struct)
                                idxObs = -1;

                                if (0 <= prevMatchedObsIdx)
                                {
                                    // Keeps the same distance as the anchor. If entry 4 matched
                                    // row 6, entry 7 is tried at row 9. This is dropped when the
                                    // row is out of range or already taken.
                                    idxObs = prevMatchedObsIdx + (i_menuMatch - prevMatchedStrucIdx);
                                    if ((idxObs < 0) || (idxObs >= obsMenu.Count))
                                    {
                                        idxObs = -1;
                                    }
                                    else
                                    {
                                        ObsMenuItem obsItem = obsMenu[idxObs];
                                        if ((null != obsItem) && obsItem._Matched)
                                        {   // found but taken
                                            idxObs = -1;
                                        }
                                    }
                                }

                                // Otherwise, projects back from the next entry that has a row. If
                                // entry 10 sits at row 12, entry 7 tries row 9. Only that first
                                // such entry is consulted, and a taken or out-of-range row ends
                                // the search.
                                for (int i = (int)i_menuMatch + 1; (0 > idxObs) && (i < menuMatched.Count); i++)
                                {
                                    MenuMatchedItem mNext = menuMatched[i];
                                    if ((null != mNext) && (0 <= mNext._ObsMatchIdx))
                                    {
                                        idxObs = mNext._ObsMatchIdx + (i_menuMatch - i);
                                        if ((idxObs < 0) || (idxObs >= obsMenu.Count))
                                        {
                                            idxObs = -1;
                                            break;
                                        }

                                        ObsMenuItem obsItem = obsMenu[idxObs];
                                        if ((null != obsItem) && (! obsItem._Matched))
                                        {   // found and not taken
                                            break;
                                        }
                                        else
                                        {   // already taken => break the loop
                                            idxObs = -1;
                                            break;
                                        }
                                    }
                                }

                                // second: search unmatched and not unique from start.
                                if (0 > idxObs)
                                {
                                    // Last resort: the first Obs row not yet matched, counted from
                                    // the start.
                                    int j = (int)0;
                                    foreach (ObsMenuItem o in obsMenu)
                                    {
                                        if ((null != o) && (! o._Matched))
                                        {
                                            idxObs = j;
                                            break;
                                        }
                                        j++;
                                    }
                                }

                                // third: take the new found Obs-Item, direct and infected by same notUniqueIndex
                                if ((0 <= idxObs) && (idxObs < obsMenu.Count))
                                {
                                    // The chosen row's id and visibility are copied into the
                                    // entry, which then becomes the new anchor.
                                    ObsMenuItem obsMatched = obsMenu[idxObs];
                                    if (null != obsMatched)
                                    {
                                        obsMatched._Matched = true;
                                        m._ObsMatchIdx = idxObs;
                                        m._Id = obsMatched._Id;
                                        m._Valid = ! obsMatched._Hidden;
                                        m._Changed = true;
                                        m._Matched = true;
                                        changeCount++;
                                        prevMatchedObsIdx = idxObs;
                                        prevMatchedStrucIdx = i_menuMatch;

                                        // Every other still-unmatched entry with the same
                                        // not-unique number gets the same id but is marked
                                        // invalid, and each one counts as a change.
                                        int notuniqIdx = m._NotUniqueIdx;
                                        foreach (MenuMatchedItem x in menuMatched)
                                        {
                                            if ((null != x) && (x._NotUniqueIdx == notuniqIdx) && ! x._Matched)
                                            {
                                                changeCount++;
                                                x._Id = obsMatched._Id;
                                                x._Valid = false;
                                                x._Changed = true;
                                                x._Matched = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // now check changes from old parameter interface items
                // maybe changed to new param.
                foreach (MenuMatchedItem m in menuMatched)
                {
                    // An entry that found no row, for example because its id is missing from the
                    // Obs menu, becomes invalid if it was valid.
                    if ((null != m) && (! m._Matched))
                    {
                        if (m._Valid)
                        {
                            changeCount++;
                            m._Changed = true;
                            m._Valid = false;
                        }
                    }
                }
            }
            return changeCount;
        }
    }

    public class ParamInterfaceHelper
    {
        private const int		ciNbrOfActiveParElements	= (int)5;
        private const string	csActiveParElementsSeparator= "|";
        private const int		ciIdxActiveParElemModule	= (int)0;
        private const int		ciIdxActiveParElemMenu		= (int)1;
        private const int		ciIdxActiveParElemParam		= (int)2;
        private const int		ciIdxActiveParElemIndex		= (int)3;
        private const int		ciIdxActiveParElemAccess	= (int)4;

        /// <summary>
        /// Expects exactly five non-empty fields separated by "|": module, menu, parameter id,
        /// index and access. For "Mod|Menu|Par|2|Online" it returns true with index 2 and online
        /// access. On failure, the outputs keep the initial values set below.
        /// </summary>
        public bool ParseActiveVarValue (string					interfaceValueText, 
										 out string				strModuleId,
										 out string				strMenuId,
										 out string				strCurId,
										 out int				iIdxStrucMenu,
										 out enumSDKAccessType	enDDAccess)
		{
			bool ret = false;

			// init output
			strModuleId = null;
			strMenuId = null;
			strCurId = null;
			iIdxStrucMenu = 0;
			// -1 is not a named access type and marks an unparsed value.
			enDDAccess = (enumSDKAccessType)(-1);
			if (null != interfaceValueText)
			{	// The delimiter between module name, interface name and menu id is '|' (csActiveParElementsSeparator).
                string[] activeVarValueElements = interfaceValueText.Split(csActiveParElementsSeparator.ToCharArray());
				// The upper bound plus one is the field count, so exactly four separators are
				// required.
				ret = (ciNbrOfActiveParElements == ((int)activeVarValueElements.GetUpperBound(0) + 1));
				for (int i = 0; ret && (i < ciNbrOfActiveParElements); i++)
				{
					if ((null == activeVarValueElements[i]) || (activeVarValueElements[i].Length < 1))
					{
						ret = false;
					}
				}
				if (ret)
				{
					// Access matching ignores case, so "Online" and "ONLINE" are both accepted.
					string strAccess = activeVarValueElements[4].ToLower();
					if (("online" != strAccess) && ("offline" != strAccess))
					{
						ret = false;
					}
					else
					{
						strModuleId = activeVarValueElements[0];
						strMenuId = activeVarValueElements[1];
						strCurId = activeVarValueElements[2];
						try
						{
							// A non-numeric index leaves 0 but does not fail the parse.
							// "M|N|P|x|offline" returns true with index 0.
							iIdxStrucMenu = Convert.ToInt32(activeVarValueElements[3]);
						}
						catch
						{}
						if ("online" == strAccess)
						{
							enDDAccess = enumSDKAccessType.SDKACCESS_Online;
						}
						else
						{
							// Offline text maps to SDKACCESS_OfflineOn.
							enDDAccess = enumSDKAccessType.SDKACCESS_OfflineOn;
						}
					}
				}
			}
			return ret;
		}
	}

    /// <summary>
    /// Hands the base a zero id and no callback, and keeps its own callback and handle for relaying
    /// results.
    /// </summary>
    [ComVisible(false)]
    public class StructureModule : CWBaseAsyncStatus
	{
		private IXPAsyncStatusCallback	_callBack;
		private int						_handle;
		
		public StructureModule(IXPAsyncStatusCallback callBack, int handle) : base((int)0, (IXPAsyncStatusCallback)null)
		{
			_callBack = callBack;
			_handle = handle;
		}

		/// <summary>
		/// The callback reference is dropped before the base releases.
		/// </summary>
		public override void Release()
		{
			_callBack = null;
			base.Release();
		}

		/// <summary>
		/// Reports _handle to the stored callback in place of the AsyncObjectID received here.
		/// </summary>
		protected override void OnAsyncResult(int AsyncObjectID, object Value, bool bSuccess)
		{
			_callBack.OnAsyncResult(_handle, Value, bSuccess);
		}
	}
}
