namespace clsJalleRex
{
	// enum for the print status of a module
	public enum enumModulePrintStatus
	{
		/// <summary>
		/// psPrinting is zero and is therefore the default value, not psPending.
		/// </summary>
		psPrinting,
		psPending,
		psError
	};
}
