using System.Security.Cryptography;

namespace JalleRex
{
	// enum for print error level
	public enum enumErrors
	{ 
		/// <summary>
		/// Values follow declaration order from zero, so errorNoErrors is the default value.
		/// </summary>
		errorNoErrors,
		errorOnBeginPrint,
		errorOnPrintPage,
		errorOnBeginPrintPage,
		errorOnEndPrintPage,
		errorInitPrinter,
		errorOnEndPrint
	};
}
