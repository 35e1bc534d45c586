namespace Licencing
{
    partial class dlgProxyConfig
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
            this.pnlProxy = new System.Windows.Forms.Panel();
            this.btnCancelProxy = new System.Windows.Forms.Button();
            this.btnOKProxy = new System.Windows.Forms.Button();
            this.btnTestProxy = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.chkProxyAuth = new System.Windows.Forms.CheckBox();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.lblProxyTest = new System.Windows.Forms.Label();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtProxyDomain = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtProxyUsername = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.pnlProxy.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlProxy
            // 
            this.pnlProxy.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.pnlProxy.Controls.Add(this.btnCancelProxy);
            this.pnlProxy.Controls.Add(this.btnOKProxy);
            this.pnlProxy.Controls.Add(this.btnTestProxy);
            this.pnlProxy.Controls.Add(this.label1);
            this.pnlProxy.Controls.Add(this.chkProxyAuth);
            this.pnlProxy.Controls.Add(this.txtProxyAddress);
            this.pnlProxy.Controls.Add(this.lblProxyTest);
            this.pnlProxy.Controls.Add(this.txtProxyPassword);
            this.pnlProxy.Controls.Add(this.label10);
            this.pnlProxy.Controls.Add(this.txtProxyDomain);
            this.pnlProxy.Controls.Add(this.label21);
            this.pnlProxy.Controls.Add(this.label20);
            this.pnlProxy.Controls.Add(this.txtProxyUsername);
            this.pnlProxy.Controls.Add(this.label17);
            this.pnlProxy.Controls.Add(this.txtProxyPort);
            this.pnlProxy.Controls.Add(this.label18);
            this.pnlProxy.Location = new System.Drawing.Point(12, 56);
            this.pnlProxy.Name = "pnlProxy";
            this.pnlProxy.Size = new System.Drawing.Size(535, 229);
            this.pnlProxy.TabIndex = 28;
            // 
            // btnCancelProxy
            // 
            this.btnCancelProxy.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnCancelProxy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancelProxy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelProxy.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnCancelProxy.ForeColor = System.Drawing.Color.White;
            this.btnCancelProxy.Location = new System.Drawing.Point(434, 191);
            this.btnCancelProxy.Name = "btnCancelProxy";
            this.btnCancelProxy.Size = new System.Drawing.Size(96, 32);
            this.btnCancelProxy.TabIndex = 16;
            this.btnCancelProxy.Text = "Cancel";
            this.btnCancelProxy.UseVisualStyleBackColor = true;
            this.btnCancelProxy.Click += new System.EventHandler(this.btnCancelProxy_Click);
            // 
            // btnOKProxy
            // 
            this.btnOKProxy.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnOKProxy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOKProxy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOKProxy.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnOKProxy.ForeColor = System.Drawing.Color.White;
            this.btnOKProxy.Location = new System.Drawing.Point(332, 191);
            this.btnOKProxy.Name = "btnOKProxy";
            this.btnOKProxy.Size = new System.Drawing.Size(96, 32);
            this.btnOKProxy.TabIndex = 16;
            this.btnOKProxy.Text = "OK";
            this.btnOKProxy.UseVisualStyleBackColor = true;
            this.btnOKProxy.Click += new System.EventHandler(this.btnOKProxy_Click);
            // 
            // btnTestProxy
            // 
            this.btnTestProxy.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnTestProxy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTestProxy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestProxy.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnTestProxy.ForeColor = System.Drawing.Color.White;
            this.btnTestProxy.Location = new System.Drawing.Point(368, 5);
            this.btnTestProxy.Name = "btnTestProxy";
            this.btnTestProxy.Size = new System.Drawing.Size(96, 32);
            this.btnTestProxy.TabIndex = 16;
            this.btnTestProxy.Text = "Test";
            this.btnTestProxy.UseVisualStyleBackColor = true;
            this.btnTestProxy.Click += new System.EventHandler(this.btnTestProxy_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label1.Location = new System.Drawing.Point(19, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 16);
            this.label1.TabIndex = 15;
            this.label1.Text = "Proxy Address:";
            // 
            // chkProxyAuth
            // 
            this.chkProxyAuth.AutoSize = true;
            this.chkProxyAuth.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.chkProxyAuth.Location = new System.Drawing.Point(94, 44);
            this.chkProxyAuth.Name = "chkProxyAuth";
            this.chkProxyAuth.Size = new System.Drawing.Size(182, 20);
            this.chkProxyAuth.TabIndex = 14;
            this.chkProxyAuth.Text = "Proxy Needs Authentication";
            this.chkProxyAuth.UseVisualStyleBackColor = true;
            this.chkProxyAuth.CheckedChanged += new System.EventHandler(this.chkProxyAuth_CheckedChanged);
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyAddress.Location = new System.Drawing.Point(119, 11);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(147, 22);
            this.txtProxyAddress.TabIndex = 0;
            // 
            // lblProxyTest
            // 
            this.lblProxyTest.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblProxyTest.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblProxyTest.Location = new System.Drawing.Point(45, 149);
            this.lblProxyTest.Name = "lblProxyTest";
            this.lblProxyTest.Size = new System.Drawing.Size(439, 39);
            this.lblProxyTest.TabIndex = 9;
            this.lblProxyTest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Enabled = false;
            this.txtProxyPassword.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyPassword.Location = new System.Drawing.Point(119, 124);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.PasswordChar = '*';
            this.txtProxyPassword.Size = new System.Drawing.Size(124, 22);
            this.txtProxyPassword.TabIndex = 5;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Enabled = false;
            this.label10.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label10.Location = new System.Drawing.Point(45, 125);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(68, 16);
            this.label10.TabIndex = 5;
            this.label10.Text = "Password:";
            // 
            // txtProxyDomain
            // 
            this.txtProxyDomain.Enabled = false;
            this.txtProxyDomain.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyDomain.Location = new System.Drawing.Point(119, 68);
            this.txtProxyDomain.Name = "txtProxyDomain";
            this.txtProxyDomain.Size = new System.Drawing.Size(124, 22);
            this.txtProxyDomain.TabIndex = 3;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Enabled = false;
            this.label21.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label21.Location = new System.Drawing.Point(249, 69);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(144, 16);
            this.label21.TabIndex = 6;
            this.label21.Text = "(Leave empty if unsure)";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Enabled = false;
            this.label20.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label20.Location = new System.Drawing.Point(57, 69);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 16);
            this.label20.TabIndex = 6;
            this.label20.Text = "Domain:";
            // 
            // txtProxyUsername
            // 
            this.txtProxyUsername.Enabled = false;
            this.txtProxyUsername.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyUsername.Location = new System.Drawing.Point(119, 96);
            this.txtProxyUsername.Name = "txtProxyUsername";
            this.txtProxyUsername.Size = new System.Drawing.Size(124, 22);
            this.txtProxyUsername.TabIndex = 4;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Enabled = false;
            this.label17.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label17.Location = new System.Drawing.Point(42, 97);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(71, 16);
            this.label17.TabIndex = 6;
            this.label17.Text = "Username:";
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyPort.Location = new System.Drawing.Point(309, 11);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(53, 22);
            this.txtProxyPort.TabIndex = 1;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label18.Location = new System.Drawing.Point(272, 14);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 16);
            this.label18.TabIndex = 7;
            this.label18.Text = "Port:";
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Tahoma", 21.75F);
            this.label19.Location = new System.Drawing.Point(7, 10);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(542, 43);
            this.label19.TabIndex = 8;
            this.label19.Text = "Proxy Configuration";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dlgProxyConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(560, 295);
            this.Controls.Add(this.pnlProxy);
            this.Controls.Add(this.label19);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "dlgProxyConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProxyConfig";
            this.pnlProxy.ResumeLayout(false);
            this.pnlProxy.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlProxy;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkProxyAuth;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private System.Windows.Forms.Label lblProxyTest;
        private System.Windows.Forms.TextBox txtProxyPassword;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtProxyDomain;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtProxyUsername;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnTestProxy;
        private System.Windows.Forms.Button btnCancelProxy;
        private System.Windows.Forms.Button btnOKProxy;
    }
}
