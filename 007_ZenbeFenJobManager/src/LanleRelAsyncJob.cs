/*
 * Models one unit of asynchronous work as a status state machine with a priority, a type id and
 * description, error information and an executor delegate. Every status change goes through
 * internalChangeState, which checks a fixed transition table under the object's lock, runs the
 * jobStateChange hook, releases StateChangeWaitHandle and raises OnAsyncJobStatusChange. Execute
 * moves the job to Running, calls the executor and settles the final status from its result. An
 * internal invoke manager is attached through SetInvokeManager; Execute reads from it, Awake
 * forwards wake-up requests to it, and it is dropped once the job reaches a finished status.
 */
using System;
using System.Threading;

namespace ZenbeFen.JobManager
{
	/// <summary>
	/// Called by Execute while the job is Running; returning false makes Execute move the job to
	/// Canceled.
	/// </summary>
	public delegate bool delAsyncJobExecute(clsAsyncJob Job, bool bSynchronous);
	/// <summary>
	/// Raised inside the job's lock after each accepted transition, so handlers see the new Status
	/// already stored.
	/// </summary>
	public delegate void delOnAsyncJobStateChange(clsAsyncJob Job, clsAsyncJob.enumStatus OldState, clsAsyncJob.enumStatus NewState);

	public class clsAsyncJob
	{
		/// <summary>
		/// The numeric order is relied on by the Is...Status range checks, so new members must keep
		/// Queued through BreakByCaller contiguous and finished states at or above Canceled.
		/// </summary>
		public enum enumStatus
		{
			min = -1,  // reserved for job internal handling
			Error = min,
			Initialized = 0,
			Queued = 1,
			Running = 2,
			Suspended = 3,
			BreakByCaller = 4,
			Canceled = 5,  // final state
			Done = 6,  // final state
			DoneSynchronous = 7,  // final state for synchronous execution
			max = DoneSynchronous,  // reserved for job internal handling
		}

		public enum enumPriority
		{
			min = 0,
			Low = min,
			BelowNormal = 1,
			Normal = 2,
			AboveNormal = 3,
			High = 4,
			Immediate = 5,
			max = Immediate,
		}

		protected const string m_cstrEmpty = "";
		protected const string m_cstrColon = ":";
		protected const string m_cstrResult = " Result: ";
		protected const string m_cstrInvokeId = " InvokeId: ";
		protected const string m_cstrResponse = " Response: ";
		/// <summary>
		/// Lower-case GUID string created once per job in the base constructor.
		/// </summary>
		private string m_strJobInvokeId;

		public event delOnAsyncJobStateChange OnAsyncJobStatusChange;

		public const int CJobTypeUnknown = 0;
		public const int CJobTypeIncommingFDT = 1;
		public const int CJobTypeOutgoingFDT = 2;
		public const int CJobTypeCommunication = 3;
		public const int CJobTypeIncommingComm = 4;
		public const int CJobTypeOutgoingComm = 5;
		public const int CJobTypeSDK = 6;
		public const int CJobTypeGenericBase = 7;
		public const int CJobTypeSpecific = 100;

		private int m_iJobTypeID = CJobTypeUnknown;
		private string m_sJobTypeDescption = "unknown";
		private enumPriority m_eAsyncJobPriority = enumPriority.Normal;
		private int m_iErrorID = 0;
		private string m_sErrorDescription = m_cstrEmpty;
		private enumStatus m_eAsyncJobStatus = enumStatus.Initialized;
		/// <summary>
		/// Created lazily by StateChangeWaitHandle; stays null when nobody waits on the job.
		/// </summary>
		private ManualResetEvent m_WaitHandle = null;
		private delAsyncJobExecute m_Executor = null;
		private long m_lCreationTime = 0;
		/// <summary>
		/// Set through SetInvokeManager and cleared by internalChangeState when the job finishes,
		/// so Awake after completion does nothing.
		/// </summary>
		private clsInvokeManager m_uInvokeManager = null;
		private bool m_bOnlineRequired = false;

		public clsAsyncJob(enumPriority newPriority, int newJobTypeID, string newJobTypeDescription,
			delAsyncJobExecute Executor)
		{
			m_eAsyncJobPriority = newPriority;
			m_iJobTypeID = newJobTypeID;
			m_sJobTypeDescption = newJobTypeDescription;
			m_Executor = Executor;
			m_strJobInvokeId = Guid.NewGuid().ToString().ToLower();
			m_lCreationTime = clsPerfTimeInfo.GetPerformanceTimerTicks();
		}

		public clsAsyncJob(enumPriority newPriority, int newJobTypeID, string newJobTypeDescription,
			delAsyncJobExecute Executor, bool bOnlineRequired) : this(newPriority, newJobTypeID, newJobTypeDescription, Executor)
		{
			m_bOnlineRequired = bOnlineRequired;
		}

		public clsAsyncJob(int newJobTypeID, string newJobTypeDescription,
			delAsyncJobExecute Executor) : this(enumPriority.Normal, newJobTypeID, newJobTypeDescription, Executor)
		{
		}

		public clsAsyncJob(int newJobTypeID, string newJobTypeDescription,
			delAsyncJobExecute Executor, bool bOnlineRequired) : this(enumPriority.Normal, newJobTypeID, newJobTypeDescription, Executor)
		{
			m_bOnlineRequired = bOnlineRequired;
		}

		internal void SetInvokeManager(clsInvokeManager uInvokeManager)
		{
			m_uInvokeManager = uInvokeManager;
		}

		/// <summary>
		/// Accepts the change only if the table below allows it from the current status; Error,
		/// Canceled, Done and DoneSynchronous accept nothing, so once finished the status never
		/// changes again. Returns whether the change was applied.
		/// </summary>
		private bool internalChangeState(enumStatus newStatus)
		{
			bool bFinalChangeOk = false;
			enumStatus OldStatus = enumStatus.Initialized;

			lock (this)
			{
				switch (m_eAsyncJobStatus)
				{
					case enumStatus.Initialized:
						switch (newStatus)
						{
							case enumStatus.Queued:
							case enumStatus.Running:
							case enumStatus.Error:
							case enumStatus.DoneSynchronous:
								bFinalChangeOk = true;
								break;
						}
						break;
					case enumStatus.Queued:
						switch (newStatus)
						{
							case enumStatus.Error:
							case enumStatus.Running:
							case enumStatus.BreakByCaller:
							case enumStatus.Canceled:
								bFinalChangeOk = true;
								break;
						}
						break;
					case enumStatus.Running:
						switch (newStatus)
						{
							case enumStatus.Error:
							case enumStatus.Suspended:
							case enumStatus.BreakByCaller:
							case enumStatus.Canceled:
							case enumStatus.Done:
							case enumStatus.DoneSynchronous:
								bFinalChangeOk = true;
								break;
						}
						break;
					case enumStatus.Suspended:
						switch (newStatus)
						{
							case enumStatus.Error:
							case enumStatus.Running:
							case enumStatus.BreakByCaller:
							case enumStatus.Canceled:
							case enumStatus.Done:
							case enumStatus.DoneSynchronous:
								bFinalChangeOk = true;
								break;
						}
						break;
					case enumStatus.BreakByCaller:
						switch (newStatus)
						{
							case enumStatus.Error:
							case enumStatus.BreakByCaller:
							case enumStatus.Canceled:
							case enumStatus.Done:
							case enumStatus.DoneSynchronous:
								bFinalChangeOk = true;
								break;
						}
						break;
					case enumStatus.Error:
					case enumStatus.Canceled:
					case enumStatus.Done:
					case enumStatus.DoneSynchronous:
						break;
				}

				// The field is updated and the hook called before waiters are released, so anyone
				// woken by the handle reads the new status.
				if (bFinalChangeOk)
				{
					// final state call first without event to object state
					OldStatus = m_eAsyncJobStatus;
					m_eAsyncJobStatus = newStatus;
					this.jobStateChange(OldStatus, newStatus);

					// now SET WaitHandle before event is fired
					if (m_WaitHandle != null)
					{
						m_WaitHandle.Set();
					}

					// The event is raised while still holding the lock, so a handler that blocks
					// delays every other status change and the lock-taking methods of this job.
					if (OnAsyncJobStatusChange != null)
					{
						OnAsyncJobStatusChange(this, OldStatus, newStatus);
					}
					// Resetting after the event makes the handle pulse once per transition; for a
					// finished status it stays set, so later waits return at once.
					if (m_WaitHandle != null)
					{
						if (!IsFinishedStatus(m_eAsyncJobStatus))
						{
							m_WaitHandle.Reset();
						}
					}
					if (IsFinished())
					{
						m_uInvokeManager = null;
					}
				}
			}
			return bFinalChangeOk;
		}

		private void finishedDebugTrace()
		{
		}

		public enumPriority Priority
		{
			get
			{
				return m_eAsyncJobPriority;
			}
		}

		public int JobTypeID
		{
			get
			{
				return m_iJobTypeID;
			}
		}

		public string JobTypeDescription
		{
			get
			{
				return m_sJobTypeDescption;
			}
		}

		public enumStatus Status
		{
			get
			{
				return m_eAsyncJobStatus;
			}
		}

		/// <summary>
		/// Returns a handle that is set at each accepted transition and left set after the job
		/// finishes; callers re-check Status after waking.
		/// </summary>
		public WaitHandle StateChangeWaitHandle
		{
			get
			{
				lock (this)
				{
					if (m_WaitHandle == null)
					{
						// initialize WaitHandle only on demand, to save memory and avoid unused handles
						m_WaitHandle = new ManualResetEvent(false);
					}
				}
				return m_WaitHandle;
			}
		}

		internal clsInvokeManager InvokeManager
		{
			get
			{
				return m_uInvokeManager;
			}
		}

		public bool OnlineRequired
		{
			get
			{
				return m_bOnlineRequired;
			}
		}

		/// <summary>
		/// Stores the error first so that listeners to the Error transition can already read it,
		/// then restores the old values if the transition is refused (for example when the job is
		/// already Done). The lock is re-entered by internalChangeState, which Monitor allows.
		/// </summary>
		public bool SetError(int ErrorID, string ErrorDesc)
		{
			bool bChangeOk = false;

			lock (this)
			{
				// before change, save old values
				int OldErrorID = m_iErrorID;
				string OldErrorDesc = m_sErrorDescription;
				// set new values
				m_iErrorID = ErrorID;
				m_sErrorDescription = ErrorDesc;
				bChangeOk = ChangeStatus(enumStatus.Error);
				if (!bChangeOk)
				{
					m_iErrorID = OldErrorID;
					m_sErrorDescription = OldErrorDesc;
				}
			}
			return bChangeOk;
		}

		/// <summary>
		/// The only way to reach BreakByCaller, because ChangeStatus rejects that value.
		/// </summary>
		protected bool breakeByCaller()
		{
			return internalChangeState(enumStatus.BreakByCaller);
		}

		/// <summary>
		/// Applies the value without locking or validation and always reports success; derived
		/// classes may override.
		/// </summary>
		public virtual bool ChangePriority(enumPriority newPrio)
		{
			m_eAsyncJobPriority = newPrio;
			return true;
		}

		/// <summary>
		/// BreakByCaller is refused here, so outside callers cannot request it; all other values go
		/// through the transition table.
		/// </summary>
		public bool ChangeStatus(enumStatus newStatus)
		{
			// final state is changed internal
			if (newStatus == enumStatus.BreakByCaller)
			{
				return false;
			}
			return internalChangeState(newStatus);
		}

		public static bool IsDoneStatus(enumStatus Status)
		{
			return (Status == enumStatus.Done) || 
				(Status == enumStatus.DoneSynchronous);
		}

		public bool IsDone()
		{
			return IsDoneStatus(m_eAsyncJobStatus);
		}

		/// <summary>
		/// True for Error, Canceled, Done and DoneSynchronous, because these are Error plus every
		/// value from Canceled upward.
		/// </summary>
		public static bool IsFinishedStatus(enumStatus Status)
		{
			return (
				(Status >= enumStatus.Canceled) ||
				(Status == enumStatus.Error)
			);
		}

		public bool IsFinished()
		{
			return IsFinishedStatus(m_eAsyncJobStatus);
		}

		/// <summary>
		/// Covers Queued, Running, Suspended and BreakByCaller (values 1 to 4).
		/// </summary>
		public static bool IsPendingStatus(enumStatus Status)
		{
			return (
				(Status >= enumStatus.Queued) &&
				(Status <= enumStatus.BreakByCaller)
			);
		}

		public bool IsPending()
		{
			return IsPendingStatus(m_eAsyncJobStatus);
		}

		/// <summary>
		/// Covers Running, Suspended and BreakByCaller, i.e. pending minus Queued.
		/// </summary>
		public static bool IsExecutingStatus(enumStatus Status)
		{
			return (
				(Status >= enumStatus.Running) &&
				(Status <= enumStatus.BreakByCaller)
			);
		}

		public bool IsExecuting()
		{
			return IsExecutingStatus(m_eAsyncJobStatus);
		}

		public static bool IsSuspendedStatus(enumStatus Status)
		{
			return (Status == enumStatus.Suspended);
		}

		public bool IsSuspended()
		{
			return IsSuspendedStatus(m_eAsyncJobStatus);
		}

		/// <summary>
		/// Always returns the stored error values; the result tells whether the job is currently in
		/// Error.
		/// </summary>
		public bool GetErrorInformation(out int ErrID, out string ErrDesc)
		{
			bool bStatus = false;

			lock (this)
			{
				ErrID = m_iErrorID;
				ErrDesc = m_sErrorDescription;
				bStatus = m_eAsyncJobStatus == enumStatus.Error;
			}
			return bStatus;
		}

		/// <summary>
		/// Example output: "0012ABCD(ID3,S=Running,P=Normal):desc[E0:]", with the hash code as
		/// eight hex digits.
		/// </summary>
		public override string ToString()
		{
			return GetHashCode().ToString("X8") +
				"(ID" + m_iJobTypeID + ",S=" + m_eAsyncJobStatus.ToString() + 
				",P=" + m_eAsyncJobPriority + "):" + m_sJobTypeDescption + 
				"[E" + m_iErrorID + ":" + m_sErrorDescription + "]";
		}

		/// <summary>
		/// Returns false without running anything if the job cannot enter Running, which is
		/// possible only from Initialized, Queued or Suspended.
		/// </summary>
		public bool Execute(bool bSynchronous)
		{
			bool bOk = false;

			bOk = ChangeStatus(enumStatus.Running);
			if (bOk)
			{
				try
				{
					string strSystemTag = m_uInvokeManager.SystemTag;
					string strAssemblyName = m_uInvokeManager.AssemblyName;
					if (m_Executor != null)
					{
						bOk = m_Executor(this, bSynchronous);
						// On success the status is finalised only if the executor left it Running;
						// if the executor itself moved the job on (for example to Suspended or
						// Error), that status is kept.
						if (!bOk)
						{
							ChangeStatus(enumStatus.Canceled);
						}
						else if (m_eAsyncJobStatus == enumStatus.Running)
						{
							ChangeStatus(bSynchronous ? enumStatus.DoneSynchronous : enumStatus.Done);
						}
					}
					else
					{
						SetError(-1, "Cannot execute job. Job executor doesn't assigned");
						bOk = false;
					}
				}
				catch (Exception ex)
				{
					SetError(-1, ex.Message);
					bOk = false;
					throw;
				}
			}

			return bOk;
		}

		public void Awake()
		{
			// Reads the field once into a local because internalChangeState may null it on another
			// thread between the check and the call.
			clsInvokeManager uInvokeManager = m_uInvokeManager;
			if (uInvokeManager != null)
			{
				uInvokeManager.SignalAwakeTrigger(this, 0);
			}
		}

		public void Awake(int iAwakeCondition)
		{
			clsInvokeManager uInvokeManager = m_uInvokeManager;
			if (uInvokeManager != null)
			{
				uInvokeManager.SignalAwakeTrigger(this, iAwakeCondition);
			}
		}

		protected virtual string GetAdditionalFinishedDebugTrace()
		{
			return m_cstrEmpty;
		}

		/// <summary>
		/// Called under the job lock after the status field changes and before the wait handle and
		/// event; overrides must not block.
		/// </summary>
		protected virtual void jobStateChange(enumStatus oldState, enumStatus newState)
		{
		}
	}
}
