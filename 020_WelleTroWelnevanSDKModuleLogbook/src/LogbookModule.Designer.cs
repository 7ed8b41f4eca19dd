using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace WelleTro.Welnevan.SDKModule.LogbookModule
{
    public partial class LogbookModule
    {
        #region Component Designer generated code
        /// <summary>
        /// Per logbook, top to bottom: the name, "n / max", the progress bar and the Clear button,
        /// then the group that the expand button opens: the "entries to read" text, the slider,
        /// "k / n", the Read button and the group of entry rows; a separator line ends the logbook.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.labelControlNameLogbook1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFrontTextLogbook1 = new DevExpress.XtraEditors.LabelControl();
            this.labelNumEntriesLogbook1 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarLogbook1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.trackBarControlLogbook1 = new DevExpress.XtraEditors.TrackBarControl();
            this.simpleButtonReadLogbook1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClearLogbook1 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlNumReadLogbook1 = new System.Windows.Forms.Label();
            this.label1Logbook1 = new System.Windows.Forms.Label();
            this.labelControlNameLogbook2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFrontTextLogbook2 = new DevExpress.XtraEditors.LabelControl();
            this.labelNumEntriesLogbook2 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarLogbook2 = new DevExpress.XtraEditors.ProgressBarControl();
            this.trackBarControlLogbook2 = new DevExpress.XtraEditors.TrackBarControl();
            this.simpleButtonReadLogbook2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClearLogbook2 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlNumReadLogbook2 = new System.Windows.Forms.Label();
            this.label1Logbook2 = new System.Windows.Forms.Label();
            this.labelControlNameLogbook3 = new System.Windows.Forms.Label();
            this.labelControlFrontTextLogbook3 = new DevExpress.XtraEditors.LabelControl();
            this.labelNumEntriesLogbook3 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarLogbook3 = new DevExpress.XtraEditors.ProgressBarControl();
            this.trackBarControlLogbook3 = new DevExpress.XtraEditors.TrackBarControl();
            this.simpleButtonReadLogbook3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClearLogbook3 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlNumReadLogbook3 = new System.Windows.Forms.Label();
            this.label1Logbook3 = new System.Windows.Forms.Label();
            this.labelControlNameLogbook4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFrontTextLogbook4 = new DevExpress.XtraEditors.LabelControl();
            this.labelNumEntriesLogbook4 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarLogbook4 = new DevExpress.XtraEditors.ProgressBarControl();
            this.trackBarControlLogbook4 = new DevExpress.XtraEditors.TrackBarControl();
            this.simpleButtonReadLogbook4 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClearLogbook4 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlNumReadLogbook4 = new System.Windows.Forms.Label();
            this.label1Logbook4 = new System.Windows.Forms.Label();
            this.labelControlNameLogbook5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFrontTextLogbook5 = new DevExpress.XtraEditors.LabelControl();
            this.labelNumEntriesLogbook5 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarLogbook5 = new DevExpress.XtraEditors.ProgressBarControl();
            this.trackBarControlLogbook5 = new DevExpress.XtraEditors.TrackBarControl();
            this.simpleButtonReadLogbook5 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClearLogbook5 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlNumReadLogbook5 = new System.Windows.Forms.Label();
            this.label1Logbook5 = new System.Windows.Forms.Label();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupLogbook1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupLogbookItems1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem45 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupLogbook2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupLogbookItems2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.label2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem46 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupLogbook3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupLogbookItems3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem47 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupLogbook4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupLogbookItems4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem48 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupLogbook5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupLogbookItems5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem39 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem40 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem42 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem43 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem49 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem41 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook5)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.labelControlNameLogbook1);
            this.layoutControl1.Controls.Add(this.labelControlFrontTextLogbook1);
            this.layoutControl1.Controls.Add(this.labelNumEntriesLogbook1);
            this.layoutControl1.Controls.Add(this.progressBarLogbook1);
            this.layoutControl1.Controls.Add(this.trackBarControlLogbook1);
            this.layoutControl1.Controls.Add(this.simpleButtonReadLogbook1);
            this.layoutControl1.Controls.Add(this.simpleButtonClearLogbook1);
            this.layoutControl1.Controls.Add(this.labelControlNumReadLogbook1);
            this.layoutControl1.Controls.Add(this.label1Logbook1);
            this.layoutControl1.Controls.Add(this.labelControlNameLogbook2);
            this.layoutControl1.Controls.Add(this.labelControlFrontTextLogbook2);
            this.layoutControl1.Controls.Add(this.labelNumEntriesLogbook2);
            this.layoutControl1.Controls.Add(this.progressBarLogbook2);
            this.layoutControl1.Controls.Add(this.trackBarControlLogbook2);
            this.layoutControl1.Controls.Add(this.simpleButtonReadLogbook2);
            this.layoutControl1.Controls.Add(this.simpleButtonClearLogbook2);
            this.layoutControl1.Controls.Add(this.labelControlNumReadLogbook2);
            this.layoutControl1.Controls.Add(this.label1Logbook2);
            this.layoutControl1.Controls.Add(this.labelControlNameLogbook3);
            this.layoutControl1.Controls.Add(this.labelControlFrontTextLogbook3);
            this.layoutControl1.Controls.Add(this.labelNumEntriesLogbook3);
            this.layoutControl1.Controls.Add(this.progressBarLogbook3);
            this.layoutControl1.Controls.Add(this.trackBarControlLogbook3);
            this.layoutControl1.Controls.Add(this.simpleButtonReadLogbook3);
            this.layoutControl1.Controls.Add(this.simpleButtonClearLogbook3);
            this.layoutControl1.Controls.Add(this.labelControlNumReadLogbook3);
            this.layoutControl1.Controls.Add(this.label1Logbook3);
            this.layoutControl1.Controls.Add(this.labelControlNameLogbook4);
            this.layoutControl1.Controls.Add(this.labelControlFrontTextLogbook4);
            this.layoutControl1.Controls.Add(this.labelNumEntriesLogbook4);
            this.layoutControl1.Controls.Add(this.progressBarLogbook4);
            this.layoutControl1.Controls.Add(this.trackBarControlLogbook4);
            this.layoutControl1.Controls.Add(this.simpleButtonReadLogbook4);
            this.layoutControl1.Controls.Add(this.simpleButtonClearLogbook4);
            this.layoutControl1.Controls.Add(this.labelControlNumReadLogbook4);
            this.layoutControl1.Controls.Add(this.label1Logbook4);
            this.layoutControl1.Controls.Add(this.labelControlNameLogbook5);
            this.layoutControl1.Controls.Add(this.labelControlFrontTextLogbook5);
            this.layoutControl1.Controls.Add(this.labelNumEntriesLogbook5);
            this.layoutControl1.Controls.Add(this.progressBarLogbook5);
            this.layoutControl1.Controls.Add(this.trackBarControlLogbook5);
            this.layoutControl1.Controls.Add(this.simpleButtonReadLogbook5);
            this.layoutControl1.Controls.Add(this.simpleButtonClearLogbook5);
            this.layoutControl1.Controls.Add(this.labelControlNumReadLogbook5);
            this.layoutControl1.Controls.Add(this.label1Logbook5);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(640, 600);
            this.layoutControl1.TabIndex = 0;
            // 
            // labelControlNameLogbook1
            // 
            this.labelControlNameLogbook1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControlNameLogbook1.Name = "labelControlNameLogbook1";
            this.labelControlNameLogbook1.TabIndex = 0;
            this.labelControlNameLogbook1.Text = "Calibration logbook";
            // 
            // labelNumEntriesLogbook1
            // 
            this.labelNumEntriesLogbook1.Name = "labelNumEntriesLogbook1";
            this.labelNumEntriesLogbook1.TabIndex = 1;
            this.labelNumEntriesLogbook1.Text = "- / -";
            // 
            // progressBarLogbook1
            // 
            this.progressBarLogbook1.Name = "progressBarLogbook1";
            this.progressBarLogbook1.Size = new System.Drawing.Size(400, 18);
            this.progressBarLogbook1.TabIndex = 2;
            // 
            // simpleButtonClearLogbook1
            // 
            this.simpleButtonClearLogbook1.Name = "simpleButtonClearLogbook1";
            this.simpleButtonClearLogbook1.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonClearLogbook1.TabIndex = 3;
            this.simpleButtonClearLogbook1.Text = "Delete";
            this.simpleButtonClearLogbook1.Click += new System.EventHandler(this.simpleButtonClearLogbook1_Click);
            // 
            // labelControlFrontTextLogbook1
            // 
            this.labelControlFrontTextLogbook1.Name = "labelControlFrontTextLogbook1";
            this.labelControlFrontTextLogbook1.TabIndex = 4;
            this.labelControlFrontTextLogbook1.Text = "Number of entries to read";
            // 
            // trackBarControlLogbook1
            // 
            this.trackBarControlLogbook1.Name = "trackBarControlLogbook1";
            this.trackBarControlLogbook1.TabIndex = 5;
            this.trackBarControlLogbook1.EditValueChanged += new System.EventHandler(this.trackBarControlLogbook1_EditValueChanged);
            // 
            // labelControlNumReadLogbook1
            // 
            this.labelControlNumReadLogbook1.AutoSize = true;
            this.labelControlNumReadLogbook1.Name = "labelControlNumReadLogbook1";
            this.labelControlNumReadLogbook1.TabIndex = 6;
            // 
            // simpleButtonReadLogbook1
            // 
            this.simpleButtonReadLogbook1.Name = "simpleButtonReadLogbook1";
            this.simpleButtonReadLogbook1.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonReadLogbook1.TabIndex = 7;
            this.simpleButtonReadLogbook1.Text = "Read";
            this.simpleButtonReadLogbook1.Click += new System.EventHandler(this.simpleButtonReadLogbook1_Click);
            // 
            // label1Logbook1
            // 
            this.label1Logbook1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1Logbook1.Name = "label1Logbook1";
            this.label1Logbook1.Size = new System.Drawing.Size(400, 2);
            this.label1Logbook1.TabIndex = 8;
            // 
            // labelControlNameLogbook2
            // 
            this.labelControlNameLogbook2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControlNameLogbook2.Name = "labelControlNameLogbook2";
            this.labelControlNameLogbook2.TabIndex = 9;
            this.labelControlNameLogbook2.Text = "Event logbook";
            // 
            // labelNumEntriesLogbook2
            // 
            this.labelNumEntriesLogbook2.Name = "labelNumEntriesLogbook2";
            this.labelNumEntriesLogbook2.TabIndex = 10;
            this.labelNumEntriesLogbook2.Text = "- / -";
            // 
            // progressBarLogbook2
            // 
            this.progressBarLogbook2.Name = "progressBarLogbook2";
            this.progressBarLogbook2.Size = new System.Drawing.Size(400, 18);
            this.progressBarLogbook2.TabIndex = 11;
            // 
            // simpleButtonClearLogbook2
            // 
            this.simpleButtonClearLogbook2.Name = "simpleButtonClearLogbook2";
            this.simpleButtonClearLogbook2.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonClearLogbook2.TabIndex = 12;
            this.simpleButtonClearLogbook2.Text = "Delete";
            this.simpleButtonClearLogbook2.Click += new System.EventHandler(this.simpleButtonClearLogbook2_Click);
            // 
            // labelControlFrontTextLogbook2
            // 
            this.labelControlFrontTextLogbook2.Name = "labelControlFrontTextLogbook2";
            this.labelControlFrontTextLogbook2.TabIndex = 13;
            this.labelControlFrontTextLogbook2.Text = "Number of entries to read";
            // 
            // trackBarControlLogbook2
            // 
            this.trackBarControlLogbook2.Name = "trackBarControlLogbook2";
            this.trackBarControlLogbook2.TabIndex = 14;
            this.trackBarControlLogbook2.EditValueChanged += new System.EventHandler(this.trackBarControlLogbook2_EditValueChanged);
            // 
            // labelControlNumReadLogbook2
            // 
            this.labelControlNumReadLogbook2.AutoSize = true;
            this.labelControlNumReadLogbook2.Name = "labelControlNumReadLogbook2";
            this.labelControlNumReadLogbook2.TabIndex = 15;
            // 
            // simpleButtonReadLogbook2
            // 
            this.simpleButtonReadLogbook2.Name = "simpleButtonReadLogbook2";
            this.simpleButtonReadLogbook2.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonReadLogbook2.TabIndex = 16;
            this.simpleButtonReadLogbook2.Text = "Read";
            this.simpleButtonReadLogbook2.Click += new System.EventHandler(this.simpleButtonReadLogbook2_Click);
            // 
            // label1Logbook2
            // 
            this.label1Logbook2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1Logbook2.Name = "label1Logbook2";
            this.label1Logbook2.Size = new System.Drawing.Size(400, 2);
            this.label1Logbook2.TabIndex = 17;
            // 
            // labelControlNameLogbook3
            // 
            this.labelControlNameLogbook3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControlNameLogbook3.Name = "labelControlNameLogbook3";
            this.labelControlNameLogbook3.TabIndex = 18;
            this.labelControlNameLogbook3.Text = "Parameter logbook";
            // 
            // labelNumEntriesLogbook3
            // 
            this.labelNumEntriesLogbook3.Name = "labelNumEntriesLogbook3";
            this.labelNumEntriesLogbook3.TabIndex = 19;
            this.labelNumEntriesLogbook3.Text = "- / -";
            // 
            // progressBarLogbook3
            // 
            this.progressBarLogbook3.Name = "progressBarLogbook3";
            this.progressBarLogbook3.Size = new System.Drawing.Size(400, 18);
            this.progressBarLogbook3.TabIndex = 20;
            // 
            // simpleButtonClearLogbook3
            // 
            this.simpleButtonClearLogbook3.Name = "simpleButtonClearLogbook3";
            this.simpleButtonClearLogbook3.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonClearLogbook3.TabIndex = 21;
            this.simpleButtonClearLogbook3.Text = "Delete";
            this.simpleButtonClearLogbook3.Click += new System.EventHandler(this.simpleButtonClearLogbook3_Click);
            // 
            // labelControlFrontTextLogbook3
            // 
            this.labelControlFrontTextLogbook3.Name = "labelControlFrontTextLogbook3";
            this.labelControlFrontTextLogbook3.TabIndex = 22;
            this.labelControlFrontTextLogbook3.Text = "Number of entries to read";
            // 
            // trackBarControlLogbook3
            // 
            this.trackBarControlLogbook3.Name = "trackBarControlLogbook3";
            this.trackBarControlLogbook3.TabIndex = 23;
            this.trackBarControlLogbook3.EditValueChanged += new System.EventHandler(this.trackBarControlLogbook3_EditValueChanged);
            // 
            // labelControlNumReadLogbook3
            // 
            this.labelControlNumReadLogbook3.AutoSize = true;
            this.labelControlNumReadLogbook3.Name = "labelControlNumReadLogbook3";
            this.labelControlNumReadLogbook3.TabIndex = 24;
            // 
            // simpleButtonReadLogbook3
            // 
            this.simpleButtonReadLogbook3.Name = "simpleButtonReadLogbook3";
            this.simpleButtonReadLogbook3.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonReadLogbook3.TabIndex = 25;
            this.simpleButtonReadLogbook3.Text = "Read";
            this.simpleButtonReadLogbook3.Click += new System.EventHandler(this.simpleButtonReadLogbook3_Click);
            // 
            // label1Logbook3
            // 
            this.label1Logbook3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1Logbook3.Name = "label1Logbook3";
            this.label1Logbook3.Size = new System.Drawing.Size(400, 2);
            this.label1Logbook3.TabIndex = 26;
            // 
            // labelControlNameLogbook4
            // 
            this.labelControlNameLogbook4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControlNameLogbook4.Name = "labelControlNameLogbook4";
            this.labelControlNameLogbook4.TabIndex = 27;
            this.labelControlNameLogbook4.Text = "User logbook";
            // 
            // labelNumEntriesLogbook4
            // 
            this.labelNumEntriesLogbook4.Name = "labelNumEntriesLogbook4";
            this.labelNumEntriesLogbook4.TabIndex = 28;
            this.labelNumEntriesLogbook4.Text = "- / -";
            // 
            // progressBarLogbook4
            // 
            this.progressBarLogbook4.Name = "progressBarLogbook4";
            this.progressBarLogbook4.Size = new System.Drawing.Size(400, 18);
            this.progressBarLogbook4.TabIndex = 29;
            // 
            // simpleButtonClearLogbook4
            // 
            this.simpleButtonClearLogbook4.Name = "simpleButtonClearLogbook4";
            this.simpleButtonClearLogbook4.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonClearLogbook4.TabIndex = 30;
            this.simpleButtonClearLogbook4.Text = "Delete";
            this.simpleButtonClearLogbook4.Click += new System.EventHandler(this.simpleButtonClearLogbook4_Click);
            // 
            // labelControlFrontTextLogbook4
            // 
            this.labelControlFrontTextLogbook4.Name = "labelControlFrontTextLogbook4";
            this.labelControlFrontTextLogbook4.TabIndex = 31;
            this.labelControlFrontTextLogbook4.Text = "Number of entries to read";
            // 
            // trackBarControlLogbook4
            // 
            this.trackBarControlLogbook4.Name = "trackBarControlLogbook4";
            this.trackBarControlLogbook4.TabIndex = 32;
            this.trackBarControlLogbook4.EditValueChanged += new System.EventHandler(this.trackBarControlLogbook4_EditValueChanged);
            // 
            // labelControlNumReadLogbook4
            // 
            this.labelControlNumReadLogbook4.AutoSize = true;
            this.labelControlNumReadLogbook4.Name = "labelControlNumReadLogbook4";
            this.labelControlNumReadLogbook4.TabIndex = 33;
            // 
            // simpleButtonReadLogbook4
            // 
            this.simpleButtonReadLogbook4.Name = "simpleButtonReadLogbook4";
            this.simpleButtonReadLogbook4.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonReadLogbook4.TabIndex = 34;
            this.simpleButtonReadLogbook4.Text = "Read";
            this.simpleButtonReadLogbook4.Click += new System.EventHandler(this.simpleButtonReadLogbook4_Click);
            // 
            // label1Logbook4
            // 
            this.label1Logbook4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1Logbook4.Name = "label1Logbook4";
            this.label1Logbook4.Size = new System.Drawing.Size(400, 2);
            this.label1Logbook4.TabIndex = 35;
            // 
            // labelControlNameLogbook5
            // 
            this.labelControlNameLogbook5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControlNameLogbook5.Name = "labelControlNameLogbook5";
            this.labelControlNameLogbook5.TabIndex = 36;
            this.labelControlNameLogbook5.Text = "Device history";
            // 
            // labelNumEntriesLogbook5
            // 
            this.labelNumEntriesLogbook5.Name = "labelNumEntriesLogbook5";
            this.labelNumEntriesLogbook5.TabIndex = 37;
            this.labelNumEntriesLogbook5.Text = "- / -";
            // 
            // progressBarLogbook5
            // 
            this.progressBarLogbook5.Name = "progressBarLogbook5";
            this.progressBarLogbook5.Size = new System.Drawing.Size(400, 18);
            this.progressBarLogbook5.TabIndex = 38;
            // 
            // simpleButtonClearLogbook5
            // 
            this.simpleButtonClearLogbook5.Name = "simpleButtonClearLogbook5";
            this.simpleButtonClearLogbook5.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonClearLogbook5.TabIndex = 39;
            this.simpleButtonClearLogbook5.Text = "Delete";
            this.simpleButtonClearLogbook5.Click += new System.EventHandler(this.simpleButtonClearLogbook5_Click);
            // 
            // labelControlFrontTextLogbook5
            // 
            this.labelControlFrontTextLogbook5.Name = "labelControlFrontTextLogbook5";
            this.labelControlFrontTextLogbook5.TabIndex = 40;
            this.labelControlFrontTextLogbook5.Text = "Number of entries to read";
            // 
            // trackBarControlLogbook5
            // 
            this.trackBarControlLogbook5.Name = "trackBarControlLogbook5";
            this.trackBarControlLogbook5.TabIndex = 41;
            this.trackBarControlLogbook5.EditValueChanged += new System.EventHandler(this.trackBarControlLogbook5_EditValueChanged);
            // 
            // labelControlNumReadLogbook5
            // 
            this.labelControlNumReadLogbook5.AutoSize = true;
            this.labelControlNumReadLogbook5.Name = "labelControlNumReadLogbook5";
            this.labelControlNumReadLogbook5.TabIndex = 42;
            // 
            // simpleButtonReadLogbook5
            // 
            this.simpleButtonReadLogbook5.Name = "simpleButtonReadLogbook5";
            this.simpleButtonReadLogbook5.Size = new System.Drawing.Size(100, 24);
            this.simpleButtonReadLogbook5.TabIndex = 43;
            this.simpleButtonReadLogbook5.Text = "Read";
            this.simpleButtonReadLogbook5.Click += new System.EventHandler(this.simpleButtonReadLogbook5_Click);
            // 
            // label1Logbook5
            // 
            this.label1Logbook5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1Logbook5.Name = "label1Logbook5";
            this.label1Logbook5.Size = new System.Drawing.Size(400, 2);
            this.label1Logbook5.TabIndex = 44;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem8,
            this.layoutControlGroupLogbook1,
            this.layoutControlItem11,
            this.layoutControlItem9,
            this.label2,
            this.layoutControlItem18,
            this.layoutControlItem12,
            this.layoutControlGroupLogbook2,
            this.layoutControlItem14,
            this.layoutControlItem13,
            this.layoutControlItem16,
            this.layoutControlItem21,
            this.layoutControlItem25,
            this.layoutControlGroupLogbook3,
            this.layoutControlItem23,
            this.layoutControlItem27,
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.layoutControlItem34,
            this.layoutControlGroupLogbook4,
            this.layoutControlItem32,
            this.layoutControlItem35,
            this.layoutControlItem37,
            this.layoutControlItem39,
            this.layoutControlItem43,
            this.layoutControlGroupLogbook5,
            this.layoutControlItem41,
            this.emptySpaceItem6,
            this.splitterItem1,
            this.emptySpaceItem7});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControlNameLogbook1;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControlFrontTextLogbook1;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.labelNumEntriesLogbook1;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.progressBarLogbook1;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.trackBarControlLogbook1;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.simpleButtonReadLogbook1;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.simpleButtonClearLogbook1;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem45
            // 
            this.layoutControlItem45.Control = this.labelControlNumReadLogbook1;
            this.layoutControlItem45.Name = "layoutControlItem45";
            this.layoutControlItem45.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.label1Logbook1;
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlGroupLogbook1
            // 
            this.layoutControlGroupLogbook1.Expanded = false;
            this.layoutControlGroupLogbook1.ExpandButtonVisible = false;
            this.layoutControlGroupLogbook1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem6,
            this.layoutControlItem45,
            this.layoutControlItem7,
            this.emptySpaceItem1,
            this.layoutControlGroupLogbookItems1});
            this.layoutControlGroupLogbook1.Name = "layoutControlGroupLogbook1";
            this.layoutControlGroupLogbook1.Text = " ";
            this.layoutControlGroupLogbook1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.layoutControlGroupLogbook1_MouseDown);
            // 
            // layoutControlGroupLogbookItems1
            // 
            this.layoutControlGroupLogbookItems1.GroupBordersVisible = false;
            this.layoutControlGroupLogbookItems1.Name = "layoutControlGroupLogbookItems1";
            this.layoutControlGroupLogbookItems1.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.labelControlNameLogbook2;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.labelControlFrontTextLogbook2;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.TextVisible = false;
            // 
            // label2
            // 
            this.label2.Control = this.labelNumEntriesLogbook2;
            this.label2.Name = "label2";
            this.label2.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.progressBarLogbook2;
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.trackBarControlLogbook2;
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.simpleButtonReadLogbook2;
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.simpleButtonClearLogbook2;
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem46
            // 
            this.layoutControlItem46.Control = this.labelControlNumReadLogbook2;
            this.layoutControlItem46.Name = "layoutControlItem46";
            this.layoutControlItem46.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.label1Logbook2;
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlGroupLogbook2
            // 
            this.layoutControlGroupLogbook2.Expanded = false;
            this.layoutControlGroupLogbook2.ExpandButtonVisible = false;
            this.layoutControlGroupLogbook2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem10,
            this.layoutControlItem19,
            this.layoutControlItem46,
            this.layoutControlItem20,
            this.emptySpaceItem2,
            this.layoutControlGroupLogbookItems2});
            this.layoutControlGroupLogbook2.Name = "layoutControlGroupLogbook2";
            this.layoutControlGroupLogbook2.Text = " ";
            this.layoutControlGroupLogbook2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.layoutControlGroupLogbook2_MouseDown);
            // 
            // layoutControlGroupLogbookItems2
            // 
            this.layoutControlGroupLogbookItems2.GroupBordersVisible = false;
            this.layoutControlGroupLogbookItems2.Name = "layoutControlGroupLogbookItems2";
            this.layoutControlGroupLogbookItems2.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.labelControlNameLogbook3;
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.labelControlFrontTextLogbook3;
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.labelNumEntriesLogbook3;
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.progressBarLogbook3;
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.trackBarControlLogbook3;
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.simpleButtonReadLogbook3;
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.simpleButtonClearLogbook3;
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem47
            // 
            this.layoutControlItem47.Control = this.labelControlNumReadLogbook3;
            this.layoutControlItem47.Name = "layoutControlItem47";
            this.layoutControlItem47.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.label1Logbook3;
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlGroupLogbook3
            // 
            this.layoutControlGroupLogbook3.Expanded = false;
            this.layoutControlGroupLogbook3.ExpandButtonVisible = false;
            this.layoutControlGroupLogbook3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem15,
            this.layoutControlItem22,
            this.layoutControlItem47,
            this.layoutControlItem24,
            this.emptySpaceItem3,
            this.layoutControlGroupLogbookItems3});
            this.layoutControlGroupLogbook3.Name = "layoutControlGroupLogbook3";
            this.layoutControlGroupLogbook3.Text = " ";
            this.layoutControlGroupLogbook3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.layoutControlGroupLogbook3_MouseDown);
            // 
            // layoutControlGroupLogbookItems3
            // 
            this.layoutControlGroupLogbookItems3.GroupBordersVisible = false;
            this.layoutControlGroupLogbookItems3.Name = "layoutControlGroupLogbookItems3";
            this.layoutControlGroupLogbookItems3.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.labelControlNameLogbook4;
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.labelControlFrontTextLogbook4;
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.labelNumEntriesLogbook4;
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.progressBarLogbook4;
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.TextVisible = false;
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.trackBarControlLogbook4;
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.simpleButtonReadLogbook4;
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.simpleButtonClearLogbook4;
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem48
            // 
            this.layoutControlItem48.Control = this.labelControlNumReadLogbook4;
            this.layoutControlItem48.Name = "layoutControlItem48";
            this.layoutControlItem48.TextVisible = false;
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.label1Logbook4;
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.TextVisible = false;
            // 
            // layoutControlGroupLogbook4
            // 
            this.layoutControlGroupLogbook4.Expanded = false;
            this.layoutControlGroupLogbook4.ExpandButtonVisible = false;
            this.layoutControlGroupLogbook4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem28,
            this.layoutControlItem31,
            this.layoutControlItem48,
            this.layoutControlItem33,
            this.emptySpaceItem4,
            this.layoutControlGroupLogbookItems4});
            this.layoutControlGroupLogbook4.Name = "layoutControlGroupLogbook4";
            this.layoutControlGroupLogbook4.Text = " ";
            this.layoutControlGroupLogbook4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.layoutControlGroupLogbook4_MouseDown);
            // 
            // layoutControlGroupLogbookItems4
            // 
            this.layoutControlGroupLogbookItems4.GroupBordersVisible = false;
            this.layoutControlGroupLogbookItems4.Name = "layoutControlGroupLogbookItems4";
            this.layoutControlGroupLogbookItems4.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.labelControlNameLogbook5;
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.TextVisible = false;
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.labelControlFrontTextLogbook5;
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.TextVisible = false;
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.labelNumEntriesLogbook5;
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.TextVisible = false;
            // 
            // layoutControlItem39
            // 
            this.layoutControlItem39.Control = this.progressBarLogbook5;
            this.layoutControlItem39.Name = "layoutControlItem39";
            this.layoutControlItem39.TextVisible = false;
            // 
            // layoutControlItem40
            // 
            this.layoutControlItem40.Control = this.trackBarControlLogbook5;
            this.layoutControlItem40.Name = "layoutControlItem40";
            this.layoutControlItem40.TextVisible = false;
            // 
            // layoutControlItem42
            // 
            this.layoutControlItem42.Control = this.simpleButtonReadLogbook5;
            this.layoutControlItem42.Name = "layoutControlItem42";
            this.layoutControlItem42.TextVisible = false;
            // 
            // layoutControlItem43
            // 
            this.layoutControlItem43.Control = this.simpleButtonClearLogbook5;
            this.layoutControlItem43.Name = "layoutControlItem43";
            this.layoutControlItem43.TextVisible = false;
            // 
            // layoutControlItem49
            // 
            this.layoutControlItem49.Control = this.labelControlNumReadLogbook5;
            this.layoutControlItem49.Name = "layoutControlItem49";
            this.layoutControlItem49.TextVisible = false;
            // 
            // layoutControlItem41
            // 
            this.layoutControlItem41.Control = this.label1Logbook5;
            this.layoutControlItem41.Name = "layoutControlItem41";
            this.layoutControlItem41.TextVisible = false;
            // 
            // layoutControlGroupLogbook5
            // 
            this.layoutControlGroupLogbook5.Expanded = false;
            this.layoutControlGroupLogbook5.ExpandButtonVisible = false;
            this.layoutControlGroupLogbook5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem36,
            this.layoutControlItem40,
            this.layoutControlItem49,
            this.layoutControlItem42,
            this.emptySpaceItem5,
            this.layoutControlGroupLogbookItems5});
            this.layoutControlGroupLogbook5.Name = "layoutControlGroupLogbook5";
            this.layoutControlGroupLogbook5.Text = " ";
            this.layoutControlGroupLogbook5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.layoutControlGroupLogbook5_MouseDown);
            // 
            // layoutControlGroupLogbookItems5
            // 
            this.layoutControlGroupLogbookItems5.GroupBordersVisible = false;
            this.layoutControlGroupLogbookItems5.Name = "layoutControlGroupLogbookItems5";
            this.layoutControlGroupLogbookItems5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            // 
            // splitterItem1
            // 
            this.splitterItem1.Name = "splitterItem1";
            // 
            // LogbookModule
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "LogbookModule";
            this.Size = new System.Drawing.Size(640, 600);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlLogbook5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbookItems5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLogbook5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
