namespace SetupWizard.Screens
{
    partial class dlgKeepRes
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.cmiInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSpectrumNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.miEmailAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.miOffline = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.cmiInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(3, 3);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(291, 67);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Keep Resolution Changes?";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.panel1.Controls.Add(this.btnNo);
            this.panel1.Controls.Add(this.btnYes);
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(297, 120);
            this.panel1.TabIndex = 5;
            // 
            // btnNo
            // 
            this.btnNo.BackgroundImage = global::SetupWizard.Properties.Resources.Button;
            this.btnNo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNo.ForeColor = System.Drawing.Color.White;
            this.btnNo.Location = new System.Drawing.Point(148, 72);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(132, 33);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "No";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // btnYes
            // 
            this.btnYes.BackgroundImage = global::SetupWizard.Properties.Resources.Button;
            this.btnYes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYes.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnYes.ForeColor = System.Drawing.Color.White;
            this.btnYes.Location = new System.Drawing.Point(18, 72);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(124, 33);
            this.btnYes.TabIndex = 4;
            this.btnYes.Text = "Yes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // cmiInfo
            // 
            this.cmiInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSpectrumNumber,
            this.miEmailAddress,
            this.miOffline});
            this.cmiInfo.Name = "contextMenuStrip1";
            this.cmiInfo.Size = new System.Drawing.Size(177, 70);
            // 
            // miSpectrumNumber
            // 
            this.miSpectrumNumber.Name = "miSpectrumNumber";
            this.miSpectrumNumber.Size = new System.Drawing.Size(176, 22);
            this.miSpectrumNumber.Text = "Spectrum Number:";
            // 
            // miEmailAddress
            // 
            this.miEmailAddress.Name = "miEmailAddress";
            this.miEmailAddress.Size = new System.Drawing.Size(176, 22);
            this.miEmailAddress.Text = "Email Address:";
            // 
            // miOffline
            // 
            this.miOffline.Name = "miOffline";
            this.miOffline.Size = new System.Drawing.Size(176, 22);
            this.miOffline.Text = "Offline Activation...";
            this.miOffline.Visible = false;
            // 
            // dlgKeepRes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(327, 150);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dlgKeepRes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Spectrum Licencing Check";
            this.Load += new System.EventHandler(this.dlgKeepRes_Load);
            this.panel1.ResumeLayout(false);
            this.cmiInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip cmiInfo;
        private System.Windows.Forms.ToolStripMenuItem miSpectrumNumber;
        private System.Windows.Forms.ToolStripMenuItem miEmailAddress;
        private System.Windows.Forms.ToolStripMenuItem miOffline;
        private System.Windows.Forms.Button btnYes;
    }
}
