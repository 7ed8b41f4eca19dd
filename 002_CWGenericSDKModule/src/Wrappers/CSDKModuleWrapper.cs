/*
 * Implements ISDKModule by forwarding every call to an inner ISDKModule, catching any exception it
 * throws and tracing only its message, so no exception reaches the SDK caller. Methods with
 * results hand back a fixed fallback when the inner call throws: false for the boolean ones, null
 * for the object ones, and enum values cast from integers for the two query methods. Ref
 * parameters are passed straight through, so the inner module's writes reach the caller. Dispose
 * and the finalizer clear the references through Release, with an interlocked flag letting Dispose
 * run once, and MainSDKModule exposes the inner module to subclasses.
 */
using System;
using SDKTYPELIBLib;
using System.Threading;

namespace CWGenericSDKModule.Wrappers
{
	public class CSDKModuleWrapper: ISDKModule
	{
		private ISDKModule _MainSDKModule;
		private object _ControlToInvoke = null;
		protected int _iExecutedDispose = 0;

        public void Dispose()
        {
            // Only the first Dispose, even across threads, gets past this atomic 0-to-1 swap.
            if (Interlocked.CompareExchange(ref _iExecutedDispose, 1, 0) == 0)
            {
                // Finalization is suppressed only when Release returned true; otherwise the
                // finalizer clears the references again.
                if (Release(true))
                    GC.SuppressFinalize(this);
            }
        }
        #region Protected Finalize
        ~CSDKModuleWrapper()
        {
            Release(false);
        }
        #endregion Protected Finalize

        // Protected implementation of Dispose pattern. 
        protected virtual bool Release(bool bCalledFromDispose)
        {
            bool bResult = false;
            try
            {
                // Free other state (managed objects). 
                _MainSDKModule = null;
                _ControlToInvoke = null;
                bResult = true;
            }
            catch
            {
                bResult = false;
            }
            return bResult;
        }
        /// <summary>
        /// The inner module is stored as given; if it is null, every forwarded call throws
        /// internally, is traced and returns its fallback.
        /// </summary>
        public CSDKModuleWrapper ( object ControlToInvoke, ISDKModule pMainSDKModule )
		{
			_ControlToInvoke = ControlToInvoke;
			_MainSDKModule = pMainSDKModule;
		}

		/// <summary>
		/// Gives subclasses the inner module; it is null after Dispose or finalization.
		/// </summary>
		protected ISDKModule MainSDKModule
		{
			get { return _MainSDKModule; }
		}

		delegate void delOnConnectionStatusChange ( string BusID, enumSDKConnectionState iStatus );
		/// <summary>
		/// Every forwarding method has this shape: the call runs inside try, and only e.Message is
		/// traced, not the stack trace.
		/// </summary>
		void ISDKModule.OnConnectionStatusChange(string strBusID, enumSDKConnectionState enStatus)
		{
			try
			{
				_MainSDKModule.OnConnectionStatusChange (strBusID, enStatus);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}

		delegate void delUnlockGUI ();
		void ISDKModule.UnlockGUI()
		{
			try
			{
				_MainSDKModule.UnlockGUI ();
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}

		delegate enumSDKQueryDisconnectResult delQueryDestroyModule ( string moduleID );
		enumSDKQueryDisconnectResult ISDKModule.QueryDestroyModule(string strModuleID)
		{
			// If the inner call throws, the caller receives the value cast from 2 set here.
			enumSDKQueryDisconnectResult returnval = (enumSDKQueryDisconnectResult)2;

			try
			{
				returnval = _MainSDKModule.QueryDestroyModule (strModuleID);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}

			return returnval;
		}

		delegate void delDisconnect ();
		void ISDKModule.Disconnect()
		{
			try
			{
				_MainSDKModule.Disconnect ();
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}

		delegate void delSetPersistentData ( object varData );
		void ISDKModule.SetPersistentData(object objData)
		{
			try
			{
				_MainSDKModule.SetPersistentData (objData);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}

		delegate enumSDKQueryDisconnectResult delQueryDisconnect ();
		enumSDKQueryDisconnectResult ISDKModule.QueryDisconnect()
		{
			// This fallback is cast from 4, unlike QueryDestroyModule's 2, so a failed call
			// answers differently in the two queries.
			enumSDKQueryDisconnectResult returnval = (enumSDKQueryDisconnectResult)4;

			try
			{
				returnval = _MainSDKModule.QueryDisconnect ();
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}

			return returnval;
		}

		delegate bool delOnIdle (int lCount);
		bool ISDKModule.OnIdle(int lCount)
		{
			// A throw in the inner OnIdle makes this return false.
			bool bReturn=false;

			try
			{
				bReturn = _MainSDKModule.OnIdle (lCount);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}

			return bReturn;
		}

		delegate bool delOnPrint ( ref object PrintData, int lType );
		bool ISDKModule.OnPrint(ref object objPrintData, int lType)
		{
			bool returnval = false;

			try
			{
				// objPrintData is passed by ref, so anything the inner module assigns, even before
				// throwing, is visible to the caller, who then gets false.
				returnval = _MainSDKModule.OnPrint (ref objPrintData, lType);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}

			return returnval;
		}

		delegate object delGetModuleKey ();
		object ISDKModule.GetModuleKey()
		{
			object returnval = null;

			try
			{
				// null is returned when the inner call throws.
				returnval = _MainSDKModule.GetModuleKey ();
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}

			return returnval;
		}

		delegate void delInitialize ( string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager );
		void ISDKModule.Initialize(string strModuleID, int lFunctionId, string strInitialization, ISDKManager pSDKManager)
		{
			try
			{
				// A failure inside the inner Initialize is only traced; the caller cannot tell it
				// happened.
				_MainSDKModule.Initialize (strModuleID, lFunctionId, strInitialization, pSDKManager);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}

		delegate object delGetPersistentData ();
		object ISDKModule.GetPersistentData()
		{
			object returnval = null;

			try
			{
				returnval = _MainSDKModule.GetPersistentData ();
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}

			return returnval;
		}

		delegate void delOnLanguageIDChange ( string bstrNewLanguageID );
		void ISDKModule.OnLanguageIDChange(string strNewLanguageID)
		{
			
			try
			{
				_MainSDKModule.OnLanguageIDChange (strNewLanguageID);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}

		delegate bool delOnFdtPrint ( ref string xmlDocument );
		bool ISDKModule.OnFdtPrint(ref string strXmlDocument)
		{
			bool returnval = false;
			
			try
			{
				// The XML document is passed by ref, so the inner module's edits reach the caller;
				// a throw returns false with any edit made so far kept.
				returnval = _MainSDKModule.OnFdtPrint (ref strXmlDocument);
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}

			return returnval;
		}

		delegate void delLockGUI ();
		void ISDKModule.LockGUI()
		{
			try
			{
				_MainSDKModule.LockGUI ();
			}
			catch ( Exception e )
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}
	}
}
