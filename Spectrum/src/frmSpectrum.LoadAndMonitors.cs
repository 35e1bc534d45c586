/*
 * Runs the main window's start-up, toolbar check state, test-image painting and a set of
 * background monitor threads. frmSpectrum_Load unhooks itself, subscribes to GlobalCollection
 * events and starts the worker threads. It then places the window across the displays, applies the
 * user's start cursor, and either starts a saved sequence or opens the first menu. The loops shown
 * here poll at intervals from 100 ms to one minute and stop when RunInternalThreads turns false.
 * They share LastInputActivity, LastMouseActivity and settings stored under the "-1" key;
 * SleepDetection writes LastSleepDetected, which DailyFunctionsWait reads. Worker threads reach
 * controls through Invoke, and painting reads GlobalCollection.CurrentImage and the display name
 * to blank, mirror or label the screen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace Spectrum
{
    /// <summary>
    /// This is the main window for SPECTRUM
    /// </summary>
    public partial class frmSpectrum : Form
    {
        #region Private methods

        #region GUI

        /// <summary>
        /// Update which tests are checked based on currently selected test
        /// </summary>
        void UpdateButtonSelChecked()
        {
            try
            {
                // Level 1 is the top toolbar. The bottom toolbar starts at level 2 and moves one
                // level deeper at each separator.
                int curLevel = 1;
                foreach (ToolStripItem tsi in tsTop.Items)
                {
                    if (tsi is ToolStripButton)
                    {
                        // A button is found by its int[] Tag together with its AccessibleName, and
                        // is checked only when that test's Index equals the selection for its
                        // level.
                        if (GlobalCollection.GetTest((int[])tsi.Tag, tsi.AccessibleName).Index == Level1Selected)
                        {
                            // Setting Checked is marshalled through Invoke so this method can also
                            // be called from a worker thread. Any exception, including a failed
                            // GetTest lookup, is swallowed by the empty catch and leaves the
                            // remaining buttons unchanged.
                            ToolStripButtonCheckDelegate SetBtnChecked = new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked);
                            this.Invoke(SetBtnChecked, new object[] { tsi, true });
                        }
                        else
                        {
                            ToolStripButtonCheckDelegate SetBtnChecked = new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked);
                            this.Invoke(SetBtnChecked, new object[] { tsi, false });
                        }
                    }
                }
                // After this increment curLevel is 2 for the first group of bottom buttons. Each
                // ToolStripSeparator raises it, so buttons after one separator compare against
                // Level3Selected and after two against Level4Selected.
                curLevel++;
                foreach (ToolStripItem tsi in tsBottom.Items)
                {
                    if (tsi is ToolStripButton)
                    {
                        if (GlobalCollection.GetTest((int[])tsi.Tag, tsi.AccessibleName).Index == GetSel(curLevel))
                        {
                            ToolStripButtonCheckDelegate SetBtnChecked = new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked);
                            this.Invoke(SetBtnChecked, new object[] { tsi, true });
                        }
                        else
                        {
                            ToolStripButtonCheckDelegate SetBtnChecked = new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked);
                            this.Invoke(SetBtnChecked, new object[] { tsi, false });
                        }
                    }
                    else if (tsi is ToolStripSeparator)
                        curLevel++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get the index selected for a specific level
        /// </summary>
        /// <param name="Level"></param>
        /// <returns></returns>
        int GetSel(int Level)
        {
            // Maps a level number from UpdateButtonSelChecked to the field that holds that level's
            // selected index.
            switch (Level)
            {
                case 1:
                    return Level1Selected;
                case 2:
                    return Level2Selected;
                case 3:
                    return Level3Selected;
                case 4:
                    return Level4Selected;
                // Any level outside 1 to 4 yields -1, so a button at a deeper level is checked
                // only if its test's Index is also -1.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Find the index of a specific test button class
        /// </summary>
        /// <param name="tbn"></param>
        /// <param name="List"></param>
        /// <returns></returns>
        int FindIndex(GlobalCollection.TestButton tbn, GlobalCollection.TestButton[] List)
        {
            // Linear search that returns the position of the first entry whose TestID and Name
            // both match tbn. It returns -1 when nothing matches, including for an empty array.
            for (int i = 0; i < List.Length; i++)
            {
                if (List[i].TestID == tbn.TestID && List[i].Name == tbn.Name)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Calculate the pixel seperation based on a monitor reference
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private string CalculatePixelSeperation(int i)
        {
            // While image updates are blocked the label text is an empty string and no calculation
            // is done.
            if (UpdateImageBlocked == true)
                return "";
            // The debug branch computes the same angle without image scaling and returns the
            // intermediate values along with it.
            if (GlobalCollection.DebugSettings.DebugPixelSepRotatValue)
            {
                int MonWidth = (int)(400 * GlobalCollection.PixelSize);  //graphwidth * size of a pixel in cm = monwidth
                double dPixOffset = i;
                double dDist = GlobalCollection.PatientViewDistance;   //Distance

                // The result is the difference, in arcseconds (degrees times 3600), between the
                // angle at offset 32.5 plus MonWidth/300 per pixel step and the angle at offset
                // 32.5 alone, both seen from distance dDist.
                double dCalc = ((Math.Atan((32.5 + (((double)MonWidth) / 300.0) * dPixOffset) / dDist) * 180 / Math.PI - Math.Atan(32.5 / dDist) * 180 / Math.PI) * 3600);

                return "Monwidth: " + MonWidth + ", pixOffset: " + dPixOffset + ", Distance: " + dDist + "\nCalc Val: " + (int)dCalc;
            }

            // ScaleRatio stays 1 when no image arrives in time or an exception is thrown, so the
            // width is then left unscaled.
            double ScaleRatio = 1;
            try
            {
                // Waits at most about 60 ms for an image, sleeping 5 ms (ticks / 12) per round,
                // which is at most 12 rounds.
                int ticks = 60;
                int tickCount = 0;
                while (GlobalCollection.CurrentImage == null && tickCount < ticks)
                {
                    Thread.Sleep(ticks / 12);
                    tickCount += ticks / 12;
                }

                // The ratio of the real image height to the displayed image height scales the
                // width used below.
                if (GlobalCollection.CurrentImage != null)
                    ScaleRatio = (GlobalCollection.RealImageHeight / GlobalCollection.CurrentImage.Height);
            }
            catch
            {
            }
            // Worked example: with PixelSize 0.025 and ScaleRatio 1, MonWidht = (int)(400 * 0.025)
            // = 10.
            int MonWidht = (int)(400 * GlobalCollection.PixelSize * ScaleRatio);  //graphwidth * size of a pixel in cm * mm's required between screen = monwidth
            double PixOffset = i;
            double Dist = GlobalCollection.PatientViewDistance;   //Distance

            // Continuing the example with Dist 600 and i = 1: atan(32.5333/600) minus
            // atan(32.5/600) is about 0.0000554 rad, or about 0.00317 degrees, which times 3600
            // gives 11.4. The returned string is "11".
            double Calc = ((Math.Atan((32.5 + (((double)MonWidht) / 300.0) * PixOffset) / Dist) * 180 / Math.PI - Math.Atan(32.5 / Dist) * 180 / Math.PI) * 3600);

            return "" + (int)Calc;
        }

        /// <summary>
        /// Bring up TeamViewer qicksupport if avaliable
        /// </summary>
        void LaunchTeamviewer()
        {
            // success turns false if any matching process cannot be killed, and in that case
            // QS.exe is not started.
            bool found = false;
            bool success = true;
            Process[] processlist = Process.GetProcesses();
            foreach (Process process in Process.GetProcesses())
            {
                // Mono reads the name only now: a process that ended since the listing is passed over.
                string name;
                try
                {
                    // ProcessName is lower-cased so that the switch matches regardless of how the
                    // process name is capitalised.
                    name = process.ProcessName.ToLower();
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                switch (name)
                {
                    case "teamviewer_service":
                    case "teamviewer":
                        try
                        {
                            // Each running process whose name matches either case label is
                            // terminated before the executable below is launched.
                            process.Kill();
                        }
                        catch
                        {
                            success = false;
                        }
                        break;
                }
            }
            // File.Exists and Process.Start use a relative path here, so QS.exe is resolved
            // against the current working directory. When the file is found, the main window is
            // minimized after the launch.
            if (success)
                if (File.Exists("QS.exe"))
                {
                    Process.Start("QS.exe");
                    Minimize();
                }
        }

        private void SetStartCursor()
        {
            // The start-up cursor is a per-user setting, looked up by the current profile's UserID
            // converted to a string.
            Libraries.SettingsCollection tmpSetting = Libraries.SpectrumSettings.Settings;
            int cUID = GlobalCollection.CurUserProfile.UserID;
            // The value is cast to string, so a null Data falls through to the default case.
            string MouseCursor = (string)tmpSetting[cUID.ToString(), "MouseCursorOnStart"].Data;

            // Each arrow or circle choice loads a 72×72 cursor file from the Cursors folder under
            // the startup path, together with a matching indicator image. The X and Y indicator
            // offsets are not set here.
            switch (MouseCursor)
            {
                case "Arrow Right":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor1.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.TopRight;
                    GlobalCollection.ShowArrowIndicator = true;
                    break;
                case "Arrow Left":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor3.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.TopLeft;
                    GlobalCollection.ShowArrowIndicator = true;
                    break;
                case "Arrow Up":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor2.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.ArrowUp;
                    GlobalCollection.ShowArrowIndicator = true;
                    break;
                case "Circle":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor4.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.Round;
                    GlobalCollection.ShowArrowIndicator = true;
                    break;
                // Any unrecognised value, including null, gives the system default cursor and
                // turns the indicator off.
                default:
                    CurrentCursor = Cursors.Default;
                    GlobalCollection.ShowArrowIndicator = false;
                    break;
            }

            this.Cursor = CurrentCursor;
        }

        #endregion

        #region Events

        /// <summary>
        /// User selects a new cursor type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsCurWhiteArrow_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Dispatches on the clicked item's Name. The cursor items also set the indicator's X
            // offset, and only the circle item sets a Y offset.
            switch (e.ClickedItem.Name)
            {
                case "tsCurRedRt":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor1.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.TopRight;
                    // The right-pointing indicator is moved 65 pixels to the left of the pointer
                    // position.
                    GlobalCollection.ArrowIndicatorXOffset = -65;
                    GlobalCollection.ShowArrowIndicator = true;
                    break;
                case "tsCurRedLt":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor3.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.TopLeft;
                    GlobalCollection.ShowArrowIndicator = true;
                    GlobalCollection.ArrowIndicatorXOffset = -4;
                    break;
                case "tsCurRedUp":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor2.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.ArrowUp;
                    GlobalCollection.ArrowIndicatorXOffset = -36;
                    GlobalCollection.ShowArrowIndicator = true;
                    break;
                case "tsCurRedCir":
                    CurrentCursor = CursorChanger.GetCursor(this, System.Windows.Forms.Application.StartupPath + @"\Cursors\Cursor4.cur", 72, 72);
                    GlobalCollection.ArrowIndicator = Properties.Resources.Round;
                    GlobalCollection.ArrowIndicatorXOffset = -38;
                    // For the circle indicator the Y offset stays at -12 after a later switch to
                    // another cursor, because no other case resets it.
                    GlobalCollection.ArrowIndicatorYOffset = -12;
                    GlobalCollection.ShowArrowIndicator = true;
                    break;
                case "tsCurWin":
                    CurrentCursor = Cursors.Default;
                    GlobalCollection.ShowArrowIndicator = false;
                    break;
                // Toggles wheelchair mode. The VA tool is redrawn only when one of the four acuity
                // or contrast modes is active, because that is where the flag is used.
                case "tsBtnWheelChair":
                    GlobalCollection.WheelChair = !GlobalCollection.WheelChair;
                    if (VAMode == true || ContrastMode == true || ETDRSMode == true || StaticVAMode == true)
                    {
                        VATool.Updated = true;
                        VATool.UpdateFinished();
                        VATool.RedrawVA();
                    }
                    break;
                // This item is present in the switch but has no action.
                case "tsVoiceSwitch":
                    break;
                case "tsVoice1":
                    GlobalCollection.PlayAudioFile(0);
                    break;
                case "tsVoice2":
                    GlobalCollection.PlayAudioFile(1);
                    break;
                case "tsVoice3":
                    GlobalCollection.PlayAudioFile(2);
                    break;
                case "tsVoice4":
                    GlobalCollection.PlayAudioFile(3);
                    break;
                case "tsBtnStop":
                    GlobalCollection.StopPlayback();
                    break;
            }
            // The cursor is applied again after every click, so non-cursor items simply keep the
            // current cursor.
            this.Cursor = CurrentCursor;
        }

        /// <summary>
        /// Paint the current test image on the main display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbTest_Paint(object sender, PaintEventArgs e)
        {
            // Blanking is checked first for the primary display and then for the secondary one.
            // Either case clears the control to BlankOutColor and skips all drawing.
            if (GlobalCollection.BlankOutPrimaryDisplay)
                if (Libraries.StaticMethods.FixDisplayName(Screen.FromControl(pbTest).DeviceName) == GlobalCollection.PrimaryDisplayName)
                {
                    e.Graphics.Clear(GlobalCollection.BlankOutColor);
                    return;
                }
            // Any display whose fixed-up name differs from PrimaryDisplayName is treated as
            // secondary.
            if (GlobalCollection.BlankOutSecondaryDisplay)
                if (Libraries.StaticMethods.FixDisplayName(Screen.FromControl(pbTest).DeviceName) != GlobalCollection.PrimaryDisplayName)
                {
                    e.Graphics.Clear(GlobalCollection.BlankOutColor);
                    return;
                }
            if (GlobalCollection.CurrentImage != null)
            {
                // Mirroring applies only on the primary display and only when the user profile
                // requests it.
                if (Libraries.StaticMethods.FixDisplayName(Screen.FromControl(pbTest).DeviceName) == GlobalCollection.PrimaryDisplayName && GlobalCollection.CurUserProfile.MirrorPatientScreen == true)
                {
                    // Translating by the image width and then scaling X by -1 flips the drawing
                    // horizontally around that width.
                    e.Graphics.TranslateTransform(GlobalCollection.CurrentImage.Width, 0f);
                    e.Graphics.ScaleTransform(-1f, 1f);
                    e.Graphics.DrawImage(GlobalCollection.CurrentImage, pbTest.Bounds);
                }
                else
                {
                    e.Graphics.DrawImage(GlobalCollection.CurrentImage, pbTest.Bounds);
                }
                // The label is shown while uptime is below ShowSecondScreenDuration seconds, or at
                // any time when ShowScreenNames is set.
                if (GlobalCollection.Uptime < TimeSpan.FromSeconds(GlobalCollection.ShowSecondScreenDuration) || ShowScreenNames)
                    if (Libraries.StaticMethods.FixDisplayName(Screen.FromControl(pbTest).DeviceName) != GlobalCollection.PrimaryDisplayName)
                    {
                        Color secondaryColor = Color.White;
                        // A gray label is used on a white canvas because the default white label
                        // would not be visible on it.
                        if (GlobalCollection.CanvasColor == Color.White)
                            secondaryColor = Color.Gray;
                        string secondaryString = "Secondary Display";
                        // The font size is 8% of the control height, so a 1000-pixel-high box gets
                        // an 80-point bold font.
                        Font x = new Font("Calibri", pbTest.Height * 0.08f, FontStyle.Bold);
                        float len = e.Graphics.MeasureString(secondaryString, x).Width;
                        // Alpha 130 makes the text semi-transparent. It is centred horizontally by
                        // subtracting half its measured width and drawn 20 pixels from the top.
                        e.Graphics.DrawString(secondaryString, x, new SolidBrush(Color.FromArgb(130, secondaryColor)), pbTest.Width / 2 - len / 2, 20);
                    }
            }
        }

        /// <summary>
        /// Update that the main display has changed - override needed for thread safety
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbTest_SizeChanged(object sender, EventArgs e)
        {
            mySizeChanged();
        }

        void mySizeChanged()
        {
            try
            {
                // Only the instance on the primary display publishes its size as the canvas size.
                // Errors are logged rather than thrown.
                if (Libraries.StaticMethods.FixDisplayName(Screen.FromControl(pbTest).DeviceName) == GlobalCollection.PrimaryDisplayName)
                    GlobalCollection.CanvasSize = pbTest.Size;
            }
            catch (Exception ex)
            {
                Libraries.Logging.Log.Addline("pbTest_SizeChanged error: " + ex.ToString());
            }
            // When the greyscale panel is visible, the control is repainted after every size
            // change.
            if (pnlGreyScale.Visible)
                pbTest.Invalidate();
        }

        void GlobalCollection_PrimaryCanvasChanged()
        {
            // Uses the same primary-display test as mySizeChanged, but without a try/catch around
            // it.
            if (Libraries.StaticMethods.FixDisplayName(Screen.FromControl(pbTest).DeviceName) == GlobalCollection.PrimaryDisplayName)
                GlobalCollection.CanvasSize = pbTest.Size;
        }

        private void frmSpectrum_FormClosed(object sender, FormClosedEventArgs e)
        {
            // RunInteractionThread is cleared before Application.Exit shuts down the message
            // loops.
            RunInteractionThread = false;
            Application.Exit();
        }

        private void frmSpectrum_Load(object sender, EventArgs e)
        {
            Libraries.Logging.Log.Addline("frmSpectrum_Load");
            // As under .NET, Load runs once: Mono raises it again each time the window is made.
            this.Load -= new System.EventHandler(this.frmSpectrum_Load);
            // These subscriptions are made after the handler is detached, so they are added only
            // once even if Load were raised again.
            GlobalCollection.PrimaryCanvasChanged += new GlobalCollection.voidDelegate(GlobalCollection_PrimaryCanvasChanged);
            GlobalCollection.ImageChanged += new GlobalCollection.voidDelegate(GlobalCollection_ImageChanged);
            try
            {
                tsbIconSize.Image = Images.Properties.Resources.setup;

                tsbVALineSpacing.Image = Images.Properties.Resources.full;

                tsbContrastLineSpacing.Image = Properties.Resources.contrast;
            }
            catch
            {
            }

            Libraries.Logging.Log.Addline("Starting Thread: InteractionDelay");
            // Each worker thread is a foreground thread because IsBackground is left unset.
            Thread SessionMonitorDelay = new Thread(InteractionDelay);
            SessionMonitorDelay.Name = "Spectrum Interaction Monitor Thread";
            SessionMonitorDelay.Start();

            Libraries.Logging.Log.Addline("Starting Thread: CheckupOnExpiryDate");
            Thread expiryCheckup = new Thread(CheckupOnExpiryDate);
            expiryCheckup.Name = "Thread to Ensure Spectrum Does not Run past Expiry Date";
            expiryCheckup.Start();

            Libraries.Logging.Log.Addline("UpdateTooltips");
            UpdateTooltips();
            pnlGreyScale.Paint += new PaintEventHandler(pnlGreyScale_Paint);

            Libraries.Logging.Log.Addline("Starting Thread: MonitorMouse");
            Thread cursorHideThread = new Thread(MonitorMouse);
            cursorHideThread.Name = "Mouse Idle Monitor Thread";
            cursorHideThread.Start();

            // remote init
            Libraries.Logging.Log.Addline("Remote Init");
            // The list is cleared before its single entry is added, so repeated initialisation
            // cannot duplicate the entry.
            RepeatDisabled.Clear();
            RepeatDisabled.Add("N80401C\r");
            IxvoRixWindow.Init();
            if (GlobalCollection.myRemote != null)
            {
                GlobalCollection.myRemote.RemoteButtonPressed += new RemoteHID.RemoteHID.RemoteButtonPressedDelegate(myRemote_RemoteButtonPressed);
                // If the dispensing assistant's control cannot be reached, the exception is
                // swallowed and only the main window's handler stays attached.
                try
                {
                    GlobalCollection.myRemote.RemoteButtonPressed += new RemoteHID.RemoteHID.RemoteButtonPressedDelegate(DispensingAssistant.scrLensRecommendation1.RemoteButtonPressed);
                }
                catch
                {
                }

                CursorSpeed = GlobalCollection.CurUserProfile.RemoteMoveSpeed;
                // A stored remote speed of 0 is replaced by 20.
                if (CursorSpeed == 0)
                    CursorSpeed = 20;
            }

            Libraries.Logging.Log.Addline("Starting Thread: SleepDetect");
            Thread SleepWatcher = new Thread(SleepDetection);
            SleepWatcher.Name = "Sleep Detection Thread";
            SleepWatcher.Start();

            // Window placement across displays happens before the start cursor is set and before
            // the start sequence or first menu is opened.
            InitClonedDisplay();
            
            Libraries.Logging.Log.Addline("Starting Thread: DailyFunctionsWait");
            Thread DailyFunctions = new Thread(DailyFunctionsWait);
            DailyFunctions.Name = "Daily Functions Thread";
            DailyFunctions.Start();

            Libraries.Logging.Log.Addline("frmSpectrum_Load::SetStartCursor");
            // The start sequence is opened after the cursor is set, so the first screen already
            // uses the user's cursor.
            SetStartCursor();

            Libraries.Logging.Log.Addline("frmSpectrum_Load::AutoStartSequence");
            // AutoStartSequence either starts a sequence thread or opens the first menu.
            AutoStartSequence();

            Screensaver.ImageUpdated += new Screensaver.VoidDelegate(Screensaver_ImageUpdated);
            StartScreenSaverThread();

            Libraries.Logging.Log.Addline("frmSpectrum_Load::ContrastGlyphButton");
            // The glyph button uses the same click handler as the test buttons.
            ContrastGlyphButton = new ToolStripButton("Glyph", DBUpgradeData2.Properties.Resources.glyph, new EventHandler(btnTest_Click));
            ContrastGlyphButton.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            ContrastGlyphButton.TextAlign = ContentAlignment.BottomCenter;
            ContrastGlyphButton.TextImageRelation = TextImageRelation.ImageAboveText;
            ContrastGlyphButton.ToolTipText = "Spectrum Glyphs";
            ContrastGlyphButton.AutoToolTip = false;
            // AccessibleName together with Tag is how UpdateButtonSelChecked looks up a button's
            // test.
            ContrastGlyphButton.AccessibleName = "Contrast Glyph";
            ContrastGlyphButton.AutoToolTip = false;

            // Both players share one handler, so a folder added in either player is opened in
            // both.
            vidPlayerPatient.VideosAdded += new Controls.ucVideo.StringDelegate(vidPlayer_VideosAdded);
            vidPlayerPractitioner.VideosAdded += new Controls.ucVideo.StringDelegate(vidPlayer_VideosAdded);
            Libraries.Logging.Log.Addline("EOB: frmSpectrum_Load");
        }

        public void InitClonedDisplay()
        {
            // With a single screen the window stays where it is and no clone settings are read.
            if (Screen.AllScreens.Length == 1)
            {
                Libraries.Logging.Log.Addline("Only one display detected - not checking clone\\primary locatations");
                return;
            }
            Libraries.Logging.Log.Addline("Checking Cloned Display Last Settings");
            // These machine-wide settings are read under the "-1" key rather than under a user ID,
            // and each is compared with the string "1".
            if ((string)Libraries.SpectrumSettings.Settings["-1", "MainwindowOnPrimary"].Data == "1")
            {
                Libraries.Logging.Log.Addline("Main Window Jumping to " + GlobalCollection.PrimaryDisplayName);
                Libraries.StaticMethods.JumpToDisplay(this, GlobalCollection.PrimaryDisplayName);
            }
            else if ((string)Libraries.SpectrumSettings.Settings["-1", "ClonedVisible"].Data == "1" && GlobalCollection.PrimaryDisplayName == Libraries.StaticMethods.FixDisplayName(Screen.FromControl(this).DeviceName))
            {
                // This branch runs only when MainwindowOnPrimary is not "1", clones are visible
                // and the window currently sits on the primary display.
                Libraries.Logging.Log.Addline("main Window Jumping away from primary display: " + GlobalCollection.PrimaryDisplayName);
                Libraries.StaticMethods.JumpAwayFromDisplay(this, GlobalCollection.PrimaryDisplayName);
            }


            // Worked example: with ClonedVisible "1" and the dual view hidden, the clone window is
            // toggled on. With ClonedVisible "0", the main window is moved to the primary display,
            // even if the first branch already moved it there.
            if ((string)Libraries.SpectrumSettings.Settings["-1", "ClonedVisible"].Data == "1" && !DualDisplayView.Visible)
            {
                ToggleClonedWindow();
            }
            else
                Libraries.StaticMethods.JumpToDisplay(this, GlobalCollection.PrimaryDisplayName);
            
        }

        void vidPlayer_VideosAdded(string str)
        {
            // Opens the folder in both players.
            vidPlayerPatient.OpenFolder(str);
            vidPlayerPractitioner.OpenFolder(str);
        }

        void Screensaver_ImageUpdated()
        {
            pbTest.Invalidate();
        }

        public void StartScreenSaverThread()
        {
            Thread ScreensaverCheck = new Thread(ScreensaverThread);
            ScreensaverCheck.Name = "Screensaver Thread";
            ScreensaverCheck.Start();
        }

        private void ScreensaverThread()
        {
            // ScreensaverRunning is a shared flag that makes a second call return at once instead
            // of starting a second polling loop.
            if (GlobalCollection.ScreensaverRunning)
                return;
            GlobalCollection.ScreensaverRunning = true;
            while (RunInternalThreads)
            {
                if (!GlobalCollection.ScreensaverEnabled)
                {
                    Thread.Sleep(1000);
                    continue;
                }
                // ScreensaverDelayInSeconds decides the unit of ScreensaverDelay. For example, a
                // delay of 5 means 5 seconds when the flag is set and 5 minutes when it is clear.
                if (GlobalCollection.ScreensaverDelayInSeconds)
                {
                    // The screensaver starts only when it is not already active and no slide show
                    // is running, and the toolbars are hidden with it.
                    if (DateTime.Now - LastInputActivity >= TimeSpan.FromSeconds(GlobalCollection.ScreensaverDelay))
                        if (Screensaver.Active == false && SlideRunning == false)
                        {
                            Screensaver.ShowScreenSaver();
                            ShowHideToolbars(false);
                        }
                }
                else
                {
                    // Same test as above, with the delay measured in minutes.
                    if (DateTime.Now - LastInputActivity >= TimeSpan.FromMinutes(GlobalCollection.ScreensaverDelay))
                        if (Screensaver.Active == false && SlideRunning == false)
                        {
                            Screensaver.ShowScreenSaver();
                            ShowHideToolbars(false);
                        }
                }
                // Polls once a second, so the screensaver can start up to about a second after the
                // delay has passed.
                Thread.Sleep(1000);

            }
            GlobalCollection.ScreensaverRunning = false;
        }

        private void AutoStartSequence()
        {
            //start sequence
            try
            {
                Libraries.SettingsCollection tmpSetting = Libraries.SpectrumSettings.Settings;
                int cUID = GlobalCollection.CurUserProfile.UserID;
                string SequenceToStart = (string)tmpSetting[cUID.ToString(), "SequenceOnStart"].Data;
                // A missing setting (null) or "None" skips the sequence search and goes straight
                // to opening the first menu.
                if (SequenceToStart != null && SequenceToStart != "None")
                {
                    // If AskStopCurrentSequence returns false, no sequence is started and the
                    // first menu is opened instead.
                    if (AskStopCurrentSequence())
                    {

                        int y = 0;
                        // y counts positions in GlobalCollection.Sequences, so curSeqPos holds the
                        // index of the first sequence with a matching name.
                        foreach (GlobalCollection.Sequence s in GlobalCollection.Sequences)
                        {
                            if (s.SequenceName == SequenceToStart)
                            {
                                GlobalCollection.curSeqPos = y;
                                SequenceThread = new Thread(StartSequence);
                                SequenceThread.Name = "Sequence Run Thread";
                                SequenceThread.Start();
                                // Returning here skips the ButtonClicked call below. That call
                                // runs when no sequence matches, when the user declines, or after
                                // an exception.
                                return;
                            }
                            y++;
                        }
                    }
                }
            }
            catch
            {
            }
            //opening this way does not trigger saves because it sets more than the test.
            ButtonClicked(Menus[Level1Selected]);
        }

        private void GlobalCollection_ImageChanged()
        {
            pbTest.Invalidate();
        }
#endregion

        #region Protected methods

        private void SleepDetection()
        {

            // Detects time jumps: each pass should find about one minute elapsed since LastRun.
            DateTime LastRun = DateTime.Now;

            while (RunInternalThreads)
            {
                Thread.Sleep(TimeSpan.FromMinutes(1));
                TimeSpan Delta = DateTime.Now - LastRun;
                // A gap of over an hour between passes means the thread was not scheduled for that
                // long, as happens when the machine sleeps. For example, asleep from 22:00 to
                // 07:00 gives a gap of about 9 hours.
                if (Delta > TimeSpan.FromHours(1))
                {
                    Libraries.Logging.Log.Addline("==SleepDetection::Sleep Detected. Time is " + DateTime.Now.ToString(CultureInfo.InvariantCulture) + ", last time seen was " + LastRun.ToString(CultureInfo.InvariantCulture));
                    // The wake time is stored with the invariant culture and saved at once, where
                    // DailyFunctionsWait picks it up.
                    Libraries.SpectrumSettings.Settings["-1", "LastSleepDetected"].Data = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                    Libraries.SpectrumSettings.Settings["-1", "LastSleepDetected"].Save();
                }
                LastRun = DateTime.Now;
            }
        }

        private void DailyFunctionsWait()
        {
            DateTime LastRun = DateTime.Now;
            // DateTime.MinValue means that no sleep is known until a LastSleepDetected value
            // parses.
            DateTime LastSleep = DateTime.MinValue;
            if (Libraries.SpectrumSettings.Settings["-1", "LastDailyRun"].Data != null)
            {
                try
                {
                    // LastDailyRun is parsed with the invariant culture, matching how it is
                    // written. If parsing fails, LastRun stays at the current time.
                    LastRun = DateTime.Parse((string)Libraries.SpectrumSettings.Settings["-1", "LastDailyRun"].Data, CultureInfo.InvariantCulture.DateTimeFormat);
                }
                catch (Exception ex)
                {
                    Libraries.Logging.Log.Addline("==DailyFunctionsWait::ERROR:: Could not convert LastDailyRun [" + Libraries.SpectrumSettings.Settings["-1", "LastDailyRun"].Data + "] to a valid datetime: " + ex.Message);
                }
            }
            // Only the hour of this value (23) is used.
            DateTime ActivateAt = DateTime.Parse("23:00:00");

            Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Started- Current Time = " + DateTime.Now.ToString() + ", LastRun = " + LastRun.ToString() + ", ActivateAt = " + ActivateAt.ToString());

            while (RunInternalThreads)
            {
                Thread.Sleep(TimeSpan.FromMinutes(1));
                try
                {
                    // The setting is read again every minute so that a sleep recorded by
                    // SleepDetection is seen. A parse failure keeps the previous value.
                    if (Libraries.SpectrumSettings.Settings["-1", "LastSleepDetected"].Data != null)
                        LastSleep = DateTime.Parse(Libraries.SpectrumSettings.Settings["-1", "LastSleepDetected"].Data.ToString());
                }
                catch
                {
                }

                // Activation is considered only when the session has run over 12 hours or the last
                // daily run is over 24 hours old.
                if (DateTime.Now - GlobalCollection.SessionStartTime > TimeSpan.FromHours(12) || DateTime.Now - LastRun > TimeSpan.FromHours(24))
                {
                    // The run is also triggered when a sleep was detected within the last 5
                    // minutes.
                    if (DateTime.Now - LastSleep < TimeSpan.FromMinutes(5))
                    {
                        ActivateDailyFunctions = true;
                        Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Post-Sleep Activation placeholder triggered @ " + DateTime.Now.ToString());
                    }
                    // Triggered during the 23:00 hour, or when there has been no input for over an
                    // hour.
                    if (DateTime.Now.Hour == ActivateAt.Hour)
                        ActivateDailyFunctions = true;
                    // More than an hour without input also triggers the run.
                    if (DateTime.Now - LastInputActivity > TimeSpan.FromHours(1))
                        ActivateDailyFunctions = true;
                }

                // ActivateDailyFunctions is a field, so once set it stays set across loop passes
                // until the run completes.
                if (ActivateDailyFunctions)
                {
                    // Hours 9 through 17 abort the run. For example, a flag set at 12:30 is logged
                    // and skipped each minute until the 18:00 pass.
                    if (DateTime.Now.Hour > 8 && DateTime.Now.Hour < 18) // office hours
                    {
                        Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Dailyfunctions activation office hour abort @ " + DateTime.Now.ToString());
                        continue;
                    }
                    Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Dailyfunctions activation @ " + DateTime.Now.ToString());
                    string SoftwareKey = "SOFTWARE_KEY_PLACEHOLDER";

                    try
                    {
                        Libraries.StaticMethods.AuthService.UpdateVersionNumber(SoftwareKey, GlobalCollection.MachineID, Libraries.StaticMethods.VersionNumber);
                        Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Updated Version\\LastLogin");
                    }
                    catch (Exception ex)
                    {
                        Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Error while updating version\\lastlogin: " + ex.ToString());
                    }

                    //upload usage data
                    Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Uploading UsageData");
                    Libraries.UsageTracking.UploadData(GlobalCollection.EmailAddress, GlobalCollection.MachineID);

                    //check for updates
                    Libraries.Logging.Log.Addline("==DailyFunctionsWait:: CheckForUpdates");
                    CheckForUpdates();

                    // The completion time is saved with the invariant culture so that the parse at
                    // start-up can read it back.
                    Libraries.SpectrumSettings.Settings["-1", "LastDailyRun"].Data = DateTime.Now.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
                    Libraries.SpectrumSettings.Settings["-1", "LastDailyRun"].Save();
                    LastRun = DateTime.Now;
                    ActivateDailyFunctions = false;

                    Libraries.Logging.Log.Addline("==DailyFunctionsWait:: Restarting App");
                    // After a completed run the app restarts, and this thread returns instead of
                    // looping again.
                    Libraries.StaticMethods.RestartApp();
                    Libraries.Logging.Log.Addline("==DailyFunctionsWait:: exiting");
                    return; // do not accept new value until restarting app - "should" not get here if progress updates
                }

                Libraries.Logging.Log.Addline("==DailyFunctionsWait:: End of loop");
            }

        }

        private void LogOut()
        {
            string userName = GlobalCollection.CurUserProfile.UserName;
            // The logout is recorded as a click on "#home" with -1 as the first identifying value.
            string controlAccessiblity = "#home";
            Libraries.UsageTracking.RegisterClick(userName, new object[] { -1, controlAccessiblity }, "Welcome Screen: " + controlAccessiblity);

            this.Hide();
            if (DualDisplayView.Visible)
            {
                Libraries.Logging.Log.Addline("Hiding cloned window on logout");
                DualDisplayView.Hide();
            }
            frmParent.Refresh();
            frmParent.Show();
            // As after L: Mono leaves the parent disabled once the hidden dialog has ended.
            frmParent.Enabled = true;
        }

        void CheckForUpdates() //this version checks by hash as well
        {
            // The Updates folder is created if missing, so GetFiles below always has a folder to
            // list.
            string UpdateFolder = System.Windows.Forms.Application.StartupPath + "\\Updates";
            if (Directory.Exists(UpdateFolder) == false)
                Directory.CreateDirectory(UpdateFolder);

            string Update = "";//update commit to \program\updates, then names the .exe as "SpectrumVersion.exe.update"
            // files are installed to \program\
            bool update = false;
            foreach (string file in Directory.GetFiles(UpdateFolder))
            {
                FileInfo TargetUpdate = new FileInfo(file);
                // Worked example: Updates\Spectrum.exe.update is compared with Spectrum.exe in the
                // startup folder. Replace strips every ".update" occurrence from the name.
                string File1 = System.Windows.Forms.Application.StartupPath + "\\" + TargetUpdate.Name.Replace(".update", "");
                string Hash = Libraries.StaticMethods.GetFileHash(file);
                string Hash2 = "";
                if (File.Exists(File1))
                {
                    Hash2 = Libraries.StaticMethods.GetFileHash(File1);
                    // An update is needed when the installed file is missing or its hash differs
                    // from the staged file's hash.
                    if (Hash2 != Hash)
                        update = true;
                }
                else
                    update = true;
                // The scan stops at the first file that needs updating, and that one file is
                // enough to trigger a restart.
                if (update)
                {
                    break;
                }
            }
            if (update)
                Libraries.StaticMethods.RestartApp();
        }

        private void MonitorMouse()
        {
            // Polls every 100 ms. Hiding happens only when hiding is enabled, the pointer is not
            // already hidden and the profile timeout is positive.
            while (RunInternalThreads)
            {
                if (DisableMouseHide == false && MouseHidden == false)
                {
                    // A timeout of 0 or less turns idle hiding off.
                    if (GlobalCollection.CurUserProfile.MouseIdleTimout > 0)
                        if (DateTime.Now - LastMouseActivity >= TimeSpan.FromSeconds(GlobalCollection.CurUserProfile.MouseIdleTimout))
                        {
                            // The cursor is changed on the UI thread, through Invoke when called
                            // from this worker thread.
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new VoidDelegate(HideCursor));
                            }
                            else
                                HideCursor();
                        }
                }
                Thread.Sleep(100);
            }
        }

        private void HideCursor()
        {
            try
            {
                // A blank cursor on the window (Cursors\Blank.cur, read as the other cursor files
                // are: Mono makes no cursor of a bitmap's icon handle, and keeps Cursor.Current
                // over every window until it is set again) makes the pointer invisible. The last
                // position is stored so that later movement can be measured from it.
                this.Cursor = new Cursor(System.Windows.Forms.Application.StartupPath + @"\Cursors\Blank.cur");
                // MouseHidden stops MonitorMouse from calling again. If Blank.cur cannot be
                // loaded, the exception is swallowed, the flag stays false and hiding is retried
                // on the next poll.
                MouseHidden = true;
                HideFromMouseX = LastMouseX;
                HideFromMouseY = LastMouseY;
                GlobalCollection.ImageUpdated();
            }
            catch
            {
            }
        }
        
        #endregion
        
        #endregion


    }
}
