/*
 * Signature for job status notifications, carrying the job with its old and new status.
 */
namespace ZenbeFen.JobManager
{
	public delegate void delOnAsyncJobStateChange(clsAsyncJob Obj, clsAsyncJob.enumStatus OldState, clsAsyncJob.enumStatus NewState);
}
