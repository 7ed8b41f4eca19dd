using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AsynchronizerLibrary
{
	/// <summary>
	/// Runs one call on a pool thread. When the call returns, the finished callback gets the result
	/// (through EndInvoke) and then Completed is set; a call that can't be started goes to the error
	/// callback with its message as the async state.
	/// </summary>
	public class clsAsynchronizer
	{
		private delegate object delInvoke();

		protected Control m_ctrlOwner;

		protected AsyncCallback m_cbFinished;

		protected AsyncCallback m_cbError;

		protected object m_oState;

		protected ManualResetEvent m_eventCompleted;

		protected Delegate m_delMethod;

		protected object[] m_Args;

		private delInvoke m_delInvoke;

		private string m_sDebugInfo;

		public clsAsynchronizer(Control ctrlOwner, AsyncCallback cbFinished, object oState, AsyncCallback cbError, ref ManualResetEvent eventCompleted)
		{
			m_ctrlOwner = ctrlOwner;
			m_cbFinished = cbFinished;
			m_oState = oState;
			m_cbError = cbError;
			eventCompleted = new ManualResetEvent(false);
			m_eventCompleted = eventCompleted;
			m_delInvoke = new delInvoke(Invoke);
		}

		public string DebugInfo
		{
			get
			{
				return m_sDebugInfo;
			}
			set
			{
				m_sDebugInfo = value;
			}
		}

		public IAsyncResult BeginInvoke(Delegate delMethod, object[] oArgs)
		{
			m_delMethod = delMethod;
			m_Args = oArgs;
			try
			{
				return m_delInvoke.BeginInvoke(new AsyncCallback(OnInvokeDone), m_oState);
			}
			catch (Exception ex)
			{
				IAsyncResult ar = new clsErrorResult(ex.Message, m_eventCompleted);
				if (m_cbError != null)
				{
					m_cbError(ar);
				}
				m_eventCompleted.Set();
				return ar;
			}
		}

		/// <summary>
		/// Returns the call's result, or throws the exception that the call threw.
		/// </summary>
		public object EndInvoke(IAsyncResult ar)
		{
			return m_delInvoke.EndInvoke(ar);
		}

		private object Invoke()
		{
			try
			{
				return m_delMethod.DynamicInvoke(m_Args);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		private void OnInvokeDone(IAsyncResult ar)
		{
			try
			{
				if (m_cbFinished != null)
				{
					m_cbFinished(ar);
				}
			}
			finally
			{
				m_eventCompleted.Set();
			}
		}

		private class clsErrorResult : IAsyncResult
		{
			private object m_oState;
			private WaitHandle m_hWait;

			public clsErrorResult(object oState, WaitHandle hWait)
			{
				m_oState = oState;
				m_hWait = hWait;
			}

			public object AsyncState { get { return m_oState; } }
			public WaitHandle AsyncWaitHandle { get { return m_hWait; } }
			public bool CompletedSynchronously { get { return true; } }
			public bool IsCompleted { get { return true; } }
		}
	}
}
