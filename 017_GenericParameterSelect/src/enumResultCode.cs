namespace GenericParameterSelect
{
	/// <summary>
	/// Zusammenfassung für enumResultCode.
	/// </summary>
	public enum enumResultCode 
	{
		ResultCodeOk = 0,
		ResultCodeModuleNull = 1,
		ResultCodeMenuNull = 2,
		ResultCodeMenuItemsNull = 3,
		ResultCodeMenuCreation = 4,
	};
	// enumResultCode
}
