using System;
using System.Xml;

namespace JalleRex.Classes.XmlPen.Blocks
{
	/// <summary>
	/// Base block class from which all drawing or action blocks are inherited (position parsing)
	/// </summary>
	public abstract partial class clsBlockBase
	{
		#region protected helper functions for position parsing

		/// <summary>
		/// parse position parameters: "25%" is a share of the parent region, "12" an absolute value
		/// </summary>
		/// <param name="x">x position</param>
		/// <param name="y">y position</param>
		/// <param name="dy">height</param>
		/// <param name="dx">width</param>
		protected virtual void processPositions(string x, string y, string dy, string dx)
		{
			m_Position.X = processPosition(x, out m_bUseFixedCoordinatesX);
			m_Position.Y = processPosition(y, out m_bUseFixedCoordinatesY);
			m_Position.Height = processPosition(dy, out m_bUseFixedCoordinatesDY);
			m_Position.Width = processPosition(dx, out m_bUseFixedCoordinatesDX);
		}

		/// <summary>
		/// parse one position value, text that does not parse gives an absolute 0
		/// </summary>
		/// <param name="strValue">value, absolute or ending with "%"</param>
		/// <param name="bFixed">false, if the value is given in percent of the parent region</param>
		/// <returns>parsed value</returns>
		private float processPosition(string strValue, out bool bFixed)
		{
			float fValue = 0;

			bFixed = true;
			if(strValue.IndexOf("%") > 0)
			{
				bFixed = false;
				strValue = strValue.Replace("%", "");
			}

			try
			{
				fValue = XmlConvert.ToSingle(strValue);
			}
			catch{}

			return fValue;
		}

		#endregion
	}
}
