using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Xml;
using JalleRex.Classes.XmlPen;
using JalleRex.Classes.XmlPen.Blocks;

namespace JalleRex.Classes.XmlPen
{
	/// <summary>
	/// Summary description for XmlPen.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsXmlPen : IDisposable
	{
		public delegate void		delError (string error);

		/// <summary>
		/// A4 size; at 100 units per inch 8.2633 by 11.6933 inches.
		/// </summary>
		public const float		c_iDINA4_Width	= 826.3333f;
		public const float		c_iDINA4_Height	= 1169.3333f;

		/// <summary>
		/// Scale factors within ±5% of 1 are rounded to exactly 1 in clsDrawing.
		/// </summary>
		public const float		c_ScalingFactorInsensibilityEps = (float)0.05;

		clsXmlPen.delError			d;
		private XmlDocument			m_xmlLayout	= null;
		private bool				m_bKeepProportional = false;

		// Drawing blocks
		private Hashtable			m_hstBlocks = null;

		private float				m_ScalingFactor = 1.0f;
		private bool				m_bLandscape = false;

		// Data storage
		private DataSet				m_DataSet	= null;

		public clsXmlPen()
		{
			m_hstBlocks		= new Hashtable ();
			m_bLandscape	= false;
		}

		public void Dispose()
		{
			m_xmlLayout		= null;

			if (m_hstBlocks != null)
			{
				foreach (DictionaryEntry item in m_hstBlocks)
				{
					clsBlockBase	block = (clsBlockBase)item.Value;
					block.Dispose ();
				}
				m_hstBlocks.Clear ();
			}

			m_hstBlocks		= null;
			m_DataSet		= null;
		}


		/// <summary>
		/// Loads and validates the layout against its schema, then builds the blocks; false if
		/// validation fails, no block builds, or any exception occurs.
		/// </summary>
		public bool StartDrawing (string xmlLayoutPath, string xmlLayoutSchemaPath, DataSet ds)
		{
			bool		bResult = false;
			
			try
			{
				clsXml	xml = new clsXml ();

				if (xml.LoadValidateXml (xmlLayoutSchemaPath, clsXml.enumXmlLoadingType.XmlAsFile, xmlLayoutPath, clsXml.enumXmlLoadingType.XmlAsFile))
				{
					// Validated output
					m_xmlLayout = clsXml.CreateXmlDoc (xml.ResourceXmlFile);

					if (m_xmlLayout != null)
					{
						if (processLayout ())
						{
							m_DataSet	= ds;
							bResult		= true;
						}
					}
				}
				else
				{
					// Only validation failures reach OnError; other failures just return false.
					raiseErrorMessage(xml.ValidationResult);
				}
				xml.Destroy ();			
				xml = null;
			}
			catch
			{
			}

			return bResult;
		}

		public void DrawPage (ref Graphics gr, RectangleF page)
		{
			doDraw (ref gr, page);
		}


		public event clsXmlPen.delError OnError
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				d += value; 
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{ 
				d -= value; 
			}
		}

		/// <summary>
		/// Raises error message.
		/// </summary>
		/// <param name="error">Error message.</param>
		private void raiseErrorMessage (string error)
		{
			if (d != null)
			{
				d (error);
			}
		}

		/// <summary>
		/// True only if at least one top-level block was built; a repeated block name throws on Add
		/// and stops the rest.
		/// </summary>
		private bool processLayout ()
		{
			bool		bResult = false;

			if (m_xmlLayout == null)
				return false;

			// Allocate the xml namespace manager
			XmlNodeList			nodeList = null;
			XmlNamespaceManager	xmlns = clsXml.InitializeXMLNSManager (m_xmlLayout);

			try
			{
				XmlNode		element = m_xmlLayout.SelectSingleNode ("//Page", xmlns);
				string		strValue;

				strValue = clsXml.GetAttribute (element, "keepProportional", "");

				m_bKeepProportional = false;
				try
				{
					// A missing or invalid keepProportional value leaves proportional sizing off.
					m_bKeepProportional = XmlConvert.ToBoolean (strValue);
				}
				catch
				{

				}

				foreach (DictionaryEntry item in m_hstBlocks)
				{
					((clsBlockBase)item.Value).Dispose ();
				}
				m_hstBlocks.Clear ();

				nodeList = m_xmlLayout.SelectNodes ("//Page/Block", xmlns);
				if (nodeList != null)
				{
					for (int i=0; i<nodeList.Count; i++)
					{
						XmlNode			currentBlockNode	= (XmlNode)nodeList [i];

						// process single block
						clsBlockBase	drawingBlock		= processBlock (currentBlockNode);

						if (drawingBlock != null)
						{							
							m_hstBlocks.Add (drawingBlock.Name, drawingBlock);
							bResult = true;
						}
					}
				}
			}
			catch
			{
			}

			return bResult;
		}

		/// <summary>
		/// Builds one block and its child blocks recursively; children the parent refuses are
		/// dropped without notice.
		/// </summary>
		private clsBlockBase processBlock (XmlNode block)
		{
			clsBlockBase		mainDrawingBlock = null;
			clsBlockBase		drawingBlock = null;

			if (block != null)
			{
				try
				{
					string		strBlockName, strBlockType;

					strBlockName = clsXml.GetAttribute (block, "name", "");
					strBlockType	= clsXml.GetAttribute (block, "type", "");

					// factory blocks
					mainDrawingBlock = (clsBlockBase)clsBlockBase.GetDrawingBlock(strBlockType);

					// Init found block
					if (mainDrawingBlock != null)
					{
						if (mainDrawingBlock.Initialize (block))
						{
							XmlNodeList				childNodeList	= null;

							// Allocate the xml namespace manager
							XmlNamespaceManager		xmlns = clsXml.InitializeXMLNSManager (block);

							// Add child blocks
							try
							{
								childNodeList = block.SelectNodes ("Block", xmlns);

								if (childNodeList != null)
								{
									for (int i=0; i<childNodeList.Count; i++)
									{
										XmlNode	currentBlockNode = (XmlNode)childNodeList [i];
										drawingBlock = processBlock (currentBlockNode);

										if (drawingBlock != null)
										{
											mainDrawingBlock.AddChildBlock (drawingBlock);
										}
									}
								}
							}
							catch
							{

							}
						}
						else
						{
							mainDrawingBlock = null;
						}
					}
				}
				catch
				{
					mainDrawingBlock = null;
				}
			}

			return mainDrawingBlock;
		}


		private bool doDraw (ref Graphics gr, RectangleF page)
		{
			// Hashtable order is not the layout order, so top-level blocks are drawn in no set
			// order.
			foreach (DictionaryEntry item in m_hstBlocks)
			{
				clsBlockBase	block = (clsBlockBase)item.Value;

				if (block != null)
				{
					block.InitDataSet (ref m_DataSet);
					block.SetScalingFactor (m_ScalingFactor);

					// With keepProportional the page becomes scaled A4, laid out by whether it is
					// taller than wide.
					page	= processProportionalSize (page);

					block.DrawBlock (ref gr, page, new PointF(0,0));
				}
			}

			return true;
		}

		private RectangleF processProportionalSize (RectangleF rect)
		{
			RectangleF		rectResult = rect;

			if (m_bKeepProportional)
			{
				// Portrait or landscape orientation
				if (rect.Height > rect.Width)
				{
					// Example: scaling 0.5 in portrait gives 413.17 by 584.67.
					rectResult.Height	= c_iDINA4_Height*m_ScalingFactor;
					rectResult.Width	= c_iDINA4_Width*m_ScalingFactor;
				}
				else
				{
					rectResult.Width	= c_iDINA4_Height*m_ScalingFactor;
					rectResult.Height	= c_iDINA4_Width*m_ScalingFactor;
				}
			}

			return rectResult;
		}

		public float ScalingFactor
		{
			get
			{
				return m_ScalingFactor;
			}

			set
			{
				m_ScalingFactor = value;
			}
		}

		public bool Landscape
		{
			get
			{
				return m_bLandscape;
			}

			set
			{
				m_bLandscape = value;
			}
		}

		public bool IsNextPageAvailable
		{
			get
			{
				bool	bRes = false;
				foreach (DictionaryEntry item in m_hstBlocks)
				{
					clsBlockBase	block = (clsBlockBase)item.Value;
					if (block.IsNextPageAvailable ())
					{
						bRes = true;
						break;
					}
				}

				return bRes;
			}
		}
	}
}
