//***************************************************************************
//
// Description for CWXPObserverCallback:
// This class uses the interface IXPObserverCallback.
// It is designed to be used by all SDKs as a standard Implementation for Callback
// from ISDKObserverCallback 
//
// The callback only handles CSDKFDT_DD_DATA_SET_LOCK and CSDKFDT_USER_ACCESS_LEVEL
// values.
//
//***************************************************************************

#region using
using System;
using SDKTYPELIBLib;     
#endregion

namespace CWGenericSDKModule
{
    //'This is the the AsyncObjectID and the generic observer callback implementation. 
    //'Every observer using this class passes back an individual AsyncObjectID for identification in OnUpdate.
    internal class CWXPObserverCallback : IXPObserverCallback
    {
        #region Membervariables
        internal const string _cstrUserLevel = "__DDC__FDTUserLevel";
        internal const string _cstrDataSetLock = "__DDC__DATASETLOCKSTATE";
        CWBaseSDKControl _Parent;
        #endregion

        #region Constructor and Destructor
        internal CWXPObserverCallback(CWBaseSDKControl parent)
        {
            //'Specialized constructor to create an instance.
            _Parent = parent;
        }
        #endregion

        #region IXPObserverCallback Member
        public void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
        {
                // No Thread switch requenced
                // Call the EventHanlder directly
                switch (enObserver)
                {
                    case enumSDKStdAttributeObserver.SDK_ON_STD_ATTRIBUTE_VALUE_CHANGE:
						switch ((enHandles) iVariable)
						{	
							//Variable CSDKFDT_USER_ACCESS_LEVEL contains user access level in newValue
							case enHandles.USER_LEVEL:
								_Parent.Handle_UserLevelUpdate((CWBaseSDKControl.enUserLevel) Convert.ToInt32(newValue));
								break;
							//Variable CSDKFDT_DD_DATA_SET_LOCK contains current data set lock
							case enHandles.DATA_SET_LOCK:
								_Parent.Handle_DataSetLock(Convert.ToInt32(newValue));
								break;
						}			
						break;
					default:  
						CWLog.LogDebugInfo("Unhandled case in OnUpdate");
						break;
                }
        }

        // defines the handle of the observer
		internal enum enHandles
		{
			USER_LEVEL,
			DATA_SET_LOCK
		} 
        #endregion
    }
}
