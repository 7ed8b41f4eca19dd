using JalleRex.Classes.XmlPen;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Normal is zero and is the default value.
	/// </summary>
	public enum enumVerticalDockingType {Normal, Bottom}
}
