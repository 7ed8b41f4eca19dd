/*
 * Forwards label-module callbacks, a label update and a module release, to another
 * ISDKLabelModuleCB and catches any exception it throws, tracing only the message so nothing
 * propagates back to the caller. Dispose and the finalizer both clear the stored references
 * through Release, and an interlocked flag lets Dispose run that release once.
 */
using System;
using SDKTYPELIBLib;
using System.Threading;

namespace CWGenericSDKModule
{
	public class CSDKLabelModuleCBWrapper: ISDKLabelModuleCB 
	{
		private object _ControlToInvoke = null;
		private ISDKLabelModuleCB _MainLabelModuleCB = null;
		private int _iExecutedDispose = 0;

        public void Dispose()
        {
            // CompareExchange flips the flag from 0 to 1 atomically, so only the first Dispose
            // call, even across threads, reaches Release; later calls do nothing.
            if (Interlocked.CompareExchange(ref _iExecutedDispose, 1, 0) == 0)
            {
                // The finalizer is suppressed only when Release reports success; otherwise it
                // still runs later and clears the references again.
                if (Release(true))
                    GC.SuppressFinalize(this);
            }
        }
        #region Protected Finalize
        ~CSDKLabelModuleCBWrapper()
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
                _MainLabelModuleCB = null;
                _ControlToInvoke = null;
                bResult = true;
            }
            catch
            {
                bResult = false;
            }
            return bResult;
        }

		public CSDKLabelModuleCBWrapper(object ControlToInvoke, ISDKLabelModuleCB pLabelModuleCB)
		{
			_ControlToInvoke = ControlToInvoke;
			_MainLabelModuleCB = pLabelModuleCB;
		}

		delegate void delUpdate ( int hHandle, string strCurrentLabel );
		void ISDKLabelModuleCB.Update(int hHandle, string strCurrentLabel)
		{
			try
			{
				// After Release the target is null, so a late callback throws
				// NullReferenceException here, which is caught and traced like any other failure.
				_MainLabelModuleCB.Update (hHandle, strCurrentLabel);
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}

		delegate void delReleaseLabelModule();
		void ISDKLabelModuleCB.ReleaseLabelModule()
		{
			try
			{
				_MainLabelModuleCB.ReleaseLabelModule ();
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine (e.Message);
			}
		}
	}
}
