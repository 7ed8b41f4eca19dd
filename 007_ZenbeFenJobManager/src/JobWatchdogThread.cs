using System.Threading;

namespace ZenbeFen.JobManager
{
	/// <summary>
	/// Thread that only blocks on _eventRunThread and does no other work.
	/// </summary>
	internal class JobWatchdogThread
	{
		#region Variable declaration
		const string		_cstrWatchdogThreadName		= "JobWatchdog";
		const int 			_ciThreadWaitToTerminateSleepInMilliseconds= 100;
        private Thread      _thread						= null;	// Worker-Thread-Member
        private ManualResetEvent _eventStartThread		= null;	// EventHandle: Worker-Thread kann gestartet werden
        private ManualResetEvent _eventRunThread		= null;	// EventHandle: Worker-Thread in laufen bringen
		private bool        _bExitThread				= false;// Soll Thread enden?
		private bool		_bIsRunning					= false;
		#endregion

		#region Constructor/Destructor
		internal JobWatchdogThread()
        {
        }
		#endregion

		#region Public interface

		/// <summary>
		/// Create blocks until the new thread has set _eventStartThread. A second call does nothing
		/// while the thread exists.
		/// </summary>
		internal void Create()
		{
			if(_thread==null)
			{
				// Synchronisationevents initialisieren (gesetzt/ungesetzt)
				_eventStartThread = new ManualResetEvent(false);
				_eventRunThread = new ManualResetEvent(false);
				_bExitThread = false;

				// Thread erstellen, benennen und starten
				_thread = new Thread(new ThreadStart(WatchdogThread));
				_thread.Name = _cstrWatchdogThreadName;
				_thread.Priority=ThreadPriority.AboveNormal;
				_thread.Start();

				// Worker-Thread ist jetzt gestartet
				_eventStartThread.WaitOne();	//warte hier, bis der Thread läuft
			}
		}

		internal void Release()
		{
			try
			{
				if(_thread!=null)
				{
					// The flag must be set before the event is set, otherwise the woken thread
					// loops back and waits again.
					_bExitThread=true;	//bei nächstem RunE wird Thread beendet
					_eventRunThread.Set();	//ohne diese Anweisung schläft der Thread immer noch

					// warten bis Thread sich verabschiedet
					while(_thread.ThreadState != ThreadState.Stopped)
					{
						Thread.Sleep(_ciThreadWaitToTerminateSleepInMilliseconds);
					}
					//Thread freigeben
					_thread=null;
					_eventStartThread.Close();
					_eventStartThread=null;
					_eventRunThread.Close();
					_eventRunThread=null;
				}
			}
			catch{}
		}
		internal bool IsRunning
		{
			get
			{
				return _bIsRunning;
			}
		}
		/// <summary>
		/// SignalRun and SignalStop need the events from Create; before Create or after Release
		/// they are null.
		/// </summary>
		internal bool SignalRun()
		{
            bool bRc=false;

            // Worker-Thread in den Laufe-Modus versetzen
            if(_eventRunThread.Set())
			{
				_bIsRunning=true;
				bRc=true;
			}
            return bRc;
		}
		internal bool SignalStop()
		{
            bool bRc=false;

            // Worker-Thread anhalten
            if(_eventRunThread.Reset())
			{
				_bIsRunning=false;
				bRc=true;
			}
            return bRc;
		}

		#endregion

		#region Private methods

		/// <summary>
        /// Methode, die die eigentliche Arbeit des Worker-Threads erledigt.
        /// </summary>
		private void	WatchdogThread()
        {
			SignalStart();

			do
			{
			} while(DoWork()==true);
        }

		private bool SignalStart()
		{
			return _eventStartThread.Set();			// Thread läuft jetzt
		}
		private bool	DoWork()
		{
            _eventRunThread.WaitOne();	// Worker-Thread schläft und wartet nun auf Run-Event

			return !_bExitThread;		//soll Thread beendet werden?
		}
		#endregion
	} // class
}//namespace
