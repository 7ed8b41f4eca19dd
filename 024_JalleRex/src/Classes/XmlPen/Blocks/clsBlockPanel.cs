using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Printing;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Summary description for clsBlockPanel.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsBlockPanel : clsBlockBase
	{
		/// <summary>
		/// Plain container: border and background come from the base class; it adds no parameters
		/// of its own.
		/// </summary>
		public clsBlockPanel()
		{
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		public override bool Initialize(System.Xml.XmlNode xmlBlockDef)
		{
			bool bRet = base.Initialize (xmlBlockDef);
			//nothing else to do if there are no special parameter for panel
			return bRet;
		}

		/// <summary>
		/// Size is taken entirely from the base layout; childBlocksSize is not narrowed here.
		/// </summary>
		public override RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			RectangleF rectPanel = base.GetDrawingSize (ref gr, childBlocksSize, bClippedByParent, out bOutOfDrawingArea);
			return rectPanel;
		}

		public override void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			// Draw my border and fill my background with my background color.
			base.DrawBlock (ref gr, rectDrawRegion, offset);
		}

		/// <summary>
		/// Override base clase to return true
		/// </summary>
		/// <returns>true</returns>
		public override bool IsContainer()
		{
			return true;
		}

		/// <summary>
		/// Type info for blocks output
		/// </summary>
		public override enumBlockType Type
		{
			get
			{
				return enumBlockType.Panel;
			}
		}
	}
}
