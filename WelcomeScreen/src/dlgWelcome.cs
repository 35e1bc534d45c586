/*
 * Runs a borderless, maximized startup window that hosts an embedded Gecko browser showing a local
 * welcome page while the loader works in the background, then hands off to the main form when the
 * user presses START. The constructor hooks the loader's status, progress and completion events.
 * Load then reads stored settings, builds the page URL from the days left, the news query string
 * and the machine number, creates the browser and only after that starts the load thread. Loader
 * callbacks can arrive off the UI thread, so each one is marshalled through Invoke before it
 * touches a control. START checks the profile's stored logon date, saves the chosen profile and
 * asks the loader to show the main form.
 */
namespace WelcomeScreen
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Libraries;
    using Libraries.Logging;
    using Skybound.Gecko;
    using Spectrum;
    using WelcomeScreen.Properties;

    public class dlgWelcome : Form
    {
        /// <summary>
        /// Passed unchanged to Loader.StartLoadThread at the end of Load.
        /// </summary>
        public bool IgnoreLicense = false;

        private Boolean DebugFileFound = false;
        private Boolean JumpAllowed = false;
        private Boolean ResetStepOne = false;
        private Boolean CanNavigate = false;

        /// <summary>
        /// Read by WelcomeURL, which parses its first space-separated word as a whole number of
        /// days; empty means no expiry check.
        /// </summary>
        public String DaysLeft = "";

        #region Dynamic News Content parameters

        /// <summary>
        /// Default news query string appended to the page URL; Load replaces it with the stored
        /// WelcomScreenNewsParams value when that value is non-null and non-empty.
        /// </summary>
        private string NewsItemsParams = "&newstitle1=SPECTRUM FREE TO TRANSITIONS CLIENTS&newsdate1=November 2011&newsbody1=Transitions Optical now make it easier for their clients to use our award winning software. For every genuine Transitions authenticity card number captured you will earn 2 DigiPoints," +
                                         " redeem 30 Digipoints against a month free Spectrum license!&newslink1=http://www.vendor-site.example/Transitions.aspx&newstitle2=AUSTRALIA LAUNCH GETS MEDIA ATTENTION&newsdate2=November 2011&newsbody2=In August of this year, Spectrum received widespread media" +
                                         " attention due to the announcement of our launch at the ODMA show in Australia. One such story was headlined on Bizcomunity Medical homepage as PE Firm to Launch their award winning digital eye test software at ODMA Australia.&newslink2=http://www.bizcommunity.com/Article/196/339/61951.html";

        #endregion

        private string digiPoints = "N/A";

        /// <summary>
        /// Stays null until Load creates it, which is why pnlForm_SizeChanged checks it before
        /// resizing.
        /// </summary>
        private GeckoWebBrowser myBrowser;

        public dlgWelcome()
        {
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;

            Loader.StatusMessageUpdated += new Spectrum.Loader.TextDelegate(this.StatusMessageUpdated);
            Loader.LoadingCompleted += new Spectrum.Loader.VoidDelegate(this.Loader_LoadingCompleted);
            Loader.ProgressUpdated += new Spectrum.Loader.NumDelegate(this.Loader_ProgressUpdated);
            Init();
        }

        /// <summary>
        /// Builds the page URL each time it is read, so DaysLeft or news changes show up on the
        /// next navigation.
        /// </summary>
        private String WelcomeURL
        {
            get
            {
                String URL = "file://" + Application.StartupPath + @"\Resources\WelcomeScreen\welcome.html?expiry=" + this.DaysLeft + "&" + SafeEncodeURL(NewsItemsParams);

                try
                {
                    // Example: DaysLeft "5 days" parses to 5, which is under 8, so the near-expiry
                    // page is used; "12 days" keeps welcome.html. An empty DaysLeft short-circuits
                    // before parsing.
                    if (this.DaysLeft != "" && Int32.Parse(((string)(this.DaysLeft.Split(' ')[0]))) < 8)
                    {
                        URL = "file://" + Application.StartupPath + @"\Resources\WelcomeScreen\welcome_nearexpiry.html?expiry=" + this.DaysLeft + "&" + SafeEncodeURL(NewsItemsParams);
                    }
                }
                catch (Exception ex)
                {
                     
                    // A first word that is not a number throws here, and the URL falls back to the
                    // normal welcome page.
                    Log.Addline("==ERROR Determining if near expiry date: " + ex.ToString());
                    URL = "file://" + Application.StartupPath + @"\Resources\WelcomeScreen\welcome.html?expiry=" + this.DaysLeft + "&" + SafeEncodeURL(NewsItemsParams);
                }

                URL = URL + "&MachineID=" + SpectrumNumber.GeneratedNumber;

                // The debug marker file turns every URL build into a message box, including the
                // one logged in Load.
                if (this.DebugFileFound == true)
                    MessageBox.Show("URL Contructed: \n" + URL);
                
                return URL;
            }
        }

        public String DigiPoints
        {
            get { return this.digiPoints; }
            // Setting the same value returns early, so no navigation is repeated; before Load sets
            // CanNavigate, ShowWelcomePage only logs.
            set
            {
                if (value == digiPoints)
                    return;

                digiPoints = value;
                ShowWelcomePage();
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Backed by the label text, so the label is the only store of the chosen profile until
        /// START saves it.
        /// </summary>
        private String SelectedProfile
        {
            get { return this.lblUser.Text; }
            set { this.lblUser.Text = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These delegate types exist so handlers can pass themselves to Invoke when called from
        /// another thread.
        /// </summary>
        public delegate void VoidDelegate();
        public event VoidDelegate ShowAccountScreenRequested;

        public delegate void TextDelegate(string Text);
        public delegate void NumDelegate(int Num);

        private void dlgWelcome_Load(object sender, EventArgs e)
        {
            // Subscribed here rather than in the constructor, so the event is only forwarded once
            // the form has loaded.
            Loader.ShowAccountScreenRequested += new Spectrum.Loader.VoidDelegate(Loader_ShowAccountScreenRequested);


            // Relative path, so the marker file is looked up in the process's current directory.
            if (File.Exists("welcomescreen.debugenabled"))
                DebugFileFound = true;

            Log.Addline("Welcome Screen Start");

            this.WindowState = FormWindowState.Minimized;

            Log.Addline("Retrieving DigiPoints");
            // Settings under the "-1" key are global rather than tied to one profile.
            if (SpectrumSettings.Settings["-1", "DigiPoints"].Data != null)
                this.DigiPoints = (String)SpectrumSettings.Settings["-1", "DigiPoints"].Data;
            if (this.DigiPoints == "")
                this.DigiPoints = "N/A";
           
            // retrieve downloadable news items
            Log.Addline("Retrieveing WelcomScreenNewsParams");
            if (SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Data != null)
            {
                if ((string)SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Data != "")
                {
                    this.NewsItemsParams = (string)SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Data;
                }
            }

            Log.Addline("--> " + WelcomeURL);
            
           

            Log.Addline("Starting Browser Enginge");
            // The Gecko runtime must be initialized from the bundled folder before any
            // GeckoWebBrowser is constructed below.
            Xpcom.Initialize(Application.StartupPath + "\\Resources\\xulrunner");

            myBrowser = new GeckoWebBrowser();
            myBrowser.CreateWindow+=new GeckoCreateWindowEventHandler(myBrowser_CreateWindow);
            myBrowser.Navigated += new GeckoNavigatedEventHandler(myBrowser_Navigated);

            myBrowser.Location = new Point(0, 0);
            myBrowser.MinimumSize = new Size(964, 903);
            myBrowser.Height = this.pnlForm.Height;
            this.pnlForm.Controls.Add((GeckoWebBrowser)myBrowser);
            
            // Set only after the browser exists and is on the panel; ShowWelcomePage does nothing
            // until then.
            CanNavigate = true;

            ShowWelcomePage();

            // The form was minimized while the browser was built, and is only placed and maximized
            // once the page is requested.
            this.Location = Screen.PrimaryScreen.WorkingArea.Location;
            this.WindowState = FormWindowState.Maximized;
            this.BringToFront();
            this.TopMost = true; // this forces the form to remain the focus window/always on top before the main form
            this.TopMost = false;
            
           
            Log.Addline("Showing Welcome Screen");
            this.BringToFront();

            Log.Addline("--> No Value Set");
            // Started last, so loader events cannot reach the form before the browser and labels
            // are ready.
            Loader.StartLoadThread(this.IgnoreLicense);

            Log.Addline("EOB: Welcome Screen Load");
        }

        void Loader_ShowAccountScreenRequested()
        {
            if (ShowAccountScreenRequested != null) ShowAccountScreenRequested();
        }

        void myBrowser_Navigated(object sender, GeckoNavigatedEventArgs e)
        {
            // Pages inside the welcome HTML are told apart by their URI fragment; no fragment
            // counts as the home page.
            string Fragment = e.Uri.Fragment;
            if (Fragment == "")
                Fragment = "#home";

            Log.Addline("Welcome screen navigated: " + Fragment);
            UsageTracking.RegisterClick("", new object[] { -1, Fragment }, "Welcome Screen: " + Fragment);
        }

        private void ShowWelcomePage()
        {
            Log.Addline("ShowWelcomePage");
            // Guards against navigation before Load has created the browser.
            if (CanNavigate == true)
            {
                Log.Addline(WelcomeURL);
                NavigateInvoked(WelcomeURL);
                UsageTracking.RegisterClick("", new object[] { -1, "#home" }, "Welcome Screen: #home");
            }
        }

        /// <summary>
        /// Calls itself through Invoke when off the browser's thread, so Navigate always runs on
        /// the UI thread.
        /// </summary>
        private void NavigateInvoked(String URL)
        {
            if (myBrowser.InvokeRequired)
                myBrowser.Invoke(new TextDelegate(NavigateInvoked), URL);
            else
                myBrowser.Navigate(URL);
        }

        /// <summary>
        /// A request for a new window is treated as an outbound link: the browser's status text is
        /// taken as the link target and opened with the system's default handler.
        /// </summary>
        void myBrowser_CreateWindow(object sender, GeckoCreateWindowEventArgs e)
        {
            try
            {
                UsageTracking.RegisterClick("", new object[] { "", "Welcome Page Link Clicked: " + myBrowser.StatusText }, "Welcome Page Link Clicked: " + myBrowser.StatusText);
                Uri target;
                // Only absolute http or https URIs are started; anything else is dropped, and any
                // exception from tracking or Process.Start is swallowed.
                if (Uri.TryCreate(myBrowser.StatusText, UriKind.Absolute, out target)
                    && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(target.AbsoluteUri);
                }
            }
            catch
                {
                    
                }
        }

        /// <summary>
        /// Overridden so a refresh re-navigates the welcome page.
        /// </summary>
        public override void Refresh()
        {
            ShowWelcomePage();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgWelcome));
            this.lblLaunch = new System.Windows.Forms.Label();
            this.pbExit = new System.Windows.Forms.PictureBox();
            this.pnlForm = new System.Windows.Forms.Panel();
            this.pnlLaunch = new System.Windows.Forms.Panel();
            this.prgProgress = new Spectrum.Controls.ProgressBar();
            this.lblNextUser = new System.Windows.Forms.Label();
            this.lblPrevUser = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblLoadingInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbExit)).BeginInit();
            this.pnlForm.SuspendLayout();
            this.pnlLaunch.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLaunch
            // 
            this.lblLaunch.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblLaunch.BackColor = System.Drawing.Color.Transparent;
            this.lblLaunch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblLaunch.Font = new System.Drawing.Font("Nevis", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLaunch.ForeColor = System.Drawing.Color.White;
            this.lblLaunch.Location = new System.Drawing.Point(0, 9);
            this.lblLaunch.Name = "lblLaunch";
            this.lblLaunch.Size = new System.Drawing.Size(228, 40);
            this.lblLaunch.TabIndex = 12;
            this.lblLaunch.Text = "START";
            this.lblLaunch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLaunch.Click += new System.EventHandler(this.lblLaunch_Click);
            // 
            // pbExit
            // 
            this.pbExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbExit.Image = global::WelcomeScreen.Properties.Resources.close_btn;
            this.pbExit.Location = new System.Drawing.Point(889, 0);
            this.pbExit.Name = "pbExit";
            this.pbExit.Size = new System.Drawing.Size(60, 60);
            this.pbExit.TabIndex = 16;
            this.pbExit.TabStop = false;
            this.pbExit.Click += new System.EventHandler(this.pbExit_Click);
            // 
            // pnlForm
            // 
            this.pnlForm.AutoScroll = true;
            this.pnlForm.Controls.Add(this.pnlLaunch);
            this.pnlForm.Controls.Add(this.pbExit);
            this.pnlForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlForm.Location = new System.Drawing.Point(0, 0);
            this.pnlForm.Name = "pnlForm";
            this.pnlForm.Size = new System.Drawing.Size(968, 575);
            this.pnlForm.TabIndex = 17;
            this.pnlForm.SizeChanged += new System.EventHandler(this.pnlForm_SizeChanged);
            // 
            // pnlLaunch
            // 
            this.pnlLaunch.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlLaunch.BackColor = System.Drawing.Color.Black;
            this.pnlLaunch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLaunch.BackgroundImage")));
            this.pnlLaunch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlLaunch.Controls.Add(this.prgProgress);
            this.pnlLaunch.Controls.Add(this.lblLoadingInfo);
            this.pnlLaunch.Controls.Add(this.lblNextUser);
            this.pnlLaunch.Controls.Add(this.lblPrevUser);
            this.pnlLaunch.Controls.Add(this.lblUser);
            this.pnlLaunch.Controls.Add(this.lblLaunch);
            this.pnlLaunch.Location = new System.Drawing.Point(2, 0);
            this.pnlLaunch.Name = "pnlLaunch";
            this.pnlLaunch.Size = new System.Drawing.Size(228, 83);
            this.pnlLaunch.TabIndex = 17;
            // 
            // prgProgress
            // 
            this.prgProgress.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.prgProgress.BackColor = System.Drawing.Color.Transparent;
            this.prgProgress.EndColor = System.Drawing.Color.DodgerBlue;
            this.prgProgress.HighlightColor = System.Drawing.Color.Blue;
            this.prgProgress.Location = new System.Drawing.Point(1, 31);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(225, 18);
            this.prgProgress.StartColor = System.Drawing.Color.Purple;
            this.prgProgress.TabIndex = 20;
            // 
            // lblNextUser
            // 
            this.lblNextUser.AutoSize = true;
            this.lblNextUser.BackColor = System.Drawing.Color.Transparent;
            this.lblNextUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNextUser.Font = new System.Drawing.Font("Nevis", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNextUser.ForeColor = System.Drawing.Color.White;
            this.lblNextUser.Location = new System.Drawing.Point(173, 58);
            this.lblNextUser.Name = "lblNextUser";
            this.lblNextUser.Size = new System.Drawing.Size(14, 15);
            this.lblNextUser.TabIndex = 19;
            this.lblNextUser.Text = ">";
            this.lblNextUser.Click += new System.EventHandler(this.lblNextUser_Click);
            // 
            // lblPrevUser
            // 
            this.lblPrevUser.AutoSize = true;
            this.lblPrevUser.BackColor = System.Drawing.Color.Transparent;
            this.lblPrevUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPrevUser.Font = new System.Drawing.Font("Nevis", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrevUser.ForeColor = System.Drawing.Color.White;
            this.lblPrevUser.Location = new System.Drawing.Point(41, 58);
            this.lblPrevUser.Name = "lblPrevUser";
            this.lblPrevUser.Size = new System.Drawing.Size(14, 15);
            this.lblPrevUser.TabIndex = 19;
            this.lblPrevUser.Text = "<";
            this.lblPrevUser.Click += new System.EventHandler(this.lblPrevUser_Click);
            // 
            // lblUser
            // 
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Font = new System.Drawing.Font("Nevis", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUser.ForeColor = System.Drawing.Color.White;
            this.lblUser.Location = new System.Drawing.Point(57, 46);
            this.lblUser.Margin = new System.Windows.Forms.Padding(0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(114, 37);
            this.lblUser.TabIndex = 18;
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblUser.DoubleClick += new System.EventHandler(this.lblUser_DoubleClick);
            this.lblUser.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblUser_MouseUp);
            // 
            // lblLoadingInfo
            // 
            this.lblLoadingInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblLoadingInfo.Font = new System.Drawing.Font("Nevis", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingInfo.ForeColor = System.Drawing.Color.White;
            this.lblLoadingInfo.Location = new System.Drawing.Point(0, 1);
            this.lblLoadingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblLoadingInfo.Name = "lblLoadingInfo";
            this.lblLoadingInfo.Size = new System.Drawing.Size(228, 31);
            this.lblLoadingInfo.TabIndex = 18;
            this.lblLoadingInfo.Text = "Loading Spectrum... Please Wait";
            this.lblLoadingInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dlgWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(968, 575);
            this.Controls.Add(this.pnlForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "dlgWelcome";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Welcome to Spectrum";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.dlgWelcome_Load);
            this.SizeChanged += new System.EventHandler(this.dlgWelcome_SizeChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.dlgWelcome_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pbExit)).EndInit();
            this.pnlForm.ResumeLayout(false);
            this.pnlLaunch.ResumeLayout(false);
            this.pnlLaunch.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Picks the profile shown on the label: the stored SelectedProfile, or the first profile
        /// in the list when none is stored, which expects at least one profile to exist.
        /// </summary>
        private void Init()
        {
            String _String = (String)SpectrumSettings.Settings["-1", "SelectedProfile"].Data;

            if (_String == null || _String == "")
            {
                this.SelectedProfile = Profiles.ProfileList[0].Name;
            }
            else
            {
                this.SelectedProfile = _String;
            }

            this.lblLoadingInfo.Text = "Loading Spectrum... Please Wait";
        }

        private void Loader_ProgressUpdated(int Num)
        {
            UpdateProgress(Num);
        }

        /// <summary>
        /// Invoke waits for the UI thread to apply the value before the loader's thread continues.
        /// </summary>
        private void UpdateProgress(int Num)
        {
            if (this.InvokeRequired)
                this.Invoke(new NumDelegate(UpdateProgressInvoked), Num);
            else
                UpdateProgressInvoked(Num);
        }

        private void UpdateProgressInvoked(int Num)
        {
            this.prgProgress.Value = Num;
        }

        private void Loader_LoadingCompleted()
        {
            HideLoadingControls();
        }

        /// <summary>
        /// Runs when loading completes; hides the status text and progress bar so the START label
        /// is the only control left in that panel.
        /// </summary>
        private void HideLoadingControls()
        {
            if (this.InvokeRequired)
                this.Invoke(new VoidDelegate(HideLoadingControlsInvoked));
            else
                HideLoadingControlsInvoked();
        }

        private void HideLoadingControlsInvoked()
        {
            this.lblLoadingInfo.Visible = false;
            this.prgProgress.Visible = false;
        }

        private void StatusMessageUpdated(String Text)
        {
            SetLoadingLabelText(Text);
        }

        /// <summary>
        /// Unlike the other marshalling helpers, the same-thread path sets the label directly
        /// instead of calling the Invoked method.
        /// </summary>
        private void SetLoadingLabelText(String Text)
        {
            if (this.InvokeRequired)
                this.Invoke(new TextDelegate(SetLoadingLabelTextInvoked), Text);
            else
                this.lblLoadingInfo.Text = Text;
        }

        private void SetLoadingLabelTextInvoked(String Text)
        {
            this.lblLoadingInfo.Text = Text;
        }

        /// <summary>
        /// Closing this window closes the whole application, not just the dialog.
        /// </summary>
        private void dlgWelcome_FormClosed(object sender, FormClosedEventArgs e)
        {
            StaticMethods.CloseApp("dlgWelcome_FormClosed");
        }

        /// <summary>
        /// While JumpAllowed is false, a visible window restored to Normal is pushed back to
        /// Maximized; minimizing is left alone.
        /// </summary>
        private void dlgWelcome_SizeChanged(object sender, EventArgs e)
        {
            if (JumpAllowed == true)
                return;

            if (this.Visible == true)
            {
                if (this.WindowState == FormWindowState.Normal)
                    this.WindowState = FormWindowState.Maximized;
            }
        }

        private void pbExit_Click(object sender, EventArgs e)
        {
            UsageTracking.RegisterClick("", new object[] { -1, "EXIT" }, "Exiting Spectrum");
            StaticMethods.CloseApp("dlgWelcome.pbExit_Click");
        }

        /// <summary>
        /// Keeps the browser filling the panel; this can fire during InitializeComponent, before
        /// the browser exists.
        /// </summary>
        private void pnlForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.myBrowser != null)
            {
                this.myBrowser.Height = this.pnlForm.Height;
                this.myBrowser.Width = this.pnlForm.Width;
            }
        }

        /// <summary>
        /// Cycles the label through the profile list by name; the arrows change only the label
        /// until START saves it.
        /// </summary>
        private void lblNextUser_Click(object sender, EventArgs e)
        {
            this.SelectedProfile = Profiles.ProfileList.NextUser(SelectedProfile).Name;
        }

        private void lblPrevUser_Click(object sender, EventArgs e)
        {
            this.SelectedProfile = Profiles.ProfileList.PrevUser(SelectedProfile).Name;
        }

        private void lblLaunch_Click(object sender, EventArgs e)
        {
            Log.Addline("Starting Spectrum, checking logon date");

            // A failed date check leaves the window open so the user can pick another profile or
            // correct the clock.
            if (CheckLogonDate() == true)
            {
                Log.Addline("Logon Date OK, Logging in For " + this.SelectedProfile);
                SpectrumSettings.Settings["-1", "SelectedProfile"].Data = this.SelectedProfile;
                SpectrumSettings.Settings["-1", "SelectedProfile"].Save();

                this.Hide();

                Log.Addline("Showing Main Form");

                UsageTracking.Init();
                // The parent form is set before ShowSpectrum so the loader has the hidden welcome
                // form at hand when showing the main one.
                Loader.SetParentForm(this);
                Loader.ShowSpectrum(Profiles.ProfileList[this.SelectedProfile].ID);
            }
        }
           
        /// <summary>
        /// Returns true and stamps the current time when no date is stored or the stored date is
        /// not in the future. A stored date later than now shows an error and returns false. Any
        /// exception, such as an unknown profile or an unparsable date, also returns false without
        /// a message.
        /// </summary>
        private Boolean CheckLogonDate()
        {
            try
            {
                String LastLogonDateStored = (String)SpectrumSettings.Settings[Profiles.ProfileList[SelectedProfile].ID.ToString(), "LastLogonDate"].Data;

                if (LastLogonDateStored == null || LastLogonDateStored == "")
                {
                    //No settable logon date stored for selected profile. Accept any date and store it. (Probably first time login for profile)
                    SpectrumSettings.Settings[Profiles.ProfileList[SelectedProfile].ID.ToString(), "LastLogonDate"].Data = DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt");
                    // The stored text uses a 12-hour clock with an AM/PM marker, and
                    // DateTime.Parse reads it back below.
                    SpectrumSettings.Settings[Profiles.ProfileList[SelectedProfile].ID.ToString(), "LastLogonDate"].Save();

                    return true;
                }

                DateTime StoredLogonDate = DateTime.Parse(LastLogonDateStored);

                // Example: a stored date of next month while the clock reads today makes this
                // true, and login is refused.
                if (StoredLogonDate > DateTime.Now)
                {
                    MessageBox.Show("Your system reports that the Last Logon Date for this User is later that the Current System Date.\n\nPlease Correct This issue before logging in again", "Logon Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //Always reset the Last Logon Date to Now, so a quick restart cannot carry over the previous session's date.
                SpectrumSettings.Settings[Profiles.ProfileList[SelectedProfile].ID.ToString(), "LastLogonDate"].Data = DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt");
                SpectrumSettings.Settings[Profiles.ProfileList[SelectedProfile].ID.ToString(), "LastLogonDate"].Save();

                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// After a right-click has armed the reset, double-clicking the user label stores
        /// DateTime.MinValue as the last logon date, so the next CheckLogonDate sees a past date
        /// and accepts the login.
        /// </summary>
        private void lblUser_DoubleClick(object sender, EventArgs e)
        {
            if (this.ResetStepOne == true)
            {
                SpectrumSettings.Settings[Profiles.ProfileList[SelectedProfile].ID.ToString(), "LastLogonDate"].Data = DateTime.MinValue.ToString("yyyy/MM/dd hh:mm:ss tt");
                SpectrumSettings.Settings[Profiles.ProfileList[SelectedProfile].ID.ToString(), "LastLogonDate"].Save();
            }
        }

        /// <summary>
        /// Only strips the trademark and registered signs; it does no percent-encoding of the rest
        /// of the string.
        /// </summary>
        private String SafeEncodeURL(String URL)
        {
            String parsedURL = URL.Replace("™", "");
            parsedURL = parsedURL.Replace("®", "");
            
            return parsedURL;
        }

        /// <summary>
        /// Arms the logon-date reset for the double-click handler; the flag stays set for the life
        /// of the form.
        /// </summary>
        private void lblUser_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                this.ResetStepOne = true;
        }

        // Controls
        private System.Windows.Forms.Label lblLaunch;
        private PictureBox pbExit;
        private Panel pnlForm;
        private Panel pnlLaunch;
        private Label lblUser;
        private Label lblNextUser;
        private Label lblPrevUser;
        private Spectrum.Controls.ProgressBar prgProgress;
        private Label lblLoadingInfo;

    }
}
