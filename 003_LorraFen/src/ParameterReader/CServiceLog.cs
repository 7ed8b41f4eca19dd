using System;

namespace LorraFen.ParameterReader
{
	/// <summary>
	/// Service log of the parameter reader; the readers only name it.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public class CServiceLog
	{
	}
}
