/*
 * Reacts to the main form's toolbar buttons: it switches the acuity chart, opens side tools and
 * external programs, shows the video library, runs a stopwatch and shuts the form down.
 * UpdateVASelection turns a bottom-bar click into a list of sibling names to uncheck, reconfigures
 * VATool, and may pull in the user's saved chart setting through ApplyVASettings. It then walks
 * tsBottom to clear those siblings and re-apply each checked button's extra action before
 * VATool.UpdateFinished. NonTestButtonClicked sends the other buttons to helpers. Work on UI
 * controls goes through Invoke. The Hess monitor and timer threads poll the shared
 * RunInternalThreads and TimerRunning fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using Libraries;
using System.Security.Permissions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using CookComputing.XmlRpc;
using Microsoft.Win32;
using Spectrum.Controls;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using Timer = System.Windows.Forms.Timer;
using DBUpgradeData2.Properties;

namespace Spectrum
{
    public partial class frmSpectrum : System.Windows.Forms.Form
    {
        /// <summary>
        /// Receives the clicked bottom-bar test button. Each case only collects the names of the
        /// other buttons in its group, and the unchecking happens later in the tsBottom loop. Only
        /// the Logmar, Snellen, 3 Line and Contrast cases set VAChanged, so only those pull in the
        /// user's saved setting for the chart. Names with no matching case still run the uncheck
        /// and extra-action pass with an empty list.
        /// </summary>
        private void UpdateVASelection(GlobalCollection.TestButton tbn)
        {
            // Uncheckbuttons is a field shared between calls, so names left from the previous
            // click would uncheck buttons again if the list were not cleared here.
            Uncheckbuttons.Clear();
            var VAChanged = false;
            // Mirroring is re-read from the current profile on every selection, so a profile
            // change takes effect on the next click.
            VATool.MirrorLetters = GlobalCollection.CurUserProfile.MirrorLetters;
            switch (tbn.Name)
            {
                case "Logmar":
                    Uncheckbuttons.Add("Snellen");
                    Uncheckbuttons.Add("3 Line");
                    Uncheckbuttons.Add("Contrast");
                    VATool.ContrastMode = false;
                    // Invoke runs the check on the form's thread. Called from that thread, it runs
                    // directly.
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(true);
                    VAChanged = true;
                    // VaID records the active chart's test ID. The Contrast and ETDRS cases do not
                    // set it, so it keeps the previous chart's ID.
                    GlobalCollection.VaID = tbn.TestID;
                    break;

                case "Snellen":
                    Uncheckbuttons.Add("Logmar");
                    Uncheckbuttons.Add("3 Line");
                    Uncheckbuttons.Add("Contrast");
                    VATool.ContrastMode = false;
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VAChanged = true;
                    // Snellen is the only chart case that forces justified lines. The other charts
                    // keep whatever line style the last layout case set.
                    VATool.LineStyle = VAPainter.LineStyles.Justified;
                    VATool.Reset(true);
                    GlobalCollection.VaID = tbn.TestID;
                    break;

                case "3 Line":
                    Uncheckbuttons.Add("Logmar");
                    Uncheckbuttons.Add("Snellen");
                    Uncheckbuttons.Add("Contrast");
                    VATool.ContrastMode = false;
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VAChanged = true;
                    VATool.Reset(true);
                    GlobalCollection.VaID = tbn.TestID;
                    break;

                // Contrast also unchecks Full, Single and Column and sets DisplayMode to Row
                // itself. This leaves only the row layout, although the Row button is not checked
                // here.
                case "Contrast":
                    Uncheckbuttons.Add("Logmar");
                    Uncheckbuttons.Add("Snellen");
                    Uncheckbuttons.Add("3 Line");
                    Uncheckbuttons.Add("Full");
                    Uncheckbuttons.Add("Single");
                    Uncheckbuttons.Add("Column");
                    VAChanged = true;
                    VATool.DisplayMode = "Row";
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.ContrastMode = true;
                    VATool.Reset(false);
                    break;

                // ETDRS does not set VAChanged, so no saved setting is applied. It also checks the
                // first entry of its sub-menu, so SubMenu must hold at least one button.
                case "ETDRS":
                    Uncheckbuttons.Add("Logmar");
                    Uncheckbuttons.Add("Snellen");
                    Uncheckbuttons.Add("3 Line");
                    Uncheckbuttons.Add("Contrast");
                    VATool.ContrastMode = false;
                    VATool.ETDRSMode = true;
                    VATool.VALowerLimit = 0;
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    Invoke(new BoolDelegate(tbn.SubMenu[0].SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                // Wide through Numbers form one exclusive optotype group: each of these seven
                // cases checks its own button and unchecks the other six.
                case "Wide":
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                case "Narrow":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                case "E's":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                case "Rings":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                case "Pictures":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                case "Symbols":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Numbers");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                case "Numbers":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    break;

                // Full, Single, Column and Row form the layout group. Full and Row drop the
                // navigation buttons from tsBottom, while Single and Column load them. DisplayMode
                // is set after Reset.
                case "Full":
                    Uncheckbuttons.Add("Row");
                    Uncheckbuttons.Add("Single");
                    Uncheckbuttons.Add("Column");
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    RemoveNavigationButtons(tsBottom);
                    VATool.LineStyle = VAPainter.LineStyles.Centered;
                    VATool.Reset(false);
                    VATool.DisplayMode = "Full";
                    break;

                case "Single":
                    Uncheckbuttons.Add("Full");
                    Uncheckbuttons.Add("Column");
                    Uncheckbuttons.Add("Row");
                    LoadNavigationButtons(ref tsBottom);
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.LineStyle = VAPainter.LineStyles.Centered;
                    VATool.Reset(false);
                    VATool.DisplayMode = "Single";
                    break;

                case "Column":
                    Uncheckbuttons.Add("Full");
                    Uncheckbuttons.Add("Single");
                    Uncheckbuttons.Add("Row");
                    LoadNavigationButtons(ref tsBottom);
                    VATool.LineStyle = VAPainter.LineStyles.Centered;
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    VATool.Reset(false);
                    VATool.DisplayMode = "Column";
                    break;

                case "Row":
                    Uncheckbuttons.Add("Full");
                    Uncheckbuttons.Add("Single");
                    Uncheckbuttons.Add("Column");
                    RemoveNavigationButtons(tsBottom);
                    VATool.LineStyle = VAPainter.LineStyles.Centered;
                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), true);
                    // A selected line other than index 1 becomes the default smallest line, so the
                    // row view starts where the reader was. For example, a SelectedLineIndex of 5
                    // sets DefautSmallestLinePos to 5, while index 1 keeps the earlier default.
                    if (VATool.SelectedLineIndex != 1)
                        VATool.DefautSmallestLinePos = VATool.SelectedLineIndex;
                    VATool.Reset(true);
                    VATool.DisplayMode = "Row";
                    break;

                case "Duoch":
                    // Duoch and Space are independent toggles. The check state is flipped from its
                    // current value, and no other button is unchecked.
                    Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), tbn.btnTest, !tbn.btnTest.Checked); 
                    VATool.Reset(false);
                    break;

                case "Space":
                    Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), tbn.btnTest, !tbn.btnTest.Checked);
                    VATool.Reset(false);
                    break;

                // Chart Style
                case "Chart R":
                    // Chart R, Chart 1 and Chart 2 are exclusive. Each rebuilds the ETDRS lines
                    // after checking itself.
                    Uncheckbuttons.Add("Chart 1");
                    Uncheckbuttons.Add("Chart 2");
                    Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), tbn.btnTest, true);
                    VATool.CreateETDRSLines(true);
                    break;

                case "Chart 1":
                    Uncheckbuttons.Add("Chart 2");
                    Uncheckbuttons.Add("Chart R");
                    Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), tbn.btnTest, true);
                    VATool.CreateETDRSLines(true);
                    break;

                case "Chart 2":
                    Uncheckbuttons.Add("Chart 1");
                    Uncheckbuttons.Add("Chart R");
                    Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), tbn.btnTest, true);
                    VATool.CreateETDRSLines(true);
                    break;

                // Rand returns early. It only reshuffles the letters and repaints pbTest, skipping
                // the uncheck pass, the extra actions and UpdateFinished.
                case "Rand":
                    VATool.RandomizeText();
                    pbTest.Invalidate();
                    return;
            }
            if (VAChanged) {
                // The saved setting is looked up by the button's display name, not by its test ID.
                ApplyVASettings(GlobalCollection.CurUserProfile.GetVASetting(tbn.Name));
            }
            // Any exception inside the loop is swallowed and ends the pass, so buttons after that
            // point are neither unchecked nor have their actions applied.
            try
            {
                foreach (object o in tsBottom.Items) {
                    if (o is ToolStripButton) {
                        if (Uncheckbuttons.Contains(((ToolStripButton) o).Text))
                            {
                            Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), (ToolStripButton)o, false);
                        }
                        // Checked is read after the possible uncheck above, so only buttons still
                        // on after this click contribute their ExtraAction. Every group's current
                        // choice is re-applied on each click, not just the clicked one.
                        if (((ToolStripButton)o).Checked)
                            VATool.ApplyExtraAction(GlobalCollection.GetTest((int[])((ToolStripButton)o).Tag, ((ToolStripButton)o).AccessibleName).ExtraAction);
                    }
                }
            }
            catch { }
            // The user's own extra actions run after all button actions, so they are applied last.
            foreach (String Extra in UserExtraActions)
            {
                VATool.ApplyExtraAction(Extra);
            }
            // Called once, after all mode, layout and action changes, so VATool can finish its
            // update with the full state.
            VATool.UpdateFinished();
        }

        /// <summary>
        /// Brings the bottom bar in line with a saved chart setting. A button ends up checked when
        /// it matches the setting's VAID, its optotype (tooltip minus the "Spectrum " prefix) or
        /// its default layout, or, for Duoch and Space, when its name is in the mask. Every other
        /// button is unchecked.
        /// </summary>
        private void ApplyVASettings(GlobalCollection.VASetting vas)
        {
            // A setting without DefaultLayout counts as absent and leaves both the bar and VATool
            // untouched, including Mask and the smallest line.
            if (vas.DefaultLayout == null) return;
            bool layoutSet = false;
            foreach (object o in tsBottom.Items) {
                if (o is ToolStripButton) {
                    // The flag is reset for each button, so a button's final state depends only on
                    // its own matches.
                    layoutSet = false;
                    if(GlobalCollection.GetVAID(((ToolStripButton)o).Text)==vas.VAID)  layoutSet = true;
                    // The tooltip is compared without its prefix, and a match writes the prefixed
                    // name back to VATool. For example, a tooltip of "Spectrum Rings" matches
                    // DefaultOptoType "Rings" and sets OptoType to "Spectrum Rings".
                    if (((ToolStripButton)o).ToolTipText.Replace("Spectrum ", "") == vas.DefaultOptoType)
                    {
                        var SetOptoTo = vas.DefaultOptoType;
                        layoutSet = true;
                        VATool.OptoType = "Spectrum " + SetOptoTo;
                        VATool.DefaultOptotype = "Spectrum " + SetOptoTo;
                    }
                    if (((ToolStripButton)o).Text == vas.DefaultLayout)
                    {
                        layoutSet = true;
                    }
                    
                    // Duoch and Space are also checked when their name appears anywhere in Mask.
                    if (((ToolStripButton)o).Text == "Duoch" || 
                        ((ToolStripButton)o).Text == "Space")
                        if (vas.Mask.IndexOf(((ToolStripButton)o).Text) != -1)
                            layoutSet = true;

                    // Every button is set explicitly, true or false, so anything not matched by
                    // the setting is unchecked.
                    Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), (ToolStripButton)o, layoutSet);
                }
            }

            // Mask is copied only after the loop, so the Duoch and Space checks above use the
            // setting's mask rather than VATool's.
            VATool.Mask = vas.Mask;
            // A value of -1 means no saved smallest line. SkipDefaultSmallestLineApply lets a
            // caller keep the current line even when one is saved.
            if (vas.SmallestLinePos != -1)
                if (!SkipDefaultSmallestLineApply)
                    VATool.DefautSmallestLinePos = vas.SmallestLinePos;
        }

        /// <summary>
        /// Called from another thread, the method re-invokes itself on the form's thread and
        /// returns.
        /// </summary>
        private void CloseApp()
        {
            if (InvokeRequired)
                Invoke(new VoidDelegate(CloseApp));
            else {
                // The thread flags are cleared first so that polling loops such as
                // HessMonitorThread stop before the form closes.
                RunInteractionThread = false;
                RunInternalThreads = false;
                var u = GlobalCollection.CurUserProfile.UserName;
                // The exit is logged under the current user before click data is saved and the
                // window goes away.
                UsageTracking.RegisterClick(u, new object[] { -2, "EXIT" }, "Exiting Spectrum");
                PrepareShutdown();
                this.Hide();
                Close();
                StaticMethods.CloseApp("frmSpectrum");
            }
        }

        /// <summary>
        /// Only the click counter data is saved here. Other shutdown work happens in CloseApp.
        /// </summary>
        private void PrepareShutdown()
        {
            ClickCounter.SaveData();
        }


        /// <summary>
        /// Dispatches on origName rather than Name. Names with no matching case do nothing.
        /// </summary>
        private void NonTestButtonClicked(GlobalCollection.TestButton tbnSender)
        {
            switch (tbnSender.origName)
            {
                case "Exit":
                    // Exit does not close anything itself. It opens its drop-down below and to the
                    // left, and its items do the work.
                    tbnSender.sbTest.DropDownDirection = ToolStripDropDownDirection.BelowLeft;
                    tbnSender.sbTest.ShowDropDown();
                    break;
                case "IxvoRix":
                    // ShowDialog blocks until that window closes, and the main form is then
                    // brought back to the front.
                    IxvoRixWindow.ShowDialog();
                    this.BringToFront();
                    break;
                case "Displays":
                case "Options":
                    tbnSender.sbTest.ShowDropDown();
                    break;
                case "Clarity":
                    ShowDispensing();
                    break;
                case "Hess":
                case "HESS":
                    ShowHessTest();
                    break;
                case "Videos":
                    ShowVideoPlayer();
                    // Index 6 is the fallback. The loop replaces it with the index of the menu
                    // whose origName is Videos, and the last match wins if there are several.
                    Level1Selected = 6;
                    for (int i = 0; i < GlobalCollection.Menus.Length; i++)
                    {
                        if (GlobalCollection.Menus[i].origName=="Videos") Level1Selected = i;
                    }
                    UpdateButtonSelChecked();
                    GlobalCollection.ImageUpdated();
                    break;
                case "Live Help":
                    LaunchTeamviewer();
                    break;
                case "OcuTouch":
                    LaunchOcuTouch(false);
                    break;
                case "Timer":
                    // The clicked button is kept in btnTimer so the timer thread and later clicks
                    // can rewrite its text.
                    btnTimer = tbnSender.btnTest;
                    TimerClicked();
                    break;
                case "Sequence":
                    tbnSender.sbTest.ShowDropDown();
                    break;
                case "Help":
                    // The manual is looked up relative to the working directory. If the file is
                    // missing, the click does nothing.
                    if (File.Exists("Manual.pdf"))
                    {
                        System.Diagnostics.Process.Start("Manual.pdf");
                    }
                    break;
            }
        }

        private void ShowVideoPlayer()
        {
            // Re-invokes itself on the form's thread when called from elsewhere, because it builds
            // toolbar items and shows controls.
            if (InvokeRequired)
                Invoke(new VoidDelegate(ShowVideoPlayer)); 
            else
            {
                var vidpath = Application.StartupPath + "\\Videos";
                // On first use, the video root is created along with the three default category
                // folders.
                if (!Directory.Exists(vidpath)) // All Missing
                {
                    Directory.CreateDirectory(vidpath);
                    Directory.CreateDirectory(vidpath + "\\Lenses");
                    Directory.CreateDirectory(vidpath + "\\Vision");
                    Directory.CreateDirectory(vidpath + "\\Other");
                } else
                {
                    // An Example folder is deleted only when it holds no files directly, and the
                    // three category folders are created if missing.
                    if (Directory.Exists(vidpath + "\\Example1"))
                    {
                        var testDir = new DirectoryInfo(vidpath + "\\Example1");
                        if (testDir.GetFiles().Length < 1) Directory.Delete(vidpath + "\\Example1");
                        if (!Directory.Exists(vidpath + "\\Lenses")) Directory.CreateDirectory(vidpath + "\\Lenses");
                        if (!Directory.Exists(vidpath + "\\Vision")) Directory.CreateDirectory(vidpath + "\\Vision");
                        if (!Directory.Exists(vidpath + "\\Other")) Directory.CreateDirectory(vidpath + "\\Other");
                    }

                    if (Directory.Exists(vidpath + "\\Example2"))
                    {
                        var testDir = new DirectoryInfo(vidpath + "\\Example2");
                        if (testDir.GetFiles().Length < 1) Directory.Delete(vidpath + "\\Example2");
                        if (!Directory.Exists(vidpath + "\\Lenses")) Directory.CreateDirectory(vidpath + "\\Lenses");
                        if (!Directory.Exists(vidpath + "\\Vision")) Directory.CreateDirectory(vidpath + "\\Vision");
                        if (!Directory.Exists(vidpath + "\\Other")) Directory.CreateDirectory(vidpath + "\\Other");
                    }
                }
                vidPlayerPatient.OpenFolder(vidpath);
                vidPlayerPractitioner.OpenFolder(vidpath);
                ShowHideVideoPlayer(true);
                vidPlayerPatient.OpenFolder(vidpath);
                vidPlayerPractitioner.OpenFolder(vidpath);
                // The bottom bar is rebuilt with one button per category folder. j counts from 1,
                // and the loop stops once j reaches 9, so at most 8 buttons appear. With 10
                // folders, only the first 8 returned by GetDirectories get buttons.
                this.ClearBottomToolbar();
                var vidFolder = new DirectoryInfo(vidpath);
                var j = 1;
                foreach (var vidCategory in vidFolder.GetDirectories())
                {
                    AddBottomVideoButton(vidCategory.Name, vidCategory.FullName, j);
                    j++;
                    if (j >= 9) { break; }
                }
            }
        }

        /// <summary>
        /// vidNum 1 to 8 picks a numbered icon, and any other value gets the generic one. Tag holds
        /// the folder path that btnVideoFolder_Click reads back.
        /// </summary>
        private void AddBottomVideoButton(string Name, string Path, int vidNum)
        {
            var itm = new ToolStripButton();
            switch (vidNum)
            {
                case 1:
                    itm.Image=Resources.video1;
                    break;
                case 2:
                    itm.Image = Resources.video2;
                    break;
                case 3:
                    itm.Image = Resources.video3;
                    break;
                case 4:
                    itm.Image = Resources.video4;
                    break;
                case 5:
                    itm.Image = Resources.video5;
                    break;
                case 6:
                    itm.Image = Resources.video6;
                    break;
                case 7:
                    itm.Image = Resources.video7;
                    break;
                case 8:
                    itm.Image = Resources.video8;
                    break;
                default:
                    itm.Image = Resources.video;
                    break;
            }
            itm.Tag = Path;
            itm.Text = Name;
            itm.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            itm.TextAlign = ContentAlignment.BottomCenter;
            itm.TextImageRelation = TextImageRelation.ImageAboveText;
            itm.ToolTipText = "Play Videos in the " + Name + " folder.";
            // This AccessibleName is set on every video button.
            itm.AccessibleName = "ignore";
            itm.Click += btnVideoFolder_Click;
            AttachBottomButton(ref tsBottom, itm);
        }

        /// <summary>
        /// The player is hidden while both players reload. If the folder has since been removed,
        /// they keep their previous folder and the player is simply shown again.
        /// </summary>
        private void btnVideoFolder_Click(object sender, EventArgs e)
        {
            ShowHideVideoPlayer(false);
            var path = (string)((ToolStripButton)sender).Tag;
            if (Directory.Exists(path))
            {
                vidPlayerPatient.OpenFolder(path);
                vidPlayerPractitioner.OpenFolder(path);
            }
            ShowHideVideoPlayer(true);
        }

        private void ShowDispensing()
        {
            try
            {
            }
            catch
            {
            }
            // Tag hands this form to the assistant. The toolbars are hidden before the assistant
            // opens maximized and on top.
            DispensingAssistant.Tag = this;
            ShowHideToolbars(false);
            DispensingAssistant.WindowState = FormWindowState.Maximized;
            DispensingAssistant.TopMost = true;
            DispensingAssistant.Show();
        }

        private void ShowHessTest()
        {
            // The Hess program is looked up relative to the working directory. When it is absent,
            // nothing starts, but the Hess background image is still set.
            if (File.Exists("Spectrum Hess.exe"))
            {
                Minimize();
                var p = System.Diagnostics.Process.Start("Spectrum Hess.exe", "no banners please");
                
                ParameterizedThreadStart ts = new ParameterizedThreadStart(HessMonitorThread);
                Thread hessListen = new Thread(ts);
                // The monitor thread gets only the process ID and restores the main window once
                // that process exits.
                hessListen.Start(p.Id);
            }
            GlobalCollection.CurrentImage=Resources.HESS_Backgrounds_wide;
        }
        private void HessMonitorThread(Object ProcessID)
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById((int)ProcessID);
            // Checks every 100 ms. Clearing RunInternalThreads also ends the wait, and the window
            // is then maximized anyway.
            while (RunInternalThreads && !p.HasExited) {
                Thread.Sleep(100);
            }
            MaximizeWindow();
        }

        // Returning from the clarity window
        private void ClarityClosed()
        {
            // The overlay is hidden, the checked top-level test is reloaded, and sequences and
            // tooltips are refreshed before the menu is re-clicked.
            ShowHideOverlay(false);

            ReloadTopLevelTest();
            ReloadAfterOptions();

            // If we are on the dispensing screen, default to the vision test
            if (Menus[Level1Selected].Name == "Dispensing") Level1Selected = 0;
            // Re-clicks the selected menu so the main screen rebuilds its bottom bar. A Dispensing
            // selection is first replaced by menu 0.
            ButtonClicked(Menus[Level1Selected]);
        }


        // Update text displays based on options/saved info (min/max..)
        private void ReloadAfterOptions()
        {
            ReloadSequences();
            UpdateTooltips();
        }

        private void UpdateTooltips()
        {
            // All three labels share the profile's tooltip font. Only the top and bottom tooltips
            // take its colour.
            lblTextDescription.Font = lblBottomTooltip.Font = lblTopTooltip.Font =
                GlobalCollection.CurUserProfile.TooltipFont;
            lblBottomTooltip.ForeColor = lblTopTooltip.ForeColor = GlobalCollection.CurUserProfile.TooltipFontColor;
            // The bottom tooltip sits just above tsBottom. For example, with a form height of
            // 1080, a bar height of 100 and a label height of 30, Y becomes 950.
            lblBottomTooltip.Location = new Point(lblBottomTooltip.Location.X, Height - (tsBottom.Height + lblBottomTooltip.Height));
        }



        private void TimerClicked()
        {
            // TimerRunning works as a cycle driven by clicks: 0 is idle, 1 is running with a live
            // display, and 2 is frozen on the last shown time. From 2, a click resets the text to
            // "Timer", and the next click starts again from a new start time.
            switch (TimerRunning)
            {
                case 0:
                    dtTimerStart = DateTime.Now;
                    TimerRunning = 1;
                    var run = new Thread(RunTimer);
                    run.Name = "Timer Update Thread";
                    run.Start();
                    break;
                case 1:
                    TimerRunning = 2;
                    break;
                case 2:
                    TimerRunning = 0;
                    btnTimer.Text = "Timer";
                    break;
            }
        }

        private void RunTimer()
        {
            // The thread ends when the state leaves 1. Because of the one-second sleep, it may run
            // one more pass after a click.
            while (TimerRunning == 1)
            {
                // TimeSpan.ToString gives hh:mm:ss followed by fractions, and the first 8
                // characters keep only hours, minutes and seconds. For example, 83.5 seconds shows
                // as "00:01:23".
                var timerText = "Timer\n" + (DateTime.Now - dtTimerStart).ToString().Substring(0, 8);
                Invoke((MethodInvoker)delegate { btnTimer.Text = timerText; });
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Looks in the 64-bit and 32-bit Program Files folders on C:, then in Program Files on
        /// each logical drive except A:, and starts the first match. If none is found, nothing is
        /// launched, but the main display still switches away from the chart.
        /// </summary>
        private void LaunchOcuTouch(bool AimForPrimaryMonitor)
        {
            if (File.Exists(@"C:\Program Files\Harlan Webb\Ocutouch\Ocutouch.exe")) {
                System.Diagnostics.Process.Start(@"C:\Program Files\Harlan Webb\Ocutouch\Ocutouch.exe");
            } else if (File.Exists(@"C:\Program Files (x86)\Harlan Webb\Ocutouch\Ocutouch.exe")) {
                System.Diagnostics.Process.Start(@"C:\Program Files (x86)\Harlan Webb\Ocutouch\Ocutouch.exe");
            } else  foreach (string drive in System.IO.Directory.GetLogicalDrives())
            {
                if (drive=="A:\\") continue; // prevent annoying crashy-crashing.
                if (File.Exists(drive + @"Program Files\Harlan Webb\Ocutouch\Ocutouch.exe"))
                {
                    System.Diagnostics.Process.Start(drive + @"Program Files\Harlan Webb\Ocutouch\Ocutouch.exe");
                    break;
                }
            }
            
            if (AimForPrimaryMonitor)
            {
                // Waits one second so the launched window exists, then moves it to the working
                // area of the primary display.
                Thread.Sleep(1000);
                var disp = StaticMethods.GetDisplayByName(GlobalCollection.PrimaryDisplayName);
                StaticMethods.MoveWindow("Ocutouch", true, disp.WorkingArea.X, disp.WorkingArea.Y,
                    disp.WorkingArea.Width, disp.WorkingArea.Height);
            }
            // Leaves acuity mode and shows a fixed image on black in pbTest while the other
            // program is in use.
            VAMode = false;
            UpdateImage();
            pbTest.Image = Images.Properties.Resources.ocutouch;
            pbTest.BackColor = Color.Black;
        }


        /// <summary>
        /// Checks each bottom-bar button's test. The last one flagged isDefault wins, and the
        /// default value of TestButton is returned when none is flagged.
        /// </summary>
        private GlobalCollection.TestButton FindDefaultTest()
        {
            GlobalCollection.TestButton defaultTest = default(GlobalCollection.TestButton);

            foreach (ToolStripItem itm in tsBottom.Items)
            {
                if (itm is ToolStripButton)
                {
                    var test = GlobalCollection.GetTest((int[])itm.Tag, itm.AccessibleName);
                    if (test.isDefault) defaultTest = test;
                }
            }
            return defaultTest;
        }
        /// <summary>
        /// Groups are counted by separators, starting at level 2. A separator raises the level only
        /// after its own check, so with FromLevel 3 the first group and its separator stay and
        /// everything after is removed. A FromLevel of 2 or less removes all items.
        /// </summary>
        private void RemoveBottomButtons(int FromLevel)
        {
            int level = 2;
            var removeItems = new System.Collections.ArrayList();
            foreach (var o in tsBottom.Items)
            {
                var itm = (ToolStripItem)o;
                if (level >= FromLevel)
                {
                    removeItems.Add(itm);
                }
                if (itm is ToolStripSeparator) level++;
            }
            // Removal happens in a second pass because changing Items while enumerating it would
            // break the enumeration.
            foreach (var o in removeItems)
            {
                var itm = (ToolStripItem)o;
                tsBottom.Items.Remove(itm);
            }
            SlideButtonsLoaded = false;
            NavigationButtonsLoaded = false;
        }

        /// <summary>
        /// Re-clicks the first checked top-bar test so the bottom bar and chart rebuild. If no top
        /// button is checked, nothing happens.
        /// </summary>
        internal void ReloadTopLevelTest()
        {
            foreach (var itm in tsTop.Items)
            {
                if (itm is ToolStripButton)
                {
                    if (((ToolStripButton)itm).Checked)
                    {
                        VAMode = false;
                        ButtonClicked(GlobalCollection.GetTest((int[])((ToolStripButton)itm).Tag, ((ToolStripButton)itm).AccessibleName));
                        break;
                    }
                }
            }
        }

    }
}
