/*
 * Shows the current patient image in a borderless window placed on a display. The constructor
 * subscribes to static GlobalCollection and Screensaver events; each one leads either to a repaint
 * or to publishing this window's size as the shared canvas size. Painting either blanks the window
 * or draws the image stretched, mirrored on the primary display when the profile asks for it. It
 * then draws the arrow indicator, mapped from canvas coordinates into this window, and for a
 * limited uptime a "Secondary Display" label on non-primary screens. Keys and double-clicks move,
 * pin and resize the window.
 */
namespace Spectrum
{
    using Libraries;
    using Libraries.Logging;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    public class frmCloned : Form
    {
        /// <summary>
        /// Index into Screen.AllScreens used by F7; the property setter wraps it into the valid
        /// range.
        /// </summary>
        private int curScreenBoundsIndex = 0;
        private IContainer components = null;
        private PictureBox pbClone;

        public frmCloned()
        {
            this.InitializeComponent();
            GlobalCollection.ImageChanged += new GlobalCollection.voidDelegate(this.GlobalCollection_ImageChanged);
            GlobalCollection.PrimaryCanvasChanged += new GlobalCollection.voidDelegate(this.GlobalCollection_PrimaryCanvasChanged);
            Screensaver.ImageUpdated += new Screensaver.VoidDelegate(this.Screensaver_ImageUpdated);
        }

        /// <summary>
        /// Closing by the user only hides the window, so the form and its static event subscriptions
        /// stay alive and can be shown again.
        /// </summary>
        private void frmCloned_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                base.Hide();
            }
        }

        private void frmCloned_KeyUp(object sender, KeyEventArgs e)
        {
            // F7 moves the window to the next screen. With two screens, pressing F7 at index 1
            // increments to 2, which wraps to 0. Leaving the maximized state first lets the new
            // bounds move the window, and maximizing again fills the target screen.
            if (e.KeyCode == Keys.F7)
            {
                base.WindowState = FormWindowState.Normal;
                this.CurScreenBoundsIndex++;
                base.Bounds = Screen.AllScreens[this.CurScreenBoundsIndex].Bounds;
                base.WindowState = FormWindowState.Maximized;
            }
            // T toggles whether the window stays above others.
            if (e.KeyCode == Keys.T)
            {
                if (base.TopMost)
                {
                    base.TopMost = false;
                }
                else
                {
                    base.TopMost = true;
                }
            }
        }

        private void frmCloned_Load(object sender, EventArgs e)
        {
            // Setting TopMost on and then off raises the window above other windows without
            // leaving it pinned.
            base.BringToFront();
            base.TopMost = true;
            base.TopMost = false;
        }

        private void frmCloned_SizeChanged(object sender, EventArgs e)
        {
            // When maximized the window drops its border to fill the screen; otherwise the border
            // is restored so it can be resized.
            if (base.WindowState == FormWindowState.Maximized)
            {
                base.FormBorderStyle = FormBorderStyle.None;
            }
            else
            {
                base.FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        private void GlobalCollection_ImageChanged()
        {
            // Repaints only when there is an image to draw.
            if (GlobalCollection.CurrentPatientImage != null)
            {
                this.pbClone.Invalidate();
            }
        }

        private void GlobalCollection_PrimaryCanvasChanged()
        {
            // Only a window on the primary display publishes its picture box size as the canvas
            // size. The screen's device name, passed through FixDisplayName, is compared with the
            // primary display name.
            if (StaticMethods.FixDisplayName(Screen.FromControl(this.pbClone).DeviceName) == GlobalCollection.PrimaryDisplayName)
            {
                GlobalCollection.CanvasSize = this.pbClone.Size;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmCloned));
            this.pbClone = new PictureBox();
            ((ISupportInitialize)this.pbClone).BeginInit();
            base.SuspendLayout();
            this.pbClone.Dock = DockStyle.Fill;
            this.pbClone.Location = new Point(0, 0);
            this.pbClone.Name = "pbClone";
            this.pbClone.Size = new Size(0x2fc, 0x228);
            this.pbClone.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbClone.TabIndex = 0;
            this.pbClone.TabStop = false;
            this.pbClone.DoubleClick += new EventHandler(this.pbClone_DoubleClick);
            this.pbClone.MouseMove += new MouseEventHandler(this.pbClone_MouseMove);
            this.pbClone.Paint += new PaintEventHandler(this.pbClone_Paint);
            this.pbClone.SizeChanged += new EventHandler(this.pbClone_SizeChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.ClientSize = new Size(0x2fc, 0x228);
            base.Controls.Add(this.pbClone);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            this.MinimumSize = new Size(400, 400);
            base.Name = "frmCloned";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Spectrum 5 Patient View";
            base.Load += new EventHandler(this.frmCloned_Load);
            base.SizeChanged += new EventHandler(this.frmCloned_SizeChanged);
            base.KeyUp += new KeyEventHandler(this.frmCloned_KeyUp);
            base.FormClosing += new FormClosingEventHandler(this.frmCloned_FormClosing);
            ((ISupportInitialize)this.pbClone).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Same primary-display check as the canvas-changed handler, but errors are logged instead
        /// of propagating out of the resize event.
        /// </summary>
        internal void mySizeChanged()
        {
            try
            {
                if (StaticMethods.FixDisplayName(Screen.FromControl(this.pbClone).DeviceName) == GlobalCollection.PrimaryDisplayName)
                {
                    GlobalCollection.CanvasSize = this.pbClone.Size;
                }
            }
            catch (Exception exception)
            {
                Log.Addline("Clone Size Changed Error: " + exception.ToString());
            }
        }

        private void pbClone_DoubleClick(object sender, EventArgs e)
        {

            // Double-click switches between maximized and half the working area of the current
            // screen. For a 1920×1040 working area the window becomes 960×520, but it is never
            // smaller than the 400×400 MinimumSize.
            if (base.WindowState == FormWindowState.Maximized)
            {
                base.WindowState = FormWindowState.Normal;
                Width = Screen.FromControl(pbClone).WorkingArea.Width / 2;
                Height = Screen.FromControl(pbClone).WorkingArea.Height / 2;
            }
            else
            {
                base.WindowState = FormWindowState.Maximized;
            }
        }

        private void pbClone_MouseMove(object sender, MouseEventArgs e)
        {
            // Repainting on mouse movement keeps the arrow indicator in step with the pointer.
            this.pbClone.Invalidate();
        }

        private void pbClone_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The window is blanked when the primary-blank flag is set and it sits on the
                // primary display, or when the secondary-blank flag is set and it sits elsewhere.
                if ((GlobalCollection.BlankOutPrimaryDisplay && (StaticMethods.FixDisplayName(Screen.FromControl(this.pbClone).DeviceName) == GlobalCollection.PrimaryDisplayName)) || (GlobalCollection.BlankOutSecondaryDisplay && (StaticMethods.FixDisplayName(Screen.FromControl(this.pbClone).DeviceName) != GlobalCollection.PrimaryDisplayName)))
                {
                    e.Graphics.Clear(GlobalCollection.BlankOutColor);
                }
                else
                {
                    Image mirrored;
                    string text;
                    Font font;
                    Color textColor;
                    float textWidth;
                    float scaleY;
                    float scaleX;
                    if (GlobalCollection.CurrentPatientImage != null)
                    {
                        // The shared image is cloned so the horizontal flip does not alter it; the
                        // flipped copy is drawn and then disposed.
                        if ((StaticMethods.FixDisplayName(Screen.FromControl(this.pbClone).DeviceName) == GlobalCollection.PrimaryDisplayName) && GlobalCollection.CurUserProfile.MirrorPatientScreen)
                        {
                            mirrored = (Image)GlobalCollection.CurrentPatientImage.Clone();
                            mirrored.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            e.Graphics.DrawImage(mirrored, this.pbClone.Bounds);
                            mirrored.Dispose();
                        }
                        else
                        {
                            e.Graphics.DrawImage(GlobalCollection.CurrentPatientImage, this.pbClone.Bounds);
                        }
                        if (GlobalCollection.ShowArrowIndicator && !GlobalCollection.MouseHidden)
                        {
                            if (StaticMethods.FixDisplayName(Screen.FromControl(this.pbClone).DeviceName) == GlobalCollection.PrimaryDisplayName)
                            {
                                // On the primary display this picture box is the canvas, so mouse
                                // coordinates are used as they are.
                                e.Graphics.DrawImage(GlobalCollection.ArrowIndicator, (float) (GlobalCollection.MouseMoveX + GlobalCollection.ArrowIndicatorXOffset), (float) (GlobalCollection.MouseMoveY + GlobalCollection.ArrowIndicatorYOffset));
                            }
                            else
                            {
                                // Maps canvas coordinates into this window. For example, a canvas
                                // 1000 wide and a box 500 wide give scaleX 2, so a mouse X of 400
                                // is drawn at 200 plus the offset.
                                scaleX = ((float) GlobalCollection.CanvasSize.Width) / ((float) this.pbClone.Width);
                                scaleY = ((float) GlobalCollection.CanvasSize.Height) / ((float) this.pbClone.Height);
                                e.Graphics.DrawImage(GlobalCollection.ArrowIndicator, (float) ((GlobalCollection.MouseMoveX / scaleX) + GlobalCollection.ArrowIndicatorXOffset), (float) ((GlobalCollection.MouseMoveY / scaleY) + GlobalCollection.ArrowIndicatorYOffset));
                            }
                        }
                        // The label appears only while uptime is below ShowSecondScreenDuration
                        // seconds.
                        if (GlobalCollection.Uptime < TimeSpan.FromSeconds(GlobalCollection.ShowSecondScreenDuration))
                        {
                            if (StaticMethods.FixDisplayName(Screen.FromControl(this.pbClone).DeviceName) != GlobalCollection.PrimaryDisplayName)
                            {
                                textColor = Color.White;
                                // Gray replaces white on a white canvas so the label stays
                                // visible.
                                if (GlobalCollection.CanvasColor == Color.White)
                                {
                                    textColor = Color.Gray;
                                }
                                text = "Secondary Display";
                                // The font size is 8% of the box height, so a 500-pixel-high box
                                // gives 40. The measured width centres the text horizontally 20
                                // pixels from the top, drawn at alpha 130 so it is
                                // semi-transparent.
                                font = new Font("Calibri", ((float) this.pbClone.Height) * 0.08f, FontStyle.Bold);
                                textWidth = e.Graphics.MeasureString(text, font).Width;
                                e.Graphics.DrawString(text, font, new SolidBrush(Color.FromArgb(130, textColor)), (float) ((this.pbClone.Width / 2) - (textWidth / 2f)), 20f);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void pbClone_SizeChanged(object sender, EventArgs e)
        {
            this.mySizeChanged();
        }

        /// <summary>
        /// A screensaver image update only needs a repaint, which pulls the current image again.
        /// </summary>
        private void Screensaver_ImageUpdated()
        {
            this.pbClone.Invalidate();
        }

        /// <summary>
        /// The setter wraps: a value past the last screen returns to the first, and a value below
        /// the first goes to the last.
        /// </summary>
        public int CurScreenBoundsIndex
        {
            get
            {
                return this.curScreenBoundsIndex;
            }
            set
            {
                if (value > Screen.AllScreens.GetUpperBound(0))
                {
                    this.curScreenBoundsIndex = Screen.AllScreens.GetLowerBound(0);
                }
                else if (value < Screen.AllScreens.GetLowerBound(0))
                {
                    this.curScreenBoundsIndex = Screen.AllScreens.GetUpperBound(0);
                }
                else
                {
                    this.curScreenBoundsIndex = value;
                }
            }
        }
    }
}
