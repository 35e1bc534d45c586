namespace Spectrum
{
    partial class dlgIxvoRix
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
            this.btnRebuild = new System.Windows.Forms.Button();
            this.btnSendMail = new System.Windows.Forms.Button();
            this.txtPracticeName = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtOptomName = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtToEmail = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.label16 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtWebsite = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblTemplateStatus = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtMailSubject = new System.Windows.Forms.TextBox();
            this.txtTelNo = new System.Windows.Forms.TextBox();
            this.txtOptom2 = new System.Windows.Forms.TextBox();
            this.txtRecipientName = new System.Windows.Forms.TextBox();
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lblEMRStatus = new System.Windows.Forms.Label();
            this.lblETStatus = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRegisterMachine = new System.Windows.Forms.Button();
            this.btnRegisterEmail = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.txtAddress3 = new System.Windows.Forms.TextBox();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.txtOptomSurname = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlOffline = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.lblOffline = new System.Windows.Forms.Label();
            this.pbRetry = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tcMain.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pnlOffline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRetry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRebuild
            // 
            this.btnRebuild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRebuild.Location = new System.Drawing.Point(172, 259);
            this.btnRebuild.Name = "btnRebuild";
            this.btnRebuild.Size = new System.Drawing.Size(115, 32);
            this.btnRebuild.TabIndex = 11;
            this.btnRebuild.Text = "Save";
            this.btnRebuild.UseVisualStyleBackColor = true;
            this.btnRebuild.Click += new System.EventHandler(this.btnRebuild_Click);
            // 
            // btnSendMail
            // 
            this.btnSendMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendMail.Location = new System.Drawing.Point(6, 503);
            this.btnSendMail.Name = "btnSendMail";
            this.btnSendMail.Size = new System.Drawing.Size(999, 102);
            this.btnSendMail.TabIndex = 3;
            this.btnSendMail.Text = "Send";
            this.btnSendMail.UseVisualStyleBackColor = true;
            this.btnSendMail.Click += new System.EventHandler(this.btnSendMail_Click);
            // 
            // txtPracticeName
            // 
            this.txtPracticeName.Location = new System.Drawing.Point(111, 6);
            this.txtPracticeName.Name = "txtPracticeName";
            this.txtPracticeName.Size = new System.Drawing.Size(176, 20);
            this.txtPracticeName.TabIndex = 0;
            this.txtPracticeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtPracticeName.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtPracticeName.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(4, 35);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(101, 13);
            this.label14.TabIndex = 43;
            this.label14.Text = "Telephone Number:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtOptomName
            // 
            this.txtOptomName.Location = new System.Drawing.Point(111, 181);
            this.txtOptomName.Name = "txtOptomName";
            this.txtOptomName.Size = new System.Drawing.Size(176, 20);
            this.txtOptomName.TabIndex = 7;
            this.txtOptomName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtOptomName.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtOptomName.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(41, 236);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(64, 13);
            this.label19.TabIndex = 47;
            this.label19.Text = "Optom Title:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtToEmail
            // 
            this.txtToEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtToEmail.Location = new System.Drawing.Point(97, 58);
            this.txtToEmail.Name = "txtToEmail";
            this.txtToEmail.Size = new System.Drawing.Size(176, 20);
            this.txtToEmail.TabIndex = 1;
            this.txtToEmail.Text = "Patient Email";
            this.txtToEmail.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtToEmail.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtToEmail.Leave += new System.EventHandler(this.txtMailInfo_Leave);
            this.txtToEmail.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(74, 13);
            this.label12.TabIndex = 45;
            this.label12.Text = "Patient Name:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(25, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 13);
            this.label13.TabIndex = 44;
            this.label13.Text = "Practice Name:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(33, 184);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 13);
            this.label18.TabIndex = 42;
            this.label18.Text = "Optom Name:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 13);
            this.label8.TabIndex = 35;
            this.label8.Text = "Compose:";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 61);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 13);
            this.label9.TabIndex = 46;
            this.label9.Text = "Patient Email:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(295, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 34;
            this.label7.Text = "Preview:";
            // 
            // webBrowser2
            // 
            this.webBrowser2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser2.Location = new System.Drawing.Point(298, 23);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Size = new System.Drawing.Size(707, 474);
            this.webBrowser2.TabIndex = 33;
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(6, 138);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(283, 359);
            this.treeView1.TabIndex = 32;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(31, 127);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(74, 13);
            this.label16.TabIndex = 38;
            this.label16.Text = "Email:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.Location = new System.Drawing.Point(13, 87);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 13);
            this.label11.TabIndex = 39;
            this.label11.Text = "Email Subject:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(11, 61);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(93, 13);
            this.label15.TabIndex = 40;
            this.label15.Text = "Practice Address:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWebsite
            // 
            this.txtWebsite.Location = new System.Drawing.Point(111, 150);
            this.txtWebsite.Name = "txtWebsite";
            this.txtWebsite.Size = new System.Drawing.Size(176, 20);
            this.txtWebsite.TabIndex = 6;
            this.txtWebsite.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtWebsite.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtWebsite.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(111, 124);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(176, 20);
            this.txtEmail.TabIndex = 5;
            this.txtEmail.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtEmail.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtEmail.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // lblTemplateStatus
            // 
            this.lblTemplateStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTemplateStatus.Location = new System.Drawing.Point(12, 652);
            this.lblTemplateStatus.Name = "lblTemplateStatus";
            this.lblTemplateStatus.Size = new System.Drawing.Size(1019, 33);
            this.lblTemplateStatus.TabIndex = 36;
            this.lblTemplateStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(31, 153);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(74, 13);
            this.label17.TabIndex = 41;
            this.label17.Text = "Website:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMailSubject
            // 
            this.txtMailSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtMailSubject.Location = new System.Drawing.Point(97, 84);
            this.txtMailSubject.Name = "txtMailSubject";
            this.txtMailSubject.Size = new System.Drawing.Size(176, 20);
            this.txtMailSubject.TabIndex = 2;
            this.txtMailSubject.Text = "Your Eyecare report";
            this.txtMailSubject.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMailSubject.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtMailSubject.Leave += new System.EventHandler(this.txtMailInfo_Leave);
            this.txtMailSubject.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // txtTelNo
            // 
            this.txtTelNo.Location = new System.Drawing.Point(111, 32);
            this.txtTelNo.Name = "txtTelNo";
            this.txtTelNo.Size = new System.Drawing.Size(176, 20);
            this.txtTelNo.TabIndex = 1;
            this.txtTelNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTelNo.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtTelNo.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // txtOptom2
            // 
            this.txtOptom2.Location = new System.Drawing.Point(111, 233);
            this.txtOptom2.Name = "txtOptom2";
            this.txtOptom2.Size = new System.Drawing.Size(176, 20);
            this.txtOptom2.TabIndex = 9;
            this.txtOptom2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtOptom2.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtOptom2.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // txtRecipientName
            // 
            this.txtRecipientName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtRecipientName.Location = new System.Drawing.Point(97, 32);
            this.txtRecipientName.Name = "txtRecipientName";
            this.txtRecipientName.Size = new System.Drawing.Size(176, 20);
            this.txtRecipientName.TabIndex = 0;
            this.txtRecipientName.Text = "Patient Name";
            this.txtRecipientName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtRecipientName.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtRecipientName.Leave += new System.EventHandler(this.txtMailInfo_Leave);
            this.txtRecipientName.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new System.Drawing.Point(-3, 688);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(1050, 23);
            this.prgProgress.TabIndex = 61;
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tabPage1);
            this.tcMain.Controls.Add(this.tabPage2);
            this.tcMain.Location = new System.Drawing.Point(12, 12);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(1019, 637);
            this.tcMain.TabIndex = 62;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.treeView1);
            this.tabPage1.Controls.Add(this.webBrowser2);
            this.tabPage1.Controls.Add(this.btnSendMail);
            this.tabPage1.Controls.Add(this.txtRecipientName);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.txtToEmail);
            this.tabPage1.Controls.Add(this.txtMailSubject);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1011, 611);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Create Mail";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Include:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lblEMRStatus);
            this.tabPage2.Controls.Add(this.lblETStatus);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.btnRegisterMachine);
            this.tabPage2.Controls.Add(this.btnRegisterEmail);
            this.tabPage2.Controls.Add(this.btnRefresh);
            this.tabPage2.Controls.Add(this.btnRebuild);
            this.tabPage2.Controls.Add(this.txtPracticeName);
            this.tabPage2.Controls.Add(this.txtOptom2);
            this.tabPage2.Controls.Add(this.txtTelNo);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.txtAddress3);
            this.tabPage2.Controls.Add(this.txtAddress2);
            this.tabPage2.Controls.Add(this.txtAddress1);
            this.tabPage2.Controls.Add(this.txtEmail);
            this.tabPage2.Controls.Add(this.txtOptomSurname);
            this.tabPage2.Controls.Add(this.txtOptomName);
            this.tabPage2.Controls.Add(this.txtWebsite);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1011, 611);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Options";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lblEMRStatus
            // 
            this.lblEMRStatus.AutoSize = true;
            this.lblEMRStatus.Location = new System.Drawing.Point(454, 32);
            this.lblEMRStatus.Name = "lblEMRStatus";
            this.lblEMRStatus.Size = new System.Drawing.Size(0, 13);
            this.lblEMRStatus.TabIndex = 49;
            // 
            // lblETStatus
            // 
            this.lblETStatus.AutoSize = true;
            this.lblETStatus.Location = new System.Drawing.Point(454, 9);
            this.lblETStatus.Name = "lblETStatus";
            this.lblETStatus.Size = new System.Drawing.Size(0, 13);
            this.lblETStatus.TabIndex = 49;
            this.lblETStatus.DoubleClick += new System.EventHandler(this.lblETStatus_DoubleClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(302, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(146, 13);
            this.label5.TabIndex = 49;
            this.label5.Text = " Machine Registration Status:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(310, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(138, 13);
            this.label4.TabIndex = 49;
            this.label4.Text = "Ixvorix Registration Status:";
            // 
            // btnRegisterMachine
            // 
            this.btnRegisterMachine.Location = new System.Drawing.Point(592, 27);
            this.btnRegisterMachine.Name = "btnRegisterMachine";
            this.btnRegisterMachine.Size = new System.Drawing.Size(107, 23);
            this.btnRegisterMachine.TabIndex = 48;
            this.btnRegisterMachine.Text = "Register Machine";
            this.btnRegisterMachine.UseVisualStyleBackColor = true;
            this.btnRegisterMachine.Click += new System.EventHandler(this.btnRegisterMachine_Click);
            // 
            // btnRegisterEmail
            // 
            this.btnRegisterEmail.Location = new System.Drawing.Point(592, 3);
            this.btnRegisterEmail.Name = "btnRegisterEmail";
            this.btnRegisterEmail.Size = new System.Drawing.Size(107, 23);
            this.btnRegisterEmail.TabIndex = 48;
            this.btnRegisterEmail.Text = "Register Email";
            this.btnRegisterEmail.UseVisualStyleBackColor = true;
            this.btnRegisterEmail.Click += new System.EventHandler(this.btnRegisterEmail_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefresh.Location = new System.Drawing.Point(51, 259);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(115, 32);
            this.btnRefresh.TabIndex = 10;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // txtAddress3
            // 
            this.txtAddress3.Location = new System.Drawing.Point(111, 98);
            this.txtAddress3.Name = "txtAddress3";
            this.txtAddress3.Size = new System.Drawing.Size(176, 20);
            this.txtAddress3.TabIndex = 4;
            this.txtAddress3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAddress3.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtAddress3.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // txtAddress2
            // 
            this.txtAddress2.Location = new System.Drawing.Point(111, 78);
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new System.Drawing.Size(176, 20);
            this.txtAddress2.TabIndex = 3;
            this.txtAddress2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAddress2.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtAddress2.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // txtAddress1
            // 
            this.txtAddress1.Location = new System.Drawing.Point(111, 58);
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new System.Drawing.Size(176, 20);
            this.txtAddress1.TabIndex = 2;
            this.txtAddress1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAddress1.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtAddress1.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // txtOptomSurname
            // 
            this.txtOptomSurname.Location = new System.Drawing.Point(111, 207);
            this.txtOptomSurname.Name = "txtOptomSurname";
            this.txtOptomSurname.Size = new System.Drawing.Size(176, 20);
            this.txtOptomSurname.TabIndex = 8;
            this.txtOptomSurname.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtOptomSurname.Click += new System.EventHandler(this.ttxtMailInfo_Enter);
            this.txtOptomSurname.Enter += new System.EventHandler(this.ttxtMailInfo_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 210);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 42;
            this.label2.Text = "Optom Surname:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlOffline
            // 
            this.pnlOffline.Controls.Add(this.label3);
            this.pnlOffline.Controls.Add(this.lblOffline);
            this.pnlOffline.Controls.Add(this.pbRetry);
            this.pnlOffline.Controls.Add(this.pictureBox1);
            this.pnlOffline.Location = new System.Drawing.Point(12, 12);
            this.pnlOffline.Name = "pnlOffline";
            this.pnlOffline.Size = new System.Drawing.Size(1019, 637);
            this.pnlOffline.TabIndex = 47;
            this.pnlOffline.Visible = false;
            // 
            // label3
            // 
            this.label3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(562, 348);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 45);
            this.label3.TabIndex = 2;
            this.label3.Text = "Retry";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label3.Click += new System.EventHandler(this.Retry_Click);
            // 
            // lblOffline
            // 
            this.lblOffline.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOffline.Location = new System.Drawing.Point(267, 223);
            this.lblOffline.Name = "lblOffline";
            this.lblOffline.Size = new System.Drawing.Size(676, 122);
            this.lblOffline.TabIndex = 2;
            this.lblOffline.Text = "Error connecting to Template server.";
            this.lblOffline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbRetry
            // 
            this.pbRetry.BackColor = System.Drawing.Color.Transparent;
            this.pbRetry.BackgroundImage = global::Spectrum.Properties.Resources.Refresh;
            this.pbRetry.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbRetry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbRetry.Location = new System.Drawing.Point(511, 348);
            this.pbRetry.Name = "pbRetry";
            this.pbRetry.Size = new System.Drawing.Size(45, 45);
            this.pbRetry.TabIndex = 0;
            this.pbRetry.TabStop = false;
            this.pbRetry.Click += new System.EventHandler(this.Retry_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::Spectrum.Properties.Resources._20120904042640995_easyicon_cn_256;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(91, 223);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(170, 170);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // dlgIxvoRix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1046, 710);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.pnlOffline);
            this.Controls.Add(this.prgProgress);
            this.Controls.Add(this.lblTemplateStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "dlgIxvoRix";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IxvoRix";
            this.Load += new System.EventHandler(this.dlgIxvoRix_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dlgIxvoRix_FormClosing);
            this.tcMain.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.pnlOffline.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbRetry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnRebuild;
        private System.Windows.Forms.Button btnSendMail;
        private System.Windows.Forms.TextBox txtPracticeName;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtOptomName;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtToEmail;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtWebsite;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblTemplateStatus;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtMailSubject;
        private System.Windows.Forms.TextBox txtTelNo;
        private System.Windows.Forms.TextBox txtOptom2;
        private System.Windows.Forms.TextBox txtRecipientName;
        private System.Windows.Forms.ProgressBar prgProgress;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAddress3;
        private System.Windows.Forms.TextBox txtAddress2;
        private System.Windows.Forms.TextBox txtAddress1;
        private System.Windows.Forms.TextBox txtOptomSurname;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Panel pnlOffline;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblOffline;
        private System.Windows.Forms.PictureBox pbRetry;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblETStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnRegisterEmail;
        private System.Windows.Forms.Label lblEMRStatus;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnRegisterMachine;
    }
}
