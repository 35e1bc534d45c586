using System;
using System.Drawing;
using System.Windows.Forms;
using Libraries;
using Libraries.Logging;

namespace Spectrum
{
    /// <summary>
    /// The start window: loads the data through Loader, lists the users and opens the main
    /// window for the chosen one.
    /// </summary>
    public class frmSplash : Form
    {
        private delegate void TextDelegate(string Text);
        private delegate void NumDelegate(int Num);
        private delegate void VoidDelegate();

        private PictureBox pbLogo;
        private Label lblUser;
        private ComboBox cmbUsers;
        private Label lblStatus;
        private ProgressBar prgProgress;
        private Button btnStart;
        private Button btnExit;

        public frmSplash()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pbLogo = new PictureBox();
            this.lblUser = new Label();
            this.cmbUsers = new ComboBox();
            this.lblStatus = new Label();
            this.prgProgress = new ProgressBar();
            this.btnStart = new Button();
            this.btnExit = new Button();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.Image = Properties.Resources.spectrumlogo2;
            this.pbLogo.Location = new Point(20, 20);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new Size(440, 120);
            this.pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new Point(20, 160);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "User:";
            // 
            // cmbUsers
            // 
            this.cmbUsers.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUsers.Location = new Point(80, 156);
            this.cmbUsers.Name = "cmbUsers";
            this.cmbUsers.Size = new Size(380, 21);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(20, 195);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(440, 20);
            this.lblStatus.Text = "Loading Spectrum... Please Wait";
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new Point(20, 220);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new Size(440, 20);
            // 
            // btnStart
            // 
            this.btnStart.Enabled = false;
            this.btnStart.Location = new Point(250, 260);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(100, 30);
            this.btnStart.Text = "START";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new Point(360, 260);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(100, 30);
            this.btnExit.Text = "EXIT";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // frmSplash
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(480, 310);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.cmbUsers);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.prgProgress);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmSplash";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Spectrum";
            this.Load += new EventHandler(this.frmSplash_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {
            Log.Addline("frmSplash_Load");
            Loader.StatusMessageUpdated += new Loader.TextDelegate(Loader_StatusMessageUpdated);
            Loader.ProgressUpdated += new Loader.NumDelegate(Loader_ProgressUpdated);
            Loader.LoadingCompleted += new Loader.VoidDelegate(Loader_LoadingCompleted);
            ReloadUsers();
            Loader.StartLoadThread(false);
        }

        /// <summary>
        /// Reads the users again, keeping the chosen one selected where it still exists.
        /// </summary>
        public void ReloadUsers()
        {
            string selected = (string)cmbUsers.SelectedItem;
            Profiles.ProfileList = new Profiles.ProfileCollection();
            cmbUsers.Items.Clear();
            for (int i = 0; i < Profiles.ProfileList.Count; i++)
                cmbUsers.Items.Add(Profiles.ProfileList[i].Name);
            if (selected != null && cmbUsers.Items.Contains(selected))
                cmbUsers.SelectedItem = selected;
            else if (cmbUsers.Items.Count > 0)
                cmbUsers.SelectedIndex = 0;
        }

        private void Loader_StatusMessageUpdated(string Text)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new TextDelegate(Loader_StatusMessageUpdated), Text);
            else
                lblStatus.Text = Text;
        }

        private void Loader_ProgressUpdated(int Num)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new NumDelegate(Loader_ProgressUpdated), Num);
            else
                prgProgress.Value = Num;
        }

        private void Loader_LoadingCompleted()
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new VoidDelegate(Loader_LoadingCompleted));
            else
            {
                lblStatus.Text = "Loading Done";
                btnStart.Enabled = cmbUsers.SelectedItem != null;
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            string UserName = (string)cmbUsers.SelectedItem;
            Log.Addline("frmSplash: starting Spectrum for " + UserName);
            UsageTracking.Init();
            Loader.SetParentForm(this);
            Loader.ShowSpectrum(Profiles.ProfileList[UserName].ID);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            StaticMethods.CloseApp("frmSplash");
        }
    }
}
