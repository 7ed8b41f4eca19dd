/*
 * Passes asynchronous results to listeners on the owning control's UI thread. It derives from
 * CWBaseAsyncStatus with ID 0 and no callback, so the base Status setter calls the OnAsyncResult
 * override here. That override raises _EventOnAsyncResult through BeginInvoke once the control
 * exists, and directly otherwise.
 */
using System.ComponentModel;
using CWBasicTypes;
using System.Windows.Forms;


namespace CWGenericSDKModule
{
    internal class CWAsyncConnectLabelModule : CWBaseAsyncStatus
    {
        private CWBaseSDKControl _BaseControl;
        internal delegate void delOnAsyncResult(object Value, bool bSuccess);
        internal event delOnAsyncResult _EventOnAsyncResult;

        /// <summary>
        /// A null callback makes the base Status setter fall through to the OnAsyncResult override
        /// below.
        /// </summary>
        internal CWAsyncConnectLabelModule(CWBaseSDKControl baseControl)
            : base(0, null)
        {
            _BaseControl = baseControl;
        }

        public override void Release()
        {
            _BaseControl = null;
            base.Release();
        }

        protected override void OnAsyncResult(int AsyncObjectID, object oValue, bool bSuccess)
        {
            if (_EventOnAsyncResult != null)
            {
                bool bCreated = false;
                
                Control refControl = (Control)_BaseControl;
                ISynchronizeInvoke refSync = (ISynchronizeInvoke)_BaseControl;

				if (refSync != null && refControl != null)
				{
                    // BeginInvoke needs a created window handle. Before creation, the result is
                    // delivered synchronously further down, on the thread that set Status.
                    if (refControl.Created)
                    {
                        bCreated = true;
                        refSync.BeginInvoke(_EventOnAsyncResult, new object[] { oValue, bSuccess });
                    }
				}

                if (!bCreated)
                {
                    _EventOnAsyncResult(oValue, bSuccess);
                }
            }
        }

    }


}
