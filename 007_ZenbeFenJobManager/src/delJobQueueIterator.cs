/*
 * Callback that ForAllJobs applies to each job in a snapshot of the queue.
 */
namespace ZenbeFen.JobManager
{
	public delegate void delJobQueueIterator(clsAsyncJob Obj);
}
