using ZenbeFen.JobManager;
using SDKTYPELIBLib;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WelleTro.Welnevan.SDKModule.LogbookModule
{
    /// <summary>
    /// This is an SDK module.
    /// </summary>
    public partial class LogbookModule : DevExpress.XtraEditors.XtraUserControl, ISDKModule, ISDKObserverCallback, CWBASEINTERFACESLib.ISDKModuleProvider
    {

        //*********************************************************
        /// <summary>
        /// The different modules, which are available in the logbook
        /// </summary>
        private enum _LogBookTypes : byte
        {
            /// <summary>
            /// The values are explicit and contiguous from 0 to 10. The byte underlying type
            /// matches the byte logBookType parameter of RequestDetailsDelegate.
            /// </summary>
            Version = 0,
            Hardware = 1,
            Parameter = 2,
            User = 3,
            Calibration = 4,
            Data = 5,
            Event = 6,
            DataHeader = 7,
            GeneralStatus = 8,
            AuditTrail = 9,
            DeviceHistory = 10
        }
    }
}
namespace WelleTro.Welnevan.SDKModule
{
    /// <summary>
    /// The context object which is sent to the SDKManager when we want to do a IHART_Command-Call (see <see cref="ISDKCommunication.IHART_Command"/>).
    /// The context of an SDK module that communicates via an IHART_Command-Call must implement this interface.
    /// </summary>
    public class SDKHProtocol : ISDKHProtocol
    {
        /// <summary>
        /// The fields start at 0 and null. The SDK manager, not this class, fills in the reply
        /// fields.
        /// </summary>
        private int _DeviceStatus;

        private object _ErrorCode;

        private int _Status;

        private object _ReplyData;

        private object _RequestData;

        private int _Command;

        public int Command {
            get {
                return this._Command;
            }
            set {
                this._Command = value;
            }
        }

        /// <summary>
        /// The data which should be sent to the device
        /// </summary>
        public object RequestData
        {
            get
            {
                return this._RequestData;
            }
            set
            {
                this._RequestData = value;
            }
        }

        /// <summary>
        /// The data which was read from the device
        /// </summary>
        public object ReplyData
        {
            get
            {
                return this._ReplyData;
            }
            set
            {
                this._ReplyData = value;
            }
        }

        /// <summary>
        /// Here you set the status of the call that you can determine if the call was OK or not.
        /// 0 = OK, 1...256 = Major HART error, -1...-256 = Minor HART error (see also: <see cref="SDKManagerConst"/>).
        /// 10000+ = Command specific error by module designer
        /// </summary>
        public int Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        /// <summary>
        /// Verbose output of the errror determined by the <see cref="Status"/>.
        /// </summary>
        public object ErrorCode
        {
            get
            {
                return this._ErrorCode;
            }
            set
            {
                this._ErrorCode = value;
            }
        }

        /// <summary>
        /// Status of the device returned after a normal response, if communication did not response with an error
        /// See <see cref="SDKManagerConst"/>.DEVICE_STATUS_OK and <see cref="SDKManagerConst"/>.DEVICE_STATUS_NOT_OK
        /// </summary>
        public int DeviceStatus
        {
            get
            {
                return this._DeviceStatus;
            }
            set
            {
                this._DeviceStatus = value;
            }
        }
    }
    /// <summary>
    /// Each member forwards to the wrapped control through an "as" cast. A control that does not
    /// implement the interface makes every call throw NullReferenceException.
    /// </summary>
    public class SDKModuleWrapper : ISDKModule
    {

        /// <summary>
        /// This is set once in the constructor and never replaced. The derived wrappers also
        /// marshal calls to this control.
        /// </summary>
        private Control _mainSDKModule;

        protected Control MainSDKModule
        {
            get
            {
                return this._mainSDKModule;
            }
        }

        public SDKModuleWrapper(Control mainSDKModule)
        {
            this._mainSDKModule = mainSDKModule;
        }

        public void OnConnectionStatusChange(string BusID, SDKTYPELIBLib.enumSDKConnectionState iStatus)
        {
            (this._mainSDKModule as ISDKModule).OnConnectionStatusChange(BusID, iStatus);
        }

        public void UnlockGUI()
        {
            (this._mainSDKModule as ISDKModule).UnlockGUI();
        }

        public SDKTYPELIBLib.enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
        {
            return (this._mainSDKModule as ISDKModule).QueryDestroyModule(moduleID);
        }

        public void Disconnect()
        {
            (this._mainSDKModule as ISDKModule).Disconnect();
        }

        public void SetPersistentData(object varData)
        {
            (this._mainSDKModule as ISDKModule).SetPersistentData(varData);
        }

        public SDKTYPELIBLib.enumSDKQueryDisconnectResult QueryDisconnect()
        {
            return (this._mainSDKModule as ISDKModule).QueryDisconnect();
        }

        public bool OnIdle(int lCount)
        {
            return (this._mainSDKModule as ISDKModule).OnIdle(lCount);
        }

        public bool OnPrint(ref object PrintData, int lType)
        {
            return (this._mainSDKModule as ISDKModule).OnPrint(ref PrintData, lType);
        }

        public object GetModuleKey()
        {
            return (this._mainSDKModule as ISDKModule).GetModuleKey();
        }

        public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, SDKTYPELIBLib.ISDKManager pSDKManager)
        {
            (this._mainSDKModule as ISDKModule).Initialize(moduleID, lFunctionId, bstrInitialization, pSDKManager);
        }

        public object GetPersistentData()
        {
            return (this._mainSDKModule as ISDKModule).GetPersistentData();
        }

        public void OnLanguageIDChange(string bstrNewLanguageID)
        {
            (this._mainSDKModule as ISDKModule).OnLanguageIDChange(bstrNewLanguageID);
        }

        public bool OnFdtPrint(ref string xmlDocument)
        {
            return (this._mainSDKModule as ISDKModule).OnFdtPrint(ref xmlDocument);
        }

        public void LockGUI()
        {
            (this._mainSDKModule as ISDKModule).LockGUI();
        }
    }
    public class SDKModuleAsyncStatusWrapper : SDKModuleWrapper, ISDKAsyncStatus
    {

        private delOnGotDirectCommunication _onGotDirectCommunication;

        private object _WorkerData;

        private object _Result;

        private object _OwnerData;

        private string _ErrorInformation;

        private SDKTYPELIBLib.enumSDKAsyncStatus _Status;

        /// <summary>
        /// Raised when the reply of the async call has arrived.
        /// </summary>
        public event delOnGotDirectCommunication OnGotDirectCommunication
        {
            // Synchronized accessors lock on this instance, so concurrent add and remove calls do
            // not lose subscriptions.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._onGotDirectCommunication += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._onGotDirectCommunication -= value;
            }
        }

        /// <summary>
        /// Enables the async-communication wrapper class to Invoke on a specified thread.
        /// This is optional, by default (if the JobManager is not explicitly set) the control are created and executes the invoke.
        /// <seealso cref="ISDKAsyncStatus"/>
        /// </summary>
        internal ZenbeFen.JobManager.clsJobManager JobManager
        {
            set
            {
                this._JobManager = value;
                // Assigning any value, including null, switches permanently to the queue path.
                // With null, QueueJob throws inside the catch and the reply is dropped.
                this._bEnableJobManager = true;
            }
        }

        /// <summary>
        /// <see cref="ISDKAsyncStatus.WorkerData"/>
        /// </summary>
        public object WorkerData
        {
            get
            {
                return this._WorkerData;
            }
            set
            {
                this._WorkerData = value;
            }
        }

        /// <summary>
        /// <see cref="ISDKAsyncStatus.Result"/>
        /// </summary>
        public object Result
        {
            get
            {
                return this._Result;
            }
            set
            {
                this._Result = value;
            }
        }

        /// <summary>
        /// <see cref="ISDKAsyncStatus.OwnerData"/>
        /// </summary>
        public object OwnerData
        {
            get
            {
                return this._OwnerData;
            }
            set
            {
                this._OwnerData = value;
            }
        }

        /// <summary>
        /// <see cref="ISDKAsyncStatus.ErrorInformation"/>
        /// </summary>
        public string ErrorInformation
        {
            get
            {
                return this._ErrorInformation;
            }
            set
            {
                this._ErrorInformation = value;
            }
        }

        /// <summary>
        /// <see cref="ISDKAsyncStatus.Status"/>
        /// </summary>
        public SDKTYPELIBLib.enumSDKAsyncStatus Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                // Only the transition to SDK_ASYNCSTATUS_FINISHED delivers the reply; any other
                // status is just stored. The reply is then delivered in one of three ways. If a
                // job manager was assigned, it is queued. Otherwise, if the target control needs
                // marshalling, it is posted to that control. In every remaining case the handler
                // is called on the current thread, inside this setter.
                this._Status = value;

                //Async-Call is finished
                if (this._Status == SDKTYPELIBLib.enumSDKAsyncStatus.SDK_ASYNCSTATUS_FINISHED)
                {
                    try
                    {
                        // This flag stays true only when neither the job queue nor a cross-thread
                        // post took the call. In that case the handler runs right here.
                        bool bInvokeExecuted = true;

#pragma warning disable 618
                        // The job manager path takes precedence over the control whenever a job
                        // manager has been assigned.
                        if (this._bEnableJobManager)
                        {
                            //If you are calling the method not on the GUI thread, then use the JobMmanager, if not, you could use the directly call!
                            bInvokeExecuted = false;

                            // The job copies WorkerData and OwnerData now, so later changes to
                            // these properties do not affect it. The handler itself is read only
                            // when the job executes.
                            this._JobManager.QueueJob(new CJobAsyncStatusSDK(this._WorkerData, this._OwnerData, this.JobExecuter));
                        }
                        else if (this._ControlToInvoke is Control)
                        {
                            // The reply is posted only when the control's window handle already
                            // exists and the caller is on another thread. Otherwise it falls
                            // through to the direct call.
                            if (((Control)this._ControlToInvoke).IsHandleCreated && ((Control)this._ControlToInvoke).InvokeRequired)
                            {
                                bInvokeExecuted = false;
                                object[] args = new object[2];
                                // Any WorkerData that is not an SDKPBProtocol is treated as an
                                // SDKHProtocol. Another type throws on the cast, and null throws
                                // on ReplyData. Both end in the catch below, and the reply is not
                                // delivered.
                                if (this._WorkerData is SDKPBProtocol)
                                {
                                    args[0] = ((SDKPBProtocol)(this._WorkerData)).ReplyData;
                                }
                                else
                                {
                                    args[0] = ((SDKHProtocol)(this._WorkerData)).ReplyData;
                                }
                                args[1] = this._OwnerData;
                                ((Control)this._ControlToInvoke).BeginInvoke((Delegate)this._onGotDirectCommunication, args);
                            }
                        }

                        if (bInvokeExecuted)
                        {
                            // Copying to a local means the null check and the call use the same
                            // invocation list, even if the event changes meanwhile.
                            delOnGotDirectCommunication oGetDirectComm = this._onGotDirectCommunication;
                            if (oGetDirectComm != null)
                            {
                                //Call is executed on same thread
                                if (this._WorkerData is SDKPBProtocol)
                                {
                                    oGetDirectComm((((SDKPBProtocol)(this._WorkerData)).ReplyData), this._OwnerData);
                                }
                                else
                                {
                                    oGetDirectComm((((SDKHProtocol)(this._WorkerData)).ReplyData), this._OwnerData);
                                }
                            }
                            // Subtracting the snapshot removes exactly the handlers that were just
                            // called. Handlers added after the snapshot stay subscribed. On this
                            // path each subscription therefore fires once.
                            this._onGotDirectCommunication -= oGetDirectComm;
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures are written only to debug output. The code that set Status
                        // never sees them.
                        System.Diagnostics.Debug.WriteLine("SDKModuleAsyncStatusWrapper() - Exception: " + exc.Message);
                    }

                }
            }
        }

        private object _ControlToInvoke = null;

        protected int _iExecutedDispose = 0;

        private bool _bEnableJobManager = false;

        //<summary>
        //The reason why we are doing an Invoke is that we must fire the callback on the GUI thread.
        //Otherwise there is a crash in the plugin-manager.
        //That is because the plugin-manager is also running on the GUI thread without being a standalone COM exe. => 
        //Hence a call from a diferent thread may yield the hang-up because the same thread is already running inside the plugin-manager and impedes such a call.
        //</summary>
        private ZenbeFen.JobManager.clsJobManager _JobManager = null;


        /// <summary>
        /// Constructor calling the wrapper's base class.
        /// </summary>
        /// <param name="mainSDKModule"></param>
        /// <remarks></remarks>
        public SDKModuleAsyncStatusWrapper(Control mainSDKModule)
            : base(mainSDKModule)
        {
            // By default, replies are marshalled to the wrapped module control.
            this._ControlToInvoke = this.MainSDKModule;
        }

        /// <summary>
        /// Execute the Job with the delegate to the async callback
        /// </summary>
        /// <param name="job"></param>
        /// <param name="bSynchronous"></param>
        /// <remarks></remarks>
        private bool JobExecuter(ZenbeFen.JobManager.clsAsyncJob job, bool bSynchronous)
        {
            // Only CJobAsyncStatusSDK jobs are handled here; any other job returns false. The
            // bSynchronous argument is not used.
            bool bExecute = false;

            if (job is CJobAsyncStatusSDK)
            {
                bExecute = true;

                CJobAsyncStatusSDK oAsnyType = (CJobAsyncStatusSDK)job;

                // This is the same snapshot-call-remove sequence as the direct path in the Status
                // setter, but it uses the data stored in the job.
                delOnGotDirectCommunication oGetDirectComm = this._onGotDirectCommunication;
                if (oGetDirectComm != null)
                {
                    //Call is executed on same thread
                    if (oAsnyType.WorkerData is SDKPBProtocol)
                    {
                        oGetDirectComm((((SDKPBProtocol)(oAsnyType.WorkerData)).ReplyData), oAsnyType.OwnerData);
                    }
                    else
                    {
                        oGetDirectComm((((SDKHProtocol)(oAsnyType.WorkerData)).ReplyData), oAsnyType.OwnerData);
                    }
                }
                this._onGotDirectCommunication -= oGetDirectComm;
            }

            return bExecute;
        }
    }
    /// <summary>
    /// Same forwarding rule as the base: the control must also implement ISDKCommClient, or every
    /// call throws.
    /// </summary>
    public class SDKModuleCommClientWrapper : SDKModuleWrapper, ISDKCommClient
    {

        public SDKModuleCommClientWrapper(Control mainSDKModule)
            : base(mainSDKModule)
        {
        }

        public void PrepareToReleaseCommServer()
        {
            (this.MainSDKModule as ISDKCommClient).PrepareToReleaseCommServer();
        }

        public void OnExclusivePing(bool bAlive)
        {
            (this.MainSDKModule as ISDKCommClient).OnExclusivePing(bAlive);
        }

        public void ReleaseCommServer()
        {
            (this.MainSDKModule as ISDKCommClient).ReleaseCommServer();
        }
    }
    /// <summary>
    /// The <em>ISDKObserverCallback</em> interface must be implemented by every SDK module that 
    /// uses the SDK observer mechanism. You get callbacks on the 
    /// <em>ISDKObserverCallback.Update(int, object)</em> funtion if the variable you are currently
    /// observing is changed. You can add and remove observed variables at runtime by calling
    /// <em>ISDKManager.EstablishObserver </em>and
    /// <em>ISDKManager.RemoveObserver</em> on the SDK manager. See those functions for further
    /// information and example code.
    /// <para>
    /// <strong>Important:</strong> It is strongly recommended to use
    /// <em>ISDKManager.RemoveObserver</em>
    /// to remove all the observed variables in the ISDKModule.Disconnect() - function.
    /// </para>
    /// </summary>
    /// <remarks>
    /// This callback mechanism is usually used by presentation modules, but it can also be used 
    /// by other module types.
    /// </remarks>
    /// <seealso cref="SDKManager.EstablishObserver(SDKTYPELIBLib.SDKVariableIDs,ISDKObserverCallback)"/>
    /// <seealso cref="SDKManager.RemoveObserver(SDKTYPELIBLib.SDKVariableIDs)"/>
    /// <seealso cref="SDKTYPELIBLib.SDKVariableIDs"/>
    public class SDKModuleObserverWrapper : SDKModuleWrapper, SDKTYPELIBLib.ISDKObserverCallback
    {
        private ISDKObserverCallback _MainSDKObserverCallback;

        /// <summary>
        /// Enables the async-communication wrapper class to Invoke on a specified thread.
        /// This is optional, by default (if the JobManager is not explicitly set) the control are created and executes the invoke.
        /// <seealso cref="ISDKAsyncStatus"/>
        /// </summary>
        internal ZenbeFen.JobManager.clsJobManager JobManager
        {
            // As with the async wrapper, assigning any value, null included, makes every Update go
            // through the queue.
            set
            {
                this._JobManager = value;
                this._bEnableJobManager = true;
            }
        }

        private object _ControlToInvoke = null;

        protected int _iExecutedDispose = 0;

        private bool _bEnableJobManager = false;

        //<summary>
        //The reason why we are doing an Invoke is that we must fire the callback on the GUI thread.
        //Otherwise there is a crash in the plugin-manager.
        //That is because the plugin-manager is also running on the GUI thread without being a standalone COM exe. => 
        //Hence a call from a diferent thread may yield the hang-up because the same thread is already running inside the plugin-manager and impedes such a call.
        //</summary>
        private ZenbeFen.JobManager.clsJobManager _JobManager = null;


        /// <summary>
        /// Constructor calling the wrapper's base class.
        /// </summary>
        /// <param name="mainSDKModule"></param>
        /// <remarks></remarks>
        public SDKModuleObserverWrapper(Control mainSDKModule)
            : base(mainSDKModule)
        {
            // If the module control does not implement ISDKObserverCallback, both fields stay
            // null. Update then fails in its direct call and only logs the exception.
            this._MainSDKObserverCallback = this.MainSDKModule as ISDKObserverCallback;
            this._ControlToInvoke = this._MainSDKObserverCallback;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <remarks></remarks>
        public void Dispose()
        {
            // CompareExchange lets only the first Dispose call proceed, even if several threads
            // call it at the same time.
            if (System.Threading.Interlocked.CompareExchange(ref this._iExecutedDispose, 1, 0) == 0)
            {
                if (this.Release(true))
                {
                    // The finalizer is suppressed only after a successful Release. Otherwise it
                    // runs Release again later.
                    System.GC.SuppressFinalize(this);
                }
            }
        }

        /// <summary>
        /// Finalizer, releases the references if Dispose was not called
        /// </summary>
        /// <remarks></remarks>
        ~SDKModuleObserverWrapper()
        {
            // Release only drops references, so running it again after Dispose has no further
            // effect.
            this.Release(false);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        /// <param name="bCalledFromDispose"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        protected virtual bool Release(bool bCalledFromDispose)
        {
            bool bReleaseExecuted = false;

            try
            {
                //Forget our client's object, but do not call functions on it
                this._MainSDKObserverCallback = null;
                // After this, _ControlToInvoke is no longer a Control, so Update takes the direct
                // path on a null callback. It throws there and logs the exception.
                this._ControlToInvoke = null;

                bReleaseExecuted = true;

            }
            catch
            {
                bReleaseExecuted = false;
            }

            return bReleaseExecuted;
        }

        void ISDKObserverCallback.Update(int hObserver, object objNewValue)
        {
            try
            {
                bool bInvokeExecuted = true;

#pragma warning disable 618
                // The job queue takes precedence over marshalling to the control.
                if (this._bEnableJobManager)
                {
                    //If you are calling the method not on the GUI thread, then use the JobMmanager, if not, you could use the directly call!
                    bInvokeExecuted = false;

                    // The observer handle and value are captured in the job. The callback is
                    // looked up only when the job runs.
                    this._JobManager.QueueJob(new CJobUpdateSDK(hObserver, objNewValue, this.JobExecuter));
                }
                else if (this._ControlToInvoke is Control)
                {
                    // The update is posted only when the control's handle already exists and the
                    // caller is off the control's thread.
                    if (((Control)this._ControlToInvoke).IsHandleCreated && ((Control)this._ControlToInvoke).InvokeRequired)
                    {
                        bInvokeExecuted = false;
                        object[] args = new object[2];
                        args[0] = hObserver;
                        args[1] = objNewValue;
                        ((Control)this._ControlToInvoke).BeginInvoke((Delegate)new SDKModuleObserverWrapper.delUpdate(this._MainSDKObserverCallback.Update), args);
                    }
                }

                if (bInvokeExecuted)
                {
                    // The update is delivered synchronously on the caller's thread.
                    this._MainSDKObserverCallback.Update(hObserver, objNewValue);
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Debug.WriteLine("SDKModuleObserverWrapper() - Exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Execute the Job with the delegate to the observer callback
        /// </summary>
        /// <param name="job"></param>
        /// <param name="bSynchronous"></param>
        /// <remarks></remarks>
        private bool JobExecuter(ZenbeFen.JobManager.clsAsyncJob job, bool bSynchronous)
        {
            bool bExecute = false;

            // Only CJobUpdateSDK jobs are handled here; any other job returns false.
            if (job is CJobUpdateSDK)
            {
                bExecute = true;

                CJobUpdateSDK oObsType = (CJobUpdateSDK)job;
                this._MainSDKObserverCallback.Update(oObsType.hHandle, oObsType.NewValue);
            }

            return bExecute;
        }

        /// <summary>
        /// Its signature matches ISDKObserverCallback.Update so that Update can be posted through
        /// BeginInvoke.
        /// </summary>
        private delegate void delUpdate(int hObserver, object objNewValue);
    }
    /// <summary>
    /// The context object which is sent to SDK Manager when connecting to the device using a
    /// profibus slot. The SDK module context implemntation MUST support this interface if the 
    /// module can communicate via <em>ISDKCommunication.Profibus_Command</em>.
    /// </summary>
    public class SDKPBProtocol : SDKTYPELIBLib.ISDKPBProtocol
    {
        private object _ErrorCode;

        private int _Status;

        private object _ReplyData;

        private object _RequestData;

        private int _Slot;

        private SDKTYPELIBLib.enumSDKPBProtocolType _CommunicationType;

        private int _Index;

        /// <summary>
        /// The data which should be sent to the module
        /// </summary>
        public object RequestData
        {
            get
            {
                return this._RequestData;
            }
            set
            {
                this._RequestData = value;
            }
        }

        /// <summary>
        /// The data which was read from the module
        /// </summary>
        public object ReplyData
        {
            get
            {
                return this._ReplyData;
            }
            set
            {
                this._ReplyData = value;
            }
        }

        /// <summary>
        /// Here you set the status of the call that you can determine if the call was OK or not.
        /// 0 = OK, 1...256 = Major HART error, -1...-256 = Minor HART error (see also: <see cref="SDKManagerConst"/>).
        /// 10000+ = Command specific error by module designer
        /// </summary>
        public int Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        /// <summary>
        /// Verbose output of the errror determined by the <see cref="Status"/>.
        /// </summary>
        public object ErrorCode
        {
            get
            {
                return this._ErrorCode;
            }
            set
            {
                this._ErrorCode = value;
            }
        }

        /// <summary>
        /// The PB-Slot of the module which was chosen while connecting
        /// </summary>
        public int Slot
        {
            get
            {
                return this._Slot;
            }
            set
            {
                this._Slot = value;
            }
        }

        /// <summary>
        /// This member specifies which combination of communication-set we are applying here.
        /// It is set by the SDKManager prior to delegating ProfiBus-communication to pSDK by calling Profibus_Command.
        /// pSDK advises Profibus communication by calling Profibus_Command from the ISDKCommunication interface of SDKManager.
        /// </summary>
        public SDKTYPELIBLib.enumSDKPBProtocolType CommunicationType
        {
            get
            {
                return this._CommunicationType;
            }
            set
            {
                this._CommunicationType = value;
            }
        }
        public int Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                this._Index = value;
            }
        }
    }
    /// <summary>
    /// The class is kept out of the COM type library that the rest of the assembly exposes.
    /// </summary>
    [ComVisible(false)]
    public class VersionInformation
    {
        /// <summary>
        /// A const is copied into each assembly that reads it when that assembly is compiled. Other
        /// assemblies keep the old value until they are rebuilt.
        /// </summary>
        public const string ASSEMBLY_VERSION = "1.0.6890.31";
    }

    /// <summary>
    /// All three logbook identifiers are passed as plain values; logBookCtrl is untyped.
    /// </summary>
    public delegate void RequestDetailsDelegate(byte logBookType, byte logBookIndex, object logBookCtrl);

    /// <summary>
    /// The async wrapper passes the worker's ReplyData as "answer" and its OwnerData unchanged as
    /// "context".
    /// </summary>
    public delegate void delOnGotDirectCommunication(object answer, object context);
}
