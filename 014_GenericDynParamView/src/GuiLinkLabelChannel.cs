using System;
using System.Collections.Generic;
using System.Collections;			// SortedList
using System.Globalization;			// number format
using System.Text.RegularExpressions;	// Regular expressions
using STDGUITYPELIBLib;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using System.Runtime.InteropServices;	// ComVisible

namespace GenericDynParamView
{
    [ComVisible(false)]
    public class GuiLinkLabelChannel : CWBaseGUILinkLabel
	{
        private const string _csLabelEnd = ":";

        public GuiLinkLabelChannel(CWBaseSDKControl ParentControl,
                                   System.Windows.Forms.LinkLabel ctrlLinkLabel,
                                   string strVariableNameForLabel,
                                   string strVariableNameForValue,
                                   string strVariableNameForToolTip)
			: base(ParentControl,	ctrlLinkLabel,	
									strVariableNameForLabel,
									strVariableNameForValue,
									strVariableNameForToolTip)
		{
		}

		public override void UpdateLabel(ref string label)
		{
            if (null == label)
            {
                label = string.Empty;
            }
			string idxOfCh = string.Empty;
			if (null != LabelID)
			{	// Extract the channel index from the end of the label id...
				idxOfCh = Regex.Replace(LabelID, @"^.*_(\d+)\s*$", @"$1");
			}
			// Now idxOfCh should consist of digits only. Otherwise something went wrong.
			if (Match.Empty == Regex.Match(idxOfCh, @"^\d+$"))
			{	// No number at end of the LabelID.
				idxOfCh = string.Empty;
			}
			if ((null != idxOfCh) && (0 < idxOfCh.Length))
			{
				label += "(" + idxOfCh + ")"; 
			}
			if ((0 < _csLabelEnd.Length) && (0 < label.Length) && (! label.EndsWith(_csLabelEnd)))
			{
				label += _csLabelEnd;
			}
		}
	}
}
