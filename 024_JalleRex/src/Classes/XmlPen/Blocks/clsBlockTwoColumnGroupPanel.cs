using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Xml;
using JalleRex.Classes.XmlPen;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Summary description for clsBlockTwoColumnGroupPanel.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class clsBlockTwoColumnGroupPanel: clsBlockBase
	{
		/// <summary>
		/// Rows are spread over exactly this many columns; the width split, the minimum column
		/// height and the draw loop all divide by it.
		/// </summary>
		private const int		c_iNumberOfColumns	= 2;
		/// <summary>
		/// Divider line starts this far below the block top so it does not touch the first row.
		/// </summary>
		private const int		c_iLineVerticalOffset = 5;

		/// <summary>
		/// Set by doDraw when rows remain after both columns are filled; read by
		/// IsNextPageAvailable so the caller prints another page.
		/// </summary>
		private bool			m_bNextPageRequired = false;

		private string			m_parentRef				= "";
		private string			m_foreignKey			= "";
		private string			m_mainTable				= "";
		private bool			m_bUsePercentForColumnSeparator = false;
		private float			m_fColumnSeparatorWidth = 0f;

		public clsBlockTwoColumnGroupPanel()
		{
		}

		/// <summary>
		/// Reads the MultiColumnGroupData parameters; a missing node leaves the table empty, and
		/// the block then draws no rows.
		/// </summary>
		public override bool Initialize(XmlNode xmlBlockDef)
		{
			bool	bOk = false;

			bOk = base.Initialize (xmlBlockDef);

			XmlNode		node;

			node = clsXml.GetNode ("Parameters/MultiColumnGroupData", xmlBlockDef);
			if (node != null)
			{
				m_parentRef = clsXml.GetAttribute  (node, "parentRef", "");
				m_mainTable = clsXml.GetAttribute  (node, "mainTable", "");
				// The data index is created here only when a main table is named; getAvailableData
				// creates it again if it was removed.
				if (m_mainTable != string.Empty)
					// init data index for search algoritms
					initDataElementIndex (m_mainTable);
				
				m_foreignKey		= clsXml.GetAttribute (node, "foreignKey", "");

				// The value may end in "%", in which case it is a share of the region width; see
				// processColumnSeparator.
				string strColumnSeparator = clsXml.GetAttribute (node, "columnSeparatorSpace","");
				processColumnSeparator (strColumnSeparator);
			}

			return bOk;
		}

		/// <summary>
		/// Registers the main table with its parent reference and foreign key so child rows can be
		/// matched to the current row.
		/// </summary>
		public override bool InitDataSet (ref DataSet ds)
		{
			bool bOk;				

			bOk = base.InitDataSet (ref ds);

			// add table relation
			if (m_mainTable != string.Empty)
			{
				TableRelation	tableRelation;

				tableRelation.TableName	= m_mainTable;
				tableRelation.ParentRef	= m_parentRef;
				tableRelation.ForeignKey= m_foreignKey;

				this.addTableRelation (tableRelation);
			}

			return bOk;
		}

		/// <summary>
		/// Both outputs refer to the same copy of the data set, with all of its rows, so a change
		/// to one shows in the other.
		/// </summary>
		public override bool GetDataSet (out DataSet dsFull, out DataSet dsCurrentCustomized)
		{
			// Output all bound datas
			dsFull				= (m_DataSet != null) ? m_DataSet.Copy () : null;
			dsCurrentCustomized	= dsFull;

			return true;
		}


		public override void DrawBlock (ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			doDraw (ref gr, rectDrawRegion, offset);
		}

		public override RectangleF GetDrawingSize (ref Graphics gr, RectangleF parentBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			bOutOfDrawingArea = false;
			return getDrawingSize (ref gr, parentBlocksSize, bClippedByParent, out bOutOfDrawingArea);
		}

		public override bool IsNextPageAvailable ()
		{
			bool bRes = base.IsNextPageAvailable ();
			bRes |= m_bNextPageRequired;

			return bRes;
		}

		public override bool IsContainer ()
		{
			return true;
		}

		/// <summary>
		/// Nesting another two-column panel or a group panel is refused, and the method returns
		/// false for it.
		/// </summary>
		public override bool AddChildBlock (IXmlPenBlock block)
		{
			bool	bCanAdd = false;

			// allow add child blocks except other TwoColumnGroupPanels and GroupPanels
			if ((((clsBlockBase)block).Type != enumBlockType.TwoColumnGroupPanel)&&
				(((clsBlockBase)block).Type != enumBlockType.GroupPanel))
			{
				bCanAdd = base.AddChildBlock (block);
			}

			return bCanAdd;
		}


		/// <summary>
		/// "50%" sets percent mode with value 50, "12" gives an absolute 12; text that does not
		/// parse leaves the width at 0.
		/// </summary>
		private void processColumnSeparator(string strValue)
		{
			m_bUsePercentForColumnSeparator = false;
			// A leading "%" (index 0) is not taken as percent mode, and the parse that follows
			// then fails, giving 0.
			if (strValue.IndexOf ("%")>0)
			{
				// Width given in percent of the width of the parent container.
				m_bUsePercentForColumnSeparator = true;
				strValue = strValue.Replace ("%","");
			}

			m_fColumnSeparatorWidth = 0f;
			try
			{
				m_fColumnSeparatorWidth = XmlConvert.ToSingle (strValue);
			}
			catch
			{

			}
		}

		/// <summary>
		/// Example: in percent mode 10 over a region 400 wide gives 40; in absolute mode the region
		/// width is ignored.
		/// </summary>
		private float getColumnSeparatorWidth(float fDrawingRegionWidth)
		{
			float	fWidth = m_fColumnSeparatorWidth;
			if (m_bUsePercentForColumnSeparator)
			{
				fWidth = fDrawingRegionWidth*m_fColumnSeparatorWidth/100;
			}

			return fWidth;
		}


		/// <summary>
		/// Height is that of the taller column after rows are packed; width and top-left are the
		/// parent's region less the base block's offset.
		/// </summary>
		private RectangleF getDrawingSize (ref Graphics gr, RectangleF parentBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			DataElement[]	arrDataElements			= null;
			bOutOfDrawingArea = false;

			// Do not increase color usage
			this.StartSizeCalculation ();
			RectangleF	myRect = base.GetDrawingSize (ref gr, parentBlocksSize, bClippedByParent, out bOutOfDrawingArea);
			this.StopSizeCalculation ();

			// Override height&width calculations with size prepared by parent
			parentBlocksSize.Height = parentBlocksSize.Height - (myRect.Y - parentBlocksSize.Y);
			parentBlocksSize.Width  = parentBlocksSize.Width  - (myRect.X - parentBlocksSize.X);

			myRect = parentBlocksSize;

			// Column col_width calculation according to available width
			parentBlocksSize.Width = (parentBlocksSize.Width-((c_iNumberOfColumns-1)*getColumnSeparatorWidth(parentBlocksSize.Width)))/c_iNumberOfColumns;

			// Calculate align positions
			executeAlign (parentBlocksSize);

			// Analyse data structure
			if ((m_DataSet != null) && (m_DataSet.Tables.Contains (m_mainTable)))
			{
				arrDataElements = getAvailableData (ref gr, parentBlocksSize);
			}


			
			//calculate total height of all elements
			float	fTotalHeight = 0;
			for (int i=0; (arrDataElements != null) && (i<arrDataElements.GetLength (0)); i++)
			{
				DataElement	item = arrDataElements[i];
				fTotalHeight += (float)(item.Rectangle.Height);
			}

			//calculate minimum height of group as total height divided by number columns
			float		fBlockMinHeight = fTotalHeight / c_iNumberOfColumns;

			//calculate maximum height of group as max height of all columns
			//find minimum without clipping
			float	fMaxHeight = 0;
			bool	bDataIsDrawn = false;
			int		k = 0;
			for (int i=0; i<c_iNumberOfColumns; i++)
			{
				// Each column starts at 0.1 rather than 0, so a height is reported even when a
				// column gets no row.
				float	fCurHeight = 0.1f;	// 0.0f will lead to drawing out of bounds in case empty column found!!!
				bool	bColumnIsFull = false;

				while (!bColumnIsFull)
				{
					if ((arrDataElements != null) && (k < arrDataElements.GetLength (0)))
					{
						DataElement	item = arrDataElements [k];
						// While under the target, rows are added until one no longer fits the page
						// height.
						if ((fCurHeight + item.Rectangle.Height) <= fBlockMinHeight)
						{
							if ((fCurHeight + item.Rectangle.Height) <= parentBlocksSize.Height)
							{
								fCurHeight += (float)(item.Rectangle.Height);
								k++;
								bDataIsDrawn = true;
							}
							else
							{
								bColumnIsFull = true;
							}
						}
						else
						{
							// The row that crosses the target is still taken if it fits the page,
							// and then the column is closed.
							if ((fCurHeight + item.Rectangle.Height) <= parentBlocksSize.Height)
							{
								fCurHeight += (float)(item.Rectangle.Height);
								k++;
								bDataIsDrawn = true;
							}

							bColumnIsFull = true;
						}
					}
					else	// no data found
						bColumnIsFull = true;
				}

				if (fMaxHeight < fCurHeight)
				{
					// Height is kept only once a row has been placed, so an empty table yields
					// height 0.
					if (bDataIsDrawn)
						fMaxHeight = fCurHeight;

				}
			}

			// check whether all data still is not drawn
			if ((arrDataElements != null) && (arrDataElements.GetLength(0) > 0)
				&& !(bDataIsDrawn))
			{
				bOutOfDrawingArea = true;
				myRect.Height = 0f;
			}
			else
			{
				myRect.Height = fMaxHeight;
			}

			return myRect;
		}

		/// <summary>
		/// Measures every remaining main-table row by stacking all child heights, in a column-wide
		/// region.
		/// </summary>
		private DataElement[] getAvailableData (ref Graphics gr, RectangleF parentBlock)
		{
			DataElement[]		result = null;

			DataElement		item;
			int				iCurrentIndex = 0;
			ArrayList		lstRes = new ArrayList ();

			// Do not increase color usage
			this.StartSizeCalculation ();

			// save table data index
			Hashtable	hstBack = new Hashtable ();
			// The search walks the index forward; the saved copy is put back afterward so
			// measuring does not move the print position.
			hstBack = (Hashtable)m_hstTemporaryDataElementIndex.Clone ();


			// initialize search data
			if (!isDataElementIndexExists (m_mainTable))
				initDataElementIndex (m_mainTable);

			searchNextDataElement (m_mainTable);
			while (isDataElementIndexExists (m_mainTable))
			{
				// get data element
				getCurrentDataElementIndex (m_mainTable, out iCurrentIndex);
				
				float	fHeight = 0f;
				for (int i=0; i<m_Childs.Count; i++)
				{
					RectangleF	currentParentRect = parentBlock;
					currentParentRect.Y = currentParentRect.Y + fHeight;
					currentParentRect.Height = currentParentRect.Height-fHeight;

					clsBlockBase block = (clsBlockBase)(m_Childs [i]);
					if (block != null)
					{
						if (m_DataSet != null)
							block.InitDataSet (ref m_DataSet);

						// prepare size of item
						this.StartSizeCalculation ();
						bool	bOOFA = false;
						RectangleF	rectChild = block.GetDrawingSize (ref gr, currentParentRect, false, out bOOFA);
						this.StopSizeCalculation ();

						// Adds the child height plus any gap between its top and the space it was
						// offered.
						fHeight = fHeight + rectChild.Height + rectChild.Y - currentParentRect.Y;
					}
				}

				RectangleF	rectLocal = new RectangleF (0, 0, parentBlock.Width, fHeight);
				item.Index		=	iCurrentIndex;
				item.Rectangle	=	rectLocal;
				lstRes.Add (item);
				
				//get next data element
				setNextDataElementIndex (m_mainTable);
				searchNextDataElement (m_mainTable);
			}

			result = (DataElement[])lstRes.ToArray (typeof (DataElement));

			// restore table data index
			m_hstTemporaryDataElementIndex = (Hashtable)hstBack.Clone ();

			// Do decrease color usage
			this.StopSizeCalculation ();

			return result;
		}

		/// <summary>
		/// Sizes the block, draws border and background, fills the columns with rows, then records
		/// the next unprinted row.
		/// </summary>
		private void doDraw (ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			DataElement[]	arrDataElements			= null;

			this.StartSizeCalculation ();

			rectDrawRegion.X		+= offset.X;
			rectDrawRegion.Y		+= offset.Y;
			// Width and height shrink by the same amount the origin moved, keeping the right and
			// bottom edges in place.
			rectDrawRegion.Height	= rectDrawRegion.Height-offset.Y;
			rectDrawRegion.Width	= rectDrawRegion.Width-offset.X;

			// Retrieve actual height&width calculations
			RectangleF myRect = GetDrawingSize (ref gr, rectDrawRegion, false, out bool bNextPageRequired);
			this.StopSizeCalculation ();

			// Restore background and border
			doDrawBorder (ref gr, myRect, rectDrawRegion);

			float	fSeparatorWidth = getColumnSeparatorWidth(myRect.Width);
			// Column width calculation according to available width
			myRect.Width = (myRect.Width - ((c_iNumberOfColumns-1)*fSeparatorWidth)) / c_iNumberOfColumns;


			if ((m_DataSet != null) && (m_DataSet.Tables.Contains(m_mainTable)))
			{
				arrDataElements = getAvailableData (ref gr, myRect);
			}


			int	k = 0;

			// draw each column
			for (int i=0; i<c_iNumberOfColumns; i++)
			{
				// Each column after the first is shifted by its width plus the separator
				// width.
				RectangleF		myColumnRect = new RectangleF (myRect.X+i*(myRect.Width+fSeparatorWidth),
																myRect.Y, myRect.Width, 0);

				bool			bColumnIsFull = false;
				while (!bColumnIsFull)
				{
					if ((arrDataElements != null) && (k < arrDataElements.GetLength(0)))
					{
						DataElement item = arrDataElements[k];
						// Unlike sizing, drawing fills a column up to the full block height, not
						// up to the balancing target.
						if ((myColumnRect.Y+item.Rectangle.Height) <= (myRect.Y+myRect.Height))
						{
							myColumnRect.Height = item.Rectangle.Height;
							drawChild (ref gr, item.Index, myColumnRect);

							myColumnRect.Y		+= (float)(item.Rectangle.Height);

							k++;
						}
						else
						{
							bColumnIsFull = true;
						}
					}
					else
					{
						bColumnIsFull = true;
					}
				}

				if (i < c_iNumberOfColumns-1)
				{
					//draw vertical lines
					float		x1	= myColumnRect.Right+fSeparatorWidth/2;
					float		y1	= myRect.Top+c_iLineVerticalOffset;
					float		x2	= x1;
					float		y2	= myRect.Bottom;
					using (Pen	myPen = new Pen(Color.FromKnownColor (KnownColor.Gray)))
					{
						gr.DrawLine (myPen, x1, y1, x2, y2);
					}
				}
			}
			

			//Very important dorp out all unclosed databl
			if ((arrDataElements != null) && (k < arrDataElements.GetLength(0)))
			{
				m_bNextPageRequired = true;
				// If that row cannot be selected, the index is rebuilt and set again.
				if (!setDataElementIndex (m_mainTable, arrDataElements[k].Index))
				{
					// for correct realization with different printers need recalculation with the new position
					initDataElementIndex (m_mainTable);
					setDataElementIndex (m_mainTable, arrDataElements[k].Index);
				}
			}
			else
			{
				// All rows printed: the index is dropped so no further page is asked for.
				removeDataElementIndex (m_mainTable);
				m_bNextPageRequired = false;
			}
		}

		/// <summary>
		/// Draws all children for one row, one below the other inside the given region.
		/// </summary>
		private void drawChild (ref Graphics gr, int iDataElementIndex, RectangleF rectDrawRegion)
		{
			PointF	offset = new PointF (0,0);

			for (int i=0; i<m_Childs.Count; i++)
			{
				clsBlockBase block = (clsBlockBase)(m_Childs [i]);

				// reset to data element index
				if (!setDataElementIndex (m_mainTable, iDataElementIndex))
				{
					// for correct realization with different printers need recalculation with the new position
					initDataElementIndex (m_mainTable);
					setDataElementIndex (m_mainTable, iDataElementIndex);
				}


				// prepare size of item
				this.StartSizeCalculation ();
				RectangleF rectChild = block.GetDrawingSize (ref gr, rectDrawRegion, false, out bool bOOFA);
				rectChild.Height = rectChild.Height + rectChild.Y - rectDrawRegion.Y;
				this.StopSizeCalculation ();

				// draw child block				
				this.StartSizeCalculation ();
				block.DrawBlock (ref gr, rectChild, offset);
				this.StopSizeCalculation ();

				// The next child is offset downward by the height this child used.
				offset.Y = offset.Y + rectChild.Height;
			}
		}

		public override enumBlockType Type
		{
			get
			{
				return enumBlockType.TwoColumnGroupPanel;
			}
		}
	}
}
