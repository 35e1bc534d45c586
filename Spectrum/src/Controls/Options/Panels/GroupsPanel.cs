/*
 * Lets the user download a list of content groups, store it in the local database, and join one
 * group from a drop-down, with a password check when the group has one. Retrieve List runs
 * GetListThread on a worker thread. That thread loads the list from the configured URL into
 * myGroups, saves it through the client, then reloads myGroups and cmbGroups from the database.
 * Joining stores the group name in settings and starts GroupContentRetrieval on another thread,
 * which fetches and installs that group's content. Worker threads report progress through
 * UpdateStatusLabel. myGroups.Items and cmbGroups.Items are filled in the same order, so a combo
 * index also indexes the group list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using GroupContentClient;
using Libraries;
using System.Data;
using System.Windows.Forms;

namespace Spectrum.Controls.Options.Panels
{
    public class GroupsPanel : OptionsPanel
    {
        private Client myClient;
        private Button btnUpdate;
        private Label lblCurGroup;
        private Label label2;
        private ComboBox cmbGroups;
        private Label lblInfo;
        private Button btnSubscribe;
        private Label lblMessage;
        private PictureBox pbGroupIcon;
        private TextBox txtPwd;
        private Label lblPassword;
        private Label lblStatus;

        /// <summary>
        /// Read from the GroupListURL app setting, with a built-in address used only when that
        /// setting is absent.
        /// </summary>
        private string GroupFileURL = System.Configuration.ConfigurationSettings.AppSettings["GroupListURL"] ?? "http://www.vellarel.com/content/Grouplist.xml";

        /// <summary>
        /// Holds the groups that LoadGroupsFromDB accepted, kept index-for-index in step with
        /// cmbGroups.Items.
        /// </summary>
        private GroupList myGroups = new GroupList();

        private IContainer components = null;

        public GroupsPanel()
        {
            InitializeComponent();
            myClient = new Client("Spectrum");
            // Progress messages raised by the group list while it fetches content are shown in
            // lblInfo.
            myGroups.ContentFetchStatusUpdate += new GroupList.ContentFetchStatusUpdateDelegate(myGroups_ContentFetchStatusUpdate);
        }

        private void myGroups_ContentFetchStatusUpdate(string Message)
        {
            lblInfo.Text = Message;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // The download and database save run off the UI thread; only a failure to start
                // the thread reaches the message box.
                Thread t = new Thread(GetListThread);
                t.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());

            }
        }
        private void GetListThread()
        {
            try
            {
                UpdateStatusLabel("Retrieving List...");

                // Captures the names of the groups loaded before the refresh, because
                // LoadListFromURL below refills myGroups; both the new list and these old names go
                // to SaveGroupsInDB.
                List<string> ubItems = new List<string>();

                foreach (GroupItem g in myGroups.Items)
                {
                    ubItems.Add(g.Name);
                }

                myGroups.LoadListFromURL(GroupFileURL);
                UpdateStatusLabel("List Retrieved, Saving to DB");
                Thread.Sleep(1000);
                myClient.SaveGroupsInDB(myGroups,ubItems);
                UpdateStatusLabel("Done, Loading List");
                LoadGroupsFromDB();
                UpdateStatusLabel("Done");
                // After the reload, the first group is selected when at least one group is
                // available.
                if (cmbGroups.Items.Count > 0) cmbGroups.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Any failure in the download, save or reload ends up here and is shown as the
                // status text.
                UpdateStatusLabel("Error: " + ex.Message);                
            }
        }
        private void btnSubscribe_Click(object sender, EventArgs e)
        {
            lblStatus.Text = "";
            // The typed password is hashed from its ASCII bytes, and the hash bytes are turned
            // back into an ASCII string so they can be compared as text with the stored
            // PasswordHash.
            HashAlgorithm h = MD5.Create();
            byte[] ba = Encoding.ASCII.GetBytes(txtPwd.Text);
            byte[] result = h.ComputeHash(ba);

            string strhash = Encoding.ASCII.GetString(result);

            // Finds the group whose name matches the combo selection; the break after the first
            // match means a duplicate name resolves to its earliest entry, and nothing happens
            // when no group is selected.
            foreach (GroupItem g in myGroups.Items) {
                if (cmbGroups.SelectedItem != null && g.Name == cmbGroups.SelectedItem.ToString()) {
                    // An empty stored hash marks an open group, so any password, including a blank
                    // one, is accepted.
                    if (g.PasswordHash == "" || strhash == g.PasswordHash) {
                        // The group name is stored under the "-1" GroupName setting, which Shown
                        // reads back to restore the selection.
                        SpectrumSettings.Settings["-1", "GroupName"].Data = g.Name;
                        SpectrumSettings.Settings["-1", "GroupName"].Save();

                        lblStatus.Text = "Joined group : " + g.Name;
                        lblCurGroup.Text = "Current Group : " + g.Name;

                        // The group name is passed as the thread's object argument and cast back
                        // to string in GroupContentRetrieval.
                        Thread t = new Thread(GroupContentRetrieval);
                        t.Start(g.Name);
                    }
                    else
                    {
                        lblStatus.Text = "The password you have entered is incorrect.";
                    }

                    break;
                }
            }

            
        }
        /// <summary>
        /// Can be called from any thread: off the UI thread it invokes UpdateStatusLabelInvoked
        /// synchronously on the control's thread.
        /// </summary>
        private void UpdateStatusLabel(string txt)
        {
            if (this.InvokeRequired) {
                StringDelegate d = UpdateStatusLabelInvoked;
                this.Invoke(d, new object[] { txt });
            } else UpdateStatusLabelInvoked(txt);

        }
        private void UpdateStatusLabelInvoked(string txt)
        {
            lblStatus.Text = txt;
        }
        private delegate void StringDelegate(string Input);

        /// <summary>
        /// Builds a client bound to the chosen group and prepares it from the database before
        /// fetching. A failure during setup stops the method with an error status. Exceptions from
        /// FetchContent and InstallContent are swallowed, so the later status messages still appear
        /// after those steps.
        /// </summary>
        private void GroupContentRetrieval(object GroupName)
        {
            UpdateStatusLabel("Retrieving Group Content for " + GroupName);

            // This local client is separate from the myClient field, which is created without a
            // group.
            Client myClient;
            try
            {
                myClient = new Client("Spectrum", (string)GroupName);

                myClient.LoadGroupInfoFromDB();
                myClient.myGroup.LoadContent();
                myClient.myGroup.SelectProduct("Spectrum");
            }
            catch (Exception ex)
            {
                UpdateStatusLabel("Error: " + ex.Message);
                return;
            }
            

            try { myClient.FetchContent(); }
            catch { /*Do Nothing*/ }
            UpdateStatusLabel("Done, Installing Content");
            try
            {
                myClient.InstallContent(true);
            }
            catch (Exception)
            {
            }
            UpdateStatusLabel("Done - Restart Spectrum to load new content.");
        }


        private void GroupsPanel_Load(object sender, EventArgs e)
        {
 
          LoadGroupsFromDB();
        }
        /// <summary>
        /// Rebuilds both lists from the Groups table. Rows marked not visible are skipped unless
        /// GlobalCollection.ShowHiddenGCM is set.
        /// </summary>
        private void LoadGroupsFromDB() {
            cmbGroups.Items.Clear();
            myGroups.Items.Clear();

            DataSet ds = new DataSet();
            if (DatabaseObject.GetTable(ref ds, "Groups")) {
                foreach (DataRow dr in ds.Tables["Groups"].Rows)
                {
                    GroupItem g = new GroupItem();
                    // Visible may be stored as 0/1 or as True/False; for example "1" becomes
                    // "True" before bool.Parse, and "True" passes through unchanged.
                    g.Visible = bool.Parse(dr["Visible"].ToString().Replace("0", "False").Replace("1", "True"));

                    if (g.Visible || GlobalCollection.ShowHiddenGCM)
                    {
                        g.Name = dr["GroupName"].ToString();
                        g.URL = dr["GroupURL"].ToString();
                        g.Icon = GlobalCollection.ConvertToImage(dr["GroupIcon"], "");
                        // The password hash and version are read from the ExtraInfo1 and
                        // ExtraInfo2 columns.
                        g.PasswordHash = dr["ExtraInfo1"].ToString();
                        g.Version = dr["ExtraInfo2"].ToString();
                        myGroups.Items.Add(g);

                        cmbGroups.Items.Add(g.Name);
                    }

                }
            }


            cmbGroups.SelectedItem = GlobalCollection.ActiveGroupName;
        }
        /// <summary>
        /// Looks up myGroups by the combo index, relying on both lists having been filled in the
        /// same order; -1 occurs after the combo is cleared and is ignored.
        /// </summary>
        private void cmbGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbGroups.SelectedIndex < 0) return;
            if (myGroups.Items[cmbGroups.SelectedIndex].Icon != null) pbGroupIcon.Image = myGroups.Items[cmbGroups.SelectedIndex].Icon;

            // The password field is shown only for groups that store a hash.
            if (myGroups.Items[cmbGroups.SelectedIndex].PasswordHash != "")
            {
                lblPassword.Visible = txtPwd.Visible = true;
            }
            else
            {
                lblPassword.Visible = txtPwd.Visible = false;
            }

        }

        public override void Shown()
        {
            // Re-selects the saved group each time the panel is shown.
            cmbGroups.SelectedItem = (string)SpectrumSettings.Settings["-1", "GroupName"].Data;
            base.Shown();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnUpdate = new Button();
            lblCurGroup = new Label();
            label2 = new Label();
            cmbGroups = new ComboBox();
            lblInfo = new Label();
            btnSubscribe = new Button();
            lblMessage = new Label();
            pbGroupIcon = new PictureBox();
            txtPwd = new TextBox();
            lblPassword = new Label();
            lblStatus = new Label();
            ((ISupportInitialize)pbGroupIcon).BeginInit();
            SuspendLayout();
            //
            // btnUpdate
            //
            btnUpdate.Location = new Point(30, 104);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new Size(85, 23);
            btnUpdate.TabIndex = 0;
            btnUpdate.Text = "Retrieve List";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += btnUpdate_Click;
            //
            // lblCurGroup
            //
            lblCurGroup.AutoSize = true;
            lblCurGroup.BackColor = Color.Transparent;
            lblCurGroup.Location = new Point(27, 72);
            lblCurGroup.Name = "lblCurGroup";
            lblCurGroup.Size = new Size(125, 13);
            lblCurGroup.TabIndex = 1;
            lblCurGroup.Text = "Current Group: No Group";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Location = new Point(27, 157);
            label2.Name = "label2";
            label2.Size = new Size(72, 13);
            label2.TabIndex = 1;
            label2.Text = "Select Group:";
            //
            // cmbGroups
            //
            cmbGroups.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbGroups.FormattingEnabled = true;
            cmbGroups.Location = new Point(171, 154);
            cmbGroups.Name = "cmbGroups";
            cmbGroups.Size = new Size(146, 21);
            cmbGroups.TabIndex = 2;
            cmbGroups.SelectedIndexChanged += cmbGroups_SelectedIndexChanged;
            //
            // lblInfo
            //
            lblInfo.AutoSize = true;
            lblInfo.BackColor = Color.Transparent;
            lblInfo.Location = new Point(121, 109);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(0, 13);
            lblInfo.TabIndex = 1;
            //
            // btnSubscribe
            //
            btnSubscribe.Location = new Point(323, 154);
            btnSubscribe.Name = "btnSubscribe";
            btnSubscribe.Size = new Size(75, 59);
            btnSubscribe.TabIndex = 3;
            btnSubscribe.Text = "Join Group";
            btnSubscribe.UseVisualStyleBackColor = true;
            btnSubscribe.Click += btnSubscribe_Click;
            //
            // lblMessage
            //
            lblMessage.BackColor = Color.Transparent;
            lblMessage.Location = new Point(27, 233);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(335, 66);
            lblMessage.TabIndex = 1;
            lblMessage.Text = "Please note that after joining a group, it may take a while before the content retrieved, after which the Spectrum Updater will notify you of new content.";
            //
            // pbGroupIcon
            //
            pbGroupIcon.BackColor = Color.Transparent;
            pbGroupIcon.Location = new Point(105, 133);
            pbGroupIcon.Name = "pbGroupIcon";
            pbGroupIcon.Size = new Size(60, 60);
            pbGroupIcon.TabIndex = 4;
            pbGroupIcon.TabStop = false;
            //
            // txtPwd
            //
            txtPwd.Location = new Point(196, 193);
            txtPwd.Name = "txtPwd";
            txtPwd.Size = new Size(121, 20);
            txtPwd.TabIndex = 5;
            //
            // lblPassword
            //
            lblPassword.AutoSize = true;
            lblPassword.BackColor = Color.Transparent;
            lblPassword.Location = new Point(102, 196);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(88, 13);
            lblPassword.TabIndex = 1;
            lblPassword.Text = "Group Password:";
            //
            // lblStatus
            //
            lblStatus.BackColor = Color.Transparent;
            lblStatus.Font = new Font("Tahoma", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblStatus.Location = new Point(17, 280);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(394, 68);
            lblStatus.TabIndex = 1;
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            //
            // GroupsPanel
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(txtPwd);
            Controls.Add(pbGroupIcon);
            Controls.Add(btnSubscribe);
            Controls.Add(cmbGroups);
            Controls.Add(lblInfo);
            Controls.Add(lblStatus);
            Controls.Add(lblPassword);
            Controls.Add(label2);
            Controls.Add(lblMessage);
            Controls.Add(lblCurGroup);
            Controls.Add(btnUpdate);
            HeaderMessage = "Group Content";
            Name = "GroupsPanel";
            Size = new Size(543, 403);
            Load += GroupsPanel_Load;
            ((ISupportInitialize)pbGroupIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
   
    }
}
