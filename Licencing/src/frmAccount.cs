/*
 * Drives a borderless licensing window that asks an authentication web service about this
 * machine's licence, decrypts the returned key with the machine ID into an expiry date, stores it
 * in SpectrumSettings and enables launching while it is valid. Serial keys, vouchers and transfer
 * codes are redeemed on worker threads that report through lblMessage and the validation panel.
 * Those threads reach the UI through Invoke helpers or, because cross-thread checks are turned
 * off, by setting controls directly. Shared fields such as MachineID, emailAddress, LoggedIn,
 * ExpiryDate and ManualVoucher carry state between the steps. Once a licence is accepted,
 * ShowSpectrumWindow hides this form, shows the next window modally and ends the application when
 * that window closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Libraries;
using System.Globalization;
using System.Data.Odbc;

namespace Licencing
{
	/// <summary>
	/// Callers set MachineID and EmailAddress before the form loads, because Load at once starts
	/// threads that read both for the first licence refresh and voucher load.
	/// </summary>
	public class frmAccount : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lstVouchers;
		private System.Windows.Forms.Label lblRedeemable;
		private System.Windows.Forms.Button btnRedeem;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtMachineID;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtAccount;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtVoucherCode;
		private System.Windows.Forms.Button btnBuy;
		private System.Windows.Forms.Button btnTrial;
		private System.Windows.Forms.Button btnLaunch;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnTransfer;
		private System.Windows.Forms.TextBox txtTransferCode;
		private System.Windows.Forms.PictureBox pbRefresh;
		private System.Windows.Forms.ToolTip ttRefresh;
        private System.Windows.Forms.Label lblExpiry;
        private System.Windows.Forms.Panel pnlAccount;
        private System.Windows.Forms.PictureBox pbSpectrum;
        private System.Windows.Forms.PictureBox pbBuy;
        private PictureBox pbRequest;
        private PictureBox pbTour;
        private Panel pnlValidating;
        private TextBox txtSerial;
        private PictureBox pbAcceptSerial;
        private PictureBox pbBack;
        private PictureBox pbSubmit;
        private TextBox txtNum;
        private TextBox txtEmail;
        private TextBox txtName;
        private PictureBox pictureBox1;
        private Label label6;
        private PictureBox pbExit;
		private System.ComponentModel.IContainer components = null;

        private string TrialMouseOver = "";
        /// <summary>
        /// True between ShowTrialFields and ShowInitialFields; pnlAccount_MouseMove reveals the
        /// trial text boxes only while it is set.
        /// </summary>
        private bool onTrialScreen = false;

        /// <summary>
        /// Parsed licence expiry, equal to OnceOffDate for a licence with no end date.
        /// RefreshLicence and ProcessSerial set it, and UpdateSerial and ShowSpectrumWindow read
        /// it, so it must be set before UpdateSerial runs for the launch button to match the new
        /// key.
        /// </summary>
        private DateTime ExpiryDate;
		private string serial;
		/// <summary>
		/// Decrypted text of the licence key, which DateTime.Parse turns into ExpiryDate under the
		/// current culture.
		/// </summary>
		private string expiryDate;
		private string emailAddress;
		private Process BrowserProcess;
        /// <summary>
        /// When true, RefreshLicence writes a trace line just before refreshing the licence type.
        /// </summary>
        private bool LogObject = false;

        bool bInsideSpectrum = false;

        /// <summary>
        /// Setting true hides the trial button and relabels the launch button, which then closes
        /// this form (see btnLaunch_Click); setting false restores neither control.
        /// </summary>
        public bool InsideSpectrum
        {
            get { return bInsideSpectrum; }
            set 
            { 
                bInsideSpectrum = value;
                if (value)
                {
                    btnTrial.Visible = false;
                    btnLaunch.Text = "Return to Spectrum";
                }
            }
        }

        bool trialavailable = true;
        /// <summary>
        /// The flag is stored as given, but the button stays hidden whenever InsideSpectrum is
        /// true. UpdateSerial also sets the button's visibility directly without consulting this
        /// flag.
        /// </summary>
        public Boolean TrialAvailable
        {
            get { return trialavailable; }
            set { trialavailable = value; if (InsideSpectrum) btnTrial.Visible = false; else btnTrial.Visible = value; }
        }

        bool loggedin = false;
        /// <summary>
        /// Chooses the window ShowSpectrumWindow opens next: dlgWelcome when true, frmSplash when
        /// false.
        /// </summary>
        bool UseWelcomeScreen = true;

        /// <summary>
        /// Window opened after licensing; WaitOnNextWindow polls it to decide when to end the
        /// application.
        /// </summary>
        Form NextWindow = null;

        Process WebProcess = null;

        /// <summary>
        /// Written from several threads: LoadVouchers resets it to false before asking the service,
        /// and the login and trial dialogs set it true. Redeem and transfer refuse to start while
        /// it is false.
        /// </summary>
        private bool LoggedIn
        {
            get { return loggedin; }
            set { loggedin = value; }
        }

        /// <summary>
        /// Setting it also writes txtAccount, so from a worker thread this relies on the
        /// cross-thread check being turned off in the constructor.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                return emailAddress;
            }
            set
            {
                txtAccount.Text = emailAddress = value;
            }
        }

        string machineID = "";
        /// <summary>
        /// Serves as the machine identifier in every service call and as the decryption key for
        /// licence strings; it is mirrored into the read-only txtMachineID.
        /// </summary>
        public string MachineID
        {
            get
            {
                return machineID;
            }
            set
            {
                machineID = value;
                txtMachineID.Text = value;
            }
        }

        /// <summary>
        /// Sentinel expiry: a decrypted licence date equal to this value marks a licence that never
        /// expires, both for enabling launch and for the days-left text.
        /// </summary>
        DateTime OnceOffDate = new DateTime(1980, 1, 1);
        /// <summary>
        /// While true, RefreshLicence waits in 50 ms steps at each of its pause points before going
        /// on.
        /// </summary>
        bool Pause = false;
        string WebServiceKey = "YOUR_WEB_SERVICE_KEY";
        /// <summary>
        /// Set true by any key press in the voucher or transfer code box and set false by choosing
        /// a list entry; RedeemSelected uses it to pick between the typed code and the selected
        /// voucher.
        /// </summary>
        bool ManualVoucher = false;

		public frmAccount()
		{
            // Turned off so worker threads such as LoadVouchers, RefreshLicence and UpdateSerial
            // can assign control properties directly without WinForms throwing its cross-thread
            // InvalidOperationException; only some of those writes go through the Invoke helpers
            // below.
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds two layers. pnlAccount fills the 900x500 client area with the serial-key and
		/// trial screens, while panel1 holds the account, voucher and transfer controls but is
		/// hidden and placed at x 918, outside the client area. Both code boxes share
		/// txtVoucherCode_KeyDown, and the four large buttons share the font-growing hover
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAccount));
            this.label1 = new System.Windows.Forms.Label();
            this.lstVouchers = new System.Windows.Forms.ListBox();
            this.lblRedeemable = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMachineID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtVoucherCode = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblExpiry = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTransferCode = new System.Windows.Forms.TextBox();
            this.ttRefresh = new System.Windows.Forms.ToolTip(this.components);
            this.pbRefresh = new System.Windows.Forms.PictureBox();
            this.btnTrial = new System.Windows.Forms.Button();
            this.btnLaunch = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnTransfer = new System.Windows.Forms.Button();
            this.btnRedeem = new System.Windows.Forms.Button();
            this.btnBuy = new System.Windows.Forms.Button();
            this.pnlAccount = new System.Windows.Forms.Panel();
            this.pnlValidating = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbExit = new System.Windows.Forms.PictureBox();
            this.txtNum = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.pbBack = new System.Windows.Forms.PictureBox();
            this.pbSubmit = new System.Windows.Forms.PictureBox();
            this.pbAcceptSerial = new System.Windows.Forms.PictureBox();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.pbSpectrum = new System.Windows.Forms.PictureBox();
            this.pbBuy = new System.Windows.Forms.PictureBox();
            this.pbRequest = new System.Windows.Forms.PictureBox();
            this.pbTour = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh)).BeginInit();
            this.pnlAccount.SuspendLayout();
            this.pnlValidating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSubmit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAcceptSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSpectrum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBuy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRequest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTour)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(15, 177);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Currently Active Licence:";
            // 
            // lstVouchers
            // 
            this.lstVouchers.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstVouchers.FormattingEnabled = true;
            this.lstVouchers.ItemHeight = 16;
            this.lstVouchers.Location = new System.Drawing.Point(151, 231);
            this.lstVouchers.Name = "lstVouchers";
            this.lstVouchers.Size = new System.Drawing.Size(187, 132);
            this.lstVouchers.TabIndex = 2;
            this.lstVouchers.SelectedIndexChanged += new System.EventHandler(this.lstVouchers_SelectedIndexChanged);
            // 
            // lblRedeemable
            // 
            this.lblRedeemable.AutoSize = true;
            this.lblRedeemable.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRedeemable.Location = new System.Drawing.Point(75, 212);
            this.lblRedeemable.Name = "lblRedeemable";
            this.lblRedeemable.Size = new System.Drawing.Size(139, 16);
            this.lblRedeemable.TabIndex = 0;
            this.lblRedeemable.Text = "Redeemable vouchers:";
            this.lblRedeemable.DoubleClick += new System.EventHandler(this.lblRedeemable_DoubleClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(47, 151);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "Spectrum Number:";
            // 
            // txtMachineID
            // 
            this.txtMachineID.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMachineID.Location = new System.Drawing.Point(170, 150);
            this.txtMachineID.Name = "txtMachineID";
            this.txtMachineID.ReadOnly = true;
            this.txtMachineID.Size = new System.Drawing.Size(265, 23);
            this.txtMachineID.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(106, 125);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Account:";
            // 
            // txtAccount
            // 
            this.txtAccount.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAccount.Location = new System.Drawing.Point(170, 124);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.ReadOnly = true;
            this.txtAccount.Size = new System.Drawing.Size(265, 23);
            this.txtAccount.TabIndex = 1;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(14, 442);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(485, 60);
            this.lblMessage.TabIndex = 4;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(18, 378);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "Enter Voucher Code:";
            // 
            // txtVoucherCode
            // 
            this.txtVoucherCode.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVoucherCode.Location = new System.Drawing.Point(151, 377);
            this.txtVoucherCode.Name = "txtVoucherCode";
            this.txtVoucherCode.Size = new System.Drawing.Size(143, 23);
            this.txtVoucherCode.TabIndex = 1;
            this.txtVoucherCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtVoucherCode_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.panel1.Controls.Add(this.pbRefresh);
            this.panel1.Controls.Add(this.btnTrial);
            this.panel1.Controls.Add(this.btnLaunch);
            this.panel1.Controls.Add(this.lblExpiry);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.btnLogin);
            this.panel1.Controls.Add(this.lblRedeemable);
            this.panel1.Controls.Add(this.btnCreate);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Controls.Add(this.btnTransfer);
            this.panel1.Controls.Add(this.btnRedeem);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.btnBuy);
            this.panel1.Controls.Add(this.txtMachineID);
            this.panel1.Controls.Add(this.txtAccount);
            this.panel1.Controls.Add(this.txtTransferCode);
            this.panel1.Controls.Add(this.lstVouchers);
            this.panel1.Controls.Add(this.txtVoucherCode);
            this.panel1.Location = new System.Drawing.Point(918, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(517, 514);
            this.panel1.TabIndex = 7;
            this.panel1.Visible = false;
            // 
            // lblExpiry
            // 
            this.lblExpiry.AutoSize = true;
            this.lblExpiry.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpiry.Location = new System.Drawing.Point(174, 177);
            this.lblExpiry.Name = "lblExpiry";
            this.lblExpiry.Size = new System.Drawing.Size(0, 16);
            this.lblExpiry.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(18, 414);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Enter Transfer Code:";
            // 
            // txtTransferCode
            // 
            this.txtTransferCode.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTransferCode.Location = new System.Drawing.Point(151, 413);
            this.txtTransferCode.Name = "txtTransferCode";
            this.txtTransferCode.Size = new System.Drawing.Size(143, 23);
            this.txtTransferCode.TabIndex = 1;
            this.txtTransferCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtVoucherCode_KeyDown);
            // 
            // ttRefresh
            // 
            this.ttRefresh.ToolTipTitle = "Refresh License";
            // 
            // pbRefresh
            // 
            this.pbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("pbRefresh.Image")));
            this.pbRefresh.Location = new System.Drawing.Point(340, 173);
            this.pbRefresh.Name = "pbRefresh";
            this.pbRefresh.Size = new System.Drawing.Size(30, 30);
            this.pbRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbRefresh.TabIndex = 7;
            this.pbRefresh.TabStop = false;
            this.pbRefresh.MouseLeave += new System.EventHandler(this.pbRefresh_MouseLeave);
            this.pbRefresh.Click += new System.EventHandler(this.pbRefresh_Click);
            this.pbRefresh.MouseEnter += new System.EventHandler(this.pbRefresh_MouseEnter);
            // 
            // btnTrial
            // 
            this.btnTrial.BackColor = System.Drawing.Color.White;
            this.btnTrial.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnTrial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTrial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTrial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTrial.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTrial.ForeColor = System.Drawing.Color.White;
            this.btnTrial.Location = new System.Drawing.Point(16, 13);
            this.btnTrial.Name = "btnTrial";
            this.btnTrial.Size = new System.Drawing.Size(158, 100);
            this.btnTrial.TabIndex = 5;
            this.btnTrial.Text = "Free 14 Day Trial";
            this.btnTrial.UseVisualStyleBackColor = false;
            this.btnTrial.MouseLeave += new System.EventHandler(this.btnCreate_MouseLeave);
            this.btnTrial.Click += new System.EventHandler(this.btnTrial_Click);
            this.btnTrial.MouseEnter += new System.EventHandler(this.btnCreate_MouseEnter);
            // 
            // btnLaunch
            // 
            this.btnLaunch.BackColor = System.Drawing.Color.White;
            this.btnLaunch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLaunch.BackgroundImage")));
            this.btnLaunch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLaunch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLaunch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLaunch.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.btnLaunch.ForeColor = System.Drawing.Color.White;
            this.btnLaunch.Location = new System.Drawing.Point(18, 13);
            this.btnLaunch.Name = "btnLaunch";
            this.btnLaunch.Size = new System.Drawing.Size(156, 100);
            this.btnLaunch.TabIndex = 6;
            this.btnLaunch.Text = "Launch Spectrum";
            this.btnLaunch.UseVisualStyleBackColor = false;
            this.btnLaunch.MouseLeave += new System.EventHandler(this.btnCreate_MouseLeave);
            this.btnLaunch.Click += new System.EventHandler(this.btnLaunch_Click);
            this.btnLaunch.MouseEnter += new System.EventHandler(this.btnCreate_MouseEnter);
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.White;
            this.btnLogin.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLogin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogin.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Location = new System.Drawing.Point(180, 13);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(158, 100);
            this.btnLogin.TabIndex = 5;
            this.btnLogin.Text = "Account Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.MouseLeave += new System.EventHandler(this.btnCreate_MouseLeave);
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.btnLogin.MouseEnter += new System.EventHandler(this.btnCreate_MouseEnter);
            // 
            // btnCreate
            // 
            this.btnCreate.BackColor = System.Drawing.Color.White;
            this.btnCreate.BackgroundImage = global::Licencing.Properties.Resources.Button;
            this.btnCreate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCreate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreate.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreate.ForeColor = System.Drawing.Color.White;
            this.btnCreate.Location = new System.Drawing.Point(344, 13);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(158, 100);
            this.btnCreate.TabIndex = 5;
            this.btnCreate.Text = "Create Account";
            this.btnCreate.UseVisualStyleBackColor = false;
            this.btnCreate.MouseLeave += new System.EventHandler(this.btnCreate_MouseLeave);
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            this.btnCreate.MouseEnter += new System.EventHandler(this.btnCreate_MouseEnter);
            // 
            // btnTransfer
            // 
            this.btnTransfer.BackColor = System.Drawing.Color.White;
            this.btnTransfer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTransfer.BackgroundImage")));
            this.btnTransfer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTransfer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTransfer.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTransfer.ForeColor = System.Drawing.Color.White;
            this.btnTransfer.Location = new System.Drawing.Point(300, 409);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new System.Drawing.Size(135, 30);
            this.btnTransfer.TabIndex = 3;
            this.btnTransfer.Text = "Transfer Licence";
            this.btnTransfer.UseVisualStyleBackColor = false;
            this.btnTransfer.Click += new System.EventHandler(this.btnTransfer_Click);
            // 
            // btnRedeem
            // 
            this.btnRedeem.BackColor = System.Drawing.Color.White;
            this.btnRedeem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRedeem.BackgroundImage")));
            this.btnRedeem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRedeem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRedeem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRedeem.ForeColor = System.Drawing.Color.White;
            this.btnRedeem.Location = new System.Drawing.Point(300, 373);
            this.btnRedeem.Name = "btnRedeem";
            this.btnRedeem.Size = new System.Drawing.Size(93, 30);
            this.btnRedeem.TabIndex = 3;
            this.btnRedeem.Text = "Redeem";
            this.btnRedeem.UseVisualStyleBackColor = false;
            this.btnRedeem.Click += new System.EventHandler(this.btnRedeem_Click);
            // 
            // btnBuy
            // 
            this.btnBuy.BackColor = System.Drawing.Color.White;
            this.btnBuy.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBuy.BackgroundImage")));
            this.btnBuy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBuy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuy.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBuy.ForeColor = System.Drawing.Color.White;
            this.btnBuy.Location = new System.Drawing.Point(399, 373);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new System.Drawing.Size(93, 30);
            this.btnBuy.TabIndex = 3;
            this.btnBuy.Text = "Purchase";
            this.btnBuy.UseVisualStyleBackColor = false;
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            // 
            // pnlAccount
            // 
            this.pnlAccount.BackgroundImage = global::Licencing.Properties.Resources.Spectrum_managment_screen_serial_key;
            this.pnlAccount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlAccount.Controls.Add(this.pnlValidating);
            this.pnlAccount.Controls.Add(this.pbExit);
            this.pnlAccount.Controls.Add(this.txtNum);
            this.pnlAccount.Controls.Add(this.txtEmail);
            this.pnlAccount.Controls.Add(this.txtName);
            this.pnlAccount.Controls.Add(this.pbBack);
            this.pnlAccount.Controls.Add(this.pbSubmit);
            this.pnlAccount.Controls.Add(this.pbAcceptSerial);
            this.pnlAccount.Controls.Add(this.txtSerial);
            this.pnlAccount.Controls.Add(this.pbSpectrum);
            this.pnlAccount.Controls.Add(this.pbBuy);
            this.pnlAccount.Controls.Add(this.pbRequest);
            this.pnlAccount.Controls.Add(this.pbTour);
            this.pnlAccount.Location = new System.Drawing.Point(0, 0);
            this.pnlAccount.Name = "pnlAccount";
            this.pnlAccount.Size = new System.Drawing.Size(900, 500);
            this.pnlAccount.TabIndex = 8;
            this.pnlAccount.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlAccount_MouseMove);
            this.pnlAccount.Click += new System.EventHandler(this.pnlAccount_Click);
            // 
            // pnlValidating
            // 
            this.pnlValidating.Controls.Add(this.label6);
            this.pnlValidating.Controls.Add(this.pictureBox1);
            this.pnlValidating.Location = new System.Drawing.Point(520, 377);
            this.pnlValidating.Name = "pnlValidating";
            this.pnlValidating.Size = new System.Drawing.Size(281, 37);
            this.pnlValidating.TabIndex = 7;
            this.pnlValidating.Visible = false;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(40, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(241, 20);
            this.label6.TabIndex = 1;
            this.label6.Text = "Validating Serial Key";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Licencing.Properties.Resources.loading;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 47);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // pbExit
            // 
            this.pbExit.Image = global::Licencing.Properties.Resources.exit_static;
            this.pbExit.Location = new System.Drawing.Point(846, 13);
            this.pbExit.Name = "pbExit";
            this.pbExit.Size = new System.Drawing.Size(39, 37);
            this.pbExit.TabIndex = 6;
            this.pbExit.TabStop = false;
            this.pbExit.MouseLeave += new System.EventHandler(this.pbExit_MouseLeave);
            this.pbExit.Click += new System.EventHandler(this.pbExit_Click);
            this.pbExit.MouseEnter += new System.EventHandler(this.pbExit_MouseEnter);
            // 
            // txtNum
            // 
            this.txtNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNum.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNum.Location = new System.Drawing.Point(483, 336);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(305, 22);
            this.txtNum.TabIndex = 5;
            this.txtNum.Visible = false;
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEmail.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.Location = new System.Drawing.Point(484, 284);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(305, 22);
            this.txtEmail.TabIndex = 5;
            this.txtEmail.Visible = false;
            // 
            // txtName
            // 
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtName.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.Location = new System.Drawing.Point(483, 232);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(305, 22);
            this.txtName.TabIndex = 4;
            this.txtName.Visible = false;
            // 
            // pbBack
            // 
            this.pbBack.Image = global::Licencing.Properties.Resources.back_static;
            this.pbBack.Location = new System.Drawing.Point(473, 377);
            this.pbBack.Name = "pbBack";
            this.pbBack.Size = new System.Drawing.Size(137, 37);
            this.pbBack.TabIndex = 3;
            this.pbBack.TabStop = false;
            this.pbBack.Visible = false;
            this.pbBack.MouseLeave += new System.EventHandler(this.pbBack_MouseLeave);
            this.pbBack.Click += new System.EventHandler(this.pbBack_Click);
            this.pbBack.MouseEnter += new System.EventHandler(this.pbBack_MouseEnter);
            // 
            // pbSubmit
            // 
            this.pbSubmit.Image = global::Licencing.Properties.Resources.Submit_static;
            this.pbSubmit.Location = new System.Drawing.Point(664, 377);
            this.pbSubmit.Name = "pbSubmit";
            this.pbSubmit.Size = new System.Drawing.Size(137, 37);
            this.pbSubmit.TabIndex = 3;
            this.pbSubmit.TabStop = false;
            this.pbSubmit.Visible = false;
            this.pbSubmit.MouseLeave += new System.EventHandler(this.pbSubmit_MouseLeave);
            this.pbSubmit.Click += new System.EventHandler(this.pbSubmit_Click);
            this.pbSubmit.MouseEnter += new System.EventHandler(this.pbSubmit_MouseEnter);
            // 
            // pbAcceptSerial
            // 
            this.pbAcceptSerial.Image = global::Licencing.Properties.Resources.next_static;
            this.pbAcceptSerial.Location = new System.Drawing.Point(761, 377);
            this.pbAcceptSerial.Name = "pbAcceptSerial";
            this.pbAcceptSerial.Size = new System.Drawing.Size(39, 37);
            this.pbAcceptSerial.TabIndex = 2;
            this.pbAcceptSerial.TabStop = false;
            this.pbAcceptSerial.MouseLeave += new System.EventHandler(this.pbAcceptSerial_MouseLeave);
            this.pbAcceptSerial.Click += new System.EventHandler(this.pbAcceptSerial_Click);
            this.pbAcceptSerial.MouseEnter += new System.EventHandler(this.pbAcceptSerial_MouseEnter);
            // 
            // txtSerial
            // 
            this.txtSerial.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSerial.Font = new System.Drawing.Font("Courier New", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerial.Location = new System.Drawing.Point(524, 384);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(230, 24);
            this.txtSerial.TabIndex = 1;
            // 
            // pbSpectrum
            // 
            this.pbSpectrum.Image = global::Licencing.Properties.Resources.logo_static;
            this.pbSpectrum.Location = new System.Drawing.Point(90, 84);
            this.pbSpectrum.Name = "pbSpectrum";
            this.pbSpectrum.Size = new System.Drawing.Size(310, 150);
            this.pbSpectrum.TabIndex = 0;
            this.pbSpectrum.TabStop = false;
            this.pbSpectrum.MouseLeave += new System.EventHandler(this.pbSpectrum_MouseLeave);
            this.pbSpectrum.Click += new System.EventHandler(this.pbSpectrum_Click);
            this.pbSpectrum.MouseEnter += new System.EventHandler(this.pbSpectrum_MouseEnter);
            // 
            // pbBuy
            // 
            this.pbBuy.Image = global::Licencing.Properties.Resources.buy_static;
            this.pbBuy.Location = new System.Drawing.Point(90, 244);
            this.pbBuy.Name = "pbBuy";
            this.pbBuy.Size = new System.Drawing.Size(310, 50);
            this.pbBuy.TabIndex = 0;
            this.pbBuy.TabStop = false;
            this.pbBuy.MouseLeave += new System.EventHandler(this.pbBuy_MouseLeave);
            this.pbBuy.Click += new System.EventHandler(this.pbBuy_Click);
            this.pbBuy.MouseEnter += new System.EventHandler(this.pbBuy_MouseEnter);
            // 
            // pbRequest
            // 
            this.pbRequest.Image = global::Licencing.Properties.Resources.request_static;
            this.pbRequest.Location = new System.Drawing.Point(90, 304);
            this.pbRequest.Name = "pbRequest";
            this.pbRequest.Size = new System.Drawing.Size(310, 50);
            this.pbRequest.TabIndex = 0;
            this.pbRequest.TabStop = false;
            this.pbRequest.MouseLeave += new System.EventHandler(this.pbRequest_MouseLeave);
            this.pbRequest.Click += new System.EventHandler(this.pbRequest_Click);
            this.pbRequest.MouseEnter += new System.EventHandler(this.pbRequest_MouseEnter);
            // 
            // pbTour
            // 
            this.pbTour.Image = global::Licencing.Properties.Resources.tour_static;
            this.pbTour.Location = new System.Drawing.Point(90, 364);
            this.pbTour.Name = "pbTour";
            this.pbTour.Size = new System.Drawing.Size(310, 50);
            this.pbTour.TabIndex = 0;
            this.pbTour.TabStop = false;
            this.pbTour.MouseLeave += new System.EventHandler(this.pbTour_MouseLeave);
            this.pbTour.Click += new System.EventHandler(this.pbTour_Click);
            this.pbTour.MouseEnter += new System.EventHandler(this.pbTour_MouseEnter);
            // 
            // frmAccount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlAccount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAccount";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Spectrum Account Management";
            this.Load += new System.EventHandler(this.frmAccount_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAccount_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh)).EndInit();
            this.pnlAccount.ResumeLayout(false);
            this.pnlAccount.PerformLayout();
            this.pnlValidating.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSubmit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAcceptSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSpectrum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBuy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRequest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTour)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

		private void frmAccount_Load(object sender, EventArgs e)
		{
			// When a transfer code is stored, the box is emptied here, and ShowTransferCode below
			// refills it from the same setting.
			string s = ((string)SpectrumSettings.Settings["-1", "TransferCode"].Data);
			if(s != null && s!="")
				txtTransferCode.Text = "";

			// Switching TopMost on and then off raises the borderless form above other windows
			// once without leaving it pinned on top.
			this.BringToFront();
			TopMost = true;
			TopMost = false;

			ShowTransferCode();

            // Both jobs start at once on their own threads; RefreshLicence first sleeps 300 ms,
            // while LoadVouchers begins its account lookup straight away.
            StartRefreshLicence();
            StartLoadVouchers();
		}

		private void StartLoadVouchers()
		{
			// Each call starts its own thread, so loads started by login, redeem and double-click
			// can overlap, and each one clears and refills the list.
			Thread LoadVouchers_thread = new Thread(new ThreadStart(LoadVouchers));
            LoadVouchers_thread.Start();
		}
		private void LoadVouchers()
		{
            // Any service failure ends the load silently, leaving whatever txtAccount and the list
            // last showed.
            try
            {
                // Reset first, so an empty email or a failed lookup leaves the form logged out and
                // the redeem and transfer buttons refusing to act.
                LoggedIn = false;
                if (emailAddress != null && emailAddress != "")
                {
                    txtAccount.Text = "Logging Into " + emailAddress;
                    LoggedIn = StaticMethods.AuthService.UserExists(WebServiceKey, emailAddress);
                    if (LoggedIn)
                    {
                        // Get Existing Vouchers
                        txtAccount.Text = emailAddress;
                        ClearList();
                        // Placeholder shown while StaticMethods.LoadVouchers fills
                        // StaticMethods.VoucherList; it is cleared before the real entries go in.
                        AddItemToList("Retrieving List");
                        StaticMethods.LoadVouchers(WebServiceKey, emailAddress);
                        ClearList();
                        // Entries are added in VoucherList order, so a list index equals the
                        // VoucherList index that RedeemSelected reads; for example, a 30-day
                        // voucher at position 0 shows as "30 Day Voucher".
                        foreach (Libraries.AuthenticationServer.VoucherWrapper Voucher in StaticMethods.VoucherList)
                            AddItemToList(Voucher.NumberOfDays + " Day Voucher");
                    }
                    else
                        txtAccount.Text = "Could Not log into " + emailAddress;
                }
            }
            catch { }
		}

		#region Safe List Control Access Methods
		private void ClearList()
		{
            // Invoke blocks the worker until the UI thread has run the clear, so a following
            // AddItemToList cannot overtake it.
            if (InvokeRequired) Invoke(new VoidDelegate(ClearListInvoked));
            else ClearListInvoked();

		}
		private void ClearListInvoked()
		{

			lstVouchers.Items.Clear();
		}

		private void AddItemToList(string Text)
		{
			// Marshals the add to the UI thread and waits for it to finish, which keeps entries in
			// call order.
			if(InvokeRequired)
				Invoke(new TextDelegate(AddItemToListInvoked), new object[] {Text});
			else
				AddItemToListInvoked(Text);
		}
		private void AddItemToListInvoked(string Text)
		{

			lstVouchers.Items.Add(Text);
		}
		#endregion

		#region Safe Label Control Access Methods

		/// <summary>
		/// The direct path writes lblMessage inline instead of calling SetLabelTextInvoked; both
		/// paths give the same result.
		/// </summary>
		private void SetLabelText(string Text)
		{
			if(InvokeRequired)
				Invoke(new TextDelegate(SetLabelTextInvoked), new object[] {Text});
			else
				lblMessage.Text = Text;
		}

		private void SetLabelTextInvoked(string Text)
		{
			lblMessage.Text = Text;
		}
        private void SetExpiryText(string Text)
        {
            // Ignored entirely once the form is disabled, which frmAccount_FormClosing and
            // WaitOnNextWindow both do, so a refresh that finishes after closing leaves lblExpiry
            // alone.
            if(Enabled)
            if (InvokeRequired)
                Invoke(new TextDelegate(SetExpiryTextInvoked), new object[] { Text });
            else
                SetExpiryTextInvoked(Text);
        }

        private void SetExpiryTextInvoked(string Text)
        {
            lblExpiry.Text = Text;
        }
		#endregion

        /// <summary>
        /// Shows the login dialog and then reloads vouchers without registering this machine.
        /// </summary>
        private void btnRefreshLicence_Click(object sender, EventArgs e)
        {
            Login(false);
        }

		#region Refresh Licence
		private void StartRefreshLicence()
		{
            // Launch stays disabled until UpdateSerial decides from the new expiry; a refresh that
            // stops before UpdateSerial leaves it disabled.
            btnLaunch.Enabled = false;
			Thread t = new Thread(new ParameterizedThreadStart(RefreshLicence));
			// Passing true makes RefreshLicence fetch the key from the server instead of reusing
			// the stored one.
			t.Start(true);
		}

        /// <summary>
        /// Checks that the service knows this machine, gets its licence key (from the server when
        /// Retrieve is true, otherwise from the stored SerialKey setting), decrypts it with
        /// MachineID into an expiry date, shows the date and saves the key through UpdateSerial. An
        /// unknown machine is registered under the logged-in account instead. Any exception ends
        /// the method silently, with lblMessage left at its last step.
        /// </summary>
        private void RefreshLicence(object Retrieve)
        {
            try
            {
                Thread.Sleep(300);
                while (Pause) Thread.Sleep(50);
                //Establish if Spectrum Number exists
                SetLabelText("Connecting To Server");
                bool MachineExists = StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, MachineID);
                if (MachineExists)
                {
                    string Response = null;
                    if ((bool)Retrieve)
                    {
                        //Now Get new Serial From Server
                        SetLabelText("Retrieving Active Licence for this Machine");
                        Response = StaticMethods.AuthService.GetSerialKey(WebServiceKey, MachineID);
                        Thread.Sleep(300);
                    }
                    else
                    {
                        Response = (string)SpectrumSettings.Settings["-1", "SerialKey"].Data;
                    }

                    // A null key and the service's no-licence reply both count as missing; the
                    // stored key and the launch state are then left untouched.
                    if (Response == null || Response == "Error: There is no active license for this machine.")
                    {
                        SetLabelText("No Licence Found");
                    }
                    else
                    {
                        SetLabelText("Calculating Expiry");
                        Thread.Sleep(1000);
                        while (Pause) Thread.Sleep(50);
                        // Decrypted with MachineID as the key into date text, which DateTime.Parse
                        // below turns into ExpiryDate; a throw from either call ends the refresh
                        // with no further label change.
                        expiryDate = VellaRel.Cryptography.Cryptography.Decrypt(Response, MachineID);
                        while (Pause) Thread.Sleep(50);
                        ExpiryDate = DateTime.Parse(expiryDate);

                        // A date equal to OnceOffDate reads "Once Off Licence"; any other date is
                        // formatted by "dd MMMMM yyyy" as a two-digit day, the full month name and
                        // a four-digit year.
                        if (ExpiryDate == OnceOffDate)
                        {
                            SetExpiryText("Once Off Licence");
                            SetLabelText("Licence is Once Off Licence");
                        }
                        else
                        {
                            SetExpiryText(ExpiryDate.ToString("dd MMMMM yyyy"));
                            SetLabelText("ExpiryDate is " + ExpiryDate.ToString("dd MMMMM yyyy"));
                        }
                        Thread.Sleep(500);
                        if (LogObject) Libraries.Logging.Log.Addline("frmAccount Before RefreshLicenseType");
                        Libraries.StaticMethods.RefreshLicenseType();

                        // Saving here also recomputes the launch and trial button state from the
                        // ExpiryDate set above.
                        UpdateSerial(Response);
                    }
                }
                else
                {
                    SetLabelText("");

                    // Only a logged-in account can take the machine; otherwise the label is just
                    // cleared.
                    if (LoggedIn)
                    {
                        // Registers the machine and fetches its key, then restarts this refresh on
                        // a new thread, which finds the machine present and takes the key path
                        // above.
                        AddMachineToCurrentAccount(false);
                        // The notification mail naming the host and the account is sent after
                        // every auto-registration, because AddMachineToCurrentAccount catches its
                        // own failures.
                        string body = "\nAutomatically Added Machine " + Environment.MachineName + " to Account: " + EmailAddress;
                        Reporting.MailSender.SendEmailOnceOff("support@vendor.example", "licencing@vendor.example",
                                                                "Spectrum Machine Auto Registration - MachineID: " + MachineID, body, "Text", "");
                    }
                }
            }
            catch { }
        }
		#endregion

		/// <summary>
		/// Saves the key first, then enables launch for a once-off licence or for an expiry at or
		/// after now; for example, an expiry one hour ago disables launch and shows the trial
		/// button. Failures are swallowed, so a failed save leaves the buttons unchanged.
		/// </summary>
		private void UpdateSerial(string Serial)
		{
            try
            {
                SpectrumSettings.Settings["-1", "SerialKey"].Data = Serial;
                SpectrumSettings.Settings["-1", "SerialKey"].Save();

                if (ExpiryDate == OnceOffDate) btnLaunch.Enabled = true;
                else
                btnLaunch.Enabled = ExpiryDate >= DateTime.Now;
                
                // Trial is offered only while launch is unavailable; this assignment bypasses the
                // TrialAvailable and InsideSpectrum setters, which otherwise hide the button.
                btnTrial.Visible = !btnLaunch.Enabled;
            }
            catch { }
		}

		#region Vouchers

		private void btnRedeem_Click(object sender, EventArgs e)
		{
            // When the typed code equals StaticMethods.GetTodaysPwd, the next window opens with
            // licence checks ignored; ShowSpectrumWindow does not return until its wait loop ends,
            // and only then does the redeem below run.
            if (txtVoucherCode.Text == StaticMethods.GetTodaysPwd() )  
            {
                ShowSpectrumWindow(true);
            }

            // Redeeming needs a logged-in account; the service call runs on a worker thread so the
            // form keeps responding.
            if (LoggedIn)
            {
                Thread Redeem_Thread = new Thread(new ThreadStart(RedeemSelected));
                Redeem_Thread.Start();
            }
            else
            {
                lblMessage.Text = "Please log in or create an account";
            }
		}

		/// <summary>
		/// Redeems either the typed code (when ManualVoucher is set) or the selected list voucher
		/// against MachineID, then reloads vouchers and refreshes the licence. It reads the text
		/// box and the list directly from the worker thread. With no selection and ManualVoucher
		/// false, SelectedIndex is -1, the VoucherList access throws, and the connection-error text
		/// is shown.
		/// </summary>
		private void RedeemSelected()
		{
            try
            {
                if (ManualVoucher)
                {
                    SetLabelText("Redeeming your Voucher");
                    StaticMethods.AuthService.RedeemVoucher(WebServiceKey, txtVoucherCode.Text, MachineID);
                }
                else
                {
                    SetLabelText("Redeeming your " + StaticMethods.VoucherList[lstVouchers.SelectedIndex].NumberOfDays + " Day Voucher");
                    StaticMethods.AuthService.RedeemVoucher(WebServiceKey, StaticMethods.VoucherList[lstVouchers.SelectedIndex].SerialKey, MachineID);
                }

                SetLabelText("Voucher Redeemed, Retrieving New Licence");
                Thread.Sleep(500);
                StartLoadVouchers();
                // Called directly rather than through StartRefreshLicence, so the launch button is
                // not disabled first and the refresh runs on this same thread.
                RefreshLicence(true);
            }
            catch
            {
                SetLabelText("An error has occurred with your internet connection. Please ensure that your connection is active.");
            }
		}

		/// <summary>
		/// Copies display text such as "30 Day Voucher" into the code box. Setting Text from code
		/// raises no KeyDown, so ManualVoucher stays false and the list index is what gets
		/// redeemed.
		/// </summary>
		private void lstVouchers_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lstVouchers.SelectedIndex != -1)
			{
				txtVoucherCode.Text = lstVouchers.SelectedItem.ToString();
                ManualVoucher = false;
			}
		}

		/// <summary>
		/// Runs LoadVouchers on the UI thread, so the form waits for its service calls to finish.
		/// </summary>
		private void btnRefreshVoucherList_Click(object sender, EventArgs e)
		{
			LoadVouchers();
		}

		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			Thread CreateAccountOnWebsite_thread = new Thread(new ThreadStart(CreateAccountOnWebsite));
			CreateAccountOnWebsite_thread.Start();
		}

		/// <summary>
		/// Minimises the form, opens the registration page in a browser process and polls every 500
		/// ms until no process with that Id remains. It then restores the form and opens the login
		/// dialog on this worker thread with machine registration turned on.
		/// </summary>
		private void CreateAccountOnWebsite()
		{
			// Create an account on the website
			WindowState = FormWindowState.Minimized;
			WebProcess = Process.Start("iexplore", "http://www.vendor.example/Register.aspx");

			bool wait = false;
			do
			{
				// Wait for the process to end
				wait = false;

				// The loop goes on while any running process still has the saved Id.
				foreach (Process p in Process.GetProcesses())
				{
					if(p.Id == WebProcess.Id)
						wait = true;
				}
					
				Thread.Sleep(500);
			}while(wait == true);

			WindowState = FormWindowState.Normal;
			Login(true);
		}

		/// <summary>
		/// Shows frmLogin modally, and only a Yes result updates LoggedIn and EmailAddress. The
		/// follow-up runs either way: with AddThisMachine it registers the machine and reloads
		/// vouchers on a new thread, otherwise it only reloads vouchers, which checks the email
		/// with the service again.
		/// </summary>
		private void Login(bool AddThisMachine)
		{
			frmLogin f = new frmLogin();
			if(f.ShowDialog() == DialogResult.Yes)
			{
				LoggedIn = true;
				// Goes through the property, so txtAccount shows the new address as well.
				EmailAddress = f.EmailAddress;
			}		

			if(AddThisMachine)
			{
				Thread thread = new Thread(new ThreadStart(AddMachineAndLoadVouchers));
				thread.Start();	
			}
			else
				StartLoadVouchers();
		}
		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			Login(true);
		}

		/// <summary>
		/// Runs in order on one thread, so registration and the key fetch finish before the voucher
		/// reload starts.
		/// </summary>
		private void AddMachineAndLoadVouchers()
		{
            AddMachineToCurrentAccount(true);
            StartLoadVouchers();
		}
		#endregion

		/// <summary>
		/// Uses the same browser wait as CreateAccountOnWebsite, but on the UI thread, so the
		/// minimised form handles no messages until the browser process exits.
		/// </summary>
		private void btnBuy_Click(object sender, System.EventArgs e)
		{
			// Open the account on the web
			WindowState = FormWindowState.Minimized;
			// The email and machine ID are escaped with Uri.EscapeDataString, and null becomes
			// empty. The ReturnUrl part is written pre-encoded, with %3f and %3d for ? and =, so
			// it stays a single query value.
			BrowserProcess = Process.Start("iexplore", "Http://www.vendor.example/login.aspx?username=" + Uri.EscapeDataString(EmailAddress ?? "") + "&ReturnUrl=Client/Default.aspx%3fspectrumId%3d" + Uri.EscapeDataString(MachineID ?? ""));

			bool wait = false;
			do
			{
				// Wait for the process to end
				wait = false;

				foreach (Process p in Process.GetProcesses())
				{
					if(p.Id == BrowserProcess.Id)
						wait = true;
				}
					
				Thread.Sleep(500);
			}while(wait == true);

			// Restore the window
			WindowState = FormWindowState.Normal;
		}			

		/// <summary>
		/// In trial mode frmLogin receives MachineID; a Yes result logs the account in and opens
		/// the next window with licence checks applied.
		/// </summary>
		private void btnTrial_Click(object sender, System.EventArgs e)
		{
			// Request a trial through the login dialog
			frmLogin f = new frmLogin();
			f.TrialMode = true;
			f.MachineID = MachineID;
			
			if(f.ShowDialog() == DialogResult.Yes)
			{
				LoggedIn = true;
				EmailAddress = f.EmailAddress;
                ShowSpectrumWindow(false);
			}
		}

		private void btnLaunch_Click(object sender, System.EventArgs e)
		{
			// When the form runs inside the host application, the button only closes this form;
			// otherwise it opens the next window.
			if(InsideSpectrum)
                Close();
            else
                ShowSpectrumWindow(false);
		}

        /// <summary>
        /// Registers MachineID under emailAddress with the host name and file versions, fetches the
        /// key, refreshes the licence type and saves the key. UpdateSerial here still sees the
        /// previous ExpiryDate, so StartRefreshLicence then fetches and decrypts the key again to
        /// set the real expiry and launch state. Any exception shows the connection message and
        /// skips that restart.
        /// </summary>
        private void AddMachineToCurrentAccount(bool SendTrialMail)
        {
            try
            {
                SetLabelText("Registering Machine");
                //Add Machine Under Account

                // Ignore result for now
                string result = StaticMethods.AuthService.CreateMachine(WebServiceKey, emailAddress, MachineID, Environment.MachineName, VersionDetails());

                SetLabelText("Fetching New Licence From Sever");
                string Response = StaticMethods.AuthService.GetSerialKey(WebServiceKey, MachineID);
                Libraries.StaticMethods.RefreshLicenseType();

                UpdateSerial(Response);

                SetLabelText("Done");
                StartRefreshLicence();
            }
            catch
            {
                SetLabelText("An error has occurred with your internet connection. Please ensure that your connection is active.");
            }
        }

        /// <summary>
        /// Joins the file versions of Spectrum.dll and Spectrum Loader.exe from the startup folder
        /// as "dll / loader". With only the loader present the result begins with " / ", and with
        /// neither file it is empty. Any exception returns "ERR: " followed by the product version.
        /// </summary>
        private string VersionDetails()
        {
            string Version = "";
            try
            {
                FileVersionInfo fvi;
                if (File.Exists(Application.StartupPath + "\\Spectrum.dll"))
                {
                    fvi = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum.dll");
                    Version += fvi.FileVersion;
                }
                if (File.Exists(Application.StartupPath + "\\Spectrum Loader.exe"))
                {
                    fvi = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum Loader.exe");
                    Version += " / " + fvi.FileVersion;
                }

                return Version;
            }
            catch { return "ERR: " + Application.ProductVersion.ToString(); }
        }

        /// <summary>
        /// Marks the setup wizard as done for some older database versions, runs the wizard if it
        /// has not run yet, then hides this form and shows the next window modally while
        /// WaitOnNextWindow blocks. IgnoreLicence is passed on to the welcome screen. Any exception
        /// shows its text in a message box and exits the application.
        /// </summary>
        private void ShowSpectrumWindow(bool IgnoreLicence)
        {
            try
            {
                try
                {
                    string version = (string)Libraries.DatabaseObject.GetValue("SELECT Version FROM Version");
                    if (version != null)
                    {
                        // Needs at least three dot-separated parts. For example, "4.0.43" gives
                        // major 4, minor 0 < 1 and build 43 < 44, so WizardRun is set to Yes,
                        // while "4.0.44" or "4.1.2" leave it alone. Parse failures are caught and
                        // skipped.
                        if (version.Split('.').Length > 2)
                        {
                            if (int.Parse(version.Split('.')[0]) == 4)
                            {
                                if (int.Parse(version.Split('.')[1]) < 1 && int.Parse(version.Split('.')[2]) < 44)
                                {
                                    SpectrumSettings.Settings["-1", "WizardRun"].Data = "Yes";
                                    SpectrumSettings.Settings["-1", "WizardRun"].SaveAsUser("-1");
                                }
                            }
                        }
                    }
                }
                catch { }
                //Check if Setup Wizard Has Been Done
                string s = (string)SpectrumSettings.Settings["-1", "WizardRun"].Data;

                // The form is hidden and removed from the taskbar before the wizard, so only the
                // wizard and the next window stay on screen.
                this.Visible = false;
                this.Hide();
                ShowInTaskbar = false;

                if (s != "Yes")
                {
                    SetupWizard.dlgSetupWizard Wiz = new SetupWizard.dlgSetupWizard();
                    Wiz.ShowDialog();
                }

                
                if (UseWelcomeScreen)
                {
                    NextWindow = new WelcomeScreen.dlgWelcome();
                    ((WelcomeScreen.dlgWelcome)NextWindow).IgnoreLicense = IgnoreLicence;
                    // TimeSpan.Days truncates, so 10 days 20 hours left gives "10 Days", and an
                    // expiry in the past gives a negative count; OnceOffDate gives "Never".
                    if (ExpiryDate != OnceOffDate) ((WelcomeScreen.dlgWelcome)NextWindow).DaysLeft = (ExpiryDate - DateTime.Now).Days + " Days";
                    else ((WelcomeScreen.dlgWelcome)NextWindow).DaysLeft = "Never";
                    
                    // A missing or non-string DigiPoints setting is ignored and leaves the welcome
                    // screen's own value.
                    try
                    {
                        ((WelcomeScreen.dlgWelcome)NextWindow).DigiPoints = (string)SpectrumSettings.Settings["-1", "DigiPoints"].Data;
                    }
                    catch { }
                }
                else
                    NextWindow = new Spectrum.frmSplash();

                    // BeginInvoke only queues the dialog; it starts once the DoEvents calls in
                    // WaitOnNextWindow pump the queue, and from then on Modal keeps that loop
                    // running.
                    ShowNextWindow();
                WaitOnNextWindow();
            }
            catch (Exception exx)
            {
                ShowMessageBox(exx.ToString());
                Application.Exit();
            }
        }
        private void ShowNextWindow()
        {
            // Shown on this form's thread, which waits on it below: under Mono a second thread
            // pumping takes the events that a text box's scrolling waits on.
            BeginInvoke(new VoidDelegate(ShowNextWindowInvoked));
        }
        [STAThread]
        private void ShowNextWindowInvoked()
        {
            NextWindow.ShowDialog();
        }
        private void WaitOnNextWindow()
        {
            this.Hide();
            // Ended once disabled and no longer modal: under Mono a message box disables it too.
            while (NextWindow.Enabled || NextWindow.Modal)
            {
                // As in frmStart: the next window and those built with it take their messages here.
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Enabled = false; 
            // Runs once the next window has ended and closes the whole application instead of
            // returning to this form.
            StaticMethods.CloseApp("frmAccount.WaitOnNextWindow");
        }

		/// <summary>
		/// Disabling the form here stops SetExpiryText from touching lblExpiry once closing has
		/// begun.
		/// </summary>
		private void frmAccount_FormClosing(object sender, FormClosingEventArgs e)
		{
			Enabled = false;
		}

		private void lblRedeemable_DoubleClick(object sender, EventArgs e)
		{
			StartLoadVouchers();
		}

		/// <summary>
		/// Wired to both the voucher and the transfer code boxes, so typing in either marks the
		/// next redeem as using the typed voucher code.
		/// </summary>
		private void txtVoucherCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			ManualVoucher = true;
		}

		private void btnTransfer_Click(object sender, EventArgs e)
		{
            // Transfer also needs a logged-in account and runs its service call on a worker
            // thread.
            if (LoggedIn)
            {
                Thread transfer_thread = new Thread(new ThreadStart(TransferLicence));
                transfer_thread.Start();
            }
            else
            {
                lblMessage.Text = "Please log in or create an account";
            }
		}

		/// <summary>
		/// Runs on a worker thread and reads txtTransferCode directly. Only the exact reply
		/// "Success" counts, and then the licence is refreshed from the server on this thread; any
		/// other reply is shown as the reason.
		/// </summary>
		private void TransferLicence()
		{
			try
			{
				if(txtTransferCode.Text == "")
				{
					SetLabelText("Please enter a Transfer Code");
					return;
				}

				SetLabelText("Transferring Licence");

				string transferResponse = StaticMethods.AuthService.TransferLicenseWithTransferKey(WebServiceKey, MachineID, txtTransferCode.Text);
				if (transferResponse == "Success")
				{
					SetLabelText("License transferred, Updating New Licence");
					RefreshLicence(true);
				}
				else
				{
					SetLabelText("Unable to transfer license, Reason: " + transferResponse);
				}
			}
			catch(Exception ex)
			{
				// A null-reference exception, recognised by its message text, is reported as a bad
				// code; every other exception is reported as a connection problem.
				if(ex.ToString().IndexOf("Object reference not set to an instance") != -1)
					SetLabelText("Invalid Transfer Code entered.");
				else
					SetLabelText("An error has accurred with your internet connection. Please ensure that your connection is active.");
			}
		}

		private void pbRefresh_Click(object sender, EventArgs e)
		{
			// Runs a server refresh, with launch disabled until it completes.
			StartRefreshLicence();
		}

		private void pbRefresh_MouseEnter(object sender, EventArgs e)
		{
			// Places the tip at the icon's right edge, level with its top.
			ttRefresh.Show("Click to Refresh Licence", pbRefresh, pbRefresh.Width, 0);
		}

		private void pbRefresh_MouseLeave(object sender, EventArgs e)
		{
			ttRefresh.Hide(pbRefresh);
		}

		/// <summary>
		/// Fills the transfer box only when a non-empty code is stored; otherwise its text is left
		/// as it is.
		/// </summary>
		private void ShowTransferCode()
		{
			string s = ((string)SpectrumSettings.Settings["-1", "TransferCode"].Data);
			if(s != null && s!="")
				txtTransferCode.Text = (string)s;
		}

        #region Background Colour Funcs

        /// <summary>
        /// Hovering grows the button font by 2 points and leaving shrinks it by 2, for example 18
        /// to 20 and back, so the two events must pair up or the size drifts.
        /// </summary>
        private void btnCreate_MouseEnter(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Button).Font = new Font((sender as System.Windows.Forms.Button).Font.FontFamily, (sender as System.Windows.Forms.Button).Font.Size + 2, (sender as System.Windows.Forms.Button).Font.Style);   
        }

        private void btnCreate_MouseLeave(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Button).Font = new Font((sender as System.Windows.Forms.Button).Font.FontFamily, (sender as System.Windows.Forms.Button).Font.Size - 2, (sender as System.Windows.Forms.Button).Font.Style);   
        }

        #endregion

        #region Image Mouse Over

        private void pbBuy_MouseEnter(object sender, EventArgs e)
        {
            pbBuy.Image = Properties.Resources.buy_over;
        }

        private void pbRequest_MouseEnter(object sender, EventArgs e)
        {
            pbRequest.Image = Properties.Resources.request_over;
        }

        private void pbTour_MouseEnter(object sender, EventArgs e)
        {
            pbTour.Image = Properties.Resources.tour_over;
        }

        private void pbBuy_MouseLeave(object sender, EventArgs e)
        {
            pbBuy.Image = Properties.Resources.buy_static;
        }

        private void pbRequest_MouseLeave(object sender, EventArgs e)
        {
            pbRequest.Image = Properties.Resources.request_static;
        }

        private void pbTour_MouseLeave(object sender, EventArgs e)
        {
            pbTour.Image = Properties.Resources.tour_static;
        }

        private void pbBuy_Click(object sender, EventArgs e)
        {
            Process.Start("iexplore.exe", "http://www.product.example/categories/2-spectrum-software-support/products");
        }

        private void pbRequest_Click(object sender, EventArgs e)
        {
            // Switches the panel from the serial-key screen to the trial request form.
            ShowTrialFields();
        }

        private void pbTour_Click(object sender, EventArgs e)
        {
            Process.Start("iexplore.exe", "http://www.product.example/?play_video=true");
        }

        #endregion

        #region Account Main Screen

        /// <summary>
        /// Only the name box appears straight away. The email and number boxes appear now only if
        /// they already hold text; otherwise pnlAccount_MouseMove reveals them on hover.
        /// </summary>
        private void ShowTrialFields()
        {
            onTrialScreen = true;
            txtSerial.Visible = false;
            pbAcceptSerial.Visible = false;
            pbBack.Visible = true;
            pbSubmit.Visible = true;

            // The first trial field is shown and takes the focus from the hidden serial box (Mono
            // leaves it there).
            txtName.Visible = true;
            txtName.Focus();
            if (txtNum.Text != "") txtNum.Visible = true;
            if (txtEmail.Text != "") txtEmail.Visible = true;
            pnlAccount.BackgroundImage = Properties.Resources.Spectrum_managment_screen_trial;
        }

        /// <summary>
        /// Returns to the serial-key screen; typed trial details stay in the hidden boxes, so
        /// ShowTrialFields shows them again.
        /// </summary>
        private void ShowInitialFields()
        {
            onTrialScreen = false;
            txtSerial.Visible = true;
            pbAcceptSerial.Visible = true;
            pbBack.Visible = false;
            pbSubmit.Visible = false;
            txtName.Visible = false;
            txtNum.Visible = false;
            txtEmail.Visible = false;
            pnlAccount.BackgroundImage = Properties.Resources.Spectrum_managment_screen_serial_key;
        }

        /// <summary>
        /// As in btnRedeem_Click, a code equal to GetTodaysPwd opens the next window with licence
        /// checks ignored before anything else happens; otherwise validation runs on a worker
        /// thread.
        /// </summary>
        private void pbAcceptSerial_Click(object sender, EventArgs e)
        {
            if (txtSerial.Text == StaticMethods.GetTodaysPwd() )
            {
                ShowSpectrumWindow(true);
            }

            Thread t = new Thread(new ThreadStart(ProcessSerial));
            t.Start();
        }

        /// <summary>
        /// Delegate signatures that let worker threads run the helpers below on the UI thread
        /// through Invoke.
        /// </summary>
        private delegate void BoolDelegate(Boolean bVal);
        private delegate void TextDelegate(string Text);
        /// <summary>
        /// Calls itself again through Invoke, so the second call finds InvokeRequired false and
        /// sets the panel.
        /// </summary>
        private void SetValidationVisible(bool bVisible)
        {
            if (InvokeRequired)
                Invoke(new BoolDelegate(SetValidationVisible), bVisible);
            else
                pnlValidating.Visible = bVisible;
        }
        /// <summary>
        /// Takes a single "Text|Caption|Buttons|Icon" string so it fits TextDelegate for Invoke;
        /// "Bad key|Error|OK|Error", for example, gives an OK box captioned Error with the error
        /// icon. Fewer than four parts throws inside the try and shows the text alone. An unknown
        /// button name falls back to OK and an unknown icon to Asterisk. The form is hidden while
        /// the box is open and shown again afterwards.
        /// </summary>
        private void ShowMessageBox(string TextCaptionButtonIcon)
        {
            if (InvokeRequired)
                Invoke(new TextDelegate(ShowMessageBox), TextCaptionButtonIcon);
            else
            {
                string[] split = TextCaptionButtonIcon.Split('|');
                string Text = split[0];
                try
                {
                    string Caption = split[1];
                    string Button = split[2];
                    string Icon = split[3];

                    // When all three extra parts are empty, as in "Text|||", only the text is
                    // shown.
                    if (Button != "" || Icon != "" || Caption != "")
                    {
                        // A caption without a button name shows text and caption only, and the
                        // icon part is ignored.
                        if (Button == "")
                        {
                            Hide();
                            MessageBox.Show(Text, Caption);
                            Show();
                            return;
                        }

                        MessageBoxButtons mbb = MessageBoxButtons.OK;
                        switch (Button)
                        {
                            case "AbortRetryIgnore": mbb = MessageBoxButtons.AbortRetryIgnore; break;
                            case "OK": mbb = MessageBoxButtons.OK; break;
                            case "OKCancel": mbb = MessageBoxButtons.OKCancel; break;
                            case "RetryCancel": mbb = MessageBoxButtons.RetryCancel; break;
                            case "YesNo": mbb = MessageBoxButtons.YesNo; break;
                            case "YesNoCancel": mbb = MessageBoxButtons.YesNoCancel; break;
                        }
                        if (Icon == "")
                        {
                            Hide();
                            MessageBox.Show(Text, Caption, mbb);
                            Show();
                            return;
                        }
                        MessageBoxIcon mbi = MessageBoxIcon.Asterisk;
                        switch (Icon)
                        {
                            case "Asterisk": mbi = MessageBoxIcon.Asterisk; break;
                            case "Error": mbi = MessageBoxIcon.Error; break;
                            case "Exclamation": mbi = MessageBoxIcon.Exclamation; break;
                            case "Hand": mbi = MessageBoxIcon.Hand; break;
                            case "Information": mbi = MessageBoxIcon.Information; break;
                            case "None": mbi = MessageBoxIcon.None; break;
                            case "Question": mbi = MessageBoxIcon.Question; break;
                            case "Stop": mbi = MessageBoxIcon.Stop; break;
                            case "Warning": mbi = MessageBoxIcon.Warning; break;
                        }

                        Hide();
                        MessageBox.Show(Text, Caption, mbb, mbi);
                        Show();
                    }
                    else
                    {
                        Hide();
                        MessageBox.Show(Text);
                        Show();
                    }
                }
                catch
                {
                    Hide();
                    MessageBox.Show(Text);
                    Show();
                }
            }
        }
        private delegate void VoidDelegate();
        /// <summary>
        /// Same self-invoking pattern as SetValidationVisible, here showing or hiding the whole
        /// form.
        /// </summary>
        private void ShowHideWindow(bool Visible)
        {
            if (InvokeRequired)
                Invoke(new BoolDelegate(ShowHideWindow), Visible);
            else
                if (Visible) Show(); else Hide();
        }

        /// <summary>
        /// Validates txtSerial on a worker thread. It finds the owning account, registers this
        /// machine under it if needed, redeems the serial, decrypts the returned licence (falling
        /// back to a fresh server fetch), saves it, mails a sales notice and, if the licence is
        /// current, opens the next window. Each failure path shows a message and hides the
        /// validation panel before returning.
        /// </summary>
        private void ProcessSerial()
        {
            string existingKey = "";

            try
            {
                // Kept so it can be compared with the server's key if the redeemed licence fails
                // to decrypt; if reading fails, error text is stored in its place.
                existingKey = (string)SpectrumSettings.Settings["-1", "SerialKey"].Data;

            }
            catch (Exception ex)
            {
                existingKey = "Error getting exising licence: " + ex.ToString();
            }

            SetValidationVisible(true);
            try
            {
                Thread.Sleep(1000);
                // This local shadows the EmailAddress property for the rest of the method, so it
                // holds the serial's account, and neither the property nor txtAccount changes.
                string EmailAddress = StaticMethods.AuthService.GetAccountEmailFromSerialKey(WebServiceKey, txtSerial.Text);

                // The service reports an unknown serial through this exact reply text rather than
                // by throwing.
                if (EmailAddress == "Invalid Serial Key. Serial Key does not exist.")
                    ShowMessageBox("Invalid serial key.\n\nPlease try again or contact sales@vendor.example|Error|OK|Error");
                else
                {
                    try
                    {
                        //Check if the machine exists, if not create.
                        if (!StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, MachineID))
                        {
                            Libraries.Logging.Log.Addline("frmAccount::ProcessSerial::Machine not found, adding under '" + EmailAddress + "' account");
                            // Sends StaticMethods.VersionNumber here, whereas
                            // AddMachineToCurrentAccount sends VersionDetails.
                            string sMachineAdd = StaticMethods.AuthService.CreateMachine(WebServiceKey, EmailAddress, MachineID, Environment.MachineName, StaticMethods.VersionNumber);
                            string sMappedEmail = StaticMethods.AuthService.GetAccountEmailFromSpectrumNumber(WebServiceKey, MachineID);
                            string sVisionResult = "";

                            if (!StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, MachineID))
                            {
                                sVisionResult = "Machine could not be added to the backend [" + sMachineAdd + "]";
                                //Though the voucher is valid and could be added, this is still a problem
                                ShowMessageBox("Your voucher is valid, but there was an error while trying to register your machine.\n\nPlease contact support|Error|OK|Error");
                                SetValidationVisible(false);
                                return;
                            }
                            else
                            {
								if(sMappedEmail == EmailAddress)
									sVisionResult = "Machine was added successfully [" + sMachineAdd + "]";
								else
									sVisionResult = "Machine added but returns different email (" + sMappedEmail + ") add result [" + sMachineAdd + "]";
                            }
                            Libraries.Logging.Log.Addline("frmAccount::ProcessSerial::Machine add result: " + sMachineAdd + ".");
                        }

                        // The reply is either one of the error texts checked below or an encrypted
                        // licence for MachineID.
                        string redeemreturn = StaticMethods.AuthService.RedeemVoucher(WebServiceKey, txtSerial.Text, MachineID);

                        if (redeemreturn == "Error: Invalid Voucher Code. Voucher Code has already been redeemed.")
                        {
                            ShowMessageBox("Sorry. This serial key has already be activated.\n\nEnter a new serial key or contact sales@vendor.example for further assistance|Serial Key Validation|OK|Error");
                            SetValidationVisible(false);
                            return;
                        }

                        if (redeemreturn == "Error: Invalid Voucher Code. Voucher Code does not exist.")
                        {
                            ShowMessageBox("Invalid serial key.\n\nPlease try again or contact sales@vendor.example|Error|OK|Error");
                            SetValidationVisible(false);
                            return;
                        }

                        try
                        {
                            // Decrypted into date text with MachineID as the key; a throw moves to
                            // the fallback, which fetches this machine's current key from the
                            // server.
                            expiryDate = VellaRel.Cryptography.Cryptography.Decrypt(redeemreturn, MachineID);
                        }
                        catch(Exception ex)
                        {
                            Libraries.Logging.Log.Addline("frmAccount::ProcessSerial::Error while decrypting licence '" + redeemreturn + "', trying licence refresh");
                            string LastResult = redeemreturn;
                            redeemreturn = StaticMethods.AuthService.GetSerialKey(WebServiceKey, MachineID);
                            Libraries.Logging.Log.Addline("frmAccount::ProcessSerial::Licence Refresh result: '" + redeemreturn + "'");

                            // When the server returns the key already stored, no new licence came
                            // from this redemption, so support is mailed and the user is told to
                            // contact support.
                            if (redeemreturn == existingKey)
                            {
                                Libraries.Logging.Log.Addline("frmAccount::ProcessSerial::Serial key was not rejected but redemption returned a bad licence '" + redeemreturn + "' and no new licence was issued");
                                string to = "support@vendor.example";
                                string subject = "Spectrum Account Serial Error";
                                string from = "sales@vendor.example";
                                string fromname = "Spectrum Support";
                                string tag = "Spectrum Serial Key Error";
                                string body = "Hi,\n\nThe MachineID: " + MachineID + " has redeemed serial key: " + txtSerial.Text + ", associated with the Account: " + EmailAddress + "\n\nBut the license received from the  serial (" + LastResult + ") failed to devrypt and the licence retrieved from the backend (" + redeemreturn + ") was already saved locally but has expired";
                                string htmlbody = "Hi,<br><br>The MachineID: " + MachineID + " has redeemed serial key: " + txtSerial.Text + ", associated with the Account: " + EmailAddress + "<br><br>But the license received from the  serial (" + LastResult + ") failed to devrypt and the licence retrieved from the backend (" + redeemreturn + ") was already saved locally but has expired";
                                Libraries.pMailer.SendTransactionalMail(to, subject, from, fromname, tag, body, htmlbody, "SUPPORT");

                                ShowMessageBox("The Serial Key was not rejected, but returned an invalid licence.\n\nPlease contact support for assistance.|Serial Key Redemption Failed|OK|Error");
                                SetValidationVisible(false);
                                return;
                            }
                            
                            // A server key that differs from the stored one gets one more decrypt
                            // attempt; if that also throws, support is mailed and processing
                            // stops.
                            try
                            {
                                expiryDate = VellaRel.Cryptography.Cryptography.Decrypt(redeemreturn, MachineID);
                            }
                            catch
                            {
                                Libraries.Logging.Log.Addline("frmAccount::ProcessSerial::Error while decrypting licence '" + redeemreturn + "' no fallbacks available :(");
                                string to = "support@vendor.example";
                                string subject = "Spectrum Account Serial Error";
                                string from = "sales@vendor.example";
                                string fromname = "Spectrum Support";
                                string tag = "Spectrum Serial Key decryption error";
                                string body = "Hi,\n\nThe MachineID: " + MachineID + " has redeemed serial key: " + txtSerial.Text + ", associated with the Account: " + EmailAddress + "\n\nBut the license received from the  serial (" + LastResult + ") and the licence retrieved from the backend (" + redeemreturn + ") both failed to decrypt";
                                string htmlbody = "Hi,<br><br>The MachineID: " + MachineID + " has redeemed serial key: " + txtSerial.Text + ", associated with the Account: " + EmailAddress + "<br><br>But the license received from the  serial (" + LastResult + ") and the licence retrieved from the backend (" + redeemreturn + ") both failed to decrypt";
                                Libraries.pMailer.SendTransactionalMail(to, subject, from, fromname, tag, body, htmlbody, "SUPPORT");

                                ShowMessageBox("The Serial Key was not rejected, but returned an invalid licence.\n\nPlease contact support for assistance.|Serial Key Redemption Failed|OK|Error");
                                SetValidationVisible(false);
                                return;

                            }
                        }

                        // Parsed under the current culture; a throw here reaches the inner catch,
                        // which only logs, and the panel is hidden at the end.
                        ExpiryDate = DateTime.Parse(expiryDate);
                        Libraries.StaticMethods.RefreshLicenseType();

                        // Saves the key and sets the launch and trial buttons from the ExpiryDate
                        // parsed just above.
                        UpdateSerial(redeemreturn);

                        string fromserial = "admin@vendor.example";
                        string fromnameserial = "Spectrum Account Management Screen";
                        string toserial = "sales@vendor.example";
                        string toremail = "Sales Team";
                        string taghtml = "Spectrum Serial Key Successfully Redeemed";
                        string strBodyHtmlserial = "Hi,<br><br>The MachineID: " + MachineID + " has redeemed serial key: " + txtSerial.Text + ", associated with the Account: " + EmailAddress;
                        string strBodyTextserial = "Hi,\n\nThe MachineID: " + MachineID + " has redeemed serial key: " + txtSerial.Text + ", associated with the Account: " + EmailAddress;

                        // The sales notice goes out after every successful save, even when the
                        // licence has already expired.
                        Libraries.pMailer.SendTransactionalMail(fromserial, fromnameserial, toserial, toremail, taghtml,
                                                strBodyTextserial, strBodyHtmlserial, "DO Sales");

                        // An expired licence shows no message; the method just hides the
                        // validation panel at the end.
                        if (ExpiryDate == OnceOffDate  || ExpiryDate >= DateTime.Now)
                        {

                            ShowMessageBox("Serial Key validation successful. Thank you|Serial Key Validation|OK|Information");

                                // Invoke runs ShowSpectrumWindow on the UI thread and blocks this
                                // worker until it returns.
                                this.Invoke(new BoolDelegate(ShowSpectrumWindow), false);
                            
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors after the account lookup are only logged; the user sees no
                        // message, only the panel hiding.
                        Libraries.Logging.Log.Addline("AccountManagement::ProcessSerial::RedeemVoucher Error: " + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure of the account lookup, a lost connection included, ends up here.
                ShowMessageBox("Serial Key validation failed. Cannot connect to the server.\n\nPlease check your internet connection and try again.|Connection Error|OK|Error");
                Libraries.Logging.Log.Addline("AccountManagement::ProcessSerial::GetAccountEmailFromSerialKey Error: " + ex.ToString());
            }
            // Reached on the normal path and after either catch; the early returns hide the panel
            // themselves.
            SetValidationVisible(false);
        }

        private void pbAcceptSerial_MouseEnter(object sender, EventArgs e)
        {
            pbAcceptSerial.Image = Properties.Resources.next_over;
        }

        private void pbAcceptSerial_MouseLeave(object sender, EventArgs e)
        {
            pbAcceptSerial.Image = Properties.Resources.next_static;
        }

        private void pbSubmit_MouseEnter(object sender, EventArgs e)
        {
            pbSubmit.Image = Properties.Resources.Submit_over;
        }

        private void pbSubmit_MouseLeave(object sender, EventArgs e)
        {
            pbSubmit.Image = Properties.Resources.Submit_static;
        }

        private void pbBack_MouseEnter(object sender, EventArgs e)
        {
            pbBack.Image = Properties.Resources.back_over;
        }

        private void pbBack_MouseLeave(object sender, EventArgs e)
        {
            pbBack.Image = Properties.Resources.back_static;
        }
        #endregion

        private void pbBack_Click(object sender, EventArgs e)
        {
            ShowInitialFields();
        }

        /// <summary>
        /// Builds matching plain-text and HTML bodies from the trial fields and the generated
        /// machine number, then sends them through pMailer on the UI thread. The timestamp uses the
        /// invariant culture, so its format does not depend on the user's locale. The thank-you box
        /// appears whenever SendTransactionalMail returns without throwing.
        /// </summary>
        private void pbSubmit_Click(object sender, EventArgs e)
        {

            string str = "New Trial Requested (" + System.DateTime.Now.ToString(CultureInfo.InvariantCulture) + "\n";
            str = str + "Name: " + txtName.Text + "\n";
            str = str + "Email: " + txtEmail.Text + "\n";
            str = str + "Contact Number: " + txtNum.Text + "\n";
            // Uses SpectrumNumber.GeneratedNumber here, not the MachineID property.
            str = str + "MachineID: " + Libraries.SpectrumNumber.GeneratedNumber + "\n";
            string strhtml = "New Trial Requested (" + System.DateTime.Now.ToString(CultureInfo.InvariantCulture) + "<br>";
            strhtml = strhtml + "Name: " + txtName.Text + "<br>";
            strhtml = strhtml + "Email: " + txtEmail.Text + "<br>";
            strhtml = strhtml + "Contact Number: " + txtNum.Text + "<br>";
            strhtml = strhtml + "MachineID: " + Libraries.SpectrumNumber.GeneratedNumber + "<br>";
            string result;
            try
            {

                // pMailer.Init runs before every send from this button.
                Libraries.pMailer.Init();
                result = Libraries.pMailer.SendTransactionalMail("admin@vendor.example",
                        "Spectrum Account Management Screen", "sales@vendor.example", "Spectrum Sales",
                        "New Trial Request on Spectrum Installation", str, strhtml, "TRIAL_REQUESTS");
                MessageBox.Show("Thank you, a Spectrum representative will contact you soon", "Thank you", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show("An error has occured. Please verify you have internet connectivity and retry.\n\nAlternatively, contact us on 0800 000 000.", "Error", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// On the trial screen each box is shown while the pointer is inside its band (x 474 to
        /// 799; y 221 to 266 for name, 275 to 314 for email, 327 to 366 for number). On leaving, it
        /// is hidden only if it is empty and unfocused, so typed or focused fields stay visible.
        /// Movement over child controls does not raise this panel's MouseMove.
        /// </summary>
        private void pnlAccount_MouseMove(object sender, MouseEventArgs e)
        {
            if (onTrialScreen)
            {
                if (e.X > 473 && e.X < 800 && e.Y > 220 && e.Y < 267)
                {
                            txtName.Visible = true;
                }
                else if (txtName.Text == "" && !txtName.Focused) txtName.Visible = false;

                if (e.X > 473 && e.X < 800 && e.Y > 274 && e.Y < 315)
                {
                            txtEmail.Visible = true;
                }
                else if (txtEmail.Text == "" && !txtEmail.Focused) txtEmail.Visible = false;

                if (e.X > 473 && e.X < 800 && e.Y > 326 && e.Y < 367)
                {
                            txtNum.Visible = true;
                }
                else if (txtNum.Text == "" && !txtNum.Focused) txtNum.Visible = false;
            }
            else
            {
                TrialMouseOver = "";
            }
        }

        private void pnlAccount_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closing raises FormClosing, which disables the form.
        /// </summary>
        private void pbExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pbExit_MouseEnter(object sender, EventArgs e)
        {
            pbExit.Image = Properties.Resources.exit_over;
        }

        private void pbExit_MouseLeave(object sender, EventArgs e)
        {
            pbExit.Image = Properties.Resources.exit_static;
        }

        private void pbSpectrum_Click(object sender, EventArgs e)
        {
            Process.Start("iexplore.exe", "http://www.product.example");
        }

        private void pbSpectrum_MouseEnter(object sender, EventArgs e)
        {
            pbSpectrum.Image = Properties.Resources.logo_over;
        }

        private void pbSpectrum_MouseLeave(object sender, EventArgs e)
        {
            pbSpectrum.Image = Properties.Resources.logo_static;
        }
	}
}
