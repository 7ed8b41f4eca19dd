using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// NoAlignment is the last value, so Left (zero) is the default value.
	/// </summary>
	[ComVisible(false)]
	public enum enumAlignType {Left, Right, Center, NoAlignment}
    /// <summary>
    /// NotInitialized is not zero, so a default enumBlockType value reads as Line.
    /// </summary>
    [ComVisible(false)]
    public enum enumBlockType { Line, Picture, TextLabel, TextVariable, Panel, UserDefined, NotInitialized, PictureVariable, GroupPanel, TwoColumnGroupPanel, FloatingPanel }
	
    /// <summary>
    /// Left is zero and is the default value.
    /// </summary>
    public enum enumDockingType {Left, Right, Fill}
	/// <summary>
	/// A struct, so copies are independent. Unset fields are null.
	/// </summary>
	public struct TableRelation
	{
		public string ParentRef;
		public string ForeignKey;
		public string TableName;
	}
	[ComVisible(false)]
	internal struct DataElement
	{
		public int Index;
		public RectangleF Rectangle;
	}
}
