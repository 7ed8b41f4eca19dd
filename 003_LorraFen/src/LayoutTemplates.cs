using System.Runtime.InteropServices;

namespace LorraFen
{
	[ComVisibleAttribute(false)]
	public struct LayoutTemplates
	{
		/// <summary>
		/// Relative paths with Windows separators.
		/// </summary>
		public const string c_strPortrait	= "Templates\\Parameters_portrait.xml";
		public const string c_strLandscape	= "Templates\\Parameters_landscape.xml";
	}
}
