/*
 * Answers label-module callbacks by queuing each one as a job on the user control's JobManager
 * instead of running it at once. The queued delegates later call back into the control: release
 * forwards ReleaseLabelModule, and update reads the handle and label stored in the clsJob and
 * forwards them to Update.
 */
using SDKTYPELIBLib;
using ZenbeFen.JobManager;

namespace GenericErrorLogView
{
    public class clsLabelModuleCB : ISDKLabelModuleCB
    {
        UserControl m_ctrlUser = null;

        public clsLabelModuleCB(UserControl ctrl)
        {
            m_ctrlUser = ctrl;
        }

        public void ReleaseLabelModule()
        {
            if (m_ctrlUser != null)
            {
                delAsyncJobExecute del = new delAsyncJobExecute(release);
                clsAsyncJob job = new clsAsyncJob(0, "", del);
                m_ctrlUser.JobManager.QueueJob(job);
            }
        }

        /// <summary>
        /// Runs from the job queue; returns true whether or not a control is set.
        /// </summary>
        private bool release(clsAsyncJob job, bool bAsynch)
        {
            if (m_ctrlUser != null)
            {
                m_ctrlUser.ReleaseLabelModule();
            }
            return true;
        }

        private bool update(clsAsyncJob job, bool bAsynch)
        {
            // The cast holds because Update queues this delegate only inside a clsJob.
            clsJob lj = (clsJob)job;
            if (m_ctrlUser != null)
            {
                m_ctrlUser.Update(lj.hHandle, lj.strCurrentLabel);
            }
            return true;
        }

        /// <summary>
        /// The handle and label are stored in the job so the queued update sees the values from
        /// this call.
        /// </summary>
        public void Update(int hHandle, string bstrCurrentLabel)
        {
            if (m_ctrlUser != null)
            {
                delAsyncJobExecute del = new delAsyncJobExecute(update);
                clsJob job = new clsJob(del, hHandle, bstrCurrentLabel);
                m_ctrlUser.JobManager.QueueJob(job);
            }
        }
    }
}
