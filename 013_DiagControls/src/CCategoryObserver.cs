using System.Windows.Forms;

namespace DiagControls
{
    /// <summary>
    /// Observes a parameter like its base class, but sends updates to the message's UpdateCategory
    /// instead of Update.
    /// </summary>
    public class CCategoryObserver : CParameterObserver
    {
        public CCategoryObserver(SDKTYPELIBLib.ISDKManager sdkManager, SDKTYPELIBLib.enumSDKAccessType eonOffline, string sParamId, CMessageData msg, CParameterObserver.delErrorStatus delErrStatus)
            : base(sdkManager, eonOffline, sParamId, msg, delErrStatus)
        {
        }

        protected override void MessageUpdate(CMessageData msg, object value, bool bAvailable)
        {
            msg.UpdateCategory(value, bAvailable);
        }
    }
}
