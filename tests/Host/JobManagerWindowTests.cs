/*
 * Checks two things about clsJobManager. A job queued from a thread-pool thread must run on the
 * test thread that pumps messages. Awake called from another thread must resume a job that its own
 * delegate suspended.
 */
using System.Threading;
using Xunit;
using ZenbeFen.JobManager;

namespace Tests.Host
{
	[Collection("Host")]
	public class JobManagerWindowTests
	{
		[Fact]
		public void JobsFromOtherThreadsRunOnTheWindowThreadAndAwakeReachesTheWaitingJob()
		{
			int windowThread = Thread.CurrentThread.ManagedThreadId;
			clsJobManager manager = new clsJobManager(false, -1, typeof(JobManagerWindowTests), "Tests");
			int runs = 0, otherThreadRuns = 0;
			clsAsyncJob job = new clsAsyncJob(clsAsyncJob.CJobTypeSDK, "suspend once", delegate (clsAsyncJob j, bool sync)
			{
				if (Thread.CurrentThread.ManagedThreadId != windowThread)
					otherThreadRuns++;
				// runs counts every call, and only the first call suspends, so reaching Done takes
				// exactly one resumed run, which makes two runs in all.
				if (++runs == 1)
					j.ChangeStatus(clsAsyncJob.enumStatus.Suspended);
				return true;
			});

			ThreadPool.QueueUserWorkItem(_ => manager.QueueJob(job));
			Assert.True(HostTestSupport.Pump(() => job.Status == clsAsyncJob.enumStatus.Suspended));

			ThreadPool.QueueUserWorkItem(_ => job.Awake());
			Assert.True(HostTestSupport.Pump(() => job.Status == clsAsyncJob.enumStatus.Done));
			Assert.Equal(2, runs);
			Assert.Equal(0, otherThreadRuns);
		}
	}
}
