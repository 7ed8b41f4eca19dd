/*
 * Reads the parameter dataset of one function block through an asynchronous SDK and reports
 * progress, errors and the finished output tree through events. A caller constructs it, reports
 * connection changes and calls Start. The class then optionally writes a "pre" value to a
 * parameter, to the offline and then the online object where each exists. It requests the
 * structure module through a CPRQueue and builds a CReadMenu tree from the modules for the
 * function id, plus an optional header. It may run a refresh method, then starts the tree's
 * observer; when the tree is done, an optional "post" value is written and OnFinished delivers a
 * COutputMenu. Writes and refresh advance through the ISDKAsyncStatus Status setter, queue
 * requests return through OnAsyncResult, a CLASSSTATE field orders every step, and all failures
 * route through FatalError.
 */
using System;
using System.Runtime.InteropServices;
using LorraFen;
using SDKTYPELIBLib;
using SDKSTRUCTURELib;

using CWGenericSDKModule;

namespace LorraFen.ParameterReader
{
    /// <summary>
    /// reads dataset of a function block in offline or online mode
    /// </summary>
    [ComVisible(false)]
    public class CParameterReader: CBaseDisposable, IXPAsyncStatusCallback, ISDKAsyncStatus
    {
        /// <summary>
        /// Default SDK module requested from the queue; the constructor replaces it only with a
        /// non-empty argument.
        /// </summary>
        private const string _csStructureModuleID = "StructureModule";
        private const string _csLabelModuleID = "LabelModule";

        // header id's
        public const string _csHeaderOfflineMenuId = "HeaderOfflineMenuId";
        public const string _csHeaderOnlineMenuId = "HeaderOnlineMenuId";
        public const string _csHeaderOfflineParameterIds = "HeaderOfflineParameterIds";
        public const string _csHeaderOnlineParameterIds = "HeaderOnlineParameterIds";
        /// <summary>
        /// _sHeaderMenu is expected as one of the header keys above, then this divider, then a
        /// value; AddHeaderMenu takes the text after the first divider and picks the header mode by
        /// which key the string starts with.
        /// </summary>
        public const string _csIdValueDivider = "=";
        /// <summary>
        /// Separates items in a parameter-list header value; AddHeaderMenu appends one to the end
        /// so the last item is terminated as well.
        /// </summary>
        private const string _csHeaderParamterListDivider = ",";
        /// <summary>
        /// A header list item with this prefix becomes fixed text instead of a parameter read from
        /// the data.
        /// </summary>
        private const string _csHeaderLiteral = "literal:";

        /// <summary>
        /// Labels given to literal header items by their position in the list; a literal past the
        /// sixth uses its own text as label.
        /// </summary>
        public static readonly string[] _csHeaderElementLabels = new string[]{"Device","Tag","Address","Bus","State","SerialNumber"};
        /// <summary>
        /// A header is added only when it has exactly this many elements, which matches the label
        /// count above.
        /// </summary>
        public const int _ciHeaderNbrOfElements = 6;

        // header id's
        public const string _csHeaderModuleId = "__HEADERMODULE__";
        /// <summary>
        /// Names of the wrapping module and menu nodes that carry the header inside the read tree.
        /// </summary>
        public const string _csHeaderMenuId = "__HEADERMENU__";

        /// <summary>
        /// Object id of a method looked up in online access and executed by RefreshDataSet when a
        /// dataset refresh is requested.
        /// </summary>
        public const string _csMethodRefreshDataSetId = "__DDC__METHOD_REFRESH_DATASET";

        // progress in %
        private const string _csProgressStart = "Label.PR.ProgessInitParameters";
        private const string _csProgressWaitStructure = "Label.PR.ProgessWaitStructure";
        private const string _csProgressLoadStructure = "Label.PR.ProgessLoadStructure";
        private const string _csProgressStartObserver = "Label.PR.ProgessMenuCalculationStart";
        private const string _csProgressWaitObserver = "Label.PR.ProgessMenuCalculationRuns";

        // see above
        private const int _ciProgressStartVal = 0; //0%
        private const int _ciProgressWaitStructureVal = 1; //1%
        private const int _ciProgressLoadStructureVal = 5; //5%
        private const int _ciProgressStartObserverVal = 9; //9%
        private const int _ciProgressWaitObserverVal = 10; //10%...100%

        private const int _ciProgressMax = 100;
        /// <summary>
        /// Observer progress is spread over 100 - 10 = 90 percentage points above the start value;
        /// see CReadMenu_OnProgress.
        /// </summary>
        private const int _ciProgressObserverPartVal = _ciProgressMax - _ciProgressWaitObserverVal;

        // error texts
        private const string _csErrorTextSDKManagerNull = "Error.PR.SDKManagerNull";
        private const string _csErrorTextSDKLabelModuleNull = "Error.PR.SDKLabelModuleNull";
        private const string _csErrorTextComponentManagerNull = "Error.PR.ComponentManagerNull";
        private const string _csErrorTextStateChangeFrom = "Error.PR.StateChangeFrom";
        private const string _csErrorTextStateChangeTo = "Error.PR.StateChangeTo";
        private const string _csErrorTextStateChangeEnd = "Error.PR.StateChangeEnd";
        private const string _csErrorTextStructureModuleNull = "Error.PR.StructureModuleNull";
        private const string _csErrorTextStructureModuleReqFailed = "Error.PR.StructureModuleReqFailed";
        private const string _csErrorTextOnAsyncResultWrongId = "Error.PR.OnAsyncResultWrongId";
        private const string _csErrorTextOnlineOnDisconnect = "Error.PR.OnlineOnDisconnect";
        private const string _csErrorTextNoModulesInFuncID = "Error.PR.NoModulesInFuncID";
        private const string _csErrorTextDisconnectInOnline = "Error.PR.DisconnectInOnline";
        private const string _csErrorTextPrePostValueType = "Error.PR.PrePostValueType";

        public const string _csErrorTextLabelPre = "Error.PR.LabelPre";
        public const string _csErrorTextLabelPost = "Error.PR.LabelPost";

        // SDK call back id's
		private const int _ciHdlGetStructureModule = 1;
		/// <summary>
		/// Handles passed to the queue and matched in OnAsyncResult: 1 for the structure module
		/// request, 2 for the release started by StopObserver.
		/// </summary>
		private const int _ciHdlReleaseQueue = 2;

        /// <summary>
        /// Lifecycle of one read; SetState holds the table of allowed moves, and FatalError can
        /// enter ERROR from any state.
        /// </summary>
        private enum CLASSSTATE
        {
            CLASSSTATE_CONSTRUCTED = 0,
            CLASSSTATE_START = 1,
            CLASSSTATE_WAIT_STRUCTURE_MODULE = 2,
            CLASSSTATE_BUILD_STRUCTURE = 3,
            CLASSSTATE_REFRESH_DATASET = 4,
            CLASSSTATE_RUN_OBSERVER = 5,
            CLASSSTATE_SHUTDOWN = 6,
            CLASSSTATE_ABORT = 7,
            CLASSSTATE_ERROR = 8
        }

        /// <summary>
        /// Raised by FatalError with ERRORLEVEL_ERROR; every event passes the function id given to
        /// the constructor.
        /// </summary>
        public delegate void DelOnError(long lFunctionId, CParameterReader.ERRORLEVEL enErrorlevel, string sErrorText);
        public event DelOnError OnError;

        public delegate void DelOnProgress(long lFunctionId, int iPercent, string sProgressText);
        public event DelOnProgress OnProgress;

        /// <summary>
        /// Carries the output root only after a completed read; Stop, abort and error paths raise
        /// it with a null root.
        /// </summary>
        public delegate void DelOnFinished(long lFunctionId, bool bSuccess, COutputItem objPrintRootMenu);
        public event DelOnFinished OnFinished;

        public enum ERRORLEVEL
        {
	        ERRORLEVEL_ERROR = 0,
            ERRORLEVEL_WARNING = 1,
            ERRORLEVEL_INFO = 2
        }

        private long _lFunctionId = 0;
        private IStructure _pDKStructureModule = null;
        private string _sStructureModuleID = _csStructureModuleID;
        /// <summary>
        /// Pre/post writes are enabled only when the constructor got a non-empty parameter id;
        /// while this stays null both writes are skipped.
        /// </summary>
        private string _sPrePostParameterID = null;
        private string _sPrePostMenuID = null;
        private int _iPrePostValuePre = 0;
        private int _iPrePostValuePost = 0;
        private string _sHeaderMenu = null;
        /// <summary>
        /// Starts false and changes only through OnConnectionStatusChange, so an online read fails
        /// unless a connection was reported before the structure module arrives.
        /// </summary>
        private bool _bIsConnected = false;

        private CWorkingInfo _WorkingInfo = null;
        /// <summary>
        /// Created by Start and disposed in DestroyActiveData; whether it exists decides if
        /// FatalError needs a release round trip or can dispose at once.
        /// </summary>
        private CPRQueue _CPRQueue = null;
        private CLASSSTATE _enState = CLASSSTATE.CLASSSTATE_CONSTRUCTED;
        
        /// <summary>
        /// Root of the read tree built in CreateReadTree; its OnDone and OnProgress events drive
        /// completion and progress.
        /// </summary>
        private CReadMenu _CReadMenu = null;
        /// <summary>
        /// Denominator for progress; starts at 1 and is replaced by the tree's item count in
        /// CreateReadTree.
        /// </summary>
        private int _iDianavNumberOfItems = 1;
        private int _iItemsDone = 0;

        /// <summary>
        /// Stores the SDK objects in a CWorkingInfo and fixes the options for later steps; no SDK
        /// call is made until Start.
        /// </summary>
        public CParameterReader(ISDKManager pSDKManager, IXPComponentManager pComponentManager, ISDKLabelModule pSDKLabelModule,
            string sNewLanguageID, string sStructureModuleID, long lFunctionId, string sPrePostParameterID, string sPrePostMenuID,
            string sPrePostValuePre, string sPrePostValuePost, string sHeaderMenu,
            bool bExecuteMenuContext, bool bRefreshDataSet
            )
        {
            _WorkingInfo = new CWorkingInfo(pSDKManager, pComponentManager, pSDKLabelModule);

            _WorkingInfo.LanguageID = sNewLanguageID;
            // Online reading and invalid-item handling get their real values later, from
            // GetModulesForFunctionId and from Start.
            _WorkingInfo.ReadOnline = false;
            _WorkingInfo.ShowInvalidParameters = false;
            _WorkingInfo.TraverseInvalidMenus = false;
            _WorkingInfo.ExecuteMenuContext = bExecuteMenuContext;
            _WorkingInfo.RefreshDataSet = bRefreshDataSet;

            _sHeaderMenu = sHeaderMenu;

            if(null != sStructureModuleID && sStructureModuleID.Length > 0)
            {
                _sStructureModuleID = sStructureModuleID;
            }
            _lFunctionId = lFunctionId;

            if(null != sPrePostParameterID && sPrePostParameterID.Length > 0)
            {
                _sPrePostParameterID = sPrePostParameterID;
                _sPrePostMenuID = sPrePostMenuID;
                try
                {
                    // Convert.ToInt32 throws on text that is not a whole number in Int32 range; a
                    // null string yields 0.
                    _iPrePostValuePre = Convert.ToInt32(sPrePostValuePre);
                    _iPrePostValuePost = Convert.ToInt32(sPrePostValuePost);
                }
                catch
                {
                    // The state is still CONSTRUCTED and no queue exists, so FatalError moves to
                    // ERROR, raises OnError and disposes this object without raising OnFinished.
                    FatalError(LocHelper.GetString(CParameterReader._csErrorTextPrePostValueType));
                }
            }
        }

        /// <summary>
        /// Only a drop from connected to disconnected while building, refreshing or observing is
        /// fatal; any other change is just recorded.
        /// </summary>
        public void OnConnectionStatusChange(bool bIsConnected)
        {
            CheckDisposedStateThrowException();
            if(true == _bIsConnected && false == bIsConnected)
            {
                if(CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE == _enState
                    || CLASSSTATE.CLASSSTATE_REFRESH_DATASET == _enState
                    || CLASSSTATE.CLASSSTATE_RUN_OBSERVER == _enState)
                {
                    // A queue exists in these states, so FatalError releases it and the failed
                    // OnFinished follows from PostActionFinish after any post-write.
                    FatalError(LocHelper.GetString(_csErrorTextDisconnectInOnline));
                }
            }
            _bIsConnected = bIsConnected;
        }

        /// <summary>
        /// Returns false when the state is not CONSTRUCTED or a required SDK object is missing;
        /// each such case has already gone through FatalError.
        /// </summary>
        public bool Start(bool bShowInvalidParameters, bool bTraverseInvalidMenus)
        {
            CheckDisposedStateThrowException();

            RaiseOnProgress(_ciProgressStartVal, LocHelper.GetString(_csProgressStart));

            // Allowed only from CONSTRUCTED, so a second Start without a completed Stop fails.
            bool bRet = SetState(CLASSSTATE.CLASSSTATE_START);

            // Set before any SDK work so the read tree built later sees them.
            _WorkingInfo.ShowInvalidParameters = bShowInvalidParameters;
            _WorkingInfo.TraverseInvalidMenus = bTraverseInvalidMenus;

            if(true == bRet && null == _WorkingInfo.SDKManager)
            {
                // State is START and no queue exists yet, so FatalError disposes this object and
                // raises OnFinished(false, null) directly.
                bRet = FatalError(LocHelper.GetString(_csErrorTextSDKManagerNull));
            }
            if(true == bRet && null == _WorkingInfo.SDKLabelModule)
            {
                bRet = FatalError(LocHelper.GetString(_csErrorTextSDKLabelModuleNull));
            }
            if(true == bRet && null == _WorkingInfo.ComponentManager)
            {
                bRet = FatalError(LocHelper.GetString(_csErrorTextComponentManagerNull));
            }
            if(true == bRet)
            {
                bRet = SetState(CLASSSTATE.CLASSSTATE_WAIT_STRUCTURE_MODULE);
                if(true == bRet)
                {
                    RaiseOnProgress(_ciProgressWaitStructureVal, LocHelper.GetString(_csProgressWaitStructure));
                    // The queue must exist before the pre-write, because PrePostActionContinue
                    // uses it to request the structure module when the write ends.
                    _CPRQueue = new CPRQueue(_WorkingInfo);

                    // Pre-write tries offline, then online; when neither object resolves the
                    // structure module is requested at once, otherwise the request waits until the
                    // Status setter reports the write's end.
                    _enPrePostState = enPREPOSTSTATE.PREPOST_PREOFFLINE;
                    if(false == PrePostActionWriteEnter(enumSDKAccessType.enumSDKAccessTypeOffline, _iPrePostValuePre))
                    {
                        _enPrePostState = enPREPOSTSTATE.PREPOST_PREONLINE;
                        if(false == PrePostActionWriteEnter(enumSDKAccessType.enumSDKAccessTypeOnline, _iPrePostValuePre))
                        {
                            // The result arrives in OnAsyncResult with handle 1.
                            _CPRQueue.ReqSDKModule(_ciHdlGetStructureModule, this, _sStructureModuleID);
                        }
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Acts by current state and returns true only from CONSTRUCTED or WAIT_STRUCTURE_MODULE.
        /// In the building, refreshing and observing states it returns false, and OnFinished(true,
        /// null) follows later when the queue release callback arrives in ABORT.
        /// </summary>
        public bool Stop()
        {
            CheckDisposedStateThrowException();

            bool bRet = false;
            bool bAsynchFinished = true;

            switch(_enState)
            {
            // Nothing runs, so OnFinished(true, null) is raised synchronously below.
            case CLASSSTATE.CLASSSTATE_CONSTRUCTED:
                bRet = true;
                break;
            case CLASSSTATE.CLASSSTATE_START:
                bRet = SetState(CLASSSTATE.CLASSSTATE_CONSTRUCTED);
                StopObserver();
                break;
            case CLASSSTATE.CLASSSTATE_WAIT_STRUCTURE_MODULE:
                // Set directly, as SetState has no move from WAIT_STRUCTURE_MODULE to CONSTRUCTED;
                // a structure module result arriving later is then skipped by the state check in
                // OnAsyncResult.
                _enState = CLASSSTATE.CLASSSTATE_CONSTRUCTED;
                bRet = true;
                StopObserver();
                // OnFinished(true, null) is not raised below here; it comes from PostActionFinish
                // after any post-write.
                bAsynchFinished = false;
                if(true == bRet)
                {
                    PostActionStart(enPOSTCOMPLETEACTION.POSTACT_ONFINISHED_TRUE_NULL);
                }
                else
                {
                    PostActionStart(enPOSTCOMPLETEACTION.POSTACT_NOTHING);
                }
                break;
            case CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE:
            case CLASSSTATE.CLASSSTATE_REFRESH_DATASET:
            case CLASSSTATE.CLASSSTATE_RUN_OBSERVER:
                // ABORT makes the release callback (handle 2) reset to CONSTRUCTED and raise
                // OnFinished(true, null); the post action itself adds nothing.
                SetState(CLASSSTATE.CLASSSTATE_ABORT);
                StopObserver();
                bAsynchFinished = false;
                PostActionStart(enPOSTCOMPLETEACTION.POSTACT_NOTHING);
                bRet = false;
                break;
            // A stop is already pending, so nothing more is started.
            case CLASSSTATE.CLASSSTATE_ABORT:
                bRet = false;
                break;
            case CLASSSTATE.CLASSSTATE_SHUTDOWN:
            case CLASSSTATE.CLASSSTATE_ERROR:
                bRet = false;
                break;
            default:
                bRet = false;
                break;
            }
            if(true == bRet)
            {
                if(true == bAsynchFinished)
                {
                    RaiseOnFinished(true, null);
                }
            }
            return bRet;
        }

        /// <summary>
        /// Frees the queue and read tree, then the working info; DestroyActiveData skips members
        /// already cleared by an earlier release callback.
        /// </summary>
        public override void Dispose()
        {
            DestroyActiveData();

            if(null != _WorkingInfo)
            {
                _WorkingInfo.Dispose();
                _WorkingInfo = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Aborts and frees the read tree and queue and drops the structure module; called from
        /// Dispose and when the queue release (handle 2) completes.
        /// </summary>
        private void DestroyActiveData()
        {
            if(null != _CReadMenu)
            {
                _CReadMenu.Abort();
            }

            if(null != _CPRQueue)
            {
                _CPRQueue.Dispose();
                _CPRQueue = null;
            }
            if(null != _CReadMenu)
            {
                // Handlers are removed before disposal so the tree no longer reaches this object's
                // handlers.
                _CReadMenu.OnDone -= new CReadItem.DelOnDone(this.CReadMenu_OnDone);
                _CReadMenu.OnProgress -= new CReadItem.DelOnProgress(this.CReadMenu_OnProgress);
                _CReadMenu.Abort();
                _CReadMenu.Dispose();
                _CReadMenu = null;
            }

            _pDKStructureModule = null;
        }

        /// <summary>
        /// Starts shutdown without freeing anything: the tree is aborted and the queue is asked to
        /// release, and that completion arrives in OnAsyncResult with handle 2, where
        /// DestroyActiveData runs.
        /// </summary>
        private void StopObserver()
        {
            if(null != _CReadMenu)
            {
                _CReadMenu.Abort();
            }
            if(null != _CPRQueue)
            {
                _CPRQueue.Release(_ciHdlReleaseQueue, this);
            }
        }

        /// <summary>
        /// Which completion PostActionFinish delivers once the post-write sequence ends.
        /// </summary>
        private enum enPOSTCOMPLETEACTION
        {
            POSTACT_INITIALIZED = 0,
            POSTACT_NOTHING = 1,
            POSTACT_ONFINISHED_TRUE_NULL = 2,
            POSTACT_ONFINISHED_FALSE_NULL = 3,
            POSTACT_ONDONE = 4
        }
        /// <summary>
        /// Stays INITIALIZED until the first PostActionStart and nothing resets it, so only the
        /// first post action in this object's life runs and later calls are ignored.
        /// </summary>
        private enPOSTCOMPLETEACTION _enPostCompleteAction = enPOSTCOMPLETEACTION.POSTACT_INITIALIZED;
        /// <summary>
        /// Records which completion to deliver, then runs the post-write offline and online where
        /// each object resolves; with no post object it finishes at once.
        /// </summary>
        private void PostActionStart(enPOSTCOMPLETEACTION enAction)
        {
            if(enPOSTCOMPLETEACTION.POSTACT_INITIALIZED == _enPostCompleteAction)
            {
                _enPostCompleteAction = enAction;

                _enPrePostState = enPREPOSTSTATE.PREPOST_POSTOFFLINE;
                if(false == PrePostActionWriteEnter(enumSDKAccessType.enumSDKAccessTypeOffline, _iPrePostValuePost))
                {
                    _enPrePostState = enPREPOSTSTATE.PREPOST_POSTONLINE;
                    if(false == PrePostActionWriteEnter(enumSDKAccessType.enumSDKAccessTypeOnline, _iPrePostValuePost))
                    {
                        PostActionFinish();
                    }
                }
            }
        }

        /// <summary>
        /// Delivers the completion recorded by PostActionStart. ONDONE moves RUN_OBSERVER to
        /// SHUTDOWN and releases the queue, so the later handle 2 callback returns the state to
        /// CONSTRUCTED for a new Start.
        /// </summary>
        private void PostActionFinish()
        {
            switch(_enPostCompleteAction)
            {
            case enPOSTCOMPLETEACTION.POSTACT_ONDONE:
                SetState(CLASSSTATE.CLASSSTATE_SHUTDOWN);
                StopObserver();
                // _COutputMenu was built in CReadMenu_OnDone before this action was chosen.
                RaiseOnFinished(true, _COutputMenu);
                break;
            case enPOSTCOMPLETEACTION.POSTACT_ONFINISHED_FALSE_NULL:
                RaiseOnFinished(false, null);
                break;
            case enPOSTCOMPLETEACTION.POSTACT_ONFINISHED_TRUE_NULL:
                RaiseOnFinished(true, null);
                break;
            case enPOSTCOMPLETEACTION.POSTACT_NOTHING:
            default:
                break;
            }
        }

        /// <summary>
        /// Starts the refresh only for an online read with refresh requested, a reported connection
        /// and a method object that resolves; otherwise returns false and OnGotStructureModule
        /// starts the observer itself.
        /// </summary>
        private bool RefreshDataSet()
        {
            bool bRefreshDataSetStarted = false;

            if(true == _WorkingInfo.ReadOnline && true == _WorkingInfo.RefreshDataSet && true == _bIsConnected && null != _WorkingInfo.SDKManager)
            {
                // The refresh method is looked up in online access only.
                ISDKDDObjectID pSDKDDObjectID = _WorkingInfo.SDKManager.GetObjectID(enumSDKAccessType.enumSDKAccessTypeOnline, _csMethodRefreshDataSetId);
                if(null != pSDKDDObjectID)
                {
                    bRefreshDataSetStarted = SetState(CLASSSTATE.CLASSSTATE_REFRESH_DATASET);
                    _enPrePostState = enPREPOSTSTATE.PREPOST_REFRESH_DATASET;
                    if(true == bRefreshDataSetStarted)
                    {
                        // When the refresh ends, the Status setter calls PrePostActionContinue,
                        // whose REFRESH_DATASET case starts the observer.
                        Status = enumSDKAsyncStatus.enumSDKAsyncStatusWorkerBusy;
                        // Runs the method without a surrounding menu and with 0 as the value
                        // argument.
                        _WorkingInfo.SDKManager.DDProcessing.ExecuteMenuObject(null, pSDKDDObjectID, 0, this);
                    }
                }
            }

            return bRefreshDataSetStarted;
        }


        /// <summary>
        /// Step of the write and refresh sequence that the next final Status belongs to;
        /// PrePostActionContinue switches on it.
        /// </summary>
        private enum enPREPOSTSTATE
        {
            PREPOST_PREOFFLINE = 0,
            PREPOST_PREONLINE = 1,
            PREPOST_REFRESH_DATASET = 2,
            PREPOST_POSTOFFLINE = 3,
            PREPOST_POSTONLINE = 4
        };

        /// <summary>
        /// Returns true only when a write was started; returns false when there is no SDK manager
        /// or pre/post parameter id, or when the id does not resolve in this access type, and
        /// callers take false as skip to the next step.
        /// </summary>
        private bool PrePostActionWriteEnter(enumSDKAccessType enAccess, int iValue)
        {
            bool bStarted = false;
            if(null != _WorkingInfo.SDKManager && null != _sPrePostParameterID)
            {
                ISDKDDObjectID pSDKDDObjectID = _WorkingInfo.SDKManager.GetObjectID(enAccess, _sPrePostParameterID);
                if(null != pSDKDDObjectID)
                {
                    //first menu
                    ISDKDDObjectID pSDKDDMenuObjectID = null;
                    if(null != _sPrePostMenuID && _sPrePostMenuID.Length > 0)
                    {
                        pSDKDDMenuObjectID = _WorkingInfo.SDKManager.GetObjectID(enAccess, _sPrePostMenuID);
                    }
                    // If a menu id is given and resolves, the parameter is written inside that
                    // menu, which is started and entered here and left again in
                    // PrePostActionWriteExit.
                    if(null != pSDKDDMenuObjectID)
                    {
                        _WorkingInfo.SDKManager.DDProcessing.StartMenu(pSDKDDMenuObjectID, null);
                        _WorkingInfo.SDKManager.DDProcessing.EnterMenuObject(pSDKDDMenuObjectID, pSDKDDObjectID, null);
                    }

                    // Busy does not advance the sequence; a later final status set on this object
                    // does.
                    this.Status = enumSDKAsyncStatus.enumSDKAsyncStatusWorkerBusy;
                    _WorkingInfo.SDKManager.DDProcessing.ExecuteMenuObject(pSDKDDMenuObjectID, pSDKDDObjectID, iValue, this);
                    bStarted = true;
                }
            }
            return bStarted;
        }

        /// <summary>
        /// Leaves the menu set up by PrePostActionWriteEnter, resolving the same ids again; with no
        /// resolving menu it does nothing.
        /// </summary>
        private void PrePostActionWriteExit(enumSDKAccessType enAccess)
        {
            if(null != _WorkingInfo.SDKManager && null != _sPrePostParameterID)
            {
                ISDKDDObjectID pSDKDDObjectID = _WorkingInfo.SDKManager.GetObjectID(enAccess, _sPrePostParameterID);
                if(null != pSDKDDObjectID)
                {
                    //first menu
                    ISDKDDObjectID pSDKDDMenuObjectID = null;
                    if(null != _sPrePostMenuID && _sPrePostMenuID.Length > 0)
                    {
                        pSDKDDMenuObjectID = _WorkingInfo.SDKManager.GetObjectID(enAccess, _sPrePostMenuID);
                    }
                    if(null != pSDKDDMenuObjectID)
                    {
                        _WorkingInfo.SDKManager.DDProcessing.ExitMenuObject(pSDKDDMenuObjectID, pSDKDDObjectID, null);
                        _WorkingInfo.SDKManager.DDProcessing.ExitMenu(pSDKDDMenuObjectID, null);
                    }
                }
            }
        }

        /// <summary>
        /// Called from the Status setter after a write or refresh ends, on success and failure
        /// alike, and picks the next step from _enPrePostState. Example: with both objects present,
        /// Start writes offline (PREOFFLINE), this call writes online (PREONLINE), and the next
        /// call requests the structure module.
        /// </summary>
        private void PrePostActionContinue()
        {
            switch(_enPrePostState)
            {
            case enPREPOSTSTATE.PREPOST_PREOFFLINE:
                PrePostActionWriteExit(enumSDKAccessType.enumSDKAccessTypeOffline);
                _enPrePostState = enPREPOSTSTATE.PREPOST_PREONLINE;
                if(false == PrePostActionWriteEnter(enumSDKAccessType.enumSDKAccessTypeOnline, _iPrePostValuePre))
                {
                    _CPRQueue.ReqSDKModule(_ciHdlGetStructureModule, this, _sStructureModuleID);
                }
                break;
            case enPREPOSTSTATE.PREPOST_PREONLINE:
                PrePostActionWriteExit(enumSDKAccessType.enumSDKAccessTypeOnline);
                _CPRQueue.ReqSDKModule(_ciHdlGetStructureModule, this, _sStructureModuleID);
                break;
            case enPREPOSTSTATE.PREPOST_REFRESH_DATASET:
                StartObserver();
                break;
            case enPREPOSTSTATE.PREPOST_POSTOFFLINE:
                PrePostActionWriteExit(enumSDKAccessType.enumSDKAccessTypeOffline);
                _enPrePostState = enPREPOSTSTATE.PREPOST_POSTONLINE;
                if(false == PrePostActionWriteEnter(enumSDKAccessType.enumSDKAccessTypeOnline, _iPrePostValuePost))
                {
                    PostActionFinish();
                }
                break;
            case enPREPOSTSTATE.PREPOST_POSTONLINE:
                PrePostActionWriteExit(enumSDKAccessType.enumSDKAccessTypeOnline);
                PostActionFinish();
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Starts as busy; a final value set here is the only trigger for PrePostActionContinue.
        /// </summary>
        private SDKTYPELIBLib.enumSDKAsyncStatus _enSDKAsyncStatus = SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatusWorkerBusy;
        private enPREPOSTSTATE _enPrePostState = enPREPOSTSTATE.PREPOST_PREOFFLINE;

        private void RaiseOnError(ERRORLEVEL enErrorlevel, string sErrorText)
        {
            if(null != OnError)
            {
                OnError(_lFunctionId, enErrorlevel, sErrorText);
            }
        }

        private void RaiseOnProgress(int iPercent, string sProgressText)
        {
            if(null != OnProgress)
            {
                OnProgress(_lFunctionId, iPercent, sProgressText);
            }
        }

        private void RaiseOnFinished(bool bSuccess, COutputItem objOutputRootMenu)
        {
            if(null != OnFinished)
            {
                OnFinished(_lFunctionId, bSuccess, objOutputRootMenu);
            }
        }

        /// <summary>
        /// Applies a move only if allowed from the current state; otherwise calls FatalError with a
        /// localized from/to message and returns false. Allowed: ABORT or SHUTDOWN to CONSTRUCTED,
        /// CONSTRUCTED to START, START to WAIT_STRUCTURE_MODULE, that to BUILD_STRUCTURE, BUILD to
        /// REFRESH_DATASET, BUILD or REFRESH to RUN_OBSERVER, RUN_OBSERVER to SHUTDOWN, and BUILD,
        /// REFRESH or RUN_OBSERVER to ABORT.
        /// </summary>
        private bool SetState(CLASSSTATE newState)
        {
            bool bRet = false;
            switch(newState)
            {
            case CLASSSTATE.CLASSSTATE_CONSTRUCTED:
                if(CLASSSTATE.CLASSSTATE_ABORT == _enState
                    || CLASSSTATE.CLASSSTATE_SHUTDOWN == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_START:
                if(CLASSSTATE.CLASSSTATE_CONSTRUCTED == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_WAIT_STRUCTURE_MODULE:
                if(CLASSSTATE.CLASSSTATE_START == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE:
                if(CLASSSTATE.CLASSSTATE_WAIT_STRUCTURE_MODULE == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_REFRESH_DATASET:
                if(CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_RUN_OBSERVER:
                if(CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE == _enState
                    || CLASSSTATE.CLASSSTATE_REFRESH_DATASET == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_SHUTDOWN:
                if(CLASSSTATE.CLASSSTATE_RUN_OBSERVER == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_ABORT:
                if(CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE == _enState
                    || CLASSSTATE.CLASSSTATE_REFRESH_DATASET == _enState
                    || CLASSSTATE.CLASSSTATE_RUN_OBSERVER == _enState)
                {
                    bRet = true;
                }
                break;
            case CLASSSTATE.CLASSSTATE_ERROR:
                // ERROR is entered only through FatalError, never as a SetState target.
                bRet = false;
                break;
            default:
                break;
            }
            if(true == bRet)
            {
                _enState = newState;
            }
            else
            {
                // The message is built before FatalError switches the state, so it names the state
                // the move was refused from.
                FatalError(LocHelper.GetString(_csErrorTextStateChangeFrom)+ _enState.ToString() + LocHelper.GetString(_csErrorTextStateChangeTo) + newState.ToString() + LocHelper.GetString(_csErrorTextStateChangeEnd));
            }
            return bRet;
        }

        //returns for convenience: false
        private bool FatalError(string sErrorText)
        {
            // Every state from START to ABORT counts as active, and such a run is owed an
            // OnFinished(false, null); from CONSTRUCTED the object only enters ERROR.
            bool bWasAlreadyInServiceMode = false;
            switch(_enState)
            {
            case CLASSSTATE.CLASSSTATE_CONSTRUCTED:
            case CLASSSTATE.CLASSSTATE_ERROR:
                _enState = CLASSSTATE.CLASSSTATE_ERROR;
                break;
            case CLASSSTATE.CLASSSTATE_START:
            case CLASSSTATE.CLASSSTATE_WAIT_STRUCTURE_MODULE:
            case CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE:
            case CLASSSTATE.CLASSSTATE_REFRESH_DATASET:
            case CLASSSTATE.CLASSSTATE_RUN_OBSERVER:
            case CLASSSTATE.CLASSSTATE_SHUTDOWN:
            case CLASSSTATE.CLASSSTATE_ABORT:
                bWasAlreadyInServiceMode = true;
                _enState = CLASSSTATE.CLASSSTATE_ERROR;
                break;
            default:
                _enState = CLASSSTATE.CLASSSTATE_ERROR;
                break;
            }
            // OnError is always raised before any cleanup starts.
            RaiseOnError(ERRORLEVEL.ERRORLEVEL_ERROR, sErrorText);
            bool bRaiseOnFinished = true;

            // stop ongooing process
            if(null != _CPRQueue)
            {
                // With a queue, teardown waits for the release callback, which disposes this
                // object in ERROR; the failed OnFinished comes from PostActionFinish after any
                // post-write, and if a post action had already started none is raised from here.
                StopObserver();
                bRaiseOnFinished = false;
                if(true == bWasAlreadyInServiceMode)
                {
                    PostActionStart(enPOSTCOMPLETEACTION.POSTACT_ONFINISHED_FALSE_NULL);
                }
                else
                {
                    PostActionStart(enPOSTCOMPLETEACTION.POSTACT_NOTHING);
                }
            }
            else
            {
                // Without a queue nothing is pending, so the object is disposed at once and
                // OnFinished is raised directly below if a run was active.
                Dispose();
            }
            if(true == bWasAlreadyInServiceMode)
            {
                if(true == bRaiseOnFinished)
                {
                    RaiseOnFinished(false, null);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs once the structure module arrives while waiting. It learns the modules and online
        /// mode for the function id, fails when there are no modules or when online access lacks a
        /// reported connection, and otherwise builds the tree and starts either the refresh or the
        /// observer.
        /// </summary>
        private void OnGotStructureModule()
        {
            RaiseOnProgress(_ciProgressLoadStructureVal, LocHelper.GetString(_csProgressLoadStructure));

            // Build the offline and menu tree structure
            bool bOnline;
            IStructureModules strucMods = _pDKStructureModule.GetModulesForFunctionId((Int32)_lFunctionId, out bOnline);
            // Online mode comes from the structure module, not the caller; the connection check
            // below and RefreshDataSet depend on it.
            _WorkingInfo.ReadOnline = bOnline;

            if(null == strucMods || strucMods.Count <= 0)
            {
                FatalError(LocHelper.GetString(_csErrorTextNoModulesInFuncID));
                return;
            }

            // A refused move has already gone through FatalError, so nothing else is needed here.
            if(true == SetState(CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE))
            {
                // create online or offline structure
                if(true == _WorkingInfo.ReadOnline)
                {
                    if(false == _bIsConnected)
                    {
                        FatalError(LocHelper.GetString(_csErrorTextOnlineOnDisconnect));
                        return;
                    }
                }

                CreateReadTree(strucMods);

                // The tree must exist before the observer starts, whether now or after the refresh
                // ends.
                if(false == RefreshDataSet())
                {
                    StartObserver();
                }
            }
        }

        /// <summary>
        /// Reached from OnGotStructureModule or after the refresh; RUN_OBSERVER is allowed from
        /// both BUILD_STRUCTURE and REFRESH_DATASET.
        /// </summary>
        private void StartObserver()
        {
            RaiseOnProgress(_ciProgressStartObserverVal, LocHelper.GetString(_csProgressStartObserver));

            if(true == SetState(CLASSSTATE.CLASSSTATE_RUN_OBSERVER))
            {
                _CReadMenu.StartObserver();
            }
        }

        /// <summary>
        /// Builds a root node named by the function id with one child per non-null module, each
        /// from that module's root menu and named after it, then adds the optional header and
        /// counts items for progress.
        /// </summary>
        private void CreateReadTree(IStructureModules strucMods)
        {
            _CReadMenu = new CReadMenu(_lFunctionId.ToString(), _WorkingInfo, _CPRQueue);
            _CReadMenu.OnDone += new CReadItem.DelOnDone(this.CReadMenu_OnDone);
            _CReadMenu.OnProgress += new CReadItem.DelOnProgress(this.CReadMenu_OnProgress);

            foreach(IStructureModule CurStructureModule in strucMods)
            {
                if(null == CurStructureModule)
                {
                    continue;
                }

                CReadMenu curParameterSubMenu = new CReadMenu(CurStructureModule, CurStructureModule.GetRootMenu(), CurStructureModule.Name, _WorkingInfo, CurStructureModule.Name, false, _CPRQueue);

                _CReadMenu.Add(curParameterSubMenu);
            }

            AddHeaderMenu(strucMods);

            _iItemsDone = 0;
            // Counted after the header is added, so header items count toward progress too.
            _iDianavNumberOfItems = _CReadMenu.NumberOfItems();
        }

        /// <summary>
        /// Parses _sHeaderMenu as key=value. A menu key adds the first module's menu with that id,
        /// wrapped in a header module, if it has at least six items. A parameter-list key builds a
        /// header from a comma list of parameter ids and literal texts. Any other key, or a missing
        /// or empty value, adds nothing.
        /// </summary>
        private void AddHeaderMenu(IStructureModules strucMods)
        {
            string strMenuIdent = null;
            if(null != _sHeaderMenu && _sHeaderMenu != string.Empty)
            {
                int iIdentStart = _sHeaderMenu.IndexOf(_csIdValueDivider); // get parameter id
                // Requires text before the first divider; a string that starts with it or lacks it
                // gives no header.
                if(iIdentStart > 0)
                {
                    strMenuIdent = _sHeaderMenu.Substring(iIdentStart + _csIdValueDivider.Length);
                    if(strMenuIdent.Length < 1)
                    {
                        strMenuIdent = null;
                    }
                }
            }
            if(null != strMenuIdent)
            {
                // get module
                if(_sHeaderMenu.StartsWith(CParameterReader._csHeaderOfflineMenuId) || _sHeaderMenu.StartsWith(CParameterReader._csHeaderOnlineMenuId))
                {
                    // Only the first module that has the menu is used; with fewer than six items
                    // the search stops without adding a header.
                    foreach(IStructureModule CurStructureModule in strucMods)
                    {
                        if(null == CurStructureModule)
                        {
                            continue;
                        }

                        IStructureMenu CurStructureMenu = CurStructureModule.GetMenu(strMenuIdent);
                        if(null != CurStructureMenu)
                        {
                            if(CurStructureMenu.MenuItems.Count < CParameterReader._ciHeaderNbrOfElements)
                            {
                                break;
                            }

                            CReadMenu CReadModule = new CReadMenu(_csHeaderModuleId, _WorkingInfo, _CPRQueue);

                            CReadMenu CReadMenu = new CReadMenu(CurStructureModule, CurStructureMenu, _csHeaderMenuId, _WorkingInfo, CurStructureModule.Name, false, _CPRQueue);
                            CReadModule.Add(CReadMenu);

                            _CReadMenu.Add(CReadModule);
                            break;
                        }
                    }
                }
                else if(_sHeaderMenu.StartsWith(CParameterReader._csHeaderOfflineParameterIds) || _sHeaderMenu.StartsWith(CParameterReader._csHeaderOnlineParameterIds))
                {
                    // Example: value "literal:A,P1,P2,P3,P4,P5" gets a trailing comma; item one
                    // becomes fixed text "A" labelled "Device", the other five are read as
                    // parameters, and with six elements the header is added but not marked
                    // constant, since only one is literal.
                    CReadMenu CReadModule = new CReadMenu(_csHeaderModuleId, _WorkingInfo, _CPRQueue);
                    CReadMenu CReadMenu = new CReadMenu(_csHeaderMenuId, _WorkingInfo, _CPRQueue);

                    int iItemStart = 0;
                    int iElementCount = 0;
                    int iLiteralCount = 0;
                    strMenuIdent += _csHeaderParamterListDivider;
                    int iDividerPos = strMenuIdent.IndexOf(_csHeaderParamterListDivider);
                    // Ends after the last divider, at an empty item such as two commas in a row,
                    // or at once when the value begins with a comma, since IndexOf then returns 0.
                    while(iDividerPos > 0)
                    {
                        string strItemCurrent = strMenuIdent.Substring(iItemStart, iDividerPos - iItemStart);
                        if(string.Empty == strItemCurrent)
                        {
                            break;
                        }
                        CReadParameter CurReadParameter = null;

                        if(strItemCurrent.StartsWith(_csHeaderLiteral))
                        {
                            strItemCurrent = strItemCurrent.Substring(_csHeaderLiteral.Length);
                            if(string.Empty == strItemCurrent)
                            {
                                break;
                            }

                            // The label comes from _csHeaderElementLabels by position; past the
                            // sixth element the text itself is used.
                            CurReadParameter = new CReadParameter(iElementCount < _csHeaderElementLabels.Length ? _csHeaderElementLabels[iElementCount] : strItemCurrent, strItemCurrent);
                            ++iLiteralCount;
                        }
                        else
                        {

                            // Any other item is taken as a parameter id and read through the
                            // queue.
                            CurReadParameter = new CReadParameter(strItemCurrent, _WorkingInfo, null, null, _CPRQueue);
                        }

                        CurReadParameter.SetRootMenuItem();

                        CReadMenu.Add(CurReadParameter);
                        ++iElementCount;

                        // next element
                        iItemStart = iDividerPos + 1;
                        iDividerPos = strMenuIdent.IndexOf(_csHeaderParamterListDivider, iItemStart);
                    }

                    // Too few or too many elements discard the whole header, and the nodes built
                    // so far are disposed.
                    if(iElementCount == _ciHeaderNbrOfElements)
                    {

                        // With every element literal nothing needs reading, so both header nodes
                        // are marked constant.
                        if(iLiteralCount == _ciHeaderNbrOfElements)
                        {
                            // all literals
                            CReadMenu.SetConstantItem(_csHeaderMenuId);
                            CReadModule.SetConstantItem(_csHeaderModuleId);
                        }
                        CReadModule.Add(CReadMenu);
                        _CReadMenu.Add(CReadModule);
                    }
                    else
                    {
                        CReadMenu.Dispose();
                        CReadModule.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Set only when the tree reports done; null before that.
        /// </summary>
        private COutputMenu _COutputMenu = null;
        /// <summary>
        /// The output tree is taken from the read tree before the post-write, so it is ready when
        /// PostActionFinish raises OnFinished.
        /// </summary>
        private void CReadMenu_OnDone()
        {
            _COutputMenu = new COutputMenu(_CReadMenu);
            PostActionStart(enPOSTCOMPLETEACTION.POSTACT_ONDONE);
        }

        /// <summary>
        /// Adds the processed count and maps it to 10..100 percent as 90 * done / total + 10,
        /// capped at 100. Example: 200 items with 50 done give 90 * 50 / 200 = 22 by integer
        /// division, plus 10, so 32 percent.
        /// </summary>
        private void CReadMenu_OnProgress(int iNbrProcessed)
        {
            _iItemsDone += iNbrProcessed;
            int iVal = (_ciProgressObserverPartVal * _iItemsDone) / _iDianavNumberOfItems
                + _ciProgressWaitObserverVal;
            if(_ciProgressMax < iVal)
            {
                iVal = _ciProgressMax;
            }
            RaiseOnProgress(iVal, LocHelper.GetString(_csProgressWaitObserver));
        }

        /// <summary>
        /// Completion callback for queue requests; the id tells which request finished, and an
        /// unknown id is fatal.
        /// </summary>
        public void OnAsyncResult(int iAsyncObjectID, object Value, bool bSuccess)
        {
            CheckDisposedStateThrowException();

            switch(iAsyncObjectID)
            {
            case _ciHdlGetStructureModule:
                _pDKStructureModule = Value as IStructure;
                if(null != _pDKStructureModule)
                {
                    if(true == bSuccess)
                    {
                        // A module that arrives after Stop or an error is kept in the field but
                        // not processed.
                        if(CLASSSTATE.CLASSSTATE_WAIT_STRUCTURE_MODULE == _enState)
                        {
                            OnGotStructureModule();
                        }
                    }
                    else
                    {
                        FatalError(LocHelper.GetString(_csErrorTextStructureModuleReqFailed));
                    }
                }
                else
                {
                    FatalError(LocHelper.GetString(_csErrorTextStructureModuleNull));
                }
                break;
            case _ciHdlReleaseQueue:
                // Handle 2 ends a release begun by StopObserver; data is freed first, then ERROR
                // disposes, SHUTDOWN returns to CONSTRUCTED, and ABORT returns to CONSTRUCTED and
                // reports OnFinished(true, null).
                DestroyActiveData();
                switch(_enState)
                {
                case CLASSSTATE.CLASSSTATE_CONSTRUCTED:
                    break;
                case CLASSSTATE.CLASSSTATE_START:
                    break;
                case CLASSSTATE.CLASSSTATE_WAIT_STRUCTURE_MODULE:
                    break;
                case CLASSSTATE.CLASSSTATE_BUILD_STRUCTURE:
                    break;
                case CLASSSTATE.CLASSSTATE_REFRESH_DATASET:
                    break;
                case CLASSSTATE.CLASSSTATE_RUN_OBSERVER:
                    break;
                case CLASSSTATE.CLASSSTATE_ERROR:
                    // After a fatal error the run is over and the object disposes itself.
                    Dispose();
                    break;
                case CLASSSTATE.CLASSSTATE_SHUTDOWN:
                    // A completed read already raised OnFinished in PostActionFinish, so only the
                    // state is reset.
                    SetState(CLASSSTATE.CLASSSTATE_CONSTRUCTED);
                    break;
                case CLASSSTATE.CLASSSTATE_ABORT:
                    SetState(CLASSSTATE.CLASSSTATE_CONSTRUCTED);
                    RaiseOnFinished(true, null);
                    break;
                default:
                    break;
                }
                break;
            default:
                // The unknown id is appended to the localized message.
                FatalError(LocHelper.GetString(_csErrorTextOnAsyncResultWrongId) + iAsyncObjectID.ToString());
                break;
            }
        }

        // Other SDK calls

        /// <summary>
        /// WorkerData
        /// </summary>
        public object WorkerData
        {
            get
            {
                return _oSDKAsyncStatusWorkerData;
            }
            set
            {
                _oSDKAsyncStatusWorkerData = value;
            }
        }
        /// <summary>
        /// These four properties come from ISDKAsyncStatus and only store values; nothing else in
        /// this class reads them.
        /// </summary>
        private object _oSDKAsyncStatusWorkerData = null;

        /// <summary>
        /// Result
        /// </summary>
        public object Result
        {
            get
            {
                return _oSDKAsyncStatusResult;
            }
            set
            {
                _oSDKAsyncStatusResult = value;
            }
        }
        private object _oSDKAsyncStatusResult = null;

        /// <summary>
        /// OwnerData
        /// </summary>
        public object OwnerData
        {
            get
            {
                return _oSDKAsyncStatusOwnerData;
            }
            set
            {
                _oSDKAsyncStatusOwnerData = value;
            }
        }
        private object _oSDKAsyncStatusOwnerData = null;

        /// <summary>
        /// ErrorInformation
        /// </summary>
        public string ErrorInformation
        {
            get
            {
                return _strSDKAsyncStatusErrorInformation;
            }
            set
            {
                _strSDKAsyncStatusErrorInformation = value;
            }
        }
        private string _strSDKAsyncStatusErrorInformation = null;

        /// <summary>
        /// enSDKAsyncStatus
        /// </summary>
        public SDKTYPELIBLib.enumSDKAsyncStatus Status
        {
            get
            {
                return _enSDKAsyncStatus;
            }
            set
            {
                _enSDKAsyncStatus = value;
                // Only these final status values, success or error, advance the pre-write,
                // refresh and post-write sequence through PrePostActionContinue. Any other value,
                // including WorkerBusy, is just stored. The whole write and refresh chain therefore
                // moves on only when the SDK sets one of these values on this object.
                if(SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_SUCCESS == _enSDKAsyncStatus
                    || SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_FAILURE == _enSDKAsyncStatus
                    || SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatusCancelled == _enSDKAsyncStatus
                    || SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatusProgramError == _enSDKAsyncStatus
                    || SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatusProtocolNoResponse == _enSDKAsyncStatus
                    || SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatusContextError == _enSDKAsyncStatus
                    || SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatusException == _enSDKAsyncStatus)
                {
                    PrePostActionContinue();
                }
            }
        }

    }
}
