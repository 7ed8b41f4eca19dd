/*
 * Wraps one clsAsyncJobQueue: creates it, forwards queue, insert, iterate and stop calls to it,
 * and passes itself to the queue as the invoke manager of each job. RunJob adds a job and then
 * blocks the caller until that job finishes, choosing how to wait from the calling thread and the
 * requested method. StopExecution closes and drops the queue, after which members return fixed
 * defaults instead of throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeFen.JobManager
{
	public class clsInvokeManager
	{
		/// <summary>
		/// DirectExecution forces immediate start and a wait through the hidden dialog; Automatic
		/// picks WaitOne or the hidden dialog by thread.
		/// </summary>
		public enum enumSyncWaitMethod {
			Automatic,
			WaitOne,
			DoEvents,
			HiddenModalDialog,
			DirectExecution
		} ;

		#region private data member
		const string m_cstrTracerTicks					= " Ticks: ";
		const string m_cstrTracerJob					= " Job: ";
		const string m_cstrTracerInsertJob			= " InsertJob: ";
		const string m_cstrTracerSuccess				= " Success: ";
		const string m_cstrTraceTextQueueJob			= "QueueJob";
		const string m_cstrTraceTextRunJobAdded		= "RunJob Added";
		const string m_cstrTraceTextRunJobFinished	= "RunJob Finished";
		const string m_cstrTraceTextInsertJobBefore	= "InsertJobBefore";
		const string m_cstrTraceTextStopExecution		= "StopExecution";

		clsAsyncJobQueue m_AJHelper=null;
		string m_strAssemblyName;	//to find resources in case of this this is added dynamically
		#endregion

		#region Konstruktor
		public clsInvokeManager( bool bUseWorkerThread, int CyclicalTriggerTimeMS, Type DTMType, string strAssemblyName)
		{
			m_AJHelper=new clsAsyncJobQueue(bUseWorkerThread, CyclicalTriggerTimeMS, DTMType);
			m_strAssemblyName=strAssemblyName;
		}
		#endregion

		#region public methods
		//------------------------------------------------------------------
		public bool QueueJob(clsAsyncJob uJob)
		{
			bool bSuccess;

			// After StopExecution no job is accepted.
			if(m_AJHelper==null) return false;

			bSuccess=m_AJHelper.Add(uJob, this);

			return bSuccess;
		}
		//------------------------------------------------------------------
		public bool RunJob(clsAsyncJob uJob, enumSyncWaitMethod WaitMethod)
		{
			bool bSuccess=false;
			int t_iThreadID=AppDomain.GetCurrentThreadId();
			enumSyncWaitMethod mode=WaitMethod;

			if(m_AJHelper==null) return false;

			// With no known executing thread (0), a call from that thread, or DirectExecution, the
			// job is made Immediate so Add starts it at once, and the wait uses the hidden modal
			// dialog, which keeps a message loop running on this thread.
			if( ExecutingThreadID==0 || 
				ExecutingThreadID==t_iThreadID || 
				WaitMethod==enumSyncWaitMethod.DirectExecution)
			{
				uJob.ChangePriority(clsAsyncJob.enumPriority.Immediate);	//immediate execution
				mode=enumSyncWaitMethod.HiddenModalDialog;
			}

			if(m_AJHelper.Add(uJob,this))
			{
				// Automatic means WaitOne on the job's state-change handle when called from
				// another thread, otherwise the hidden dialog.
				if(mode==enumSyncWaitMethod.Automatic)
				{
					if(ExecutingThreadID!=t_iThreadID)
					{
						mode=enumSyncWaitMethod.WaitOne;
					}
					else	//in jobs there are no system messages ...
					{
						mode=enumSyncWaitMethod.HiddenModalDialog;
					}
				}

				bSuccess=true;
				// IsFinished is re-checked after every wait because a wait can end on any state
				// change, not only the final one; an unlisted mode ends the loop with false even
				// though the job was added.
				while((bSuccess==true) && !uJob.IsFinished())
				{
					switch(mode)
					{
						case enumSyncWaitMethod.WaitOne:
							uJob.StateChangeWaitHandle.WaitOne();
							break;

						case enumSyncWaitMethod.DoEvents:
							Application.DoEvents();
							break;

						case enumSyncWaitMethod.HiddenModalDialog:
							clsWaitWindow.WaitForJobFinished(uJob);
							break;

						default:
							bSuccess=false;
							break;
					}
				}
			}

			// False if Add refused the job.
			return bSuccess;
		}

		//------------------------------------------------------------------
		public bool InsertJobBefore(clsAsyncJob uJob, clsAsyncJob uInsertJob)
		{
			bool bSuccess=false;

			if(m_AJHelper!=null)
			{
				bSuccess=m_AJHelper.InsertBefore(uJob, uInsertJob);
			}

			return bSuccess;
		}

		//------------------------------------------------------------------
		public void ForAllJobs(delJobQueueIterator Iterator)
		{
			if(m_AJHelper==null) return;

			m_AJHelper.ForAllJobs(Iterator);
		}

		//------------------------------------------------------------------
		public void StopExecution()
		{
			if(m_AJHelper==null) return;

			// Jobs are canceled first, then the queue is closed and released, so later calls see
			// the stopped defaults.
			m_AJHelper.StopExecution();
			m_AJHelper.Close();
			m_AJHelper=null;
		}
		//------------------------------------------------------------------
		public override string ToString()
		{
			if(m_AJHelper==null) return "";
			return m_AJHelper.ToString();
		}

		//------------------------------------------------------------------
		public void AddDateTimeStampDelegate(clsAsyncJobStarter.delDateTimeStamp OnDateTimeStamp)
		{
			if(m_AJHelper!=null)	m_AJHelper._OnDateTimeStamp+=OnDateTimeStamp;
		}
		//------------------------------------------------------------------
		public void RemoveDateTimeStampDelegate(clsAsyncJobStarter.delDateTimeStamp OnDateTimeStamp)
		{
			if(m_AJHelper!=null)	m_AJHelper._OnDateTimeStamp-=OnDateTimeStamp;
		}
		//------------------------------------------------------------------
		protected string BuildTracerText(string strTracerText)
		{
			// Appends " Ticks: " and the raw performance counter value to the given text.
			return strTracerText+m_cstrTracerTicks+clsPerfTimeInfo.GetPerformanceTimerTicks().ToString();
		}

		#endregion

		#region public read only properties
		//------------------------------------------------------------------
		protected clsAsyncJobQueue JobQueue {
			get {
				return m_AJHelper;
			}
		}
		//------------------------------------------------------------------
		public int QueueSize {
			get {
				if(m_AJHelper==null) return 0;
				return m_AJHelper.QueueSize;
			}
		}
		//------------------------------------------------------------------
		public bool ExecutionStopped {
			get {
				if(m_AJHelper==null) return true;	//per definition true
				return m_AJHelper.ExecutionStopped;
			}
		}
		//------------------------------------------------------------------
		public int ExecutingThreadID {
			get {
				// A result of 0 makes RunJob treat the job as immediate.
				if(m_AJHelper==null) return 0;
				return m_AJHelper.ExecutingThreadID;
			}
		}
		#endregion

		#region internal methode
		//------------------------------------------------------------------
		internal void SignalAwakeTrigger(clsAsyncJob uJob, int iAwakeCondition)
		{
			//find object in suspend list
			if(m_AJHelper!=null)
			{
				// The hash code is the key the queue uses in its suspended table; a job not found
				// there is ignored by moveToQueue.
				m_AJHelper.SignalAwakeTrigger(uJob.GetHashCode(), iAwakeCondition);
			}
		}
		#endregion

		//------------------------------------------------------------------
		public bool AnyOnlineRequiredJobs()
		{
			bool bRet=false;

			if(m_AJHelper!=null)
			{
				bRet=m_AJHelper.AnyOnlineRequiredJobs();
			}

			return bRet;
		}
		//------------------------------------------------------------------
		public bool ShowDebugWindow {
			set {
				if(m_AJHelper!=null)
				{
					m_AJHelper.ShowDebugWindow=value;
				}
			}
		}
		//------------------------------------------------------------------
		public string SystemTag {
			get {
				if(m_AJHelper==null) return "";
				return m_AJHelper.SystemTag;
			}
			set {
				if(m_AJHelper!=null)
				{
					m_AJHelper.SystemTag=value;
				}
			}
		}
		//------------------------------------------------------------------
		public System.Drawing.Color BackColor {
			get {
				// Color.Blue is returned once execution has been stopped.
				if(m_AJHelper==null) return Color.Blue;
				return m_AJHelper.BackColor;
			}
		}
		//------------------------------------------------------------------
		public string AssemblyName {
			get {
				return m_strAssemblyName;
			}
		}
	}
}
