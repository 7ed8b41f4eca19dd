/*
 * Receives observer notifications and forwards value updates for two handles to the parent
 * control. Handle 0 becomes a user-level change and handle 1 becomes a data-set lock change, each
 * with newValue converted to int. Value updates for other handles are ignored, and every other
 * observer kind is only logged.
 */
using System;

namespace CWGenericSDKModule
{
    class CWXPObserverCallback : IXPObserverCallback
    {
        internal const string _cstrUserLevel = "__DDC__FDTUserLevel";
        internal const string _cstrDataSetLock = "__DDC__DATASETLOCKSTATE";

        /// <summary>
        /// Matches the iVariable numbers that OnUpdate receives.
        /// </summary>
        internal enum enHandles
        {
            USER_LEVEL = 0,
            DATA_SET_LOCK = 1
        }

        #region Construction
        CWBaseSDKControl _Parent;
        internal CWXPObserverCallback(CWBaseSDKControl parent)
        {
            _Parent = parent;
        }
        #endregion

        public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            switch (enObserver)
            {
                case SDKTYPELIBLib.enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValue:
                    switch ((enHandles)iVariable)
                    {
                        case enHandles.USER_LEVEL:
                            // Convert.ToInt32 accepts boxed numbers or numeric strings. For
                            // example, "2" becomes 2 and is cast to enUserLevel as is, while a
                            // non-numeric string throws FormatException.
                            _Parent.Handle_UserLevelUpdate((CWBaseSDKControl.enUserLevel)Convert.ToInt32(newValue));
                            break;
                        case enHandles.DATA_SET_LOCK:
                            _Parent.Handle_DataSetLock(Convert.ToInt32(newValue));
                            break;
                        default:
                            break;
                    }
                    break;             
                default:
                    CWLog.LogDebugInfo("Unhandled case in OnUpdate");
                    break;
            }
        }
    }
}
