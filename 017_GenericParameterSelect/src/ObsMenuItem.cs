/*
 * Turns a two-dimensional array of observer menu rows into typed ObsMenuItem objects. Each row
 * holds an id in column 0, an attribute bit mask in column 1 and a kind code in column 2. The
 * array constructor decodes them, and the typed indexer returns null instead of throwing on a bad
 * index.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using SDKSTRUCTURELib;

namespace GenericParameterSelect
{
    [ComVisible(false)]
    public class ObsMenuItem
    {
        public string _Id;
        public enumMenuItemKind _Kind;
        public bool _ReadOnly;
        public bool _Review;
        public bool _Hidden;
        /// <summary>
        /// Not set from the input; the menu matching code clears and sets it while pairing observer
        /// rows with menu entries.
        /// </summary>
        public bool _Matched;

        public ObsMenuItem()
        {
        }
    }

    [ComVisible(false)]
    public class ObsMenuItemArray : ArrayList
    {
        public new ObsMenuItem this[int index]
        {
            set
            {
                base[index] = value;
            }
            get
            {
                // Out-of-range or non-ObsMenuItem entries yield null, so callers test for null.
                // The setter still uses the base indexer and throws on a bad index.
                if (index >= 0 && index < Count)
                {
                    object item = base[index];
                    if (item is ObsMenuItem)
                        return (ObsMenuItem)item;
                }
                return null;
            }
        }

        public ObsMenuItemArray(object obsMenuUpdate)
        {
            if (obsMenuUpdate != null)
            {
                // A non-null argument that is not an Array throws InvalidCastException at this
                // cast. An array with the wrong shape leaves the list empty.
                Array initObsMenuUpdate = (Array)obsMenuUpdate;
                if (initObsMenuUpdate != null && initObsMenuUpdate.Rank == 2 && initObsMenuUpdate.GetLowerBound(1) == 0 && initObsMenuUpdate.GetUpperBound(1) == 2)
                {
                    for (int i = initObsMenuUpdate.GetLowerBound(0); i <= initObsMenuUpdate.GetUpperBound(0); i++)
                    {
                        ObsMenuItem itemAdd = new ObsMenuItem();
                        itemAdd._Id = Convert.ToString(initObsMenuUpdate.GetValue(i, 0));
                        int atl = Convert.ToInt32(initObsMenuUpdate.GetValue(i, 1));
                        // Example: a mask of 5 sets _ReadOnly and _Hidden and leaves _Review
                        // false.
                        itemAdd._ReadOnly = ((atl & (1 << 0)) != 0);
                        itemAdd._Review = ((atl & (1 << 1)) != 0);
                        itemAdd._Hidden = ((atl & (1 << 2)) != 0);
                        switch (Convert.ToInt32(initObsMenuUpdate.GetValue(i, 2)))
                        {
                            case 0: //SDKSTRUCTURELib.enumMenuItemKind.enSO_ITEM_VARIABLE
                                itemAdd._Kind = SDKSTRUCTURELib.enumMenuItemKind.enSO_ITEM_VARIABLE;
                                break;
                            case 1: //SDKSTRUCTURELib.enumMenuItemKind.enSO_ITEM_MENU
                                itemAdd._Kind = SDKSTRUCTURELib.enumMenuItemKind.enSO_ITEM_MENU;
                                break;
                            case 2: //SDKSTRUCTURELib.enumMenuItemKind.enSO_ITEM_STATUS
                                itemAdd._Kind = SDKSTRUCTURELib.enumMenuItemKind.enSO_ITEM_STATUS;
                                break;
                            // Any kind code other than 0, 1 or 2 maps to enSO_NA.
                            default:
                                itemAdd._Kind = SDKSTRUCTURELib.enumMenuItemKind.enSO_NA;
                                break;
                        }
                        Add(itemAdd);
                    }
                }
            }
        }
    }
}
