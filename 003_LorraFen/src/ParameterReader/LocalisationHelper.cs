using System;

namespace LorraFen.ParameterReader
{
	/// <summary>
	/// Localised texts of the parameter reader, read from the language resources of the module.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public class LocalisationHelper
	{
		/// <summary>
		/// Gets the text of the given id in the current language of the module.
		/// </summary>
		public static string GetString( string sStringId )
		{
			return LorraFen.LocHelper.GetString( sStringId );
		}
	}
}
