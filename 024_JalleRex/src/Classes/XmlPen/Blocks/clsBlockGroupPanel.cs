using System;
using System.Collections;
using System.Xml;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Summary description for clsBlockGroupPanel.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsBlockGroupPanel : clsBlockBase
	{
		/// <summary>
		/// Set after a page's drawing when rows or a nested panel remain; IsNextPageAvailable
		/// reports it to the caller so another page is requested.
		/// </summary>
		private bool m_bNextPageRequired = false;
		/// <summary>
		/// Carries a data-consistent break from one page to the next; doDraw copies it in at the
		/// start and clears it once the rows have been drawn.
		/// </summary>
		private bool m_bCurrentConsistentBreak = false;
		/// <summary>
		/// Set when a child reports further pages; together with m_bNextPageRequired it suppresses
		/// non-group children at the top of a continued page.
		/// </summary>
		private bool m_bContinueDrawing = false;

		// parameters from xml
		private string m_parentRef = "";
		private string m_foreignKey = "";
		protected bool m_bRepeatOnNextPage = true;
		protected bool m_bRepeateDataOnce = false;
		protected bool m_bInsertPageBreak = false;
		protected bool m_bRepeateDataCompleted = false;
		private string m_mainTable = "";

		/// <summary>
		/// Group panel that repeats its children once per row of the main table and continues
		/// across pages until the rows run out.
		/// </summary>
		public clsBlockGroupPanel()
		{
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Reads the GroupData parameters; without a GroupData node every flag keeps its field
		/// default and no main table is bound.
		/// </summary>
		public override bool Initialize(System.Xml.XmlNode xmlBlockDef)
		{
			bool bRet = base.Initialize (xmlBlockDef);

			XmlNode xmlDataNode = clsXml.GetNode("Parameters/GroupData", xmlBlockDef);
			if (xmlDataNode != null)
			{
				m_parentRef = clsXml.GetAttribute(xmlDataNode, "parentRef", "");
				m_mainTable = clsXml.GetAttribute(xmlDataNode, "mainTable", "");
				if (m_mainTable != String.Empty)
					initDataElementIndex(m_mainTable);

				m_foreignKey = clsXml.GetAttribute(xmlDataNode, "foreignKey", "");
			
				// Two ways to set parameter to print data once
				// 1) repeateForNextPage -> if this parameter is false the data of the main table is not printed on the next page again (the first element was printed on the curr page already)
				string repeat = clsXml.GetAttribute(xmlDataNode, "repeateForNextPage", "");

				// 2) repeateOnce -> if this parameter is true the data of the main table is printed only once, for the other pages this node will be removed
				//		   so the rowCount of the main table is 0 and the first element in the node will be printed only once
				string repeateOnce = clsXml.GetAttribute(xmlDataNode, "repeateOnce", "");
				// Called only when a GroupData node exists; otherwise the field defaults apply
				// (repeat on next page, not once).
				processRepeat(repeat, repeateOnce);

				// Insert a page breakt at the end of the page
				string insertPageBreak = clsXml.GetAttribute(xmlDataNode, "insertPageBreak", "");
				processInsertPageBreak(insertPageBreak);
			}

			return bRet;
		}

		/// <summary>
		/// Measures the panel without drawing it, walking the rows the way doDraw would; the row
		/// cursor is saved first and restored at the end so measuring never moves it.
		/// </summary>
		public override RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			// Measure the size of just my panel first ...
			bOutOfDrawingArea = false;

			StartSizeCalculation();
			RectangleF rectLabel = base.GetDrawingSize(ref gr, childBlocksSize, bClippedByParent, out bOutOfDrawingArea);
			StopSizeCalculation();

			// ... then calculate the size of my inner rectangle.
			StartSizeCalculation();

			// Snapshot of the row cursors; the row walk below advances them, and they are put back
			// after the catch so a later DrawBlock starts from the same row.
			Hashtable temporaryData = (System.Collections.Hashtable)m_hstTemporaryDataElementIndex.Clone();

			// Shrink the child area by how far the panel's own rectangle sits inside it, e.g. an
			// area at Y 10 with the label at Y 25 loses 15 of height.
			childBlocksSize.Height = childBlocksSize.Height - (rectLabel.Y - childBlocksSize.Y);
			childBlocksSize.Width  = childBlocksSize.Width  - (rectLabel.X - childBlocksSize.X);

			bOutOfDrawingArea = false;

			try
			{
				// Fix the width and height of my child blocks
				executeAlign(childBlocksSize);

				// Try to draw all my child blocks and check if the intended result fits into the drawing area 
				PointF ptOffset = new PointF(0,0);

				if (m_DataSet != null && m_DataSet.Tables.Contains(m_mainTable))
				{
					bool bRepeat = m_bRepeatOnNextPage;
					int nIteration = 0;

					// get first element
					if (isDataElementIndexExists(m_mainTable) == false)
						initDataElementIndex(m_mainTable);

					searchNextDataElement(m_mainTable);

					bool bInitializeCurrentRow = true;
					bool bDatarefUsed = false;
					// Once a repeat-once panel has printed for the current parent row it measures
					// as zero height.
					if (isRepeateDataOnceCompleted() == false)
					{
						while (isDataElementIndexExists(m_mainTable))
						{
							bool bOutOfSpace = false;
							float fys = ptOffset.Y;
							for (int i = 0;i < m_Childs.Count;i++)
							{
								RectangleF rctTempRectangle = childBlocksSize;
								rctTempRectangle.Y = rctTempRectangle.Y + fys;
								rctTempRectangle.Height = rctTempRectangle.Height - fys;

								clsBlockBase blockRef = (clsBlockBase)m_Childs[i];
								if (blockRef != null)
								{
									bool bDrawChild = true;
									// don't draw any textfield in a new group if a row is too big for the drawing area, 
									// because the rows doesn't fit a second time
									if (m_bNextPageRequired == true && m_bContinueDrawing == true && blockRef.Type != enumBlockType.GroupPanel && !m_bCurrentConsistentBreak && !bRepeat)
										bDrawChild = false;

									if (bDrawChild)
									{
										if (m_DataSet != null)
											blockRef.InitDataSet(ref m_DataSet);

										blockRef.ProcessAsFirstElement(m_mainTable, bInitializeCurrentRow);

										StartSizeCalculation();
										RectangleF rectSubBlockDrawAreaDist = blockRef.GetDrawingSize(ref gr, rctTempRectangle, bClippedByParent, out bOutOfDrawingArea);
										StopSizeCalculation();

										if (bOutOfDrawingArea == true)
										{
											// error message -> block 
											break;
										}
										else
										{
											// Advance by the child's bottom edge relative to the
											// area top, so a child's own Y offset adds to the row
											// height.
											fys = fys + rectSubBlockDrawAreaDist.Height + rectSubBlockDrawAreaDist.Y - rctTempRectangle.Y;

											// check used datarefs - take next data element if a dataref was used
											Hashtable usedDataRefs = null;
											if (blockRef.GetUsedDataRefs(out usedDataRefs))
											{
												// Each reference into the main table consumes one
												// row, so the cursor moves that many rows and skips
												// the usual single step below.
												int count = getDataAccessCount(usedDataRefs);
												if (count > 0)
												{
													bDatarefUsed = true;
													for (int iCounter = 0;iCounter < count;iCounter++)
													{
														// don't go further if an error during setting next dataelement
														setNextDataElementIndex(m_mainTable);
														searchNextDataElement(m_mainTable);
														if (isDataElementIndexExists(m_mainTable) == false)
															break;
													}
													bOutOfSpace = true;
												}
												else
													bDatarefUsed = false;
											}

											// no more data available
											if (isDataElementIndexExists(m_mainTable) == false)
												break;
										}
									}
								}
							}
							if (bOutOfDrawingArea == false)
							{
								ptOffset.Y = fys;
								if (bOutOfSpace == false)
								{
									setNextDataElementIndex(m_mainTable);
									searchNextDataElement(m_mainTable);
								}
							}

							// don't draw more rows if the first element is already printed
							// get out
							if (m_bInsertPageBreak == true && isDataElementIndexExists(m_mainTable) == true)
							{
								fys = childBlocksSize.Height;
								break;
							}

							if (fys > childBlocksSize.Height || bOutOfDrawingArea == true)
							{
								bOutOfDrawingArea = false;
								// A data row that does not fit even on the first pass counts as
								// out of area; later overflow just ends the page.
								if (nIteration == 0 && bDatarefUsed)
								{
									// error message -> block has not enough space for groupdata
									bOutOfDrawingArea = true;
								}
								break;
							}
							else
							{
								// set next drawing area -> next group
								bRepeat = true;
								nIteration++;
							}
						}
					}
					else
					{
						rectLabel = childBlocksSize;
						rectLabel.Height = 0;
						bOutOfDrawingArea = false;
					}
				}
				else
				{

					// print element one time
					float fys = ptOffset.Y;

					bOutOfDrawingArea = false;

					for (int i = 0;i < m_Childs.Count;i++)
					{
						clsBlockBase blockRef = (clsBlockBase)m_Childs[i];
						if (blockRef != null)
						{
							if (m_DataSet != null)
								blockRef.InitDataSet(ref m_DataSet);

							RectangleF rectSubBlockDrawAreaDist = blockRef.GetDrawingSize(ref gr, childBlocksSize,
								false,
								out bOutOfDrawingArea);

							fys = fys + rectSubBlockDrawAreaDist.Height + rectSubBlockDrawAreaDist.Y - childBlocksSize.Y;
                            
						}
					}
					if (fys > childBlocksSize.Height)
					{
						bOutOfDrawingArea = true;
					}
					else
					{
						ptOffset.Y = fys;
					}
				}

				// Adds 0.1 so autosized height is never exactly zero; a panel with zero height is
				// still raised to 0.1 below.
				float fyOffset = ptOffset.Y + 0.1f;
				if (m_AutosizeY == true)
				{
					rectLabel.Height = fyOffset;
				}

				if (rectLabel.Height == 0)
				{
					rectLabel.Height = 0.1f;
				}
			}
			catch { }

			// Restore the snapshot so the measurement leaves the row cursors unchanged.
			m_hstTemporaryDataElementIndex = (System.Collections.Hashtable)temporaryData.Clone();
			StopSizeCalculation();
			return rectLabel;
		}

		/// <summary>
		/// Registers the main table with its parent reference and foreign key so the rows can be
		/// limited to the current parent row.
		/// </summary>
		public override bool InitDataSet(ref System.Data.DataSet ds)
		{
			bool bRet = base.InitDataSet (ref ds);

			if (m_mainTable != string.Empty)
			{
				TableRelation rel = new TableRelation();
				rel.TableName = m_mainTable;
				rel.ParentRef = this.m_parentRef;
				rel.ForeignKey = this.m_foreignKey;
				addTableRelation(rel);
			}

			return bRet;
		}

		public override bool GetDataSet(out System.Data.DataSet dsFull, out System.Data.DataSet dsCurrentCustomized)
		{
			// Both outputs are one copy of the panel's data set, with all of its rows.
			dsFull = (m_DataSet != null) ? m_DataSet.Copy() : null;
			dsCurrentCustomized = dsFull;
			return true;
		}

		public override void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			doDraw(ref gr, rectDrawRegion, offset);	
		}

		/// <summary>
		/// True while this panel still has rows to continue on another page, in addition to what
		/// the base reports.
		/// </summary>
		public override bool IsNextPageAvailable()
		{
			bool bRet = base.IsNextPageAvailable ();
			bRet |= this.m_bNextPageRequired;
			return bRet;
		}

		public override bool IsContainer()
		{
			return true;
		}

		/// <summary>
		/// Key for per-row state, built from the runtime type and block name, so two group panels
		/// with the same name share it.
		/// </summary>
		private string getUserDataId()
		{
			string id = this.GetType().ToString() + "." + this.m_sName;
			return id;
		}

		/// <summary>
		/// True only for repeat-once panels whose stored parent row equals the current parent row;
		/// false if there is no parent index.
		/// </summary>
		private bool isRepeateDataOnceCompleted()
		{
			bool bRepeateOnceCompleted = false;
			if (m_bRepeateDataOnce == true)
			{
				// get completed state from user data
				object compRow = getUserData(this.getUserDataId());
				int currentRow = -1;
				if (getCurrentDataElementIndex(m_parentRef, out currentRow))
				{
					if (compRow != null && (int)compRow == currentRow)
						bRepeateOnceCompleted = true;
				}
			}
			return bRepeateOnceCompleted;
		}

		private void setRepeateDataOnceCompleted()
		{
			if (m_bRepeateDataOnce == true)
			{
				// set completed state to user data
				int currentRow = -1;
				if (getCurrentDataElementIndex(m_parentRef, out currentRow))
					setUserData(this.getUserDataId(), currentRow);
			}
		}

		/// <summary>
		/// do the drawing
		/// </summary>
		private bool doDraw(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			// Always returned false; callers cannot learn of overflow from the result.
			bool bOut = false; 

			RectangleF rectDrawArea = rectDrawRegion;
			rectDrawArea.X      += offset.X;
			rectDrawArea.Y      += offset.Y;

			rectDrawArea.Height -= offset.Y;
			rectDrawArea.Width  -= offset.X;

			bool bOutOfDrawingArea = false;
			RectangleF paddingRect = this.GetDrawingSize(ref gr, rectDrawArea, false, out bOutOfDrawingArea);

			// Clip the panel rectangle so its border never extends past the bottom of the draw
			// region.
			if (paddingRect.Y + paddingRect.Height > rectDrawRegion.Y + rectDrawRegion.Height)
				paddingRect.Height = rectDrawRegion.Height + rectDrawRegion.Y - paddingRect.Y;
			// Draw the border of my rectangle first.
			doDrawBorder(ref gr, paddingRect, rectDrawRegion);

			offset = PointF.Empty;

			bool bSleep = false;
			// Passed as doDrawChilds' bRepeat argument; true from the second loop pass onward so
			// non-group children are not suppressed.
			bool bFirstIteration = m_bRepeatOnNextPage;
			bool bConsistentBreak = m_bCurrentConsistentBreak;

			if (isRepeateDataOnceCompleted() == false)
			{
                // get first element
				if (isDataElementIndexExists(m_mainTable) == false)
					initDataElementIndex(m_mainTable);

				searchNextDataElement(m_mainTable);

				// this temp var is set to true after doDrawChilds is called and the next line 
				// will be printed. if a page break is required the current line stayed in state
				// bTakeNextDataElement = false
				bool bNextLine = true;
				bool bTakeNextDataElement = false;
				bool bNextPageRequired = false;

				while (bSleep == false)
				{
					if (m_DataSet != null && m_DataSet.Tables.Contains(m_mainTable) == true)
					{
						if (isDataElementIndexExists(m_mainTable))
						{
							// The last two arguments are swapped against the parameter names:
							// bNextLine arrives as bFirstIteration.
							doDrawChilds(ref gr, paddingRect, ref offset, ref bNextPageRequired, bFirstIteration, ref bConsistentBreak, ref bTakeNextDataElement, bNextLine);

							// Insert a page break at the end of a page => create a new group panel.
							if (bNextPageRequired == false && m_bInsertPageBreak == true && isDataElementIndexExists(m_mainTable) == true && isLastFoundDataElement(m_mainTable) == false)
							{
								bNextPageRequired = true;
								bConsistentBreak = true;
							}
						}
						bFirstIteration = true;
						if (isLastFoundDataElement(m_mainTable) == true || bNextPageRequired == true)
							bSleep = true;
						else
							bSleep = false;

						// Repeat-once panels draw a single row per parent row and record it as
						// completed unless a page break interrupted it.
						if (m_bRepeateDataOnce == true && bNextPageRequired == false)
						{
							setRepeateDataOnceCompleted();
							bSleep = true;
						}
					}
					else // if there is no dataset provided, just draw the elements once
					{
						bSleep = true;
						doDrawChilds(ref gr, paddingRect, ref offset, ref bNextPageRequired, bFirstIteration, ref bConsistentBreak, ref bTakeNextDataElement, bNextLine);
					}

					bNextLine = false;
				}

				m_bCurrentConsistentBreak = false;

				bool bNextItemAvailable = false;

				if (m_DataSet != null && m_DataSet.Tables.Contains(m_mainTable) == true)
				{
					if (isLastFoundDataElement(m_mainTable) && bNextPageRequired == false)
						bNextItemAvailable = false;
					else
						bNextItemAvailable = true;
				}

				// All rows done: reset the cursor so the next use starts at the first row, except
				// for repeat-once panels, which keep theirs.
				if (bNextItemAvailable == false)
				{
					m_bNextPageRequired = false;
					if (m_bRepeateDataOnce == false)
						initDataElementIndex(m_mainTable);
				}
				else
				{
					m_bNextPageRequired = true;
					m_bCurrentConsistentBreak = bConsistentBreak;
					// The row finished on this page is skipped so the next page starts with the
					// following row.
					if (bTakeNextDataElement)
					{
						// get next element
						setNextDataElementIndex(m_mainTable);
					}
				}

				// Now draw the border of my rectangle.
				doDrawBorder(ref gr, paddingRect, rectDrawRegion);
			}
			return bOut;
		}

		/// <summary>
		/// Draws the children for one row until one no longer fits; reports through the ref flags
		/// whether a new page is needed and whether the cursor should advance next time.
		/// </summary>
		private void doDrawChilds(ref Graphics gr, RectangleF pos, ref PointF offset, ref bool bNextPageRequired, bool bRepeat, ref bool bConsistentBreak, ref bool bTakeNextDataElement, bool bFirstIteration)
		{
			bool bOut = false;
			bNextPageRequired = false;
			// if a consistent break was detected in the previous line set break variable once - means only set one time
			bool bForceDrawOutOfPage = bConsistentBreak;
			bConsistentBreak = false;

			bool bBreakDetected = false;
			bool bForceNextElement = false;
	
			if (bTakeNextDataElement)
			{
				setNextDataElementIndex(m_mainTable);
				searchNextDataElement(m_mainTable);
			}

			// group panel should be printed as a whole, so try to print all childs...
			for (int i = 0; i < m_Childs.Count;i++)
			{
				clsBlockBase block = (clsBlockBase)m_Childs[i];
				if (block != null)
				{
					// avoid that a new groupdata will be printed if a page break is required and 
					// there is no force break (bForceDrawOutOfPage is false)
					// -> means don't print any textfield at the beginning of a new page,
					//    print only groupdata to show the rest of recordlist
					bool bDrawChild = true;
					if (m_bNextPageRequired == true && m_bContinueDrawing == true && block.Type != enumBlockType.GroupPanel && !bForceDrawOutOfPage && !bRepeat)
						bDrawChild = false;

					if (bDrawChild)
					{
						block.InitDataSet(ref m_DataSet);

						RectangleF r = pos;
						r.Y = r.Y + offset.Y;
						r.Height = r.Height - offset.Y;

						// Nothing left of the area: break consistently so the whole row moves to
						// the next page.
						if (r.Height < 0)
						{
							bNextPageRequired = true;
							bConsistentBreak = true;
							break;
						}

						block.ProcessAsFirstElement(m_mainTable, bFirstIteration);

						StartSizeCalculation();
						RectangleF rectNeededSpace = block.GetDrawingSize(ref gr, r, false, out bOut);
						StopSizeCalculation();

						if (bOut || rectNeededSpace.Width < 0 || rectNeededSpace.Height < 0)
						{
							bNextPageRequired = true;
							bConsistentBreak = true;
							break;
						}

						// Over the bottom by more than the 0.1 tolerance: only a nested group
						// panel is still drawn (and continues itself); other children wait for the
						// next page.
						if (rectNeededSpace.Height + rectNeededSpace.Y - pos.Y > pos.Height + 0.1f)
						{
							rectNeededSpace.Height = pos.Height;
							bNextPageRequired = true;
						}

						// if the bNextPageRequired is set to true the child element was too big for the drawing area
						// or a consistent break was set from a subelement
						// if a consistent break is required, try to find a new page until the data consistency will be keept or
						// print as much data as possible
						if (bNextPageRequired == false || block.Type == enumBlockType.GroupPanel)
						{
							block.ProcessAsFirstElement(m_mainTable, bFirstIteration);
							block.DrawBlock(ref gr, r, new PointF(0,0));
							offset.Y = offset.Y + rectNeededSpace.Height + (rectNeededSpace.Y - r.Y);

							// A nested panel that continues on another page ends this row; this
							// panel then also needs a next page and later suppresses plain
							// children.
							if (block.IsNextPageAvailable() == true)
							{
								bNextPageRequired = true;
								m_bContinueDrawing = true;
								bConsistentBreak = false;
								break;
							}
							else
							{
								Hashtable usedDataRefs = null;
								if (block.GetUsedDataRefs(out usedDataRefs))
								{
									int count = getDataAccessCount(usedDataRefs);
									if (count > 0)
									{
										bBreakDetected = true;
										searchNextDataElement(m_mainTable);
									}
									if (isDataElementIndexExists(m_mainTable) == false)
									{
										bNextPageRequired = false;
										m_bContinueDrawing = false;
										bConsistentBreak = false;
										break;
									}
								}
							}

						}
						else
						{
							// A plain child that did not fit: end the row and move it whole onto
							// the next page.
							bConsistentBreak = true;

							// if data consistent breakwas detected and no dataref element is found,
							// the child block couldn't be shared onto sevral pages,
							// so the block is too big for the area
							// draw it on several pages - default behaviour 
							Hashtable usedDataRefs = null;
							if (block.GetUsedDataRefs(out usedDataRefs))
							{
								int count = getDataAccessCount(usedDataRefs);
								if (count > 0)
								{
									// if a dataref block was found do a data consistent break
									bForceNextElement = true;
								}
							}

							break;
						}
					}
		
					bFirstIteration = false;				
				}
			}

			bTakeNextDataElement = false;
			// this temp var is set to true after doDrawChilds is called and the next line 
			// will be printed. if a page break is required the current line stayed in state
			// bTakeNextDataElement = false
			if (bNextPageRequired == false && isDataElementIndexExists(m_mainTable) == true && bBreakDetected == false)
				bTakeNextDataElement = true;

			if (bNextPageRequired == true)
			{
				if (bForceNextElement == true)
					bTakeNextDataElement = true;
			}


		}

		/// <summary>
		/// Missing or invalid values leave the defaults, true and false, because XmlConvert throws
		/// and the exception is swallowed.
		/// </summary>
		protected virtual void processRepeat(string repeat, string repeateOnce)
		{
			// Two ways to set parameter to print data once
			// 1) repeat -> if this parameter is false the data of the main table is not printed on the next page again (the first element was printed on the curr page already)
			m_bRepeatOnNextPage = true;

			// 2) repeateOnce -> if this parameter is true the data of the main table is printed only once, for the other pages this node will be removed
			//		   so the rowCount of the main table is 0 and the first element in the node will be printed only once
			m_bRepeateDataOnce = false;

			try
			{
				m_bRepeatOnNextPage = XmlConvert.ToBoolean(repeat);
			}
			catch { }
			try
			{
				m_bRepeateDataOnce  = XmlConvert.ToBoolean(repeateOnce);
			}
			catch { }

		}

		protected virtual void processInsertPageBreak(string insertPageBreak)
		{
			m_bInsertPageBreak  = false;
			try
			{
				m_bInsertPageBreak  = XmlConvert.ToBoolean(insertPageBreak);
			}
			catch { }
		}

		/// <summary>
		/// Counts the used references that point into the main table; references that fail to parse
		/// or name another table are ignored.
		/// </summary>
		private int getDataAccessCount(Hashtable hstUsedData)
		{
			int count = 0;
			string tableName;
			string valRef;
			tableName = string.Empty;
			valRef = string.Empty;

			foreach (DictionaryEntry entry in hstUsedData)
			{
				string origValRef = (string)entry.Value;
				string buffer = origValRef;
				bool bRet = parseValRef(buffer, out tableName, out valRef);
				if (bRet == true && tableName == m_mainTable)
				{
				
					count++;
				}
			}
			return count;
		}

		public override enumBlockType Type
		{
			get
			{
				return enumBlockType.GroupPanel;
			}
		}
	}
}
