namespace Licencing
{
    partial class frmStart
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStart));
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.pbpLogo = new System.Windows.Forms.PictureBox();
            this.cmiInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSpectrumNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.miEmailAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.miOffline = new System.Windows.Forms.ToolStripMenuItem();
            this.miWelcomeScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOffline = new System.Windows.Forms.Button();
            this.btnAccount = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbpLogo)).BeginInit();
            this.cmiInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(122, 4);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(297, 67);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Starting Spectrum...";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(233)))), ((int)(((byte)(233)))));
            this.panel1.Controls.Add(this.btnContinue);
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.pbpLogo);
            this.panel1.Controls.Add(this.btnOffline);
            this.panel1.Controls.Add(this.btnAccount);
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(420, 120);
            this.panel1.TabIndex = 5;
            // 
            // btnContinue
            // 
            this.btnContinue.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnContinue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnContinue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnContinue.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.ForeColor = System.Drawing.Color.White;
            this.btnContinue.Location = new System.Drawing.Point(267, 73);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(132, 33);
            this.btnContinue.TabIndex = 2;
            this.btnContinue.Text = "Launch Spectrum";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Visible = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(267, 73);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(132, 33);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Visible = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // pbpLogo
            // 
            this.pbpLogo.ContextMenuStrip = this.cmiInfo;
            this.pbpLogo.Image = global::Licencing.Properties.Resources.spectrumNewlogo;
            this.pbpLogo.Location = new System.Drawing.Point(3, 3);
            this.pbpLogo.Name = "pbpLogo";
            this.pbpLogo.Size = new System.Drawing.Size(114, 114);
            this.pbpLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbpLogo.TabIndex = 1;
            this.pbpLogo.TabStop = false;
            // 
            // cmiInfo
            // 
            this.cmiInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSpectrumNumber,
            this.miEmailAddress,
            this.miOffline,
            this.miWelcomeScreen});
            this.cmiInfo.Name = "contextMenuStrip1";
            this.cmiInfo.Size = new System.Drawing.Size(202, 92);
            // 
            // miSpectrumNumber
            // 
            this.miSpectrumNumber.Name = "miSpectrumNumber";
            this.miSpectrumNumber.Size = new System.Drawing.Size(201, 22);
            this.miSpectrumNumber.Text = "Spectrum Number:";
            // 
            // miEmailAddress
            // 
            this.miEmailAddress.Name = "miEmailAddress";
            this.miEmailAddress.Size = new System.Drawing.Size(201, 22);
            this.miEmailAddress.Text = "Email Address:";
            // 
            // miOffline
            // 
            this.miOffline.Name = "miOffline";
            this.miOffline.Size = new System.Drawing.Size(201, 22);
            this.miOffline.Text = "Offline Activation...";
            this.miOffline.Visible = false;
            this.miOffline.Click += new System.EventHandler(this.miOffline_Click);
            // 
            // miWelcomeScreen
            // 
            this.miWelcomeScreen.Name = "miWelcomeScreen";
            this.miWelcomeScreen.Size = new System.Drawing.Size(201, 22);
            this.miWelcomeScreen.Text = "Disable Welcome Screen";
            this.miWelcomeScreen.Click += new System.EventHandler(this.miWelcomeScreen_Click);
            // 
            // btnOffline
            // 
            this.btnOffline.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnOffline.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOffline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOffline.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOffline.ForeColor = System.Drawing.Color.White;
            this.btnOffline.Location = new System.Drawing.Point(137, 73);
            this.btnOffline.Name = "btnOffline";
            this.btnOffline.Size = new System.Drawing.Size(124, 33);
            this.btnOffline.TabIndex = 4;
            this.btnOffline.Text = "Activate Offline";
            this.btnOffline.UseVisualStyleBackColor = true;
            this.btnOffline.Visible = false;
            this.btnOffline.Click += new System.EventHandler(this.btnOffline_Click);
            // 
            // btnAccount
            // 
            this.btnAccount.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnAccount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAccount.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccount.ForeColor = System.Drawing.Color.White;
            this.btnAccount.Location = new System.Drawing.Point(137, 72);
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new System.Drawing.Size(124, 33);
            this.btnAccount.TabIndex = 4;
            this.btnAccount.Text = "Extend License";
            this.btnAccount.UseVisualStyleBackColor = true;
            this.btnAccount.Visible = false;
            this.btnAccount.Click += new System.EventHandler(this.btnManage_Click);
            // 
            // frmStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(450, 150);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmStart";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Spectrum Licencing Check";
            this.Load += new System.EventHandler(this.frmStart_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStart_KeyDown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbpLogo)).EndInit();
            this.cmiInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.PictureBox pbpLogo;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Button btnAccount;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ContextMenuStrip cmiInfo;
        private System.Windows.Forms.ToolStripMenuItem miSpectrumNumber;
        private System.Windows.Forms.ToolStripMenuItem miEmailAddress;
        private System.Windows.Forms.ToolStripMenuItem miOffline;
        private System.Windows.Forms.Button btnOffline;
        private System.Windows.Forms.ToolStripMenuItem miWelcomeScreen;
    }
}
