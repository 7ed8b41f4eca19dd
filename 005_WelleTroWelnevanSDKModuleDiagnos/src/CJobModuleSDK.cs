using ZenbeFen.JobManager;

namespace WelleTro.Welnevan.SDKModule.DiagnosisModule
{
    /// <summary>
    /// Job that carries one ISDKModule call and its parameters to the module's job executer, so
    /// the calls run one after the other in the order the SDK Manager made them.
    /// </summary>
    internal class CJobModuleSDK : clsAsyncJob
    {
        internal enum CallName
        {
            OnConnectionStatusChange = 0,
            UnlockGUI                = 1,
            QueryDestroyModule       = 2,
            Disconnect               = 3,
            SetPersistentData        = 4,
            QueryDisconnect          = 5,
            OnIdle                   = 6,
            OnPrint                  = 7,
            GetModuleKey             = 8,
            Initialize               = 9,
            GetPersistentData        = 10,
            OnLanguageIDChange       = 11,
            OnFdtPrint               = 12,
            LockGUI                  = 13,
        }  //  enum CallName

        private const string _cstrJobDesc = "CJobModuleSDK";

        private CallName _callType;
        private object[] _objParams;

        internal CJobModuleSDK(CallName callType, delAsyncJobExecute delExecutor, object[] objParams)
            : base(0, _cstrJobDesc, delExecutor)
        {
            this._callType = callType;
            this._objParams = objParams;
        }  //  CJobModuleSDK()

        /// <summary>
        /// The ISDKModule call to run.
        /// </summary>
        internal CallName CallType
        {
            get { return this._callType; }
        }

        /// <summary>
        /// The call's parameters in the order of the ISDKModule method; null for calls without any.
        /// </summary>
        internal object[] ObjectParams
        {
            get { return this._objParams; }
        }

    }  //  class CJobModuleSDK


    /// <summary>
    /// Job that asks the module to redraw the diagnosis texts.
    /// </summary>
    internal class CJobLayout : clsAsyncJob
    {
        private const string _cstrJobDesc = "CJobLayout";

        internal CJobLayout(delAsyncJobExecute delExecutor)
            : base(0, _cstrJobDesc, delExecutor)
        {
        }  //  CJobLayout()

    }  //  class CJobLayout
}
