/*
 * Builds the main window's toolbars from the test menu tree, switches the current test, and draws
 * that test's images in response to mouse-wheel and button input. Setting CurrentTest saves the
 * previous test if it changed, fetches its voice clips and images, and calls UpdateImage.
 * UpdateImage applies the test's background colour and overlay commands before choosing what the
 * picture box shows. ExtraActionDelay is shared between Spectrum_MouseWheel, which sets it, and
 * InteractionDelay, which counts it down, to throttle wheel input. Message boxes, licence-expiry
 * checks and black pauses between images run on other threads, so they pass values through fields
 * and Invoke onto the UI thread.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using CookComputing.XmlRpc;

namespace Spectrum
{
    public partial class frmSpectrum : Form
    {
        private System.ComponentModel.IContainer components;

        private bool LogObject = false;
        internal bool ShowScreenNames = false;
        /// <summary>
        /// Set to true by the CurrentTest setter only for the four "X-Cyl" ring and dot tests,
        /// where GoToNextImage then flips the wheel direction.
        /// </summary>
        private bool ReverseScroll = false;
        private bool ShowErrs = false;
        private bool RestoredClone = false;
        internal bool ActivateDailyFunctions = false;
        private frmCloned DualDisplayView = new frmCloned();
        private dlgIxvoRix IxvoRixWindow = new dlgIxvoRix();
        /// <summary>
        /// GoToNextImage compares this with "Asc" to choose the step direction through folder
        /// images. Any other value reverses it.
        /// </summary>
        private string FolderImageOrder = "Asc";
        private bool DisplayImagesFromFolder = false;
        private int imgfolderPos = 0;
        private int LastMouseX = 0;
        private int LastMouseY = 0;
        private int HideFromMouseX = 0;
        private int HideFromMouseY = 0;
        private int UnhideThreshold = 100;
        private System.Collections.Generic.List<string> RepeatDisabled = new System.Collections.Generic.List<string>();
        private Random rdm = new Random();
        private int lblShowDuration = 2000;
        private DateTime dtShowCalcFrom = DateTime.MinValue;
        private DateTime seqButtonLastPressed = DateTime.MinValue;
        internal bool ShowRemoteCode = false;

        public int CursorSpeed = 30;
        public dlgDispensingAssistant DispensingAssistant = new dlgDispensingAssistant();

        /// <summary>
        /// Index of the running sequence entry; -1 means no sequence entry is selected.
        /// </summary>
        private int CurSequenceRunIndex = -1;
        private string LastRemoteInput = "";
        private DateTime LastRemoteInputTimeStamp = DateTime.MinValue;
        /// <summary>
        /// Minimum time allowed between two accepted remote inputs.
        /// </summary>
        private TimeSpan RemoteMinimumDelay = TimeSpan.FromMilliseconds(250);
        private Size SmallestImageScalingSize = new Size(38, 38);
        private bool buttonClickedRunning = false;
        /// <summary>
        /// CheckupOnExpiryDate skips the expiry prompt when ExpiryDate equals this date, even
        /// though the date has long passed.
        /// </summary>
        private DateTime OnceOffDate = new DateTime(1980, 1, 1);
        private System.Collections.ArrayList Uncheckbuttons = new System.Collections.ArrayList();
        private System.Collections.ArrayList ForceCheckbuttons = new System.Collections.ArrayList();
        private DebugOptions dlgDebugOptions = new DebugOptions();
        private DateTime lastmouseActivity = DateTime.Now;
        private DateTime lastActivity = DateTime.Now;
        private bool disableMouseHide = false;
        private PictureBoxSizeMode OverrideSizeMode = PictureBoxSizeMode.Zoom;
        public bool StickyToolbars = false;
        private bool SkipDefaultSmallestLineApply = false;
        private bool RightMouseDown = false;
        private int TimerRunning = 0;
        private bool FirstSeqItemLoaded = false;
        private bool SequenceRunning = false;
        private bool SeqProceed = false;
        private int seqPos = 0;
        private int curSeqTestPos = 0;
        private bool SeqGoBack = false;
        private bool SeqPosLock = false;
        private bool SeqImgPause = false;
        private bool SlideRun = false;
        private bool SlideRunning = false;
        private bool SlidePause = false;
        private bool SlideReverse = false;
        private bool SlideButtonsLoaded = false;
        private bool NavigationButtonsLoaded = false;
        private bool SeqLoop = true;
        private int SlideTimeout = 3000;
        /// <summary>
        /// Degrees added to or taken from NextRotateAngle per wheel notch by the one-argument
        /// RotateImage.
        /// </summary>
        private int rotateIncrement = 1;

        /// <summary>
        /// Write-only. Setting true removes the border and maximizes the window. Setting false only
        /// restores a sizable border and leaves WindowState as it is.
        /// </summary>
        public bool FullscreenOnly
        {
            set
            {
                if (value)
                {
                    FormBorderStyle = FormBorderStyle.None;
                    WindowState = FormWindowState.Maximized;
                }
                else FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        /// <summary>
        /// Reads and writes the shared GlobalCollection.curTest. The setter does all the work
        /// needed to bring a newly chosen test on screen.
        /// </summary>
        private GlobalCollection.TestButton CurrentTest
        {
            get
            {
                return GlobalCollection.curTest;
            }
            set
            {
                if (GlobalCollection.DebugSettings.DebugButtonClicked)
                    MessageBox.Show("Switching to Test\n-----------\n" + value.ToString());
                // The calibration path is read from the incoming test before anything else
                // changes, so usage tracking records the new test and not the old one.
                string calPathNamed = value.CalPathNamed();
                // Cleared on every switch, so reversed scrolling never carries over from an X-Cyl
                // test to the next test.
                ReverseScroll = false;
                if (value.Description == "X-Cyl Rings Single" || value.Description == "X-Cyl Rings Multiple" || value.Description == "X-Cyl Dots Single" || value.Description == "X-Cyl Dots Multiple")
                    ReverseScroll = true;
                // Clicks on the "Randomize" entry are not sent to usage tracking.
                if (value.Description != "Randomize")
                {
                    Libraries.UsageTracking.RegisterClick(GlobalCollection.CurUserProfile.UserName, value.TestDetails, calPathNamed);
                }
                // CurrentTest still returns the outgoing test here. Its pending changes must be
                // written before curTest is replaced, or they are lost.
                if (CurrentTest.Changed) GlobalCollection.UpdateTest(CurrentTest);
                GlobalCollection.curTest = value;
                // From here on CurrentTest reads the new value, so the path comes from the
                // incoming test.
                GlobalCollection.curTestPath = CurrentTest.CalPath();
                if (VAMode)
                {
                    pbTest.BackColor = Color.White;
                    // In VA mode the voice filter is built from the selected third-level
                    // description, with single quotes doubled so the SQL literal stays closed. For
                    // example, "Dr's" becomes VoiceName = 'Dr''s'.
                    GlobalCollection.VoiceWHEREClause = "VoiceName = '" + (GlobalCollection.Menus[0].SubMenu[0].SubMenu[Level3Selected].Description ?? "").Replace("'", "''") + "'";
                }
                else
                {
                    GlobalCollection.VoiceWHEREClause = "FourthLvlID = '" + CurrentTest.FourthLvlID + "'";
                }
                // Starts voice retrieval with the filter just set. The four toolbar voice buttons
                // then take tooltips for slots 0 to 3.
                GlobalCollection.VoiceRetrieveThread();
                tsVoice1.ToolTipText = GlobalCollection.VoiceTooltip(0);
                tsVoice2.ToolTipText = GlobalCollection.VoiceTooltip(1);
                tsVoice3.ToolTipText = GlobalCollection.VoiceTooltip(2);
                tsVoice4.ToolTipText = GlobalCollection.VoiceTooltip(3);
                // Images load lazily. The field itself is passed by ref because a property cannot
                // be, so GetTestImages can update the stored test.
                if (!CurrentTest.ImagesLoaded) GlobalCollection.GetTestImages(ref GlobalCollection.curTest);
                if (CurrentTest.TestImages != null)
                {
                    // Navigation buttons are added only once, guarded by NavigationButtonsLoaded.
                    // A non-VA test gets them when it has more than one image, and a test whose
                    // ExtraAction asks to load images from a folder gets them too.
                    if (CurrentTest.TestImages.Count > 1)
                    {
                        if (!VAMode && !NavigationButtonsLoaded)
                            LoadNavigationButtons(ref tsBottom);
                    }
                    else if (CurrentTest.ExtraAction != null && CurrentTest.ExtraAction.IndexOf("LoadImagesFromFolder") != -1 && !NavigationButtonsLoaded)
                        LoadNavigationButtons(ref tsBottom);
                    // Every newly selected test starts at its first image. The redraw is held back
                    // while a sequence has images paused.
                    GlobalCollection.curTest.CurrentImageIndex = 0;
                    if (!SeqImgPause) UpdateImage();
                }
            }
        }

        /// <summary>
        /// Turns on double buffering and user painting to reduce flicker while redrawing. It also
        /// routes wheel events from both the picture box and the form to one handler and wires the
        /// dispensing assistant's events.
        /// </summary>
        public frmSpectrum()
        {
            InitializeComponent();

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            pbTest.MouseWheel += Spectrum_MouseWheel;
            MouseWheel += Spectrum_MouseWheel;
            // Both painters receive the same picture box, so VA and custom tests draw onto one
            // surface.
            VATool = new VAPainter(ref pbTest);
            tpTool = new TestPainter(ref pbTest);
            // Settings that arrive after start-up are routed to the dispensing assistant through
            // this event.
            GlobalCollection.SettingLoaded += GlobalCollection_SettingLoaded;
            DispensingAssistant.StartPosition = FormStartPosition.CenterParent;
            DispensingAssistant.FormBorderStyle = FormBorderStyle.None;
            DispensingAssistant.Shown += DispensingAssistant_Shown;
            DispensingAssistant.PrintImageRequested += DispensingAssistant_PrintImageRequested;
            DispensingAssistant.Exiting += DispensingAssistant_Exiting;
        }
        private void DispensingAssistant_Exiting()
        {
            ClarityClosed();
        }
        /// <summary>
        /// Only the dispensing assistant's default settings and server address are acted on. Every
        /// other setting name is ignored here.
        /// </summary>
        private void GlobalCollection_SettingLoaded(string SettingName, string SettingValue)
        {
            switch (SettingName)
            {
                case "DispensingAssistantDefaults":
                    DispensingAssistant.SetSettings(SettingValue);
                    break;
                case "DispensingAssistantServerAddress":
                    DispensingAssistant.scrLensRecommendation1.SetServerAddress(SettingValue);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Looks up a test by its description, loads its images if needed, and returns the entry at
        /// index 1, the second image. The named test must therefore have at least two images.
        /// </summary>
        private Image DispensingAssistant_PrintImageRequested(string ImageName)
        {
            GlobalCollection.TestButton tmp = GlobalCollection.GetTestByDesc(ImageName);
            if (!tmp.ImagesLoaded) GlobalCollection.GetTestImages(ref tmp);
            Image retImg = (Image)tmp.TestImages[1];
            return retImg;
        }
        private void DispensingAssistant_Shown(object sender, EventArgs e)
        {
            DispensingAssistant.Invalidate();
        }
        /// <summary>
        /// Runs in a loop on a background thread for as long as RunInternalThreads is true,
        /// checking every 10 seconds. Once the licence has expired, it asks on every pass until the
        /// user renews or the app closes.
        /// </summary>
        private void CheckupOnExpiryDate()
        {
            //display a message asking the user to update
            Random rnd = new Random();
            while (RunInternalThreads)
            {
                //first check if the exipry date has arrived
                if ((DateTime.Now > ExpiryDate) && (ExpiryDate != OnceOffDate))
                {
                    // ShowMessageBox blocks until the user answers and leaves the answer in
                    // MessageboxAnswer, which is read on the next line.
                    ShowMessageBox("Your Spectrum Licence Has Expired.\n\nWould you like to renew your Licence?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (MessageboxAnswer == System.Windows.Forms.DialogResult.Yes)
                    {
                        RenewLicence();
                    }
                    else
                    {
                        CloseApp();

                    }
                }

                Thread.Sleep(TimeSpan.FromSeconds(10));
            }
        }

        private void RenewLicence()
        {
            // Does nothing when no handler is attached to ShowAccountScreenRequested.
            if (ShowAccountScreenRequested != null) ShowAccountScreenRequested.Invoke();
        }
        /// <summary>
        /// Background loop that counts ExtraActionDelay down by 10 every 10 ms, so the value acts
        /// roughly as milliseconds. For example, 50 clears after about 50 ms. Setting
        /// RunInteractionThread to false ends the loop.
        /// </summary>
        private void InteractionDelay()
        {
            RunInteractionThread = true;
            while (RunInteractionThread)
            {
                if (ExtraActionDelay > 0) ExtraActionDelay -= 10;
                Thread.Sleep(10);
            }
        }
        /// <summary>
        /// Rebuilds the top toolbar and clears the bottom one. Language is applied before
        /// LoadButtons so the new buttons get translated text.
        /// </summary>
        public void LoadUserSettings()
        {
            tsTop.Items.Clear();
            ClearBottomToolbar();
            GlobalCollection.ApplyUserLanguage();
            LoadButtons(Menus, ref tsTop, false, true, false);
            ReloadSequences();
            // Setting Level1Selected after the buttons exist selects the profile's default
            // top-level test.
            Level1Selected = GlobalCollection.DefaultTestIndex;
        }

        /// <summary>
        /// Wheel events are dropped while ExtraActionDelay is above zero. Each accepted event sets
        /// a 10 ms pause, or 50 ms after an image step, which InteractionDelay counts down.
        /// </summary>
        private void Spectrum_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ExtraActionDelay > 0) return;
            ExtraActionDelay = 10;
            if (VAMode || ContrastMode)
            {
                VATool.ScrollAction(e.Delta);
            }
            else
            {
                // Only tests whose ExtraAction contains "scroll" change image on the wheel. A
                // positive Delta, from rolling the wheel away from the user, steps backwards.
                if (CurrentTest.ExtraAction.IndexOf("scroll") != -1)
                {
                    if (e.Delta > 0)
                    {
                        GoToNextImage(true);
                    }
                    else if (e.Delta < 0)
                    {
                        GoToNextImage(false);
                    }
                    ExtraActionDelay = 50;
                }
                // Rotation runs in addition to any image step. A positive Delta raises the angle
                // by rotateIncrement, and a negative Delta lowers it.
                if (GlobalCollection.CanRotate)
                {
                    if (e.Delta > 0)
                    {
                        RotateImage(false);
                    }
                    else if (e.Delta < 0)
                    {
                        RotateImage(true);
                    }
                }
                else
                {
                    // Tests that cannot rotate have their angle reset to 100 on every wheel event.
                    NextRotateAngle = 100;
                }

                if (GlobalCollection.CustomMode)
                {
                    tpTool.Mouse_MouseWheel(e);
                }
            }
        }

        /// <summary>
        /// Moves one step through whatever is on screen: VA letters, folder images, or the current
        /// test's image list.
        /// </summary>
        private void GoToNextImage(bool Backwards)
        {
            //this method will scroll throug all the different test images

            if (VAMode)
            {
                if (Backwards)
                    VATool.GoToPreviousLetter();
                else VATool.GoToNextLetter();
            }
            else if (DisplayImagesFromFolder)
            {
                // With "Asc" order, backwards means the previous file. With any other order the
                // direction is inverted, so backwards moves to the next file.
                if (Backwards)
                {
                    if (FolderImageOrder == "Asc")
                        imgFolderPos -= 1;
                    else
                    {
                        imgFolderPos += 1;
                    }
                }
                else
                {
                    if (FolderImageOrder == "Asc")
                        imgFolderPos += 1;
                    else
                    {
                        imgFolderPos -= 1;
                    }
                }
                // The imgFolderPos property wraps a step past either end round to the other end.
                UpdateImage();
            }
            else
            {
                //if the rings are vertical images
                //the direction of the scroll wheel should be reversed
                if (ReverseScroll)
                    Backwards = !Backwards;
                // The step is applied to the stored test through GlobalCollection.curTest, and
                // UpdateImage then shows the image at the new index.
                var ImageIndexPos = CurrentTest.CurrentImageIndex;
                if (Backwards)
                {
                    GlobalCollection.curTest.CurrentImageIndex -= 1;
                }
                else
                {
                    GlobalCollection.curTest.CurrentImageIndex += 1;
                }

                UpdateImage();
            }

        }

        /// <summary>
        /// Changes the angle by the given amount. A custom test is redrawn at once, while any other
        /// test only invalidates the picture box so that it repaints.
        /// </summary>
        private void RotateImage(bool Backwards, int increment)
        {
            if (Backwards)
            {
                NextRotateAngle -= increment;
            }
            else
            {
                NextRotateAngle += increment;
            }
            if (GlobalCollection.CustomMode)
                RedrawCustomTest();
            else pbTest.Invalidate();
        }
        /// <summary>
        /// Same angle step using rotateIncrement. For example, with rotateIncrement 1 an angle of
        /// 100 becomes 101, or 99 when going backwards. A non-custom test then signals
        /// GlobalCollection.ImageUpdated instead of invalidating the picture box.
        /// </summary>
        private void RotateImage(bool Backwards)
        {
            if (Backwards)
            {
                NextRotateAngle -= rotateIncrement;
            }
            else
            {
                NextRotateAngle += rotateIncrement;
            }
            if (GlobalCollection.CustomMode)
                RedrawCustomTest();
            else GlobalCollection.ImageUpdated();
        }
        /// <summary>
        /// Looks for an existing item whose text is exactly "Print", so repeated toolbar loads add
        /// at most one print button to a strip.
        /// </summary>
        private void AddPrintButton(ref ToolStrip tsDest)
        {
            //check if print button already loaded
            bool AddPrint = true;
            foreach (ToolStripItem t in tsDest.Items)
            {
                if (t.Text == "Print")
                {
                    AddPrint = false;
                    break;
                }
            }
            if (AddPrint)
            {
                var tsPrint = new System.Windows.Forms.ToolStripButton();
                tsPrint.Text = "Print";
                tsPrint.Image = Images.Properties.Resources.print;
                tsPrint.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                tsPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                tsPrint.TextImageRelation = TextImageRelation.ImageAboveText;
                tsPrint.AutoToolTip = false;
                tsPrint.Click += btnPrint_Click;

                tsDest.Items.Add(tsPrint);
            }
        }
        /// <summary>
        /// Toolbars may be rebuilt from worker threads, so the call is marshalled through Invoke
        /// onto the strip's UI thread when needed. Both paths return the default-button index from
        /// LoadButtonsInvoked.
        /// </summary>
        internal int LoadButtons(GlobalCollection.TestButton[] List, ref ToolStrip tsDest, bool EndWithSeperator, bool LoadNonTestButtons, bool LoadContrastButtons)
        {

            if (tsDest.InvokeRequired)
            {
                return (int)tsDest.Invoke(new LoadButtonsDelegate(LoadButtonsInvoked), List, tsDest, EndWithSeperator, LoadNonTestButtons, LoadContrastButtons);

            }
            else
                return LoadButtonsInvoked(List, ref tsDest, EndWithSeperator, LoadNonTestButtons, LoadContrastButtons);
        }
        /// <summary>
        /// Places the contrast glyph button and fixed items from the first menu's first submenu on
        /// the strip. Those menu indices must exist, or indexing throws.
        /// </summary>
        private void AddContrastButtons(ref ToolStrip tsDest)
        {
            AttachBottomButton(ref tsDest, ContrastGlyphButton);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[0].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[1].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[2].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[3].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[4].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[5].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[6].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[6].tsi);
            tsDest.Items.Add(new ToolStripSeparator());
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[0].SubMenu[0].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[0].SubMenu[1].tsi);
            AttachBottomButton(ref tsDest, Menus[0].SubMenu[0].SubMenu[0].SubMenu[6].tsi);
        }
        /// <summary>
        /// Each call adds the item and subscribes btnTest_Click to it, so every click on these
        /// items goes through the common test handler.
        /// </summary>
        private void AttachBottomButton(ref ToolStrip tsDest, ToolStripItem newItem)
        {
            tsDest.Items.Add(newItem);
            newItem.Click += btnTest_Click;
        }
        /// <summary>
        /// Adds a button for each usable entry in List to tsDest and returns the position of the
        /// default entry. When several entries are marked default, the last one wins. It returns -1
        /// when List is null.
        /// </summary>
        internal int LoadButtonsInvoked(GlobalCollection.TestButton[] List, ref ToolStrip tsDest, bool EndWithSeperator, bool LoadNonTestButtons, bool LoadContrastButtons)
        {
            //this method will return an integer representing the default button from a 
            //group of buttons
            var IDs = new System.Collections.ArrayList();
            int retInt = 0;

            tsDest.ShowItemToolTips = false;

            // In contrast mode only the fixed contrast buttons are added. The return value is then
            // the List index of the last default entry, not a toolbar position.
            if (LoadContrastButtons)
            {
                AddContrastButtons(ref tsDest);

                if (List == null)
                    return -1;
                else
                {

                    for (int i = 0; i <= List.Length - 1; i++)
                    {
                        if (List[i].isDefault)
                        {
                            retInt = i;
                        }

                    }
                    return retInt;
                }
            }
            else if (List == null)
            {
                return -1;
            }

            var PrintButtonAdded = false;
            // Counts entries that passed the filters, so the returned default position ignores
            // skipped entries. For example, for [inactive A, B, default C] it returns 1.
            int curPos = 0;

            for (int i = 0; i <= List.Length - 1; i++)
            {
                //check if test has been loaded already, skip this test is so
                if (IDs.IndexOf(List[i].Name) != -1)
                    continue;

                //if the test button is marked inactive, skip this test and continue
                if (!List[i].Active)
                    continue;
                // When non-test buttons are excluded, an entry without children is skipped, so
                // only entries that open a submenu are kept.
                if (!LoadNonTestButtons)
                {
                    if (List[i].SubMenu == null)
                        continue;
                    if (List[i].SubMenu.Length < 1)
                        continue;
                }

                //create test button from test details
                List[i].CreateButton();
                List[i].tsi.MouseDown += tsi_MouseDown;
                List[i].tsi.Click += btnTest_Click;
                if (tsDest == tsBottom)
                {
                    List[i].tsi.MouseMove += tsiBottom_MouseMove;
                }
                else if (tsDest == tsTop)
                    List[i].tsi.MouseMove += tsiTop_MouseMove;
                if (List[i].tsi.Text == "OcuTouch")
                    List[i].tsi.MouseDown += btnOcutouch_MouseDown;
                if(List[i].tsi.Text=="Exit")
                    List[i].tsi.MouseDown += btnTest_MouseDown;

                //Add the buttons to the given toolstrip
                if (List[i].ExtraAction != "HideOnSingleDiplay")
                    tsDest.Items.Add(List[i].tsi);
                else if (System.Windows.Forms.Screen.AllScreens.Length > 1)
                    tsDest.Items.Add(List[i].tsi);
                else if (System.Environment.MachineName == "DEVMACHINE")
                    tsDest.Items.Add(List[i].tsi);


                // A split button's dropdown items get ToolStripDropDown_Click. Items inside a
                // nested dropdown one level down get ToolStripDropDown2_Click instead. Separators
                // get no handler.
                if (List[i].tsi is ToolStripSplitButton)
                {
                    foreach (ToolStripItem ST in ((ToolStripSplitButton)List[i].tsi).DropDownItems)
                    {
                        if (ST is ToolStripSeparator)
                            continue;
                        if (ST is ToolStripDropDownButton)
                        {
                            foreach (ToolStripItem SST in ((ToolStripDropDownButton)ST).DropDownItems)
                            {
                                SST.Click += ToolStripDropDown2_Click;
                            }
                        }
                        else
                            ST.Click += ToolStripDropDown_Click;
                    }

                }
                if (List[i].isDefault)
                {
                    retInt = curPos;

                }

                // This ExtraAction adds two separators right after the button. The method's
                // EndWithSeperator parameter adds one separator at the end.
                if (List[i].ExtraAction == "EndWithSeperator")
                {
                    tsDest.Items.Add(new ToolStripSeparator());
                    tsDest.Items.Add(new ToolStripSeparator());

                }
                // Any entry asking for print only sets a flag, so the single print button is added
                // after all entries.
                if (List[i].ExtraAction.IndexOf("ShowPrint") != -1)
                {
                    PrintButtonAdded = true;
                }
                curPos += 1;
            }


            if (EndWithSeperator)
            {
                tsDest.Items.Add(new ToolStripSeparator());
            }
            if (PrintButtonAdded)
            {
                AddPrintButton(ref tsDest);
            }
            // In ETDRS mode, Randomize and Invert Colors buttons are appended after the test
            // buttons.
            if (ETDRSMode)
            {
                var tmpBtn = new ToolStripButton("Rand", Spectrum.Properties.Resources.random, btnRand_Click);
                tmpBtn.ToolTipText = "Randomize";
                tmpBtn.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                tmpBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                tmpBtn.TextImageRelation = TextImageRelation.ImageAboveText;
                tmpBtn.AutoToolTip = false;
                tsDest.Items.Add(tmpBtn);

                var tmpInvertBtn = new ToolStripButton("Invert", Spectrum.Properties.Resources.invert, btnInvert_Click);
                tmpInvertBtn.ToolTipText = "Invert Colors";
                tmpInvertBtn.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                tmpInvertBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                tmpInvertBtn.TextImageRelation = TextImageRelation.ImageAboveText;
                tmpInvertBtn.AutoToolTip = false;
                tsDest.Items.Add(tmpInvertBtn);
            }
            return retInt;

        }

        /// <summary>
        /// Right-clicking a test button makes it the default only when alternate defaults are
        /// enabled. Other clicks do nothing here.
        /// </summary>
        private void tsi_MouseDown(object sender, MouseEventArgs e)
        {
            if (!GlobalCollection.AlternateDefaultsEnabled)
                return;
            if (e.Button == MouseButtons.Right)
                SetButtonDefault(sender);
        }
        /// <summary>
        /// Finds the test from the button's int[] Tag and AccessibleName. It records the test as
        /// the default child in the table one level up, then saves all pending default changes.
        /// </summary>
        private void SetButtonDefault(object sender)
        {
            var Data = GlobalCollection.GetTest((int[])((ToolStripItem)sender).Tag, ((ToolStripItem)sender).AccessibleName);
            if (!VAMode)
            {
                // Each level maps to its parent's table. For example, a ThirdLevel test with
                // ParentID 5 and TestID 9 records child 9 for row 5 in "SecondLevel".
                switch (Data.Level)
                {
                    case "SecondLevel":
                        AddChange(Data.ParentID, Data.TestID, "TopLevelMenu");
                        break;
                    case "ThirdLevel":
                        AddChange(Data.ParentID, Data.TestID, "SecondLevel");
                        break;
                    case "FourthLevel":
                        AddChange(Data.ParentID, Data.TestID, "ThirdLevel");
                        break;
                }
            }
            if (!VAMode)
            {
                int curPos = 2;//skip the tag and accessible names

                foreach (ToolStripItem t in Data.btnTest.Owner.Items)
                {
                }
            }
            SaveDefaultChanges();

        }
        /// <summary>
        /// Pending default changes, kept to at most one entry per parent ID and table pair by
        /// AddChange.
        /// </summary>
        private System.Collections.ArrayList ChangedTestDefaults = new System.Collections.ArrayList();
        /// <summary>
        /// Inserts or updates a default change. A match is on the parent ID and table name
        /// together, so a later right-click on another child replaces the earlier choice. Each
        /// change is applied at once through ApplyDefault.
        /// </summary>
        private void AddChange(int TestID, int ChildID, string Table)
        {
            var foundChange = false;
            for (int i = 0; i <= ChangedTestDefaults.Count - 1; i++)
            {
                if (((GlobalCollection.TestDefault)ChangedTestDefaults[i]).TestID == TestID && ((GlobalCollection.TestDefault)ChangedTestDefaults[i]).TestTable == Table)
                {
                    // The entry is read, changed and stored back into the list so that the saved
                    // value holds the new child ID.
                    GlobalCollection.TestDefault tstmp = (GlobalCollection.TestDefault)ChangedTestDefaults[i];
                    tstmp.TestDefaultChildID = ChildID;
                    ChangedTestDefaults[i] = tstmp;
                    GlobalCollection.ApplyDefault(tstmp);
                    foundChange = true;
                }
            }


            //if change not found to have already been made previously then add to end
            //of change collection
            if (!foundChange)
            {
                GlobalCollection.TestDefault tstmp = new GlobalCollection.TestDefault();
                tstmp.TestID = TestID;
                tstmp.TestTable = Table;
                tstmp.TestDefaultChildID = ChildID;
                ChangedTestDefaults.Add(tstmp);
                GlobalCollection.ApplyDefault(tstmp);
            }

        }
        private bool LabelThreadRunning = false;
        private string customTestName = "";

        private clsCursors CursorChanger = new clsCursors();
        public dlgOptions OptionsDialog = new dlgOptions();

        /// <summary>
        /// Controls InteractionDelay's loop, which sets it true on entry. Setting it false ends the
        /// countdown thread.
        /// </summary>
        private bool RunInteractionThread = false;
        /// <summary>
        /// Keeps background loops such as CheckupOnExpiryDate running. Clearing it lets them end
        /// after their current sleep.
        /// </summary>
        private bool RunInternalThreads = true;
        /// <summary>
        /// Milliseconds of blank screen to show before the current image. UpdateImage resets it to
        /// 0 and sets it again only from an "ImagePause" overlay.
        /// </summary>
        private int ImagePause = 0;
        private bool isMouseDown = false;
        /// <summary>
        /// Throttle for wheel input. Values above zero block Spectrum_MouseWheel until
        /// InteractionDelay counts them down.
        /// </summary>
        private int ExtraActionDelay = 0;
        private int Level1Selected = -1;
        private int Level2Selected = -1;
        private int Level3Selected = -1;
        private int Level4Selected = -1;
        private bool vamode = false;
        private System.Collections.ArrayList UserExtraActions = new System.Collections.ArrayList();
        /// <summary>
        /// These four fields carry the message box arguments across the Invoke in ShowMessageBox,
        /// since ShowMessageBoxInvoked takes no parameters.
        /// </summary>
        private string MessageBoxText = "";
        private string MessageBoxCaption = "";
        private MessageBoxButtons MessageBoxButtonsVal = MessageBoxButtons.OK;
        private MessageBoxIcon MessageBoxIconVal = MessageBoxIcon.Asterisk;

        private bool contrastmode = false;

        private CursorConverter crsConvert = new CursorConverter();
        private int remoteincrement = 1;

        /// <summary>
        /// Can be called from worker threads. The arguments are stored in fields and the box is
        /// shown on the UI thread through a blocking Invoke, so MessageboxAnswer is set by the time
        /// this returns.
        /// </summary>
        private void ShowMessageBox(string Text, string Caption, MessageBoxButtons btns, MessageBoxIcon icon)
        {
            MessageBoxText = Text;
            MessageBoxCaption = Caption;
            MessageBoxButtonsVal = btns;
            MessageBoxIconVal = icon;
            try
            {
                this.Invoke(new MessageBoxDelegate(ShowMessageBoxInvoked));
            }
            catch
            {
                // If Invoke throws, the box is shown directly on the calling thread. If that also
                // fails, the error is swallowed and MessageboxAnswer keeps its earlier value.
                try
                {
                    ShowMessageBoxInvoked();
                }
                catch
                {
                }
            }
        }

        private void ShowMessageBoxInvoked()
        {
            MessageboxAnswer = MessageBox.Show(this, MessageBoxText, MessageBoxCaption, MessageBoxButtonsVal, MessageBoxIconVal);
        }

        /// <summary>
        /// Takes one overlay command written as "Name,argument". For example, "ShowLabel,Near" puts
        /// "Near" in ContextedTestValue, and "ImagePause,500" sets a 500 ms pause. A non-numeric
        /// argument for pixel separation or pause makes int.Parse throw, and the exception reaches
        /// UpdateImage's catch.
        /// </summary>
        private void PerformImageOverlay(string ImageOverlay)
        {
            var ContextDisplay = false;
            string ContextString = "";
            switch (ImageOverlay.Split(',')[0])
            {
                case "ShowPixelSeperation":
                    ContextString = CalculatePixelSeperation(int.Parse(ImageOverlay.Split(',')[1]));
                    ContextDisplay = true;
                    break;
                case "ShowLabel":
                    ContextString = ImageOverlay.Split(',')[1];
                    ContextDisplay = true;
                    break;
                // BlackPause is recognized but changes nothing here. Unknown command names are
                // ignored as well.
                case "BlackPause":
                    break;
                case "ImagePause":
                    ImagePause = int.Parse(ImageOverlay.Split(',')[1]);
                    break;
            }
            if (ContextDisplay)
            {
                GlobalCollection.ContextedTestValue = ContextString;
            }
        }

        /// <summary>
        /// Runs on its own thread. It clears and shows a blank canvas, waits ImagePause
        /// milliseconds, then renders the current test image. A failure in the blank step is
        /// logged, and a failure in the render step is shown to the user.
        /// </summary>
        private void DisplayPause()
        {
            try
            {
                GlobalCollection.ClearCanvas();
                GlobalCollection.ImageUpdated();
                Thread.Sleep(ImagePause);
            }
            catch (Exception e)
            {
                Libraries.Logging.Log.Addline(e.ToString());
            }

            try
            {
                GlobalCollection.SourceImage = CurrentTest.CurrentImage;
                GlobalCollection.RenderSourceImage();
                GlobalCollection.ImageUpdated();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
        /// <summary>
        /// While true, UpdateImage returns at once and leaves the picture unchanged.
        /// </summary>
        private bool UpdateImageBlocked = false;

        /// <summary>
        /// Chooses the source for the picture box by mode. VA, contrast and static VA are drawn by
        /// VATool, custom tests are redrawn, folder mode loads a file, and otherwise the current
        /// test image is used with its background and overlays. Errors are logged and never
        /// rethrown.
        /// </summary>
        private void UpdateImage()
        {
            if (UpdateImageBlocked) return;
            bool DefaultRenderImage = true;
            try
            {
                // Cleared first, so a branch that finds nothing leaves no image, and the final
                // render is skipped.
                GlobalCollection.SourceImage = null;

                //reset drawing properties
                GlobalCollection.isDuoBackground = false;
                GlobalCollection.ContextedTestValue = "";

                if (VAMode || ContrastMode || StaticVAMode)
                {
                    VATool.Active = true;
                    VATool.RedrawVA();
                    GlobalCollection.ContextedTestValue = "";
                }
                else if (GlobalCollection.CustomMode)
                {
                    RedrawCustomTest();
                }
                else if (DisplayImagesFromFolder)
                {
                    VATool.Active = false;
                    // The imgFolderPos property reads back within FileNames.
                    if (FileNames.Length > 0)
                        if (File.Exists(FileNames[imgFolderPos]))
                            GlobalCollection.SourceImage = Image.FromFile(FileNames[imgFolderPos]);
                }
                else
                {
                    VATool.Active = false;
                    ImagePause = 0;
                    GlobalCollection.ContextedTestValue = "";
                    GlobalCollection.CanvasColor = Color.White;
                    // A null or "none" background keeps white. "Duo" sets the two-tone flag, and
                    // any other value is read as a colour name with white as the fallback on
                    // error.
                    if (!(CurrentTest.BackColor == null))
                        if (CurrentTest.BackColor != "none")
                            if (CurrentTest.BackColor == "Duo")
                            {
                                GlobalCollection.isDuoBackground = true;
                            }
                            else
                            {
                                try
                                {
                                    GlobalCollection.CanvasColor = Color.FromName(CurrentTest.BackColor);
                                }
                                catch
                                {
                                    GlobalCollection.CanvasColor = Color.White;
                                }
                            }

                    //If there is any Image Overlay to be performed, perform before
                    //rendering the image otherwise it gets covered by the current 
                    //source image

                    GlobalCollection.ContextedTestValue = "";
                    string[] Overlays;
                    // Overlays are separated by ';'. For example, "ShowLabel,Near;ImagePause,300"
                    // sets a label and a 300 ms pause. They run before the image is chosen, so
                    // ImagePause is known in time.
                    if (CurrentTest.CurrentImageOverlay != "none")
                    {

                        Overlays = CurrentTest.CurrentImageOverlay.Split(';');
                        foreach (string io in Overlays)
                            PerformImageOverlay(io);
                    }



                    // With a pause, the blank-then-image sequence is handed to DisplayPause on
                    // another thread, and the normal render at the end is skipped.
                    if (ImagePause != 0)
                    {
                        DefaultRenderImage = false;
                        try
                        {
                            // A new pause thread is started when none exists or the previous one
                            // is not in the Running state. Any error while checking also starts a
                            // new one.
                            if (BlackPauseThread == null)
                            {
                                BlackPauseThread = new Thread(DisplayPause);
                                BlackPauseThread.Name = "Thread to display Black screen inbetween images";
                                BlackPauseThread.Start();
                            }
                            else if (BlackPauseThread.ThreadState != ThreadState.Running)
                            {
                                BlackPauseThread = new Thread(DisplayPause);
                                BlackPauseThread.Name = "Thread to display Black screen inbetween images";
                                BlackPauseThread.Start();

                            }
                        }
                        catch
                        {
                            BlackPauseThread = new Thread(DisplayPause);
                            BlackPauseThread.Name = "Thread to display Black screen inbetween images";
                            BlackPauseThread.Start();
                        }

                    }

                    else
                    {
                        try
                        {

                            // When the index points at no image but the test has images, it is
                            // reset to the first, so something is shown.
                            if (CurrentTest.CurrentImage == null && CurrentTest.TestImages != null)
                                if (CurrentTest.TestImages.Count > 0)
                                    GlobalCollection.curTest.CurrentImageIndex = 0;
                            GlobalCollection.SourceImage = CurrentTest.CurrentImage;

                        }
                        catch
                        {
                            // If reading the image fails, the read is retried once after 50 ms. A
                            // second failure leaves SourceImage null.
                            Thread.Sleep(50);
                            try
                            {
                                GlobalCollection.SourceImage = CurrentTest.CurrentImage;
                            }
                            catch
                            {

                            }
                        }
                    }

                    // The size mode resets to OverrideSizeMode on every update, so a stretch from
                    // the previous image does not carry over.
                    GlobalCollection.SizeMode = OverrideSizeMode;
                    //Reinitialize the sizemode if a display option has been 
                    //encountered
                    foreach (string io in CurrentTest.CurrentImageOverlay.Split(';'))
                    {
                        // An overlay containing "Display" must have the form "Display:Mode". Only
                        // "Stretch" is acted on, and not while a sequence is running.
                        if (io != "none")
                            if(io.IndexOf("Display")!=-1)
                                switch (io.Split(':')[1])
                                {
                                case "Stretch":
                                        if(!SequenceRunning)
                                        GlobalCollection.SizeMode = PictureBoxSizeMode.StretchImage;
                                        break;

                                default: break;
                                }
                    }
                }
                // Rendering happens only when an image was found and no pause thread has taken
                // over drawing.
                if (GlobalCollection.SourceImage != null)
                    if (DefaultRenderImage)
                    {
                        GlobalCollection.RenderSourceImage();
                    }
            }
            catch (Exception ex)
            {
                Libraries.Logging.Log.Addline("DRAW ERROR: " + ex.ToString());
            }

        }

    

        /// <summary>
        /// Two video players are kept, one for the practitioner and one for the patient. The
        /// patient one is built with the true flag.
        /// </summary>
        private Controls.ucVideo vidPlayerPractitioner = new Controls.ucVideo();
        private Controls.ucVideo vidPlayerPatient = new Controls.ucVideo(true);

        #region Cloned Screen method

        /// <summary>
        /// Index into the available screen bounds for the cloned display, starting at the first.
        /// </summary>
        private int curScreenBoundsIndex = 0;

        private Controls.Options.ToolbarIconSizeEdit ctlEdit = new Controls.Options.ToolbarIconSizeEdit();
        private Controls.Options.VALineSpaceEdit ctlVALineSpaceEdit = new Controls.Options.VALineSpaceEdit();
        private Controls.VSyncPictureBox pnlGreyScale = new Controls.VSyncPictureBox();

        #endregion
    }
}
