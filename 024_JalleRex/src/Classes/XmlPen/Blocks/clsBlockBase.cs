using System;

using System.Data;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Base block class from which all drawing or action blocks are inherited
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public abstract partial class clsBlockBase : IDisposable, IXmlPenBlock, IXmlPenData
	{
		#region constant declaration for specific block types

		/// <summary>
		/// type name of drawing block to draw a simple line
		/// </summary>
		public const string c_sBlockTypeLine = "Line";

		/// <summary>
		/// type name of drawing block to draw a picture
		/// </summary>
		public const string c_sBlockTypePicture = "Picture";

		/// <summary>
		/// type name of drawing block to draw a variable picture
		/// </summary>
		public const string c_sBlockTypePictureVariable = "PictureVariable";

		/// <summary>
		/// type name of drawing block to draw a text label
		/// </summary>
		public const string c_sBlockTypeTextLabel = "TextLabel";

		/// <summary>
		/// type name of drawing block to draw a variable text
		/// </summary>
		public const string c_sBlockTypeTextVariable = "TextVariable";

		/// <summary>
		/// type name of drawing block to draw a panel that is able to contain elementar object blocks
		/// </summary>
		public const string c_sBlockTypePanel = "Panel";

		/// <summary>
		/// type name of drawing block to draw a group panel that is able to contain other panels or object blocks
		/// </summary>
		public const string c_sBlockTypeGroupPanel = "GroupPanel";

		/// <summary>
		/// type name of drawing block to draw a group panel that is able to contain other panels or object blocks
		/// </summary>
		public const string c_sBlockTypeTwoColumnGroupPanel = "TwoColumnGroupPanel";

		/// <summary>
		/// type name of drawing block to draw a floating panel that is able to contain other panels or object blocks
		/// </summary>
		public const string c_sBlockFloatingPanel = "FloatingPanel";

		/// <summary>
		/// type name of drawing block to draw a panel that is able to contain elementar object blocks and user can make calculation on data elements 
		/// </summary>
		public const string c_sBlockTypeUserDefined = "UserDefined";

		#endregion

		#region string constants used in parsing the XML block definition
		
		/// <summary>
		/// String const. for left alignment
		/// </summary>
		private const string c_AlignLeft = "Left";

		/// <summary>
		/// String const. for right alignment
		/// </summary>
		private const string c_AlignRight = "Right";

		/// <summary>
		/// String const. for center alignment
		/// </summary>
		private const string c_AlignCenter = "Center";
	
		#endregion

		#region static constants declaration

		/// <summary>
		/// String const. - name of labels table, which is used by GetDrawingPosition and DrawBlock method
		/// </summary>
		private const string c_strTableNameLabels = "Labels::";

		/// <summary>
		/// String const. - suffix of data element discriptor to define the identifier of used relation
		/// </summary>
		private const string c_strTableRelationName = "_Relation";

		/// <summary>
		/// String const. - suffix of data element discriptor to define that the element is grouped by indicator in other table (see suffix TableStartPositionFlagSuffix)
		/// </summary>
		private const string c_strTableStartPositionFlagSuffix = "_StartPosition";

		#endregion

		#region protected members holding block positioning, style and child blocks

		/// <summary>
		/// Block position in percent ot defined drawing context
		/// </summary>
		protected RectangleF					m_Position;

		/// <summary>
		/// Child blocks, which are drawn and manipulated together with this block
		/// </summary>
		protected ArrayList						m_Childs = null;

		/// <summary>
		/// Name of the block used for looking up specific blocks from an block hierarchie
		/// </summary>
		protected string						m_sName = "";

		/// <summary>
		/// Used ValReferece is created in block variable. It is held in order to be able to register all used refernces in parent block.
		/// </summary>
		protected string						m_sValRef = "";

		/// <summary>
		/// If this flag is set the border is drawn over the parents clipped drawing region, otherwise the border is only drawn in actual drawingregion  
		/// </summary>
		protected bool							m_bBorderFillParent = false;

		/// <summary>
		/// Flag indicating the alignment of this block in its parent
		/// </summary>
		protected enumAlignType					m_Align = enumAlignType.Left;

		/// <summary>
		/// Flag indicating the alignment of text in this block
		/// </summary>
		protected enumAlignType					m_FontAlign = enumAlignType.Left;
		
		/// <summary>
		/// Flags indicating whether this block should autosize its drawing area to fit inits elements on x axis
		/// </summary>
		protected bool							m_AutosizeX = false;

		/// <summary>
		/// Flag indicating the scaling of this block
		/// </summary>
		protected float							m_ScalingFactor = 1.0F;

		/// <summary>
		/// Flags indicating whether this block should autosize its drawing area to fit inits elements on y axis
		/// </summary>
		protected bool							m_AutosizeY = false;

		/// <summary>
		/// Flag indicating whether this block should use the given position on x axis or use the calculated one
		/// </summary>
		protected bool							m_bUseFixedCoordinatesX = true;

		/// <summary>
		/// Flag indicating whether this block should use the given position on y axis or use the calculated one
		/// </summary>
		protected bool							m_bUseFixedCoordinatesY = true;

		/// <summary>
		/// Flag indicating whether this block should use its given size on x axis or use the calculated one
		/// </summary>
		protected bool							m_bUseFixedCoordinatesDX = true;

		/// <summary>
		/// Flag indicating whether this block should use its given size on x axis or use the calculated one
		/// </summary>
		protected bool							m_bUseFixedCoordinatesDY = true;

		/// <summary>
		/// Thickness of eventually given block border
		/// </summary>
		protected float							m_BorderThickness = 0;

		/// <summary>
		/// Color of this block
		/// </summary>
		protected Color							m_Color = Color.White;

		/// <summary>
		/// Border color of this block
		/// </summary>
		protected Color							m_BorderColor = Color.White;

		/// <summary>
		/// If this flag is set the text is wrapped if necessary
		/// </summary>
		protected bool							m_bWrapText = true;

		/// <summary>
		/// If this flag is set the text is drawn vertically
		/// </summary>
		protected bool							m_bVerticalText = false;

		/// <summary>
		/// If this flag is set, the text is scaled, if the width param of the block is smaller than needed
		/// </summary>
		protected bool							m_bScalableText = true;

		/// <summary>
		/// The Font object used to draw a text
		/// </summary>
		protected Font							m_Font = null;

		#endregion

		#region protected members holding data and helper references (set by static class clsPrintData)

		/// <summary>
		/// stores the referenced dataset of this block, reference is setted by call of InitDataSet method
		/// </summary>
		protected DataSet			m_DataSet = null;

		/// <summary>
		/// Temporary table index for example used for size calculation -> does not influence the table index properties of main hashtable in dataset
		/// </summary>
		protected Hashtable			m_hstTemporaryDataElementIndex = new Hashtable();

		/// <summary>
		/// Flag indicating that this block should use the next data element to draw its content. If following drawing operations should use the element too, use the static class clsPrintData
		/// </summary>
		protected bool				m_bUseNextDataElement = false;

		/// <summary>
		/// temporary hold the ValRef of the TableColumn, dataelement is requested
		/// </summary>
		protected string m_strUsedDataElementValRef = "";

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="T:JalleRex.Classes.XmlPen.Blocks.clsBlockBase"/> class.
		/// </summary>
		public clsBlockBase()
		{
			m_Childs = new ArrayList();
		}

		/// <summary>
		/// Perform necessary cleanup work in method Dispose to release allocated resources
		/// </summary>
		public void Dispose()
		{
			// clean up child blocks
			if(m_Childs != null)
			{
				// Removes from the end so the indexes of children not yet removed stay valid; each
				// removal also disposes the child.
				for(int i = m_Childs.Count - 1; i >= 0; i--)
				{
					RemoveChildBlock(i);
				}
			}

			m_Childs = null;

			// dispose created and assigned data
			m_DataSet = null;

			// The font is owned by this block and is disposed here; it is created in processFont.
			if(m_Font != null)
				m_Font.Dispose();

			m_Font = null;
		}

		/// <summary>
		/// Calculate drawing region, call method and if method returns false the parts of the block does not fit in defined parameters.
		/// </summary>
		/// <param name="gr">graphics context, which is used to outline width of texts and returned in order to perform matrix rotations</param>
		/// <param name="childBlocksSize">Rectangle defning the drawing Size, is used to calculate Units</param>
		/// <param name="bClippedByParent">used to force clipping around bounds of parent block -> used typically for panels defining a clippimng borders and floating panel with fixed parameters</param>
		/// <param name="bOutOfDrawingArea">True, if block should be filled on two pieces, one on left page one on right page</param>
		/// <returns>calculated rectangle region</returns>
		public virtual RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			bOutOfDrawingArea = false;

			// at first step perform calculation of aligns
			executeAlign(childBlocksSize);
			
			// than get the basic drawing region
			RectangleF rectDrawingSize = getDrawingRegion(childBlocksSize, false, true );

			// if this block is a contaier for other block, calculation for drawing
			RectangleF rectFinalDrawingSize = Rectangle.Empty;

			if(!IsContainer())
				rectFinalDrawingSize = getDrawingRegion(childBlocksSize, false, false);

			// For containers the final size starts empty and becomes the union of all child
			// rectangles; the block's own fixed extent is not part of that union.
			if(IsContainer())
			{
				// process child blocks
				for(int i = 0; i < m_Childs.Count; i++)
				{
					clsBlockBase child = (clsBlockBase)m_Childs[i];
					if(child != null)
					{
						// store DataSet in child, if this block holds the dataset
						// this is importand if child created from drawing element has no reference and is not derived from a container block. Such blocks must
						// update the DataSet element manipulated in this block.
						if(m_DataSet != null)
							child.InitDataSet(ref m_DataSet);

						// than calculate child size and merge the size in order to calculate the size of this block
						bool bChildOutOfDrawingArea = false;
						// Children are measured against this block's expanded region, not the
						// parent's, so child percentages are relative to this block.
						RectangleF rectChildSize = child.GetDrawingSize(ref gr, rectDrawingSize, false, out bChildOutOfDrawingArea);

						// The first child rectangle seeds the union, so an empty starting
						// rectangle at (0,0) does not pull the union to the origin.
						if(rectFinalDrawingSize.IsEmpty)
							rectFinalDrawingSize = rectChildSize;
						else
							rectFinalDrawingSize = RectangleF.Union(rectFinalDrawingSize, rectChildSize);
					}
				}
			}

			// if autosizing is used, than recalculate size
			if(m_AutosizeX)
			{
				// Relative width is stored back as a percentage of the parent, e.g. children
				// spanning 50 of a 200-wide parent store 25; a zero-width parent stores 0 to avoid
				// dividing by zero.
				if(!m_bUseFixedCoordinatesDX)
				{
					if(childBlocksSize.Width != 0)
						m_Position.Width = (rectFinalDrawingSize.Width / childBlocksSize.Width) * 100;
					else
						m_Position.Width = 0;
				}
				else
					m_Position.Width = rectFinalDrawingSize.Width;

				// This writes m_Position, so the measured size persists into later layout and
				// drawing calls.
				rectDrawingSize.Width = rectFinalDrawingSize.Width;
			}

			// if autosizing is used, than recalculate size
			if(m_AutosizeY)
			{
				if(!m_bUseFixedCoordinatesDY)
				{
					if(childBlocksSize.Height != 0)
						m_Position.Height = (rectFinalDrawingSize.Height / childBlocksSize.Height) * 100;
					else
						m_Position.Height = 0;
				}
				else
					m_Position.Height = rectFinalDrawingSize.Height;

				rectDrawingSize.Height = rectFinalDrawingSize.Height;
			}

			// check whether the drawing area ends in paper field and set paramer skip, if not
			bOutOfDrawingArea = false;
			// Only a block with a fixed height is reported as overflowing; an autosizing block is
			// expected to grow instead.
			if((rectDrawingSize.Height + rectDrawingSize.Top) > (childBlocksSize.Height + childBlocksSize.Top ))
			{
				// set result to true, if AutosizeY is not defined
				if(!m_AutosizeY)
					bOutOfDrawingArea = true;
			}

			// limit calculated drawing region to clipping reagions if used in panels or floating panels
			if(bClippedByParent)
			{
				// x start
				if(rectDrawingSize.Left < childBlocksSize.Left)
					rectDrawingSize.X = childBlocksSize.Left;

				// y start
				if(rectDrawingSize.Top < childBlocksSize.Top)
					rectDrawingSize.Y = childBlocksSize.Top;

				// width of clipping region
				if((rectDrawingSize.Width + rectDrawingSize.Left) > (childBlocksSize.Width + childBlocksSize.Left))
					rectDrawingSize.Width = childBlocksSize.Width - (rectDrawingSize.Left - childBlocksSize.Left);

				// height of clipping region
				if((rectDrawingSize.Height + rectDrawingSize.Top) > (childBlocksSize.Height + childBlocksSize.Top))
					rectDrawingSize.Height = childBlocksSize.Height - (rectDrawingSize.Top - childBlocksSize.Top);
			}

			return rectDrawingSize;
		}

		/// <summary>
		/// Draws the block.
		/// </summary>
		/// <param name="gr">graphics context to draw contents</param>
		/// <param name="rectDrawRegion">drawing region for this block and each child block</param>
		/// <param name="offset">offset added to corner X (using Left) and corner Y (using Top) element of drawing region</param>
		public virtual void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			// perfom drawing of one block
			doDrawBlock(ref gr, rectDrawRegion, offset);

			if(IsContainer())
			{
				// get the real drawing region if child blocks are a container and block provides a drawing region
				RectangleF rectChildDrawRegion = getDrawingRegion(rectDrawRegion, true , false);

				// process child blocks
				for(int i = 0; i < m_Childs.Count; i++)
				{
					clsBlockBase child = (clsBlockBase)m_Childs[i];
					if(child != null)
					{
						// store dataset in child, if this block holds the dataset
						if(m_DataSet != null)
							child.InitDataSet(ref m_DataSet);

						// than draw ist and manipulate the drawing region variable
						child.DrawBlock(ref gr, rectChildDrawRegion, offset);
					}
				}
			}
		}

		/// <summary>
		/// Initializes the block from xml node „BlockDef“.
		/// </summary>
		/// <param name="xmlBlockDef">xml node „BlockDef“</param>
		/// <returns>success flag</returns>
		public virtual bool Initialize(XmlNode xmlBlockDef)
		{
			bool bRetVal = false;

			// get name of the block
			this.m_sName = clsXml.GetAttribute( xmlBlockDef, "name", "");

			// store all used ValRef inside of block variables. This is necessary in order to be able to register all used refernces in parent block.
			this.m_sValRef = clsXml.GetAttribute( xmlBlockDef, "valRef", "");

			// next get parameters node
			System.Xml.XmlNode nodeParameters = clsXml.GetNode("Parameters", xmlBlockDef );

			// Without a Parameters node the block keeps its defaults and Initialize reports
			// failure.
			if(nodeParameters != null)
			{

				// Any exception during parsing is swallowed and leaves bRetVal false, but settings
				// parsed before the failure are kept.
				try
				{
					// get coordinates
					System.Xml.XmlNode nodeCoordinates = clsXml.GetNode("Coordinates", nodeParameters);

					if(nodeCoordinates != null)
					{
						string strAlign;
						string strX;
						string strDX;
						string strY;
						string strDY;

						strAlign = clsXml.GetAttribute(nodeCoordinates, "align", "");

						// Alignment is parsed before positions; executeAlign only uses it when
						// both X and width are relative.
						processAlign(strAlign);

						strX = clsXml.GetAttribute(nodeCoordinates, "x", "" );
						strY = clsXml.GetAttribute(nodeCoordinates, "y", "" );
						strDX = clsXml.GetAttribute(nodeCoordinates, "width", "");
						strDY = clsXml.GetAttribute(nodeCoordinates, "height", "");

						// The argument order is x, y, height, width; processPositions must take
						// them in that order.
						processPositions( strX , strY, strDY, strDX);
					}

					// get basic colour
					System.Xml.XmlNode nodeColor = clsXml.GetNode("Color", nodeParameters );

					if(nodeColor != null)
					{
						string strR;
						string strG;
						string strB;
						string strA;

						strR = clsXml.GetAttribute(nodeColor, "r", "" );
						strG = clsXml.GetAttribute(nodeColor, "g", "" );
						strB = clsXml.GetAttribute(nodeColor, "b", "" );
						strA = clsXml.GetAttribute(nodeColor, "a", "" );
						
						processColor( strR, strG, strB, strA, out m_Color);
					}
					
					// check for definition to use next data element or not
					System.Xml.XmlNode nodeUseNextDataElement = clsXml.GetNode("UseNextDataElement", nodeParameters );
					// Reset first so a block reinitialized without the node does not keep the flag
					// from an earlier definition.
					m_bUseNextDataElement = false;
					if(nodeUseNextDataElement != null)
					{
						string strValRef = clsXml.GetAttribute(nodeUseNextDataElement, "valRef", "" );
						processUseNextDataElement(strValRef);
					}
						
					// next get border colour
					System.Xml.XmlNode nodeBorderColor = clsXml.GetNode("Border/Color", nodeParameters );

					if(nodeBorderColor != null)
					{
						string strR;
						string strG;
						string strB;
						string strA;

						strR = clsXml.GetAttribute(nodeBorderColor, "r", "" );
						strG = clsXml.GetAttribute(nodeBorderColor, "g", "" );
						strB = clsXml.GetAttribute(nodeBorderColor, "b", "" );
						strA = clsXml.GetAttribute(nodeBorderColor, "a", "" );

						processColor( strR, strG, strB, strA, out m_BorderColor);
					}

					// get the border definitions
					System.Xml.XmlNode nodeBorder = clsXml.GetNode("Border", nodeParameters );

					if(nodeBorder != null)
					{
						string strT;
						string strFillParent;

						strT = clsXml.GetAttribute(nodeBorder, "thickness", "" );
						strFillParent = clsXml.GetAttribute(nodeBorder, "fillParent", "" );

						processBorder( strT, strFillParent );
					}

					// get autosize attributes
					string strAutoSizeX = clsXml.GetAttribute(nodeParameters, "autoSizeX", "" );
					string strAutoSizeY = clsXml.GetAttribute(nodeParameters, "autoSizeY", "" );

					processAutosize( strAutoSizeX, strAutoSizeY);

					// get fixed coordinate flags
					string strFixedCoordinates = clsXml.GetAttribute(nodeParameters, "fixedCoordinates", "" );

					processFixedCoordinates( strFixedCoordinates );

					// get font definition
					XmlNode nodeFont = clsXml.GetNode("Font", nodeParameters );

					if(nodeFont != null)
					{
						string strFamily = clsXml.GetAttribute(nodeFont, "family", "" );
						string strBold = clsXml.GetAttribute(nodeFont, "bold", "" );
						string strUnderlined = clsXml.GetAttribute(nodeFont, "underlined", "" );
						string strSize = clsXml.GetAttribute(nodeFont, "size", "" );
						string strWrapText = clsXml.GetAttribute(nodeFont, "wrapText", "");
						string strVertical = clsXml.GetAttribute(nodeFont, "vertical", "");
						string strScalable = clsXml.GetAttribute(nodeFont, "scalable", "");
						string strItalic = clsXml.GetAttribute(nodeFont, "italic", "");
						string strFontAlign = clsXml.GetAttribute(nodeFont, "align", "");

						// The font is rebuilt on every Initialize; any previous font is disposed
						// inside processFont.
						processFont( strFamily, strBold, strUnderlined, strSize, strWrapText, strVertical, strScalable, strItalic);
						processFontAlign(strFontAlign);
					}

					bRetVal = true;
				}
				catch
				{
				}
			}

			return bRetVal;
		}

		/// <summary>
		/// Sets the a scaling factor to the block and all its childrens
		/// </summary>
		/// <param name="scalingFactor">scaling factor</param>
		public void SetScalingFactor(float scalingFactor)
		{
			m_ScalingFactor = scalingFactor;

			// process child blocks
			if(m_Childs != null)
			{
				for(int i = 0; i < m_Childs.Count; i++)
				{
					clsBlockBase child = (clsBlockBase)m_Childs[i];
					if(child != null)
						child.SetScalingFactor(scalingFactor);
				}
			}

		}

		/// <summary>
		/// used to update next block counter and such tings, when press or x-press object was drawn on page
		/// </summary>
		/// <returns>true, if there is enough space for another page in this block</returns>
		public virtual bool IsNextPageAvailable()
		{
			bool bResult = false;
            
			// check all childs
			for(int i = 0; i < m_Childs.Count ; i++)
			{
				clsBlockBase block = (clsBlockBase)m_Childs[i];
				if(block != null)
				{
					if(block.IsNextPageAvailable())
					{
						bResult = true;
						break;
					}
				}
			}

			return bResult;
		}

		/// <summary>
		/// start function to draw blocks in temporary manner
		/// </summary>
		public virtual void StartSizeCalculation()
		{
			// store the state of element count in order to be able to restore
			// after prepared size calculation
			if(m_DataSet != null)
			{
				// Snapshot of every table cursor before a trial layout, because measuring children
				// may advance cursors through the same shared DataSet.
				m_hstTemporaryDataElementIndex.Clear();

				foreach(DataTable dt in m_DataSet.Tables)
				{
					if(m_DataSet.ExtendedProperties.Contains(dt.TableName))
						m_hstTemporaryDataElementIndex[dt.TableName] = m_DataSet.ExtendedProperties[dt.TableName];
				}
			}
		}

		/// <summary>
		/// stop function for prepared drawing, restore state of operation
		/// </summary>
		public virtual void StopSizeCalculation()
		{
			// restore data elemnt count in dataset extended properties
			if(m_DataSet!= null && m_hstTemporaryDataElementIndex != null)
			{
				// Cursors that did not exist at the snapshot but were created during measuring are
				// removed, so the DataSet is back to the snapshot state.
				foreach(DataTable dt in m_DataSet.Tables)
				{
					if(m_hstTemporaryDataElementIndex.Contains(dt.TableName))
					{
						m_DataSet.ExtendedProperties[dt.TableName] = m_hstTemporaryDataElementIndex[dt.TableName];
					}
					else if(m_DataSet.ExtendedProperties.Contains(dt.TableName))
						m_DataSet.ExtendedProperties.Remove(dt.TableName);
				}
			}
		}

		#region child block methods

		/// <summary>
		/// Add a child to list of childs
		/// </summary>
		/// <param name="block">child to add</param>
		/// <returns>success flag</returns>
		public virtual bool AddChildBlock(IXmlPenBlock block)
		{
			bool bRetVal = false;

			if(m_Childs != null)
			{
				try
				{
					m_Childs.Add(block);
					bRetVal = true;
				}
				catch
				{
				}
			}

			return bRetVal;
		}

		/// <summary>
		/// Gets child at position index
		/// </summary>
		/// <param name="index">index of child, starting at 0</param>
		/// <returns>null if parameter wrong or root block did not exist</returns>
		public virtual IXmlPenBlock GetChildBlock(int index)
		{
			IXmlPenBlock block = null;

			if(m_Childs != null)
			{
				try
				{
					// An out-of-range index returns null instead of throwing.
					block = (IXmlPenBlock)m_Childs[index];
				}
				catch
				{
				}
			}

			return block;
		}

		/// <summary>
		///  Gets count of root childs
		/// </summary>
		/// <returns> number of childs</returns>
		public virtual int GetChildCount()
		{
			if(m_Childs != null)
				return m_Childs.Count;

			return 0;
		}

		/// <summary>
		/// Removes one child
		/// </summary>
		/// <param name="index">index of child</param>
		public virtual void RemoveChildBlock(int index)
		{
			if(m_Childs != null)
			{
				try
				{
					// Any bad index or non-block entry is swallowed and nothing is removed.
					clsBlockBase block = (clsBlockBase)m_Childs[index];
					m_Childs.RemoveAt(index);

					block.Dispose();
					block = null;
				}
				catch
				{
				}
			}
		}
		#endregion 
		
		#region data methods of IXmlPenData
		/// <summary>
		/// Initialize Data - sets dataset, which was filled with data from external database
		/// </summary>
		/// <param name="ds">ref to dataset with database structure (but empty) - tables must be uniquely named !</param>
		/// <returns>true, false if error occured</returns>
		public virtual bool InitDataSet(ref DataSet ds)
		{
			m_DataSet = ds;
			return true;
		}

		/// <summary>
		/// Gets DataSet, which was filled with user defienbly manipulated data element indexes (position within all dataelements of all tables)
		/// </summary>
		/// <param name="dsFull">dataSet, which includes all dataelement of all tables, stored within drawing element - might be empty, must be created</param>
		/// <param name="dsCurrentCustomized">dataSet, which includes only those dataelement of all tables, which are used in this context, until this call - might be empty, must be created</param>
		/// <returns>success flag</returns>
		public virtual bool GetDataSet(out DataSet dsFull, out DataSet dsCurrentCustomized)
		{
			// create a copy of the structure of internal dataset in output params
			dsFull = m_DataSet.Clone();
			dsCurrentCustomized = m_DataSet.Clone();
		
			return true;
		}

		/// <summary>
		/// Changes the data element for one table in dataset to change printing of the last data element in the block and all of its childs
		/// <para>
		/// Data element index is manipulated by static class clsPrintData, whome can be addreessed from a child block using abstract clsBlockBase  methods as helper functions
		/// </para>
		/// </summary>
		/// <param name="id">string id of changed data element in format: TABLENAME.COLUMNNAME</param>
		/// <returns>true if success</returns>
		public virtual bool SetData(string id)
		{
			// not implemented
			return false;
		}

		/// <summary>
		/// Determines whether this block holds a container with child framgents
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is container of child framgents; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool IsContainer()
		{
			return false;
		}

		/// <summary>
		/// Gets a hashtable with used data elements (data base relations) used in this block
		/// </summary>
		/// <param name="hstUsedData">hashtable with used data refs, key is block name - may be empty but must exists</param>
		/// <returns>true, if used references are requested</returns>
		public virtual bool GetUsedDataRefs(out Hashtable hstUsedData)
		{
			bool bRetVal = false;
			// Child results are merged in child order, so a later child with the same block name
			// overwrites an earlier entry.
			hstUsedData = new Hashtable();

			Hashtable hstTempCurrentBlockUsedData = null;

			// if current block uses changed data element and his ValRef, store the required block name and ValRef for the index Methodz
			if(m_bUseNextDataElement)
			{
				hstUsedData[m_sName] = m_strUsedDataElementValRef;
				bRetVal = true;
			}
			
			if(m_Childs != null)
			{
			
				// get all data elements from child tables, that must be stored in local variable
				for(int i = 0; i < m_Childs.Count; i++)
				{
					IXmlPenData child = (IXmlPenData)m_Childs[i];

					// Every child must implement IXmlPenData; a null child would throw here.
					if(child.GetUsedDataRefs(out hstTempCurrentBlockUsedData) == true)
					{
						bRetVal = true;

						foreach(DictionaryEntry entry in hstTempCurrentBlockUsedData)
						{
							hstUsedData[entry.Key] = entry.Value;
						}
					}
				}
			}
			
			return bRetVal;
		}

		/// <summary>
		/// Callback from PrintData - is used to read data from database and set <br />
		/// the temporary index of data element on first element on each group, so that block can draw group with same values <br />
		/// </summary>
		/// <param name="strTableName">name of table in dataset, that must be read into temporary variables</param>
		/// <param name="bFirstElement">set to true to reset the temporart variable in child block, otherwise child must work on internally stored variable</param>
		/// <returns>true, if code was executed - indicates that table was found and table contains data elements</returns>
		public virtual bool ProcessAsFirstElement(string strTableName, bool bFirstElement)
		{
			bool bExecuted = false;

			// go through all childs and call ProcessAsFirstElement methodz
			if(m_Childs != null)
			{
				for (int i = 0; i < m_Childs.Count; i++)
				{
					IXmlPenData child = (IXmlPenData)m_Childs[i];

					// Stops at the first child that handles the table, so later children are not
					// called for it.
					if(child.ProcessAsFirstElement(strTableName, bFirstElement) == true)
					{
						bExecuted = true;
						break;
					}
				}
			}

			return bExecuted;
		}

		#endregion

		#region get xml pen block from interface definition

		/// <summary>
		/// Gets one of xmlpen type definitions as new instance
		/// </summary>
		/// <param name="id">one type constant from block type , all type constants are listet at top of this class</param>
		/// <returns>new instance of type</returns>
		public static IXmlPenBlock GetDrawingBlock(string id)
		{
			// Picture, TextLabel and UserDefined, like any unknown id, produce null; callers must
			// check for it.
			IXmlPenBlock retVal = null;
			switch (id) {
				case c_sBlockTypeLine:
                    retVal = new clsBlockLine();
					break;

				case c_sBlockTypePicture:
                    retVal = null;
					break;

				case c_sBlockTypePictureVariable:
					retVal = new clsBlockPictureVariable();
					break;

				case c_sBlockTypeTextLabel:
                    retVal = null;
					break;

				case c_sBlockTypeTextVariable:
					retVal = new clsBlockTextVariable();
					break;

				case c_sBlockTypePanel:
					retVal = new clsBlockPanel();
					break;

				case c_sBlockTypeGroupPanel:
					retVal = new clsBlockGroupPanel();
					break;

				case c_sBlockTypeTwoColumnGroupPanel:
                    retVal = new clsBlockTwoColumnGroupPanel();
					break;

				case c_sBlockFloatingPanel:
					retVal = new clsBlockFloatingPanel();
					break;

				case c_sBlockTypeUserDefined:
					break;
			}

			return retVal;
		}

		#endregion 

		#region protected helper functions for general block derivation

		/// <summary>
		/// Gets the name of the block
		/// </summary>
		public string Name
		{
			get {return m_sName;}
		}

		/// <summary>
		/// evaluate the type of this block for derived classes
		/// </summary>
		public virtual enumBlockType Type
		{
			get {return enumBlockType.NotInitialized;}
		}

		/// <summary>
		/// parse alignment parameters
		/// </summary>
		/// <param name="align">one of values left, right and center</param>
		protected virtual void processAlign( string align)
		{
			// default for center vertical alignment
			m_Align = enumAlignType.NoAlignment;

			switch (align) 
			{
				case clsBlockBase.c_AlignLeft:
					m_Align = enumAlignType.Left;
					break;

				case clsBlockBase.c_AlignCenter:
					m_Align = enumAlignType.Center;
					break;

				case clsBlockBase.c_AlignRight:
					m_Align = enumAlignType.Right;
					break;
			}
		}

		/// <summary>
		/// parse alignment parameters
		/// </summary>
		/// <param name="align">one of values left, right and center</param>
		protected virtual void processFontAlign( string align)
		{
			// default for center vertical alignment
			m_FontAlign = enumAlignType.Left;

			switch (align) 
			{
				case clsBlockBase.c_AlignLeft:
					m_FontAlign = enumAlignType.Left;
					break;

				case clsBlockBase.c_AlignCenter:
					m_FontAlign = enumAlignType.Center;
					break;

				case clsBlockBase.c_AlignRight:
					m_FontAlign = enumAlignType.Right;
					break;
			}
		}

		/// <summary>
		/// process font definition and create drawign font
		/// </summary>
		/// <param name="family">name of font</param>
		/// <param name="bold">true, if bold</param>
		/// <param name="underlined">true, if underlined</param>
		/// <param name="size">font size in points</param>
		/// <param name="wrapText">true, if text is wrapped</param>
		/// <param name="vertical">true, if text is drawn vertically</param>
		/// <param name="scalable">true, if text can selfscaled to fit in narrow lines</param>
		/// <param name="italic">true, if italic</param>
		protected virtual void processFont(string family, string bold, string underlined, 
			string size, string wrapText, string vertical, string scalable, string italic)
		{
			if(m_Font != null)
				m_Font.Dispose();

			m_Font = null;

					
			// set font attributes to drawing font for text printing
			string strFont = "Arial";
			if(family != "")
				strFont = family;

			bool bBold = false;
			bool bUnderlined = false;
			bool bItalic = false;

			m_bVerticalText = false;
			m_bScalableText = true;
			float fSize = 10;
			// Wrapping defaults to false here, although the field starts as true, so any Font node
			// switches wrapping off unless it says otherwise.
			m_bWrapText = false;

			// Each attribute is parsed on its own so one bad value keeps only that default;
			// XmlConvert.ToBoolean accepts only "true", "false", "1" and "0".
			try
			{
				bBold = System.Xml.XmlConvert.ToBoolean(bold);
			}
			catch{}

			try
			{
				bUnderlined = System.Xml.XmlConvert.ToBoolean(underlined);
			}
			catch{}

			try
			{
				bItalic = System.Xml.XmlConvert.ToBoolean(italic);
			}
			catch{}

			try
			{
				m_bVerticalText = System.Xml.XmlConvert.ToBoolean(vertical);
			}
			catch{}

			try
			{
				m_bWrapText = System.Xml.XmlConvert.ToBoolean(wrapText);
			}
			catch{}

			try
			{
				m_bScalableText = System.Xml.XmlConvert.ToBoolean(scalable);
			}
			catch{}

			try
			{
				fSize = (float)System.Xml.XmlConvert.ToDouble(size);
			}
			catch{}

			m_Font = null;
			try
			{
				System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
				if(bUnderlined)
					fs |= System.Drawing.FontStyle.Underline;

				if(bBold)
					fs |= System.Drawing.FontStyle.Bold;

				if(bItalic)
					fs |= System.Drawing.FontStyle.Italic;

				// If GDI+ rejects the family or size, the exception is swallowed and m_Font stays
				// null.
				m_Font = new System.Drawing.Font(strFont, fSize, fs, System.Drawing.GraphicsUnit.Point);
			}
			catch{}
		}

		/// <summary>
		/// parse border parameters
		/// </summary>
		/// <param name="t">border thickness</param>
		/// <param name="fillParent">flag indicating whether parent block should fill complete drawing area of parent</param>
		protected virtual void processBorder( string t, string fillParent)
		{
			m_BorderThickness = 0;
			m_bBorderFillParent = false;

			// get border thickness
			try
			{
				// Thickness is clamped to 0..50; an unparsable value stays 0, which means no
				// border is drawn.
				m_BorderThickness = (float)System.Xml.XmlConvert.ToDouble(t);
				if(m_BorderThickness > 50)
					m_BorderThickness = 50;

				if(m_BorderThickness < 0)
					m_BorderThickness = 0;
			}
			catch{}

			try
			{
				m_bBorderFillParent = System.Xml.XmlConvert.ToBoolean(fillParent);

			}
			catch{}
		}

		/// <summary>
		/// parse auto size parameters
		/// </summary>
		/// <param name="autosize_x">flag indicating whether block should autosize in x coordinate</param>
		/// <param name="autosize_y">flag indicating whether block should autosize in y coordinate</param>
		protected virtual void processAutosize(string autosize_x, string autosize_y)
		{
			m_AutosizeX = false;
			m_AutosizeY = false;

			try
			{
				m_AutosizeX = System.Xml.XmlConvert.ToBoolean(autosize_x);

			}
			catch{}

			try
			{
				m_AutosizeY = System.Xml.XmlConvert.ToBoolean(autosize_y);

			}
			catch{}
		}

		/// <summary>
		/// parse fixed coordinates attribute -> must be implemented in derivation (Pinfo is not available here)
		/// </summary>
		/// <param name="x">string with flags for each of x, y axis</param>
		protected virtual void processFixedCoordinates(string x)
		{
			// must be implemented in derivation (Pinfo is not available here)
		}

		/// <summary>
		/// parse color definition
		/// </summary>
		/// <param name="r">red color component</param>
		/// <param name="g">green color component</param>
		/// <param name="b">blue color component</param>
		/// <param name="a">alpha color component</param>
		/// <param name="color">resulting color</param>
		protected virtual void processColor(string r, string g, string b, string a, out Color color )
		{
			// initialize start value
			int iAlpha = 255;
			// Components that are missing or unparsable fall back to 200 and alpha to 255, i.e. an
			// opaque light grey.
			int iR = 200;
			int iG = 200;
			int iB = 200;

			try
			{
				// XmlConvert.ToByte throws outside 0..255, so the range checks below never
				// trigger; an out-of-range value keeps the default.
				iAlpha = System.Xml.XmlConvert.ToByte(a);
				if(iAlpha < 0)
					iAlpha = 0;
				
				if(iAlpha > 0xFF)
					iAlpha = 0xFF;
			}
			catch{}

			try
			{
				iR = System.Xml.XmlConvert.ToByte(r);
				if(iR < 0)
					iR = 0;
				
				if(iR > 0xFF)
					iR = 0xFF;
			}
			catch{}

			try
			{
				iG = System.Xml.XmlConvert.ToByte(g);
				if(iG < 0)
					iG = 0;
				
				if(iG > 0xFF)
					iG = 0xFF;
			}
			catch{}

			try
			{
				iB = System.Xml.XmlConvert.ToByte(b);
				if(iB < 0)
					iB = 0;
				
				if(iB > 0xFF)
					iB = 0xFF;
			}
			catch{}

			color = Color.FromArgb(iAlpha, iR, iG, iB);
		}

		/// <summary>
		/// parse flag to use next data element, store used Table name to execute
		/// </summary>
		/// <param name="strValRef">ValRef of dataElement element, which is used to identify usedTableName</param>
		protected virtual void processUseNextDataElement( string strValRef)
		{
			// Setting this makes GetUsedDataRefs report the block under its name with this ValRef.
			m_strUsedDataElementValRef = strValRef;
			m_bUseNextDataElement = true;
		}


		/// <summary>
		/// draw of one block - is implemented for all different block types and called from DrawBlock
		/// </summary>
		/// <param name="gr">used graphics context for drawing</param>
		/// <param name="rectDrawRegion">the defined drawing region for this block</param>
		/// <param name="offset">offset created by rotating drawing context in druecktyp drawing</param>
		protected void doDrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			// extract base color and set drawing brush
			SolidBrush br = new SolidBrush(m_Color);

			// GetDrawingSize can move data cursors, so the measurement is wrapped in a snapshot
			// and restore; the real advance is left to the actual drawing pass.
			this.StartSizeCalculation();

			// add in offset if rotated
			rectDrawRegion.X += offset.X;
			rectDrawRegion.Y += offset.Y;
			rectDrawRegion.Height = rectDrawRegion.Height - offset.Y;
			rectDrawRegion.Width = rectDrawRegion.Width - offset.X;

			// calcultate drawing region with overflow
			RectangleF rectThis = GetDrawingSize(ref gr, rectDrawRegion, true, out bool _);

			this.StopSizeCalculation();

			// perform basic drawings
			gr.FillRectangle(br, rectThis);

			// perform border drawings
			doDrawBorder( ref gr, rectThis, rectDrawRegion);
			br.Dispose();
			br = null;
		}
		
		/// <summary>
		/// draw border of used drawing block
		/// </summary>
		/// <param name="gr">used graphics context for drawing</param>
		/// <param name="rectDrawRegion">the rectangle region, which is used to draw block</param>
		/// <param name="rectParentDrawRegion">the rectangle region, which is used to draw parent block</param>
		protected void doDrawBorder(ref Graphics gr, RectangleF rectDrawRegion, RectangleF rectParentDrawRegion)
		{
			RectangleF rectDrawRegionBorder = rectDrawRegion;

			// stretch border region, if required by flag
			if(m_bBorderFillParent)
			{
				// With fillParent the border takes the parent's vertical extent but keeps this
				// block's horizontal extent.
				rectDrawRegionBorder = rectParentDrawRegion;
				rectDrawRegionBorder.X = rectDrawRegion.Left;
				rectDrawRegionBorder.Width = rectDrawRegion.Width;
			}


			if(m_BorderThickness > 0)
			{
				// Border thickness is already clamped to 0..50 by processBorder.
				using(Pen penBorder = new Pen(m_BorderColor, m_BorderThickness))
					gr.DrawRectangle(penBorder, rectDrawRegionBorder.Left, rectDrawRegionBorder.Top, rectDrawRegionBorder.Width, rectDrawRegionBorder.Height);
			}
		}

		/// <summary>
		/// calculate block positions, if align is used - work only if xy is set to calculate and dx, dy to autoretrieve
		/// </summary>
		/// <param name="rectDest">rectangle which defines the target region (typ. value is whole drawing region on one page)</param>
		protected void executeAlign( RectangleF rectDest)
		{
			// only must be executed, if setted attributes indicate, that block calculates drawing coordinate and derive the width of 
			// block - otherwise align would change the drawing position set in xml-document
			if(!m_bUseFixedCoordinatesX && !m_bUseFixedCoordinatesDX )
			{
				// Alignment works in percent of the parent: Right puts X at 100 minus width,
				// Center at half of that, e.g. width 40 gives X 60 or 30.
				switch (m_Align) 
				{ 
					case enumAlignType.Left :
						m_Position.X = 0;
						break;

					case enumAlignType.Right :
						{
							m_Position.X = 100 - m_Position.Width;
							break;
						}

					case enumAlignType.Center :
						{
							m_Position.X = (100 - m_Position.Width) / 2;
							break;
						}
				}
			}
		}

		/// <summary>
		/// calculate block drawing region from xml based source rectangle and parent block rechtangle
		/// </summary>
		/// <param name="rect">xml based rectangle in percent and absolut values</param>
		/// <param name="rectSource">parent region rectangle in doubles</param>
		/// <param name="bUseAutosize">used to recalculate width and height necessary, to have a autosizing in height and width also </param>
		/// <returns>calculated drawing region for this block</returns>
		protected RectangleF recalculateDrawingRegion(RectangleF rect, RectangleF rectSource, bool bUseAutosize)
		{
			RectangleF rectRetVal = rectSource;

			// calculate X position
			if(!m_bUseFixedCoordinatesX)
			{
				// Relative X is a percentage of the parent width plus the parent's origin, e.g. 25
				// of a 200-wide parent at X 10 gives 60; a fixed X is an absolute offset from the
				// parent origin.
				rectRetVal.X = ((rectSource.Width  * rect.Left) / 100) + rectSource.Left;

			}
			else
				rectRetVal.X = rect.Left + rectSource.Left;


			// calculate Y position
			if(!m_bUseFixedCoordinatesY)
			{
				rectRetVal.Y = ((rectSource.Height * rect.Top) /100) + rectSource.Top;
			}
			else
				rectRetVal.Y = rect.Top + rectSource.Top;


			// calculate new width and height if necessary
			if(m_AutosizeX)
			{
				if(bUseAutosize)
				{
					// autosize height and recalculate available drawing region width end of parent block to indicate more available space
					if(!m_bUseFixedCoordinatesDX)
					{
						// Autosize expands the axis to the far parent edge: in percent as 100
						// minus start, or absolute as the remaining parent width.
						rect.Width = 100 - rect.Left;
					}
					else
					{
						rect.Width = rectSource.Width - ( rectRetVal.Left - rectSource.Left);
					}
				}
			}

			if(m_AutosizeY)
			{
				if(bUseAutosize)
				{
					// autosize height and recalculate available drawing region end of parent block to indicate more available space
					if(!m_bUseFixedCoordinatesDY)
					{
						rect.Height = 100 - rect.Top;
					}
					else
					{
						rect.Height = rectSource.Height - ( rectRetVal.Top - rectSource.Top);
					}
				}
			}

			// calculate width
			if(!m_bUseFixedCoordinatesDX)
			{
				// Width is a percentage of the parent only when not fixed; otherwise the stored
				// value is used as an absolute width.
				rectRetVal.Width = (rectSource.Width * rect.Width) / 100;
			}
			else
				rectRetVal.Width = rect.Width;

			// calculate height
			if(!m_bUseFixedCoordinatesDY)
			{
				rectRetVal.Height  = (rectSource.Height * rect.Height) / 100;
			}
			else
				rectRetVal.Height = rect.Height;

			return rectRetVal;
		}

		/// <summary>
		/// get the drawing region for block, incl cliping region
		/// </summary>
		/// <param name="rectDrawRegion">calculation base region for all dimensions</param>
		/// <param name="bIntersect">intersect region with given cliping region</param>
		/// <param name="bUseAutosize">used to autosize width and height to drawrect of parent and not use autosetted dimensions</param>
		/// <returns>effective drawingRect</returns>
		protected RectangleF getDrawingRegion(RectangleF rectDrawRegion, bool bIntersect, bool bUseAutosize)
		{
			RectangleF rectTemp = rectDrawRegion;
			RectangleF rectRetVal = recalculateDrawingRegion(m_Position, rectTemp, bUseAutosize);

			// evaluate target region and calculate cutted part of region, which fits to clipping region
			if(bIntersect)
				rectTemp.Intersect(rectRetVal);
			else
				rectTemp = rectRetVal;

			return rectTemp;
		}

		/// <summary>
		/// helper function, creates default pen
		/// </summary>
		/// <param name="gr">grafikContext</param>
		/// <param name="iWidth">exact pen width in drawing context</param>
		/// <returns>defined pen</returns>
		protected virtual Pen getPen(ref Graphics gr, int iWidth)
		{
			// set pen
			// calculate width - all measurements are done in gdi+ in typ - here
			Pen docPen = new Pen(Color.FromArgb(0,0,0), iWidth);

			// try align pen exactly with pixels
			docPen.Alignment = PenAlignment.Center;

			return docPen;
		}

		/// <summary>
		/// Parse data reference id and gets tablename and columnname
		/// </summary>
		/// <param name="id">data reference id, format TABLENAME.COLUMNNAME</param>
		/// <param name="strTable">resulting table name</param>
		/// <param name="strColumn">resulting column name</param>
		/// <returns>true, if success</returns>
		protected bool parseValRef(string id, out string strTable, out string strColumn)
		{
			// declare return value
			bool bSuccess = false;

			strTable =  String.Empty;
			strColumn = String.Empty;

			// check whether string is not null
			if(id!= String.Empty)
			{
				// find point position
				int iPos = id.IndexOf(".");

				// if present, position is greater than 0 (first character)
				if(iPos > 0)
				{
					// extract table name
					strTable = id.Substring(0, iPos);

					// extract column name
					strColumn = id.Remove(0, iPos + 1);

					bSuccess = true;
				}
				else
				{
					// extract table name
					strTable = id;
					bSuccess = true;
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// get data from DataSet
		/// </summary>
		/// <param name="id">id of variable to read like "OrderEntity.OrderID", format TABLENAME.COLUMNNAME</param>
		/// <param name="data">resulting data</param>
		/// <returns>success</returns>
		protected bool getDataFromDataSet(string id, out object data)
		{
			// init return value
			bool bSuccess = false;

			// init data string
			string strColumn = String.Empty;
			string strTable = String.Empty;
			int iDataElementIndex;

			// init return value
			data = null;

			// first prepare id to be parsed
			if(parseValRef(id, out strTable, out strColumn) && m_DataSet != null)
			{
				// get data from dataset and store in string
				try
				{
					// check whether table is already referenced in dataset - if table is not referenced than set data element to 0
					if(this.getCurrentDataElementIndex(id, out iDataElementIndex))
					{
						// Any missing table, column or out-of-range row throws and is swallowed
						// below, leaving data null and the result false.
						data = m_DataSet.Tables[strTable].Rows[iDataElementIndex][strColumn];

						bSuccess = true;
					}
					else if(strTable.StartsWith(c_strTableNameLabels))
					{
						// special case - points to labels table constructed by dispatching class, which
						// fills the database with values of harddrive (for example: TextX_i, ...., or fileName, ......
						strTable = strTable.Replace(c_strTableNameLabels, "");

						data = m_DataSet.Tables[strTable].Rows[0][strColumn];

						bSuccess = true;
					}
				}
				catch
				{
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// get current index of data element with given data base relation
		/// </summary>
		/// <param name="id">reference id (for example: ORDERENTITY.OIDINTOTALE), empty string refers to the recent used data element index, format TABLENAME.COLUMNNAME</param>
		/// <param name="iDataElementIndex">resulting index</param>
		/// <returns>successor value</returns>
		protected bool getCurrentDataElementIndex(string id, out int iDataElementIndex)
		{
			// init return values
			bool bSuccess = false;
			iDataElementIndex = 0;
			string strTable = String.Empty;
			string strColumn = String.Empty;

			// if data is sent, than fill the values
			if(m_DataSet != null)
			{
				// if referenz is empty or there is no DataSet or Column name should thow recent data element
				if(id != String.Empty)
				{
					// try to parse id
					if(this.parseValRef(id, out strTable, out strColumn))
					{
						// check whether table is already referenced in dataset - if table is not referenced than set data element to 0
						if(m_DataSet.ExtendedProperties.Contains(strTable))
						{
							// fill output values with recent table name and data element index
							iDataElementIndex = (int)m_DataSet.ExtendedProperties[strTable];

							bSuccess = true;
						}
					}
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Sets the next data element index.
		/// </summary>
		/// <param name="id">reference id (for example: ORDERENTITY.OIDINTOTALE), empty string refers to the recent used data element index, format TABLENAME.COLUMNNAME</param>
		/// <returns>sucessor state (if false next index may not be set or you are on last data element</returns>
		protected bool setNextDataElementIndex(string id)
		{
			// init return values
			bool bSuccess = false;
			string strTable = String.Empty;
			string strColumn = String.Empty;
			int iIndex = 0;

			// if data is sent, than fill the values
			if(m_DataSet != null)
			{
				// if referenz is empty or there is no DataSet or Column name should thow recent data element
				if(parseValRef(id, out strTable, out strColumn) && m_DataSet.ExtendedProperties.Contains(strTable))
				{
					// The per-table row cursor lives in DataSet.ExtendedProperties under the bare
					// table name and is shared by every block holding the same DataSet.
					iIndex = (int)m_DataSet.ExtendedProperties[strTable];
					iIndex++;

					// check whether new index is correct
					if(m_DataSet.Tables[strTable].Rows.Count > iIndex)
					{
						// Only a valid row index is stored; stepping past the last row removes the
						// entry, so a missing key means either never started or exhausted.
						m_DataSet.ExtendedProperties[strTable] = iIndex;
						bSuccess = true;
					}
					else
						m_DataSet.ExtendedProperties.Remove(strTable);
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// sets new data element index pointer
		/// </summary>
		/// <param name="strTableName">name of table in dataset, for which data element should be changed</param>
		/// <param name="iNewValue">new element value</param>
		/// <returns>success</returns>
		protected bool setDataElementIndex(string strTableName, int iNewValue)
		{
			bool bSuccess = false;

			if(m_DataSet != null && m_DataSet.ExtendedProperties.Contains(strTableName))
			{
				// An index equal to or past Rows.Count removes the cursor instead of storing it;
				// negative values are not checked here.
				if( m_DataSet.Tables[strTableName].Rows.Count > iNewValue)
				{
					m_DataSet.ExtendedProperties[strTableName] = iNewValue;
					bSuccess = true;
				}
				else
					m_DataSet.ExtendedProperties.Remove(strTableName);
			}

			return bSuccess;
		}

		/// <summary>
		/// inits data element index to 0
		/// </summary>
		/// <param name="strTableName">name of table in dataset, for which data element should be changed</param>
		protected void initDataElementIndex(string strTableName)
		{
			int iInitial = 0;

			if(m_DataSet != null)
				m_DataSet.ExtendedProperties[strTableName] = iInitial; 
		}

		/// <summary>
		/// removes table index in dataset extended propertie
		/// </summary>
		/// <param name="strTableName">name of table in dataset, for which data element should be changed</param>
		protected void removeDataElementIndex(string strTableName)
		{
			if(m_DataSet != null && m_DataSet.ExtendedProperties.Contains(strTableName))
				m_DataSet.ExtendedProperties.Remove(strTableName);
		}

		/// <summary>
		/// checks whether index for table was  initialized
		/// </summary>
		/// <param name="strTableName">name of table in dataset, for which data element should be changed</param>
		/// <returns>existence</returns>
		protected bool isDataElementIndexExists(string strTableName)
		{
			bool bExists = false;

			if(m_DataSet != null)
				bExists = m_DataSet.ExtendedProperties.Contains(strTableName);

			return bExists;
		}

		/// <summary>
		/// checks whether next element is available
		/// </summary>
		/// <param name="strTableName">dataElementName</param>
		/// <returns>true, if last is reached</returns>
		protected bool isLastFoundDataElement(string strTableName)
		{
			// Answers by trying the advance and then putting the original index back, so the
			// caller's printing position is never changed by this check; true means no further
			// matching element exists.
			bool bNext = true;

			if(m_DataSet != null && m_DataSet.ExtendedProperties.Contains(strTableName))
			{
				// store value
				object retVal = m_DataSet.ExtendedProperties[strTableName];

				// incrment nextateElement
				this.setNextDataElementIndex(strTableName);

				// check whether should incremented value is previously added value
				// for two reasons: 1) do not rescan from the beginning 2) do not change drawing output
				if(searchNextDataElement(strTableName))
				{
					bNext = false;
				}

				// restore value, which was stored before
				m_DataSet.ExtendedProperties[strTableName] = retVal;
			}				


			return bNext;
		}

		/// <summary>
		/// add relation to table, which is used in this block
		/// </summary>
		/// <param name="tableRelation">table relation</param>
		protected void addTableRelation(TableRelation tableRelation)
		{
			// add element only, if dataset is long initialized and executed, otherwise redundant storing of 
			// relations my be involed, because relation request may be not necessary due to member UsedDataElements in clsPrintData class
			if(m_DataSet != null)
				m_DataSet.ExtendedProperties[tableRelation.TableName + c_strTableRelationName] = tableRelation;
		}

		/// <summary>
		/// gets relation of table if any
		/// </summary>
		/// <param name="strTableName">name of table in dataset</param>
		/// <param name="tableRelation">resulting table relation</param>
		/// <returns>existence</returns>
		protected bool getTableRelation(string strTableName, out TableRelation tableRelation)
		{
			bool bExists = false;
			// When no relation is stored, the out value has empty strings, which
			// searchNextDataElement treats as no parent relation.
			tableRelation = new TableRelation();
			tableRelation.TableName = String.Empty;
			tableRelation.ParentRef = String.Empty;
			tableRelation.ForeignKey = String.Empty;

			if(m_DataSet != null)
			{
				if(m_DataSet.ExtendedProperties.Contains(strTableName + c_strTableRelationName))
				{
					tableRelation = (TableRelation)m_DataSet.ExtendedProperties[strTableName + c_strTableRelationName];
					bExists = true;
				}
			}

			return bExists;
		}

		/// <summary>
		/// search next data  element, which fits to the temporary stored value
		/// </summary>
		/// <param name="strTableName">name of table in dataset</param>
		/// <returns>success</returns>
		protected bool searchNextDataElement(string strTableName)
		{
			bool bFound = false;

			// init iIndex
			int iElementIndex = -1;

			if(m_DataSet != null && m_DataSet.Tables.Contains(strTableName))
			{
				TableRelation tableRelation = new TableRelation();
				// A table without a stored relation is never searched, and the result is false.
				bFound = getTableRelation(strTableName, out tableRelation);

				if(bFound)
				{
					bFound = false;

					// if table has relation, than search set pointer to next element, which has the same parent relation
					DataTable dt = m_DataSet.Tables[strTableName];

					if(getCurrentDataElementIndex(strTableName, out iElementIndex))
					{
						// search element, which has same value on parent element
						bool bFoundRelation = false;
						// Linear scan from the current row for the first row whose foreign-key
						// column, compared as text, equals the parent value; the stored index is
						// advanced with every miss, so a failed search leaves the table's index
						// removed once the end of the table is passed.
						while(dt.Rows.Count > iElementIndex && !bFoundRelation)
						{
							DataRow dr = dt.Rows[iElementIndex];

							object keyVal = null;

							if(tableRelation.ParentRef != String.Empty && tableRelation.ForeignKey != String.Empty)
							{
								// check whether parent value is equal
								object parentVal = null;
								string strChildTableName;
								string strColumnName;

								if(this.getDataFromDataSet(tableRelation.ParentRef, out parentVal)
									&& this.parseValRef(tableRelation.ForeignKey, out strChildTableName, out strColumnName))
								{
									try
									{
										keyVal = dr[strColumnName];
									}
									catch
									{
									}

									// Values are compared through Convert.ToString so that keys of
									// different column types still match; a missing column leaves
									// keyVal null, which converts to an empty string and only
									// matches an empty parent value.
									if(Convert.ToString(keyVal) == Convert.ToString(parentVal))
									{
										// element is found, store value like they are set in set next element index
										this.setDataElementIndex(strTableName, iElementIndex);
								
										bFoundRelation = true;
										break;
									}
								}
							}
							else
							{
								// child element is not a subtable, than first element is found elementary
								bFoundRelation = true;
								break;
							}

							// incrent element index
							iElementIndex++;

							// in case of not found data element, set also index to these element index, because we scan through. 
							// searchointer is only incremented if element is found
							this.setDataElementIndex(strTableName, iElementIndex);
						
						}

						bFound = bFoundRelation;

					} // end of if(getCurrentDataElementIndex(strTableName, out iElementIndex))
				} // end of if(bFound)
			} // end if(m_DataSet != null && m_DataSet.Tables.Contains(strTableName))

			return bFound;
		}

		/// <summary>
		/// stores some user data in dataset for further use in any manner, for example such as rotation used by clsBlockPanel
		/// </summary>
		/// <param name="strId">id - must be nouqie during one document</param>
		/// <param name="data">data stored internal in hashtable</param>
		protected void setUserData(string strId, object data)
		{
			// add element only, if dataset is long initialized and executed, otherwise redundant storing of 
			// relations my be involed, because relation request may be not necessary due to member UsedDataElements in clsPrintData class
			if(m_DataSet != null)
				m_DataSet.ExtendedProperties[strId] = data;
		}

		/// <summary>
		/// gets user defined data stored by hashtable
		/// </summary>
		/// <param name="strId">id - must be nouqie during one document</param>
		/// <returns>data from hashtable</returns>
		protected object getUserData(string strId)
		{
			// Returns an empty string without a DataSet, but null for an unknown id when a DataSet
			// is present.
			object retVal = string.Empty;

			if(m_DataSet != null)
				retVal = m_DataSet.ExtendedProperties[strId];

			return retVal;
		}

		#endregion
	}
}
