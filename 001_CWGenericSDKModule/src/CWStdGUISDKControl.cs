using System;
using System.Drawing;
using System.Windows.Forms;

namespace CWGenericSDKModule
{
	/// <summary>
	/// this module layouts a LinkLabel and an embedded control. This module process GUILinkLabel
	/// and calculate exact width the text need to be displayed
	/// </summary>
	public class CWStdGUISDKControl : CWEmbeddedSDKControl
	{
		private CWBaseGUILinkLabel						_GUILinkLabel		=	null;
		private System.Windows.Forms.LinkLabel			_ctrlLinkLabel		=	null;

		public CWStdGUISDKControl(): base()
		{
		}

		public CWStdGUISDKControl(bool bConnectToLabelModule): base(bConnectToLabelModule)
		{
		}

		public void SetControls(System.Windows.Forms.LinkLabel ctrlLinkLabel, string strLabelParamName, System.Windows.Forms.Control ctrlValue, System.Windows.Forms.Control ctrlValueReadOnly, System.Windows.Forms.PictureBox ctrlStatus)
		{
			SetControls(ctrlLinkLabel, strLabelParamName, 0, ctrlValue, ctrlValueReadOnly, 0, ctrlStatus, 0);
		}
	
		public void SetControls(System.Windows.Forms.LinkLabel ctrlLinkLabel, string strLabelParamName, int iXLinkLabelCtrlOffset, System.Windows.Forms.Control ctrlValue, System.Windows.Forms.Control ctrlValueReadOnly, int iXValueCtrlOffset, System.Windows.Forms.PictureBox ctrlStatus, int iXPictureBoxOffset)
		{
			if (ctrlLinkLabel == null || ctrlValue == null)
			{
				throw new Exception(string.Format("CWEmbeddedSDKControl doesn't make sense without referencing both link label and value controls\n"));
			}
			_ctrlLinkLabel				=	ctrlLinkLabel;
			_ctrlLinkLabel.TextChanged	+=	new EventHandler(CtrlLabel_TextChanged);
			_GUILinkLabel				=	new CWBaseGUILinkLabel(this, _ctrlLinkLabel, strLabelParamName, strLabelParamName, strLabelParamName);
			ComponentManager.AddComponent("CWBaseGUILinkLabel", _GUILinkLabel);

			SetControls(ctrlLinkLabel, null, iXLinkLabelCtrlOffset, ctrlValue, ctrlValueReadOnly, iXValueCtrlOffset, ctrlStatus, null, iXPictureBoxOffset);
		}

		// listen to link label text change event, so we can calculate an accurate width for member
		// CWEmbeddedSDKControl.RequestedFstCtrlWidth, this cause control width to be properly layout
		private void CtrlLabel_TextChanged(object sender, EventArgs e)
		{
			if (_ctrlLinkLabel != null)
			{
				SizeF	sizeLabel;
				using (Graphics g = CreateGraphics())
				{
					sizeLabel			=	g.MeasureString(_ctrlLinkLabel.Text, _ctrlLinkLabel.Font);
				}
				// 1: middle offset between link label and value fields; API.GetSystemMetrics(45) times 2 accomodates
				RequestedFstCtrlWidth	=	(int)sizeLabel.Width + 1 + API.GetSystemMetrics(45) * 2;
				// for some reasons the link label appears to be cut off at the bottom, so need to force
				// a refresh of layout on link label so it displays correct at all time
				RefreshLayout();
			}
		}
	}
}
