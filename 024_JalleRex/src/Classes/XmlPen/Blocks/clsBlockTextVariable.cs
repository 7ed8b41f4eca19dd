using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Printing;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Summary description for clsBlockText.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsBlockTextVariable : clsBlockBase
	{
		public clsBlockTextVariable()
		{
		}

		public new void Dispose()
		{
			base.Dispose();
		}


		/// <summary>
		/// Set by ProcessAsFirstElement: when true getData reads the current row, otherwise it
		/// first steps to the next row.
		/// </summary>
		private bool m_bFirstDataIteration = false;

		public override bool Initialize(System.Xml.XmlNode xmlBlockDef)
		{
			bool bRet = base.Initialize (xmlBlockDef);

			// set default font
			if (m_Font == null)
			{
                // Fallback when the template gives no font.
                m_Font = new Font("Arial", 10);
			}

			return bRet;
		}

		/// <summary>
		/// Only applies when this block reads the next data element of the given table; returns
		/// true only for the first element.
		/// </summary>
		public override bool ProcessAsFirstElement(string strTableName, bool bFirstElement)
		{
			string strTable = string.Empty;
			string valRef = string.Empty;
			bool bRet = false;
			if (m_bUseNextDataElement == true && m_sValRef == m_strUsedDataElementValRef)
			{
				string buffer = m_strUsedDataElementValRef;
				bool bPrs = parseValRef(buffer, out strTable, out valRef);
				if (bPrs == true)
				{
					if (strTableName == strTable)
					{
						m_bFirstDataIteration = bFirstElement;
						if (bFirstElement)
							bRet = true;
					}
				}
			}
			return bRet;
		}



		/// <summary>
		/// Measures the text with the same format and scaled font used for drawing, then stores it
		/// as the autosize width and height.
		/// </summary>
		public override RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			bOutOfDrawingArea = false;

			string sText;

			RectangleF rct = base.GetDrawingSize(ref gr, childBlocksSize, bClippedByParent, out bOutOfDrawingArea);

			System.Drawing.SizeF szText = System.Drawing.SizeF.Empty;
			if (getData(out sText) == true)
			{
				// Empty text is measured as one space so a row with an empty value still has a
				// line height.
				if (sText == "")
					sText = " ";

				StringFormat fmt = new StringFormat();
				if (m_bWrapText == false)
				{
					fmt.FormatFlags = fmt.FormatFlags | StringFormatFlags.NoWrap;
				}
				if (m_bVerticalText == true)
				{
					fmt.FormatFlags = fmt.FormatFlags | StringFormatFlags.DirectionVertical;
				}
				if (m_FontAlign == enumAlignType.Center)
				{
					fmt.Alignment = StringAlignment.Center;
				}
				if (m_FontAlign == enumAlignType.Right)
				{
					fmt.Alignment = StringAlignment.Far;
				}


				System.Drawing.Font f = null;

				// Test if font has to be scaled
				float fontSize = m_Font.Size;
				if (m_ScalingFactor != 1d && m_bScalableText)
				{
					fontSize = (float)(fontSize * m_ScalingFactor);
				}

				f	= new Font(m_Font.FontFamily, fontSize, m_Font.Style);

				// avoid that the rectangle of the text is smaller than the text
				// if the text isn't wrapped - store it here - rct is used later
				RectangleF rectMessageText = rct;
				if (m_AutosizeX == true)
				{
					// set width to big value - automack calculates an appropriate value - but just to be sure
					rectMessageText.Width = childBlocksSize.Width + 1;
				}

				// The width is truncated to an int; wrapping is decided against that whole number.
				szText = gr.MeasureString(sText, f, (int)rectMessageText.Width, fmt);
				f.Dispose();
				f = null;
				fmt.Dispose();

				// convert the reference pixel size into %
				if (m_AutosizeX == true)
				{
					if (m_bUseFixedCoordinatesDX == false)
					{
						if (childBlocksSize.Width != 0)
							m_Position.Width = szText.Width / childBlocksSize.Width * 100;
						else
							m_Position.Width = 1.0f;
					}
					else
						m_Position.Width = szText.Width;
				}
				if (m_AutosizeY == true)
				{					
					if (m_bUseFixedCoordinatesDY == false)
					{
						if (childBlocksSize.Height != 0)
							m_Position.Height = szText.Height / childBlocksSize.Height * 100;
						else
							m_Position.Height = 1.0f;	
					}
					else
					{
						m_Position.Height = szText.Height;
					}
				}
				rct = base.GetDrawingSize(ref gr, childBlocksSize,bClippedByParent, out bOutOfDrawingArea);
			}
			// if there is no output for this datarow, just set height to 0
			else if (m_AutosizeY)
			{
				rct.Height = 0;
			}

			return rct;
		}

		public override void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			doDraw(ref gr, rectDrawRegion, offset);	
		}

		protected void doDraw(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			SolidBrush brush = new SolidBrush(m_Color);

			bool bOutOfDrawingArea = false; 
			StartSizeCalculation();
			// Measured with size calculation enabled; getData in the measurement can move the row
			// cursor as well.
			RectangleF rectTextDrawAreaOrig = this.GetDrawingSize(ref gr, rectDrawRegion, true, out bOutOfDrawingArea);
			StopSizeCalculation();

			rectTextDrawAreaOrig.X += offset.X;
			rectTextDrawAreaOrig.Y += offset.Y;
			string sText;

			// getData is called again here; when it steps to the next row, measuring and drawing
			// each step once.
			if (getData(out sText) == true)
			{
				if (sText == "")
					sText = " ";

				StringFormat fmt = null;
				fmt = new StringFormat();
				if (m_bWrapText == false)
				{
					fmt.FormatFlags = fmt.FormatFlags | StringFormatFlags.NoWrap;
				}
				if (m_bVerticalText == true)
				{
					fmt.FormatFlags = fmt.FormatFlags | StringFormatFlags.DirectionVertical;
				}
				if (m_FontAlign == enumAlignType.Center)
				{
					fmt.Alignment = StringAlignment.Center;
				}
				if (m_FontAlign == enumAlignType.Right)
				{
					fmt.Alignment = StringAlignment.Far;
				}


				System.Drawing.Font f = null;

				// Test if font has to be scaled
				float fontSize = m_Font.Size;
				if (m_ScalingFactor != 1d && m_bScalableText)
				{
					fontSize = (float)(fontSize * m_ScalingFactor);
				}

				f	= new Font(m_Font.FontFamily,fontSize, m_Font.Style);

				// Draw the text inside the label.
				gr.DrawString(sText, f, brush, rectTextDrawAreaOrig, fmt);
				f.Dispose();
				f = null;
				fmt.Dispose();

			}
			// Draw my border if required!
			doDrawBorder(ref gr, rectTextDrawAreaOrig, rectDrawRegion);
			// Finally destroy the brush.
			brush.Dispose();
			brush = null;
		}

		// The Label cannot have any child blocks.
		public override bool AddChildBlock(IXmlPenBlock block)
		{
			return false;
		}

		/// <summary>
		/// Reads the text value; in next-element mode it first moves the cursor of the referenced
		/// table, the first time without stepping.
		/// </summary>
		private bool getData(out string sText)
		{
			object value = null;
			bool bRet = false;
			sText = "";

			string strTable;
			string valRef;
			strTable = string.Empty;
			valRef = string.Empty;
			// get next dataelement to show actual field value
			bool bPrs = false;
			if (m_bUseNextDataElement == true && m_sValRef == m_strUsedDataElementValRef)
			{
				string buffer = m_strUsedDataElementValRef;
				bPrs = parseValRef(buffer, out strTable, out valRef);
			}

			// get next item from table (valref: foreach table in dataset... -> search for first element without increment
			if (bPrs == true)
			{
				if (m_bFirstDataIteration == true)
				{
					searchNextDataElement(strTable);
				}
				else
				{
					setNextDataElementIndex(strTable);
					searchNextDataElement(strTable);
				}
			}

			if (getDataFromDataSet(m_sValRef, out value))
			{
				try
				{
					// A conversion failure leaves the text empty and returns false, so the block
					// is treated as having no output.
					sText = Convert.ToString(value);
					bRet = true;
				}
				catch { }
			}
			return bRet;
		}

		/// <summary>
		/// Type info for blocks output
		/// </summary>
		public override enumBlockType Type
		{
			get
			{
				return enumBlockType.TextVariable;
			}
		}
	}
}
