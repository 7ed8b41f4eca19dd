using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using CWGenericSDKModule;
using SDKTYPELIBLib;
using STDGUITYPELIBLib;

namespace DiagControls
{
	/// <summary>
	/// CDiagHeaderGeneric modul
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CDiagHeaderGeneric : CWGenericSDKModule.CWBaseSDKControl, IXPComponent, STDGUITYPELIBLib.ISTDGUIModuleLayout
	{
		/// <summary>
		/// constant : standard gui layouts for infoviewheaders
		///
		/// We cannot get the standard width from an api function (the api functions are defined
		/// in the definitions file, e.g. STDIntegrationDesignerDefs.ini); therefore we define this
		/// constant here
		/// </summary>
		private const int _ciStdGuiHorizontalSpace		= 5;
		private const int _ciStdGuiIconWidth				= 16;
		/// <summary>
		/// 10 plus the 16 pixel icon gives 26.
		/// </summary>
		private const int _ciStdGuiWidthOffset			= 10 + _ciStdGuiIconWidth;		// offset + picture size

		private const string							_csInitAccess = "Access";		// name of used init access parameter
		private const string							_csMyComponentId = "CDiagHeaderGeneric";

		private const int								_ciXCtrlOffsetLabel				= -2;
		private const int								_ciYCtrlOffsetLabel				= 5;
		private const int								_ciYCtrlOffsetValue				= 2;
		private const int								_ciYCtrlOffsetValueHeader		= 5;
		private const int								_ciXCtrlOffsetUnit				= 1;
		private const int								_ciYCtrlOffsetUnit				= 4;
		private const int								_ciYCtrlMinHeight				= 23;
		private const int								_ciYCtrlOffsetPictureBox		= 4;
		private const int								_ciXCtrlOffsetHeaderValue		= 10;

		#region System metrics

		/// <summary>
		/// x/y border of the system
		/// </summary>
		private const int						_ci_SM_CXBORDER = 5;
		private const int						_ciNbrBordersHorizontal = 2;
		/// <summary>
		/// Two borders times 3 gives 6 pixels of space.
		/// </summary>
		private const int						_ciNbrBorderSpaceHorizontal = _ciNbrBordersHorizontal * 3;

		#endregion

		#region member variables

		private int								_iLabelTextPixelWidth = 0;
		private int								_iValueTextPixelWidth = 0;

		private string							_sLangId;

		private SDKTYPELIBLib.enumSDKAccessType _enInitAccess;

		private STDGUITYPELIBLib.ISTDGUIModuleLayoutCB _LayoutCB = null;
		private System.Drawing.Size _InnerSize;

		private CDiagDisplayControl			_CDiagDspCtrl;		///< diag display control

		private CLogger							_log = new CLogger();				///< initialization error log

		#endregion

		public CDiagHeaderGeneric()
		{
			InitializeComponent();
		}

        #region X-Code
        private System.Windows.Forms.LinkLabel linkLabel;
        private System.Windows.Forms.TextBox textBoxValue;

        private void InnerSizeChanged(Size newSize)
        {
            _InnerSize = newSize;

            TriggerLayout();
        }
        #endregion
        #region init

		/// <summary>
		/// initialize the header
		/// </summary>
		protected override void OnInitialized()
		{
            base.OnInitialized();

			// get language identification
			_sLangId = this.SDKDDInformation.LanguageIdentifier;

			// get init parameter
			if (this.GetInitParameter(_csInitAccess) != null &&
				(this.GetInitParameter(_csInitAccess) == "1" ||
				this.GetInitParameter(_csInitAccess).ToLower() == "online" || 
				this.GetInitParameter(_csInitAccess).ToLower() == "true"))
			{
				_enInitAccess = SDKTYPELIBLib.enumSDKAccessType.SATOnline;
			}
			else
			{
				_enInitAccess = SDKTYPELIBLib.enumSDKAccessType.SATOffline;
			}
			
			// create display control
			_CDiagDspCtrl = new CDiagDisplayControl();
			_CDiagDspCtrl.Visible = false;
            // Every inner size change of the display control refreshes the header's icon and
            // category text.
            _CDiagDspCtrl.OnInnerSizeChanged += new CDiagDisplayControl.InnerSizeChanged(this.UpdateStatus);

			// When no parameter is given, the file names fall back to these defaults, which are
			// resolved under the data path passed in.
			string sConfig = this.GetInitParameter("Configuration");
			if (sConfig == null)
			{
				sConfig = "diagnostic.xml";
			}
			string sSchema = this.GetInitParameter("ConfigurationSchema");
			if (sSchema == null)
			{
				sSchema = "diagnostic_schema.xsd";
			}

			// initialize display control
			if (_CDiagDspCtrl.Initialize(this.SDKManager, _enInitAccess, this.SDKDDInformation.DataPath + System.IO.Path.DirectorySeparatorChar,
				sConfig, sSchema, _sLangId, _log))
			{
				// add header to component manager
				this.ComponentManager.AddComponent(_csMyComponentId, (CWGenericSDKModule.IXPComponent) this);
				
				// set label text
                SetLabelText(_CDiagDspCtrl.StatusText);

				// initialize header style, colors, icon and text
				Color BackgroundColor = Color.FromArgb(_CDiagDspCtrl.StatusColorBG);
				Color clrFontColor = Color.FromArgb(_CDiagDspCtrl.StatusColorFG);

				// use standard background color
				if (!_CDiagDspCtrl.StatusBackColorDefined)
				{
					BackgroundColor = Color.FromKnownColor(KnownColor.Control);
				}

				this.BackColor = BackgroundColor;
				this.ForeColor = clrFontColor;
                linkLabel.BackColor = BackgroundColor;
                linkLabel.ForeColor = clrFontColor;
                textBoxValue.BackColor = BackgroundColor;
                textBoxValue.ForeColor = clrFontColor;
                
			}
      
		}

		#endregion

		#region Dispose

		/// <summary>
		/// update status style, colors, icon and text
		/// </summary>
		/// <param name="newSize">new size</param>
        
		private void UpdateStatus(System.Drawing.Size newSize)
		{ 
			// update the category
			CCategoryData HighestCategory = _CDiagDspCtrl.GetHighestActiveCategory();
            
            // With no active category, the previous icon and text stay as they were.
            if (HighestCategory != null)
            {
            
                // update header icon
                Image HeaderImage;
                using (Image fileImage = Image.FromFile(HighestCategory.HeaderIcon))
                {
                    HeaderImage = new Bitmap(fileImage);
                }

                // While the display is stopped or disconnected, the icon is drawn greyed out to
                // show that the status is not live.
                if (!_CDiagDspCtrl.Running || !_CDiagDspCtrl.ConnectState())
                {
                    Bitmap image = new Bitmap(HeaderImage.Width, HeaderImage.Height);
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        ControlPaint.DrawImageDisabled(g, HeaderImage, 0, 0, Color.Transparent);
                    }
                    HeaderImage.Dispose();
                    HeaderImage = image;
                }

                Image oldImage = pictureBox.Image;
                pictureBox.Image = HeaderImage;
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
    
                // update header text
                SetCategoryText(HighestCategory.Label);
            }
  
		}

		/// <summary>
		/// Release instance.
		/// </summary>
		protected override void OnRelease()
		{
			// The component is removed and the event detached before the display control is
			// released, so no update can reach a released control.
			this.ComponentManager.RemoveComponent(_csMyComponentId);

            _CDiagDspCtrl.OnInnerSizeChanged -= new CDiagDisplayControl.InnerSizeChanged(this.UpdateStatus);


			// release diag display control
			_CDiagDspCtrl.Release(true);

			base.OnRelease();
		}

		/// <summary>
		/// dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

        #region Designer
        private System.Windows.Forms.PictureBox pictureBox;
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {

            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // linkLabel
            // 
            this.linkLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabel.Location = new System.Drawing.Point(_ciStdGuiIconWidth, _ciStdGuiIconWidth);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(64, _ciStdGuiIconWidth);
            this.linkLabel.TabIndex = 1;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "...";
            this.linkLabel.VisitedLinkColor = System.Drawing.Color.Navy;
            // 
            // textBoxValue
            // 
            this.textBoxValue.AutoSize = false;
            this.textBoxValue.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBoxValue.Location = new System.Drawing.Point(88, _ciStdGuiIconWidth);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.ReadOnly = true;
            this.textBoxValue.Size = new System.Drawing.Size(56, 20);
            this.textBoxValue.TabIndex = 2;
            this.textBoxValue.Text = "";
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(256, 8);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(_ciStdGuiIconWidth, _ciStdGuiIconWidth);
            this.pictureBox.TabIndex = 3;
            this.pictureBox.TabStop = false;
            // 
            // CDiagHeaderGeneric
            // 
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.linkLabel);
            this.Name = _csMyComponentId;
            this.Size = new System.Drawing.Size(472, 160);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CDiagHeaderGeneric_Paint);
            this.ResumeLayout(false);

        }
        #endregion

		#region Interface

		/// IXPComponent Implementation
		public void Release()
		{
			// The components calls OnRelease, when it is removed from the GUITab
		}

		/// <summary>
		/// All setup is done in OnInitialized, so this always reports success.
		/// </summary>
		public bool Initialize(CWGenericSDKModule.IXPComponentManager pComponentManager, SDKTYPELIBLib.ISDKManager pManager, SDKTYPELIBLib.ISDKLabelModule pLabelModule, string strCurrentLanguage)
		{
			return true; // Initialization finished succesfully
		}

		// Called when the Current Language on the GUItab is Changed.
		public void OnLanguageIDChange(string strLanguageID)
		{
			_sLangId = strLanguageID;

			_CDiagDspCtrl.OnLanguageIdChanged(_sLangId);
			SetLabelText(_CDiagDspCtrl.StatusText);
		}


		/// <summary>
		/// Called to set the position of the controls, calculated by the standard gui layout
		/// management function
		/// </summary>
		/// Hint: It is technically impossible to read back the computed dimensions from here. However
		/// as the layout function also tells us how high the module should be, we could just position the control
		/// inside our panel relative to that dimension.
		public void SetLayout(int nLenLabel, int nLenValue, int nLenUnit)
		{
			if (nLenLabel >= 0 && nLenValue >= 0)
			{
				// The width is label, value, optional unit and icon, with 5 pixels between each;
				// e.g. 40, 60 and no unit gives 40+5+60+5+16 = 126.
				if (nLenUnit > 0)
				{
					this.Width = nLenLabel + _ciStdGuiHorizontalSpace + nLenValue + _ciStdGuiHorizontalSpace + nLenUnit + _ciStdGuiHorizontalSpace + _ciStdGuiIconWidth;
				}
				else
				{
					this.Width = nLenLabel + _ciStdGuiHorizontalSpace + nLenValue + _ciStdGuiHorizontalSpace + _ciStdGuiIconWidth;
				}
			}

            if (nLenLabel >= 0)
            {
                linkLabel.Top = _ciYCtrlOffsetLabel;
                linkLabel.Left = _ciXCtrlOffsetLabel;
                // The label width passed in includes icon and spacing from GetDimension, so these
                // are taken off again and 10 is added; e.g. 60 gives 60+10-21 = 49.
                linkLabel.Width = nLenLabel + _ciXCtrlOffsetHeaderValue - (_ciStdGuiIconWidth + _ciStdGuiHorizontalSpace);

                pictureBox.Top = _ciYCtrlOffsetPictureBox;
                // The icon sits directly right of the label, and the value box is placed after it.
                pictureBox.Left = linkLabel.Right;
            }

            //position controls
            if (nLenValue + nLenUnit > 0)
            {
                textBoxValue.Top = _ciYCtrlOffsetValueHeader;
                textBoxValue.Left = pictureBox.Right + _ciStdGuiHorizontalSpace;

                int iWith = nLenValue;
                if (nLenUnit > 0)
                {
                    iWith += _ciStdGuiHorizontalSpace + nLenUnit;
                }
                textBoxValue.Width = iWith;
            }
            else
            {
                // With no value or unit width, the value box and icon are moved far outside the
                // visible area instead of being hidden.
                textBoxValue.Left = 11111;
                pictureBox.Left = 11111;
            }

            textBoxValue.BorderStyle = BorderStyle.None;


		}
        #endregion

        #region Standard gui layout handling

		/// <summary> 
		/// Called to pass the STDGUILayoutControlCB pointer which has to be released before the Layout's 
		/// IXPComponent.Release is called
		/// </summary>
		public void SetLayoutCallback(STDGUITYPELIBLib.ISTDGUIModuleLayoutCB pModuleLayoutCB)
		{
			_LayoutCB = pModuleLayoutCB;
		}

		/// <summary>
		/// GDS calls this method which, it expects the module to calculate its preferable dimensions.
		/// The module is allowed to make use of PInvoke calls to use win32 api functions like
		/// GetDC to calculate its dimensions.
		/// </summary>
		public void GetDimension(out int nLenLabel, out int nLenValue, out int nLenUnit, out int nHeight)
		{
			// get the width of the label
            nLenLabel = _iLabelTextPixelWidth + _ciStdGuiHorizontalSpace + _ciStdGuiIconWidth;
			nLenValue = _iValueTextPixelWidth;
			nLenUnit = 0;
			// get the height of the dialog
            nHeight = _ciYCtrlMinHeight;
		}


		/// <summary>
		/// Called to release the STDGUILayoutControlCB pointer so that GDS can release the layout when the layout
		/// is unloaded
		/// </summary>
		public void ReleaseLayout()
		{
			if (_LayoutCB != null)
			{
				_LayoutCB.ReleaseLayout();
				_LayoutCB = null;
			}
		}
		#endregion

	
        #region Helpers Methodes

		/// <summary>
		/// get text width in pixel
		/// </summary>
		/// <param name="ctrl">control containing the text : text font</param>
		/// <returns></returns>
		private int GetTextWidthInPixel(Control ctrl)
		{
			if (ctrl.Text.Length > 0)
			{
				System.Drawing.Graphics g = ctrl.CreateGraphics();
				try
				{
					System.Drawing.CharacterRange[] pCharRange = { new CharacterRange(0, ctrl.Text.Length) };
					// The 11111 pixel wide rectangle keeps the text on one line, so only its own width
					// limits the measure.
					System.Drawing.RectangleF calRect = new System.Drawing.RectangleF(0, 0, 11111, 16);
					using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat())
					{
						sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.FitBlackBox;
						sf.SetMeasurableCharacterRanges(pCharRange);
						Region[] pRegions = new Region[1];
						pRegions = g.MeasureCharacterRanges(ctrl.Text, ctrl.Font, calRect, sf);

						RectangleF measureRect1;
						try
						{
							measureRect1 = pRegions[0].GetBounds(g);
						}
						finally
						{
							foreach (Region r in pRegions)
							{
								r.Dispose();
							}
						}

						// The measured width is rounded to the nearest pixel.
						return (int) (measureRect1.Width + 0.5);
					}
				}
				finally
				{
					g.Dispose();
				}
			}
			return 0;
		}
		/// <summary>
		/// set label text
		/// </summary>
		/// <param name="sText">new label text</param>
		private void SetLabelText(string sText)
		{
			// label text
			int pixel = _iLabelTextPixelWidth;
            linkLabel.Text = CDiagDisplayControl.LangText(sText, _sLangId);
			_iLabelTextPixelWidth = GetTextWidthInPixel(linkLabel);
			// new layout
			if (pixel < _iLabelTextPixelWidth)
			{
				TriggerLayout();
			}
		}

		/// <summary>
		/// set category text
		/// </summary>
		/// <param name="sText">new category text</param>
		private void SetCategoryText(string sText)
		{
			// category text
			int pixel = _iValueTextPixelWidth;
            textBoxValue.Text = CDiagDisplayControl.LangText(sText, _sLangId);
            // The value width adds 6 pixels of spacing and two system borders to the text width.
            _iValueTextPixelWidth = GetTextWidthInPixel(textBoxValue) + _ciNbrBorderSpaceHorizontal + CWGenericSDKModule.API.GetSystemMetrics(_ci_SM_CXBORDER) * _ciNbrBordersHorizontal;
			// new layout
			if (pixel < _iValueTextPixelWidth)
			{
				TriggerLayout();
			}
		}
		/// <summary>
		/// trigger a new header layout
		/// </summary>
		private void TriggerLayout()
		{
			// Trigger standard gui layout of infoviewheaders!
			STDGUITYPELIBLib.ISTDGUIModuleLayoutCB LayoutCB = this._LayoutCB;
			// Before SetLayoutCallback, or after ReleaseLayout, no layout can be requested.
			if (LayoutCB != null) 
			{
				LayoutCB.Layout();
			}
		}
		#endregion

        private void CDiagHeaderGeneric_Paint(object sender, PaintEventArgs e)
        {
            textBoxValue.Refresh();
            linkLabel.Refresh();
            pictureBox.Refresh();
        }
    }
}
