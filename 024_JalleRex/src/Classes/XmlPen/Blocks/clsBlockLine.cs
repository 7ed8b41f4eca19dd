using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Printing;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Summary description for clsBlockLine.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsBlockLine : clsBlockBase
	{
		/// <summary>
		/// Thickness 0, also the result of a missing or unparsable attribute, means the line is not
		/// drawn.
		/// </summary>
		private float m_Thickness = 0;

		public clsBlockLine()
		{
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		public override bool Initialize(System.Xml.XmlNode xmlBlockDef)
		{
			bool bRet = base.Initialize (xmlBlockDef);
			

			XmlNode xmlVarNode = clsXml.GetNode("Parameters/Line", xmlBlockDef);
			if (xmlVarNode != null)
			{
				string iTmp = clsXml.GetAttribute(xmlVarNode, "thickness", "");

				m_Thickness = 0;
				try
				{
					m_Thickness = (float)XmlConvert.ToDouble(iTmp);
				}
				catch {}
			}

			return bRet;
		}

		public override RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			// A line has no child items, so the ChildBlocksSize parameter is ignored.
			return base.GetDrawingSize (ref gr, childBlocksSize, bClippedByParent, out bOutOfDrawingArea);
		}
			
		public override void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			bool bOut = false;
			RectangleF rectOrig = this.GetDrawingSize(ref gr, rectDrawRegion, true, out bOut);

			if (m_Thickness > 0)
			{
				Pen pen = new Pen(m_Color, m_Thickness);

				rectOrig.X += offset.X;
				rectOrig.Y += offset.Y;

				// The line runs from the top-left corner to the bottom-right corner, so a zero
				// height gives a horizontal line and a zero width a vertical one.
				gr.DrawLine(pen, rectOrig.X, rectOrig.Y, rectOrig.X + rectOrig.Width, rectOrig.Y + rectOrig.Height);
				pen.Dispose();
				pen = null;
			}
		}

		// The line cannot have any child blocks.
		public override bool AddChildBlock(IXmlPenBlock block)
		{
			return false;
		}

		/// <summary>
		/// Type info for blocks output
		/// </summary>
		public override enumBlockType Type
		{
			get
			{
				return enumBlockType.Line;
			}
		}
	}
}
