/*
 * Shows the application's user profiles as a tile list and lets the operator create, rename and
 * delete them in the database. Loading the panel reads the Users table into the Users array, then
 * rebuilds the list, whose item order matches that array. A placeholder "New User" item is
 * appended while there is room. Each button handler changes the database through
 * Libraries.DatabaseObject and then repeats the same read-then-rebuild sequence. The selection
 * handler decides which editing controls are shown, and RefreshUserList also calls it directly.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Spectrum.Controls.Options.Panels
{
	/// <summary>
	/// Summary description for UserProfiles.
	/// </summary>
	public class UserProfiles : OptionsPanel
	{
        /// <summary>
        /// Container for designer-created components; the icon image list is created with it, so
        /// disposing this container frees that list.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds all child controls; data is not read until the Load event fires.
        /// </summary>
        public UserProfiles()
        {
            InitializeComponent();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserProfiles));
            this.lstUsers = new System.Windows.Forms.ListView();
            this.ilIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnNew = new System.Windows.Forms.Button();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.rbDefaults = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rbCurrent = new System.Windows.Forms.RadioButton();
            this.rbSelected = new System.Windows.Forms.RadioButton();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstUsers
            // 
            this.lstUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstUsers.FullRowSelect = true;
            this.lstUsers.HideSelection = false;
            this.lstUsers.LargeImageList = this.ilIcons;
            this.lstUsers.Location = new System.Drawing.Point(27, 66);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new System.Drawing.Size(373, 424);
            this.lstUsers.SmallImageList = this.ilIcons;
            this.lstUsers.TabIndex = 0;
            this.lstUsers.UseCompatibleStateImageBehavior = false;
            this.lstUsers.View = System.Windows.Forms.View.Tile;
            this.lstUsers.SelectedIndexChanged += new System.EventHandler(this.lstUsers_SelectedIndexChanged);
            // 
            // ilIcons
            // 
            this.ilIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIcons.ImageStream")));
            this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilIcons.Images.SetKeyName(0, "profileicon.png");
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(483, 102);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(112, 23);
            this.btnNew.TabIndex = 1;
            this.btnNew.Text = "Create New User";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(483, 76);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(162, 20);
            this.txtUsername.TabIndex = 2;
            this.txtUsername.Text = "New User";
            // 
            // rbDefaults
            // 
            this.rbDefaults.AutoSize = true;
            this.rbDefaults.BackColor = System.Drawing.Color.Transparent;
            this.rbDefaults.Checked = true;
            this.rbDefaults.Location = new System.Drawing.Point(483, 212);
            this.rbDefaults.Name = "rbDefaults";
            this.rbDefaults.Size = new System.Drawing.Size(122, 17);
            this.rbDefaults.TabIndex = 3;
            this.rbDefaults.TabStop = true;
            this.rbDefaults.Text = "Use Default Settings";
            this.rbDefaults.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(419, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Username:";
            // 
            // rbCurrent
            // 
            this.rbCurrent.AutoSize = true;
            this.rbCurrent.BackColor = System.Drawing.Color.Transparent;
            this.rbCurrent.Enabled = false;
            this.rbCurrent.Location = new System.Drawing.Point(483, 235);
            this.rbCurrent.Name = "rbCurrent";
            this.rbCurrent.Size = new System.Drawing.Size(154, 17);
            this.rbCurrent.TabIndex = 3;
            this.rbCurrent.Text = "Use Current User\'s Settings";
            this.rbCurrent.UseVisualStyleBackColor = false;
            this.rbCurrent.Visible = false;
            // 
            // rbSelected
            // 
            this.rbSelected.AutoSize = true;
            this.rbSelected.BackColor = System.Drawing.Color.Transparent;
            this.rbSelected.Enabled = false;
            this.rbSelected.Location = new System.Drawing.Point(483, 258);
            this.rbSelected.Name = "rbSelected";
            this.rbSelected.Size = new System.Drawing.Size(162, 17);
            this.rbSelected.TabIndex = 3;
            this.rbSelected.Text = "Use Selected User\'s Settings";
            this.rbSelected.UseVisualStyleBackColor = false;
            this.rbSelected.Visible = false;
            // 
            // btnRename
            // 
            this.btnRename.Location = new System.Drawing.Point(483, 102);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(85, 23);
            this.btnRename.TabIndex = 1;
            this.btnRename.Text = "Rename";
            this.btnRename.UseVisualStyleBackColor = true;
            this.btnRename.Visible = false;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(483, 131);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(85, 23);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "Reset Defaults";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Visible = false;
            // 
            // lblError
            // 
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(483, 197);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(253, 93);
            this.lblError.TabIndex = 4;
            this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(325, 496);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // UserProfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbSelected);
            this.Controls.Add(this.rbCurrent);
            this.Controls.Add(this.rbDefaults);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.lstUsers);
            this.HeaderMessage = "Manage User Profiles";
            this.Name = "UserProfiles";
            this.Size = new System.Drawing.Size(923, 522);
            this.Load += new System.EventHandler(this.UserProfiles_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Reads the profiles first because RefreshUserList walks the Users array and would fail
        /// while it is still null.
        /// </summary>
        private void UserProfiles_Load(object sender, System.EventArgs e)
        {
            GetUsers();
            RefreshUserList();
        }

        /// <summary>
        /// Reused by every GetUsers call and passed by reference so the database helper can fill
        /// its "Users" table.
        /// </summary>
        DataSet dsUsers = new DataSet();

        /// <summary>
        /// Rebuilds the Users array from the "Users" table, one element per row, in row order.
        /// </summary>
        private void GetUsers()
        {
            // When the table cannot be read, Users keeps whatever it held before, which is null on
            // the first load.
            if (Libraries.DatabaseObject.GetTable(ref dsUsers, "Users"))
            {
                // Elements are filled field by field in place below, with no constructor call for
                // each element.
                Users = new GlobalCollection.UserProfile[dsUsers.Tables["Users"].Rows.Count];

                int i = 0;
                foreach (DataRow dr in dsUsers.Tables["Users"].Rows)
                {
                    Users[i].UserID = (int)dr["UserID"];
                    Users[i].UserName = dr["UserName"].ToString();
                    // Stored sizes spelled with "inch" are shown with a double-quote mark instead,
                    // so "17inch" becomes 17".
                    Users[i].MonitorSize = dr["MonSize"].ToString().Replace("inch", "\"");

                    Users[i].MonitorDistance = (int)dr["MonitorDistance"];
                    Users[i].PixelSize = Libraries.StaticMethods.ParseFloat(dr["PixelSize"].ToString());
                    Users[i].WheelChairDistance = (int)dr["WheelChairDistance"];

                    Users[i].DefaultVAID = (int)dr["DefaultVAID"];
                    Users[i].DefaultTestID = (int)dr["DefaultTestID"];
                    Users[i].SlideTime = (int)dr["SlideTime"];
                    // Convert.ToBoolean accepts either a boolean column value or text such as
                    // "True" or "False".
                    Users[i].MirrorLetters = Convert.ToBoolean(dr["MirrorLetters"]);

                    Users[i].VASettings = new ArrayList();

                    // The language IDs go through text and int.Parse, so they work whatever
                    // numeric type the column holds.
                    Users[i].UserLangID = int.Parse(dr["UserLangID"].ToString());
                    Users[i].PatientLangID = int.Parse(dr["PatientLangID"].ToString());

                    //Color Settings
                    Users[i].LightGreen = Color.FromArgb((int)dr["LightGreen"]);
                    // Colours are stored as ARGB integers; CreateNewUser writes them with ToArgb,
                    // so they round-trip exactly.
                    Users[i].LightRed = Color.FromArgb((int)dr["LightRed"]);
                    Users[i].DarkGreen = Color.FromArgb((int)dr["DarkGreen"]);
                    Users[i].DarkRed = Color.FromArgb((int)dr["DarkRed"]);
                    // Test defaults are fetched separately for each profile, keyed by the UserID
                    // read just above.
                    Users[i].TestDefaults = GlobalCollection.GetTestDefaults(Users[i].UserID);
                    
                    i++;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list so that item index i shows Users[i]; btnDelete_Click depends on this
        /// order.
        /// </summary>
        private void RefreshUserList()
        {
            lstUsers.Items.Clear();

            for (int i = 0; i < Users.Length; i++)
            {
				ListViewItem lvi = new ListViewItem (Users[i].UserName);
				lvi.ImageIndex = 0;
				// The Tag holds the index into Users.
				lvi.Tag = i;
				lstUsers.Items.Add(lvi);
            }
            // The placeholder is added only while there are fewer than userLimit profiles, so with
            // 6 profiles no "New User" item appears.
            if (lstUsers.Items.Count < userLimit)
            {
				ListViewItem lvi = new ListViewItem("New User");
				lvi.ImageIndex = 0;
				// The placeholder's Tag is also 0, so it cannot be told apart from the first
				// profile by its Tag; the handlers check its text instead.
				lvi.Tag = 0;
				lstUsers.Items.Add (lvi);
            }
            else
                btnNew.Enabled = true;

            // Clearing the items removes any selection, so the handler is run by hand to hide or
            // show the editing controls to match.
            lstUsers_SelectedIndexChanged(lstUsers, new System.EventArgs());
        }

        /// <summary>
        /// Parallel to the list items: index i here is list item i, and the placeholder, when
        /// present, is the last item.
        /// </summary>
        private GlobalCollection.UserProfile[] Users;
        private ListView lstUsers;
        private ImageList ilIcons;
        private Button btnNew;
        private TextBox txtUsername;
        private RadioButton rbDefaults;
        private Label label1;
        private RadioButton rbCurrent;
        private RadioButton rbSelected;
        private Button btnRename;
        private Button btnReset;
        /// <summary>
        /// Largest number of profiles before the "New User" placeholder is no longer offered.
        /// </summary>
        private int userLimit = 6;

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            // Any earlier error is cleared first, so a successful create leaves the label empty.
            lblError.Text = "";
            //Check if it is a valid username
            if (txtUsername.Text == "New User")
            {
                // The default text in the box is rejected, so no profile can be named "New User",
                // which is the placeholder's own text.
                lblError.Text = "Please Change the Username\nbefore saving";
            }
            else
            {
                //Make sure this is not a existing username
                foreach (GlobalCollection.UserProfile u in Users)
                {
                    // The comparison is exact and case-sensitive, so "bob" is allowed beside
                    // "Bob".
                    if (u.UserName == txtUsername.Text)
                    {
                        lblError.Text = "A User with the same name already exists.";
                        return;
                    }
                }
                // Reached only with a new, unique name; CreateNewUser relies on that uniqueness to
                // find the new row's ID.
                CreateNewUser();
            }
        }

        private void CreateNewUser()
        {
            string sql = "";
            // Single quotes are doubled for the SQL string literal, so O'Neil is written as
            // O''Neil.
            string safeName = txtUsername.Text.Replace("'", "''");

            // The designer starts with this option checked, and the other two options are disabled
            // and hidden.
            if (rbDefaults.Checked)
            {
                // Eighteen columns with values in the same order; MonSize is not in this list.
                sql = "INSERT INTO Users ([UserName],[MonitorDistance],[WheelChairDistance],[PixelSize],[MirrorLetters],[isWideScrn],[LightRed],[LightGreen],[DarkGreen],[DarkRed],[LastLogon],[DefaultVAID],[DefaultTestID],[startWithWindows],[UserLangID],[PatientLangID],[SlideTime],[LastLogOnDate]) VALUES (";
                sql += " '" + safeName + "' ";
                // The two distances come from the global settings, while the colours and the VA
                // and test IDs are copied from the logged-in profile.
                sql += ", " + GlobalCollection.MonitorDistance;
                sql += ", " + GlobalCollection.WheelChairDistance;
                sql += ", " + Libraries.StaticMethods.FloatToString(GlobalCollection.PixelSize);
                sql += ", 'False' ";
                sql += ", 'False' ";
                // Colours are written as ARGB integers, the form that GetUsers reads back with
                // Color.FromArgb.
                sql += ", " + GlobalCollection.CurUserProfile.LightRed.ToArgb();
                sql += ", " + GlobalCollection.CurUserProfile.LightGreen.ToArgb();
                sql += ", " + GlobalCollection.CurUserProfile.DarkGreen.ToArgb();
                sql += ", " + GlobalCollection.CurUserProfile.DarkRed.ToArgb();
                sql += ", 'False' ";
                sql += ", " + GlobalCollection.CurUserProfile.DefaultVAID;
                sql += ", " + GlobalCollection.CurUserProfile.DefaultTestID;
                sql += ", 'False' ";
                // Both the user language and the patient language start as English, and the slide
                // speed starts as Normal.
                sql += ", " + (int)UI.LanguageControls.LanguageControl.LanguageType.English;
                sql += ", " + (int)UI.LanguageControls.LanguageControl.LanguageType.English;
                sql += ", " + (int)GlobalCollection.SlideSpeed.Normal;
                // "hh" with "tt" gives a 12-hour clock with an AM/PM marker, for example 02:05:00
                // PM.
                sql += ", '" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt") + "'";
                sql += ") ";
                string result = Libraries.DatabaseObject.DoNonQuery(sql);

				// Looks the new row up by its name, which works only because btnNew_Click has
				// already ruled out duplicate names.
				int tempID = (int)Libraries.DatabaseObject.GetValue("SELECT UserID FROM Users WHERE UserName = '" + safeName + "'");

				// Adds three VADefaults rows for the new user, with 1, 2 and 3 as the second
				// value. The values are given by position with no column list, so their order must
				// follow the table's columns.
				sql = "INSERT INTO VADefaults VALUES (" + tempID + ",1,1,1,2,'','Full',1,'True','True','RDZKO,DZVSR,NVOHD,ZKSRC,HCNKS,KORDZ,RCZNS,HDNKO,NSRCZ,NKOHC,ZKOHD,VSRCZ,HCNKS,RCZVS,DNKOH,CZVS,SRD,DZV,KO,NK,D,H,K','DEHRV,HRZNU,RFNEP,ZFDUH,FNUHR,VFDEH,UHRZD,EPRFD,UHVZN,PVFNE,ZDEHR,UHRFN,ZNEPR,HVFDE,DEPRF,FDEH,HRZ,VFN,PR,UH,R,D,E','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABDA,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','ADBFC,HFBAD,DAGEB,FCDGA,HBDCE,FABED,HDBEA,CGAEF,GCDFA,BEGAC,BHDAG,BDEFA,BHDF,FCAB,GEA,DAB,HB,DA,E,F','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABD,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','83621,42103,93741,64193,79024,83192,72849,51042,37241,52078,09461,82531,5397,1836,702,438,69,31,7,4','AIBFC,HFBAD,DAGEB,FCDIA,HBDCE,FIBED,HDBEA,CGAEF,GCDFI,BEGAC,BHDAG,BDIFA,BHDF,FCAB,GIA,DAB,IB,DA,E,F')";
				Libraries.DatabaseObject.DoNonQuery(sql);

				sql = "INSERT INTO VADefaults VALUES (" + tempID + ",2,1,1,2,'','Full',1,'True','True','DZKSRCNV,HDNZORC,NKORD,KSHC,RDZ,ZKO,RC,N','DZKSRCNV,HDNZORC,NKORD,KSHC,RDZ,ZKO,RC,N','ACDBADBC,DBCABCD,ADBCA,DBCA,CAD,BCA,DC,A','ADGFECBC,DBCHFCA,FGDCB,GFBE,GDA,FCE,GB,A','ACDBADBC,DBCABCD,ADBCA,DBCA,CAD,BCA,DC,A','16378094,5386201,49628,7531,905,725,84,3','AIGFECBC,DBCHFCA,FGDCI,GFBE,GDA,FIE,GB,A')";
				Libraries.DatabaseObject.DoNonQuery(sql);

				// This third row holds the same literal values as the first, apart from its second
				// value.
				sql = "INSERT INTO VADefaults VALUES (" + tempID + ",3,1,1,2,'','Full',1,'True','True','RDZKO,DZVSR,NVOHD,ZKSRC,HCNKS,KORDZ,RCZNS,HDNKO,NSRCZ,NKOHC,ZKOHD,VSRCZ,HCNKS,RCZVS,DNKOH,CZVS,SRD,DZV,KO,NK,D,H,K','DEHRV,HRZNU,RFNEP,ZFDUH,FNUHR,VFDEH,UHRZD,EPRFD,UHVZN,PVFNE,ZDEHR,UHRFN,ZNEPR,HVFDE,DEPRF,FDEH,HRZ,VFN,PR,UH,R,D,E','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABDA,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','ADBFC,HFBAD,DAGEB,FCDGA,HBDCE,FABED,HDBEA,CGAEF,GCDFA,BEGAC,BHDAG,BDEFA,BHDF,FCAB,GEA,DAB,HB,DA,E,F','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABD,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','83621,42103,93741,64193,79024,83192,72849,51042,37241,52078,09461,82531,5397,1836,702,438,69,31,7,4','AIBFC,HFBAD,DAGEB,FCDIA,HBDCE,FIBED,HDBEA,CGAEF,GCDFI,BEGAC,BHDAG,BDIFA,BHDF,FCAB,GIA,DAB,IB,DA,E,F')";
				Libraries.DatabaseObject.DoNonQuery(sql);

            }


            else if (rbCurrent.Checked)
            {
                sql = "INSERT INTO Users ([UserName],[MonitorDistance],[MonSize],[WheelChairDistance],[PixelSize],[MirrorLetters],[isWideScrn],[LightRed],[LightGreen],[DarkGreen],[DarkRed],[LastLogon],[DefaultVAID],[DefaultTestID],[startWithWindows],[UserLangID],[PatientLangID],[SlideTime],[LastLogOnDate]) VALUES (";
                sql += " '" + safeName + "' ";
                sql += ", " + GlobalCollection.CurUserProfile.MonitorDistance;
                sql += ", " + GlobalCollection.CurUserProfile.MonitorSize;
                sql += ", " + GlobalCollection.CurUserProfile.WheelChairDistance;
                sql += ", " + Libraries.StaticMethods.FloatToString(GlobalCollection.CurUserProfile.PixelSize);
                sql += ", '" + GlobalCollection.CurUserProfile.MirrorLetters + "'";
                sql += ", 'False'";
                sql += ", " + GlobalCollection.CurUserProfile.LightRed;
                sql += ", " + GlobalCollection.CurUserProfile.LightGreen;
                sql += ", " + GlobalCollection.CurUserProfile.DarkGreen;
                sql += ", " + GlobalCollection.CurUserProfile.DarkRed;
                sql += ", 'False'";
                sql += ", " + GlobalCollection.CurUserProfile.DefaultVAID;
                sql += ", " + GlobalCollection.CurUserProfile.DefaultTestID;
                sql += ", 'False'";
                sql += ", " + GlobalCollection.CurUserProfile.UserLangID;
                sql += ", " + GlobalCollection.CurUserProfile.PatientLangID;
                sql += ", " + GlobalCollection.CurUserProfile.SlideTime;
                sql += ", '" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt") + "'";
                sql += ") ";

				// Looks the user up by name after the statement is built, as in the defaults
				// branch.
				int tempID = (int)Libraries.DatabaseObject.GetValue("SELECT UserID FROM Users WHERE UserName = '" + safeName + "'");

				sql = "INSERT INTO VADefaults VALUES (" + tempID + ",1,1,1,2,'','Full',1,'True','True','RDZKO,DZVSR,NVOHD,ZKSRC,HCNKS,KORDZ,RCZNS,HDNKO,NSRCZ,NKOHC,ZKOHD,VSRCZ,HCNKS,RCZVS,DNKOH,CZVS,SRD,DZV,KO,NK,D,H,K','DEHRV,HRZNU,RFNEP,ZFDUH,FNUHR,VFDEH,UHRZD,EPRFD,UHVZN,PVFNE,ZDEHR,UHRFN,ZNEPR,HVFDE,DEPRF,FDEH,HRZ,VFN,PR,UH,R,D,E','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABDA,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','ADBFC,HFBAD,DAGEB,FCDGA,HBDCE,FABED,HDBEA,CGAEF,GCDFA,BEGAC,BHDAG,BDEFA,BHDF,FCAB,GEA,DAB,HB,DA,E,F','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABD,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','83621,42103,93741,64193,79024,83192,72849,51042,37241,52078,09461,82531,5397,1836,702,438,69,31,7,4','AIBFC,HFBAD,DAGEB,FCDIA,HBDCE,FIBED,HDBEA,CGAEF,GCDFI,BEGAC,BHDAG,BDIFA,BHDF,FCAB,GIA,DAB,IB,DA,E,F')";
				Libraries.DatabaseObject.DoNonQuery(sql);

				sql = "INSERT INTO VADefaults VALUES (" + tempID + ",2,1,1,2,'','Full',1,'True','True','DZKSRCNV,HDNZORC,NKORD,KSHC,RDZ,ZKO,RC,N','DZKSRCNV,HDNZORC,NKORD,KSHC,RDZ,ZKO,RC,N','ACDBADBC,DBCABCD,ADBCA,DBCA,CAD,BCA,DC,A','ADGFECBC,DBCHFCA,FGDCB,GFBE,GDA,FCE,GB,A','ACDBADBC,DBCABCD,ADBCA,DBCA,CAD,BCA,DC,A','16378094,5386201,49628,7531,905,725,84,3','AIGFECBC,DBCHFCA,FGDCI,GFBE,GDA,FIE,GB,A')";
				Libraries.DatabaseObject.DoNonQuery(sql);

				sql = "INSERT INTO VADefaults VALUES (" + tempID + ",3,1,1,2,'','Full',1,'True','True','RDZKO,DZVSR,NVOHD,ZKSRC,HCNKS,KORDZ,RCZNS,HDNKO,NSRCZ,NKOHC,ZKOHD,VSRCZ,HCNKS,RCZVS,DNKOH,CZVS,SRD,DZV,KO,NK,D,H,K','DEHRV,HRZNU,RFNEP,ZFDUH,FNUHR,VFDEH,UHRZD,EPRFD,UHVZN,PVFNE,ZDEHR,UHRFN,ZNEPR,HVFDE,DEPRF,FDEH,HRZ,VFN,PR,UH,R,D,E','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABDA,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','ADBFC,HFBAD,DAGEB,FCDGA,HBDCE,FABED,HDBEA,CGAEF,GCDFA,BEGAC,BHDAG,BDEFA,BHDF,FCAB,GEA,DAB,HB,DA,E,F','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABD,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','83621,42103,93741,64193,79024,83192,72849,51042,37241,52078,09461,82531,5397,1836,702,438,69,31,7,4','AIBFC,HFBAD,DAGEB,FCDIA,HBDCE,FIBED,HDBEA,CGAEF,GCDFI,BEGAC,BHDAG,BDIFA,BHDF,FCAB,GIA,DAB,IB,DA,E,F')";
				Libraries.DatabaseObject.DoNonQuery(sql);
            }
            else if (rbSelected.Checked)
            {
                // If no profile name matches the selected item, index 0 is used.
                int userSelected = 0;
                for (int i = 0; i < Users.Length; i++)
                {
                    if (lstUsers.Items[lstUsers.SelectedIndices[0]].Text == Users[i].UserName)
                    {
                        userSelected = i;
                        break;
                    }
                }
                sql = "INSERT INTO Users ([UserName],[MonitorDistance],[MonSize],[WheelChairDistance],[PixelSize],[MirrorLetters],[isWideScrn],[LightRed],[LightGreen],[DarkGreen],[DarkRed],[LastLogon],[DefaultVAID],[DefaultTestID],[startWithWindows],[UserLangID],[PatientLangID],[SlideTime],[LastLogOnDate]) VALUES (";
                sql += " '" + safeName + "' ";
                sql += ", " + Users[userSelected].MonitorDistance;
                sql += ", " + Users[userSelected].MonitorSize;
                sql += ", " + Users[userSelected].WheelChairDistance;
                sql += ", " + Libraries.StaticMethods.FloatToString(Users[userSelected].PixelSize);
                sql += ", '" + Users[userSelected].MirrorLetters + "'";
                sql += ", 'False'";
                sql += ", " + Users[userSelected].LightRed;
                sql += ", " + Users[userSelected].LightGreen;
                sql += ", " + Users[userSelected].DarkGreen;
                sql += ", " + Users[userSelected].DarkRed;
                sql += ", 'False'";
                sql += ", " + Users[userSelected].DefaultVAID;
                sql += ", " + Users[userSelected].DefaultTestID;
                sql += ", 'False'";
                sql += ", " + Users[userSelected].UserLangID;
                sql += ", " + Users[userSelected].PatientLangID;
                sql += ", " + Users[userSelected].SlideTime;
                sql += ", '" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt") + "'";
                sql += ") ";
            }
            // Re-reads the profiles and rebuilds the list so that a new profile appears with its
            // own UserID.
            GetUsers();
            RefreshUserList();
        }
        private Label lblError;

        /// <summary>
        /// Shows the name box and the matching buttons for the current selection: Create for the
        /// placeholder, Rename and Delete for a real profile.
        /// </summary>
        private void lstUsers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstUsers.SelectedIndices.Count > 0)
            {
                label1.Visible = true;
                txtUsername.Visible = true;
                rbDefaults.Visible = true;
                // The placeholder is recognised by its text, because its Tag is 0 like the first
                // profile's.
                if (lstUsers.Items[lstUsers.SelectedIndices[0]].Text == "New User")
                {
                    // Copying the selected user's settings makes no sense when the placeholder is
                    // selected, so the choice falls back to defaults.
                    if (rbSelected.Checked)
                        rbDefaults.Checked = true;
                    txtUsername.Text = "New User";
                    btnRename.Visible = false;
                    btnNew.Visible = true;
                    btnDelete.Enabled = false;
                }
                else
                {
                    btnDelete.Enabled = true;
                    txtUsername.Text = lstUsers.Items[lstUsers.SelectedIndices[0]].Text;
                    btnRename.Visible = true;
                    btnNew.Visible = false;
                }
            }
            else //Nothing is selected
            {
                // With nothing selected, all the editing controls are hidden and delete is
                // disabled.
                txtUsername.Visible = false;
                rbDefaults.Visible = false;
                btnRename.Visible = false;
                btnNew.Visible = false;
                label1.Visible = false;
                btnDelete.Enabled = false;
            }
            // With two or fewer items, delete is disabled. For example, one profile plus the
            // placeholder makes 2 items, so the last profile cannot be deleted.
            if (lstUsers.Items.Count > 2)
            {
            }
            else
                btnDelete.Enabled = false;
        }

        /// <summary>
        /// Finds the selected profile by matching its text against Users; if nothing matches, index
        /// 0 is used.
        /// </summary>
        private void btnRename_Click(object sender, System.EventArgs e)
        {
            int tempID = 0;
            for (int i = 0; i < Users.Length; i++)
            {
                if (lstUsers.Items[lstUsers.SelectedIndices[0]].Text == Users[i].UserName)
                {
                    tempID = i;
                    break;
                }
            }

            // If the name is unchanged, the method returns silently without touching the database
            // or the error label.
            if (Users[tempID].UserName == txtUsername.Text)
            {
                return;
            }

            // The check runs over every profile, so renaming to another profile's name, in any
            // case-sensitive exact match, is refused.
            foreach (GlobalCollection.UserProfile u in Users)
            {
                if (u.UserName == txtUsername.Text)
                {
                    lblError.Text = "A User with the same name already exists.";
                    return;
                }
            }
            // Updates by UserID, with quotes doubled as in CreateNewUser.
            Libraries.DatabaseObject.DoNonQuery("UPDATE Users SET Username = '" + txtUsername.Text.Replace("'", "''") + "' WHERE UserID = " + Users[tempID].UserID);
            // Reloads the profiles before clearing the selection and rebuilding, so the list shows
            // the new name.
            GetUsers();
            // Clearing the selection first makes the rebuilt list start with nothing selected, so
            // the editing controls are hidden.
            lstUsers.SelectedIndices.Clear();
            RefreshUserList();
        }
        private Button btnDelete;

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // The list index is used directly as the Users index, which holds because
            // RefreshUserList adds the items in array order. Delete is disabled for the
            // placeholder and when nothing is selected.
            int userid = Users[lstUsers.SelectedIndices[0]].UserID;

            string result = "";


            // The profile row is removed first, then its rows in UserSettings, both keyed by the
            // same UserID.
            string sql = "DELETE FROM Users WHERE UserID = " + userid;

            result = Libraries.DatabaseObject.DoNonQuery(sql);
            sql = "DELETE FROM UserSettings WHERE UserID = " + userid;

            result = Libraries.DatabaseObject.DoNonQuery(sql);

            // Re-reads the table and rebuilds the list, which may bring the placeholder back once
            // the count drops below userLimit.
            GetUsers();
            RefreshUserList();
        }
    }
}
