/*
 * Hosts job triggering in a hidden Windows Forms window and calls the overridable OnTrigger and
 * OnAwakeTrigger when work should be checked. With a worker thread, SignalNextTrigger sets an
 * event that the thread waits on, optionally with a cyclic timeout; without one, it posts a
 * registered window message to the form and a WinForms timer supplies the cyclic trigger. Awake
 * requests run directly when raised on the thread that last ran a trigger, and otherwise travel as
 * a posted message handled in WndProc. A separate 100 ms timer raises _OnDateTimeStamp, and a
 * registry flag decides whether trigger exceptions are also shown in a message box.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Microsoft.Win32;
using ZenbeFen.JobManager;

namespace ZenbeFen.JobManager
{
	public class clsAsyncJobStarter : System.Windows.Forms.Form
	{
		public delegate void delDateTimeStamp(DateTime dtStamp);
		public event delDateTimeStamp _OnDateTimeStamp;

		private const string cThreadName = "AsyncJobStarterThread";
		private const int cNoCyclicTrigger = -1;

		private const string csTriggerMessage = "TriggerMessage";
		private const string csTriggerAwakeMessage = "TriggerAwakeMessage";

		private const string _cstrRegistryKeyParameterRootPath = "SOFTWARE\\ZenbeFen\\LanleRel";
		private const string _cstrRegistryKeyIsDebuggingSystem = "IsDebuggingSystem";

		/// <summary>
		/// Zero means not yet registered; the ids are shared by all instances, and
		/// RegisterWindowMessage returns the same id for the same string.
		/// </summary>
		private static int cuiTrigger = 0;
		private static int cuiAwakeTrigger = 0;

		public const int _ciStampTimerInterval = 100;

		/// <summary>
		/// Carries the arguments of a failed post to the thread pool retry.
		/// </summary>
		private class MessageInfo
		{
			readonly HandleRef _hWnd;
			readonly int _msg, _wParam, _lParam;

			public MessageInfo(HandleRef hWnd, int msg, int wParam, int lParam)
			{
				_hWnd = hWnd;
				_msg = msg;
				_wParam = wParam;
				_lParam = lParam;
			}

			public int Msg { get { return _msg; } }
			public int WParam { get { return _wParam; } }
			public int LParam { get { return _lParam; } }
			public HandleRef HWnd { get { return _hWnd; } }
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern int RegisterWindowMessage(string lpString);

		[DllImport("user32.dll")]
		public static extern int PostMessage(HandleRef hWnd, int msg, int wParam, int lParam);

		/// <summary>
		/// Reading Handle creates the window handle if needed; a zero result from the Win32 call
		/// means failure and hands the post to a pool thread.
		/// </summary>
		private void PostMessage(int msg, int wParam, int lParam)
		{
			HandleRef href = new HandleRef(this, this.Handle);
			int error = PostMessage(href, msg, wParam, lParam);
			if (error == 0)
			{
				// If PostMessage fails, resort to a thread pool thread and retry there
				MessageInfo mi = new MessageInfo(href, msg, wParam, lParam);
				ThreadPool.QueueUserWorkItem(PostMessageWorkItem, mi);
			}
		}

		/// <summary>
		/// Retries every 300 ms with no limit until the post succeeds.
		/// </summary>
		void PostMessageWorkItem(object messageInfo)
		{
			var mi = messageInfo as MessageInfo;
			if (mi != null)
			{
				//
				// If we have our thread, try a while until it succeeds
				//
				while (PostMessage(mi.HWnd, mi.Msg, mi.WParam, mi.LParam) == 0)
				{
					Thread.Sleep(300);
				}
			}
		}

		/// <summary>
		/// Non-null only in worker-thread mode; SignalNextTrigger and StopExecution use that to
		/// choose the mode.
		/// </summary>
		private ManualResetEvent m_ChangeEvent = null;
		private Thread m_Thread = null;
		bool m_bExecutionStopped = false;
		bool m_bUseWorkerThread = false;
		/// <summary>
		/// Zero until the first trigger runs; then it holds the thread that runs OnTrigger and
		/// decides whether SignalAwakeTrigger may call directly.
		/// </summary>
		int m_iCurrentThreadID = 0;
		int m_iTimeoutTimeMS = cNoCyclicTrigger;
		bool _bShowDebugWindow = true;
		string _strSystemTag = "";

		bool _bStampTimerTickInProgress = false;

		bool _bIsDebuggingSystem = false;

		private System.Windows.Forms.TextBox m_txtState;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer _TriggerTimer;
		private System.Windows.Forms.Timer _StampTimer;

		public clsAsyncJobStarter(bool bUseWorkerThread, int CyclicalTriggerTimeMS, System.Type DTMType)
		{
			InitializeComponent();

			m_bUseWorkerThread = bUseWorkerThread;
			m_iTimeoutTimeMS = CyclicalTriggerTimeMS;

			this.Text = string.Format("JobManager Window ({0})", DTMType.ToString());

			// The field starts as true, so this runs the hide branch and shrinks the form
			// off-screen.
			ShowDebugWindow = false;

			if (cuiTrigger == 0)
			{
				cuiTrigger = RegisterWindowMessage(csTriggerMessage);
			}

			if (cuiAwakeTrigger == 0)
			{
				cuiAwakeTrigger = RegisterWindowMessage(csTriggerAwakeMessage);
			}

			if (m_bUseWorkerThread)
			{
				// create worker thread
				m_ChangeEvent = new ManualResetEvent(false);
				m_Thread = new Thread(new ThreadStart(this.workerThread));
				m_Thread.Name = cThreadName;
				m_Thread.Start();
			}
			else
			{
				// create cyclical timer without using worker thread
				if (m_iTimeoutTimeMS > cNoCyclicTrigger)
				{
					_TriggerTimer.Interval = m_iTimeoutTimeMS;
					_TriggerTimer.Enabled = true;
				}
				// Posts an initial trigger message, processed once the message loop pumps this
				// form.
				SignalNextTrigger();
			}

			_bStampTimerTickInProgress = false;
			_StampTimer.Interval = _ciStampTimerInterval;
			_StampTimer.Enabled = true;

			_bIsDebuggingSystem = this.ReadDebuggingSystemInfo();
		}

		protected override void Dispose(bool disposing)

		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_txtState = new System.Windows.Forms.TextBox();
			this._TriggerTimer = new System.Windows.Forms.Timer(this.components);
			this._StampTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// m_txtState
			// 
			this.m_txtState.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_txtState.Location = new System.Drawing.Point(0, 0);
			this.m_txtState.Multiline = true;
			this.m_txtState.Name = "m_txtState";
			this.m_txtState.ReadOnly = true;
			this.m_txtState.Size = new System.Drawing.Size(352, 275);
			this.m_txtState.TabIndex = 0;
			this.m_txtState.Text = "";
			// 
			// _TriggerTimer
			// 
			this._TriggerTimer.Tick += new System.EventHandler(this.TriggerTimerTick);
			// 
			// _StampTimer
			// 
			this._StampTimer.Tick += new System.EventHandler(this.StampTimerTick);
			// 
			// clsAsyncJobStarter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 275);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_txtState});
			this.Name = "clsAsyncJobStarter";
			this.Text = "JobManager Window";
			this.ResumeLayout(false);

		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == cuiTrigger)
			{
				try
				{
					sendNextTrigger();
				}
				catch (Exception e)
				{
					// Each logging step has its own try block so a failure to create the source or
					// write the entry never leaves WndProc.
					string EventLogSource = "Application";
					string EventLogName = "ZenbeFen DTM Job Manager";
					string EventLogText = "WndProc: " + e.Message + " " + e.StackTrace;

					try
					{
						if (!System.Diagnostics.EventLog.SourceExists(EventLogName))
						{
							// Registers "ZenbeFen DTM Job Manager" as a source in the Application log.
							System.Diagnostics.EventLog.CreateEventSource(EventLogName, EventLogSource);
						}
					}
					catch
					{
					}

					try
					{
						System.Diagnostics.EventLog.WriteEntry(EventLogName, EventLogText, EventLogEntryType.Warning);
					}
					catch
					{
					}

					if (_bIsDebuggingSystem)
					{
						MessageBox.Show(string.Format("Exception caught by the LanleRel: {0}", EventLogText), "Exception caught by LanleRel");
					}
				}
			}

			// Identifier and condition arrive in wParam and lParam as posted by
			// SignalAwakeTrigger.
			if (m.Msg == cuiAwakeTrigger)
			{
				sendAwakeTrigger((int)m.WParam, (int)m.LParam);
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Records its own thread id so OnTrigger and direct awake calls run on this thread.
		/// </summary>
		private void workerThread()
		{
			if (m_iCurrentThreadID == 0)
			{
				m_iCurrentThreadID = System.AppDomain.GetCurrentThreadId();
			}

			// exit only, if execution is stopped
			while (!m_bExecutionStopped)
			{
				// wait for change event or timer if any is needed
				if (m_iTimeoutTimeMS > cNoCyclicTrigger)
				{
					// wake up after time out
					m_ChangeEvent.WaitOne(this.m_iTimeoutTimeMS, false);
				}
				else
				{
					m_ChangeEvent.WaitOne();
				}
				// Reset after waking lets the next Set wake the loop again; a Set arriving before
				// the reset is served by the trigger that follows.
				m_ChangeEvent.Reset();
				// Lets StopExecution's Set end the loop without running one more trigger.
				if (m_bExecutionStopped)
				{
					break;
				}

				// check JobList for next job to be executed
				sendNextTrigger();
			}
		}

		private void sendNextTrigger()
		{
			if (m_iCurrentThreadID == 0)
			{
				m_iCurrentThreadID = System.AppDomain.GetCurrentThreadId();
			}

			OnTrigger();
		}

		private void sendAwakeTrigger(int iIdentifier, int iAwakeCondition)
		{
			OnAwakeTrigger(iIdentifier, iAwakeCondition);
		}

		private void TriggerTimerTick(object sender, System.EventArgs e)
		{
			sendNextTrigger();
		}

		/// <summary>
		/// The flag skips a tick that arrives while a handler is still running, for example when
		/// the handler pumps messages.
		/// </summary>
		private void StampTimerTick(object sender, System.EventArgs e)
		{
			if (!_bStampTimerTickInProgress)
			{
				try
				{
					_bStampTimerTickInProgress = true;
					if (this._OnDateTimeStamp != null)
					{
						this._OnDateTimeStamp(DateTime.Now);
					}
				}
				finally
				{
					_bStampTimerTickInProgress = false;
				}
			}
		}

		protected virtual void OnTrigger()
		{
		}

		protected virtual void OnAwakeTrigger(int iIdentifier, int iAwakeCondition)
		{
		}

		protected string DebugStateText
		{
			set
			{
				m_txtState.Text = value;
				this.Refresh();
			}
			get
			{
				return m_txtState.Text;
			}
		}

		/// <summary>
		/// Sets the flag before releasing the event so the worker sees it on waking, then hides the
		/// form, stops both timers and blocks the caller for one second.
		/// </summary>
		public virtual void StopExecution()
		{
			m_bExecutionStopped = true;

			// set change event to release worker trigger
			if (m_ChangeEvent != null)
			{
				m_ChangeEvent.Set();
			}

			if (Visible)
			{
				Visible = false;
			}
			_TriggerTimer.Enabled = false;
			_StampTimer.Enabled = false;
			Thread.Sleep(1000);
		}

		protected void SignalNextTrigger()
		{
			if (m_ChangeEvent != null)
			{
				m_ChangeEvent.Set();
			}
			else
			{
				this.PostMessage(cuiTrigger, 0, 0);
			}
		}

		/// <summary>
		/// Reads a string value from HKLM that must parse as a bool, such as "True"; a missing key,
		/// missing value, non-string value or unparsable text all give false.
		/// </summary>
		private bool ReadDebuggingSystemInfo()
		{
			bool bRetOk = false;
			Microsoft.Win32.RegistryKey RKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_cstrRegistryKeyParameterRootPath, false);

			if (RKey != null)
			{
				try
				{
					bRetOk = bool.Parse((string)RKey.GetValue(_cstrRegistryKeyIsDebuggingSystem));
				}
				catch
				{
					bRetOk = false;
				}
				RKey.Close();
			}

			return bRetOk;
		}

		/// <summary>
		/// Compares against the thread recorded by the first trigger; before any trigger ran the id
		/// is zero, so the request is always posted.
		/// </summary>
		internal void SignalAwakeTrigger(int iIdentifier, int iAwakeCondition)
		{
			if (m_iCurrentThreadID == System.AppDomain.GetCurrentThreadId())
			{
				OnAwakeTrigger(iIdentifier, iAwakeCondition);
			}
			else
			{
				this.PostMessage(cuiAwakeTrigger, iIdentifier, iAwakeCondition);
			}
		}

		public int ExecutingThreadID
		{
			get
			{
				return m_iCurrentThreadID;
			}
		}

		public bool ExecutionStopped
		{
			get
			{
				return m_bExecutionStopped;
			}
		}

		/// <summary>
		/// Acts only when the value changes; hiding moves a 10 by 10 borderless form to -50,-50 and
		/// removes it from the taskbar.
		/// </summary>
		public bool ShowDebugWindow
		{
			set
			{
				if (value && !_bShowDebugWindow)
				{
					// show container form
					this.ShowInTaskbar = true;
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
					this.Size = new Size(352,275);
					this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
					this.Location = new Point(0,0);
					this.Show();
					_bShowDebugWindow = value;
				}
				else if (!value && _bShowDebugWindow)
				{
					// hide container form and minimize it
					this.Hide();
					this.ShowInTaskbar = false;
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
					this.Size = new Size(10,10);
					this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
					this.Location = new Point(-50,-50);
					_bShowDebugWindow = value;
				}
			}
		}

		public string SystemTag
		{
			set
			{
				_strSystemTag = value;
			}
			get
			{
				return _strSystemTag;
			}
		}
	}
}
