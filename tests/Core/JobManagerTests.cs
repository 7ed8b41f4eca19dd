/*
 * Tests clsJobManager in both of its modes. With a worker thread, queued jobs run on the thread
 * named AsyncJobStarterThread, highest priority first, and RunJob blocks until its own job is
 * done. In window mode a queued job runs on the thread that pumps messages. Each test stops the
 * manager in finally.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenbeFen.JobManager;
using P = ZenbeFen.JobManager.clsAsyncJob.enumPriority;

namespace Tests.Core
{
	[Collection("Core")]
	public class JobManagerTests
	{
		[Fact]
		public void QueuedJobsRunByPriorityOnWorkerThread_RunJobWaits()
		{
			var jm = new clsJobManager(true, -1, typeof(JobManagerTests), "Tests");
			var order = new List<string>();
			var started = new ManualResetEvent(false);
			var gate = new ManualResetEvent(false);
			delAsyncJobExecute exec = (job, sync) =>
			{
				lock (order) order.Add(job.JobTypeDescription + "@" + Thread.CurrentThread.Name);
				// The first job holds the worker until the gate opens. The next three jobs are
				// therefore all queued before any of them can start, and their run order shows the
				// priority sort.
				if (job.JobTypeDescription == "first") { started.Set(); gate.WaitOne(); }
				return true;
			};
			try
			{
				Assert.True(jm.QueueJob(new clsAsyncJob(P.Normal, 1, "first", exec)));
				Assert.True(started.WaitOne(5000));
				foreach (var p in new[] { P.Low, P.High, P.Normal })
					Assert.True(jm.QueueJob(new clsAsyncJob(p, 1, p.ToString(), exec)));
				gate.Set();
				// The delay means IsDone only holds right after the call if RunJob really waited
				// for the job.
				var last = new clsAsyncJob(P.Low, 1, "run", (j, s) => { Thread.Sleep(200); return exec(j, s); });
				Assert.True(jm.RunJob(last, clsInvokeManager.enumSyncWaitMethod.WaitOne));
				Assert.True(last.IsDone());
				// Only the worker thread's name is removed, so an entry that ran on any other
				// thread keeps its suffix and fails the comparison.
				Assert.Equal(new[] { "first", "High", "Normal", "Low", "run" }, order.ConvertAll(s => s.Replace("@AsyncJobStarterThread", "")));
			}
			finally { jm.StopExecution(); }
		}

		// Window mode: the trigger is posted (user32 PostMessage stand-in) and runs the job on the window's thread.
		[Fact]
		public void WindowMode_RunsJobOnWindowThread()
		{
			var jm = new clsJobManager(false, -1, typeof(JobManagerTests), "Tests");
			int ranOn = 0;
			try
			{
				Assert.True(jm.QueueJob(new clsAsyncJob(1, "w", (j, s) => { ranOn = Thread.CurrentThread.ManagedThreadId; return true; })));
				// Pumps messages for up to about three seconds so the posted trigger can run on
				// this thread.
				for (int i = 0; i < 300 && ranOn == 0; i++) { Application.DoEvents(); Thread.Sleep(10); }
				Assert.Equal(Thread.CurrentThread.ManagedThreadId, ranOn);
			}
			finally { jm.StopExecution(); }
		}
	}
}
