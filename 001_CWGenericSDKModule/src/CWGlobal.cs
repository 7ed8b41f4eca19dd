/*
 * Binds one SDK parameter, picked by access type and name, to a set of standard attribute
 * observers and forwards their notifications, either to an IXPObserverCallback tagged with an
 * index or, in the derived control observer, straight onto WinForms controls. AddAttribute tries
 * to attach at once, but the object observer is only fetched in Initialize, so an entry that
 * cannot attach yet stays in the table and Initialize attaches it. A label attribute is started
 * through the label module when one is available, and through the object observer otherwise. Each
 * entry's AttrObserverData keeps the SDK observer and attach handle needed to disable and detach
 * it later, and Release tears these down before the base release. The control observer derives its
 * attribute set from the controls and flags it is given, and maps Handling, Validity, Value and
 * label updates onto Enabled, Visible and Text.
 */
using System;
using System.Collections;
using SDKTYPELIBLib;
using System.Windows.Forms;
using ZenbeFen.JobManager;

namespace CWGenericSDKModule
{
    // ----------------------------------------------------------------------
    // --- CWSingleObserver
    // ----------------------------------------------------------------------
    public class CWSingleObserver : CWGenericObserver
    {
        /// <summary>
        /// Together with _enAccess, this names the SDK parameter whose object ID Initialize looks
        /// up and whose label observation is started.
        /// </summary>
        private string _ParameterName = null;
        private enumSDKAccessType _enAccess;
        private IXPObserverCallback _Callback = null;
        /// <summary>
        /// Passed unchanged as the first argument of every OnUpdate call, so a callback shared by
        /// several observers can tell them apart; the protected constructor sets it to -1.
        /// </summary>
        private int _Index = 0;
        /// <summary>
        /// Stays null until Initialize finds the parameter's object ID; while it is null, no
        /// attribute can attach through AttachAttrObserverRoutine.
        /// </summary>
        private ISDKObjectObserver _ObjectObserver = null;
        /// <summary>
        /// Handle returned by StartLabelObservation; -1 means no label observation is running.
        /// There is a single field for the whole instance, not one per entry.
        /// </summary>
        private int _LabelObservationHandle = -1;
        /// <summary>
        /// Keyed by enumSDKStdAttributeObserver with AttrObserverData values, so each attribute
        /// type appears at most once; Release sets it to null.
        /// </summary>
        private Hashtable _htAttrObservers = null;
        /// <summary>
        /// Sink handed to every Attach call; it carries this instance and the callback, and in the
        /// job-manager constructor the job manager as well.
        /// </summary>
        private CSDKObserverCallbackWrapper _SDKObserverCallbackWrapper = null;
        /// <summary>
        /// Result of the last Initialize: true only when every entry in the table was already
        /// attached or attached during that call.
        /// </summary>
        private bool _bRequiredObserversAttached = false;
        //
        //
        protected CWSingleObserver(enumSDKAccessType enAccess, string ParameterName
                                 , params enumSDKStdAttributeObserver[] listAttrObserver)
        {
            // Used by derived classes that handle notifications themselves: there is no callback,
            // the index is -1, and the base is constructed without a callback.
            _ParameterName      = ParameterName;
            _enAccess           = enAccess;
            _Callback           = null;
            _Index              = -1;
            _htAttrObservers    = new Hashtable();

            foreach(enumSDKStdAttributeObserver enObserver in listAttrObserver)
            {
                AddAttribute(enObserver);
            }
            // The wrapper is created after the loop; this works because _ObjectObserver is still
            // null here, so AttachAttrObserverRoutine returns before it ever reads the wrapper.
            _SDKObserverCallbackWrapper = new CSDKObserverCallbackWrapper(null, this);
        }
        //
        //
        public CWSingleObserver(enumSDKAccessType enAccess, string ParameterName, IXPObserverCallback pCallback, int index, params enumSDKStdAttributeObserver[] listAttrObserver)
            : base(pCallback)
        {
            _ParameterName      = ParameterName;
            _enAccess           = enAccess;
            _Callback           = pCallback;
            _Index              = index;
            _htAttrObservers    = new Hashtable();

            foreach(enumSDKStdAttributeObserver enObserver in listAttrObserver)
            {
                AddAttribute(enObserver);
            }
            _SDKObserverCallbackWrapper = new CSDKObserverCallbackWrapper(pCallback, this);
        }
        //
        //
        public CWSingleObserver(enumSDKAccessType enAccess, string ParameterName, IXPObserverCallback pCallback, int index, ZenbeFen.JobManager.clsJobManager JobManager, params enumSDKStdAttributeObserver[] listAttrObserver)
            : base(pCallback, JobManager)
        {
            _ParameterName      = ParameterName;
            _enAccess           = enAccess;
            _Callback           = pCallback;
            _Index              = index;
            _htAttrObservers    = new Hashtable();
            // Here the wrapper is created and given the job manager before any attribute is added,
            // unlike in the other two constructors.
            _SDKObserverCallbackWrapper = new CSDKObserverCallbackWrapper(pCallback, this);
            _SDKObserverCallbackWrapper.JobManager = JobManager;

            foreach(enumSDKStdAttributeObserver enObserver in listAttrObserver)
            {
                AddAttribute(enObserver);
            }
        }
        //
        //
        public bool RequiredObserversAttached
        {
            get{ return _bRequiredObserversAttached;}
        }
        //
        //
        public bool AddAttribute(enumSDKStdAttributeObserver enObserver)
        {
            // Returns false both for a duplicate type and for a new entry that could not attach
            // yet; in the second case the entry is still stored for Initialize. Must be called
            // before Release, which nulls the table.
            bool ret = false;
            if( _htAttrObservers.Contains(enObserver) == false)
            {
                AttrObserverData attrObserverData = new AttrObserverData(enObserver);
                _htAttrObservers.Add(enObserver, attrObserverData);
                ret = AttachAttribute(attrObserverData);
            }
            return ret;
        }
        //
        //
        public bool RemoveAttribute(enumSDKStdAttributeObserver enObserver)
        {
            // Detaches while the entry and its stored handle are still in the table, then removes
            // it; returns true whenever the type was present, whether or not it had been attached.
            bool ret = false;
            if( _htAttrObservers.Contains(enObserver) == true)
            {
                DetachAttribute( (AttrObserverData)_htAttrObservers[enObserver] );
                _htAttrObservers.Remove(enObserver);
                ret = true;
            }
            return ret;
        }
        //
        //
        public override bool Initialize(IXPComponentManager pComponentManager, ISDKManager pManager
                             , ISDKLabelModule pLabelModule, string strLangID)
        {
            // The object observer lookup and attach loop run only when the base initialization
            // succeeds; the returned value stays the base result, because a missing object ID does
            // not change ret.
            bool ret = base.Initialize(pComponentManager, pManager, pLabelModule, strLangID);
            if(ret == true)
            {
                ISDKDDObjectID pDDObjectID = pManager.GetObjectID(_enAccess, _ParameterName);
                if(pDDObjectID != null)
                {
                    _ObjectObserver = pManager.GetObjectObserver(pDDObjectID);
                    ret = true;
                }

                // Starts out true and is cleared by any entry that is still unattached and fails
                // to attach now.
                _bRequiredObserversAttached = true;
                // Hashtable.Clone is shallow, so the loop walks a copy of the table while the
                // AttrObserverData objects it updates are the same ones stored in
                // _htAttrObservers.
                Hashtable htAttrs = (Hashtable)_htAttrObservers.Clone();
                foreach (DictionaryEntry de in htAttrs)
                {
                    AttrObserverData attrObserverData = (AttrObserverData)de.Value;
                    // Only entries without an Observer are tried. Example: if Value and Validity
                    // are requested and the object observer returns an observer only for Value,
                    // Value attaches, Validity fails, and RequiredObserversAttached becomes false.
                    if( (attrObserverData.Observer == null)
                     && (AttachAttribute(attrObserverData) == false ) )
                    {
                        _bRequiredObserversAttached = false;
                    }
                }
            }
            return ret;
        }
        //
        //
        private bool AttachAttribute(AttrObserverData obsData)
        {
            bool ret = false;
            // The label type prefers the label module; every other type, and the label type when
            // no label module exists, goes to the object observer's standard attribute observer.
            if(obsData.ObserverType != enumSDKStdAttributeObserver.SDKObserverLabel)
            {
                ret = AttachAttrObserverRoutine(obsData);
            }
            else if(SDKLabelModule != null)
            {
                // The scope is fixed to GLOBAL, the new handle replaces _LabelObservationHandle,
                // and success is reported without checking the outcome; obsData.Observer stays
                // null on this path.
                SDKLabelModule.StartLabelObservation(   LabelModuleHandle
                                                     , _enAccess, _ParameterName
                                                     , CurrentLanguage, "GLOBAL"
                                                     , (int)enumSDKStdAttributeObserver.SDKObserverLabel, out _LabelObservationHandle);
                ret = true;
            }
            else
            {
                ret = AttachAttrObserverRoutine(obsData);
            }
            return ret;
        }
        //
        //
        private bool AttachAttrObserverRoutine(AttrObserverData obsData)
        {
            bool ret = false;
            // Nothing can attach without an object observer (before Initialize, or when no object
            // ID was found), and an entry that already has an Observer is not attached a second
            // time.
            if(_ObjectObserver != null && obsData.Observer == null)
            {
                ISDKObserver pObserver = _ObjectObserver.GetStdAttributeObserver(obsData.ObserverType);
                if (pObserver != null)
                {
                    // The attribute type is passed to Attach as an int; the Update overloads cast
                    // hObserver back to enumSDKStdAttributeObserver.
                    int iHandle = pObserver.Attach((int)obsData.ObserverType, _SDKObserverCallbackWrapper);
                    obsData.Observer = pObserver;
                    obsData.Handle   = iHandle;
                    // The observer and handle are stored before Enable so that DetachAttribute and
                    // Release can undo the attach later.
                    pObserver.Enable(iHandle);                
                    ret = true;
                }
            }
            return ret;
        }
        //
        //
        private void DetachAttribute(AttrObserverData obsData)
        {
            // Label entries are stopped through the label module using the shared handle; all
            // other entries are disabled and then detached with their stored handle. The record
            // itself is left unchanged because the caller removes it straight afterwards.
            if( (obsData.ObserverType == enumSDKStdAttributeObserver.SDKObserverLabel) 
             && (SDKLabelModule != null) )
            {
                if(SDKLabelModule != null)
                {
                    SDKLabelModule.StopObservation(_LabelObservationHandle);
                    _LabelObservationHandle = -1;
                }
            }
            else if(obsData.Observer != null)
            {
                obsData.Observer.Disable(obsData.Handle);
                obsData.Observer.Detach(obsData.Handle);
            }
        }
        //
        //
        public override void Release()
        {
            // Undoes every direct attach, Disable before Detach, then drops the table and
            // references before the base release; label-module observations are not stopped in
            // this loop.
            if(_htAttrObservers != null)
            {
                foreach (DictionaryEntry de in _htAttrObservers)
                {
                    AttrObserverData attrObserverData = (AttrObserverData)de.Value;
                    if(attrObserverData.Observer != null)
                    {
                        attrObserverData.Observer.Disable(attrObserverData.Handle);
                        attrObserverData.Observer.Detach(attrObserverData.Handle);
                    }
                }
                _htAttrObservers.Clear();
                _htAttrObservers = null;
            }
            _ObjectObserver             = null;
            _SDKObserverCallbackWrapper = null;
            base.Release ();
        }
        //
        //
        public override void OnLanguageIDChange(string strLangID)
        {
            base.OnLanguageIDChange(strLangID);
            // Restarts only an active label observation, passing the new language explicitly and
            // storing the new handle in place of the old one.
            if( (SDKLabelModule != null) && (_LabelObservationHandle > 0) )
            {
                SDKLabelModule.StopObservation (_LabelObservationHandle);
                SDKLabelModule.StartLabelObservation(   LabelModuleHandle
                                                     , _enAccess, _ParameterName
                                                     , strLangID, "GLOBAL"
                                                     , (int)enumSDKStdAttributeObserver.SDKObserverLabel, out _LabelObservationHandle);
            }
        }
        //
        //
        public override void Update(int hObserver, object varNewValue)
        {
            // Forwards with this observer's index; when there is no callback (the protected
            // constructor), the notification goes no further.
            if(_Callback != null)
            {
                _Callback.OnUpdate(_Index, (enumSDKStdAttributeObserver)hObserver, varNewValue);
            }
        }
        //
        //
        public override void Update(int hObserver, string bstrCurrentLabel)
        {
            if(_Callback != null)
            {
                _Callback.OnUpdate(_Index, (enumSDKStdAttributeObserver)hObserver, bstrCurrentLabel);
            }
        }
        //
        //
        public class AttrObserverData
        {
            /// <summary>
            /// Per-attribute record: Observer stays null and Handle stays -1 until the attribute
            /// attaches through an object observer.
            /// </summary>
            public ISDKObserver Observer
            {
                get{ return _Observer;}
                set{ _Observer = value; }
            }
            public enumSDKStdAttributeObserver ObserverType
            {
                get{ return _enObserver;}
            }
            public int Handle
            {
                get{ return _iHandle;}
                set{ _iHandle = value; }
            }
            private ISDKObserver                  _Observer;
            private enumSDKStdAttributeObserver   _enObserver;
            private int                           _iHandle;
            //
            //
            public AttrObserverData(enumSDKStdAttributeObserver enObserver)
            {
                _enObserver = enObserver;
                _Observer = null;
                _iHandle  = -1;
            }
        }
    }
    
    // ----------------------------------------------------------------------
    // --- CWControlObserver
    // ----------------------------------------------------------------------
    public class CWControlObserver : CWSingleObserver
    {
        // ------------------------------------
        // --- Members
        // ------------------------------------
        private const enumSDKStdAttributeObserver LabelAttributeObserver = (enumSDKStdAttributeObserver)11;
        /// <summary>
        /// The controls are driven by notifications; the Handling and Validity flags for each
        /// control choose whether Handling drives its Enabled state and Validity drives its Visible
        /// state.
        /// </summary>
        private Control _LabelControl;
        private bool    _bLabelHandling;
        private bool    _bLabelValidity;
        private Control _ValueControl;
        private bool    _bValueHandling;
        private bool    _bValueValidity;
        // ------------------------------------
        // --- Construction
        // ------------------------------------
        public CWControlObserver(enumSDKAccessType enAccess, string ParameterName, Control labelControl)
                    : this( enAccess, ParameterName, labelControl, true, true, null, false, false)
        {
        }
        //
        public CWControlObserver(enumSDKAccessType enAccess, string ParameterName, Control labelControl, bool bUseLabelHandling, bool bUseLabelValidity)
                    : this( enAccess, ParameterName, labelControl, bUseLabelHandling, bUseLabelValidity, null, false, false)
        {
        }
        //
        public CWControlObserver(enumSDKAccessType enAccess, string ParameterName, Control labelControl, bool bUseLabelHandling, bool bUseLabelValidity, Control valueControl, bool bUseValueHandling, bool bUseValueValidity)
            : base(enAccess, ParameterName)
        {
            // --- if there is nothing to do, raise an exception (stupid programming)
            if( (labelControl == null) && (valueControl == null) )
            {
                // At least one control is required; with neither, no attribute would be requested
                // and there would be nothing to update.
                throw new Exception("CWControlObserver doesn't make sense without referencing any control (LabelControl and/or ValueControl)\n");
            }
            _LabelControl = labelControl;
            _ValueControl = valueControl;

            _bLabelHandling = bUseLabelHandling;
            _bLabelValidity = bUseLabelValidity;
            _bValueHandling = bUseValueHandling;
            _bValueValidity = bUseValueValidity;

            // --- if there is a LabelControl, attach a Label observer
            if(_LabelControl != null)
            {
                // Example: a label control alone with both flags true requests
                // LabelAttributeObserver, Handling and Validity; adding a value control with both
                // its flags false adds only Value. Because AddAttribute ignores repeats, Handling
                // and Validity are requested only once even when both controls want them.
                AddAttribute(LabelAttributeObserver);
            }

            // --- if there is a ValueControl, attach a Value observer
            if(_ValueControl != null)
            {
                AddAttribute(enumSDKStdAttributeObserver.SDKObserverValue);
            }

            // --- if there is a LabelControl or a ValueControl and Handling is required, attach a Handling observer
            if( (_LabelControl != null && _bLabelHandling)
             || (_ValueControl != null && _bValueHandling) )
            {
                AddAttribute(enumSDKStdAttributeObserver.SDKObserverHandling);
            }

            // --- if there is a LabelControl or a ValueControl and Validity is required, attach a Validity observer
            if( (_LabelControl != null && _bLabelValidity)
             || (_ValueControl != null && _bValueValidity) )
            {
                AddAttribute(enumSDKStdAttributeObserver.SDKObserverValidity);
            }
        }
        //
        //
        public override void Release()
        {
            // The controls are dropped before the base detaches the observers.
            _LabelControl = null;
            _ValueControl = null;
            base.Release ();
        }
        // ------------------------------------
        // --- ISDKObserverCallback methods
        // ------------------------------------
        public override void Update(int hObserver, object varNewValue)
        {
            // Notifications for any other attribute type are ignored here; label text arrives
            // through the string overload instead.
            switch( (enumSDKStdAttributeObserver)hObserver)
            {
                case enumSDKStdAttributeObserver.SDKObserverHandling:
                    if(_LabelControl != null && _bLabelHandling)
                    {
                        // A control is enabled only when the modifier is SDKHandlingModifierNone,
                        // and any other modifier disables it; the value must be an
                        // enumSDKHandlingModifier for the cast.
                        if((enumSDKHandlingModifier)varNewValue == enumSDKHandlingModifier.SDKHandlingModifierNone)
                        {
                            _LabelControl.Enabled = true;
                        }
                        else
                        {
                            _LabelControl.Enabled = false;
                        }
                    }
                    if(_ValueControl != null && _bValueHandling)
                    {
                        if((enumSDKHandlingModifier)varNewValue == enumSDKHandlingModifier.SDKHandlingModifierNone)
                        {
                            _ValueControl.Enabled = true;
                        }
                        else
                        {
                            _ValueControl.Enabled = false;
                        }
                    }
                    break;

                case enumSDKStdAttributeObserver.SDKObserverValidity:
                    if(_LabelControl != null && _bLabelValidity)
                    {
                        // The validity value is used directly as the visibility and must be a
                        // bool.
                        _LabelControl.Visible = (bool)varNewValue;
                    }
                    if(_ValueControl != null && _bValueValidity)
                    {
                        _ValueControl.Visible = (bool)varNewValue;
                    }
                    break;

                case enumSDKStdAttributeObserver.SDKObserverValue:
                    if(_ValueControl != null)
                    {
                        // Value changes reach only the value control, formatted through the
                        // overridable FormatText.
                        _ValueControl.Text = FormatText(varNewValue);
                    }
                    break;
            }

        }
        //
        //
        public override void Update(int hHandle, string bstrCurrentLabel)
        {
            // Every label notification replaces the label control's text; hHandle is not checked.
            if(_LabelControl != null)
            {
                _LabelControl.Text = bstrCurrentLabel;
            }
        }
        //
        //
        public virtual string FormatText(object varNewValue)
        {
            // Subclasses can override this to change how values appear in the value control.
            return varNewValue.ToString();
        }
    }
}
