/*
 * Observes label-module data for one SDK parameter (label, enum item lists, tooltip, help file,
 * help topic and current enum item) and forwards each change to an IXPLabelModuleObserverCallback
 * tagged with a variable ID. Each requested observer type is stored once together with its handle,
 * where a handle of zero or less means not attached. Initialize attaches every such entry after
 * the base initialization succeeds, a language change stops and restarts every entry, and Release
 * stops them all. CSDKLabelModuleCBWrapper sits between a label module and another callback and
 * sends Update and ReleaseLabelModule calls into a job manager queue, onto a control's thread, or
 * straight through.
 */
using System;
using SDKTYPELIBLib;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ZenbeFen.JobManager;

namespace CWGenericSDKModule
{
    public class CWLabelModuleObserver : CWGenericObserver
    {
        // ---------------------------------------
        // --- Members
        // ---------------------------------------
        private System.Collections.Hashtable m_LabelModuleObserverList = null;
        /// <summary>
        /// m_ParameterName and m_enAccess identify the observed parameter in every start call
        /// except the help-file one.
        /// </summary>
        private string                  m_ParameterName     = "";
        private enumSDKAccessType       m_enAccess          = enumSDKAccessType.enumSDKAccessNone;
        /// <summary>
        /// The target of both Update overloads; when it is null, notifications stop here.
        /// </summary>
        private IXPLabelModuleObserverCallback m_Callback   = null;
        /// <summary>
        /// Passed as the first argument of every callback call, so a shared callback can tell
        /// observers apart.
        /// </summary>
        private int                     m_VariableId        = 0;
        /// <summary>
        /// Scope given to every start call except the help-file one; both constructors overwrite
        /// the GLOBAL default.
        /// </summary>
        private string                  m_Scope             = "GLOBAL";
        /// <summary>
        /// Result of the last Initialize: false when any entry that was still unattached failed to
        /// attach.
        /// </summary>
        private bool                    _bRequiredObserversAttached = false;
        // ---------------------------------------
        // --- m_enObserver
        // --- m_iHandle
        // ---------------------------------------
        private class LabelModuleObserverData
        {
            public enumLabelModuleObserverType ObserverType
            {
                get{ return m_enObserver;}
            }

            /// <summary>
            /// A value of zero or less means not attached. It starts at -1, and detaching resets it
            /// to 0; either value lets Attach start the observation again.
            /// </summary>
            public int Handle
            {
                get{ return m_iHandle;}
                set{ m_iHandle = value;}
            }

            private enumLabelModuleObserverType m_enObserver    = enumLabelModuleObserverType.Label;
            private int                         m_iHandle       = -1;
            public LabelModuleObserverData(enumLabelModuleObserverType enObserver)
            {
                m_enObserver = enObserver;
            }
        }
        // ---------------------------------------
        // --- Construction
        // ---------------------------------------
        public CWLabelModuleObserver(enumSDKAccessType enAccess, string scope, string ParameterName, IXPLabelModuleObserverCallback pCallback, int variableid, params enumLabelModuleObserverType[] listLabelModuleObserverType) : base(pCallback)
        {
            // --- fill in members
            m_ParameterName = ParameterName;
            m_enAccess      = enAccess;
            m_Callback      = pCallback;
            m_VariableId    = variableid;
            m_Scope         = scope;

            // Entries are added and tried right away; any entry that cannot attach yet keeps
            // Handle -1 and is retried by Initialize.
            m_LabelModuleObserverList = new System.Collections.Hashtable();
            foreach(enumLabelModuleObserverType enObserver in listLabelModuleObserverType)
            {
                AddLabelModuleObserver(enObserver);
            }
        }
        //
        //
        public CWLabelModuleObserver(enumSDKAccessType enAccess, string scope, string ParameterName, IXPLabelModuleObserverCallback pCallback, int variableid, ZenbeFen.JobManager.clsJobManager JobManager, params enumLabelModuleObserverType[] listLabelModuleObserverType)
            : base(pCallback, JobManager)
        {
            // --- fill in members
            m_ParameterName = ParameterName;
            m_enAccess      = enAccess;
            m_Callback      = pCallback;
            m_VariableId    = variableid;
            m_Scope         = scope;

            m_LabelModuleObserverList = new System.Collections.Hashtable();
            foreach(enumLabelModuleObserverType enObserver in listLabelModuleObserverType)
            {
                AddLabelModuleObserver(enObserver);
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
        public bool AddLabelModuleObserver(enumLabelModuleObserverType enObserver)
        {
            // Duplicates return false, but every newly added type returns true even if its attach
            // failed, so only RequiredObserversAttached reports attach failures.
            bool ret = false;
            if(m_LabelModuleObserverList.Contains(enObserver) == false)
            {
                LabelModuleObserverData labelModuleObserverData = new LabelModuleObserverData(enObserver);
                m_LabelModuleObserverList.Add(enObserver, labelModuleObserverData);
                AttachLabelModuleObserver(labelModuleObserverData);
                ret = true;
            }
            return ret;
        }
        //
        //
        public bool RemoveLabelModuleObserver(enumLabelModuleObserverType enObserver)
        {
            bool ret = false;
            if(m_LabelModuleObserverList.Contains(enObserver) == true)
            {
                // Stops the observation while the entry and its handle are still reachable, then
                // removes the entry.
                DetachLabelModuleObserver( (LabelModuleObserverData)m_LabelModuleObserverList[enObserver] );
                m_LabelModuleObserverList.Remove(enObserver);
                ret = true;
            }
            return ret;
        }
        //
        //
        private bool AttachLabelModuleObserver(LabelModuleObserverData obsData)
        {
            int iHandle = 0;
            ISDKLabelModule2 module2 = null;
            bool ret = false;
            // Every case starts only when Handle is zero or less, so an attached observation is
            // never started twice. Label uses the base ISDKLabelModule and counts as success
            // without checking any result; every other type needs the module to implement
            // ISDKLabelModule2 as well, and succeeds only when its start call returns 0.
            switch(obsData.ObserverType)
            {
                case enumLabelModuleObserverType.Label:
                    if( (SDKLabelModule != null) && (obsData.Handle <= 0) )
                    {
                        // Label passes 0 where the other types pass their own type value.
                        SDKLabelModule.StartLabelObservation(LabelModuleHandle, m_enAccess, m_ParameterName, CurrentLanguage, m_Scope, 0, out iHandle);
                        obsData.Handle = iHandle;
                        ret = true;
                    }
                    break;
                case enumLabelModuleObserverType.EnumItemList:
                    // When the module does not implement ISDKLabelModule2 the cast yields null,
                    // and the entry stays unattached with ret false.
                    module2 = SDKLabelModule as ISDKLabelModule2;
                    if( (module2 != null) && (obsData.Handle <= 0) 
                     && (module2.StartEnumListObservation(LabelModuleHandle
                                             , m_enAccess, m_ParameterName
                                             , CurrentLanguage, m_Scope
                                             , (int)obsData.ObserverType, out iHandle) == 0) )
                    {
                        obsData.Handle = iHandle;
                        ret = true;
                    }
                    break;
                case enumLabelModuleObserverType.ValidEnumItemList:
                    module2 = SDKLabelModule as ISDKLabelModule2;
                    // Same pattern as the enum item list case, with an extra false flag passed to
                    // the start call.
                    if( (module2 != null) && (obsData.Handle <= 0) 
                     && (module2.StartValidEnumListObservation(LabelModuleHandle
                                             , m_enAccess, m_ParameterName
                                             , CurrentLanguage, m_Scope
                                             , false
                                             , (int)obsData.ObserverType, out iHandle) == 0) )
                    {
                        obsData.Handle = iHandle;
                        ret = true;
                    }
                    break;
                case enumLabelModuleObserverType.Tooltip:
                    module2 = SDKLabelModule as ISDKLabelModule2;
                    // On a nonzero return code the handle is not stored, so the entry stays
                    // unattached.
                    if( (module2 != null) && (obsData.Handle <= 0)
                     && (module2.StartTooltipObservation(LabelModuleHandle
                                             , m_enAccess, m_ParameterName
                                             , CurrentLanguage, m_Scope
                                             , (int)obsData.ObserverType, out iHandle) == 0) )
                    {
                        obsData.Handle = iHandle;
                        ret = true;
                    }
                    break;
                case enumLabelModuleObserverType.HelpFile:
                    module2 = SDKLabelModule as ISDKLabelModule2;
                    // The help-file observation is started from the module handle and language
                    // only, without access type, parameter name or scope.
                    if( (module2 != null) && (obsData.Handle <= 0) 
                     && (module2.StartHelpFileObservation(LabelModuleHandle
                                            , CurrentLanguage
                                            , (int)obsData.ObserverType, out iHandle) == 0) )
                    {
                        obsData.Handle = iHandle;
                        ret = true;
                    }
                    break;
                case enumLabelModuleObserverType.HelpTopic:
                    module2 = SDKLabelModule as ISDKLabelModule2;
                    if( (module2 != null) && (obsData.Handle <= 0) 
                     && (module2.StartHelpTopicObservation(LabelModuleHandle
                                             , m_enAccess
                                             , m_ParameterName
                                             , CurrentLanguage
                                             , m_Scope
                                             , (int)obsData.ObserverType
                                             , out iHandle) == 0) )
                    {
                        obsData.Handle = iHandle;
                        ret = true;
                    }
                    break;
                case enumLabelModuleObserverType.CurrentEnumItem:
                    module2 = SDKLabelModule as ISDKLabelModule2;
                    // Same pattern as the other ISDKLabelModule2 cases, with an extra true flag
                    // passed to the start call.
                    if( (module2 != null) && (obsData.Handle <= 0) 
                     && (module2.StartCurrentEnumItemObservation(LabelModuleHandle
                                             , m_enAccess
                                             , m_ParameterName
                                             , CurrentLanguage
                                             , m_Scope
                                             , true
                                             , (int)obsData.ObserverType
                                             , out iHandle) == 0) )
                    {
                        obsData.Handle = iHandle;
                        ret = true;
                    }
                    break;
            }
            return ret;
        }
        //
        //
        private void DetachLabelModuleObserver(LabelModuleObserverData obsData)
        {
            // Label stops through the base interface and the other types through ISDKLabelModule2;
            // both act only on a positive handle and reset it to 0, so a later Attach can start
            // again.
            switch(obsData.ObserverType)
            {
                case enumLabelModuleObserverType.Label:
                    if( (SDKLabelModule != null) && (obsData.Handle > 0) )
                    {
                        SDKLabelModule.StopObservation(obsData.Handle);
                        obsData.Handle = 0;
                    }
                    break;
                case enumLabelModuleObserverType.EnumItemList:
                case enumLabelModuleObserverType.ValidEnumItemList:
                case enumLabelModuleObserverType.Tooltip:
                case enumLabelModuleObserverType.HelpFile:
                case enumLabelModuleObserverType.HelpTopic:
                case enumLabelModuleObserverType.CurrentEnumItem:
                    ISDKLabelModule2 module2 = SDKLabelModule as ISDKLabelModule2;
                    if( (module2 != null) && (obsData.Handle > 0) )
                    {
                        module2.StopObservation(obsData.Handle);
                        obsData.Handle = 0;
                    }
                    break;
            }
        }
        //
        //
        public override bool Initialize(IXPComponentManager pComponentManager, ISDKManager pManager
                                      , ISDKLabelModule pLabelModule, string strLangID)
        {
            bool ret = base.Initialize(pComponentManager, pManager, pLabelModule, strLangID);
            if(ret == true)
            {
                // Starts out true and is cleared by any unattached entry that fails to attach.
                // Example: if Label and Tooltip are requested and the module lacks
                // ISDKLabelModule2, Label attaches, Tooltip fails, and the flag becomes false.
                _bRequiredObserversAttached = true;
                // The shallow clone shares its LabelModuleObserverData objects with the live
                // table, so handles written during the loop land in the stored entries.
                System.Collections.Hashtable htObserverList = (System.Collections.Hashtable)m_LabelModuleObserverList.Clone();
                foreach (System.Collections.DictionaryEntry de in htObserverList)
                {
                    LabelModuleObserverData labelModuleObserverData = (LabelModuleObserverData)de.Value;
                    if( (labelModuleObserverData.Handle <= 0) 
                     && (AttachLabelModuleObserver(labelModuleObserverData) == false) )
                    {
                        _bRequiredObserversAttached = false;
                    }
                }
            }
            return ret;
        }
        //
        //
        public override void Release()
        {
            // Stops every observation and empties the table but keeps it, then lets the base
            // release itself.
            foreach (System.Collections.DictionaryEntry de in m_LabelModuleObserverList)
            {
                LabelModuleObserverData labelModuleObserverData = (LabelModuleObserverData)de.Value;
                DetachLabelModuleObserver(labelModuleObserverData);
            }
            m_LabelModuleObserverList.Clear();
            base.Release();
        }
        //
        //
        public override void OnLanguageIDChange(string strLangID)
        {
            // The base runs first, so each restarted observation reads CurrentLanguage after the
            // base has handled strLangID. Entries that never attached are skipped by Detach but
            // tried again by Attach.
            base.OnLanguageIDChange(strLangID);
            if(SDKLabelModule != null)
            {
                foreach (System.Collections.DictionaryEntry de in m_LabelModuleObserverList)
                {
                    LabelModuleObserverData labelModuleObserverData = (LabelModuleObserverData)de.Value;
                    DetachLabelModuleObserver(labelModuleObserverData);
                    // Attach starts a new observation here because Detach has just reset a
                    // positive handle to 0.
                    AttachLabelModuleObserver(labelModuleObserverData);
                }
            }
        }
        //
        //
        public override void Update(int hObserver, object varNewValue)
        {
            // Forwards with m_VariableId; hObserver is cast to enumLabelModuleObserverType, the
            // value passed when every type except Label was started.
            if(m_Callback != null)
            {
                m_Callback.OnUpdate(m_VariableId, (enumLabelModuleObserverType)hObserver, varNewValue);
            }
        }
        //
        //
        public override void Update(int hObserver, string bstrCurrentLabel)
        {
            if(m_Callback != null)
            {
                m_Callback.OnUpdate(m_VariableId, (enumLabelModuleObserverType)hObserver, bstrCurrentLabel);
            }
        }

    }

    /// <summary>
    /// Callback sink that forwards label-module notifications to another ISDKLabelModuleCB,
    /// choosing on each call between a job manager queue, BeginInvoke on a control, or a direct
    /// call.
    /// </summary>
    public class CSDKLabelModuleCBWrapper : ISDKLabelModuleCB
    {
        internal ZenbeFen.JobManager.clsJobManager JobManager
        {
            // Setting a job manager switches Update to queued delivery for the rest of the
            // object's life; nothing in this class turns the flag off again.
            set
            {
                _JobManager         = value;
                _bEnableJobManager  = true;
            }
        }
        // ----------------------------------------------
        // --- Members
        // ----------------------------------------------
        private delegate void delUpdate(int hHandle, string strCurrentLabel);
        /// <summary>
        /// delUpdate and delReleaseLabelModule match the two callback signatures, so they can be
        /// bound to the target's methods for BeginInvoke.
        /// </summary>
        private delegate void delReleaseLabelModule();
        /// <summary>
        /// Held as object; it is used for thread marshalling only when it is a Control.
        /// </summary>
        private object               _ControlToInvoke       = null;
        private ISDKLabelModuleCB    _MainLabelModuleCB     = null;
        /// <summary>
        /// 0 until Dispose first runs, then 1; this flag lets only one Dispose reach Release.
        /// </summary>
        private int                  _iExecutedDispose      = 0;
        private bool                 _bEnableJobManager     = false;
        private ZenbeFen.JobManager.clsJobManager _JobManager      = null;
        // ----------------------------------------------
        // --- Construction
        // ----------------------------------------------
        public CSDKLabelModuleCBWrapper(object ControlToInvoke, ISDKLabelModuleCB pLabelModuleCB)
        {
            _ControlToInvoke    = ControlToInvoke;
            _MainLabelModuleCB  = pLabelModuleCB;
        }
        // ----------------------------------------------
        // --- IDisposable methods
        // ----------------------------------------------
        public void Dispose()
        {
            // CompareExchange sets the flag atomically, so only the first Dispose call, even
            // across threads, reaches Release; finalization is suppressed only when Release
            // reports success.
            if(System.Threading.Interlocked.CompareExchange(ref _iExecutedDispose, 1, 0) == 0)
            {
                if(Release(true))
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
        //
        //
        ~CSDKLabelModuleCBWrapper()
        {
            // Runs only when Dispose did not suppress finalization, and drops the same references.
            Release(false);
        }
        //
        //
        protected virtual bool Release(bool bCalledFromDispose)
        {
            // Only drops the two references; after this, Update and ReleaseLabelModule have no
            // target to forward to.
            bool ret = false;
            try
            {
                _MainLabelModuleCB = null;
                _ControlToInvoke  = null;
                ret               = true;
            }
            catch
            {
                ret = false;
            }
            return ret;
        }
        // ----------------------------------------------
        // --- ISDKLabelModuleCB methods
        // ----------------------------------------------
        void ISDKLabelModuleCB.Update(int hHandle, string strCurrentLabel)
        {
            try
            {
                bool bCallMethod = true;
                //
                if(_bEnableJobManager == true)
                {
                    _JobManager.QueueJob(new CWGenericSDKModule.Jobs.CJobUpdateLabelModule(hHandle, strCurrentLabel, new ZenbeFen.JobManager.delAsyncJobExecute(JobExecuter)));
                    bCallMethod = false;
                }
                else
                {
                    // Without a job manager, the call is posted with BeginInvoke only for a
                    // Control whose handle exists and that needs invoking; a non-Control, a
                    // control without a handle, or a call already on the control's thread falls
                    // through to the direct call.
                    if(_ControlToInvoke is Control)
                    {
                        if( ((Control)_ControlToInvoke).IsHandleCreated )
                        {
                            // --- If both are on different threads
                            if(((Control)_ControlToInvoke).InvokeRequired)
                            {
                                // --- Post to another thread
                                bCallMethod         = false;
                                // The array order matches the delUpdate parameters, hHandle then
                                // strCurrentLabel.
                                object[] objParams  = new object[2];
                                objParams[0]        = hHandle;
                                objParams[1]        = strCurrentLabel;
                                ((Control)_ControlToInvoke).BeginInvoke(new delUpdate(_MainLabelModuleCB.Update), objParams);
                            }
                        }
                    }
                }
                if(bCallMethod == true)
                {
                    _MainLabelModuleCB.Update(hHandle, strCurrentLabel);
                }
            }
            catch(Exception exception)
            {
                // Exceptions raised while queuing, posting or calling directly are written to
                // Trace and not passed back to the caller.
                Trace.WriteLine(exception.Message);
            }
        }
        //
        //
        void ISDKLabelModuleCB.ReleaseLabelModule()
        {
            try
            {
                bool bCallMethod = true;
                //
                if(_bEnableJobManager == false)
                {
                    if(_ControlToInvoke is Control)
                    {
                        if( ((Control)_ControlToInvoke).IsHandleCreated )
                        {
                            // --- If both are on different threads
                            if(((Control)_ControlToInvoke).InvokeRequired)
                            {
                                // --- Post to another thread
                                ((Control)_ControlToInvoke).BeginInvoke(new delReleaseLabelModule(_MainLabelModuleCB.ReleaseLabelModule));
                                bCallMethod         = false;
                            }
                        }
                    }
                }
                if(bCallMethod == true)
                {
                    _MainLabelModuleCB.ReleaseLabelModule();
                }
            }
            catch(Exception exception)
            {
                Trace.WriteLine(exception.Message);
            }
        }
        // ----------------------------------------------
        // --- Private methods
        // ----------------------------------------------
        private bool JobExecuter(clsAsyncJob job, bool bSynchronous)
        {
            // Returns true for any CJobUpdateLabelModule, even when the target has already been
            // released; other job types return false.
            bool ret = false;
            if(job is CWGenericSDKModule.Jobs.CJobUpdateLabelModule)
            {
                ret = true;
                CWGenericSDKModule.Jobs.CJobUpdateLabelModule realJob = (CWGenericSDKModule.Jobs.CJobUpdateLabelModule)job;
                // The field is read once into a local, so a Release between the null check and the
                // call cannot null the reference being used.
                ISDKLabelModuleCB MainLabelModuleCB = _MainLabelModuleCB;
                if(MainLabelModuleCB != null)
                {
                    MainLabelModuleCB.Update(realJob.hHandle, realJob.CurrentLabel);
                }
            }
            return ret;
        }
    }
}
