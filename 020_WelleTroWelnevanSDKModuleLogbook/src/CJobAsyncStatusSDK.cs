/*
 * Bundles a worker object and an owner object with an executor delegate into an async job of the
 * job manager, and exposes both objects read-only to internal code.
 */
namespace WelleTro.Welnevan.SDKModule
{
    using ZenbeFen.JobManager;
    using System.Runtime.InteropServices;


    [ComVisible(false)]
    public class CJobAsyncStatusSDK : clsAsyncJob
    {
        /// <summary>
        /// Passed to the base constructor, so every job of this type carries the same description.
        /// </summary>
        const string _cstrJobDesc = "CJobAsyncStatusSDK";

        object _objWorkerData;
        internal object WorkerData
        {
            get { return _objWorkerData; }
        }

        object _objOwnerData;
        internal object OwnerData
        {
            get { return _objOwnerData; }
        }

        /// <summary>
        /// clsAsyncJob requires following parameters for all jobs
        /// </summary>
        public CJobAsyncStatusSDK(object objWorkerData, object objOwnerData, delAsyncJobExecute delExecutor)
            : base(0, _cstrJobDesc, delExecutor)
        {
            _objWorkerData = objWorkerData;
            _objOwnerData = objOwnerData;
        }

    }//CJobAsyncStatusSDK
}
