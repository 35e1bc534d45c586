/*
 * Turns remote-control input codes and a few form events into actions on the test display.
 * ControlInput maps each received code string to an action name and passes it to PerformAction.
 * PerformAction either loads a stored sequence item, steers the VA tool or image rotation, sets
 * the flags a running sequence polls, or looks a test up by description and opens it through
 * LoadTestHierarchy. Tests are opened by clicking each menu level from the top down to the target,
 * with UpdateImageBlocked and SeqImgPause held while the intermediate levels are clicked. Status
 * text is shown by a background thread that hides the label once a shared start time plus duration
 * has passed, and window state changes carry the dual display window along through the
 * RestoredClone flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Media;
using Spectrum.Controls;

namespace Spectrum
{
    public partial class frmSpectrum : Form
    {
        /// <summary>
        /// Delegate types for marshalling calls onto the UI thread with Invoke. SetTextDelegate and
        /// SetlblVisible are the ones the label code below passes to Invoke, and
        /// ToolStripButtonCheckDelegate matches SetToolStripItemCheckInvoked's signature.
        /// </summary>
        public delegate void MessageBoxDelegate();
        private delegate void ToolStripButtonCheckDelegate(ToolStripButton tsb, bool Value);
        private delegate void TextDelegate(string Text);
        private delegate int LoadButtonsDelegate(GlobalCollection.TestButton[] List, ref ToolStrip tsDest, bool EndWithSeperator, bool LoadNonTestButtons, bool LoadContrastButtons);
        private delegate void SetTextDelegate(string Text);
        private delegate void SetlblVisible(bool State);
        /// <summary>
        /// Bit flags whose values follow the Win32 mouse input flags, so they can be OR-ed
        /// together; for example LEFTDOWN | LEFTUP gives 0x6.
        /// </summary>
        [Flags]
        public enum MouseEventFlags
        {
            LEFTDOWN = 0x00000002,
            LEFTUP = 0x00000004,
            MIDDLEDOWN = 0x00000020,
            MIDDLEUP = 0x00000040,
            MOVE = 0x00000001,
            ABSOLUTE = 0x00008000,
            RIGHTDOWN = 0x00000008,
            RIGHTUP = 0x00000010
        }

        #region ControlInput handling

        /// <summary>
        /// When the system detects an input control it sends the code to here to be dealt with
        /// </summary>
        /// <param name="Code">Control Input Code</param>
        private void ControlInput(string Code)
        {
            // Any exception from the whole dispatch, including those thrown by PerformAction's
            // callees, ends here and is shown only when ShowErrs is set, otherwise it is silently
            // dropped.
            try
            {
                // Input arriving while the form is hidden is discarded before anything is
                // recorded, so neither LastInputActivity nor LastRemoteInput changes.
                if (!this.Visible)
                    return;
                this.LastInputActivity = DateTime.Now;

                // Display time in milliseconds for the short labels that confirm a VA or fan mode
                // change.
                int ShowTime = 2000;
                if (ShowRemoteCode)
                    MessageBox.Show("Button Pressed" + Code);

                this.LastRemoteInput = Code;

                // Codes are matched as exact strings including the trailing carriage return; only
                // one UP code is also accepted without it, so both forms of that code reach the
                // same action.
                switch (Code)
                {
                    case "N8040A4\r":
                        {
                            PerformAction("Visual Acuity testing", true);
                            break;
                        }
                    case "N8040FF":
                        {
                            PerformAction("UP", false);
                            break;
                        }

                    case "N804000\r":
                        {
                            PerformAction("UP", false);
                            break;
                        }

                    case "N8040FF\r":
                        {
                            PerformAction("UP", false);
                            break;
                        }

                    case "N8040A0\r":
                        {
                            PerformAction("LEFT", false);
                            break;
                        }
                    case "N804004\r":
                        {
                            PerformAction("RIGHT", false);
                            break;
                        }
                    case "N8040A8\r":
                        {
                            PerformAction("DOWN", false);
                            break;
                        }

                    // VARAND has a double meaning, and the label is chosen after PerformAction
                    // runs so it shows the rotate increment it has just cycled to when not in VA
                    // mode.
                    case "N80400C\r":
                        {
                            PerformAction("VARAND", false);
                            if (GlobalCollection.CurUserProfile.ShowRemoteInfo)
                            {
                                if (VAMode)
                                    ShowTextLabel("VA Randomize", ShowTime);
                                else
                                    ShowTextLabel("Rotate Speed: " + this.remoteincrement + "°", ShowTime);
                            }
                            break;
                        }

                    // These toggle cases show their label before acting, whereas the cases passing
                    // true to PerformAction let it show the action name itself when ShowRemoteInfo
                    // is on.
                    case "N8040EC\r":
                        {
                            if (GlobalCollection.CurUserProfile.ShowRemoteInfo)
                                ShowTextLabel("VA Row", ShowTime);
                            PerformAction("ToggleVARow", false);
                            break;
                        }

                    case "N80406C\r":
                        {
                            if (GlobalCollection.CurUserProfile.ShowRemoteInfo)
                                ShowTextLabel("VA Column", ShowTime);
                            PerformAction("ToggleVAColumn", false);
                            break;
                        }

                    case "N80409C\r":
                        {
                            if (GlobalCollection.CurUserProfile.ShowRemoteInfo)
                                ShowTextLabel("VA Single Letter", ShowTime);
                            PerformAction("ToggleVASingle", false);
                            break;
                        }

                    case "N804040\r":
                        {
                            if (GlobalCollection.CurUserProfile.ShowRemoteInfo)
                                ShowTextLabel("VA RG Mask", ShowTime);
                            PerformAction("ToggleVADuo", false);
                            break;
                        }

                    case "N80404C\r":
                        {
                            PerformAction("Duochrome Special", true);
                            break;
                        }

                    case "N80408C\r":
                        {
                            PerformAction("HIC Row of Letters", true);
                            break;
                        }

                    case "N80402C\r":
                        {
                            if (GlobalCollection.CurUserProfile.ShowRemoteInfo)
                                ShowTextLabel("Astigmatic Fan", ShowTime);
                            // The label says "Astigmatic Fan" but the action sent is the test
                            // whose description is "10 Deg", looked up through
                            // TranslateActionToTest's default branch.
                            PerformAction("10 Deg", false);
                            break;
                        }

                    case "N804080\r":
                        {
                            PerformAction("X-Cyl Dots Single", true);
                            break;
                        }

                    case "N8040E4\r":
                        {
                            PerformAction("4 Dot Supression Test Black", true);
                            break;
                        }

                    case "N804064\r":
                        {
                            PerformAction("Associated Phoria with black background", true);
                            break;
                        }

                    case "N804094\r":
                        {
                            PerformAction("Stereopsis Dots Threshold Test", true);
                            break;
                        }

                    case "N804060\r":
                        {
                            PerformAction("Letter Contrast Screener", true);
                            break;
                        }

                    case "N804044\r":
                        {
                            PerformAction("Balancing techniques", true);
                            break;
                        }

                    case "N804084\r":
                        {
                            PerformAction("Astigmatism tests", true);
                            break;
                        }

                    case "N804024\r":
                        {
                            PerformAction("Binocular vision testing", true);
                            break;
                        }

                    // This code is recognised, so it is not logged as unknown, but it triggers no
                    // action; the image update after the switch still runs.
                    case "N804020\r":
                        {
                            break;
                        }
                    case "N8040E8\r":
                        {
                            PerformAction("Patient fixation targets and slideshows", true);
                            break;
                        }

                    case "N804068\r":
                        {
                            PerformAction("Patient information centre", true);
                            break;
                        }
                    case "N804098\r":
                        {
                            PerformAction("Additional Specialised tests", true);
                            break;
                        }

                    case "N804090\r":
                        {
                            // Dispensing is opened directly rather than through PerformAction, so
                            // no description label is shown for it.
                            ShowDispensing();
                            break;
                        }

                    case "N804048\r":
                        {
                            // The four user buttons read a per-user setting keyed by the profile's
                            // UserID and prefix it with "FromSeq:". If the setting's Data is empty
                            // the result is exactly "FromSeq:", which PerformAction ignores.
                            PerformAction("FromSeq:" + Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RemoteUserButton1"].Data, false);
                            break;
                        }

                    case "N804088\r":
                        {
                            PerformAction("FromSeq:" + Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RemoteUserButton2"].Data, false);
                            break;
                        }
                    case "N804028\r":
                        {
                            PerformAction("FromSeq:" + Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RemoteUserButton3"].Data, false);
                            break;
                        }
                    case "N804008\r":
                        {
                            PerformAction("FromSeq:" + Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RemoteUserButton4"].Data, false);
                            break;
                        }

                    default:
                        {
                            // Unknown codes are wrapped in ] and [ in the log so stray whitespace
                            // or control characters around them stay visible.
                            if (LogObject) Libraries.Logging.Log.Addline("(_) Unknown RemoteCode: ]" + Code + "[");
                            break;
                        }
                }


                // Runs after every handled, ignored or unknown code, but not when an exception has
                // jumped to the catch block.
                GlobalCollection.ImageUpdated();
            }
            catch (Exception ex)
            {
                if (ShowErrs)
                    MessageBox.Show("ControlInput Err:\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Takes the sequence item passed and loads up the test
        /// </summary>
        /// <param name="curSequenceItem"></param>
        private void LoadTestFromSequenceItem(GlobalCollection.SequenceItem curSequenceItem)
        {
            // SeqPosLock and SeqProceed are set before anything else so a running sequence neither
            // moves on nor takes its position while the item loads; SeqPosLock is released only
            // after the final image update and pause.
            this.SeqPosLock = true;
            this.SeqProceed = false;
            this.UpdateImageBlocked = true;

            // Clearing the image first stops the previous test from showing while the new menu
            // path is clicked through.
            pbTest.Image = null;

           
                // VA items carry their path in TestName as three '|' separated parts. The first
                // part loses its first four characters, so "VA: A|B|C" clicks second level "A",
                // third level "B" and fourth level "C". Fewer than three parts throws an
                // IndexOutOfRangeException.
                if (curSequenceItem.TestName.IndexOf("VA:") != -1)
                {
                    pbTest.BackColor = Color.White;
                    // SkipDefaultSmallestLineApply stays true while the levels are clicked, and
                    // the parsed ExtraOption sets DefautSmallestLinePos. "none" or any non-numeric
                    // ExtraOption leaves the previous position in place; for example "5" sets it
                    // to 5.
                    SkipDefaultSmallestLineApply = true;
                    if (curSequenceItem.ExtraOption != "none")
                    {
                        int LinePosition = 0;
                        if (int.TryParse(curSequenceItem.ExtraOption, out LinePosition))
                        {
                            VATool.DefautSmallestLinePos = LinePosition;
                        }
                    }
                    String[] VATestStructure = curSequenceItem.TestName.Split('|');
                    // The VA tool is paused through the top, second and third level clicks and
                    // resumed just before the fourth-level click that selects the chart mode.
                    VATool.Pause = true;

                    // The VA branch always starts from the first top-level menu entry instead of
                    // computing a path as the other branch does.
                    ButtonClicked(Menus[0]); // Assume everything must be done from VA:
                    Thread.Sleep(50);
                    ButtonClicked(GlobalCollection.GetTest("SecondLevel", VATestStructure[0].Substring(4)));
                    Thread.Sleep(50);
                    ButtonClicked(GlobalCollection.GetTest("ThirdLevel", VATestStructure[1]));
                    Thread.Sleep(50);

                    VATool.Pause = false;

                    ButtonClicked(GlobalCollection.GetTest("FourthLevel", VATestStructure[2]));

                    SkipDefaultSmallestLineApply = false;
                }
                else
                {
                    // A returned button with a null Name means the table and ID matched no test;
                    // then nothing is clicked and only the flag reset and image update at the end
                    // run.
                    GlobalCollection.TestButton seqtb = GlobalCollection.GetTest(curSequenceItem.TestTable, curSequenceItem.TestID);
                    if (seqtb.Name != null)
                    {
                        pbTest.BackColor = Color.FromName(seqtb.BackColor);

                        // Only the exact ExtraOption "Stretch" stretches the image; every other
                        // value, including "none", uses Zoom. Both the form's override and the
                        // shared GlobalCollection setting are set so they agree.
                        if (curSequenceItem.ExtraOption == "Stretch")
                        {
                            this.OverrideSizeMode = PictureBoxSizeMode.StretchImage;
                            GlobalCollection.SizeMode = PictureBoxSizeMode.StretchImage;
                        }
                        else
                        {
                            this.OverrideSizeMode = PictureBoxSizeMode.Zoom;
                            GlobalCollection.SizeMode = PictureBoxSizeMode.Zoom;
                        }
                        // CalPath supplies the indices GetTest uses to find this test's ancestor
                        // at each menu level.
                        int[] Path = seqtb.CalPath();



                        // SeqImgPause is held during the ancestor clicks and cleared just before
                        // the click on the item's own level, whichever level that is, so only that
                        // final click runs with it clear.
                        SeqImgPause = true;
                        if (curSequenceItem.TestTable == "TopLevelMenu")
                        {
                            SeqImgPause = false;
                            ButtonClicked(GlobalCollection.GetTest(Path, "TopLevelMenu"));
                        }
                        else
                        {
                            ButtonClicked(GlobalCollection.GetTest(Path, "TopLevelMenu"));
                            Thread.Sleep(50);
                            if (curSequenceItem.TestTable == "SecondLevel")
                            {
                                SeqImgPause = false;
                                ButtonClicked(GlobalCollection.GetTest(Path, "SecondLevel"));
                            }
                            else
                            {
                                ButtonClicked(GlobalCollection.GetTest(Path, "SecondLevel"));
                                Thread.Sleep(50);
                                if (curSequenceItem.TestTable == "ThirdLevel")
                                {
                                    SeqImgPause = false;
                                    ButtonClicked(GlobalCollection.GetTest(Path, "ThirdLevel"));
                                }
                                else
                                {
                                    ButtonClicked(GlobalCollection.GetTest(Path, "ThirdLevel"));
                                    Thread.Sleep(50);
                                    SeqImgPause = false;
                                    ButtonClicked(GlobalCollection.GetTest(Path, "FourthLevel"));
                                }
                            }
                        }
                    }
                }
                // The image is refreshed once here, after all levels are clicked, and the 100 ms
                // pause comes before SeqPosLock is released to the sequence.
                this.UpdateImageBlocked = false;
                UpdateImage();
                Thread.Sleep(100);
                this.SeqPosLock = false;
            
        }

        /// <summary>
        /// Wraps the shared sequence position: any value at or past the number of sequences becomes
        /// 0, so with three sequences incrementing from 2 gives 0 rather than 3.
        /// </summary>
        private int curSeqIndex
        {
            get
            {
                return GlobalCollection.curSeqPos;
            }
            set
            {
                if (value >= GlobalCollection.Sequences.Length)
                    GlobalCollection.curSeqPos = 0;
                else
                    GlobalCollection.curSeqPos = value;
            }
        }

        /// <summary>
        /// Maps remote action names to test buttons. The Row, Column and Single toggles return the
        /// "Full" test when the VA tool is already in that display mode, so pressing the same
        /// toggle twice goes back to the full chart. ToggleVADuo always returns "Duoch". Any other
        /// name is looked up by test description.
        /// </summary>
        private GlobalCollection.TestButton TranslateActionToTest(string Action)
        {
            
                switch (Action)
                {
                    case "ToggleVARow":
                        if (VATool.DisplayMode != "Row")
                            return GlobalCollection.GetTest("Row");
                        else
                            return GlobalCollection.GetTest("Full");
                    case "ToggleVAColumn":
                        if (VATool.DisplayMode != "Column")
                            return GlobalCollection.GetTest("Column");
                        else
                            return GlobalCollection.GetTest("Full");
                    case "ToggleVASingle":
                        if (VATool.DisplayMode != "Single")
                            return GlobalCollection.GetTest("Single");
                        else
                            return GlobalCollection.GetTest("Full");
                    case "ToggleVADuo":
                            return GlobalCollection.GetTest("Duoch");
                    default:
                        return GlobalCollection.GetTestByDesc(Action);
                }
            
        }

        /// <summary>
        /// Tidy test call procedure
        /// </summary>
        /// <param name="tbn"></param>
        private void LoadTestHierarchy(GlobalCollection.TestButton tbn)
        {
            // A null Name marks a failed lookup, so unknown actions leave the display untouched.
            if (tbn.Name == null)
                return;

            // Image updates are blocked while the ancestor menu levels are clicked from the top
            // down, with a 50 ms pause after each.
            this.UpdateImageBlocked = true;

            int[] Path = tbn.CalPath();

            // For levels below the top, the target is clicked once while updates are blocked and
            // again after unblocking, so its second click runs with image updates allowed. A
            // top-level target is unblocked first and clicked once.
            switch (tbn.Level)
            {
                case "TopLevelMenu":
                    {
                        this.UpdateImageBlocked = false;
                        ButtonClicked(tbn);
                        break;
                    }
                case "SecondLevel":
                    {
                        ButtonClicked(GlobalCollection.GetTest(Path, "TopLevelMenu"));
                        Thread.Sleep(50);
                        ButtonClicked(tbn);
                        this.UpdateImageBlocked = false;

                        ButtonClicked(tbn);
                        break;
                    }
                case "ThirdLevel":
                    {
                        ButtonClicked(GlobalCollection.GetTest(Path, "TopLevelMenu"));
                        Thread.Sleep(50);
                        ButtonClicked(GlobalCollection.GetTest(Path, "SecondLevel"));
                        Thread.Sleep(50);
                        ButtonClicked(tbn);
                        this.UpdateImageBlocked = false;

                        ButtonClicked(tbn);
                        break;
                    }
                case "FourthLevel":
                    {
                        ButtonClicked(GlobalCollection.GetTest(Path, "TopLevelMenu"));
                        Thread.Sleep(50);
                        ButtonClicked(GlobalCollection.GetTest(Path, "SecondLevel"));
                        Thread.Sleep(50);
                        ButtonClicked(GlobalCollection.GetTest(Path, "ThirdLevel"));
                        Thread.Sleep(50);
                        ButtonClicked(tbn);
                        this.UpdateImageBlocked = false;

                        ButtonClicked(tbn);
                        break;
                    }
            }
        }

        #endregion

        #region general function implemenets

        /// <summary>
        /// Redraws the custom test since a setting has changed
        /// </summary>
        private void RedrawCustomTest()
        {
            // Only the listed custom tests are redrawn after a setting change; for any other name
            // tpTool is only marked active, without a redraw.
            switch (customTestName)
            {
                case "Duo Test":
                case "FD H Black":
                case "FD V Black":
                case "FD V White":
                case "FD H White":
                case "Aneisokonia":
                case "RG8":
                    this.tpTool.Active = true;
                    tpTool.Redraw();
                    break;
            }
            this.tpTool.Active = true;
        }

        private void pbTest_Click(object sender, EventArgs e)
        {
            // A click while the screensaver is up first hides it, and the same click is still
            // passed on to the active tool.
            if (GlobalCollection.ScreensaverActive)
            {
                Screensaver.HideScreenSaver();
            }

            // VA mode takes precedence over custom mode; when neither is on, the click does
            // nothing beyond hiding the screensaver.
            if (VAMode)
               VATool.Mouse_Click();
            else if (GlobalCollection.CustomMode)
                tpTool.Mouse_Click();
        }

        #endregion

        #region restore/maximise/minimse and writing

        /// <summary>
        /// Minimises the Spectrum and dual display
        /// </summary>
        private void Minimize()
        {
            // Unlike MaximizeWindow, this does not marshal itself onto the UI thread, so callers
            // must already be on it.
            this.WindowState = FormWindowState.Minimized;
            Libraries.Logging.Log.Addline("frmSpectrum minimized");
            if (DualDisplayView.Visible)
            {
                // RestoredClone records that the dual display was minimised along with this form,
                // so the restore handling in WndProc maximises it again.
                this.RestoredClone = true;
                DualDisplayView.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Maximised the spectrum, and Dual Display
        /// </summary>
        private void MaximizeWindow()
        {
            // Calls from other threads are re-issued on the UI thread through Invoke, and the
            // original call returns after the marshalled one has finished.
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(MaximizeWindow));
                return;
            }
            this.WindowState = FormWindowState.Maximized;
            Libraries.Logging.Log.Addline("frmSpectrum Maximized");
            if (DualDisplayView.Visible)
            {
                // Setting RestoredClone here too means a later restore from the taskbar maximises
                // the dual display again.
                this.RestoredClone = true;
                DualDisplayView.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// On restore event from taskbar, prevents going into painting error
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // 0x112 is WM_SYSCOMMAND and 0xF120 is SC_RESTORE; only a restore command that follows
            // a minimise or maximise made while the dual display was visible brings that window
            // back, and the flag is cleared so it happens once.
            if (m.Msg == 0x112) // WM_SYSCOMMAND
            {
                if (m.WParam == new IntPtr(0xF120)) // restore
                {
                    Libraries.Logging.Log.Addline("frmSpectrum restored");
                    if (this.RestoredClone)
                    {
                        this.RestoredClone = false;
                        DualDisplayView.WindowState = FormWindowState.Maximized;
                    }
                }
                // The result is set for every system command, and the message still goes to the
                // base handler afterwards, which carries out the restore or other command itself.
                m.Result = new IntPtr(0);           // don't redraw (making issues in dev-env.)
            }
            base.WndProc(ref m);               // let base do any processing too
        }


        #endregion

        /// <summary>
        /// Has the signature of ToolStripButtonCheckDelegate, so it can be passed to Invoke to
        /// change a button's checked state on the UI thread.
        /// </summary>
        private void SetToolStripItemCheckInvoked(ToolStripButton tsb, bool Value)
        {
            tsb.Checked = Value;
        }

        #region Event handling

        /// <summary>
        /// Shows the description label for the given duration
        /// </summary>
        private void ShowTextLabel(string Text, int _Duration)
        {
            // The start time and duration are shared fields that the label thread polls. A later
            // call while the label is showing resets them, extending the display: text shown at 0
            // ms for 2000 ms and replaced at 1500 ms hides at 3500 ms.
            dtShowCalcFrom = DateTime.Now;
            lblShowDuration = _Duration;

            // Only one label thread runs at a time. When one is already running, only the text is
            // changed, through Invoke if the caller is off the UI thread.
            if (!LabelThreadRunning)
            {
                Thread LabelThread = new Thread(new ParameterizedThreadStart(ShowTextLabelThread));
                LabelThread.Start(Text);
            }
            else
            {
                if (this.InvokeRequired)
                    this.Invoke(new SetTextDelegate(SetTlblTDText), new object[] { Text });
                else
                    SetTlblTDText(Text);
            }
        }

        void SetTlblTDText (string Text)
        {
            lblTextDescription.Text = Text;
        }

        void SetTlblTDVisible(bool State)
        {
            lblTextDescription.Visible = State;
        }

        /// <summary>
        /// The thread entry point receives the text as an object, because ParameterizedThreadStart
        /// passes a single object argument.
        /// </summary>
        void ShowTextLabelThread(Object _Text)
        {
            string Text = (string)_Text;

            LabelThreadRunning = true;
            // On the worker thread every label change goes through Invoke, and the wait loop polls
            // every 50 ms so a renewed start time from ShowTextLabel is picked up.
            if (this.InvokeRequired)
            {
                this.Invoke(new SetTextDelegate(SetTlblTDText), new object[] { Text });
                this.Invoke(new SetlblVisible(SetTlblTDVisible), new object[] { true });

                while (DateTime.Now - dtShowCalcFrom < TimeSpan.FromMilliseconds(lblShowDuration))
                    Thread.Sleep(50);

                this.Invoke(new SetlblVisible(SetTlblTDVisible), new object[] { false });
            }
            else
            {
                // This branch runs only when called on the UI thread, which it then blocks for the
                // whole display duration.
                SetTlblTDText(Text);
                lblTextDescription.Visible = true;

                while (DateTime.Now - dtShowCalcFrom < TimeSpan.FromMilliseconds(lblShowDuration))
                    Thread.Sleep(50);

                lblTextDescription.Visible = false;
            }
            // Clearing the flag lets the next ShowTextLabel call start a new thread rather than
            // only changing the text.
            LabelThreadRunning = false;
        }

        #endregion

        #region Perform Remote Actions

        /// <summary>
        /// Performs the action described in the remote code
        /// </summary>
        /// <param name="Act_Name"></param>
        private void PerformAction(string Act_Name, bool showDescText)
        {
            try
            {
                // The action name itself is shown as the label, and only when the caller asks for
                // it and the user profile enables remote info.
                if (showDescText)
                    if (GlobalCollection.CurUserProfile.ShowRemoteInfo)
                        ShowTextLabel(Act_Name, 2000);

                // Sequence-item actions are recognised by the "FromSeq:" marker anywhere in the
                // name. A bare marker, which is what an empty user-button setting produces, does
                // nothing, and the remainder is handed to the SequenceItem constructor to parse.
                if (Act_Name.IndexOf("FromSeq:") != -1)
                {
                    if (Act_Name == "FromSeq:")
                        return;

                    GlobalCollection.SequenceItem seqToLoad = new GlobalCollection.SequenceItem(Act_Name.Replace("FromSeq:", ""));
                    LoadTestFromSequenceItem(seqToLoad);
                    return;
                }

                switch (Act_Name)
                {
                    case "UP":
                        // Outside VA mode, a test whose ExtraAction contains "scroll" steps to the
                        // next image, and rotation is applied too when allowed; UP passes false
                        // and DOWN passes true as the first argument, each by the current remote
                        // increment. In VA mode the VA tool scrolls by +1 or -1 instead.
                        if (!VAMode)
                        {
                            if (CurrentTest.ExtraAction.IndexOf("scroll") != -1)
                                GoToNextImage(true);
                            if (GlobalCollection.CanRotate)
                                RotateImage(false, this.remoteincrement);
                            else
                                this.NextRotateAngle = 100;
                        }
                        else
                            this.VATool.ScrollAction(1);
                        break;
                    case "DOWN":
                        if (!VAMode)
                        {
                            if (CurrentTest.ExtraAction.IndexOf("scroll") != -1)
                                GoToNextImage(false);
                            if (GlobalCollection.CanRotate)
                                RotateImage(true, this.remoteincrement);
                            else
                                this.NextRotateAngle = 100;
                        }
                        else
                            this.VATool.ScrollAction(-1);
                        break;
                    case "VARAND":
                        if (!VAMode)
                        {
                            // Cycles the rotate step 1, 10, 20 and back to 1; any other current
                            // value also resets to 1, so the cycle recovers from an unexpected
                            // increment.
                            switch (remoteincrement)
                            {
                                case 1:
                                    remoteincrement = 10;
                                    break;
                                case 10:
                                    remoteincrement = 20;
                                    break;
                                default:
                                    remoteincrement = 1;
                                    break;
                            }
                        }
                        else
                        {
                            VATool.RandomizeText();
                            VATool.RedrawVA();
                        }
                        break;
                    case "LEFT":
                        // While a sequence runs, LEFT asks it to step back and RIGHT to move on,
                        // by setting the flags the sequence loop polls; SeqProceed is set in both
                        // cases so the loop wakes up.
                        if (this.SequenceRunning)
                        {
                            this.SeqGoBack = true;
                            this.SeqProceed = true;
                        }
                        else
                        {
                            if (this.VAMode)
                            {
                                // LEFT steps backward through a fixed ring of seven chart type
                                // names and RIGHT steps forward, each wrapping at the ends. A name
                                // outside the ring is left unchanged, but the VA tool is still
                                // marked updated and redrawn.
                                switch (VATool.OptoType)
                                {
                                    case "Spectrum Wide":
                                        VATool.OptoType = "Spectrum C";
                                        break;
                                    case "Spectrum Narrow":
                                        VATool.OptoType = "Spectrum Wide";
                                        break;
                                    case "Spectrum Numbers":
                                        VATool.OptoType = "Spectrum Narrow";
                                        break;
                                    case "Spectrum Symbols":
                                        VATool.OptoType = "Spectrum Numbers";
                                        break;
                                    case "Spectrum Pictures":
                                        VATool.OptoType = "Spectrum Symbols";
                                        break;
                                    case "Spectrum E":
                                        VATool.OptoType = "Spectrum Pictures";
                                        break;
                                    case "Spectrum C":
                                        VATool.OptoType = "Spectrum E";
                                        break;
                                }
                                VATool.Updated = true;
                                VATool.UpdateFinished();
                                VATool.RedrawVA();
                            }
                        }
                        break;
                    case "RIGHT":
                        if (this.SequenceRunning)
                        {
                            this.SeqProceed = true;
                        }
                        else
                        {
                            if (this.VAMode)
                            {
                                switch (VATool.OptoType)
                                {
                                    case "Spectrum Wide":
                                        VATool.OptoType = "Spectrum Narrow";
                                        break;
                                    case "Spectrum Narrow":
                                        VATool.OptoType = "Spectrum Numbers";
                                        break;
                                    case "Spectrum Numbers":
                                        VATool.OptoType = "Spectrum Symbols";
                                        break;
                                    case "Spectrum Symbols":
                                        VATool.OptoType = "Spectrum Pictures";
                                        break;
                                    case "Spectrum Pictures":
                                        VATool.OptoType = "Spectrum E";
                                        break;
                                    case "Spectrum E":
                                        VATool.OptoType = "Spectrum C";
                                        break;
                                    case "Spectrum C":
                                        VATool.OptoType = "Spectrum Wide";
                                        break;
                                }
                                VATool.Updated = true;
                                VATool.UpdateFinished();
                                VATool.RedrawVA();
                            }
                        }
                        break;
                    case "ToggleVARow":
                    case "ToggleVAColumn":
                    case "ToggleVASingle":
                    case "ToggleVADuo":
                        // Outside VA mode, the "Visual Acuity testing" hierarchy is loaded first
                        // so the VA tool is active before the row, column, single or duo selection
                        // is applied; the toggle itself is resolved against the VA tool's current
                        // display mode.
                        if (this.VAMode)
                        {
                            UpdateVASelection(TranslateActionToTest(Act_Name));
                        }
                        else
                        {
                            this.UpdateImageBlocked = true;
                            LoadTestHierarchy(TranslateActionToTest("Visual Acuity testing"));
                            this.UpdateImageBlocked = false;
                            UpdateVASelection(TranslateActionToTest(Act_Name));
                        }
                        this.VATool.RedrawVA();
                        break;

                    case "SeqButton":
                        // Presses during a running sequence are timed against the previous press.
                        // More than 2 s apart stops the sequence; within 2 s it advances to the
                        // next sequence, wrapping via curSeqIndex, with seqPos -1 and SeqProceed
                        // set for it to restart. For example a press at 0 s starts, a press at 1 s
                        // switches sequence, and a press at 5 s stops.
                        if (SequenceRunning)
                        {
                            if (DateTime.Now - seqButtonLastPressed > TimeSpan.FromSeconds(2))
                            {
                                AskStopCurrentSequence();
                                if (GlobalCollection.CurUserProfile.ShowRemoteSeqInfo)
                                    this.ShowTextLabel("Sequence Stopped", 2000);
                            }
                            else
                            {
                                curSeqIndex++;
                                seqPos = -1;
                                SeqProceed = true;
                                if (GlobalCollection.CurUserProfile.ShowRemoteSeqInfo)
                                    this.ShowTextLabel("Starting Sequence : " + GlobalCollection.CurrentSequence.SequenceName, 2000);
                        
                            }
                        }
                        else
                        {
                            // When no sequence is running, StartSequence runs on its own thread so
                            // this handler returns without waiting for it.
                            Thread SeqThread = new Thread(new ThreadStart(StartSequence));
                            SeqThread.Start();
                            if (GlobalCollection.CurUserProfile.ShowRemoteSeqInfo)
                                this.ShowTextLabel("Starting Sequence : " + GlobalCollection.CurrentSequence.SequenceName, 2000);
                        }
                        // Recorded after every branch, so each press is timed against the one
                        // directly before it.
                        seqButtonLastPressed = DateTime.Now;
                        break;

                    default:
                        // Any other name is treated as a test description and opened level by
                        // level; an unmatched description yields a button with a null Name, which
                        // LoadTestHierarchy ignores.
                        LoadTestHierarchy(TranslateActionToTest(Act_Name));
                        break;

                }
            }
            catch (Exception ex)
            {
                if (ShowErrs)
                    MessageBox.Show("Perform Action Err:\n" + ex.ToString());
            }
        }

        #endregion

        private void frmSpectrum_VisibleChanged(object sender, EventArgs e)
        {
            Libraries.Logging.Log.Addline("frmSpectrum_VisibleChanged: " + this.Visible);
        }

        private void tsbContrastLineSpacing_Click(object sender, EventArgs e)
        {
            // The line spacing editor takes the side toolstrip's place: the toolstrip is hidden
            // and the editor is put at its location in "Contrast" mode.
            tsSide.Visible = false;
            ctlVALineSpaceEdit.TargetMode = "Contrast";
            ctlVALineSpaceEdit.Location = this.tsSide.Location;
            // The editor is added to the form's controls only the first time; afterwards the
            // existing instance is shown again, and its values are reloaded on every open.
            if (this.Controls.IndexOf(ctlVALineSpaceEdit) == -1)
                this.Controls.Add(ctlVALineSpaceEdit);
            else
                ctlVALineSpaceEdit.Show();

            this.ctlVALineSpaceEdit.LoadValues();
            this.ctlVALineSpaceEdit.BringToFront();
        }

        private void tsRandomize_Click(object sender, EventArgs e)
        {
            // Randomising is ignored unless the VA tool is active; when it is, the text is
            // reshuffled and the displayed image refreshed.
            if (VATool.Active)
            {
                VATool.RandomizeText();
                UpdateImage();
            }
        }
    }
}
