/*
 * Async job that carries a handle and label from a callback to the code that later runs it.
 */
using ZenbeFen.JobManager;
using System.Runtime.InteropServices;

namespace GenericErrorLogView
{
    [ComVisible(false)]
    class clsJob : clsAsyncJob
    {
        public int hHandle = 0;
        public string strCurrentLabel = "";

        /// <summary>
        /// The base job is created with zero, an empty string and the delegate to run.
        /// </summary>
        public clsJob(delAsyncJobExecute del, int hHandle, string bstrCurrentLabel)
            : base(0, "", del)
        {
            this.hHandle = hHandle;
            this.strCurrentLabel = bstrCurrentLabel;
        }
    }
}
