/*
 * Shows one logbook entry as a row of index, date and message labels plus a Details button. A
 * click opens a fresh LogBookDetails window owned by the module's form. It then raises
 * RequestDetails with the logbook type, the entry index and the row, so a subscriber can push
 * detail lines into logBookDetails through addLine. Type and index must be set before the click,
 * since the click reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace WelleTro.Welnevan.SDKModule.LogbookModule
{
	/// <summary>
	/// One logbook entry row: index, date and message as the device sent them, and a button that
	/// requests the entry's details. The detail lines arrive one by one in logBookDetails.
	/// </summary>
	public class LogBookControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region "Member Variables"
		private LogbookModule _logbookModule;
		private string _languageID;
		private byte _logBookIndex;
		private byte _logBookType;
		private DevExpress.XtraEditors.LabelControl labelControlIndex;
		private DevExpress.XtraEditors.LabelControl labelControlDate;
		private DevExpress.XtraEditors.LabelControl labelControlMessage;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDetails;
		/// <summary>
		/// The window that shows the detail lines of the last details request.
		/// </summary>
		internal LogBookDetails logBookDetails;
		#endregion

		/// <summary>
		/// Raised by the details button with the logbook type, the entry index and this row.
		/// </summary>
		public event RequestDetailsDelegate RequestDetails;

		#region Constructor
		public LogBookControl(LogbookModule logbookModule, string languageID)
		{
			_logbookModule = logbookModule;
			_languageID = languageID;
			InitializeComponent();
		}
		#endregion

		#region Properties
		public byte LogBookIndex
		{
			get { return _logBookIndex; }
			set
			{
				// Stores the index and mirrors it in the index label; LogBookType has no label and
				// only stores its value.
				_logBookIndex = value;
				labelControlIndex.Text = value.ToString();
			}
		}

		public byte LogBookType
		{
			get { return _logBookType; }
			set { _logBookType = value; }
		}

		public string LabelDate
		{
			get { return labelControlDate.Text; }
			set { labelControlDate.Text = value; }
		}

		public string LabelMessage
		{
			get { return labelControlMessage.Text; }
			set { labelControlMessage.Text = value; }
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.labelControlIndex = new DevExpress.XtraEditors.LabelControl();
			this.labelControlDate = new DevExpress.XtraEditors.LabelControl();
			this.labelControlMessage = new DevExpress.XtraEditors.LabelControl();
			this.simpleButtonDetails = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// labelControlIndex
			// 
			this.labelControlIndex.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControlIndex.Location = new System.Drawing.Point(4, 12);
			this.labelControlIndex.Name = "labelControlIndex";
			this.labelControlIndex.Size = new System.Drawing.Size(40, 16);
			this.labelControlIndex.TabIndex = 0;
			// 
			// labelControlDate
			// 
			this.labelControlDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControlDate.Location = new System.Drawing.Point(48, 12);
			this.labelControlDate.Name = "labelControlDate";
			this.labelControlDate.Size = new System.Drawing.Size(150, 16);
			this.labelControlDate.TabIndex = 1;
			// 
			// labelControlMessage
			// 
			this.labelControlMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelControlMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControlMessage.Location = new System.Drawing.Point(202, 12);
			this.labelControlMessage.Name = "labelControlMessage";
			this.labelControlMessage.Size = new System.Drawing.Size(318, 16);
			this.labelControlMessage.TabIndex = 2;
			// 
			// simpleButtonDetails
			// 
			this.simpleButtonDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButtonDetails.Location = new System.Drawing.Point(524, 8);
			this.simpleButtonDetails.Name = "simpleButtonDetails";
			this.simpleButtonDetails.Size = new System.Drawing.Size(72, 24);
			this.simpleButtonDetails.TabIndex = 3;
			this.simpleButtonDetails.Text = "Details";
			this.simpleButtonDetails.Click += new System.EventHandler(this.simpleButtonDetails_Click);
			// 
			// LogBookControl
			// 
			this.Controls.Add(this.labelControlIndex);
			this.Controls.Add(this.labelControlDate);
			this.Controls.Add(this.labelControlMessage);
			this.Controls.Add(this.simpleButtonDetails);
			this.Name = "LogBookControl";
			this.Size = new System.Drawing.Size(600, 40);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Opens a new details window for this entry and asks the module for the entry's lines.
		/// </summary>
		private void simpleButtonDetails_Click(object sender, System.EventArgs e)
		{
			logBookDetails = new LogBookDetails();
			// Only the code "de" gives the German title; any other code gives English, e.g. index
			// 7 with "en" gives "Logbook entry 7".
			logBookDetails.Text = (_languageID == "de" ? "Logbucheintrag " : "Logbook entry ") + _logBookIndex;
			// The window is shown before the event is raised, so lines a handler adds at once
			// appear in an open window; each click replaces the field, so older windows stop
			// getting lines.
			logBookDetails.Show(_logbookModule.FindForm());
			if (RequestDetails != null)
			{
				RequestDetails(_logBookType, _logBookIndex, this);
			}
		}
	}

	/// <summary>
	/// The detail lines of one logbook entry, in the order they arrive.
	/// </summary>
	public class LogBookDetails : DevExpress.XtraEditors.XtraForm
	{
		private DevExpress.XtraEditors.ListBoxControl listBoxControlLines;

		public LogBookDetails()
		{
			this.listBoxControlLines = new DevExpress.XtraEditors.ListBoxControl();
			this.listBoxControlLines.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxControlLines.Name = "listBoxControlLines";
			this.Controls.Add(this.listBoxControlLines);
			this.ShowInTaskbar = false;
			this.Size = new System.Drawing.Size(420, 220);
		}

		public void addLine(string line)
		{
			// Lines are appended in call order and never cleared.
			listBoxControlLines.Items.Add(line);
		}
	}
}
