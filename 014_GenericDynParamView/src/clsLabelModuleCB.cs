/*
 * Receives SDK label-module callbacks and passes each one to the user control by queuing a job on
 * the control's JobManager rather than calling the control directly. Update jobs carry the
 * timestamp in force when they were queued and act only if it still matches the stamp when they
 * run, so SetUpdateTimeStamp invalidates updates already waiting. Nothing is queued while the
 * control is null.
 */
using System;
using System.Linq;
using ZenbeFen.JobManager;

namespace GenericDynParamView
{
    public class clsLabelModuleCB : SDKTYPELIBLib.ISDKLabelModuleCB
    {
        #region Data

        private DynParamViewControl _ctrlUser = null;
        private int _iUpdateTimeStamp = 0;
        #endregion

        #region clsLabelModuleCB
        public clsLabelModuleCB( DynParamViewControl ctrl )
        {
            _ctrlUser = ctrl;
        }

        public void SetUpdateTimeStamp( int iUpdateTimeStamp )
        {
            _iUpdateTimeStamp = iUpdateTimeStamp;
        }

        public void ReleaseLabelModule()
        {
            if ( _ctrlUser != null )
            {
                delAsyncJobExecute del = new delAsyncJobExecute( release );
                clsAsyncJob job = new clsAsyncJob( 0, "", del );
                _ctrlUser.JobManager.QueueJob( job );
            }
        }

		private bool release( clsAsyncJob job, bool bAsynch )
		{
			if ( _ctrlUser != null )
			{
				_ctrlUser.ReleaseLabelModule();	// throw away pointer from SDK - will be invalid on unregister
			}
			return true;
		}
		
		private bool update( clsAsyncJob job, bool bAsynch )
		{
		    clsJob cwjJob = (clsJob)job;
		    // Example: an update is queued with stamp 3, then SetUpdateTimeStamp(4) runs before
		    // it; 3 != 4, so the stale job is skipped but still returns true.
		    if ( _ctrlUser != null && cwjJob._iUpdateTimeStamp == _iUpdateTimeStamp )
		    {
		        _ctrlUser.Update( cwjJob._hHandle, cwjJob._strCurrentLabel );
		    }
		    return true;
		}
		
		public void Update( int hHandle, String strCurrentLabel )
		{
		    if ( _ctrlUser != null )
		    {
		        delAsyncJobExecute del = new delAsyncJobExecute( update );
		        clsJob job = new clsJob( del, hHandle, strCurrentLabel, _iUpdateTimeStamp );
		        _ctrlUser.JobManager.QueueJob( job );
		    }
		}
		
        #endregion
    }
}
