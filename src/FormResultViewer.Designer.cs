namespace Keysight.ObtQuickTest
{
    partial class FormResultViewer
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
            this.reporter1 = new TestReportControl();
            this.textBoxResultInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // reporter1
            // 
            this.reporter1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.reporter1.Location = new System.Drawing.Point(12, 28);
            this.reporter1.Name = "reporter1";
            this.reporter1.Size = new System.Drawing.Size(761, 598);
            this.reporter1.TabIndex = 0;
            // 
            // textBoxResultInfo
            // 
            this.textBoxResultInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxResultInfo.Location = new System.Drawing.Point(12, 5);
            this.textBoxResultInfo.Name = "textBoxResultInfo";
            this.textBoxResultInfo.ReadOnly = true;
            this.textBoxResultInfo.Size = new System.Drawing.Size(761, 20);
            this.textBoxResultInfo.TabIndex = 1;
            // 
            // FormResultViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(785, 631);
            this.Controls.Add(this.textBoxResultInfo);
            this.Controls.Add(this.reporter1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FormResultViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Result Viewer";
            this.Load += new System.EventHandler(this.FormResultViewer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TestReportControl reporter1;
        private System.Windows.Forms.TextBox textBoxResultInfo;
    }
}
