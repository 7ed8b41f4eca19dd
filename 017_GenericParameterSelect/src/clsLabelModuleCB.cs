/*
 * Receives label module callbacks and defers them: each call is wrapped in a job and queued on the
 * provider's job manager. When that job runs, it forwards the call back to the provider. Update
 * passes its handle and label through a clsJob, and with no provider the calls are dropped.
 */
using System.Windows.Forms;
using SDKTYPELIBLib;

namespace GenericParameterSelect
{
    public class clsLabelModuleCB : ISDKLabelModuleCB
    {
        //
        // member variables
        //
        private IJobManagerProvider m_jobManagerProvider = null;

        public clsLabelModuleCB(IJobManagerProvider jobManagerProvider)
            : base()
        {
            m_jobManagerProvider = jobManagerProvider;
        }

        #region ISDKLabelModuleCB Members

        public void ReleaseLabelModule()
        {
            if (m_jobManagerProvider != null)
            {
                ZenbeFen.JobManager.delAsyncJobExecute delOnUpdate = new ZenbeFen.JobManager.delAsyncJobExecute(this.release);
                ZenbeFen.JobManager.clsAsyncJob job = new ZenbeFen.JobManager.clsAsyncJob(0, "", delOnUpdate);
                m_jobManagerProvider.GetJobManager().QueueJob(job);
            }
        }

        /// <summary>
        /// Runs from the job queue; returning true reports the job as handled.
        /// </summary>
        private bool release(ZenbeFen.JobManager.clsAsyncJob job, bool bAsynch)
        {
            if (m_jobManagerProvider != null)
            {
                m_jobManagerProvider.ReleaseLabelModule();
            }
            return true;
        }

        private bool update(ZenbeFen.JobManager.clsAsyncJob job, bool bAsynch)
        {
            // The cast relies on Update being the place that queues this delegate, always with a
            // clsJob; any other job type would throw InvalidCastException here.
            clsJob local_job = (clsJob)job;
            if (m_jobManagerProvider != null)
            {
                m_jobManagerProvider.Update(local_job.hHandle, local_job.strCurrentLabel);
            }
            return true;
        }

        public void Update(int hHandle, string bstrCurrentLabel)
        {
            if (m_jobManagerProvider != null)
            {
                ZenbeFen.JobManager.delAsyncJobExecute delOnUpdate = new ZenbeFen.JobManager.delAsyncJobExecute(this.update);
                clsJob job = new clsJob(delOnUpdate, hHandle, bstrCurrentLabel);
                m_jobManagerProvider.GetJobManager().QueueJob(job);
            }
        }

        #endregion
    }
}
