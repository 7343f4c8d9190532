namespace Keysight.ObtQuickTest
{
    partial class FormMainTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainTest));
            System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem(new string[] { "TRX1", "-" }, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] { "TRX2", "Not Connected" }, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] { "TRX3", "Not Connected" }, -1);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] { "TRX4", "Not Connected" }, -1);
            this.imageListTestStatus = new System.Windows.Forms.ImageList(this.components);
            this.tabPageSetup = new System.Windows.Forms.TabPage();
            this.checkBoxAltPort = new System.Windows.Forms.CheckBox();
            this.listViewRFConnections = new System.Windows.Forms.ListView();
            this.columnHeaderTRX = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderRFConnections = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBoxCorrections = new System.Windows.Forms.GroupBox();
            this.LossCorr = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.LossFreq = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageTRX1 = new System.Windows.Forms.TabPage();
            this.reporterTRX1 = new Keysight.ObtQuickTest.TestReportControl();
            this.buttonExecute = new System.Windows.Forms.Button();
            this.checkBoxTestTrx4 = new System.Windows.Forms.CheckBox();
            this.checkBoxTestTrx3 = new System.Windows.Forms.CheckBox();
            this.checkBoxTestTrx2 = new System.Windows.Forms.CheckBox();
            this.checkBoxTestTrx1 = new System.Windows.Forms.CheckBox();
            this.tabControlValidator = new System.Windows.Forms.TabControl();
            this.tabPageTRX2 = new System.Windows.Forms.TabPage();
            this.reporterTRX2 = new Keysight.ObtQuickTest.TestReportControl();
            this.tabPageTRX3 = new System.Windows.Forms.TabPage();
            this.reporterTRX3 = new Keysight.ObtQuickTest.TestReportControl();
            this.tabPageTRX4 = new System.Windows.Forms.TabPage();
            this.reporterTRX4 = new Keysight.ObtQuickTest.TestReportControl();
            this.panelTestRun = new System.Windows.Forms.Panel();
            this.buttonAlignAll = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonConnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBoxAddress = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripComboBoxTRX = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonViewResults = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopyResults = new System.Windows.Forms.ToolStripButton();
            this.tabPageSetup.SuspendLayout();
            this.groupBoxCorrections.SuspendLayout();
            this.tabPageTRX1.SuspendLayout();
            this.tabControlValidator.SuspendLayout();
            this.tabPageTRX2.SuspendLayout();
            this.tabPageTRX3.SuspendLayout();
            this.tabPageTRX4.SuspendLayout();
            this.panelTestRun.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListTestStatus
            // 
            this.imageListTestStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTestStatus.ImageStream")));
            this.imageListTestStatus.TransparentColor = System.Drawing.Color.White;
            this.imageListTestStatus.Images.SetKeyName(0, "Fail.bmp");
            this.imageListTestStatus.Images.SetKeyName(1, "Pass.bmp");
            this.imageListTestStatus.Images.SetKeyName(2, "FileOpen.bmp");
            // 
            // tabPageSetup
            // 
            this.tabPageSetup.Controls.Add(this.checkBoxAltPort);
            this.tabPageSetup.Controls.Add(this.listViewRFConnections);
            this.tabPageSetup.Controls.Add(this.groupBoxCorrections);
            this.tabPageSetup.Location = new System.Drawing.Point(4, 23);
            this.tabPageSetup.Name = "tabPageSetup";
            this.tabPageSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSetup.Size = new System.Drawing.Size(844, 599);
            this.tabPageSetup.TabIndex = 1;
            this.tabPageSetup.Text = "Setup";
            // 
            // checkBoxAltPort
            // 
            this.checkBoxAltPort.AutoSize = true;
            this.checkBoxAltPort.Location = new System.Drawing.Point(14, 171);
            this.checkBoxAltPort.Name = "checkBoxAltPort";
            this.checkBoxAltPort.Size = new System.Drawing.Size(133, 17);
            this.checkBoxAltPort.TabIndex = 24;
            this.checkBoxAltPort.Text = "Test Alternate Port Set";
            this.checkBoxAltPort.UseVisualStyleBackColor = true;
            this.checkBoxAltPort.CheckedChanged += new System.EventHandler(this.checkBoxAltPort_CheckedChanged);
            // 
            // listViewRFConnections
            // 
            this.listViewRFConnections.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRFConnections.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTRX,
            this.columnHeaderRFConnections});
            this.listViewRFConnections.FullRowSelect = true;
            this.listViewRFConnections.GridLines = true;
            this.listViewRFConnections.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem,
            listViewItem2,
            listViewItem3,
            listViewItem4});
            this.listViewRFConnections.Location = new System.Drawing.Point(14, 194);
            this.listViewRFConnections.Name = "listViewRFConnections";
            this.listViewRFConnections.Size = new System.Drawing.Size(818, 148);
            this.listViewRFConnections.TabIndex = 23;
            this.listViewRFConnections.UseCompatibleStateImageBehavior = false;
            this.listViewRFConnections.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderTRX
            // 
            this.columnHeaderTRX.Text = "TRX";
            this.columnHeaderTRX.Width = 148;
            // 
            // columnHeaderRFConnections
            // 
            this.columnHeaderRFConnections.Text = "RF Connections";
            this.columnHeaderRFConnections.Width = 620;
            // 
            // groupBoxCorrections
            // 
            this.groupBoxCorrections.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCorrections.Controls.Add(this.LossCorr);
            this.groupBoxCorrections.Controls.Add(this.label6);
            this.groupBoxCorrections.Controls.Add(this.LossFreq);
            this.groupBoxCorrections.Controls.Add(this.label7);
            this.groupBoxCorrections.Location = new System.Drawing.Point(6, 20);
            this.groupBoxCorrections.Name = "groupBoxCorrections";
            this.groupBoxCorrections.Size = new System.Drawing.Size(832, 129);
            this.groupBoxCorrections.TabIndex = 21;
            this.groupBoxCorrections.TabStop = false;
            this.groupBoxCorrections.Text = "Loopback Cable Loss Correction";
            // 
            // LossCorr
            // 
            this.LossCorr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LossCorr.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.LossCorr.Location = new System.Drawing.Point(7, 91);
            this.LossCorr.Name = "LossCorr";
            this.LossCorr.Size = new System.Drawing.Size(819, 20);
            this.LossCorr.TabIndex = 26;
            this.LossCorr.Text = "0.08, 0.13, 0.16, 0.16, 0.22, 0.23, 0.245, 0.255, 0.34, 0.365, 0.39, 0.4";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 75);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(85, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "Correction [dBm]";
            // 
            // LossFreq
            // 
            this.LossFreq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LossFreq.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.LossFreq.Location = new System.Drawing.Point(7, 40);
            this.LossFreq.Name = "LossFreq";
            this.LossFreq.Size = new System.Drawing.Size(819, 20);
            this.LossFreq.TabIndex = 24;
            this.LossFreq.Text = "100, 500, 850, 900, 1800, 1900, 2100, 2400, 3800, 4800, 5800, 6000";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "Frequency [MHz]";
            // 
            // tabPageTRX1
            // 
            this.tabPageTRX1.Controls.Add(this.reporterTRX1);
            this.tabPageTRX1.Location = new System.Drawing.Point(4, 23);
            this.tabPageTRX1.Name = "tabPageTRX1";
            this.tabPageTRX1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTRX1.Size = new System.Drawing.Size(844, 599);
            this.tabPageTRX1.TabIndex = 0;
            this.tabPageTRX1.Text = "TRX1 Results";
            // 
            // reporterTRX1
            // 
            this.reporterTRX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reporterTRX1.Location = new System.Drawing.Point(3, 3);
            this.reporterTRX1.Name = "reporterTRX1";
            this.reporterTRX1.Size = new System.Drawing.Size(838, 593);
            this.reporterTRX1.TabIndex = 0;
            // 
            // buttonExecute
            // 
            this.buttonExecute.Location = new System.Drawing.Point(5, 13);
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.Size = new System.Drawing.Size(62, 27);
            this.buttonExecute.TabIndex = 0;
            this.buttonExecute.Text = "Test";
            this.buttonExecute.UseVisualStyleBackColor = true;
            this.buttonExecute.Click += new System.EventHandler(this.Execute_Click);
            // 
            // checkBoxTestTrx4
            // 
            this.checkBoxTestTrx4.AutoSize = true;
            this.checkBoxTestTrx4.Location = new System.Drawing.Point(13, 115);
            this.checkBoxTestTrx4.Name = "checkBoxTestTrx4";
            this.checkBoxTestTrx4.Size = new System.Drawing.Size(54, 17);
            this.checkBoxTestTrx4.TabIndex = 4;
            this.checkBoxTestTrx4.Text = "TRX4";
            this.checkBoxTestTrx4.UseVisualStyleBackColor = true;
            // 
            // checkBoxTestTrx3
            // 
            this.checkBoxTestTrx3.AutoSize = true;
            this.checkBoxTestTrx3.Location = new System.Drawing.Point(13, 92);
            this.checkBoxTestTrx3.Name = "checkBoxTestTrx3";
            this.checkBoxTestTrx3.Size = new System.Drawing.Size(54, 17);
            this.checkBoxTestTrx3.TabIndex = 3;
            this.checkBoxTestTrx3.Text = "TRX3";
            this.checkBoxTestTrx3.UseVisualStyleBackColor = true;
            // 
            // checkBoxTestTrx2
            // 
            this.checkBoxTestTrx2.AutoSize = true;
            this.checkBoxTestTrx2.Location = new System.Drawing.Point(13, 69);
            this.checkBoxTestTrx2.Name = "checkBoxTestTrx2";
            this.checkBoxTestTrx2.Size = new System.Drawing.Size(54, 17);
            this.checkBoxTestTrx2.TabIndex = 2;
            this.checkBoxTestTrx2.Text = "TRX2";
            this.checkBoxTestTrx2.UseVisualStyleBackColor = true;
            // 
            // checkBoxTestTrx1
            // 
            this.checkBoxTestTrx1.AutoSize = true;
            this.checkBoxTestTrx1.Checked = true;
            this.checkBoxTestTrx1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTestTrx1.Location = new System.Drawing.Point(13, 46);
            this.checkBoxTestTrx1.Name = "checkBoxTestTrx1";
            this.checkBoxTestTrx1.Size = new System.Drawing.Size(54, 17);
            this.checkBoxTestTrx1.TabIndex = 1;
            this.checkBoxTestTrx1.Text = "TRX1";
            this.checkBoxTestTrx1.UseVisualStyleBackColor = true;
            // 
            // tabControlValidator
            // 
            this.tabControlValidator.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlValidator.Controls.Add(this.tabPageSetup);
            this.tabControlValidator.Controls.Add(this.tabPageTRX1);
            this.tabControlValidator.Controls.Add(this.tabPageTRX2);
            this.tabControlValidator.Controls.Add(this.tabPageTRX3);
            this.tabControlValidator.Controls.Add(this.tabPageTRX4);
            this.tabControlValidator.ImageList = this.imageListTestStatus;
            this.tabControlValidator.Location = new System.Drawing.Point(73, 3);
            this.tabControlValidator.Name = "tabControlValidator";
            this.tabControlValidator.SelectedIndex = 0;
            this.tabControlValidator.Size = new System.Drawing.Size(852, 626);
            this.tabControlValidator.TabIndex = 2;
            // 
            // tabPageTRX2
            // 
            this.tabPageTRX2.Controls.Add(this.reporterTRX2);
            this.tabPageTRX2.Location = new System.Drawing.Point(4, 23);
            this.tabPageTRX2.Name = "tabPageTRX2";
            this.tabPageTRX2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTRX2.Size = new System.Drawing.Size(844, 599);
            this.tabPageTRX2.TabIndex = 2;
            this.tabPageTRX2.Text = "TRX2 Results";
            // 
            // reporterTRX2
            // 
            this.reporterTRX2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reporterTRX2.Location = new System.Drawing.Point(3, 3);
            this.reporterTRX2.Name = "reporterTRX2";
            this.reporterTRX2.Size = new System.Drawing.Size(838, 593);
            this.reporterTRX2.TabIndex = 0;
            // 
            // tabPageTRX3
            // 
            this.tabPageTRX3.Controls.Add(this.reporterTRX3);
            this.tabPageTRX3.Location = new System.Drawing.Point(4, 23);
            this.tabPageTRX3.Name = "tabPageTRX3";
            this.tabPageTRX3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTRX3.Size = new System.Drawing.Size(844, 599);
            this.tabPageTRX3.TabIndex = 3;
            this.tabPageTRX3.Text = "TRX3 Results";
            // 
            // reporterTRX3
            // 
            this.reporterTRX3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reporterTRX3.Location = new System.Drawing.Point(3, 3);
            this.reporterTRX3.Name = "reporterTRX3";
            this.reporterTRX3.Size = new System.Drawing.Size(838, 593);
            this.reporterTRX3.TabIndex = 1;
            // 
            // tabPageTRX4
            // 
            this.tabPageTRX4.Controls.Add(this.reporterTRX4);
            this.tabPageTRX4.Location = new System.Drawing.Point(4, 23);
            this.tabPageTRX4.Name = "tabPageTRX4";
            this.tabPageTRX4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTRX4.Size = new System.Drawing.Size(844, 599);
            this.tabPageTRX4.TabIndex = 4;
            this.tabPageTRX4.Text = "TRX4 Results";
            // 
            // reporterTRX4
            // 
            this.reporterTRX4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reporterTRX4.Location = new System.Drawing.Point(3, 3);
            this.reporterTRX4.Name = "reporterTRX4";
            this.reporterTRX4.Size = new System.Drawing.Size(838, 593);
            this.reporterTRX4.TabIndex = 1;
            // 
            // panelTestRun
            // 
            this.panelTestRun.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTestRun.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTestRun.Controls.Add(this.buttonAlignAll);
            this.panelTestRun.Controls.Add(this.tabControlValidator);
            this.panelTestRun.Controls.Add(this.checkBoxTestTrx4);
            this.panelTestRun.Controls.Add(this.buttonExecute);
            this.panelTestRun.Controls.Add(this.checkBoxTestTrx3);
            this.panelTestRun.Controls.Add(this.checkBoxTestTrx2);
            this.panelTestRun.Controls.Add(this.checkBoxTestTrx1);
            this.panelTestRun.Location = new System.Drawing.Point(-1, 28);
            this.panelTestRun.Name = "panelTestRun";
            this.panelTestRun.Size = new System.Drawing.Size(933, 636);
            this.panelTestRun.TabIndex = 1;
            // 
            // buttonAlignAll
            // 
            this.buttonAlignAll.Location = new System.Drawing.Point(5, 138);
            this.buttonAlignAll.Name = "buttonAlignAll";
            this.buttonAlignAll.Size = new System.Drawing.Size(62, 27);
            this.buttonAlignAll.TabIndex = 5;
            this.buttonAlignAll.Text = "Align";
            this.buttonAlignAll.UseVisualStyleBackColor = true;
            this.buttonAlignAll.Click += new System.EventHandler(this.buttonAlignAll_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonConnect,
            this.toolStripSeparator2,
            this.toolStripTextBoxAddress,
            this.toolStripSeparator1,
            this.toolStripComboBoxTRX,
            this.toolStripSeparator3,
            this.toolStripButtonViewResults,
            this.toolStripSeparator4,
            this.toolStripButtonCopyResults});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(934, 25);
            this.toolStrip1.TabIndex = 2;
            // 
            // toolStripButtonConnect
            // 
            this.toolStripButtonConnect.Image = global::Keysight.ObtQuickTest.Properties.Resources.Refresh;
            this.toolStripButtonConnect.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonConnect.Name = "toolStripButtonConnect";
            this.toolStripButtonConnect.Size = new System.Drawing.Size(72, 22);
            this.toolStripButtonConnect.Text = "Connect";
            this.toolStripButtonConnect.ToolTipText = "Connect selected TRX(s)";
            this.toolStripButtonConnect.Click += new System.EventHandler(this.toolStripButtonConnect_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripTextBoxAddress
            // 
            this.toolStripTextBoxAddress.Name = "toolStripTextBoxAddress";
            this.toolStripTextBoxAddress.Size = new System.Drawing.Size(150, 25);
            this.toolStripTextBoxAddress.Text = "localhost";
            this.toolStripTextBoxAddress.ToolTipText = "Hostname or IPAddress (Use localhost if running on Instrument)";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripComboBoxTRX
            // 
            this.toolStripComboBoxTRX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxTRX.Items.AddRange(new object[] {
            "TRX Auto",
            "TRX 1",
            "TRX 1-2",
            "TRX 1-2-3",
            "TRX 1-2-3-4"});
            this.toolStripComboBoxTRX.Name = "toolStripComboBoxTRX";
            this.toolStripComboBoxTRX.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxTRX.ToolTipText = "Select Specific TRX Pairs or \"TRX Auto\"";
            this.toolStripComboBoxTRX.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxTRX_SelectedIndexChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonViewResults
            // 
            this.toolStripButtonViewResults.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonViewResults.Image = global::Keysight.ObtQuickTest.Properties.Resources.FileOpen;
            this.toolStripButtonViewResults.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonViewResults.Name = "toolStripButtonViewResults";
            this.toolStripButtonViewResults.Size = new System.Drawing.Size(117, 22);
            this.toolStripButtonViewResults.Text = "View Result File...";
            this.toolStripButtonViewResults.ToolTipText = "View Previous Test Results";
            this.toolStripButtonViewResults.Click += new System.EventHandler(this.toolStripButtonViewResults_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopyResults
            // 
            this.toolStripButtonCopyResults.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonCopyResults.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopyResults.Image = global::Keysight.ObtQuickTest.Properties.Resources.copy;
            this.toolStripButtonCopyResults.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.toolStripButtonCopyResults.Name = "toolStripButtonCopyResults";
            this.toolStripButtonCopyResults.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopyResults.ToolTipText = "Copy Current Result To Clipboard (Ctrl+C)";
            this.toolStripButtonCopyResults.Click += new System.EventHandler(this.toolStripButtonCopyResults_Click);
            // 
            // FormMainTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 667);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panelTestRun);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMainTest";
            this.Text = "Quick Test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMainTest_FormClosing);
            this.tabPageSetup.ResumeLayout(false);
            this.tabPageSetup.PerformLayout();
            this.groupBoxCorrections.ResumeLayout(false);
            this.groupBoxCorrections.PerformLayout();
            this.tabPageTRX1.ResumeLayout(false);
            this.tabControlValidator.ResumeLayout(false);
            this.tabPageTRX2.ResumeLayout(false);
            this.tabPageTRX3.ResumeLayout(false);
            this.tabPageTRX4.ResumeLayout(false);
            this.panelTestRun.ResumeLayout(false);
            this.panelTestRun.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabPage tabPageSetup;
        private System.Windows.Forms.GroupBox groupBoxCorrections;
        public System.Windows.Forms.TextBox LossCorr;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox LossFreq;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tabPageTRX1;
        private System.Windows.Forms.CheckBox checkBoxTestTrx1;
        private System.Windows.Forms.CheckBox checkBoxTestTrx2;
        private System.Windows.Forms.CheckBox checkBoxTestTrx3;
        private System.Windows.Forms.CheckBox checkBoxTestTrx4;
        private System.Windows.Forms.Button buttonExecute;
        private System.Windows.Forms.TabControl tabControlValidator;
        private System.Windows.Forms.Panel panelTestRun;
        private System.Windows.Forms.TabPage tabPageTRX2;
        private System.Windows.Forms.TabPage tabPageTRX3;
        private System.Windows.Forms.TabPage tabPageTRX4;
        private TestReportControl reporterTRX1;
        private TestReportControl reporterTRX2;
        private TestReportControl reporterTRX3;
        private TestReportControl reporterTRX4;
        private System.Windows.Forms.Button buttonAlignAll;
        private System.Windows.Forms.ImageList imageListTestStatus;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonConnect;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxAddress;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTRX;
        private System.Windows.Forms.ToolStripButton toolStripButtonViewResults;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopyResults;
        private System.Windows.Forms.CheckBox checkBoxAltPort;
        private System.Windows.Forms.ListView listViewRFConnections;
        private System.Windows.Forms.ColumnHeader columnHeaderTRX;
        private System.Windows.Forms.ColumnHeader columnHeaderRFConnections;
    }
}
