using System;
using System.Collections;

using ServiceLog = LorraFen.ParameterReader.CServiceLog;
using SDKSTRUCTURELib;

using SDKTYPELIBLib;
using SDKOCPRINTTYPELIBLib;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace LorraFen.ParameterReader
{
    /// <summary>
    /// Class for saving information about OBS menu item.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public class CObsMenuItem
    {
		// Information about Obs item.
        public string _sItemId;				// Item identification.
        public enumMenuItemKind _enKind;	// Information about type of Obs menu item.
		public bool _bReadOnly;				// Information if item is read only.
		public bool _bReview;				// Information if item belongs to Obs review system.
		public bool _bHidden;				// Information if item is hidden, it means not valid.
		public bool _bMatched;				// Information about if item was matched with item from SMI.
    }


    /// <summary>
    /// Class for arraying OBS menu items.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public class CObsMenuItemArray : ArrayList
    {
        // Override indexed property for getting specified item.
        public new CObsMenuItem this[ int index ]
        {
            get
            {
                if( index >= 0 && index < Count )
                {
                    object obj = base[ index ];

                    if( obj is CObsMenuItem )
                    {
                        // Return specified array item.
                        return ( CObsMenuItem )obj;
                    }
                }

                return null;
            }

            set
            {
                base[ index ] = value;
            }
        }


        // Constructor with structured array as parameter. This constructor can be 
        // only called from COM as external code.
        public CObsMenuItemArray( object obsMenuUpdate )
        {
            if( obsMenuUpdate != null )
            {
                // A non-Array argument throws InvalidCastException; the shape check below covers
                // only rank and columns.
                Array InCAArray = ( Array )obsMenuUpdate;

                // Expected shape is rows by 3 columns: 0 id, 1 flag bits, 2 kind code.
                if( InCAArray != null && InCAArray.Rank == 2 &&
                    InCAArray.GetLowerBound( 1 ) == 0 && 
                    InCAArray.GetUpperBound( 1 ) == 2 )
                {
                    for( int i = InCAArray.GetLowerBound( 0 ); i <= InCAArray.GetUpperBound( 0 ); i++ )
                    {
                        CObsMenuItem menuItem = new CObsMenuItem();

                        menuItem._sItemId = Convert.ToString( InCAArray.GetValue( i, 0 ) );

                        int itemFlags = Convert.ToInt32( InCAArray.GetValue( i, 1 ) );
                        // Flag bits: 1 read-only, 2 review, 4 hidden; e.g. 5 means read-only and
                        // hidden.
                        menuItem._bReadOnly = ( ( itemFlags & 1 ) != 0 );   // Read only flag.
                        menuItem._bReview = ( ( itemFlags & 2 ) != 0 );     // Review flag.
                        menuItem._bHidden = ( ( itemFlags & 4 ) != 0 );     // Hidden flag.

                        switch( Convert.ToInt32( InCAArray.GetValue( i, 2 ) ) )
                        {
                            case 0:     // Parameter.
                                menuItem._enKind = enumMenuItemKind.enumMenuItemKind_PARAMETER;
                                break;

                            case 1:     // Folder.
                                menuItem._enKind = enumMenuItemKind.enumMenuItemKind_FOLDER;
                                break;

                            case 2:     // Read item.
                                menuItem._enKind = enumMenuItemKind.enumMenuItemKind_READ;
                                break;

                            // continue skips the row before Add, so unknown kind codes never
                            // appear in the array.
                            default:
                                // Unknown item kind is not added.
                                continue;
                        }

                        // Folders are parsed but not stored, so indices here count only parameter
                        // and read rows, matching CMenuMatchedItemArray.
                        switch( menuItem._enKind )
                        {
                            case enumMenuItemKind.enumMenuItemKind_PARAMETER:
                            case enumMenuItemKind.enumMenuItemKind_READ:
                                Add( menuItem );
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }
    }
}
