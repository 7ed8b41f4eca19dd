/*
 * Checks that ctrlAsynchronizer runs queued calls one after another in the order they were queued.
 * Each call's result reaches OnExecutionFinished together with its state string, and a thrown
 * exception reaches OnError instead, after which later calls still run. A second test checks that
 * calls still run after repeated ResetManager calls. Each test disposes the asynchronizer in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AsynchronizerLibrary;
using Xunit;

namespace Tests.Core
{
	[Collection("Core")]
	public class AsynchronizerTests
	{
		[Fact]
		public void RunsCallsOneAtATimeInOrder_RaisesFinishedAndError()
		{
			var a = new ctrlAsynchronizer();
			var got = new List<string>();
			int running = 0, overlaps = 0;
			Func<int, int> work = x =>
			{
				// Counts calls that start while another is still running. Any count above one
				// records an overlap, and the 30 ms sleep gives two unserialized calls time to
				// meet.
				if (Interlocked.Increment(ref running) > 1) overlaps++;
				Thread.Sleep(30);
				Interlocked.Decrement(ref running);
				if (x < 0) throw new InvalidOperationException("bad " + x);
				return x * 10;
			};
			a.OnExecutionFinished += (r, s) => { lock (got) got.Add(s + "=" + r); };
			a.OnError += m => { lock (got) got.Add("error " + m); };
			try
			{
				foreach (int x in new[] { 1, 2, -3, 4 })
					Assert.True(a.StartAsyncMethod(work, new object[] { x }, "s" + x, "dbg"));
				a.WaitForIdle();
				// Input -3 throws, so its slot holds the error text rather than a result, and the
				// call queued after it still runs.
				Assert.Equal(new[] { "s1=10", "s2=20", "error bad -3", "s4=40" }, got);
				Assert.Equal(0, overlaps);
			}
			finally { a.Dispose(); }
		}

		// gap 2c: ResetManager started the new manager thread before setting m_bCreated, so the thread
		// could exit at once and later calls never ran (seen about once in 200 resets).
		[Fact]
		public void AfterResetManager_CallsStillRun()
		{
			var a = new ctrlAsynchronizer();
			var done = new AutoResetEvent(false);
			a.OnExecutionFinished += (r, s) => done.Set();
			try
			{
				for (int i = 0; i < 50; i++)
				{
					a.ResetManager();
					a.StartAsyncMethod(new Func<int>(() => 1), null, null, "");
					// Each round waits up to three seconds for the single call queued after the
					// reset. On a timeout the message names the round that failed.
					Assert.True(done.WaitOne(3000), "reset " + i);
				}
			}
			finally { a.Dispose(); }
		}
	}
}
