namespace Spectrum.Controls.Options.Panels
{
    partial class VersionPanel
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
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblUpdateLastConnect = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F);
            this.lblStatus.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblStatus.Location = new System.Drawing.Point(28, 409);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(714, 73);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblStatus.Click += new System.EventHandler(this.lblLicence_Click);
            // 
            // lblUpdateLastConnect
            // 
            this.lblUpdateLastConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdateLastConnect.BackColor = System.Drawing.Color.Transparent;
            this.lblUpdateLastConnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUpdateLastConnect.Location = new System.Drawing.Point(672, 0);
            this.lblUpdateLastConnect.Name = "lblUpdateLastConnect";
            this.lblUpdateLastConnect.Size = new System.Drawing.Size(93, 54);
            this.lblUpdateLastConnect.TabIndex = 2;
            this.lblUpdateLastConnect.Click += new System.EventHandler(this.lblUpdateLastConnect_Click);
            // 
            // VersionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.lblUpdateLastConnect);
            this.Controls.Add(this.lblStatus);
            this.HeaderMessage = "\nSpectrum Component Versions:";
            this.Name = "VersionPanel";
            this.Size = new System.Drawing.Size(765, 507);
            this.Load += new System.EventHandler(this.VersionPanel_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VersionPanel_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblUpdateLastConnect;
    }
}
