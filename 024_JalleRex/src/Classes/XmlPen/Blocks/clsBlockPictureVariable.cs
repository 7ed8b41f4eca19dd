using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Summary description for clsBlockPicture.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class clsBlockPictureVariable : clsBlockBase
	{
		public clsBlockPictureVariable()
		{
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		public override bool Initialize(System.Xml.XmlNode xmlBlockDef)
		{
			bool bRet = base.Initialize (xmlBlockDef);

			return bRet;
		}

		/// <summary>
		/// Sizes the block to the image: keeps the aspect ratio, then for autosize uses the pixel
		/// size either as a percentage of the parent or as fixed units.
		/// </summary>
		public override RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
		{
			bOutOfDrawingArea = false;
			// A Picture has no child items, so the ChildBlocksSize parameter is ignored.
			RectangleF rct = childBlocksSize;

			// Resize my widht to keep the picture aspect ratio.
			Image image = getImage();
			if (image != null)
			{
				// convert the reference pixel size into %
				if ((float)image.Height / image.Width > 1)
				{
					m_Position.Width = image.Width  * (m_Position.Height / image.Height);
				}
				else
				{
					m_Position.Height = image.Height  * (m_Position.Width / image.Width);
				}

				if (m_AutosizeX == true)
				{
					
					if (m_bUseFixedCoordinatesDX == false)
					{
						if (childBlocksSize.Width != 0)
							m_Position.Width  = image.Width / childBlocksSize.Width * 100.0f;
						else
							m_Position.Width = 0;
					}
					else
					{
						m_Position.Width  = image.Width;
					}
				}
				if (m_AutosizeY == true)
				{
					
					if (m_bUseFixedCoordinatesDY == false)
					{
						if (childBlocksSize.Height != 0)
							m_Position.Height = image.Height / childBlocksSize.Height * 100.0f;
						else
							m_Position.Height = 0;
					}
					else
					{
						m_Position.Height = image.Height;
					}
				}



				image.Dispose();
				image = null;
			}

			rct = base.GetDrawingSize (ref gr, childBlocksSize,bClippedByParent, out bOutOfDrawingArea);

			return rct;
		}
			
		/// <summary>
		/// Loads the image again on each draw; with no image only the border is drawn in its place.
		/// </summary>
		public override void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
		{
			Image image = getImage();

			// Draw the Picture.
			bool bOutOfDrawingArea = false;
			RectangleF rect = GetDrawingSize(ref gr, rectDrawRegion, true, out bOutOfDrawingArea);
			rect.X += offset.X;
			rect.Y += offset.Y;

			if (image != null)
			{
				gr.DrawImage(image, rect);
				image.Dispose();
				image = null;
			}
			else
			{
				doDrawBorder(ref gr, rect, rectDrawRegion);
			}
		}

		/// <summary>
		/// Type info for blocks output
		/// </summary>
		public override enumBlockType Type
		{
			get
			{
				return enumBlockType.Picture;
			}
		}

		/// <summary>
		/// A non-string value is read as image bytes and a string as a file path; any failure
		/// yields null.
		/// </summary>
		private System.Drawing.Image getImage()
		{
			Image image = null;

			object objRefValue = null;
			byte[] byData = null;
			try
			{
				if (getDataFromDataSet(m_sValRef, out objRefValue) == true)
				{

					if (objRefValue.GetType() != typeof (string))
					{
						// Get a byte array for images saved in Binary format.
						try
						{
							byData = (byte[])objRefValue;
						}
						catch {}
					}
					else
					{

						// Get a byte array for images saved in image file format.
						try
						{
							string partToCut = (string)objRefValue;
							// check if file exists
							if (File.Exists(partToCut) == true)
							{
								FileStream fileStream = new FileStream(partToCut, FileMode.Open, FileAccess.Read);
								byData = new byte[fileStream.Length];
								fileStream.Read(byData, 0, (int)fileStream.Length);
								fileStream.Close();
								fileStream = null;
							}
						}
						catch {}
					}

					if (byData != null && byData.GetLength(0) > 0)
					{
						MemoryStream imageStream = new MemoryStream(byData);

						try
						{
							// Image.FromStream needs its stream open for the image's lifetime, so
							// the image is copied before the stream is closed.
							using (Image loadedImage = Image.FromStream(imageStream))
							{
								image = new Bitmap(loadedImage);
							}
						}
						catch {}
						imageStream.Close();
						imageStream = null;
					}
				}
			}
			catch {}

			return image;
		}
	}
}
