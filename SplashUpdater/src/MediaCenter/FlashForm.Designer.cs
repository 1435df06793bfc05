namespace MediaCenter
{
    partial class FlashForm
    {
        private System.ComponentModel.IContainer components = null;

        private WUL.Ctrls.GLabel labCopyright;
        private WUL.Ctrls.GLabel lbVersion;
        private WUL.Ctrls.GProgressBar pbDownload;
        private WUL.Ctrls.GLabel lbUpdate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labCopyright = new WUL.Ctrls.GLabel();
            this.lbVersion = new WUL.Ctrls.GLabel();
            this.pbDownload = new WUL.Ctrls.GProgressBar();
            this.lbUpdate = new WUL.Ctrls.GLabel();
            this.SuspendLayout();
            // 
            // labCopyright
            // 
            this.labCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labCopyright.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labCopyright.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(173)))), ((int)(((byte)(253)))));
            this.labCopyright.Location = new System.Drawing.Point(9, 192);
            this.labCopyright.Name = "labCopyright";
            this.labCopyright.Size = new System.Drawing.Size(311, 13);
            this.labCopyright.TabIndex = 1;
            this.labCopyright.Text = "1Copyright © 2014 Example Media Ltd. All Rights Reserved.";
            this.labCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbVersion
            // 
            this.lbVersion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(173)))), ((int)(((byte)(173)))), ((int)(((byte)(173)))));
            this.lbVersion.Location = new System.Drawing.Point(382, 129);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(159, 14);
            this.lbVersion.Text = "1Version: 4.0.0";
            this.lbVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbDownload
            // 
            this.pbDownload.Location = new System.Drawing.Point(151, 217);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.ShowPercent = false;
            this.pbDownload.Size = new System.Drawing.Size(386, 11);
            this.pbDownload.SkinName = "UpdateProgress";
            this.pbDownload.Step = 1;
            this.pbDownload.TabStop = false;
            this.pbDownload.Value = 20;
            // 
            // lbUpdate
            // 
            this.lbUpdate.AutoSize = true;
            this.lbUpdate.Font = new System.Drawing.Font("Arial", 9F);
            this.lbUpdate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(212)))), ((int)(((byte)(245)))));
            this.lbUpdate.Location = new System.Drawing.Point(318, 190);
            this.lbUpdate.Name = "lbUpdate";
            this.lbUpdate.Size = new System.Drawing.Size(82, 15);
            this.lbUpdate.Text = "1Updating......";
            // 
            // FlashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(243)))), ((int)(((byte)(245)))));
            this.ClientSize = new System.Drawing.Size(691, 247);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.GControls.Add(this.labCopyright);
            this.GControls.Add(this.lbVersion);
            this.GControls.Add(this.pbDownload);
            this.GControls.Add(this.lbUpdate);
            this.Name = "FlashForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SkinName = "FlashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FlashForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
