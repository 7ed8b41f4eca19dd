/*
 * Extends the library link label so its text shows a channel number taken from the end of LabelID
 * and always ends with a colon; for example, label "Gain" with LabelID "Gain_2" becomes
 * "Gain(2):".
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using SDKSTRUCTURELib;
using STDGUITYPELIBLib;
using CWGenericSDKModule;

namespace GenericParameterSelect
{
    //do some adornment stuff the library doesn't anticipate
    public class GuiLinkLabelChannel : CWGenericSDKModule.CWBaseGUILinkLabel 
    {
        private const string _csLabelEnd = ":";

        public GuiLinkLabelChannel(CWGenericSDKModule.CWBaseSDKControl ParentControl, LinkLabel ctrlLinkLabel, string strVariableNameForLabel, string strVariableNameForValue, string strVariableNameForToolTip)
            : base  (ParentControl, ctrlLinkLabel, strVariableNameForLabel, strVariableNameForValue, strVariableNameForToolTip)
        {
        }

        public override void UpdateLabel(ref string label)
        {
            if (label == null)
                label = string.Empty;
            string strChannel = string.Empty;
            if (LabelID != null)
                strChannel = System.Text.RegularExpressions.Regex.Replace(LabelID, @"^.*_(\d+)\s*$", "$1");
            System.Text.RegularExpressions.Match zr = System.Text.RegularExpressions.Regex.Match(strChannel, @"^\d+$");
            if (System.Text.RegularExpressions.Match.Empty == zr)
                strChannel = string.Empty; //there is no channel
            if (strChannel != null && strChannel.Length > 0)
                label += "(" + strChannel + ")" ;
            // A label that already ends with ":" is left alone, and an empty label stays empty.
            if (_csLabelEnd.Length > 0 && label.Length > 0 && !label.EndsWith(_csLabelEnd))
                label += _csLabelEnd;
        }
    }
}
