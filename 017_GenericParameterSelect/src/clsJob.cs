/*
 * Carries the handle and label from an update callback into the queued job, so the job's delegate
 * can read them when the job manager runs it later.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using SDKSTRUCTURELib;
using STDGUITYPELIBLib;
using CWGenericSDKModule;

namespace GenericParameterSelect
{
    [ComVisible(false)]
    internal class clsJob : ZenbeFen.JobManager.clsAsyncJob
    {
        public int hHandle = 0;
        public string strCurrentLabel = "";

        public clsJob(ZenbeFen.JobManager.delAsyncJobExecute del, int hHandle, string bstrCurrentLabel): base (0, "", del){
            this.hHandle = hHandle;
            strCurrentLabel = bstrCurrentLabel;
        }
    }
}
