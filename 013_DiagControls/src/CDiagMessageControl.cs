using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DiagControls
{
	public class CDiagMessageControl : System.Windows.Forms.UserControl
	{
		#region Constants
		private const int _ciFontCalcHeightTweak = 1;	// allow for descenders and such of the large horizontal text.
		private const int _ciMessageFootRoom = 3;		// bottom bumper.
		#endregion


		#region Events
		internal delegate void MessageExpand(CCategoryData cat, CMessageData msg, bool bExpand);
		internal event MessageExpand OnMessageExpand;
		#endregion


		#region Fields
		private string _sLangId = string.Empty;
		private bool _bControlExpanded = false;
		private CMessageData _CMessageData = null;
		private System.Windows.Forms.PictureBox button;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Panel panel;
		private bool _bDetails = false;
		private System.Windows.Forms.RichTextBox textBoxCause;
		private System.Windows.Forms.RichTextBox textBoxRemedy;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Methods
		public CDiagMessageControl()
		{
			InitializeComponent();
		}

		public void Initialize(CMessageData msg, string sLangId)
		{
			_CMessageData = msg;
			_sLangId = sLangId;

			// Details count as present only when cause or remedy is neither null nor empty;
			// without them the expand icon is hidden.
			_bDetails = (msg.Cause != null && msg.Cause != string.Empty)
				|| (msg.Remedy != null && msg.Remedy != string.Empty);

			CDiagnosticData datDiagnostic = msg.Category.DiagnosticData;
			if(_bDetails == true)
			{
				button.Image = Image.FromFile(datDiagnostic.MessageExpandIcon);
			}
			else
			{
				button.Visible = false;
			}

			textBoxCause.Visible = false;
			textBoxRemedy.Visible = false;

			LangTextUpdate();

			label.ForeColor = Color.FromArgb(datDiagnostic.MessageColorFG);
			label.BackColor = Color.FromArgb(datDiagnostic.MessageColorBG);
			button.BackColor = Color.FromArgb(datDiagnostic.MessageColorBG);
			panel.BackColor = Color.FromArgb(datDiagnostic.MessageColorBG);
			textBoxCause.BackColor = Color.FromArgb(datDiagnostic.ContentColorBG);
			textBoxCause.ForeColor = Color.FromArgb(datDiagnostic.ContentColorFG);
			textBoxRemedy.BackColor = Color.FromArgb(datDiagnostic.ContentColorBG);
			textBoxRemedy.ForeColor = Color.FromArgb(datDiagnostic.ContentColorFG);
		}

		internal bool ExecuteExpand(bool bExpand)
		{
			CDiagnosticData datDiagnostic = _CMessageData.Category.DiagnosticData;
			// The icon is reloaded from file on every call, even when the state does not change.
			Image imgOld = button.Image;
			button.Image = Image.FromFile(bExpand == true ? datDiagnostic.MessageCollapseIcon : datDiagnostic.MessageExpandIcon);
			if(imgOld != null) imgOld.Dispose();

			bool bFill = false;

			// Layout and the message's Expanded flag change only on a real state change; the
			// return value tells the caller whether the row was resized.
			if(bExpand != _bControlExpanded)
			{
				CMessageData msg = _CMessageData;
				_bControlExpanded = bExpand;
				if(msg != null) msg.Expanded = bExpand;

				bFill = true;
			}

			if(bFill == true)
			{
				MoveSubControls();
			}

			return(bFill);
		}

		private void MoveSubControls()
		{
			SuspendLayout();

			int iMyWidth = Width;
			int iPy = label.Height;
			if(_bControlExpanded == true)
			{
				bool bCause = _CMessageData.Cause != null && _CMessageData.Cause != string.Empty;
				bool bRemedy = _CMessageData.Remedy != null && _CMessageData.Remedy != string.Empty;

				if(bCause == true)
				{
					int iPx = iMyWidth - this.textBoxCause.Left;
					// When the control is narrower than the box's left edge, the cause box is
					// hidden rather than given a zero or negative width.
					if(iPx <= 0) bCause = false;
					else
					{
						// Reading Lines here has no effect on the result; the count is read again
						// on the next line, after Text was set by LangTextUpdate.
						int i = textBoxCause.Lines.Length;							// this doesn't work until .Text is set.
						// Height is one PreferredHeight plus 1 per line in Lines, so wrapped lines
						// are not counted; e.g. PreferredHeight 20 and 3 lines gives 63.
						textBoxCause.Size = new Size(iPx, (textBoxCause.PreferredHeight + _ciFontCalcHeightTweak) * textBoxCause.Lines.Length);
						textBoxCause.Location = new Point(textBoxCause.Left, iPy);
						iPy += textBoxCause.Height;
					}
				}

				if(bRemedy == true)
				{
					int iPx = iMyWidth - this.textBoxRemedy.Left;
					if(iPx <= 0) bRemedy = false;
					else
					{
						int i = textBoxRemedy.Lines.Length;											// this doesn't work until .Text is set.
						textBoxRemedy.Size = new Size(iPx, (textBoxRemedy.PreferredHeight + _ciFontCalcHeightTweak) * textBoxRemedy.Lines.Length);
						textBoxRemedy.Location = new Point(textBoxRemedy.Left, iPy);
						iPy += textBoxRemedy.Height;
					}
				}

				textBoxCause.Visible = bCause;
				textBoxRemedy.Visible = bRemedy;
			}
			else
			{
				textBoxCause.Visible = false;
				textBoxRemedy.Visible = false;
			}

			// Height is label height, plus any shown detail boxes, plus the bottom bumper; e.g. 24
			// + 63 + 3 gives 90 for panel and control.
			iPy += _ciMessageFootRoom;
			this.panel.Height = iPy;
			this.Height = iPy;

			ResumeLayout();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		internal void OnLanguageIdChanged(string sLangId)
		{
			_sLangId = sLangId;
			LangTextUpdate();
			// Relayout is needed because new text can change the line count and so the row height.
			MoveSubControls();
		}


		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CDiagMessageControl));
			this.button = new System.Windows.Forms.PictureBox();
			this.label = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.textBoxRemedy = new System.Windows.Forms.RichTextBox();
			this.textBoxCause = new System.Windows.Forms.RichTextBox();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// button
			// 
			this.button.Image = ((System.Drawing.Image)(resources.GetObject("button.Image")));
			this.button.Location = new System.Drawing.Point(40, 0);
			this.button.Name = "button";
			this.button.Size = new System.Drawing.Size(32, 32);
			this.button.TabIndex = 0;
			this.button.Click += new System.EventHandler(this.button_Click);
			// 
			// label
			// 
			this.label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.label.Location = new System.Drawing.Point(80, 0);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(296, 24);
			this.label.TabIndex = 1;
			this.label.Text = "";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel.Controls.Add(this.textBoxRemedy);
			this.panel.Controls.Add(this.textBoxCause);
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(376, 32);
			this.panel.TabIndex = 2;
			// 
			// textBoxRemedy
			// 
			this.textBoxRemedy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.textBoxRemedy.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxRemedy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.textBoxRemedy.Location = new System.Drawing.Point(96, 0);
			this.textBoxRemedy.Name = "textBoxRemedy";
			this.textBoxRemedy.Size = new System.Drawing.Size(280, 20);
			this.textBoxRemedy.TabIndex = 1;
			this.textBoxRemedy.Text = "";
			this.textBoxRemedy.Visible = false;
			this.textBoxRemedy.ReadOnly = true;
			// 
			// textBoxCause
			// 
			this.textBoxCause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.textBoxCause.BorderStyle = System.Windows.Forms.BorderStyle.None;

			this.textBoxCause.Font = new System.Drawing.Font("Microsoft Sans Serif", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.textBoxCause.Location = new System.Drawing.Point(96, 0);
			this.textBoxCause.Name = "textBoxCause";
			this.textBoxCause.Size = new System.Drawing.Size(280, 20);
			this.textBoxCause.TabIndex = 0;
			this.textBoxCause.Text = "";
			this.textBoxCause.Visible = false;
			this.textBoxCause.ReadOnly = true;
			// 
			// CDiagMessageControl
			// 
			this.Controls.Add(this.label);
			this.Controls.Add(this.button);
			this.Controls.Add(this.panel);
			this.Name = "CDiagMessageControl";
			this.Size = new System.Drawing.Size(376, 32);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Event Handling
		/// <summary>
		/// The click does not expand directly; it raises OnMessageExpand, and the listener decides
		/// whether to call ExecuteExpand.
		/// </summary>
		private void button_Click(object sender, System.EventArgs e) { RaiseExpand(_CMessageData, !_bControlExpanded); }
		#endregion

		private void LangTextUpdate()
		{
			CMessageData msg = this._CMessageData;
			if(msg != null)
			{
				if(label != null) label.Text = CDiagDisplayControl.LangText(msg.Label, _sLangId);

				CDiagnosticData data = msg.Category.DiagnosticData;
				// The cause box only gets text when the message has a cause, so an empty cause
				// leaves any earlier text in place.
				if(msg.Cause != null && msg.Cause != string.Empty)
				if(data != null && textBoxCause != null)
				{
					string s1 = CDiagDisplayControl.LangText(data.ContentCauseText, _sLangId);
					textBoxCause.Text = s1 + CDiagDisplayControl.LangText(msg.Cause, _sLangId);
					textBoxCause.SelectionStart = 0;
					// The heading text is made bold and the rest regular; the second selection
					// runs from the end of the heading to the end of the text (Mono's RichTextBox
					// throws on a length past the end).
					textBoxCause.SelectionLength = s1.Length;
					textBoxCause.SelectionFont = new System.Drawing.Font(textBoxCause.Font, FontStyle.Bold);
					textBoxCause.SelectionStart = s1.Length;
					textBoxCause.SelectionLength = textBoxCause.TextLength - s1.Length;
					textBoxCause.SelectionFont = new System.Drawing.Font(textBoxCause.Font, FontStyle.Regular);
				}

				if(msg.Remedy != null && msg.Remedy != string.Empty)
				if(data != null && textBoxRemedy != null)
				{
					string s1 = CDiagDisplayControl.LangText(data.ContentRemedyText, _sLangId);
					textBoxRemedy.Text = s1 + CDiagDisplayControl.LangText(msg.Remedy, _sLangId);
					textBoxRemedy.SelectionStart = 0;
					textBoxRemedy.SelectionLength = s1.Length;
					textBoxRemedy.SelectionFont = new System.Drawing.Font(textBoxRemedy.Font, FontStyle.Bold);
					textBoxRemedy.SelectionStart = s1.Length;
					textBoxRemedy.SelectionLength = textBoxRemedy.TextLength - s1.Length;
					textBoxRemedy.SelectionFont = new System.Drawing.Font(textBoxRemedy.Font, FontStyle.Regular);
				}
			}
		}

		internal void RaiseExpand(CMessageData msg, bool bExpand)
		{
			if(OnMessageExpand != null) OnMessageExpand(_CMessageData.Category, msg, bExpand);
		}
		#endregion


		#region Properties
		/// <summary>
		/// Throws if Initialize has not been called.
		/// </summary>
		public uint OrderId { get { return _CMessageData.OrderId; } }

		#endregion

	}
}
