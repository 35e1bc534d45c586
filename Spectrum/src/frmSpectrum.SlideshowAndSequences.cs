using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;

namespace Spectrum
{
    public partial class frmSpectrum : Form
    {
        private delegate void ToolStripDelegate(ToolStrip tsDest);

        #region Navigation and slideshow buttons

        private ToolStripButton CreateBottomButton(string Text, string ToolTip, Image img, EventHandler Handler)
        {
            var tsb = new ToolStripButton(Text, img, Handler);
            tsb.ToolTipText = ToolTip;
            tsb.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            tsb.TextAlign = ContentAlignment.BottomCenter;
            tsb.TextImageRelation = TextImageRelation.ImageAboveText;
            tsb.AutoToolTip = false;
            // Not a test button, like the video folder buttons.
            tsb.AccessibleName = "ignore";
            return tsb;
        }

        private void LoadNavigationButtons(ref ToolStrip tsDest)
        {
            if (NavigationButtonsLoaded)
                return;
            if (tsDest.InvokeRequired)
                tsDest.Invoke(new ToolStripDelegate(LoadNavigationButtonsInvoked), tsDest);
            else
                LoadNavigationButtonsInvoked(tsDest);
        }

        private void LoadNavigationButtonsInvoked(ToolStrip tsDest)
        {
            if (tsbPrev == null)
            {
                tsbPrev = CreateBottomButton("Previous", "Previous", null, tsbPrev_Click);
                tsbNext = CreateBottomButton("Next", "Next", null, tsbNext_Click);
            }
            tsDest.Items.Add(tsbPrev);
            tsDest.Items.Add(tsbNext);
            NavigationButtonsLoaded = true;
        }

        private void RemoveNavigationButtons(ToolStrip tsDest)
        {
            if (tsDest.InvokeRequired)
            {
                tsDest.Invoke(new ToolStripDelegate(RemoveNavigationButtons), tsDest);
                return;
            }
            if (tsbPrev != null)
            {
                tsDest.Items.Remove(tsbPrev);
                tsDest.Items.Remove(tsbNext);
            }
            NavigationButtonsLoaded = false;
        }

        private void tsbPrev_Click(object sender, EventArgs e)
        {
            GoToNextImage(true);
        }

        private void tsbNext_Click(object sender, EventArgs e)
        {
            GoToNextImage(false);
        }

        private void LoadSlideShowButtons(ref ToolStrip tsDest)
        {
            if (SlideButtonsLoaded)
                return;
            if (tsDest.InvokeRequired)
                tsDest.Invoke(new ToolStripDelegate(LoadSlideShowButtonsInvoked), tsDest);
            else
                LoadSlideShowButtonsInvoked(tsDest);
        }

        private void LoadSlideShowButtonsInvoked(ToolStrip tsDest)
        {
            tsDest.Items.Add(CreateBottomButton("Play", "Play Slideshow", null, btnSlidePlay_Click));
            tsDest.Items.Add(CreateBottomButton("Pause", "Pause Slideshow", null, btnSlidePause_Click));
            tsDest.Items.Add(CreateBottomButton("Reverse", "Play Slideshow Backwards", null, btnSlideReverse_Click));
            SlideButtonsLoaded = true;
        }

        private void btnSlidePlay_Click(object sender, EventArgs e)
        {
            SlideReverse = false;
            ActivateSlideshow();
        }

        private void btnSlidePause_Click(object sender, EventArgs e)
        {
            SlidePause = !SlidePause;
        }

        private void btnSlideReverse_Click(object sender, EventArgs e)
        {
            SlideReverse = true;
            ActivateSlideshow();
        }

        private void ActivateSlideshow()
        {
            SlideRun = true;
            SlidePause = false;
            // One slideshow thread at a time; a running one picks up the new direction.
            if (SlideRunning)
                return;
            SlideRunning = true;
            SlideThread = new Thread(RunSlideshow);
            SlideThread.Name = "Slideshow Thread";
            SlideThread.Start();
        }

        private void RunSlideshow()
        {
            // A click on any test clears SlideRun in ButtonClicked, which ends this loop.
            while (SlideRun && RunInternalThreads)
            {
                Thread.Sleep(SlideTimeout);
                try
                {
                    if (SlideRun && !SlidePause)
                        this.Invoke(new BoolDelegate(GoToNextImage), SlideReverse);
                }
                catch (Exception ex)
                {
                    Libraries.Logging.Log.Addline("Slideshow error: " + ex.ToString());
                }
            }
            SlideRunning = false;
        }

        #endregion

        #region Sequences

        /// <summary>
        /// Runs the current sequence on its own thread: each item is shown for its duration, or
        /// until the user moves on (-1 waits for a click), and LEFT/back steps back one item.
        /// </summary>
        private void StartSequence()
        {
            if (GlobalCollection.Sequences.Length == 0)
                return;
            SequenceRunning = true;
            SeqGoBack = false;
            seqPos = 0;
            while (SequenceRunning && RunInternalThreads)
            {
                GlobalCollection.Sequence seq = GlobalCollection.CurrentSequence;
                CurSequenceRunIndex = curSeqIndex;
                if (seqPos < 0)
                    seqPos = 0;
                if (seqPos >= seq.SequenceItems.Count)
                {
                    if (!SeqLoop || seq.SequenceItems.Count == 0)
                        break;
                    seqPos = 0;
                }
                curSeqTestPos = seqPos;
                GlobalCollection.SequenceItem item = (GlobalCollection.SequenceItem)seq.SequenceItems[seqPos];
                SeqProceed = false;
                // On the window's thread: the item's menus clear and fill the toolbars it paints.
                Invoke(new MethodInvoker(() => LoadTestFromSequenceItem(item)));
                FirstSeqItemLoaded = true;

                DateTime shownAt = DateTime.Now;
                while (!SeqProceed && SequenceRunning && RunInternalThreads)
                {
                    if (item.ShowTestDuration != -1 && DateTime.Now - shownAt >= TimeSpan.FromSeconds(item.ShowTestDuration))
                        break;
                    Thread.Sleep(50);
                }

                // A quick second press of the sequence button moves to another sequence and sets
                // seqPos to -1, so the step below starts it at its first item.
                if (SeqGoBack)
                {
                    SeqGoBack = false;
                    SeqPos = seqPos - 1;
                }
                else
                    SeqPos = seqPos + 1;
            }
            SequenceRunning = false;
            FirstSeqItemLoaded = false;
        }

        /// <summary>
        /// Asks whether a running sequence may be stopped. Returns true when no sequence runs any
        /// more, so a new one may start.
        /// </summary>
        private bool AskStopCurrentSequence()
        {
            if (!SequenceRunning)
                return true;
            ShowMessageBox("A sequence is running.\n\nStop the current sequence?", "Sequence", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (MessageboxAnswer != System.Windows.Forms.DialogResult.Yes)
                return false;
            SequenceRunning = false;
            SeqProceed = true;
            return true;
        }

        /// <summary>
        /// Reads the user's sequences again and fills the drop-down of the Sequence button with
        /// them, so that sequences saved in the Options dialog are listed. Like LoadButtons, it
        /// invokes only onto the thread of the top strip once that strip has its window: before the
        /// window shows, the thread that built it may be waiting for the next window to end.
        /// </summary>
        public void ReloadSequences()
        {
            if (tsTop.InvokeRequired)
            {
                tsTop.Invoke(new VoidDelegate(ReloadSequences));
                return;
            }
            GlobalCollection.LoadSequences();
            if (Menus == null)
                return;
            foreach (GlobalCollection.TestButton tbn in Menus)
            {
                if (tbn.origName != "Sequence" || tbn.sbTest == null)
                    continue;
                tbn.sbTest.DropDownItems.Clear();
                foreach (GlobalCollection.Sequence s in GlobalCollection.Sequences)
                {
                    ToolStripItem itm = tbn.sbTest.DropDownItems.Add(s.SequenceName);
                    itm.Click += ToolStripDropDown_Click;
                }
                tbn.sbTest.DropDownItems.Add(new ToolStripSeparator());
                tbn.sbTest.DropDownItems.Add("Stop Sequence").Click += ToolStripDropDown_Click;
            }
        }

        private void StartSequenceByName(string SequenceName)
        {
            for (int i = 0; i < GlobalCollection.Sequences.Length; i++)
            {
                if (GlobalCollection.Sequences[i].SequenceName == SequenceName)
                {
                    if (!AskStopCurrentSequence())
                        return;
                    // The previous run must end before the new one starts.
                    if (SequenceThread != null)
                        SequenceThread.Join(2000);
                    GlobalCollection.curSeqPos = i;
                    SequenceThread = new Thread(StartSequence);
                    SequenceThread.Name = "Sequence Run Thread";
                    SequenceThread.Start();
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Writes the defaults chosen by right-click (see AddChange) to the user's TestDefaults.
        /// </summary>
        private void SaveDefaultChanges()
        {
            foreach (GlobalCollection.TestDefault td in ChangedTestDefaults)
                GlobalCollection.SaveTestDefault(td);
            ChangedTestDefaults.Clear();
        }

        /// <summary>
        /// Shows the patient's copy of the test on the primary (patient) display, or hides it.
        /// </summary>
        private void ToggleClonedWindow()
        {
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(ToggleClonedWindow));
                return;
            }
            if (DualDisplayView.Visible)
            {
                DualDisplayView.Hide();
                Libraries.SpectrumSettings.Settings["-1", "ClonedVisible"].Data = "0";
            }
            else
            {
                DualDisplayView.Show();
                DualDisplayView.WindowState = FormWindowState.Normal;
                Libraries.StaticMethods.JumpToDisplay(DualDisplayView, GlobalCollection.PrimaryDisplayName);
                DualDisplayView.WindowState = FormWindowState.Maximized;
                Libraries.SpectrumSettings.Settings["-1", "ClonedVisible"].Data = "1";
            }
            Libraries.SpectrumSettings.Settings["-1", "ClonedVisible"].Save();
        }

        #region Toolbar events

        private void btnTest_Click(object sender, EventArgs e)
        {
            ToolStripItem tsi = (ToolStripItem)sender;
            // Video folder and navigation buttons are handled by their own click handlers.
            if (tsi.AccessibleName == "ignore")
                return;
            LastInputActivity = DateTime.Now;
            if (tsi == ContrastGlyphButton)
            {
                // The glyph button has no row of its own: it sets the contrast chart's font the
                // way a font button's ExtraAction does.
                GlobalCollection.TestButton glyph = new GlobalCollection.TestButton();
                glyph.Name = glyph.origName = tsi.Text;
                glyph.ExtraAction = "SetFont:Spectrum Contrast Symbols";
                ButtonClicked(glyph);
                return;
            }
            ButtonClicked(GlobalCollection.GetTest((int[])tsi.Tag, tsi.AccessibleName));
        }

        private void btnTest_MouseDown(object sender, MouseEventArgs e)
        {
            // A right press on Exit minimises Spectrum without opening the drop-down.
            if (e.Button == MouseButtons.Right)
                Minimize();
        }

        private void btnOcutouch_MouseDown(object sender, MouseEventArgs e)
        {
            // A right press starts OcuTouch on the primary display.
            if (e.Button == MouseButtons.Right)
                LaunchOcuTouch(true);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            ImageToPrint = CurrentTest.CurrentImage;
            if (ImageToPrint == null)
                ImageToPrint = GlobalCollection.CurrentImage;
            if (ImageToPrint == null)
                return;
            PrintDocument pd = new PrintDocument();
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            dlg.Document = pd;
            dlg.ShowDialog(this);
        }

        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The image is scaled to fit the page margins, keeping its aspect ratio.
            srcRect = new Rectangle(0, 0, ImageToPrint.Width, ImageToPrint.Height);
            float scale = Math.Min((float)e.MarginBounds.Width / ImageToPrint.Width, (float)e.MarginBounds.Height / ImageToPrint.Height);
            destRect = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, (int)(ImageToPrint.Width * scale), (int)(ImageToPrint.Height * scale));
            e.Graphics.DrawImage(ImageToPrint, destRect, srcRect, GraphicsUnit.Pixel);
        }

        private void btnRand_Click(object sender, EventArgs e)
        {
            if (VATool.Active)
            {
                VATool.RandomizeText();
                UpdateImage();
            }
        }

        private void btnInvert_Click(object sender, EventArgs e)
        {
            VATool.InvertTextColor = !VATool.InvertTextColor;
            VATool.Updated = true;
            VATool.UpdateFinished();
            VATool.RedrawVA();
        }

        private void tsiTop_MouseMove(object sender, MouseEventArgs e)
        {
            ShowItemTooltip((ToolStripItem)sender, lblTopTooltip, tsTop.Bottom);
        }

        private void tsiBottom_MouseMove(object sender, MouseEventArgs e)
        {
            ShowItemTooltip((ToolStripItem)sender, lblBottomTooltip, tsBottom.Top - lblBottomTooltip.Height);
        }

        /// <summary>
        /// The toolbars show no system tooltips (LoadButtons turns them off); the label under the
        /// top bar or above the bottom bar shows the text of the item under the mouse.
        /// </summary>
        private void ShowItemTooltip(ToolStripItem tsi, Label lblTooltip, int Y)
        {
            if (!GlobalCollection.CurUserProfile.ShowTooltips)
            {
                lblTooltip.Text = "";
                return;
            }
            lblTooltip.Text = tsi.ToolTipText;
            int X = tsi.Bounds.X + tsi.Bounds.Width / 2 - lblTooltip.Width / 2;
            X = Math.Max(0, Math.Min(X, this.ClientSize.Width - lblTooltip.Width));
            lblTooltip.Location = new Point(X, Y);
            lblTooltip.BringToFront();
        }

        /// <summary>
        /// The items of the Exit, Displays, Options and Sequence drop-downs.
        /// </summary>
        private void ToolStripDropDown_Click(object sender, EventArgs e)
        {
            ToolStripItem itm = (ToolStripItem)sender;
            switch (itm.Text)
            {
                case "Exit":
                case "Exit Spectrum":
                    CloseApp();
                    break;
                case "Log Out":
                    LogOut();
                    break;
                case "Minimize":
                    Minimize();
                    break;
                case "Clone Display":
                    ToggleClonedWindow();
                    break;
                case "Swap Displays":
                    frmSpectrum_KeyUp(this, new KeyEventArgs(Keys.F7));
                    break;
                case "Options":
                    OptionsDialog.Owner = this;
                    OptionsDialog.ShowDialog();
                    ReloadAfterOptions();
                    this.BringToFront();
                    break;
                case "Stop Sequence":
                    AskStopCurrentSequence();
                    break;
                default:
                    // The remaining items of the Sequence drop-down are the sequence names.
                    StartSequenceByName(itm.Text);
                    break;
            }
        }

        /// <summary>
        /// The items of a drop-down inside a drop-down: the displays of the Displays button, one
        /// of which is made the primary (patient) display.
        /// </summary>
        private void ToolStripDropDown2_Click(object sender, EventArgs e)
        {
            ToolStripItem itm = (ToolStripItem)sender;
            foreach (Screen s in Screen.AllScreens)
            {
                if (Libraries.StaticMethods.FixDisplayName(s.DeviceName) == itm.Text)
                {
                    GlobalCollection.PrimaryDisplayName = itm.Text;
                    GlobalCollection.ImageUpdated();
                    break;
                }
            }
        }

        #endregion
    }
}
