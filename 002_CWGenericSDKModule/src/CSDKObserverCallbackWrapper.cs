/*
 * Receives SDK observer updates and forwards them to another ISDKObserverCallback, catching any
 * exception and tracing its full text. CWSingleObserver creates one around itself and attaches it
 * to each standard attribute observer. Dispose and the finalizer clear both stored references
 * through Release, and an interlocked flag lets Dispose do so once.
 */
using System;
using SDKTYPELIBLib;
using System.Threading;

namespace CWGenericSDKModule
{
	public class CSDKObserverCallbackWrapper
	: ISDKObserverCallback
	{
		private ISDKObserverCallback _MainSDKObserverCallback;
		private object _ControlToInvoke = null;
		protected int _iExecutedDispose = 0;

        public void Dispose()
        {
            // Only the first Dispose, even across threads, gets past this atomic 0-to-1 swap.
            if (Interlocked.CompareExchange(ref _iExecutedDispose, 1, 0) == 0)
            {
                // Finalization is suppressed only when Release returned true.
                if (Release(true))
                    GC.SuppressFinalize(this);
            }
        }
        #region Protected Finalize
        ~CSDKObserverCallbackWrapper()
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
                _MainSDKObserverCallback = null;
                _ControlToInvoke = null;
                bResult = true;
            }
            catch
            {
                bResult = false;
            }
            return bResult;
        }

        public CSDKObserverCallbackWrapper(object ControlToInvoke, SDKTYPELIBLib.ISDKObserverCallback pMainSDKObserverCallback)
        {
            _ControlToInvoke = ControlToInvoke;
            _MainSDKObserverCallback = pMainSDKObserverCallback;
        }

		delegate void delUpdate(int hObserver, object objNewValue );
		void ISDKObserverCallback.Update(int hObserver, object objNewValue)
		{
			try
			{
				_MainSDKObserverCallback.Update (hObserver, objNewValue);
			}
			catch (Exception ex)
			{
				// Uses ex.ToString(), so the trace holds the type and stack trace; the caller sees
				// a normal return.
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
		}
	}
}
