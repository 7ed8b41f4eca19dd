using System;
using System.Windows.Forms;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using System.Text.RegularExpressions;


namespace GenericErrorLogView
{
	/// <summary>
	/// Link label channel that formats the module label text.
	/// </summary>
	/// 
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class GuiLinkLabelChannel : CWBaseGUILinkLabel
	{
        #region Member variables

        #region Constants

        const string _csLabelEnd = ":";
        #endregion //Constants
        
        #region Attributes

        #endregion  //Attributes

        #endregion // Member variables

        #region Constructor, destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ParentControl"></param>
        /// <param name="ctrlLinkLabel"></param>
        /// <param name="strVariableNameForLabel"></param>
        /// <param name="strVariableNameForValue"></param>
        /// <param name="strVariableNameForToolTip"></param>
        public GuiLinkLabelChannel(
            CWBaseSDKControl ParentControl,
            LinkLabel ctrlLinkLabel,
            string strVariableNameForLabel,
            string strVariableNameForValue,
            string strVariableNameForToolTip
            ) :
            base(
            ParentControl,
            ctrlLinkLabel,
            strVariableNameForLabel,
            strVariableNameForValue,
            strVariableNameForToolTip
            )
        {
        }

        #endregion // Constructor, destructor

        #region Member functions

        #region Overrides from CWBaseGUILinkLabel

        /// <summary>
        /// Generate module-label from given label text.
        /// Add option number to label text and format 
        /// label text according to module specification.
        /// </summary>
        /// <param name="label">Text of enumeration value as label</param>
        public override void UpdateLabel(ref string label)
        {
            if (label == null)
            {
                label = string.Empty;
            }

            string strOptionNumber = string.Empty;

            // get module option number from Label-ID, e.g. "LOG_OPT_3"
            if (LabelID != null)
            {
                strOptionNumber = System.Text.RegularExpressions.Regex.Replace(
                    LabelID, @"^.*_(\d+)\s*$", "$1");
            }

            // check for conversion of option number to integer
            if (System.Text.RegularExpressions.Match.Empty ==
                System.Text.RegularExpressions.Regex.Match(strOptionNumber, @"^\d+$"))
            {
                strOptionNumber = string.Empty;
            }

            // Check if option number available and add to label, e.g. "MONITORED(3)"
            if (strOptionNumber != null
                && strOptionNumber.Length > 0)
            {
                label += "("
                    + strOptionNumber
                    + ")";
            }

            // Check for label hook
            if (_csLabelEnd.Length > 0
                && label.Length > 0
                && !label.EndsWith(_csLabelEnd))
            {
                label += _csLabelEnd;
            }
        }

        #endregion // Overrides from CWBaseGUILinkLabel

        #endregion // Member functions
    }
}
