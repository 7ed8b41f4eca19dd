/*
 * Holds the state of one asynchronous SDK operation and reports its outcome. Setting Status to
 * SUCCESS or RECEIVE_FIRST_DATA reports Result as a success, FAILURE reports it as a failure, and
 * any other value is only stored. The report goes to the IXPAsyncStatusCallback given at
 * construction when there is one, otherwise to the virtual OnAsyncResult. Result must be set
 * before Status, because the setter reads it at that moment. After Release the callback is
 * dropped, so later status changes reach OnAsyncResult instead.
 */
using SDKTYPELIBLib;
using CWBasicTypes;


namespace CWGenericSDKModule
{
    public class CWBaseAsyncStatus : ISDKAsyncStatus
    {
        /// <summary>
        /// Passed back unchanged as the first argument of every report.
        /// </summary>
        private int _AsnycObjectID;

        #region callback
        private IXPAsyncStatusCallback _Callback;
        #endregion

        #region worker data
        private object _WorkerData = null;
        public object WorkerData
        {
            get { return _WorkerData; }
            set { _WorkerData = value; }
        }
        #endregion


        #region Result
        private object _Result = null;
        public object Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
		#endregion

		#region Additional Data
        private object _OwnerData = null;
        public object OwnerData
        {
            get { return _OwnerData; }
            set { _OwnerData = value; }
        }
        #endregion

        #region errorinformation
        private string _ErrorInformation = "";
        public string ErrorInformation
        {
            get { return _ErrorInformation; }
            set { _ErrorInformation = value; }
        }
        #endregion

        #region Status
        /// <summary>
        /// The initial SUCCESS comes from the field initializer, so it reports nothing. Only
        /// assignments through the setter report.
        /// </summary>
        private enumSDKAsyncStatus _enStatus = enumSDKAsyncStatus.enumSDKAsyncStatus_SUCCESS;

        public enumSDKAsyncStatus Status
        {
            get { return _enStatus; }
            set
            {
                _enStatus = value;

                // Every assignment reports again, even when the value repeats. For example,
                // setting RECEIVE_FIRST_DATA and then SUCCESS gives two success reports with
                // whatever Result held each time.
                switch (_enStatus)
                {
                    case enumSDKAsyncStatus.enumSDKAsyncStatus_SUCCESS:
                    case enumSDKAsyncStatus.enumSDKAsyncStatus_RECEIVE_FIRST_DATA:
                        if (_Callback !=null)
                        {
                            _Callback.OnAsyncResult(_AsnycObjectID, _Result, true);
                        }
                        else
                        {
                            OnAsyncResult(_AsnycObjectID, _Result, true); 
                        }
                        break;
                    case enumSDKAsyncStatus.enumSDKAsyncStatus_FAILURE:
                        if (_Callback != null)
                        {
                            _Callback.OnAsyncResult(_AsnycObjectID, _Result, false);
                        }
                        else
                        {
                            OnAsyncResult(_AsnycObjectID, _Result, false);
                        }
                        break;
                    default:
                        break;
                }
            }
	}

        #endregion

        #region constructor
        public CWBaseAsyncStatus(int AsyncObjectID,IXPAsyncStatusCallback pCallback)
        {
            _AsnycObjectID = AsyncObjectID;
            _Callback = pCallback;
        }
        #endregion

        #region destructor
        public virtual void Release()
        {
            _Callback = null;
        }

        #endregion

        #region callback function
        /// <summary>
        /// Does nothing by default. Subclasses override it to receive results when no callback was
        /// supplied.
        /// </summary>
        protected virtual void OnAsyncResult(int AsyncObjectID,object Value,bool bSuccess)
        {

        }
        #endregion
    }
}
