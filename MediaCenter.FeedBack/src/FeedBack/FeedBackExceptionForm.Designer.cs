namespace MediaCenter.FeedBack
{
    partial class FeedBackExceptionForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedBackExceptionForm));
            this.imgSign = new WUL.Ctrls.GImage();
            this.lbEmail = new WUL.Ctrls.GLabel();
            this.txtEmail = new WUL.Ctrls.GTextBox();
            this.lbContent = new WUL.Ctrls.GLabel();
            this.txtContent = new WUL.Ctrls.GTextBox();
            this.chkLogSend = new WUL.Ctrls.GCheckBox();
            this.btnSend = new WUL.Ctrls.GButton();
            this.lbEmailTip = new WUL.Ctrls.GLabel();
            this.lblStar0 = new WUL.Ctrls.GLabel();
            this.lbContentTitle = new WUL.Ctrls.GLabel();
            this.lbContentTip = new WUL.Ctrls.GLabel();
            this.lbContentEmptyTip = new WUL.Ctrls.GLabel();
            this.lblStar1 = new WUL.Ctrls.GLabel();
            ((System.ComponentModel.ISupportInitialize)(this.imgSign)).BeginInit();
            this.SuspendLayout();
            // 
            // imgSign
            // 
            this.imgSign.Location = new System.Drawing.Point(24, 22);
            this.imgSign.Name = "imgSign";
            this.imgSign.Size = new System.Drawing.Size(62, 62);
            this.imgSign.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgSign.SkinName = "imgIcon2";
            // 
            // lbEmail
            // 
            this.lbEmail.AutoSize = true;
            this.lbEmail.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbEmail.ForeColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.lbEmail.Location = new System.Drawing.Point(564, 99);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(42, 14);
            this.lbEmail.Text = "E-mail:";
            this.lbEmail.Visible = false;
            // 
            // txtEmail
            // 
            this.txtEmail.BackColor = System.Drawing.Color.Transparent;
            this.txtEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.ForeColor = System.Drawing.Color.FromArgb(201, 201, 201);
            this.txtEmail.Location = new System.Drawing.Point(600, 94);
            this.txtEmail.MaxLength = 256;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Padding = new System.Windows.Forms.Padding(2, 2, 2, -2);
            this.txtEmail.PlaceHolderText = "Enter your email address here";
            this.txtEmail.PlaceHolderTextColor = System.Drawing.Color.DimGray;
            this.txtEmail.Size = new System.Drawing.Size(408, 25);
            this.txtEmail.TabStop = true;
            this.txtEmail.Visible = false;
            this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
            this.txtEmail.Leave += new System.EventHandler(this.txtEmail_Leave);
            // 
            // lbContent
            // 
            this.lbContent.AutoSize = true;
            this.lbContent.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbContent.ForeColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.lbContent.Location = new System.Drawing.Point(99, 105);
            this.lbContent.Name = "lbContent";
            this.lbContent.Size = new System.Drawing.Size(61, 14);
            this.lbContent.Text = "Contents:";
            // 
            // txtContent
            // 
            this.txtContent.AutoSize = false;
            this.txtContent.BackColor = System.Drawing.Color.Transparent;
            this.txtContent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtContent.ForeColor = System.Drawing.Color.FromArgb(201, 201, 201);
            this.txtContent.Location = new System.Drawing.Point(101, 125);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.txtContent.PlaceHolderText = resources.GetString("txtContent.PlaceHolderText");
            this.txtContent.PlaceHolderTextColor = System.Drawing.Color.DimGray;
            this.txtContent.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtContent.Size = new System.Drawing.Size(408, 176);
            this.txtContent.SmoothScroll = true;
            this.txtContent.TabStop = true;
            this.txtContent.TextChanged += new System.EventHandler(this.txtContent_TextChanged);
            // 
            // chkLogSend
            // 
            this.chkLogSend.AutoSize = true;
            this.chkLogSend.Checked = true;
            this.chkLogSend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLogSend.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLogSend.ForeColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.chkLogSend.Location = new System.Drawing.Point(101, 313);
            this.chkLogSend.Name = "chkLogSend";
            this.chkLogSend.Size = new System.Drawing.Size(125, 18);
            this.chkLogSend.TabStop = true;
            this.chkLogSend.Text = "Attach the log file";
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnSend.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btnSend.Location = new System.Drawing.Point(418, 327);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(91, 28);
            this.btnSend.Text = "Submit";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lbEmailTip
            // 
            this.lbEmailTip.AutoSize = true;
            this.lbEmailTip.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbEmailTip.ForeColor = System.Drawing.Color.Red;
            this.lbEmailTip.Location = new System.Drawing.Point(564, 150);
            this.lbEmailTip.Name = "lbEmailTip";
            this.lbEmailTip.Size = new System.Drawing.Size(111, 13);
            this.lbEmailTip.Text = "Invalid email address!";
            this.lbEmailTip.Visible = false;
            // 
            // lblStar0
            // 
            this.lblStar0.AutoSize = true;
            this.lblStar0.ForeColor = System.Drawing.Color.Red;
            this.lblStar0.Location = new System.Drawing.Point(981, 124);
            this.lblStar0.Name = "lblStar0";
            this.lblStar0.Size = new System.Drawing.Size(13, 13);
            this.lblStar0.Text = "*";
            this.lblStar0.Visible = false;
            // 
            // lbContentTitle
            // 
            this.lbContentTitle.AutoSize = true;
            this.lbContentTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold);
            this.lbContentTitle.ForeColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.lbContentTitle.Location = new System.Drawing.Point(98, 24);
            this.lbContentTitle.Name = "lbContentTitle";
            this.lbContentTitle.Size = new System.Drawing.Size(269, 22);
            this.lbContentTitle.TabIndex = 1;
            this.lbContentTitle.Text = "Thank you for contacting us!";
            // 
            // lbContentTip
            // 
            this.lbContentTip.AutoHeight = true;
            this.lbContentTip.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbContentTip.ForeColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.lbContentTip.Location = new System.Drawing.Point(99, 51);
            this.lbContentTip.Name = "lbContentTip";
            this.lbContentTip.Size = new System.Drawing.Size(445, 14);
            this.lbContentTip.TabIndex = 2;
            this.lbContentTip.Text = "Give us your comment about the program, or contact us for technical support. ";
            // 
            // lbContentEmptyTip
            // 
            this.lbContentEmptyTip.AutoSize = true;
            this.lbContentEmptyTip.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbContentEmptyTip.ForeColor = System.Drawing.Color.Red;
            this.lbContentEmptyTip.Location = new System.Drawing.Point(600, 162);
            this.lbContentEmptyTip.Name = "lbContentEmptyTip";
            this.lbContentEmptyTip.Size = new System.Drawing.Size(208, 13);
            this.lbContentEmptyTip.TabIndex = 3;
            this.lbContentEmptyTip.Text = "Please input your comment or suggestion.";
            this.lbContentEmptyTip.Visible = false;
            // 
            // lblStar1
            // 
            this.lblStar1.AutoSize = true;
            this.lblStar1.ForeColor = System.Drawing.Color.Red;
            this.lblStar1.Location = new System.Drawing.Point(600, 187);
            this.lblStar1.Name = "lblStar1";
            this.lblStar1.Size = new System.Drawing.Size(13, 13);
            this.lblStar1.TabIndex = 4;
            this.lblStar1.Text = "*";
            // 
            // FeedBackExceptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(236, 243, 245);
            this.ClientSize = new System.Drawing.Size(556, 359);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.imgSign);
            this.GControls.Add(this.lbEmail);
            this.GControls.Add(this.txtEmail);
            this.GControls.Add(this.lbContent);
            this.GControls.Add(this.txtContent);
            this.GControls.Add(this.chkLogSend);
            this.GControls.Add(this.btnSend);
            this.GControls.Add(this.lbEmailTip);
            this.GControls.Add(this.lblStar0);
            this.GControls.Add(this.lbContentTitle);
            this.GControls.Add(this.lbContentTip);
            this.GControls.Add(this.lbContentEmptyTip);
            this.GControls.Add(this.lblStar1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FeedBackExceptionForm";
            this.SmoothScroll = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Feedback";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FeedBackForm_FormClosing);
            this.Load += new System.EventHandler(this.FeedBackForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FeedBackForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.imgSign)).EndInit();
            this.ResumeLayout(false);
        }

        private WUL.Ctrls.GImage imgSign;
        private WUL.Ctrls.GLabel lbEmail;
        private WUL.Ctrls.GTextBox txtEmail;
        private WUL.Ctrls.GLabel lbContent;
        private WUL.Ctrls.GTextBox txtContent;
        private WUL.Ctrls.GCheckBox chkLogSend;
        private WUL.Ctrls.GButton btnSend;
        private WUL.Ctrls.GLabel lbEmailTip;
        private WUL.Ctrls.GLabel lblStar0;
        private WUL.Ctrls.GLabel lbContentTitle;
        private WUL.Ctrls.GLabel lbContentTip;
        private WUL.Ctrls.GLabel lbContentEmptyTip;
        private WUL.Ctrls.GLabel lblStar1;
    }
}
