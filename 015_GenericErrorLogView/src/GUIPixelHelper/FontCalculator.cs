using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;

namespace GUIPixelHelper
{
	/// <summary>
	/// Helper function to calculate enumeration value label length in pixel.
	/// </summary>
	public class FontCalculator
	{
		#region Member variables

        #region Constants

        #endregion // Constants

        #region Attributes

        #endregion //Attributes

		#endregion // Member variables

		#region Constructor, destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public FontCalculator()
		{
		}
		
		#endregion // Constructor, destructor
		
		#region Member functions

        #region Overrides

        /// <summary>
        /// Calculates with on text area of a given label control.
        /// Resets control dimensions for further calculations to 
        /// very high with to monitor text over multiple lines.
        /// </summary>
        /// <param name="ctrl">Any control with text property.</param>
        /// <returns>Pixel width for text of given control.</returns>
        public static int CtrlTextWidthInPixel(Control ctrl)
        {
            int iWidth = 0;
            if (ctrl.Text.Length > 0)
            {
                // Create a specific graphic context for specific control
                // by calling owner's CreateGraphics method. The device-context
                // must be static to the control in order to avoid flickering.
                Graphics ctrlGraphics = ctrl.CreateGraphics();

                if (ctrl.Text.Length > 0)
                {
                    // Prepare string format for control to approve specific
                    // character rages as to be measured.
                    StringFormat strFormat = new StringFormat();

                    strFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces |
                        StringFormatFlags.FitBlackBox;

                    // Set measurable character ranges as character ranges..
                    CharacterRange[] rgCharRange = new CharacterRange[1];

                    //as to be measured is the complete line.
                    rgCharRange[0] = new CharacterRange(0, ctrl.Text.Length);
                    strFormat.SetMeasurableCharacterRanges(rgCharRange);

                    // Prepare and call measure function. Need bounding rect to define
                    // rectangle in use. Parameters width and height are only available.
                    // Not really needed but not changeable either. There seems to be a range
                    // over which the control text will sprawl. With a height of 16 pixels.
                    RectangleF rectangle = new RectangleF(0, 0, 11111, 16);
                    Region[] rgRegions = new Region[1];

                    rgRegions = ctrlGraphics.MeasureCharacterRanges(
                        ctrl.Text,
                        ctrl.Font,
                        rectangle,
                        strFormat);

                    // Calling string format object obtains array of regions back.
                    // Following code obtains the size of the first and only region.
                    RectangleF rectRegion = rgRegions[0].GetBounds(ctrlGraphics);

                    // Since this implementation does not cover multiple-lines, taking
                    // the region's width as text width should be sufficient. Rounding up
                    // is applied assuming floats are rounded off somewhere.
                    iWidth = (int)(rectRegion.Width + 0.5);

                    foreach (Region region in rgRegions)
                    {
                        region.Dispose();
                    }
                    strFormat.Dispose();
                }

                ctrlGraphics.Dispose();
            }

            return iWidth;
        }

        #endregion // Overrides

        #region Own additions

        /// <summary>
        /// Calculates length of currently selected combo box entry.
        /// In other words: Where is the length of the current entry?
        /// Assumes that the language dependence changes the strings,
        /// so that the current entry is located in another place within
        /// the combo box, but is not changed in its length. 
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public static int CurComboBoxEntryWidth(ComboBox ctrl)
        {
            if (ctrl.Items.Count > 0
                && ctrl.SelectedIndex >= 0
                && ctrl.SelectedIndex < ctrl.Items.Count)
            {
                // Core function
                return CtrlTextWidthInPixel(ctrl);
            }
            else
            {
                // As there are no entries, there cannot be any width to select
                return 0;
            }
        }

        #endregion //Own additions
		#endregion // Member functions
	}
}
