using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DiagControls
{
	/// <summary>
	/// Zusammenfassung für CDiagCategoryControl.
	/// </summary>
	public class CDiagCategoryControl : System.Windows.Forms.UserControl
	{
		private string _sLangId = String.Empty;

		private CCategoryData _CCategory = null;
		private bool _bControlExpanded = false;

		// the active messages
		private ArrayList _alActiveMessages = new ArrayList();
		/// <summary>
		/// Keyed by OrderId and holding the same controls as _alActiveMessages; both must be
		/// changed together. The list gives the display order, the table gives lookup.
		/// </summary>
		private Hashtable _htActiveMessages = new Hashtable();

		private bool _bRuns = false;
		private bool _bGreyControl = false;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.PictureBox button;

		public CDiagCategoryControl()
		{
			InitializeComponent();
		}

		

		#region public methods and properties

		/// <summary>
		/// Must be called before the control is shown; IsGood, Id and the icon reload all read the
		/// category set here.
		/// </summary>
		public void Initialize(CCategoryData cat, String sLangId)
		{
			this._CCategory = cat;
			this._sLangId = sLangId;

			CDiagnosticData extData = cat.DiagnosticData;

			LangTextUpdate();
			// A good category has no expand button; note MoveSubControls later sets visibility
			// from Active anyway.
			if (cat.IsGood)
			{
				button.Visible = false;
			}
			else
			{
				button.Image = Image.FromFile(extData.CategoryExpandIcon);
			}

			pictureBox.Image = Image.FromFile(cat.DisplayIcon);
			
			label.ForeColor = Color.FromArgb(extData.CategoryColorFG);

			label.BackColor = Color.FromArgb(extData.CategoryColorBG);
			pictureBox.BackColor = Color.FromArgb(extData.CategoryColorBG);
			button.BackColor = Color.FromArgb(extData.CategoryColorBG);
			panel.BackColor = Color.FromArgb(extData.CategoryColorBG);
		}

		#endregion

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region message handling

		internal bool CategoryMessageUpdate(CMessageData msg, bool bActivated)
		{
			bool redraw = false;
			CDiagMessageControl messageControl;
			
			if (bActivated)
			{
				// add if not already contained
				if (!_htActiveMessages.Contains(msg.OrderId))
				{
					redraw = true;

					// create new Control for messages
					messageControl= new CDiagMessageControl();

					// initialize this Control
					messageControl.Initialize(msg, _sLangId);
					messageControl.Visible = false;
					// The handler binds the Invoke of the delegate present at this moment;
					// handlers added to OnCategoryMessageExpand later are not reached, and if none
					// is attached yet this line throws.
					messageControl.OnMessageExpand += new CDiagMessageControl.MessageExpand(this._categoryMessageExpand.Invoke);

					// this is important
					// note: the order of adding into the controls is responsible for the order 
					// of updating (e.g. DoLayout (which will cause DoLayout in sub controls), BackgroundColor)
					this.Controls.Add(messageControl);
					

					// compute position in list for new message based on orderId attribute
					int pos = 0;
					// Finds the first message with a higher OrderId, so the list stays sorted
					// ascending; equal ids cannot occur because the hashtable guards against
					// duplicates. Example: ids 2, 5, 9 and new 6 give pos 2.
					foreach (CDiagMessageControl ctrla in _alActiveMessages)
					{
						if (ctrla.OrderId > msg.OrderId)
						{
							break;
						}
						++pos;
					}

					this._htActiveMessages.Add(msg.OrderId, messageControl);
					this._alActiveMessages.Insert(pos, messageControl);
				}
			}
			else
			{
				// remove if still contained
				if (_htActiveMessages.Contains(msg.OrderId))
				{
					redraw = true;
					messageControl = (CDiagMessageControl)_htActiveMessages[msg.OrderId];
					this._htActiveMessages.Remove(msg.OrderId);
					foreach (CDiagMessageControl ctrla in _alActiveMessages)
					{
						if (ctrla.OrderId == msg.OrderId)
						{
							this._alActiveMessages.Remove(ctrla);
							break;
						}
					}
					// hiding  the control seems to be faster
					messageControl.Visible = false;
					// A new delegate built from the current Invoke only detaches if
					// _categoryMessageExpand still holds the same handlers as when the message was
					// added.
					messageControl.OnMessageExpand -= new CDiagMessageControl.MessageExpand(this._categoryMessageExpand.Invoke);

					// this is important
					// note: the order of adding into the controls is responsible for the order 
					// of updating (e.g. DoLayout (which will cause DoLayout in sub controls), BackgroundColor)
					this.Controls.Remove(messageControl);
					messageControl.Dispose();
				}
			}

			if (redraw)
			{
				MoveSubControls();
			}

			return redraw;
		}

		internal bool ExecuteExpand(CMessageData msg, bool bExpand)
		{
			// A null message means the category header itself is expanded or collapsed; otherwise
			// the request goes to that message's control.
			if (msg == null)
			{
				CDiagnosticData extData = _CCategory.DiagnosticData;
				Image oldButtonImage = button.Image;
				if (bExpand)
				{
					button.Image = Image.FromFile(extData.CategoryCollapseIcon);
				}
				else
				{
					button.Image = Image.FromFile(extData.CategoryExpandIcon);
				}
				if (oldButtonImage != null)
				{
					oldButtonImage.Dispose();
				}
			}
			bool redraw = false;
			if (msg != null)
			{
				if (_htActiveMessages.Contains(msg.OrderId))
				{
					CDiagMessageControl message = (CDiagMessageControl)_htActiveMessages[msg.OrderId];
					if (message != null)
					{
						redraw = message.ExecuteExpand(bExpand);
					}
				}
			}
			else
			{
				// Redraw only when the state really changes, so repeated requests cost no layout
				// pass.
				if (bExpand != _bControlExpanded)
				{
					this._bControlExpanded = bExpand;
					redraw = true;
				}
			}

			if (redraw)
			{
				MoveSubControls();
			}
			return redraw;
		}

		private void MoveSubControls()
		{
			base.SuspendLayout();
			int width = this.Width;
			// Messages stack below the header panel; when collapsed yOffset stays at the panel
			// height, so the control shrinks to the header alone. Example: header 40 and two
			// expanded messages of 30 give a height of 100.
			int yOffset = panel.Height;
			
			foreach (CDiagMessageControl ctrl in _alActiveMessages)
			{
				ctrl.Size = new Size(width, ctrl.Height);
				ctrl.Location = new Point(0, yOffset);
				if (_bControlExpanded)
				{
					yOffset += ctrl.Height;
				}
				// Collapsed messages keep their positions at the header's bottom edge and are only
				// hidden, so expanding needs no other state.
				ctrl.Visible = _bControlExpanded;
			}

			// button
			button.Enabled = this.Active;
			button.Visible = this.Active;

			pictureBox_Enable(this.ControlEnable());
			
			this.Height = yOffset;
			base.ResumeLayout();
		}

		#endregion
		#region properties

		/// <summary>
		/// The icon is shown in colour only while running, not greyed, and either having active
		/// messages or being good.
		/// </summary>
		private bool ControlEnable()
		{
			if (Active || IsGood)
			{
				if (_bRuns)
				{
					return !_bGreyControl;
				}
			}
			return false;
		}

		internal void OnLanguageIdChanged(String sLangId)
		{
			_sLangId = sLangId;
			LangTextUpdate();

			// Language changes are passed on to every active message, then the layout is redone
			// since text sizes may change heights.
			if (_alActiveMessages != null)
			{
				// delegate to messages
				foreach (CDiagMessageControl msg in _alActiveMessages)
				{
					if (msg != null)
						msg.OnLanguageIdChanged(sLangId);
				}
			}

			this.MoveSubControls();
		}

		public bool IsGood
		{
			get
			{
				return _CCategory.IsGood;
			}
		}

		public bool Runs
		{
			get
			{
				return _bRuns;
			}
			set
			{
				this._bRuns = value;
				pictureBox_Enable(ControlEnable());
			}
		}

		public bool GreyControl
		{
			get
			{
				return _bGreyControl;
			}
			set
			{
				this._bGreyControl = value;
				pictureBox_Enable(ControlEnable());
			}
		}

		public CCategoryData CategoryData
		{
			get
			{
				return _CCategory;
			}
		}

		public string Id
		{
			get
			{
				return _CCategory.Id;
			}
		}

		public bool Active
		{
			get
			{
				return (_alActiveMessages.Count > 0);
			}
		}

		public bool ShowInactive
		{
			get
			{
				return this._CCategory.ShowInactive;
			}
		}

		public int Index
		{
			get
			{
				return _CCategory.Index;
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CDiagCategoryControl));
			this.panel = new System.Windows.Forms.Panel();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.label = new System.Windows.Forms.Label();
			this.button = new System.Windows.Forms.PictureBox();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.Controls.Add(this.pictureBox);
			this.panel.Controls.Add(this.label);
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(640, 40);
			this.panel.TabIndex = 0;
			// 
			// pictureBox
			// 
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
			this.pictureBox.Location = new System.Drawing.Point(40, 4);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(32, 32);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// label
			// 
			this.label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label.Location = new System.Drawing.Point(76, 0);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(564, 40);
			this.label.TabIndex = 0;
			this.label.Text = "remove text";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button
			// 
			this.button.BackColor = System.Drawing.Color.Transparent;
			this.button.Image = ((System.Drawing.Image)(resources.GetObject("button.Image")));
			this.button.Location = new System.Drawing.Point(4, 4);
			this.button.Name = "button";
			this.button.Size = new System.Drawing.Size(32, 32);
			this.button.TabIndex = 0;
			this.button.TabStop = false;
			this.button.Click += new System.EventHandler(this.button_Click);
			// 
			// CDiagCategoryControl
			// 
			this.Controls.Add(this.button);
			this.Controls.Add(this.panel);
			this.Name = "CDiagCategoryControl";
			this.Size = new System.Drawing.Size(640, 40);
			this.SizeChanged += new System.EventHandler(this.CDiagCategoryControl_SizeChanged);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region helper functions

		private void pictureBox_Enable(bool bEnable)
		{
			// Skipping an unchanged state matters: the greyed bitmap is made from the current
			// image, so greying twice would grey an already greyed picture.
			if (pictureBox.Enabled != bEnable)
			{
				pictureBox.Enabled = bEnable;
				Image oldImage = pictureBox.Image;
				if (pictureBox.Enabled)
				{
					// Reloaded from file because the greyed bitmap replaced the original image.
					pictureBox.Image = Image.FromFile(this._CCategory.DisplayIcon);
				}
				else
				{
					Bitmap bitmap = new Bitmap(pictureBox.Image.Width, pictureBox.Image.Height);
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						ControlPaint.DrawImageDisabled(g, pictureBox.Image, 0, 0, Color.Transparent);
					}
					pictureBox.Image = bitmap;
				}
				if (oldImage != null)
				{
					oldImage.Dispose();
				}
			}
		}

		private void LangTextUpdate()
		{
			if ((label != null) && (_CCategory != null))
			{
				label.Text = CDiagDisplayControl.LangText(_CCategory.Label, _sLangId);
			}
		}


		#endregion

		#region event handling

		internal delegate void CategoryMessageExpand(CCategoryData cat, 
			CMessageData msg, bool bExpand);
		private CategoryMessageExpand _categoryMessageExpand;
		internal event CategoryMessageExpand OnCategoryMessageExpand
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { _categoryMessageExpand += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { _categoryMessageExpand -= value; }
		}
		internal void StartExpand(CMessageData msg, bool bExpand)
		{
			RaiseExpand(this._CCategory, msg, bExpand);
		}

		internal void RaiseExpand(CCategoryData cat, CMessageData msg, bool bExpand)
		{
			CategoryMessageExpand handler = _categoryMessageExpand;
			if (handler != null)
			{
				handler(cat, msg, bExpand);
			}
		}

		private void button_Click(object sender, System.EventArgs e)
		{
			// The click does not toggle directly; it raises the event and the state changes only
			// when ExecuteExpand is called back.
			StartExpand(null, !this._bControlExpanded);
		}

		private void CDiagCategoryControl_SizeChanged(object sender, System.EventArgs e)
		{
			MoveSubControls();
		}

		#endregion

	}
}
