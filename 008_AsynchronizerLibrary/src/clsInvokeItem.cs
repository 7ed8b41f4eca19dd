using System;
using System.Threading;

namespace AsynchronizerLibrary
{
	/// <summary>
	/// One queued call of ctrlAsynchronizer: the method with its arguments and state, and the
	/// asynchronizer that runs it and signals Completed when it is done.
	/// </summary>
	public class clsInvokeItem
	{
		public Delegate Method;

		public object[] Arguments;

		public object oState;

		public string sDebug;

		public ManualResetEvent Completed;

		public clsAsynchronizer oAsynchronizer;

		/// <summary>
		/// Drops a call that never ran; a thread waiting on Completed is released.
		/// </summary>
		public void Destroy()
		{
			if (Completed != null)
			{
				Completed.Set();
			}
			Method = null;
			Arguments = null;
			oState = null;
			oAsynchronizer = null;
		}
	}
}
