using System;
using System.Collections;
using System.Runtime.InteropServices;

using ServiceLog = LorraFen.ParameterReader.CServiceLog;


namespace LorraFen.ParameterReader
{
    [ComVisible( false )]
    public class COutputItem : CBaseDisposable
    {
        protected string _sLabelText = null;
        protected bool   _bActive = false;

        
        protected COutputItem()
        {
        }


        public override void Dispose()
        {
            if( !_bDisposed )
            {
                base.Dispose();
            }
        }

        
        public string LabelText
        {
            get
            {
                CheckDisposedStateThrowException();
                return _sLabelText;
            }
        }


        public bool Active
        {
            get
            {
                CheckDisposedStateThrowException();
                return _bActive;
            }
        }
    }


    [ComVisible( false )]
    public class COutputMenu : COutputItem
    {
        private ArrayList _Children = null;


        public COutputMenu( bool bActive, string sLabelText )
        {
            _bActive = bActive;
            _sLabelText = sLabelText;
        }


        public COutputMenu( CReadMenu readMenu )
        {
            // Working items show their label, other menus their raw item id.
            if( readMenu.WorkingItem )
            {
                _sLabelText = readMenu.LabelText;
            }
            else
            {
                _sLabelText = readMenu.ItemId;
            }

            _bActive = readMenu.Active;

            ArrayList Children = readMenu.Children;

            if( Children != null )
            {
                // Hash table for preventing duplicities, because
                // some parameters can have more than one read 
                // point in one menu.
                Hashtable htParams = new Hashtable();

                foreach( CReadItem item in Children )
                {
                    CReadParameter readParam = item as CReadParameter;

                    if( readParam != null )
                    {
                        // Hidden parameters are never printed; inactive ones only when the parent
                        // menu asks for invalid parameters.
                        if( readParam.Hidden == false && 
                            ( readMenu.ShowInvalidParameters || readParam.Active ) &&
                            htParams.Contains( readParam.ItemId ) == false )
                        {
                            AppendChild( new COutputParameter( readParam.Active, readParam.LabelText, readParam.ValueText, readParam.UnitText ) );

                            htParams.Add( readParam.ItemId, null );
                        }
                    }
                    else
                    {
                        CReadMenu readMenuChild = item as CReadMenu;

                        if( readMenuChild != null )
                        {
                            // A non-working submenu is always included; an inactive working one
                            // only when the parent allows traversing invalid menus.
                            if( readMenu.TraverseInvalidMenus || readMenuChild.Active || readMenuChild.WorkingItem == false )
                            {
                                AppendChild( new COutputMenu( readMenuChild ) );
                            }
                        }
                    }
                }
            }
        }


        public override void Dispose()
        {
            // Children are disposed before the base flag is set, since AppendChild and the
            // accessors check that flag.
            if( _bDisposed == false )
            {
                // Destroy all children.
                if( _Children != null )
                {
                    foreach( object item in this._Children )
                    {
                        COutputItem outputItem = item as COutputItem;
                        
                        if( outputItem != null )
                        {
                            outputItem.Dispose();
                        }
                    }

                    _Children.Clear();
                    _Children = null;
                }

                base.Dispose();
            }
        }


        public bool HasChildren
        {
            get
            {
                CheckDisposedStateThrowException();
                return _Children != null && _Children.Count > 0;
            }
        }


        public COutputItem[] Children
        {
            get
            {
                CheckDisposedStateThrowException();

                // An empty menu yields null, never an empty array.
                if( !HasChildren )
                {
                    return null;
                }

                return _Children.ToArray( typeof( COutputItem ) ) as COutputItem[];
            }
        }


        protected void AppendChild( COutputItem child )
        {
            CheckDisposedStateThrowException();

            if( child != null )
            {
                if( _Children == null )
                {
                    _Children = new ArrayList();
                }
            
                _Children.Add( child );
            }
        }
    }


    [System.Runtime.InteropServices.ComVisible( false )]
    public class COutputParameter : COutputItem
    {
        private string _sValueText = null;
        private string _sUnitText = null;


        public COutputParameter( bool bActive, string sLabelText, string sValueText, string sUnitText )
        {
            _bActive = bActive;
            _sLabelText = sLabelText;
            _sValueText = sValueText;
            _sUnitText = sUnitText;
        }


        public override void Dispose()
        {
            if( !_bDisposed )
            {
                base.Dispose();
            }
        }


        public string ValueText
        {
            get
            {
                CheckDisposedStateThrowException();
                return _sValueText;
            }
        }


        public string UnitText
        {
            get
            {
                CheckDisposedStateThrowException();
                return _sUnitText;
            }
        }
    }
}
