using System;
using System.Data;
using System.Drawing;
using System.Xml;
using JalleRex.Classes.XmlPen;

namespace JalleRex.Classes
{
	/// <summary>
	/// Summary description for clsDrawing.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsDrawing: IDisposable
	{
		public const string		c_xmlLayoutTitlePagePath= "XmlPenTitlePage";
		public const string		c_xmlLayoutUserPagePath	= "XmlPenUserPage";
		public const string		c_xmlLayoutSchemaPath	= "JalleRex.Classes.XmlPenSchema.xsd";

		private const string	c_xmlLandscape			= "_landscape.xml";
		private const string	c_xmlPortrait			= "_portrait.xml";

		/// <summary>
		/// Pages smaller than these are enlarged to them by CorrectPageSize.
		/// </summary>
		private const float		c_fMinimalPageHeight	= 300;
		private const float		c_fMinimalPageWidth		= 200;

		private clsXmlPen		m_xmlPen				= null;
		
		// Data storage
		private DataSet			m_DataSet				= null;

		private bool			m_bLandscape			= false;

		// Calculation member
		private float			m_ScalingFactor			= 1;

		public clsDrawing()
		{
			
		}
		
		public void Dispose()
		{
			if (m_xmlPen != null)
			{
				m_xmlPen.Dispose ();
			}
			m_xmlPen				= null;

			if (m_DataSet != null)
			{
				m_DataSet.Dispose ();
			}
			m_DataSet				= null;
		}

		public void SetScalingFactor (ref Graphics gr, RectangleF rect)
		{
			m_ScalingFactor			= getScalingFactor (ref gr, m_bLandscape, rect);
		}

		public RectangleF CorrectPageSize (RectangleF rect)
		{
			if (rect.Height < c_fMinimalPageHeight)
				rect.Height = c_fMinimalPageHeight;

			if (rect.Width < c_fMinimalPageWidth)
				rect.Width = c_fMinimalPageWidth;

			return	rect;
		}


		/// <summary>
		/// Bad data or schema is ignored here; the result is only that of loading the layout, and
		/// the data set may be empty or null.
		/// </summary>
		public bool StartDrawing (bool bLandscape, string xmlLayoutPath, string xmlLayoutSchema, string xmlData, string xmlDataSchema)
		{
			bool			bResult = false;

			m_xmlPen	= new clsXmlPen ();

			try
			{
				// XmlNodeType.Document parses the strings as XML text, not as file paths; no
				// resolver means external references are not fetched.
				XmlTextReader	xmlReaderData		= new XmlTextReader (xmlData, XmlNodeType.Document, null);
				XmlTextReader	xmlDataSchemaReader	= new XmlTextReader (xmlDataSchema, XmlNodeType.Document, null);
				xmlReaderData.XmlResolver			= null;
				xmlDataSchemaReader.XmlResolver		= null;

				m_DataSet			= new DataSet();
				m_DataSet.ReadXmlSchema (xmlDataSchemaReader);
				m_DataSet.ReadXml (xmlReaderData);
				
				xmlReaderData.Close();
				xmlDataSchemaReader.Close();
				xmlDataSchemaReader	= null;
				xmlReaderData = null;
			}
			catch
			{
				bResult = false;
			}

			m_bLandscape		= bLandscape;
			
			bResult				= m_xmlPen.StartDrawing (xmlLayoutPath
													, xmlLayoutSchema
													, m_DataSet);

			return bResult;
		}

		public void DrawPage (ref Graphics gr, RectangleF page, out bool bNextPageAvailable)
		{
			if (m_xmlPen != null)
			{
				m_xmlPen.ScalingFactor				= m_ScalingFactor;
				m_xmlPen.Landscape					= m_bLandscape;
				m_xmlPen.DrawPage (ref gr, page);
			}

			bNextPageAvailable						= IsNextPageAvailable;
		}

		public void StopDrawing ()
		{
			if (m_xmlPen != null)
			{
				m_xmlPen.Dispose ();
			}
			m_xmlPen				= null;

			if (m_DataSet != null)
			{
				m_DataSet.Dispose ();
			}
			m_DataSet				= null;
		}

		/// <summary>
		/// Gets scaling factor.
		/// </summary>
		protected float getScalingFactor (ref Graphics gr, bool	bLandscapeOrientation, RectangleF rect)
		{
			float			fResult = 1;

			// Portrait or landscape orientation
			if (!bLandscapeOrientation)
			{				
				// Example: width 800 / 826.33 = 0.968, inside the 5% band, so it becomes 1.
				float		xFactor	= (rect.Width / clsXmlPen.c_iDINA4_Width);
				if ((xFactor > (1-clsXmlPen.c_ScalingFactorInsensibilityEps)) && (xFactor < (1+clsXmlPen.c_ScalingFactorInsensibilityEps)))
				{
					xFactor = 1.0f;
				}
				
				float		yFactor = (rect.Height/ clsXmlPen.c_iDINA4_Height);
				if ((yFactor > (1-clsXmlPen.c_ScalingFactorInsensibilityEps)) && (yFactor < (1+clsXmlPen.c_ScalingFactorInsensibilityEps)))
				{
					yFactor = 1.0f;
				}


				fResult = Math.Min (xFactor, yFactor);
			}
			else
			{
				float		xFactor	= (rect.Width / clsXmlPen.c_iDINA4_Height);
				if ((xFactor > (1-clsXmlPen.c_ScalingFactorInsensibilityEps)) && (xFactor < (1+clsXmlPen.c_ScalingFactorInsensibilityEps)))
				{
					xFactor = 1.0f;
				}

				float		yFactor = (rect.Height/ clsXmlPen.c_iDINA4_Width);
				if ((yFactor > (1-clsXmlPen.c_ScalingFactorInsensibilityEps)) && (yFactor < (1+clsXmlPen.c_ScalingFactorInsensibilityEps)))
				{
					yFactor = 1.0f;
				}

				fResult = Math.Min (xFactor, yFactor);
			}

			return fResult;
		}


		public bool IsNextPageAvailable
		{
			get
			{
				bool	bRes = false;
				if (m_xmlPen != null)
				{
					bRes = m_xmlPen.IsNextPageAvailable;
				}

				return bRes;
			}
		}

		public float GetCalculatedScalingFactor()
		{
			return	m_ScalingFactor;
		}
	}
}
