/*
 * Handles the main test window's keyboard shortcuts, mouse tracking and clicks, toolbar visibility
 * and sizing, the darkening overlay, the video players and remote-control input. Key releases go
 * through one dispatcher that calls PerformAction, the VA tool, image rotation or scrolling,
 * display switching and debug toggles, while KeyDown only raises step sizes that the next key
 * release resets. Mouse moves store a canvas-scaled position in GlobalCollection, choose which
 * toolbars to show from the cursor position, and pass the position on to the VA and custom tools.
 * Sequence stepping is driven by the shared SeqProceed and SeqGoBack flags, which Space,
 * Backspace, right-click and double-click set. Remote button codes may arrive on another thread;
 * they are marshalled to the UI thread, throttled, and passed to ControlInput.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;

using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Linq;

using Libraries.Logging;
using Libraries;

using Controls = Spectrum.Controls;

namespace Spectrum
{
    public partial class frmSpectrum : Form
    {
        #region "Forms Specific"
        #region "Form Event"

        #region "OnInit / Load"

        /// <summary>
        /// Once this form is shown, its parent form, if there is one, is hidden.
        /// </summary>
        private void frmSpectrum_Shown(object sender, EventArgs e)
        {
           
            if (frmParent != null)
                frmParent.Hide();
        }

        
        #endregion

        #region "KeyDown"

        /// <summary>
        /// While Control is held, the FD separation step becomes 0.5 and the rotation step becomes
        /// 10. Any key release sets them back to 0.1 and 1.
        /// </summary>
        private void frmSpectrum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                tpTool.FDSeperationValueIncrement = 0.5f;
                rotateIncrement =10;
            }
        }

        #endregion

        #region "KeyUp"

        /// <summary>
        /// Each shortcut is a separate if, so one release can match several branches; for example,
        /// Control+D runs both the D branch and the Control+D branch. V returns before anything
        /// else runs.
        /// </summary>
        private void frmSpectrum_KeyUp(object sender, KeyEventArgs e)
        {
            #region "Test Status/Messages"

            if (e.KeyCode == Keys.V)
            {
                return;
            }
            else if (e.KeyCode == Keys.F1)
            {
                // The manual is looked up relative to the working directory. If it is missing,
                // nothing happens.
                if (System.IO.File.Exists("Manual.pdf"))
                {
                    System.Diagnostics.Process.Start("Manual.pdf");
                }
            }

            if (e.KeyCode == Keys.I && e.Control)
                MessageBox.Show("PixelSize: " + GlobalCollection.PixelSize +
                                ", LH: " + VALineHeightRatio +
                                ", HR: " + VALineHorizontalRatio +
                                ", MLHP: " + VALineMaximumLineHeightPercentage);
            #endregion
            // These are the normal step sizes, restored after KeyDown raised them. Every branch
            // below that rotates without setting its own increment uses these values.
            tpTool.FDSeperationValueIncrement = 0.1f;
            rotateIncrement = 1;
            try
            {
                // Unless screenshots are allowed, any image on the clipboard is cleared on each
                // key release. Exceptions from the clipboard are swallowed, so a failed clipboard
                // access never stops the rest of the shortcuts.
                if (!GlobalCollection.DebugSettings.ScreenShotsAllowed)
                    if (Clipboard.ContainsImage()) Clipboard.Clear(); //Prevent copy and paste during a test
            }
            catch
            {

            }

            if (e.KeyCode == Keys.U)
            {
                UpdateImage();
            }
            if (e.KeyCode == Keys.L)
            {
                if (frmParent is frmSplash)
                    ((frmSplash)frmParent).ReloadUsers();
                // This form is hidden before the parent is shown, after the user list reloads
                // when the parent is frmSplash. Hiding ends this form's ShowDialog; Mono leaves the
                // parent that it disabled for the dialog disabled, so it is enabled again.
                this.Hide();
                this.frmParent.Show();
                this.frmParent.Enabled = true;
            }
            // This toggle holds only until the next mouse move, because CheckDisableMouseHide
            // recomputes DisableMouseHide from toolbar visibility.
            if (e.KeyCode == Keys.H)
            {
                this.DisableMouseHide = !this.DisableMouseHide;
            }

            // Keys 1 to 7 run named actions through PerformAction, each with false as the second
            // argument.
            if (e.KeyCode == Keys.D1)
            {
                PerformAction("Associated Phoria with black background", false);
            }

            if (e.KeyCode == Keys.D2)
            {
                PerformAction("Stereopsis Dots Threshold Test", false);
            }

            if (e.KeyCode == Keys.D3)
            {
                PerformAction("ToggleVAColumn", false);
            }

            if (e.KeyCode == Keys.D4)
            {
                PerformAction("Letter Contrast Screener", false);
            }

            if (e.KeyCode == Keys.D5)
            {
                PerformAction("SeqButton", false);
            }

            if (e.KeyCode == Keys.D6)
            {
                PerformAction("ToggleVARow", false);
            }

            if (e.KeyCode == Keys.D7)
            {
                PerformAction("ToggleVAColumn", false);
            }

            if (e.KeyCode == Keys.B)
            {
                if (pbTest.BorderStyle == BorderStyle.None)
                    pbTest.BorderStyle = BorderStyle.FixedSingle;
                else
                    pbTest.BorderStyle = BorderStyle.None;
                // Mono makes the picture's window again for its new border, above the toolbars;
                // it goes back under them (SendToBack alone leaves it there, as its place among the
                // controls does not change).
                pbTest.BringToFront();
                pbTest.SendToBack();
                // The picture box is repainted so the new border shows.
                pbTest.Invalidate();
            }
            // D toggles the screen-name display, and UpdateImage redraws with the new setting.
            if (e.KeyCode == Keys.D)
            {
                ShowScreenNames = !ShowScreenNames;
                UpdateImage();
            }

            if (e.KeyCode == Keys.D && e.Control)
            {
                GlobalCollection.DebugSettings.DebugButtonClicked = !GlobalCollection.DebugSettings.DebugButtonClicked;
                MessageBox.Show("Test Load Debug is now " + ((GlobalCollection.DebugSettings.DebugButtonClicked) ? "Enabled" : "Disabled"));
            }

            if (e.KeyCode == Keys.M && e.Control)
            {

            }

            // Cycles StretchImage, then Zoom, then Normal, then back to StretchImage; any other
            // mode goes to StretchImage. Alt is excluded because Alt+S toggles screenshot
            // permission further down.
            if (e.KeyCode == Keys.S && !e.Alt)
            {
                if (GlobalCollection.SizeMode == PictureBoxSizeMode.StretchImage)
                    GlobalCollection.SizeMode = PictureBoxSizeMode.Zoom;
                else if (GlobalCollection.SizeMode == PictureBoxSizeMode.Zoom)
                    GlobalCollection.SizeMode = PictureBoxSizeMode.Normal;
                else
                    GlobalCollection.SizeMode = PictureBoxSizeMode.StretchImage;
                pbTest.Invalidate();
            }
            
            // F switches the window between borderless and sizable.
            if (e.KeyCode == Keys.F)
                if (this.FormBorderStyle == FormBorderStyle.None)
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                else
                    this.FormBorderStyle = FormBorderStyle.None;
            // This Invalidate is outside the F branch, so the form repaints after every key
            // release.
            this.Invalidate();

            if (e.KeyCode == Keys.T)
                if (this.TopMost)
                    this.TopMost = false;
                else
                    this.TopMost = true;

            // R runs the "VARAND" action. With Alt held, the next line also repaints the form.
            if (e.KeyCode == Keys.R)
                PerformAction("VARAND", false);

            if (e.KeyCode == Keys.R && e.Alt) this.Invalidate();

            #region "Rotation"
            // In VA mode, Right moves to the next letter. Otherwise this press uses a rotation
            // step of 10 and then restores 1. For tests whose ExtraAction contains "scroll", it
            // also moves to the next image and sets ExtraActionDelay to 50.
            if (e.KeyCode == Keys.Right)
            {

                if (VAMode)
                    VATool.GoToNextLetter();
                else
                {
                    rotateIncrement = 10;
                    // IndexOf returns -1 when the text is absent, so this condition means
                    // ExtraAction contains "scroll".
                    if (!(CurrentTest.ExtraAction.IndexOf("scroll") == -1))
                    {
                        GoToNextImage(true);
                        ExtraActionDelay = 50;
                    }

                    if (GlobalCollection.CanRotate)
                    {
                        RotateImage(false);
                    }
                    rotateIncrement = 1;
                }
            }

            // Left mirrors Right: previous letter in VA mode, otherwise previous image and
            // rotation with true, again using a step of 10 for this press only.
            if (e.KeyCode == Keys.Left)
            {
                if (VAMode)
                    VATool.GoToPreviousLetter();
                else
                {
                    rotateIncrement = 10;
                    if (!(CurrentTest.ExtraAction.IndexOf("scroll") == -1))
                    {
                        GoToNextImage(false);
                        ExtraActionDelay = 50;
                    }
                    if (GlobalCollection.CanRotate)
                    {
                        RotateImage(true);
                    }
                    rotateIncrement = 1;
                }
            }

            // Down and Up do the same as Left and Right but keep the step of 1 set earlier in this
            // handler, so they rotate in fine steps. In VA mode they scroll by -1 or +1.
            if (e.KeyCode == Keys.Down)
            {
                if (VAMode)
                    VATool.ScrollAction(-1);
                else
                {
                    if (!(CurrentTest.ExtraAction.IndexOf("scroll") == -1))
                    {
                        GoToNextImage(false);
                        ExtraActionDelay = 50;
                    }

                    if (GlobalCollection.CanRotate)
                    {
                        RotateImage(true);
                    }
                }
            }

            if (e.KeyCode == Keys.Up)
            {
                if (VAMode)
                    VATool.ScrollAction(1);
                else
                {

                    if (!(CurrentTest.ExtraAction.IndexOf("scroll") == -1))
                    {
                        GoToNextImage(true);
                        ExtraActionDelay = 50;
                    }
                    if (GlobalCollection.CanRotate)
                    {
                        RotateImage(false);
                    }
                }
            }
            #endregion
            // Alt+S toggles screenshot permission, which the clipboard clearing above reads on
            // later key releases.
            if (e.KeyCode == Keys.S && e.Alt)
            {
                GlobalCollection.DebugSettings.ScreenShotsAllowed = !GlobalCollection.DebugSettings.ScreenShotsAllowed;
            }

            if (e.KeyCode == Keys.E && e.Alt)
            {
                // Only during a sequence: the string forms of the sequence items are joined in
                // order and emailed. A confirmation appears only when SendEmail returns true.
                if (SequenceRunning)
                {
                    string msg = "";
                    foreach (GlobalCollection.SequenceItem si in GlobalCollection.CurrentSequence.SequenceItems)
                    {
                        msg += si.ToString();
                    }
                    if (GlobalCollection.myEmailer.SendEmail("userreply@vendor.example", "SequenceRequested@vendor.example",
                        "Requested Sequence", "Sequence Order\n\n" + msg, "Text", ""))
                    {
                        ShowMessageBox("Email was sent successfully", "Email Status", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

            // Backspace sets both flags, asking the running sequence to step back. Double-click
            // does the same.
            if (e.KeyCode == Keys.Back)
            {
                if (SequenceRunning)
                {                    
                    SeqGoBack = true;
                    SeqProceed = true;
                }
            }

            #region "VA Key Detection"

            if (e.KeyCode == Keys.I)
            {
                if (this.ETDRSMode)
                {
                    VATool.InvertTextColor = !VATool.InvertTextColor;
                    VATool.Updated = true;
                    VATool.UpdateFinished();
                    VATool.RedrawVA();
                }
            }
            #endregion

            #region "DeviceKeys"
            // Space advances a running sequence unless SeqPosLock holds it in place.
            if (e.KeyCode == Keys.Space)
            {
                if (SequenceRunning)
                {
                    if (!SeqPosLock)
                    {
                        SeqProceed = true;
                    }
                }
            }

            #endregion

            // Moves the window with this fixed name onto the working area of the configured
            // primary display.
            if (e.KeyCode == Keys.F9)
            {
                Screen sc = StaticMethods.GetDisplayByName(GlobalCollection.PrimaryDisplayName);
                StaticMethods.MoveWindow("Gardadex", true, sc.WorkingArea.X, sc.WorkingArea.Y, sc.WorkingArea.Width, sc.WorkingArea.Height);

            }

            // Alt+F10 refreshes the debug dialog and shows it modally, owned by this form. After
            // it closes, this form is brought forward and shown again.
            if (e.KeyCode == Keys.F10 && e.Alt)
            {                
                dlgDebugOptions.Owner = this;
                dlgDebugOptions.RefreshInfo();
                dlgDebugOptions.ShowDialog();
                this.BringToFront();
                this.Show();
            }

            // F6 shows the screen that holds the picture box, then its trimmed device name; the
            // "--" marks where each value ends.
            if (e.KeyCode == Keys.F6)
            {
                MessageBox.Show("Screen:\n" + Screen.FromControl(pbTest).ToString() + "--");
                MessageBox.Show("More:\n" + Screen.FromControl(pbTest).DeviceName.Trim() + "--");

            }
            // Computed before the primary display changes: true when the dual view is hidden and
            // this form sits on the current primary display.
            if (e.KeyCode == Keys.F7)
            {
                var PrimaryAndSecondaryTheSame =
                    (!DualDisplayView.Visible &&
                    (GlobalCollection.PrimaryDisplayName == StaticMethods.FixDisplayName(Screen.FromControl(this).DeviceName)));

                // The primary display becomes the first screen whose fixed name differs from the
                // current one. Example: with screens A (primary) and B, B becomes primary, and a
                // form on A jumps to B. With only one screen, nothing changes.
                for (int i = 0; i < Screen.AllScreens.Length; i++)
                {
                    if (StaticMethods.FixDisplayName(Screen.AllScreens[i].DeviceName) != GlobalCollection.PrimaryDisplayName)
                    {
                        GlobalCollection.PrimaryDisplayName = StaticMethods.FixDisplayName(Screen.AllScreens[i].DeviceName);
                        GlobalCollection.ImageUpdated();
                        break;
                    }
                }
                if (PrimaryAndSecondaryTheSame)
                     StaticMethods.JumpToDisplay(this, GlobalCollection.PrimaryDisplayName);
            }           

            // F12 toggles the VA tool's contrast mode and repaints the picture box.
            if (e.KeyCode == Keys.F12)
            {
                this.VATool.ContrastMode = !this.VATool.ContrastMode;
                pbTest.Invalidate();
            }

            // The main-keyboard and numpad plus and minus keys change the VA line-height ratio by
            // 0.1, then finish and redraw the VA chart.
            if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
            {
                VATool.UpdateLineheightRatio(0.1);
                VATool.UpdateFinished();
                VATool.RedrawVA();
            }

            if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus)
            {
                VATool.UpdateLineheightRatio(-0.1);
                VATool.UpdateFinished();
                VATool.RedrawVA();
            }

            if (e.KeyCode == Keys.Return)
            {
            }
        }

        #endregion
        #endregion

        #region "Regular Functions"

        /// <summary>
        /// Can be called from any thread: off the UI thread it calls itself again synchronously
        /// through Invoke and returns. If the profile shows toolbars and has no override, Visible
        /// is forced to true, so the bars cannot be hidden. Both strips and their tooltip labels
        /// follow the result.
        /// </summary>
        private void ShowHideToolbars(bool Visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new BoolDelegate(this.ShowHideToolbars), new object[] { Visible });
                return;
            }
            
            if (GlobalCollection.CurUserProfile.ShowToolBars)
                if (!GlobalCollection.CurUserProfile.ShowToolBarsOverride) Visible = true;

            tsTop.Visible = Visible;
            tsBottom.Visible = Visible;

            lblBottomTooltip.Visible = Visible;
            lblTopTooltip.Visible = Visible;
        }


        #endregion

        #region "Mouse Event"

        /// <summary>
        /// Does nothing while the screensaver is active. The raw position is kept. When the picture
        /// box is not on the primary display, the position is scaled to canvas coordinates; for
        /// example, a 1920-wide canvas in a 960-wide box gives a factor of 2, so e.X 100 becomes
        /// MouseMoveX 200.
        /// </summary>
        public void Spectrum_MouseMove(object sender, MouseEventArgs e)
        {
            if (!Screensaver.Active)
            {
                LastMouseX = e.X;
                LastMouseY = e.Y;

                float ScalingFactorWidth = 1;
                float ScalingFactorHeight = 1;

                if (StaticMethods.FixDisplayName(Screen.FromControl(pbTest).DeviceName) != GlobalCollection.PrimaryDisplayName)
                {
                    ScalingFactorWidth = (float)GlobalCollection.CanvasSize.Width / (float)pbTest.Width;
                    ScalingFactorHeight = (float)GlobalCollection.CanvasSize.Height / (float)pbTest.Height;
                }

                GlobalCollection.MouseMoveX = (int)(e.X * ScalingFactorWidth);
                GlobalCollection.MouseMoveY = (int)(e.Y * ScalingFactorHeight);

                // A hidden cursor reappears only after it moves more than UnhideThreshold pixels,
                // on either axis, from the point where it was hidden.
                if (MouseHidden)
                {
                    if (Math.Abs(LastMouseX - HideFromMouseX) > UnhideThreshold
                        || Math.Abs(LastMouseY - HideFromMouseY) > UnhideThreshold)
                    {
                        MouseHidden = false;
                    }
                }

                // Shows CurrentCursor, or Arrow when none is set. The cursor is assigned only when
                // it differs from the current one.
                if (!MouseHidden)
                {
                    if (CurrentCursor == null)
                        this.Cursor = Cursors.Arrow;
                    else if (this.Cursor != CurrentCursor)
                        this.Cursor = CurrentCursor;
                }

                LastMouseActivity = DateTime.Now;
                // Sticky toolbars keep every bar visible. Otherwise the top and bottom bars appear
                // when the cursor is within half a bar height of the top or bottom edge; for
                // example, with a 40-pixel top bar they appear at e.Y of 20 or less.
                if (this.StickyToolbars)
                {
                    ShowHideToolbars(true);
                    tsCurWhiteArrow.Visible = true;

                    tsSide.Visible = true;
                }
                else
                {
                    if (e.Y <= tsTop.Height * 0.5 || e.Y > pbTest.Height - tsBottom.Height * 0.5)
                    {
                        ShowHideToolbars(true);
                    }
                    else
                    {
                        ShowHideToolbars(false);
                    }

                    // The right-edge strip appears when the cursor is within 70% of the strip's
                    // width from the form's right edge.
                    if (e.X > this.Width - tsCurWhiteArrow.Width * 0.7)
                    {
                        tsCurWhiteArrow.Visible = true;
                    }
                    else
                    {
                        tsCurWhiteArrow.Visible = false;
                    }

                    // The side strip is hidden by default. It shows only when the cursor is within
                    // 40 pixels of the left edge and inside the strip's vertical span.
                    tsSide.Visible = false;
                    if (e.X < 40)
                    {
                        if (e.Y > tsSide.Location.Y && e.Y < tsSide.Location.Y + tsSide.Height)
                        {
                            tsSide.Visible = true;
                        }
                    }
                }
                // While dragging with rotation allowed, the angle is the angle at mouse-down minus
                // a third of the horizontal drag. Example: moving 60 pixels left of the press
                // point lowers it by 20.
                if (isMouseDown && GlobalCollection.CanRotate)
                {
                    NextRotateAngle = PreMouseRotate - (GlobalCollection.MouseDownX - e.X) / 3;
                    this.pbTest.Invalidate();
                }

                if (VATool.Active)
                    VATool.MouseMove(GlobalCollection.MouseMoveX, GlobalCollection.MouseMoveY);

                if (GlobalCollection.CustomMode)
                    tpTool.Mouse_MouseMove(GlobalCollection.MouseMoveX, GlobalCollection.MouseMoveY);

                // The image is redrawn whenever the arrow indicator or rotation depends on the
                // cursor.
                if (GlobalCollection.ShowArrowIndicator || GlobalCollection.CanRotate)
                    GlobalCollection.ImageUpdated();

                // Runs last, so it sees the toolbar visibility just set above.
                CheckDisableMouseHide();
            }
        }

        /// <summary>
        /// Mouse hiding is disabled while the icon-size button, the top or bottom bar, or the
        /// right-edge strip is visible, and enabled otherwise. This overwrites whatever the H key
        /// or an overlay set.
        /// </summary>
        private void CheckDisableMouseHide()
        {
            if (tsbIconSize.Visible ||
                    tsTop.Visible ||
                    tsBottom.Visible ||
                    tsCurWhiteArrow.Visible
                    )
            {
                this.DisableMouseHide = true;
            }
            else
            {
                this.DisableMouseHide = false;
            }
        }

        /// <summary>
        /// The button is passed to both tools first. A right press marks RightMouseDown and, in an
        /// unlocked sequence, clears SeqGoBack so the release steps forward. The press point and
        /// the current angle are stored as the starting point for drag rotation in
        /// Spectrum_MouseMove.
        /// </summary>
        private void pbTest_MouseDown(object sender, MouseEventArgs e)
        {
            VATool.Mouse_MouseDown(e.Button);
            tpTool.Mouse_MouseDown(e.Button);

            if (e.Button == MouseButtons.Right)
            {
                this.RightMouseDown = true;
                if (this.SequenceRunning)
                {
                    if (!this.SeqPosLock)
                    {
                        this.SeqGoBack = false;
                        
                    }
                }
            }
            this.isMouseDown = true;
            GlobalCollection.MouseDownX = e.X;
            GlobalCollection.MouseDownY = e.Y;
            PreMouseRotate = NextRotateAngle;
        }

        /// <summary>
        /// The VA tool gets mouse-up only in contrast mode. RightMouseDown is cleared for any
        /// button. A right release in an unlocked sequence sets SeqProceed, which with the press
        /// handler makes a right-click step forward.
        /// </summary>
        private void pbTest_MouseUp(object sender, MouseEventArgs e)
        {
            if(ContrastMode)
                VATool.Mouse_MouseUp(e.Button);

            RightMouseDown = false;
            if (e.Button == MouseButtons.Right)
            {
                if (this.SequenceRunning)
                {
                    if (!this.SeqPosLock)
                    {                        
                        this.SeqProceed = true;
                    }
                }
                
            }
            this.isMouseDown = false;
        }

        private void tsCurWhiteArrow_MouseLeave(object sender, EventArgs e)
        {
            tsCurWhiteArrow.Visible = false;
        }
        
        private void CheckClipBoard()
        {
        }

        #endregion
        #region "Threads"

        /// <summary>
        /// Runs while RunInternalThreads is true, every 500 ms. When the form is visible, it calls
        /// CheckClipBoard on the UI thread; Invoke blocks until that call returns. Any exception is
        /// swallowed so the loop keeps running.
        /// </summary>
        private void ClipBoardMonitor()
        {
            while (RunInternalThreads)
            {
                try
                {
                    if (this.Visible)
                    {
                        this.Invoke(new VoidDelegate(this.CheckClipBoard));
                    }
                }
                catch
                {

                }

                Thread.Sleep(500);
            }
        }

        #endregion

        #region MyControlEvents
        #region pbTest

        #region "DoubleClick"

        #region "Event"

        /// <summary>
        /// Steps the sequence back unless the right button is down, so a right-click never turns
        /// into a back step.
        /// </summary>
        private void pbTest_DoubleClick(object sender, EventArgs e)
        {
            if (!RightMouseDown)
                if (SequenceRunning)
                {
                    SeqGoBack = true;
                    SeqProceed = true;                    
                }
        }

        #endregion

        #endregion

        #endregion
        #endregion
        #endregion

        #region "ToolStripBar"

        #region "IconSize"
        /// <summary>
        /// The size is stored as the fallback used by ResizeToolButtons. Horizontal bars get the
        /// icon height plus 15, vertical strips the icon width plus 8. Font size is 8.5 for icons
        /// 50 or more wide and drops 0.1 per pixel below that; for example, 32 gives 8.5 - 1.8 =
        /// 6.7.
        /// </summary>
        public void SetToolbarIconSize(Size newSize)
        {
            PresetScalingSize = newSize;
            
            tsTop.ImageScalingSize = newSize;
            tsTop.Height = newSize.Height + 15;

            tsBottom.ImageScalingSize = newSize;
            tsBottom.Height = newSize.Height + 15;

            tsCurWhiteArrow.ImageScalingSize = newSize;
            tsCurWhiteArrow.Width = newSize.Width + 8;

            tsSide.ImageScalingSize = newSize;
            tsSide.Width = newSize.Width + 8;

            float fontsize = 8.5f;
            if (newSize.Width < 50)
            {
                fontsize = 8.5f - (50 - newSize.Width) * 0.1f;
            }

            tsBottom.Font = new Font(tsBottom.Font.FontFamily, fontsize, tsBottom.Font.Style);
            tsTop.Font = new Font(tsTop.Font.FontFamily, fontsize, tsTop.Font.Style);
        }

        #endregion

        #region "Tooltip"

        /// <summary>
        /// Hovering the bottom tooltip label shows both bars directly, without the profile check in
        /// ShowHideToolbars.
        /// </summary>
        private void lblBottomTooltip_MouseMove(object sender, MouseEventArgs e)
        {
            tsTop.Visible = true;
            tsBottom.Visible = true;
        }

        #endregion

        #region "Adjusting Toolstrip Size"

        /// <summary>
        /// Horizontal strips: buttons and drop-down items share the width left after the other
        /// items, minus 10 each. Example: width 800, other items 100, 10 buttons gives 60. That
        /// size is used only if 60 + 14 is less than the strip height, and it is raised to
        /// SmallestImageScalingSize if needed; otherwise the preset is used. Vertical strips count
        /// labels too, use heights, compare against the width, and have no minimum.
        /// </summary>
        private void ResizeToolButtons(ToolStrip sender)
        {
            Size defSize = sender.ImageScalingSize;
            int ButtonWidth = sender.Items[0].Width;
            if (sender.Items.Count > 0)
            {
                if (sender.LayoutStyle == ToolStripLayoutStyle.HorizontalStackWithOverflow)
                {
                    int itemCount = 0;
                    int itemWidth = 0;
                    foreach (ToolStripItem item in sender.Items)
                    {
                        if (item is ToolStripButton || item is ToolStripDropDownItem)
                            itemCount++;
                        else
                            itemWidth += item.Width;
                    }

                    int ResizedWidth = (sender.Width - itemWidth) / itemCount - 10;

                    if (ResizedWidth + 14 < sender.Height)
                    {
                        if (ResizedWidth > SmallestImageScalingSize.Width)
                            sender.ImageScalingSize = new Size(ResizedWidth, ResizedWidth);
                        else
                            sender.ImageScalingSize = SmallestImageScalingSize;
                    }
                    else
                        sender.ImageScalingSize = PresetScalingSize;
                }
                else if (sender.LayoutStyle == ToolStripLayoutStyle.VerticalStackWithOverflow)
                {
                    int itemCount = 0;
                    int itemWidth = 0;
                    foreach (ToolStripItem item in sender.Items)
                    {
                        if (item is ToolStripButton || item is ToolStripDropDownItem || item is ToolStripLabel)
                            itemCount++;
                        else
                            itemWidth += item.Height;
                    }
                    int ResizedWidth = (sender.Height - itemWidth) / itemCount - 10;
                    if (ResizedWidth + 14 < sender.Width)
                        sender.ImageScalingSize = new Size(ResizedWidth, ResizedWidth);
                    else
                        sender.ImageScalingSize = PresetScalingSize;
                }
            }
        }

        #endregion

        #region "ToolStrip Event"

        private void ToolStrip_SizeChanged(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region "BugFix"

        /// <summary>
        /// On resize, the right-edge strip keeps the full form height and the top and bottom bars
        /// keep the full form width.
        /// </summary>
        private void frmSpectrum_SizeChanged(object sender, EventArgs e)
        {
            tsCurWhiteArrow.Height = this.Height;

            tsTop.Width = this.Width;
            tsBottom.Width = this.Width;
        }

        /// <summary>
        /// Showing captures the picture box into GreyScaleTemp, then docks the panel over the whole
        /// form and paints it from that capture. Hiding only removes the panel. Mouse hiding is
        /// disabled while the overlay is shown.
        /// </summary>
        private void ShowHideOverlay(bool Visible)
        {
            this.DisableMouseHide = Visible;

            if (Visible)
            {
                GreyScaleTemp = new Bitmap(pbTest.Size.Width, pbTest.Size.Height);
                this.Controls.Add(pnlGreyScale);
                pnlGreyScale.Dock = DockStyle.Fill;
                pbTest.DrawToBitmap(GreyScaleTemp, pbTest.Bounds);
                pnlGreyScale.BringToFront();
                pnlGreyScale.Invalidate();
            }
            else
                this.Controls.Remove(pnlGreyScale);
        }

        /// <summary>
        /// Stored in GlobalCollection, so code outside this form reads the same player state.
        /// </summary>
        private bool VideoPlayerActive
        {
            get { return GlobalCollection.VideoPlayerActive; }
            set { GlobalCollection.VideoPlayerActive = value; }
        }

        /// <summary>
        /// Showing adds the patient player to the dual view and the practitioner player to this
        /// form, each only if not already there. Both fill their container and come to the front,
        /// with toolbars shown. Hiding stops both and removes them, logging any error. The shared
        /// flag is set afterwards in both cases.
        /// </summary>
        private void ShowHideVideoPlayer(bool Visible)
        {
            this.DisableMouseHide = Visible;
            if (Visible)
            {
                if (DualDisplayView.Controls.IndexOf(vidPlayerPatient) == -1) DualDisplayView.Controls.Add(vidPlayerPatient);
                vidPlayerPatient.Dock = DockStyle.Fill;
                vidPlayerPatient.BringToFront();

                if (this.Controls.IndexOf(vidPlayerPractitioner) == -1) this.Controls.Add(vidPlayerPractitioner);
                vidPlayerPractitioner.Dock = DockStyle.Fill;
                vidPlayerPractitioner.BringToFront();
                ShowHideToolbars(true);
                
            }
            else
            {
                try
                {
                    vidPlayerPatient.StopVideo();
                    vidPlayerPractitioner.StopVideo();

                    if (DualDisplayView.Controls.Contains(vidPlayerPatient)) DualDisplayView.Controls.Remove(vidPlayerPatient);
                    if (this.Controls.Contains(vidPlayerPractitioner)) this.Controls.Remove(vidPlayerPractitioner);
                }
                catch (Exception ex)
                {
                    Libraries.Logging.Log.Addline("ShowHideVideoPlayer Hide err: " + ex.ToString());
                }
            }
            VideoPlayerActive = Visible;
        }

        /// <summary>
        /// Draws the captured picture on white, then covers it with black at alpha 90 of 255, which
        /// darkens it to roughly two thirds brightness.
        /// </summary>
        private void pnlGreyScale_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            e.Graphics.DrawImage(GreyScaleTemp, 0, 0);
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(90, Color.Black)), 0, 0, pnlGreyScale.Width, pnlGreyScale.Height);
        }

        /// <summary>
        /// Makes toolbars sticky and places the edit control 4 pixels right of the side strip,
        /// level with its top. The control is added once and later only shown again. The synthetic
        /// move at (50, 50) reruns the visibility logic with sticky bars on.
        /// </summary>
        private void tsbIconSize_Click(object sender, EventArgs e)
        {
            this.StickyToolbars = true;

            ctlEdit.Location = new Point(tsSide.Location.X + tsSide.Width + 4, tsSide.Location.Y);
            if (this.Controls.IndexOf(ctlEdit) == -1)
                this.Controls.Add(ctlEdit);
            else
                ctlEdit.Show();
            ctlEdit.BringToFront();

            Spectrum_MouseMove(this, new MouseEventArgs(MouseButtons.Left, 0, 50, 50, -1));
        }

        /// <summary>
        /// Hides the side strip and opens the line-spacing editor in its place in "VA" mode,
        /// reloading its values each time.
        /// </summary>
        private void tsbVALineSpacing_Click(object sender, EventArgs e)
        {
            tsSide.Visible = false;
            ctlVALineSpaceEdit.TargetMode = "VA";
            ctlVALineSpaceEdit.Location = tsSide.Location;
            if (this.Controls.IndexOf(ctlVALineSpaceEdit) == -1)
                this.Controls.Add(ctlVALineSpaceEdit);
            else
                ctlVALineSpaceEdit.Show();
            ctlVALineSpaceEdit.LoadValues();
            ctlVALineSpaceEdit.BringToFront();
        }

        #endregion
        #endregion

        #region Scaling

        /// <summary>
        /// Hides the right-edge strip when the cursor comes within 3 pixels of its right edge.
        /// </summary>
        private void tsCurWhiteArrow_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.X > tsCurWhiteArrow.Width - 3)
                tsCurWhiteArrow.Visible = false;
        }
        #endregion

        #region myRotator

        /// <summary>
        /// Remote events may arrive off the UI thread; Invoke runs the handler there synchronously.
        /// </summary>
        private void myRemote_RemoteButtonPressed(string ButtonCode)
        {
            if (this.InvokeRequired)
                this.Invoke(new TextDelegate(this.myRemote_RemoteButtonPressedInvoked), new object[] { ButtonCode });
            else
                this.myRemote_RemoteButtonPressedInvoked(ButtonCode);
        }
        /// <summary>
        /// Codes in the case list skip the throttle. Any other code arriving within
        /// RemoteMinimumDelay of the last accepted input is dropped without updating the timestamp.
        /// "N!\r" repeats LastRemoteInput unless that code is in RepeatDisabled. Errors are shown
        /// only when ShowErrs is set.
        /// </summary>
        private void myRemote_RemoteButtonPressedInvoked(string ButtonCode)
        {
            try
            {
                switch (ButtonCode)
                {
                    case "N8040EA\r"://Test ON
                    case "N8040E2\r"://Test OFF
                    case "N80406A\r"://Profile ON
                    case "N80400A\r"://Profile OFF
                    case "N804082\r"://Per OFF
                    case "N80408A\r"://Per ON
                    case "N80402A\r"://Select ON
                    case "N8040A2\r"://Select OFF
                    case "N8040AA\r"://Add ON
                    case "N8040CA\r"://Patient ON
                    case "N8040C2\r"://Patient OFF
                    case "N80404A\r"://Letter ON
                    case "N804002\r"://Letter OFF
                    case "N804042\r"://Contrast OFF
                    case "N804022\r"://Contrast OFF
                    case "N804062\r"://Add OFF
                        break;
                    default:
                        if (DateTime.Now - LastRemoteInputTimeStamp < RemoteMinimumDelay)
                        {
                            return; //Add a delay between commands because the remote gets lag.
                        }
                        break;
                        
                }
                if (ButtonCode == "N!\r")
                {
                    if (this.RepeatDisabled.IndexOf(this.LastRemoteInput) == -1)
                        ControlInput(this.LastRemoteInput);
                }
                else
                    ControlInput(ButtonCode);
                LastRemoteInputTimeStamp = DateTime.Now;
            }
            catch (Exception ex)
            {
                if (ShowErrs)
                    MessageBox.Show("myRemote_RemoteButtonPressed Err:\n" + ex.ToString());
            }
        }
        #endregion
    }
}
