/*
 * Queues delegate calls and runs them one at a time on a background thread, as a Windows Forms
 * user control. StartAsyncMethod wraps each delegate in a clsInvokeItem with its own
 * clsAsynchronizer, appends it to a Collection guarded by a mutex, and signals a manual-reset
 * event. A manager thread takes the oldest item and starts it through its clsAsynchronizer. It
 * then blocks on that item's Completed handle before raising OnExecutionCompleted and moving on.
 * Callback and ErrorCallback turn results and failures into OnExecutionFinished or OnError, and
 * StopManager drains the queue and ends the thread.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AsynchronizerLibrary
{
	public class ctrlAsynchronizer : UserControl
	{
		public delegate void OnErrorEventHandler(string oMsg);

		public delegate void OnExecutionCompletedEventHandler(object oState);

		public delegate void OnExecutionFinishedEventHandler(object oResult, object oState);

		private OnExecutionFinishedEventHandler OnExecutionFinishedEvent;

		private OnExecutionCompletedEventHandler OnExecutionCompletedEvent;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		private OnErrorEventHandler OnErrorEvent;

		private System.ComponentModel.IContainer components;

		protected Delegate m_delTimerProcMethod;

		protected object[] m_Args;

		protected object m_oReturnValue;

		protected bool m_bExecuted;

		protected Collection m_colPendingRequests;

		protected System.Threading.Mutex m_muxPendingRequests;

		protected System.Threading.ManualResetEvent m_eventItemAdded;

		/// <summary>
		/// The item now running, or null when the manager is idle; WaitForIdle and Callback both
		/// read it.
		/// </summary>
		protected clsInvokeItem m_oInvokeItem;

		protected System.Threading.Thread m_thrManager;

		/// <summary>
		/// Keeps the manager loop running and gates StartAsyncMethod; StopManager clears it first
		/// so neither accepts more work.
		/// </summary>
		protected bool m_bCreated;

		protected string m_sName;

		/// <summary>
		/// Milliseconds StopManager waits for the manager thread to exit before aborting it.
		/// </summary>
		private const int c_iCloseTimeOut = 500;

		public event OnErrorEventHandler OnError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				OnErrorEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				OnErrorEvent -= value;
			}
		}

		public event OnExecutionCompletedEventHandler OnExecutionCompleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				OnExecutionCompletedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				OnExecutionCompletedEvent -= value;
			}
		}

		public event OnExecutionFinishedEventHandler OnExecutionFinished
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				OnExecutionFinishedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				OnExecutionFinishedEvent -= value;
			}
		}

		public ctrlAsynchronizer()
		{
			m_oInvokeItem = null;
			m_bCreated = false;
			InitializeComponent();
			m_bExecuted = true;
			m_colPendingRequests = new Collection();
			m_muxPendingRequests = new System.Threading.Mutex(false);
			m_eventItemAdded = new System.Threading.ManualResetEvent(false);
			m_thrManager = new System.Threading.Thread(QueueManagerThread);
			m_thrManager.Name = "Asynchronizer::QueueManagerThread";
			m_bCreated = true;
			m_thrManager.Start();
			while ((m_thrManager.ThreadState & System.Threading.ThreadState.Running) != 0)
			{
				System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>
		/// StopManager must run before the queue, mutex and event are set to null, because it uses
		/// all three.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				StopManager();
				m_colPendingRequests = null;
				m_muxPendingRequests = null;
				m_eventItemAdded = null;
				m_thrManager = null;
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		internal virtual Label Label1
		{
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			Label1 = new Label();
			SuspendLayout();
			Label1.Location = new Point(24, 8);
			Label1.Name = "Label1";
			Label1.Size = new Size(80, 16);
			Label1.TabIndex = 0;
			Label1.Text = "Asynchronizer";
			Controls.Add(Label1);
			base.Name = "ctrlAsynchronizer";
			base.Size = new Size(128, 32);
			ResumeLayout(performLayout: false);
		}

		public string AsynchronizerName
		{
			get
			{
				return m_sName;
			}
			set
			{
				m_sName = value;
			}
		}

		public object ExecutionResult => m_oReturnValue;

		/// <summary>
		/// Returns false only when the mutex wait reports failure; a null delegate or a stopped
		/// manager still returns true but queues nothing and sets no event.
		/// </summary>
		public bool StartAsyncMethod(Delegate delMethod, object[] oArgs, object oState, string sDebug)
		{
			bool result = true;
			if (m_muxPendingRequests.WaitOne())
			{
				bool bAdded = false;
				// Uses non-short-circuit & so both conditions are always evaluated.
				if (!(delMethod == null) & m_bCreated)
				{
					clsInvokeItem clsInvokeItem2 = new clsInvokeItem();
					clsInvokeItem2.Arguments = oArgs;
					clsInvokeItem2.Method = delMethod;
					clsInvokeItem2.oState = RuntimeHelpers.GetObjectValue(oState);
					clsInvokeItem2.sDebug = sDebug;
					// Completed is passed by reference, so the clsAsynchronizer receives the
					// item's own handle field, which the manager thread later waits on.
					clsAsynchronizer clsAsynchronizer = new clsAsynchronizer(this, Callback, RuntimeHelpers.GetObjectValue(oState), ErrorCallback, ref clsInvokeItem2.Completed);
					clsInvokeItem2.oAsynchronizer = clsAsynchronizer;
					m_colPendingRequests.Add(clsInvokeItem2);
					bAdded = true;
				}
				m_muxPendingRequests.ReleaseMutex();
				// The event is set only after the mutex is released, so the woken manager thread
				// can take the lock to dequeue.
				if (bAdded)
				{
					m_eventItemAdded.Set();
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Polls every 10 ms under the mutex; idle means both an empty queue and no running item,
		/// which the manager thread clears only after OnExecutionCompleted has been raised.
		/// </summary>
		public void WaitForIdle()
		{
			bool flag = false;
			while (!flag)
			{
				if (m_muxPendingRequests.WaitOne())
				{
					if (m_colPendingRequests.Count == 0 & m_oInvokeItem == null)
					{
						flag = true;
					}
					m_muxPendingRequests.ReleaseMutex();
					System.Threading.Thread.Sleep(10);
				}
			}
		}

		private void ExecuteAsyncMethod()
		{
			m_oInvokeItem.oAsynchronizer.DebugInfo = m_oInvokeItem.sDebug;
			m_oInvokeItem.oAsynchronizer.BeginInvoke(m_oInvokeItem.Method, m_oInvokeItem.Arguments);
		}

		private void QueueManagerThread()
		{
			while (m_bCreated)
			{
				if (m_oInvokeItem == null)
				{
					// Waits only when nothing is running; the event is manual-reset, so it must be
					// reset by hand or later waits would return at once.
					m_eventItemAdded.WaitOne();
					m_eventItemAdded.Reset();
				}
				if (m_oInvokeItem != null)
				{
					// Blocks until the running item signals Completed, then resets it;
					// OnExecutionCompleted is therefore raised on this manager thread, not the UI
					// thread.
					m_oInvokeItem.Completed.WaitOne();
					m_oInvokeItem.Completed.Reset();
					if (OnExecutionCompletedEvent != null)
					{
						OnExecutionCompletedEvent(RuntimeHelpers.GetObjectValue(m_oInvokeItem.oState));
					}
				}
				bool flag = true;
				if (m_muxPendingRequests.WaitOne())
				{
					m_oInvokeItem = null;
					if (m_colPendingRequests.Count > 0)
					{
						// Collection indexes from 1, so index 1 is the oldest request and the
						// queue runs in first-in, first-out order.
						m_oInvokeItem = (clsInvokeItem)m_colPendingRequests[1];
						m_oInvokeItem.Completed.Reset();
						m_colPendingRequests.Remove(1);
					}
					m_muxPendingRequests.ReleaseMutex();
				}
				else
				{
					flag = false;
				}
				// The item is started only after the mutex is released, so StartAsyncMethod can
				// keep queueing while it begins.
				if (flag & (m_oInvokeItem != null))
				{
					ExecuteAsyncMethod();
				}
				if (!flag && OnErrorEvent != null)
				{
					OnErrorEvent("Unknown error in Asynchronizer Queue Manager");
				}
			}
		}

		protected void Callback(IAsyncResult ar)
		{
			try
			{
				// Any exception from EndInvoke or from an OnExecutionFinished handler is reported
				// through OnError as its message only.
				object objectValue = RuntimeHelpers.GetObjectValue(m_oInvokeItem.oAsynchronizer.EndInvoke(ar));
				if (OnExecutionFinishedEvent != null)
				{
					OnExecutionFinishedEvent(RuntimeHelpers.GetObjectValue(objectValue), RuntimeHelpers.GetObjectValue(ar.AsyncState));
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				if (OnErrorEvent != null)
				{
					OnErrorEvent(ex2.Message);
				}
				ProjectData.ClearProjectError();
			}
		}

		protected void ErrorCallback(IAsyncResult ar)
		{
			if (OnErrorEvent != null)
			{
				// The async state is converted to a string and used as the error message.
				OnErrorEvent(Conversions.ToString(ar.AsyncState));
			}
		}

		public void StopManager()
		{
			m_bCreated = false;
			// Count is read before the lock, and removing index 1 that many times destroys each
			// item in queue order.
			int num = m_colPendingRequests.Count;
			if (m_muxPendingRequests.WaitOne())
			{
				for (int num2 = 1; num2 <= num; num2 = checked(num2 + 1))
				{
					clsInvokeItem oItem = (clsInvokeItem)m_colPendingRequests[1];
					oItem.Destroy();
					m_colPendingRequests.Remove(1);
				}
			}
			m_muxPendingRequests.ReleaseMutex();
			if (m_oInvokeItem != null && m_oInvokeItem.Completed != null)
			{
				m_oInvokeItem.Completed.Reset();
			}
			if (m_thrManager != null)
			{
				// Setting the event wakes a manager thread waiting for new work; a thread blocked
				// on a running item's Completed handle is not woken by it, so after 500 ms it is
				// aborted.
				m_eventItemAdded.Set();
				m_thrManager.Join(c_iCloseTimeOut);
				if (m_thrManager.IsAlive)
				{
					m_thrManager.Abort();
				}
				m_thrManager = null;
			}
			m_oInvokeItem = null;
			if (m_eventItemAdded != null)
			{
				m_eventItemAdded.Reset();
			}
		}

		/// <summary>
		/// Reuses the existing queue, mutex and event, so it depends on Dispose not having set them
		/// to null.
		/// </summary>
		public void ResetManager()
		{
			StopManager();
			m_bCreated = true;
			m_thrManager = new System.Threading.Thread(QueueManagerThread);
			m_thrManager.Name = "Asynchronizer::QueueManagerThread";
			m_thrManager.Start();
			while ((m_thrManager.ThreadState & System.Threading.ThreadState.Running) != 0)
			{
				System.Threading.Thread.Sleep(10);
			}
		}
	}
}
