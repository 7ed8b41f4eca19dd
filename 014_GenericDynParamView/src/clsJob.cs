/*
 * Bundles a handle, the label text and the timestamp in force at queue time with the job delegate,
 * so the delegate can read them when the job runs; the base job gets zero and an empty string.
 */
using System;
using ZenbeFen.JobManager;

namespace GenericDynParamView
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    class clsJob : clsAsyncJob
    {
        #region Data

        public int _hHandle = 0;
        public String _strCurrentLabel = "";
        public int _iUpdateTimeStamp = 0;
        #endregion

        #region clsJob

        public clsJob( delAsyncJobExecute del, int hHandle, String strCurrentLabel, int iUpdateTimeStamp ) : base( 0, "", del )
        {
            _hHandle = hHandle;
            _strCurrentLabel = strCurrentLabel;
            _iUpdateTimeStamp = iUpdateTimeStamp;
        }

        #endregion
    }
}
