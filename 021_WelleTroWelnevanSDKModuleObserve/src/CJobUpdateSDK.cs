/*
 * Bundles an integer handle and a new value into a job derived from clsAsyncJob, passing 0, a
 * fixed description string and the caller's executor delegate to the base constructor; both values
 * are set once and are readable only inside the assembly.
 */
namespace WelleTro.Welnevan.SDKModule
{
    using ZenbeFen.JobManager;
    using System.Runtime.InteropServices;


    [ComVisible(false)]
    public class CJobUpdateSDK : clsAsyncJob
    {
        const string _cstrJobDesc = "CJobUpdateSDK";

        int _hHandle;
        internal int hHandle
        {
            get { return _hHandle; }
        }

        object _objNewValue;
        internal object NewValue
        {
            get { return _objNewValue; }
        }

        /// <summary>
        /// clsAsyncJob requires following parameters for all jobs
        /// </summary>
        public CJobUpdateSDK(int hHandle, object objNewValue, delAsyncJobExecute delExecutor)
            : base(0, _cstrJobDesc, delExecutor)
        {
            _hHandle = hHandle;
            _objNewValue = objNewValue;
        }

    }//CJobUpdateSDK
}
