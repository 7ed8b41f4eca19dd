using System;
using System.Threading;
using SDKTYPELIBLib;
using ZenbeFen.JobManager;
using CWGenericSDKModule.Jobs;

namespace CWGenericSDKModule
{
	//
	//This class is introduced to desolve the thread affinity issue of the
	//new .NET 2.0 platform.. when dynamically subscribing to an attribute
	//it should be assured that the callback is enter on the same thread, 
	//because some controls have thread affinity and is not capable of being
	//invoked on other threads
	//

	public class CSDKObserverCallbackWrapper : ISDKObserverCallback
	{
		delegate void delUpdate( int hObserver, object objNewValue );

		ISDKObserverCallback _MainSDKObserverCallback;

		object _ControlToInvoke = null;

		protected int _iExecutedDispose = 0;

		#region Job manager support

		bool _bEnableJobManager = false;
		clsJobManager _JobManager = null;
		internal clsJobManager JobManager
		{
			set 
			{
				_JobManager = value;
				_bEnableJobManager = true;
			}
		}

		#endregion

		public CSDKObserverCallbackWrapper( object ControlToInvoke, ISDKObserverCallback pMainSDKObserverCallback )
		{
			_ControlToInvoke = ControlToInvoke;
			_MainSDKObserverCallback = pMainSDKObserverCallback;
		}


		#region public methods

		public void Dispose()
		{
			if( Interlocked.CompareExchange( ref _iExecutedDispose, 1, 0 ) == 0 )
				if( Release( true ) )
					GC.SuppressFinalize( this );
		}

		~CSDKObserverCallbackWrapper()
		{
			Release( false );
		}

		#endregion

		protected virtual bool Release( bool bCalledFromDispose )
		{
			bool bRetVal = false;
			try
			{
				_MainSDKObserverCallback = null;
				_ControlToInvoke = null;

				bRetVal = true;
			}
			catch
			{
				bRetVal = false;
			}
			return bRetVal;
		}

		#region ISDKObserverCallback Members

		void ISDKObserverCallback.Update( int hObserver, object objNewValue )
		{
			try
			{
				bool bSyncExecute = true;
				if( _bEnableJobManager )
				{
					bSyncExecute = false;
					_JobManager.QueueJob( new CJobUpdateSDK( hObserver, objNewValue, 
						new delAsyncJobExecute( JobExecuter ) ) );
				} else if( ( _ControlToInvoke as System.Windows.Forms.Control ) != null )
				{
					System.Windows.Forms.Control cntlInvoke = (System.Windows.Forms.Control)_ControlToInvoke;

					if( cntlInvoke.IsHandleCreated && cntlInvoke.InvokeRequired )
					{
						bSyncExecute = false;
						cntlInvoke.BeginInvoke( new delUpdate( _MainSDKObserverCallback.Update ), new object[2] { hObserver, objNewValue } );
					}
						
				} 

				if( bSyncExecute )
					_MainSDKObserverCallback.Update( hObserver, objNewValue ); 
			}
			catch( Exception )
			{
				//An exception here means that the other side has gone,
				//so the call is skipped silently.
			}
		}

		private bool JobExecuter( ZenbeFen.JobManager.clsAsyncJob job, bool bSynchronous )
		{
			bool bRetVal = false;

			if( job is CJobUpdateSDK )
			{
				bRetVal = true;
				CJobUpdateSDK JobUpdateSDK = (CJobUpdateSDK)job;

				ISDKObserverCallback MainCallback = _MainSDKObserverCallback;
				if( MainCallback != null )
					MainCallback.Update( JobUpdateSDK.hHandle, JobUpdateSDK.NewValue );
			}

			return bRetVal;
		}
		#endregion
	}
}
