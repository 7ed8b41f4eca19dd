/*
 * Keeps pending jobs in an ordered list plus a table of suspended jobs, and starts the head job
 * each time the base starter fires its trigger. Add registers this queue's status handler on every
 * job it accepts; that handler moves suspended jobs into the table and drops finished ones, while
 * an awake trigger from the base moves a suspended job back into the list. Each change to the list
 * or table goes through onQueueChanged, which asks the base for another trigger unless ForAllJobs
 * is iterating. Access to the list and table is guarded by lock(this), but jobs are started
 * outside the lock.
 */
using System;
using System.Collections;

namespace ZenbeFen.JobManager
{
	/// <summary>
	/// Verwaltet eine Liste von AsyncJobs.
	/// </summary>
	public class clsAsyncJobQueue: clsAsyncJobStarter
	{
		#region Variables: account for current job list, modification thread safe
		/// <summary>
		/// Jobs in start order; the head is the next candidate, and entries that are no longer
		/// pending are only dropped when checkForNextAction reaches them.
		/// </summary>
		private ArrayList m_List						= new ArrayList();
		/// <summary>
		/// Hashtable.Add in moveToSuspended throws if a job with the same hash code is already in
		/// this table.
		/// </summary>
		private Hashtable m_htSuspended					= new Hashtable();	//IDKey: Hashcode des Jobs (int); Value: clsAsyncJob
		private delOnAsyncJobStateChange m_OnJobStatusChange	= null;

		/// <summary>
		/// While true, onQueueChanged only records the change in m_bChangeDetected, so ForAllJobs
		/// can signal once after all callbacks instead of once per change.
		/// </summary>
		private bool m_bStopChangePropagation			= false;
		private bool m_bChangeDetected					= false;
		#endregion

		#region Constructor: save parameter
		//------------------------------------------------------------------
		public clsAsyncJobQueue(bool bUseWorkerThread, int CyclicalTriggerTimeMS, Type DTMType)
			: base(bUseWorkerThread, CyclicalTriggerTimeMS, DTMType )
		{
			// One delegate instance is kept so the same object can later be unregistered with -=.
			m_OnJobStatusChange = new delOnAsyncJobStateChange(onAsyncJobStatusChange);
		}
		#endregion

		#region internal helper methods
		//------------------------------------------------------------------
		private bool startJob(clsAsyncJob job)
		{
			bool bOK=true;

			// Jobs in any other status are not executed, and the method still returns true for
			// them.
			if( (job.Status==clsAsyncJob.enumStatus.Queued) ||
				(job.Status==clsAsyncJob.enumStatus.Suspended) )
			{
				bOK=job.Execute(false);

				// A job whose Execute fails is taken out of the list so checkForNextAction does
				// not pick it again.
				if(!bOK)	//wenn Job nicht gespeichert werden kann, aus FurtherProcessingQueue entfernen
				{
					remove(job);
				}

				if(Visible)	DebugStateText=ToString();
			}

			return bOK;
		}
		//------------------------------------------------------------------
		private void checkForNextAction()
		{
			clsAsyncJob subject=null;
			clsAsyncJob candidate;

			// After StopExecution this returns at once without touching the list.
			if(ExecutionStopped) return;	//closed by application, stop real immediately!

			lock(this)
			{
				bool bNextFound=false;

				if(Visible)
				{
					DebugStateText=ToString();
				}

				// Scans from the head, removing jobs that are not pending until a pending one is
				// found or the list is empty; for example [finished, queued A] removes the
				// finished job and chooses A.
				while( (m_List.Count>0) &&
					   (!bNextFound) )
				{
					candidate=m_List[0] as clsAsyncJob;

					if(!candidate.IsPending())	//currently not queued or suspended
					{
						remove(candidate);
					}
					else
					{
						subject=candidate;	//start proactively if not busy
						bNextFound=true;
					}
				}
			}

			if(subject!=null)
			{
				// Called outside the lock so a long Execute does not block Add or removal on other
				// threads.
				startJob(subject);
			}
		}
		//------------------------------------------------------------------
		private void onQueueChanged()
		{
			// Recorded even while propagation is stopped, so ForAllJobs can send the deferred
			// signal.
			m_bChangeDetected=true;

			if(!m_bStopChangePropagation)
			{	
				//Proactively start newly added if queue was empty
				SignalNextTrigger();
			}
		}
		//------------------------------------------------------------------
		private void onAsyncJobStatusChange(clsAsyncJob Obj, clsAsyncJob.enumStatus OldState, clsAsyncJob.enumStatus NewState)
		{
			// A suspended job leaves the list but stays registered, so its later status changes
			// still reach this handler; a finished job is removed and unregistered.
			if(Obj.IsSuspended())
			{
				moveToSuspended(Obj);
			}

			if(Obj.IsFinished())
			{
				remove(Obj);
			}
		}
		//------------------------------------------------------------------
		private void remove(clsAsyncJob job)
		{
			lock(this)
			{
				// Jobs not in the list, such as those held in the suspended table, are ignored.
				if(m_List.Contains(job))
				{
					job.OnAsyncJobStatusChange-=m_OnJobStatusChange;	//deregister
					m_List.Remove(job);

					// No new trigger is requested once the list becomes empty.
					if(m_List.Count>0)
					{
						onQueueChanged();
					}
				}
			}
		}
		//------------------------------------------------------------------
		private void moveToSuspended(clsAsyncJob uJob)
		{
			lock(this)
			{
				if(m_List.Contains(uJob))
				{
					m_List.Remove(uJob);
					m_htSuspended.Add(uJob.GetHashCode(), uJob);
					onQueueChanged();
				}
			}
		}
		//------------------------------------------------------------------
		private void moveToQueue(int iHashcode, int iAwakeCondition)
		{
			lock(this)
			{
				if(m_htSuspended.ContainsKey(iHashcode))
				{
					// Condition 0 puts the woken job at the head so it is started next; any other
					// value appends it at the end, behind every job already queued.
					switch(iAwakeCondition)
					{
						case 0:	//insert at front
							m_List.Insert(0, m_htSuspended[iHashcode]);
							break;

						default:
							m_List.Add(m_htSuspended[iHashcode]);
							break;
					}
					m_htSuspended.Remove(iHashcode);
					onQueueChanged();
				}
			}
		}
		#endregion
		
		#region overriden from clsAsyncJobStarter
		//------------------------------------------------------------------
		protected override void OnTrigger()
		{
			checkForNextAction();
		}
		//------------------------------------------------------------------
		protected override void OnAwakeTrigger(int iHashcode, int iAwakeCondition)
		{
			moveToQueue(iHashcode, iAwakeCondition);
		}
		#endregion

		#region public methods
		//------------------------------------------------------------------
		public bool Add(clsAsyncJob value, clsInvokeManager uInvokeManager)
		{
			int iIndex=-1;
			clsAsyncJob job;
			bool bSuccess=false;

			if(ExecutionStopped) return false;	//closed by application, stop

			lock(this)
			{
				// The job is only accepted if its status can change to Queued; otherwise nothing
				// is added and false is returned.
				if(value.ChangeStatus(clsAsyncJob.enumStatus.Queued))
				{
					value.SetInvokeManager(uInvokeManager);

					//Find position of new job, by position of first queued job with lesser priority
					for(int i=0; (iIndex<0) && (i<m_List.Count); i++)
					{
						job=m_List[i] as clsAsyncJob;

						if( (job!=null) && 
							(job.Status==clsAsyncJob.enumStatus.Queued) &&
							(job.Priority<value.Priority)	)
						{
							// The new job goes before the first queued job with a lower priority
							// value, so equal priorities stay first in, first out; with queued
							// values [3, 3, 1], a new 2 lands at index 2 and a new 3 lands after
							// both 3s, while jobs that are not queued are skipped.
							iIndex=i;
						}
					}

					value.OnAsyncJobStatusChange+=m_OnJobStatusChange;	//register

					if(iIndex<0)
						m_List.Add(value);
					else
						m_List.Insert(iIndex, value);

					// Only the first job added to an empty list requests a trigger; later
					// additions rely on the cycle already running.
					if(m_List.Count<2)
						onQueueChanged();	//to start cycle

					bSuccess=true;
				}
			}

			// Immediate jobs are started at once outside the lock; if that fails startJob removes
			// the job and Add returns false.
			if(bSuccess && value.Priority== clsAsyncJob.enumPriority.Immediate)
			{
				bSuccess=startJob(value);
			}

			return bSuccess;
		}
		//------------------------------------------------------------------
		public bool InsertBefore(clsAsyncJob uJob, clsAsyncJob uInsertJob)
		{
			bool bSuccess=false;
			int iIndex;

			lock(this)
			{
				// Unlike Add, the inserted job's status and priority are not checked or changed;
				// it is placed directly ahead of uJob.
				if(uInsertJob!=null)
				{
					iIndex=m_List.IndexOf(uJob);

					if(iIndex>=0)	//uJob is contained in queue
					{
						uInsertJob.OnAsyncJobStatusChange+=m_OnJobStatusChange;	//register
						m_List.Insert(iIndex, uInsertJob);
						bSuccess=true;
						onQueueChanged();
					}
				}
			}
			return bSuccess;
		}
		//------------------------------------------------------------------
		public bool AnyOnlineRequiredJobs()
		{
			bool bOnlineRequired=false;
			int i;

			lock(this)
			{
				// The list scan stops at the first match, but every suspended job is still
				// checked.
				for(i=0;(!bOnlineRequired) && (i<m_List.Count); i++)
				{
					bOnlineRequired=((clsAsyncJob)m_List[i]).OnlineRequired;
				}

				foreach(clsAsyncJob uJob in m_htSuspended.Values)
				{
					bOnlineRequired=bOnlineRequired || uJob.OnlineRequired;
				}
			}
			return bOnlineRequired;
		}
		//------------------------------------------------------------------
		public void ForAllJobs(delJobQueueIterator Iterator)
		{
			ArrayList JobList=null;
			clsAsyncJob job;

			lock(this)
			{
				// Iterating a copy lets the callback add, remove or reorder jobs without breaking
				// the enumeration, and no lock is held during callbacks.
				JobList=new ArrayList(m_List);
			}

			m_bChangeDetected=false;
			m_bStopChangePropagation=true;

			try
			{
				if(JobList.Count>0)
				{
					foreach(Object item in JobList)
					{
						job=item as clsAsyncJob;
						if(job!=null)
						{
							Iterator(job);
						}
					}
				}
			}
			catch
			{
				// Propagation is restored and a deferred change signalled before the exception is
				// rethrown.
				m_bStopChangePropagation=false;
				if(m_bChangeDetected)	onQueueChanged();
				throw;
			}

			m_bStopChangePropagation=false;
			if(m_bChangeDetected)	onQueueChanged();
		}
		#endregion

		#region public read-only properties
		//------------------------------------------------------------------
		public int QueueSize {
			get {
				return m_List.Count;
			}
		}
		#endregion

		#region overriden from object class
		public override string ToString()
		{
			string ret;

			lock(this)
			{
				// Produces the hash code as eight hex digits and the count, e.g.
				// "0012AB34(Jobs:2)", then one line per job; an empty queue gives only "Queue
				// Empty".
				ret=this.GetHashCode().ToString("X8")+"(Jobs:"+m_List.Count.ToString()+")";
				if(m_List.Count>0)
				{
					foreach(object obj in m_List)
					{
						ret+="\r\n - "+obj.ToString();
					}
				}
				else
				{
					ret="Queue Empty";
				}
			}
			return ret;
		}
		#endregion

		#region overriden from clsAsyncJobstarter
		//------------------------------------------------------------------
		public sealed override void StopExecution()
		{
			ArrayList tempList=null;

			if(!ExecutionStopped)
			{
				lock(this)
				{
					// Called while holding the lock, so Add and checkForNextAction then see
					// ExecutionStopped.
					base.StopExecution();	//Aufräumarbeiten

					tempList=new ArrayList(m_List);	//Liste kopieren, da danach Collection leer ist
					tempList.AddRange(m_htSuspended.Values);
				}

				if(tempList.Count>0)
				{
					// Iterating the copy keeps the loop valid even if a status change reaches the
					// still-registered handler, which removes jobs from m_List.
					foreach(clsAsyncJob uJob in tempList)
					{
						uJob.ChangeStatus(clsAsyncJob.enumStatus.Canceled);
						uJob.OnAsyncJobStatusChange-=m_OnJobStatusChange;	//deregister
					}
				}

				lock(this)
				{
					// Clears whatever the handler did not already remove.
					m_List.Clear();
					m_htSuspended.Clear();
				}
			}//execution stoppen
		}
		#endregion
	}//class
}//namespace
