using System;
using System.Collections;
using System.Text.RegularExpressions;

using SDKSTRUCTURELib;


namespace LorraFen.ParameterReader
{
    /// <summary>
    /// Class for saving localisation information about single menu item.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public class CMenuMatchedItem
    {
        // Saved Information about item in Structure menu.
        public string _sItemId;         // Item ientification.
        public bool   _bChanged;        // Information if sItemId or _bValid information was changed.
        public bool   _bMatched;        // Information if item in OBS menu was matched.
        public bool   _bValid;          // Information about item in structure menu validity.

        /// <summary>
        /// Set only when the id is "__" followed by at least one digit; the matcher may later
        /// replace _sItemId with the id found in the OBS menu.
        /// </summary>
        public bool   _bIsNotUnique;    // Information if item ID is not unique identifier - it means it starts
                                        // with "__". But that doesn't stand for final desicion about uniqueness.
        // Information about non-unique item in Structure menu.
        public int    _iNotUniqueIdx;   // Value only for "(__)XXX" items.

        // Information about matched item in OBS menu.
        public int    _iObsMatchIdx;    // -10000 ... not matched item.


        public CMenuMatchedItem( string sItemId, bool bValid, bool bIsNotUnique, int iNotUniqueIdx )
        {
            _sItemId       = sItemId;
            _bValid        = bValid;
            _bIsNotUnique  = bIsNotUnique;
            _iNotUniqueIdx = iNotUniqueIdx;

            _bChanged      = false;
            _bMatched      = false;
            _iObsMatchIdx  = -10000;
        }
    }


    /// <summary>
    /// Class for arraying menu items.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public class CMenuMatchedItemArray : ArrayList
    {
        // Override indexed property for getting specified item.
        public new CMenuMatchedItem this[ int index ]
        {
            get
            {
                if( index >= 0 && index < Count )
                {
                    object obj = base[ index ];

                    if( obj is CMenuMatchedItem )
                    {
                        return ( CMenuMatchedItem )obj;
                    }
                }
                
                return null;
            }

            set
            {
                base[ index ] = value;
            }
        }


        // Constructor copying CMenuMatchedItems.
        public CMenuMatchedItemArray( CMenuMatchedItemArray menuMatchedItems )
        {
            if( menuMatchedItems != null )
            {
                foreach( CMenuMatchedItem item in menuMatchedItems )
                {
                    // Only the identifying fields are copied; _bChanged, _bMatched and
                    // _iObsMatchIdx start fresh, so a matching run never inherits state from an
                    // earlier one.
                    Add( new CMenuMatchedItem( item._sItemId, item._bValid, item._bIsNotUnique, item._iNotUniqueIdx ) );
                }
            }
        }


        // Constructor converting CObsMenuItemArray to CMenuMatchedItemArray.
        public CMenuMatchedItemArray( CObsMenuItemArray menuItemArray )
        {
            if( menuItemArray != null )
            {
                int iIdx;
                bool bIsNotUnique;

                foreach( CObsMenuItem menuItem in menuItemArray )
                {
                    iIdx = -1;

                    // Test original (unchanged) item ID of menu item.
                    bIsNotUnique = CNotUnique.IsNotUniqueIdx( menuItem._sItemId, ref iIdx );
                    
                    if( menuItem._enKind == enumMenuItemKind.enumMenuItemKind_PARAMETER || 
                        menuItem._enKind == enumMenuItemKind.enumMenuItemKind_READ )
                    {
                        // OBS items are always added as valid here; hidden state is applied later
                        // by the matcher.
                        Add( new CMenuMatchedItem( menuItem._sItemId, true, bIsNotUnique, iIdx ) );
                    }
                }
            }
        }


        // Constructor converting IStructureMenuItems to CMenuMatchedItemArray.
        public CMenuMatchedItemArray( IStructureMenuItems smi )
        {
            if( smi != null )
            {
                int iIdx;
                bool bIsNotUnique;

                foreach( IStructureMenuItem InCA in smi )
                {
                    iIdx = -1;

                    // Test original (unchanged) item ID of structure menu item.
                    bIsNotUnique = CNotUnique.IsNotUniqueIdx( InCA.Name, ref iIdx );

                    // Folders are dropped, so positions in this array line up with
                    // CObsMenuItemArray, which drops folders too.
                    if( InCA.Kind == enumMenuItemKind.enumMenuItemKind_PARAMETER || 
                        InCA.Kind == enumMenuItemKind.enumMenuItemKind_READ )
                    {
                        // READ items enter as invalid, only PARAMETER items as valid.
                        Add( new CMenuMatchedItem( InCA.Name, ( InCA.Kind == enumMenuItemKind.enumMenuItemKind_PARAMETER ), bIsNotUnique, iIdx ) );
                    }
                }
            }
        }
    }


    /// <summary>
    /// Class method for matching OBS and Structure menus.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public class CNotUnique
    {
        // Test uniqueness of item. Item is only value if begins with prefix "__"
        // (but it doesn't stand for final desicion about uniqueness).
        public static bool IsNotUnique( string id )
        {
            bool bNotUnique = false;

            // Non-unique item identification is represented
            // by "__X" prefix.
            if( id.StartsWith( "__" ) && id.Length > 2 )
            {
                // Remove prefix "__" to ensure ID of non-unique item.
                id = id.Substring( 2, 1 );

                // Ordinal comparison of the single character restricts the test to the ASCII
                // digits '0'..'9'.
                bNotUnique = ( System.String.CompareOrdinal( id, "0" ) >= 0 && 
                               System.String.CompareOrdinal( id, "9" ) <= 0 );
            }

            return bNotUnique;
        }


        // Test uniqueness of item and return information about that index.
        public static bool IsNotUniqueIdx( string id, ref int idx )
        {
            bool bNotUnique = false;

            if( CNotUnique.IsNotUnique( id ) )
            {
                // Add one char to end to be secure it will be greater or 
                // equal tahn original length.
                id = id + "x";

                // Scanning starts after the first digit, which IsNotUnique already checked. The
                // appended "x" is not a digit, so the loop always stops within the string.
                // Example: "__12ab" becomes "__12abx", the scan stops at 4, and idx is 12.
                int idPos = 3;

                while( id.Substring( idPos, 1 ).CompareTo( "0" ) >= 0 &&
                       id.Substring( idPos, 1 ).CompareTo( "9" ) <= 0 )
                {
                    ++idPos;
                }
                    
                // Leading zeros are accepted, so "__007" and "__7" give the same index 7; a run of
                // digits beyond Int32 range throws OverflowException.
                idx = Convert.ToInt32( id.Substring( 2, idPos - 2 ) );

                bNotUnique = true;
            }

            return bNotUnique;
        }


        // Match OBS and Structure menu and return some statistical information
        // about amount of changes during matching.
        public static int StrucObsMenuMatch( CMenuMatchedItemArray initMatchedItems, 
                                             CObsMenuItemArray     obsMenu,
                                             out CMenuMatchedItemArray menuMatched )
        {
            // Null inputs leave menuMatched null and return 0 changes.
            menuMatched = null;

            // Get number of changes during matching.
            int iChanges = 0;

            if( initMatchedItems != null && obsMenu != null )
            {
                menuMatched = new CMenuMatchedItemArray( initMatchedItems );

                // Because saved SMI and OBS menu have the same sorting,
                // match at first the same sorted items.
                if( initMatchedItems.Count == obsMenu.Count )
                {
                    int iObsIdx = 0;

                    // Parse all items in SMI.
                    foreach( CMenuMatchedItem smiItem in menuMatched )
                    {
                        // Walks the OBS menu in step with the SMI, so a null SMI entry does not
                        // advance iObsIdx and shifts the pairing for the rest.
                        CObsMenuItem obsItem = obsMenu[ iObsIdx ];

                        if( smiItem != null && obsItem != null )
                        {
                            if( smiItem._bIsNotUnique )
                            {
                                // An empty or hidden OBS item invalidates a non-unique SMI item
                                // but keeps its old id.
                                if( obsItem._sItemId.Length == 0 || obsItem._bHidden )
                                {
                                    if( smiItem._bValid )
                                    {
                                        // Item is no longer valid.
                                        smiItem._bValid = false;
                                        smiItem._bChanged = true;
                                        iChanges += 1;
                                    }
                                }
                                else if( obsItem._sItemId != smiItem._sItemId )
                                {
                                    // Match items.
                                    smiItem._sItemId = obsItem._sItemId;
                                    smiItem._bValid = true;
                                    smiItem._bChanged = true;
                                    iChanges += 1;
                                }
                                else if( smiItem._bValid == false )
                                {
                                    // Item is now valid.
                                    smiItem._bValid = true;
                                    smiItem._bChanged = true;
                                    iChanges += 1;
                                }
                            }
                            else if( obsItem._bHidden == smiItem._bValid )
                            {
                                smiItem._bValid = ( obsItem._bHidden == false );
                                smiItem._bChanged = true;
                                iChanges += 1;
                            }

                            smiItem._bMatched = true;

                            // Next item in OBS menu.
                            ++iObsIdx;
                        }
                    }
                }
                else
                {
                    // Clear matched information of OBS menu items.
                    foreach( CObsMenuItem obsItem in obsMenu )
                    {
                        obsItem._bMatched = false;
                    }

                    // Counts OBS items still unmatched; the non-unique pass below stops as soon as
                    // it reaches zero.
                    int iObsMatchUnit = obsMenu.Count;

                    int iObsIdx = 0;

                    // Search for unique items and set its corresponding item IDs.
                    foreach( CObsMenuItem obsItem in obsMenu )
                    {
                        // Each OBS item pairs with at most one unique SMI item, the first
                        // unmatched one with an equal id, so duplicate ids pair in order.
                        foreach( CMenuMatchedItem smiItem in menuMatched )
                        {
                            if( obsItem != null && smiItem != null && 
                                smiItem._bIsNotUnique == false &&
                                smiItem._bMatched     == false &&
                                smiItem._sItemId      == obsItem._sItemId )
                            {
                                smiItem._iObsMatchIdx = iObsIdx;
                                smiItem._bMatched     = true;
                                obsItem._bMatched     = true;

                                if( obsItem._bHidden == smiItem._bValid )
                                {
                                    // Update validity of matched Structure menu item.
                                    smiItem._bValid   = ( obsItem._bHidden == false );
                                    smiItem._bChanged = true;
                                    iChanges += 1;
                                }

                                // Decremented only in this pass; the non-unique pass below never
                                // decrements it, so it caps that loop only when this pass matched
                                // everything.
                                --iObsMatchUnit;
                                break;
                            }
                        }

                        ++iObsIdx;
                    }

                    int iSmiLastMatched = -1;
                    int iObsLastMatched = -1;
                    int iSmiIdx;

                    // Try to match left not unique items.
                    for( iSmiIdx = 0; iSmiIdx < menuMatched.Count && iObsMatchUnit > 0; ++iSmiIdx )
                    {
                        CMenuMatchedItem smiItem = menuMatched[ iSmiIdx ];

                        if( smiItem != null )
                        {
                            // Actualize saved index (position) of last matched item.
                            if( smiItem._bMatched == true )
                            {
                                iObsLastMatched = smiItem._iObsMatchIdx;
                                iSmiLastMatched = iSmiIdx;
                            }

                            if( smiItem._bIsNotUnique == true && smiItem._bMatched == false )
                            {
                                // Not matched item.
                                int iObsIdxUnit = -1;

                                // Try to match item as if there was a simple shift 
                                // in item postions in SMI and OBS menu just a like 
                                // as last matched item.
                                if( iObsLastMatched >= 0 )
                                {
                                    // Example: last match SMI 3 to OBS 5; SMI 6 then tries OBS 8.
                                    iObsIdxUnit = iObsLastMatched + ( iSmiIdx - iSmiLastMatched );

                                    // Check if item position might not be out of range in OBS menu items.
                                    if( iObsIdxUnit < 0 || iObsIdxUnit >= obsMenu.Count )
                                    {
                                        iObsIdxUnit = -1;
                                    }
                                    else
                                    {
                                        // Check if analyzed item in OBS menu is not already matched.
                                        CObsMenuItem obsItem = obsMenu[ iObsIdxUnit ];
                                        if( obsItem != null && obsItem._bMatched == true )
                                        {
                                            iObsIdxUnit = -1;
                                        }
                                    }
                                }

                                // Check wheter previous try to match non-unique item has succeeded.
                                for( int iSmiIdx2 = iSmiIdx + 1; iObsIdxUnit < 0 && iSmiIdx2 < menuMatched.Count; ++iSmiIdx2 )
                                {
                                    CMenuMatchedItem smiItem2 = menuMatched[ iSmiIdx2 ];

                                    // Check if there exists some matched item.
                                    if( smiItem2 != null && smiItem2._iObsMatchIdx >= 0 )
                                    {
                                        // A later item's _iObsMatchIdx is set only by the unique
                                        // pass or by an earlier guess; items matched through the
                                        // shared-index update below keep -10000 and are skipped.
                                        iObsIdxUnit = smiItem2._iObsMatchIdx + ( iSmiIdx - iSmiIdx2 );

                                        // Check if item position might not be out of range in OBS menu items.
                                        if( iObsIdxUnit < 0 || iObsIdxUnit >= obsMenu.Count )
                                        {
                                            iObsIdxUnit = -1;
                                            break;
                                        }

                                        // Check if analyzed item in OBS menu is not already matched.
                                        CObsMenuItem obsItem = obsMenu[ iObsIdxUnit ];
                                        if( obsItem != null && obsItem._bMatched == false )
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            iObsIdxUnit = -1;
                                            break;
                                        }
                                    }
                                }

                                // Try to match non-unique item by brute force.
                                if( iObsIdxUnit < 0 )
                                {
                                    // Last resort: takes the first unmatched OBS item whatever its
                                    // id.
                                    int iBruteForceIdx = 0;
                            
                                    foreach( CObsMenuItem obsItem in obsMenu )
                                    {
                                        if( obsItem != null && obsItem._bMatched == false )
                                        {
                                            iObsIdxUnit = iBruteForceIdx;
                                            break;
                                        }

                                        ++iBruteForceIdx;
                                    }
                                }

                                // Matching result.
                                if( iObsIdxUnit >= 0 && iObsIdxUnit < obsMenu.Count )
                                {
                                    CObsMenuItem obsItem = obsMenu[ iObsIdxUnit ];

                                    if( obsItem != null )
                                    {
                                        // Found matched item in OBS menu

                                        // Mark new (alocated CObsMenuItem) as matched.
                                        obsItem._bMatched = true;

                                        // Update smiItem item.
                                        // Update ObsMatchIdx of no longer non-unique item.
                                        smiItem._iObsMatchIdx = iObsIdxUnit;

                                        // Update ItemId of no longer non-unique item.
                                        smiItem._sItemId = obsItem._sItemId;

                                        // Update validity of matched Structure menu item.
                                        smiItem._bValid   = ( obsItem._bHidden == false );
                                        smiItem._bChanged = true;
                                        smiItem._bMatched = true;
                                        iChanges += 1;

                                        // Update last matched item index.
                                        iObsLastMatched = iObsIdxUnit;
                                        iSmiLastMatched = iSmiIdx;

                                        // Save non-unique item index to variable.
                                        int iSmiNonUniqueIdx = smiItem._iNotUniqueIdx;

                                        // Update corresponding items in SMI.
                                        foreach( CMenuMatchedItem smiItem2 in menuMatched )
                                        {
                                            // Unique items keep _iNotUniqueIdx -1, so they can be
                                            // caught here too if the index is -1; only non-unique
                                            // items reach this point with a real index.
                                            if( smiItem2 != null && 
                                                smiItem2._iNotUniqueIdx == iSmiNonUniqueIdx &&
                                                smiItem2._bMatched      == false )
                                            {
                                                // Update corresponding Structure menu items 
                                                // in the same position (environment).
                                                ++iChanges;
                                                smiItem2._sItemId   = obsItem._sItemId;
                                                smiItem2._bValid    = false;
                                                smiItem2._bChanged  = true;
                                                smiItem2._bMatched  = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Update validity of not matched items in SMI.
                foreach( CMenuMatchedItem smiItem in menuMatched )
                {
                    if( smiItem != null && smiItem._bMatched == false && smiItem._bValid == true )
                    {
                        // Invalidate not matched item.
                        ++iChanges;
                        smiItem._bChanged = true;
                        smiItem._bValid   = false;
                    }
                }
            }
        
            // Counts each validity or id update, not distinct items, since one item can change
            // more than once.
            return iChanges;
        }
    }
}
