/*
 * Forwards each ISDKModule call to a wrapped module. Calls without a result are sent through
 * BeginInvoke onto the given Windows Forms control's thread when that control has a non-zero
 * handle and reports InvokeRequired; otherwise, or when no control was given, they run directly.
 * Calls that return a value or take a ref parameter always run on the caller's thread. Every
 * forwarded call sits in a try/catch that writes the exception message to Trace, so callers never
 * see an exception, and calls with a result then return a fixed default. Dispose or the finalizer
 * drops both references, after which calls fail inside that catch.
 */
using System;
using System.Threading;
using System.Diagnostics;
using SDKTYPELIBLib;

namespace CWGenericSDKModule.Wrappers
{
	// 
	// This class is introduced to desolve the thread affinity issue of the
	// new .NET 2.0 platform.. all clients should use this wrapper instead of
	// wrapping the SDKModule manually
	// 
	public class CSDKModuleWrapper : ISDKModule
	{
		/// <summary>
		/// Target of every forwarded call; Release sets it to null.
		/// </summary>
		ISDKModule _MainSDKModule;
		/// <summary>
		/// When null, every call runs directly on the caller's thread.
		/// </summary>
		System.Windows.Forms.Control _ControlToInvoke = null;

		/// <summary>
		/// Set from 0 to 1 by Dispose, so that only the first Dispose call runs Release.
		/// </summary>
		protected int _iExecutedDispose = 0;

		public CSDKModuleWrapper( System.Windows.Forms.Control ControlToInvoke, ISDKModule pMainSDKModule )
		{
			_ControlToInvoke = ControlToInvoke;
			_MainSDKModule = pMainSDKModule;
		}


		#region public methods

		public void Dispose()
		{
			// CompareExchange makes the test and the set a single atomic step, so two threads
			// disposing at once still run Release only once; finalization is suppressed only if
			// Release reports success.
			if( Interlocked.CompareExchange( ref _iExecutedDispose, 1, 0 ) == 0 )
				if( Release( true ) )
					GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Runs only when Dispose did not succeed, and releases with bCalledFromDispose set to
		/// false.
		/// </summary>
		~CSDKModuleWrapper()
		{
			Release( false );
		}

		#endregion

		/// <summary>
		/// Returns true when both references were dropped; subclasses can override it to release
		/// more and return their own result.
		/// </summary>
		protected virtual bool Release( bool bCalledFromDispose )
		{
			bool bRetVal = false;
			try
			{
				_MainSDKModule = null;
				_ControlToInvoke = null;

				bRetVal = true;
			}
			catch
			{
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Lets subclasses marshal their own calls onto the same thread.
		/// </summary>
		protected System.Windows.Forms.Control ControlToInvoke
		{
			get { return _ControlToInvoke; }
		}

		protected ISDKModule MainSDKModule
		{
			get { return _MainSDKModule; }
		}

		#region SDKModule Implementation

		delegate void delOnConnectionStatusChange( string BusID, enumSDKConnectionState iStatus );
		void ISDKModule.OnConnectionStatusChange( System.String strBusID, enumSDKConnectionState enStatus )
		{
			try
			{
				// BeginInvoke queues the call and returns before the wrapped module has run, so
				// any exception thrown on the control's thread is not caught here.
				if( null != _ControlToInvoke ) 
				{
					if( _ControlToInvoke.Handle.ToInt32() != 0 && _ControlToInvoke.InvokeRequired )
					{
				        _ControlToInvoke.BeginInvoke( new delOnConnectionStatusChange( _MainSDKModule.OnConnectionStatusChange ), new object[2] { strBusID, enStatus });
					} else
						_MainSDKModule.OnConnectionStatusChange( strBusID, enStatus  );
				} else
					_MainSDKModule.OnConnectionStatusChange( strBusID, enStatus );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
		}

		delegate void delUnlockGUI();
		void ISDKModule.UnlockGUI()
		{
			try
			{
				if( null != _ControlToInvoke )
				{
					if( _ControlToInvoke.Handle.ToInt32() != 0 && _ControlToInvoke.InvokeRequired )
						_ControlToInvoke.BeginInvoke( new delUnlockGUI( _MainSDKModule.UnlockGUI ) );
					else
						_MainSDKModule.UnlockGUI();
				} else
					_MainSDKModule.UnlockGUI();

			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
		}

		delegate enumSDKQueryDisconnectResult delQueryDestroyModule( string moduleID );
		enumSDKQueryDisconnectResult ISDKModule.QueryDestroyModule( System.String strModuleID )
		{
			// If the wrapped call throws, including after Release has nulled the module, the
			// caller gets enumSDKQueryDisconnectResult_Det.
			enumSDKQueryDisconnectResult Retval = enumSDKQueryDisconnectResult.enumSDKQueryDisconnectResult_Det;
			try
			{
				Retval = _MainSDKModule.QueryDestroyModule( strModuleID );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			return Retval;
		}

		delegate void delDisconnect();
		void ISDKModule.Disconnect()
		{
			try
			{
				if( null != _ControlToInvoke )
				{
					if( _ControlToInvoke.Handle.ToInt32() != 0 && _ControlToInvoke.InvokeRequired )
						_ControlToInvoke.BeginInvoke( new delDisconnect( _MainSDKModule.Disconnect ) );
					else
						_MainSDKModule.Disconnect();
				} else
					_MainSDKModule.Disconnect();

			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
		}

		delegate void delSetPersistentData( object varData );
		void ISDKModule.SetPersistentData( object objData )
		{
			try
			{
				if( null != _ControlToInvoke )
				{
					if( _ControlToInvoke.Handle.ToInt32() != 0 && _ControlToInvoke.InvokeRequired )
						_ControlToInvoke.BeginInvoke( new delSetPersistentData( _MainSDKModule.SetPersistentData ), new object[] { objData } );
					else
						_MainSDKModule.SetPersistentData( objData );
				} else
					_MainSDKModule.SetPersistentData( objData );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
		}

		delegate enumSDKQueryDisconnectResult delQueryDisconnect();
		/// <summary>
		/// Runs on the caller's thread and returns enumSDKQueryDisconnectResult_Continue when the
		/// wrapped call throws.
		/// </summary>
		enumSDKQueryDisconnectResult ISDKModule.QueryDisconnect()
		{
			enumSDKQueryDisconnectResult Retval = enumSDKQueryDisconnectResult.enumSDKQueryDisconnectResult_Continue;
			try
			{
				Retval = _MainSDKModule.QueryDisconnect();
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			return Retval;
		}

		delegate bool delOnIdle( int lCount );
		/// <summary>
		/// Runs directly and reports false if the wrapped call throws.
		/// </summary>
		bool ISDKModule.OnIdle( System.Int32 lCount )
		{
			bool bRetVal = false;
			try
			{
				bRetVal = _MainSDKModule.OnIdle( lCount ); 
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			return bRetVal;
		}

		delegate bool delOnPrint( ref object PrintData, int lType );
		/// <summary>
		/// The ref argument goes straight to the wrapped module, so any value it writes reaches the
		/// caller, even when it throws after writing.
		/// </summary>
		bool ISDKModule.OnPrint( ref System.Object objPrintData, int lType )
		{
			bool bRetVal = false;
			try
			{
				bRetVal = _MainSDKModule.OnPrint( ref objPrintData, lType );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			return bRetVal;

		}

		delegate object delGetModuleKey();
		object ISDKModule.GetModuleKey()
		{
			object objRetVal = null;
			try
			{
				objRetVal = _MainSDKModule.GetModuleKey();
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			return objRetVal;
		}


		delegate void delInitialize( String moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager );
		void ISDKModule.Initialize( System.String strModuleID, int lFunctionId, System.String strInitialization, ISDKManager pSDKManager )
		{
			try
			{
				if( null != _ControlToInvoke )
				{
					// The four arguments are packed into an object array in the delegate's
					// parameter order, because BeginInvoke binds them by position.
					if( _ControlToInvoke.Handle.ToInt32() != 0 && _ControlToInvoke.InvokeRequired )
						_ControlToInvoke.BeginInvoke( new delInitialize( _MainSDKModule.Initialize ), new object[4] 
						{ strModuleID, lFunctionId, strInitialization, pSDKManager } );
					else
						_MainSDKModule.Initialize( strModuleID, lFunctionId, strInitialization, pSDKManager );
				} else
					_MainSDKModule.Initialize( strModuleID, lFunctionId, strInitialization, pSDKManager );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
		}

		delegate object delGetPersistentData();
		object ISDKModule.GetPersistentData()
		{
			object objRetVal = null;
			try
			{
				objRetVal = _MainSDKModule.GetPersistentData();
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			return objRetVal;
		}


		delegate void delOnLanguageIDChange( string bstrNewLanguageID );
		void ISDKModule.OnLanguageIDChange( System.String strNewLanguageID )
		{
			try
			{
				if( null != _ControlToInvoke )
				{
					if( _ControlToInvoke.Handle.ToInt32() != 0 && _ControlToInvoke.InvokeRequired )
						_ControlToInvoke.BeginInvoke( new delOnLanguageIDChange( _MainSDKModule.OnLanguageIDChange ), new object[1] { strNewLanguageID } );
					else
						_MainSDKModule.OnLanguageIDChange( strNewLanguageID );
				} else
					_MainSDKModule.OnLanguageIDChange( strNewLanguageID );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			
		}

		delegate bool delOnFdtPrint(ref string xmlDocument );
		/// <summary>
		/// Runs on the caller's thread so the rewritten XML document can come back through the ref
		/// argument; the result is false on an exception.
		/// </summary>
		bool ISDKModule.OnFdtPrint(ref System.String strXmlDocument )
		{
			bool bRetVal = false;
			try
			{
				bRetVal = _MainSDKModule.OnFdtPrint(ref strXmlDocument );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
			return bRetVal;
		}


		delegate void delLockGUI();
		#region ISDKModule Members
		/// <summary>
		/// Follows the same marshalling as UnlockGUI, so lock and unlock requests from one thread
		/// reach the control's thread in the order they were queued.
		/// </summary>
		void ISDKModule.LockGUI()
		{
			try
			{
				if( null != _ControlToInvoke )
				{
					if( _ControlToInvoke.Handle.ToInt32() != 0 && _ControlToInvoke.InvokeRequired )
						_ControlToInvoke.BeginInvoke( new delLockGUI( _MainSDKModule.LockGUI ) );
					else
						_MainSDKModule.LockGUI();
				} else
					_MainSDKModule.LockGUI();
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
		}

		#endregion
		#endregion
	}
}
