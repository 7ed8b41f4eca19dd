using System;
using System.Collections;

using LorraFen.ParameterReader;
using SDKTYPELIBLib;

namespace LorraFen
{
	/// <summary>
	/// Summary description for CPreparePrintData.
	/// </summary>
	public class CPreparePrintData: IDisposable
	{
		#region Private Members

		private bool _bDisposed = false;

		private CParameterReader[] _ArrActiveParameterReaders = null;
		private int _iCurrentlyExecutingParameterReader = 0;

        private enum enumPreparePrintDataStates { Idle, Running, ReadNext, Canceling, Finished, FinishedWithErrors }
        private enumPreparePrintDataStates _InternalState = enumPreparePrintDataStates.Idle;

		private ArrayList _arrResults = null;

        bool _bShowInvalidParameters = false;
		bool _bTraverseInvalidMenus = false;
		private bool _bFinishedWithErrors = false;
        private enumSDKConnectionState _ConnectionState = enumSDKConnectionState.CONNECTION_SERVER_UNKNOWN;

		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Takes the reader array as given and owns it: Dispose disposes every reader in it.
		/// Readers run strictly one after another, and each is started only when the previous one
		/// reports finished.
		/// </summary>
		public CPreparePrintData(CParameterReader[] arrParameterReaders, bool bShowInvalidParameters, bool bTraverseInvalidMenus)
		{
			_ArrActiveParameterReaders = arrParameterReaders;
			_bShowInvalidParameters	= bShowInvalidParameters;
			_bTraverseInvalidMenus = bTraverseInvalidMenus;
		}

        /// <summary>
        /// A second call does nothing. After the first call the readers are disposed and must not
        /// be reused by the caller.
        /// </summary>
        public void Dispose()
        {
            if (!_bDisposed)
            {
                // clean up here
                if (_ArrActiveParameterReaders != null)
                {
                    foreach (CParameterReader objReader in _ArrActiveParameterReaders)
                        objReader.Dispose();
                }
                _ArrActiveParameterReaders = null;

                if (_arrResults != null)
                {
                    _arrResults.Clear();
                }
                _arrResults = null;

                // we are disposed!
                _bDisposed = true;
            }
        }
        		
		private void checkDisposedStateThrowException()
		{
			if (_bDisposed)
				throw new System.ObjectDisposedException(this.ToString());
		}
		#endregion Constructor/Destructor

		#region Public Methods
        /// <summary>
        /// Starts the parameter reading process
        /// </summary>
        /// <returns>true if starting was successfull otherwise false</returns>
		public bool StartParameterReading()
		{
			bool bSuccess								= false;

			checkDisposedStateThrowException();

			_iCurrentlyExecutingParameterReader			= 0;
			_bFinishedWithErrors						= false;
			_arrResults									= new ArrayList();

			// A null or empty reader array makes the start fail without any change of state.
			if(    (_ArrActiveParameterReaders != null)
                && (_ArrActiveParameterReaders.Length > 0))
				bSuccess								= true;
					
			// A start is only accepted from Idle. After a completed or cancelled run the state
			// must have returned to Idle first.
			if (bSuccess)
				if (_InternalState != enumPreparePrintDataStates.Idle)
					bSuccess							= false;

            // setState starts the first reader synchronously, so progress, error or finished
            // events can be raised before this method returns.
            if (bSuccess)
                setState(enumPreparePrintDataStates.Running);

			return bSuccess;
		}
        /// <summary>
        /// Cancels a running parameter reading process
        /// </summary>
		public void CancelRequest()
		{
			checkDisposedStateThrowException();
			// Only a running process can be cancelled. In any other state the request is ignored
			// without an error event.
			if (this.InternalState == enumPreparePrintDataStates.Running)
				setState(enumPreparePrintDataStates.Canceling);
		}

		//public method to access if task is busy
		public bool IsBusy
		{
			get
			{
				checkDisposedStateThrowException();
				bool bIsBusy							= true;

				// Running and Canceling both count as busy.
				if(    (this.InternalState == enumPreparePrintDataStates.Idle) 
					|| (this.InternalState == enumPreparePrintDataStates.Finished) 
					|| (this.InternalState == enumPreparePrintDataStates.FinishedWithErrors))
					bIsBusy								= false;

				return bIsBusy;
			}
		}

		public ArrayList ResultData
		{
			get { return _arrResults; }
		}

		public bool FinishedWithErrors
		{
			get { return _bFinishedWithErrors; }
		}

        public enumSDKConnectionState ConnectionState
        {
            get { return _ConnectionState; }
            set { _ConnectionState = value;}
        }

		#endregion Public Methods

		#region delegats/events to report back progress, error, finished

		//delegate to report back finished tasks
		public delegate void delOnFinished(bool bSuccess, ArrayList Result);
		//we need a delegate object to let component report back finished tasks
		public event delOnFinished OnFinished;

		//we need a delegate object to let component report back progress
		public event CParameterReader.DelOnProgress  OnProgress;

		//we need a delegate object to let component report back errors
		public event CParameterReader.DelOnError OnError;

		private void raiseOnError(long iFunctionId, CParameterReader.ERRORLEVEL enErrorlevel, string sErrorText)
		{
			if (OnError != null)
				OnError(iFunctionId, enErrorlevel, sErrorText);
		}

		private void raiseOnProgress(long iFunctionId, int iPercent, string sProgressText)
		{
			if (OnProgress != null)
				OnProgress(iFunctionId, iPercent, sProgressText);
		}

		private void raiseOnFinished(bool bSuccess, ArrayList Result)
		{
			if (OnFinished != null)
				OnFinished(bSuccess, Result);
		}
		#endregion

		#region State Machine
		/// <summary>
		/// Returns the internal program state.
		/// </summary>
		private enumPreparePrintDataStates InternalState
		{
			get
			{
				enumPreparePrintDataStates State			= enumPreparePrintDataStates.FinishedWithErrors;
				lock ((object)_InternalState)
				{
					State							= _InternalState;
				}
				return State;
			}
			set
			{
				lock ((object)_InternalState)
				{
					_InternalState					= value;
				}
			}
		}

		/// <summary>
		/// Main State Function
		/// </summary>
		/// <param name="newState">New State for the program</param>
		private void setState(enumPreparePrintDataStates newState)
		{
			checkDisposedStateThrowException();

			bool bSuccess							= false;
			// Allowed transitions: Idle->Running,
			// Running->Canceling/Finished/FinishedWithErrors/ReadNext, Canceling->ReadNext,
			// Finished->Idle. Any other pair raises an error event instead of throwing.
			switch (this.InternalState)
			{
				case enumPreparePrintDataStates.Idle:
					if (newState == enumPreparePrintDataStates.Running)
					{
						InternalState					= newState;
						processNextParameterReader(true);
						bSuccess = true;
					}
					break;
				case enumPreparePrintDataStates.Running:
					if (newState == enumPreparePrintDataStates.Canceling)
					{
						InternalState					= newState;
						processCancelRequest();
						bSuccess = true;
					}
					if (newState == enumPreparePrintDataStates.Finished)
					{
						// The state goes back to Idle before the finished event is raised, so a
						// handler can start a new run from it.
						InternalState 					= enumPreparePrintDataStates.Idle;
						processFinished(true);
						bSuccess = true;
					}
					if (newState == enumPreparePrintDataStates.FinishedWithErrors)
					{
						InternalState 					= enumPreparePrintDataStates.Idle;
						processFinished(false);
						bSuccess = true;
					}
					// ReadNext keeps the state Running; only the reader index advances.
					if (newState == enumPreparePrintDataStates.ReadNext)
					{
						processNextParameterReader(false);
						bSuccess = true;
					}
					break;
				case enumPreparePrintDataStates.Canceling:
					// While canceling, a successful finish from the stopped reader arrives as
					// ReadNext. It ends the run with cleared results.
					if (newState == enumPreparePrintDataStates.ReadNext)
					{
						// The state goes back to Idle before the finished event is raised, so a
						// new run can be started.
						InternalState					= enumPreparePrintDataStates.Idle;
						processCanceled();
						bSuccess = true;
					}
					break;
				case enumPreparePrintDataStates.Finished:
					if (newState == enumPreparePrintDataStates.Idle)
					{
						InternalState					= newState;
						bSuccess = true;
					}
					break;
				default:
					bSuccess = false;
					break;
			}

			if (!bSuccess)
				raiseOnError(0, CParameterReader.ERRORLEVEL.ERRORLEVEL_ERROR, "Error in state machine: " + _InternalState.ToString() + "-->" + newState.ToString());
		}
		#endregion

		#region helper functions

        /// <summary>
        /// Gets the current parameter reader from the array
        /// </summary>
        /// <returns>The current parameter reader from the array</returns>
		private CParameterReader getCurrentParameterReader()
		{
			CParameterReader objReader				= null;
			lock (_ArrActiveParameterReaders)
			{
				// Returns null once the index is past the end, which processNextParameterReader
				// treats as all readers done.
				if (_ArrActiveParameterReaders.GetLength(0) > _iCurrentlyExecutingParameterReader)
					objReader						= _ArrActiveParameterReaders[_iCurrentlyExecutingParameterReader];	
			}
			return objReader;
		}

        /// <summary>
        /// Gets the next parameter reader from the array
        /// </summary>
        /// <returns>The next parameter reader from the array</returns>
		private CParameterReader getNextParameterReader()
		{
			CParameterReader objReader			= null;
			lock (_ArrActiveParameterReaders)
			{
				// The index is advanced before the bound check, so it also moves the progress base
				// to the next reader's share.
				_iCurrentlyExecutingParameterReader++;
				if (_ArrActiveParameterReaders.GetLength(0) > _iCurrentlyExecutingParameterReader)
					objReader					= _ArrActiveParameterReaders[_iCurrentlyExecutingParameterReader];	
			}
			return objReader;
		}

        /// <summary>
        /// Processes a cancel request for a running process by calling the Stop() method for the
        /// current parameter reader
        /// </summary>
		private void processCancelRequest()
		{
			CParameterReader objReader			= null;
			lock (_ArrActiveParameterReaders)
			{
				objReader						= getCurrentParameterReader();
				if (objReader != null)
				{
					// stop the reader
					objReader.Stop();
				}
			}
		}

        /// <summary>
        /// Processes the finished state and raises the finished event
        /// </summary>
        /// <param name="bSuccess">true if finished successfully, otherwise false</param>
		private void processFinished(bool bSuccess)
		{
			_bFinishedWithErrors				= !bSuccess;
			raiseOnFinished(bSuccess, _arrResults);
		}

        /// <summary>
        /// Processes the cancel state and raises the finished event
        /// </summary>
        private void processCanceled()
		{
			// A cancel is reported as success with a null result list.
			_bFinishedWithErrors				= false;
			_arrResults.Clear();

			raiseOnFinished(true, null);
		}

        /// <summary>
        /// Processes all parameter reader of the array. Starts either the first parameter reader
        /// or the next in the array
        /// </summary>
        /// <param name="bProcessFirst">true=process first parameter reader; false=process next parameter reader</param>
		private void processNextParameterReader(bool bProcessFirst)
		{
			CParameterReader objReader			= null;
			if (bProcessFirst)
			{
				objReader						= getCurrentParameterReader();
			}
			else
			{
				objReader						= getNextParameterReader();
			}
			
			// Handlers attached here are detached in reader_OnFinished, so each reader is
			// subscribed only while it is the current one.
			if (objReader != null)
			{
				// attach to events of the reader
				objReader.OnError += new CParameterReader.DelOnError(this.reader_OnError);
				objReader.OnFinished += new CParameterReader.DelOnFinished(this.reader_OnFinished);
				objReader.OnProgress += new CParameterReader.DelOnProgress(this.reader_OnProgress);

                bool bOffline = false;
                // Only an explicit offline state is passed as offline; an unknown state is treated
                // as online.
                if (_ConnectionState == enumSDKConnectionState.CONNECTION_SERVER_OFFLINE)
                    bOffline = true;
                objReader.OnConnectionStatusChange(!bOffline);

				// start the reader
				if (!objReader.Start(_bShowInvalidParameters, _bTraverseInvalidMenus))
				{
					this.setState(enumPreparePrintDataStates.FinishedWithErrors);
					return;
				}

			}
			else
			{
				this.setState(enumPreparePrintDataStates.Finished);
			}
		}

        /// <summary>
        /// Handles the OnError event of the current parameter reader.
        /// </summary>
        /// <param name="lFunctionId">Function Id of the parameter reader.</param>
        /// <param name="enErrorlevel">Error level of the occured error.</param>
        /// <param name="sErrorText">The error message.</param>
		private void reader_OnError(long lFunctionId, CParameterReader.ERRORLEVEL enErrorlevel, string sErrorText)
		{
			raiseOnError(lFunctionId, enErrorlevel, sErrorText);
		}

        /// <summary>
        /// Handles the OnFinished event of the current parameter reader.
        /// </summary>
        /// <param name="lFunctionId">Function Id of the parameter reader.</param>
        /// <param name="bSuccess">true, if reading was finish successfully, 
        /// otherwise false.</param>
        /// <param name="objPrintRootMenu">The menu that was read.</param>
		private void reader_OnFinished(long lFunctionId, bool bSuccess, COutputItem objPrintRootMenu)
		{
			CParameterReader objReader			= null;
			// The reporting reader is found by position, not by function id, so the index must not
			// move before this handler runs.
			objReader							= getCurrentParameterReader();

			// detach from events of the reader
			objReader.OnError -= new CParameterReader.DelOnError(this.reader_OnError);
			objReader.OnFinished -= new CParameterReader.DelOnFinished(this.reader_OnFinished);
			objReader.OnProgress -= new CParameterReader.DelOnProgress(this.reader_OnProgress);

			if (bSuccess)
			{
				long lMyFunctionId				= lFunctionId;

				// add root menu to result objects
				CResultContainer objResult		= new CResultContainer();
				objResult.FunctionId			= lMyFunctionId;
				objResult.OutputItem			= objPrintRootMenu;

				// Results are kept in reader order, one entry per successfully finished reader.
				_arrResults.Add(objResult);

				setState(enumPreparePrintDataStates.ReadNext);
			}
			else
			{
				setState(enumPreparePrintDataStates.FinishedWithErrors);
			}
		}

        /// <summary>
        /// Handles the OnProgress event of the current parameter reader.
        /// </summary>
        /// <param name="lFunctionId">Function Id of the parameter reader.</param>
        /// <param name="iPercent">The percent value with the current progress (0-100)</param>
        /// <param name="sProgressText">A text that can be displayed as additional info</param>
		private void reader_OnProgress(long lFunctionId, int iPercent, string sProgressText)
		{
			int iCalculatedPercent				= 0;
			if (this._ArrActiveParameterReaders.Length > 0)
			{
				// Out-of-range percentages from a reader are clamped to 0..100.
				if (iPercent < 0)
					iPercent					= 0;
				if (iPercent >= 100)
					iPercent					= 100;

				if (_iCurrentlyExecutingParameterReader < this._ArrActiveParameterReaders.Length)
				{
					// Each reader gets an equal integer share of 100. Example with 3 readers: the
					// factor is 33, and reader index 1 at 50% gives 33+16=49. The total therefore
					// tops out at 99.
					int iFactorForAPI			= 100/this._ArrActiveParameterReaders.Length;
					iCalculatedPercent			= iFactorForAPI*_iCurrentlyExecutingParameterReader+(iFactorForAPI*iPercent/100);
					raiseOnProgress(lFunctionId, iCalculatedPercent, sProgressText);
				}
			}
		}

		#endregion
	}
}
