namespace Keysight.ObtQuickTest
{
    partial class TestReportControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewReport = new System.Windows.Forms.ListView();
            this.columnHeaderTestStep = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFrequency = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPower = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderResult = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderResultDelta = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLimit = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPass = new System.Windows.Forms.ColumnHeader();
            this.listViewResultHeader = new System.Windows.Forms.ListView();
            this.columnHeaderInfo = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.splitContainerTestResults = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTestResults)).BeginInit();
            this.splitContainerTestResults.Panel1.SuspendLayout();
            this.splitContainerTestResults.Panel2.SuspendLayout();
            this.splitContainerTestResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewReport
            // 
            this.listViewReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTestStep,
            this.columnHeaderFrequency,
            this.columnHeaderPower,
            this.columnHeaderResult,
            this.columnHeaderResultDelta,
            this.columnHeaderLimit,
            this.columnHeaderPass});
            this.listViewReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewReport.FullRowSelect = true;
            this.listViewReport.GridLines = true;
            this.listViewReport.Location = new System.Drawing.Point(0, 0);
            this.listViewReport.Name = "listViewReport";
            this.listViewReport.Size = new System.Drawing.Size(771, 421);
            this.listViewReport.TabIndex = 0;
            this.listViewReport.UseCompatibleStateImageBehavior = false;
            this.listViewReport.View = System.Windows.Forms.View.Details;
            this.listViewReport.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewReport_KeyDown);
            // 
            // columnHeaderTestStep
            // 
            this.columnHeaderTestStep.Text = "Test";
            this.columnHeaderTestStep.Width = 119;
            // 
            // columnHeaderFrequency
            // 
            this.columnHeaderFrequency.Text = "Freq (MHz)";
            this.columnHeaderFrequency.Width = 70;
            // 
            // columnHeaderPower
            // 
            this.columnHeaderPower.Text = "Power (dBm)";
            this.columnHeaderPower.Width = 80;
            // 
            // columnHeaderResult
            // 
            this.columnHeaderResult.Text = "Result";
            this.columnHeaderResult.Width = 144;
            // 
            // columnHeaderResultDelta
            // 
            this.columnHeaderResultDelta.Text = "Result Delta";
            this.columnHeaderResultDelta.Width = 108;
            // 
            // columnHeaderLimit
            // 
            this.columnHeaderLimit.Text = "Limit";
            this.columnHeaderLimit.Width = 115;
            // 
            // columnHeaderPass
            // 
            this.columnHeaderPass.Text = "Pass";
            // 
            // listViewResultHeader
            // 
            this.listViewResultHeader.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderInfo,
            this.columnHeaderValue});
            this.listViewResultHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewResultHeader.FullRowSelect = true;
            this.listViewResultHeader.GridLines = true;
            this.listViewResultHeader.Location = new System.Drawing.Point(0, 0);
            this.listViewResultHeader.Name = "listViewResultHeader";
            this.listViewResultHeader.Size = new System.Drawing.Size(771, 148);
            this.listViewResultHeader.TabIndex = 3;
            this.listViewResultHeader.UseCompatibleStateImageBehavior = false;
            this.listViewResultHeader.View = System.Windows.Forms.View.Details;
            this.listViewResultHeader.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewResultHeader_KeyDown);
            // 
            // columnHeaderInfo
            // 
            this.columnHeaderInfo.Text = "Info";
            this.columnHeaderInfo.Width = 148;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 545;
            // 
            // splitContainerTestResults
            // 
            this.splitContainerTestResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTestResults.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTestResults.Name = "splitContainerTestResults";
            this.splitContainerTestResults.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerTestResults.Panel1
            // 
            this.splitContainerTestResults.Panel1.Controls.Add(this.listViewResultHeader);
            // 
            // splitContainerTestResults.Panel2
            // 
            this.splitContainerTestResults.Panel2.Controls.Add(this.listViewReport);
            this.splitContainerTestResults.Size = new System.Drawing.Size(771, 573);
            this.splitContainerTestResults.SplitterDistance = 148;
            this.splitContainerTestResults.TabIndex = 4;
            // 
            // TestReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerTestResults);
            this.Name = "Reporter";
            this.Size = new System.Drawing.Size(771, 573);
            this.splitContainerTestResults.Panel1.ResumeLayout(false);
            this.splitContainerTestResults.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTestResults)).EndInit();
            this.splitContainerTestResults.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewReport;
        private System.Windows.Forms.ColumnHeader columnHeaderTestStep;
        private System.Windows.Forms.ColumnHeader columnHeaderFrequency;
        private System.Windows.Forms.ColumnHeader columnHeaderPower;
        private System.Windows.Forms.ColumnHeader columnHeaderResult;
        private System.Windows.Forms.ColumnHeader columnHeaderLimit;
        private System.Windows.Forms.ColumnHeader columnHeaderPass;
        private System.Windows.Forms.ColumnHeader columnHeaderResultDelta;
        private System.Windows.Forms.ListView listViewResultHeader;
        private System.Windows.Forms.ColumnHeader columnHeaderInfo;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private System.Windows.Forms.SplitContainer splitContainerTestResults;
    }
}
