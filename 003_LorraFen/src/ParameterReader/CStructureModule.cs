using System.Runtime.InteropServices;



namespace LorraFen.ParameterReader
{
	/// <summary>
	/// Our Async Callback implementation.
	/// 
	/// Only every single handle and the the callback interface pointer..
	/// </summary>
	
	/// <remarks>
	/// The SDK use the COM IXPAsyncStatusCallback interface. This class implement the IXPAsyncStatusCallback and wraps the call back into the CworkingInfo class from ParmaeterPrint. 
	/// </remarks>
  [ ComVisible(false) ]
  public class CStructureModule : CWGenericSDKModule.CWBaseAsyncStatus
	{
    /// <summary>
    /// The callback interface.
    /// </summary>
    private CWGenericSDKModule.IXPAsyncStatusCallback _callBack;

    /// <summary>
    /// The saved window handle.
    /// </summary>
    private int _iHandle;
    
    /// <summary>
    /// The constructor.
    /// Call from BaseClass't constructor to create a base interface pointer.
    /// </summary>
    public CStructureModule(CWGenericSDKModule.IXPAsyncStatusCallback callBack, int handle) :
      base(0, null)  
    {
      // Handle is passed back unchanged with every callback, so the receiver can tell which
      // request finished.
      _callBack = callBack;
      _iHandle = handle;
    }
	
    /// <summary>
    /// To release all interfaces ...
    /// </summary>		
    public override void Release()
    {
      _callBack = null;
      base.Release();
    }

    /// <summary>
    /// This method is the async callback.
    /// The async result wil be forwarded to the _callback object.
    /// </summary>
    override protected void OnAsyncResult(int AsyncObjectID, object Value, bool bSuccess)
    {
      // Throws NullReferenceException if a result arrives after Release has cleared the callback.
      _callBack.OnAsyncResult(_iHandle, Value, bSuccess);
    }
  }
}
