using System.Runtime.InteropServices;


namespace LorraFen
{
	/// <summary>
	/// List of valid known function ID's.
  /// Against intuition, the function id's cannot access as typedef enum because this IDs are defined in SDK project as const 
  /// Use the function GetFunctionIdLabel to setup mapping between function IDs and labels 
	/// </summary>
	[ComVisible(false)]
  public class CKnownFunctionId
  {
    #region Function id definition 
    /// <summary>
    /// Known function ID.
    /// </summary>
    public const long  c_iOnlineParameters = 0x0002;

    /// <summary>
    /// Known function ID.
    /// </summary>
    public const long  c_iOfflineParameters = 0x0004;

    /// <summary>
    /// The member description.
    /// </summary>
    public static long[]  c_arrKnownFunctionIds = 
      new long[] { c_iOnlineParameters, 
									 c_iOfflineParameters, };

    /// <summary>
    /// The member description.
    /// </summary>
    private static long[] c_arrKnownOnlineFunctionIds = 
      new long[] { c_iOnlineParameters };

    /// <summary>
    /// The member description.
    /// </summary>
    public static string[] c_arrKnownFunctionIdNames = 
      new string[] {"Label.OnlineParameters", 
		                "Label.OfflineParameters", };
    #endregion
    
    #region Function id evaluation

    /// <summary>
    /// Method to get a bool value for the known function ID's.
    /// </summary>
    /// 
    /// <param name="iFunctionId">Function id value to check</param>
    /// 
    /// <returns>true, if id is known</returns>
    public static bool IsKnown(long iFunctionId)
    {
      bool bKnown = false;
      foreach (long iKnown in c_arrKnownFunctionIds)
      {
        if (iKnown == iFunctionId)
        {
          bKnown = true;
          break;
        }
      }
      return bKnown;
    }
		
    /// <summary>
    /// Method to get a bool value for the known online function ID's.
    /// </summary>
    /// 
    /// <param name="iFunctionId">Function id value to check</param>
    /// 
    /// <returns>true, if id is known as an online function</returns>
    public static bool IsOnlineFunction(long iFunctionId)
    {
      bool bKnown = false;
      foreach (long iKnown in c_arrKnownOnlineFunctionIds)
      {
        if (iKnown == iFunctionId)
        {
          bKnown = true;
          break;
        }
      }
      return bKnown;
    }
		
    /// <summary>
    /// Method to check the name of the requested function ID
    /// </summary>
    /// 
    /// <param name="iFunctionId">id of the function label</param>
    /// 
    /// <returns>Name of the function</returns>
    public static string GetFunctionIdLabel(long iFunctionId)
    {
      string sTemp = string.Empty;
      // The names array is indexed in parallel with the ids array, so both must keep the same
      // order and length.
      for (int i=0; i < c_arrKnownFunctionIds.GetLength(0); i++)
      {
        long iFuncId = c_arrKnownFunctionIds[i];
        if (iFuncId == iFunctionId)
        {
          sTemp = c_arrKnownFunctionIdNames[i];
          break;
        }
      }
      // An unknown id returns an empty string, not null.
      return sTemp;
    }
    #endregion
  }


	/// <summary>
	/// The class holds the Functionid, the Status, and the IOutItem pointer. 
	/// </summary>
	public class CResultContainer
	{
		public long FunctionId = 0;
    public LorraFen.ParameterReader.COutputItem OutputItem = null;
	}

	/// <summary>
	/// Known header variable labels.
	/// </summary>
	internal struct KnownHeaderVariables
	{
		/// <summary>
		/// Array elements are mutable even though the field is static, so any code in this assembly
		/// can change these labels.
		/// </summary>
		public static string [] c_arrKnownHeaderVariables =
			new string[] 
		{
			"Label.Device", 
			"Label.Tag", 
			"Label.Address", 
			"Label.Bus", 
			"Label.State",
			"Label.SerialNumber" 
		};
  }
}
