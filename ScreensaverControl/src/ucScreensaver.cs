/*
 * Shows a slideshow that stretches each image to fill the control, choosing from a wide or a
 * square image list by the control's width-to-height ratio. Images load once at construction from
 * Wide and Square subfolders, and embedded resources are used when a folder or its files are
 * missing. StartRotateThread starts a background thread that advances a shared position every
 * DisplayTime milliseconds and runs the picture change on the UI thread. More than fifteen mouse
 * moves, or a direct HideScreenSaver call, stop rotation, restore the cursor and either raise
 * HideRequested or hide the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Properties = DBUpgradeData2.Properties;

namespace ScreensaverControl
{
    public class ucScreensaver : PictureBox
    {
        public event VoidDelegate HideRequested;
        /// <summary>
        /// Read only by LoadImages during construction, so assigning it afterwards does not change
        /// which images are loaded.
        /// </summary>
        public string SreensaverDir = Application.StartupPath + @"\Resources\Sreensaver";
        private int MouseMoveCount = 0;
        /// <summary>
        /// Starts empty so that the first UpdateLayout call always differs from the computed aspect
        /// and sets an image.
        /// </summary>
        private string CurAspect = "";
        private List<Image> ImageListWide = new List<Image>();
        private List<Image> ImageListSquare = new List<Image>();
        private int curpos = 0;
        /// <summary>
        /// Wraps against the wide list's count only: with two wide images, setting 2 gives 0 and
        /// setting -1 gives 1.
        /// </summary>
        private int CurPos
        {
            get { return curpos; }
            set
            {
                if (value < 0) curpos = ImageListWide.Count - 1;
                else if (value >= ImageListWide.Count) curpos = 0;
                else curpos = value;

            }
        }
        /// <summary>
        /// Display period in milliseconds, used up in 50 ms sleeps, so a value that is not a
        /// multiple of 50 rounds up: 120 gives three sleeps, or 150 ms.
        /// </summary>
        public int DisplayTime = 10000;
        private bool RunThreads = false;
        private bool RotateThreadRunning = false;
        /// <summary>
        /// Holds the newest rotation thread, and each thread compares itself with this field to
        /// learn whether it has been replaced.
        /// </summary>
        private volatile Thread RotateThread = null;
        private System.ComponentModel.IContainer components = null;

        public delegate void VoidDelegate();

        public ucScreensaver()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            LoadImages();
            UpdateLayout(false);
        }

        /// <summary>
        /// Files that Image.FromFile cannot read are skipped silently. Unlike the wide list, the
        /// square list gets no fallback when its folder has files but none of them load, so it can
        /// stay empty.
        /// </summary>
        private void LoadImages()
        {
            if (Directory.Exists(SreensaverDir))
            {
                if (Directory.Exists(SreensaverDir + @"\Wide\"))
                {
                    DirectoryInfo dirinfo = new DirectoryInfo(SreensaverDir + @"\Wide\");
                    FileInfo[] fileinfos = dirinfo.GetFiles();
                    if (fileinfos.Length > 0)
                    {
                        foreach (FileInfo fileinfo in fileinfos)
                        {
                            try { ImageListWide.Add(Image.FromFile(fileinfo.FullName)); }
                            catch { }
                        }
                    }
                    else LoadDefaultWideImages();
                }
                else LoadDefaultWideImages();
                if (ImageListWide.Count == 0) LoadDefaultWideImages();

                if (Directory.Exists(SreensaverDir + @"\Square\"))
                {
                    DirectoryInfo dirinfo = new DirectoryInfo(SreensaverDir + @"\Square\");
                    FileInfo[] fileinfos = dirinfo.GetFiles();
                    if (fileinfos.Length > 0)
                    {
                        foreach (FileInfo fileinfo in fileinfos)
                        {
                            try { ImageListSquare.Add(Image.FromFile(fileinfo.FullName)); }
                            catch { }
                        }
                    }
                    else LoadDefaultSquareImages();
                }
                else LoadDefaultSquareImages();

            }
            else
            {
                LoadDefaultImages();
            }

        }

        private void LoadDefaultImages()
        {
            LoadDefaultWideImages();
            LoadDefaultSquareImages();
        }

        private void LoadDefaultWideImages()
        {
            ImageListWide.Add(Properties.Resources.T6_man_web);
            ImageListWide.Add(Properties.Resources.T6_woman_web);
        }

        private void LoadDefaultSquareImages()
        {
            ImageListSquare.Add(Properties.Resources.TXA);

        }

        /// <summary>
        /// Changes the picture only when forced or when the aspect class differs from the one
        /// recorded by the last call, then records the current class.
        /// </summary>
        private void UpdateLayout(bool ForceUpdate)
        {
            if (ForceUpdate || CurAspect != GetAspectType())
            {
                switch (GetAspectType())
                {
                    case "Wide":
                        // The wide list is never empty, since defaults are added whenever no file
                        // in the Wide folder loads.
                        Image = ImageListWide[CurPos];
                        break;
                    case "Square":
                        // The shared position is taken modulo the square count, so with one square
                        // image every position shows that image.
                        if (ImageListSquare.Count > 0) Image = ImageListSquare[CurPos % ImageListSquare.Count];
                        break;
                }
            }

            CurAspect = GetAspectType();
        }

        /// <summary>
        /// A 378x319 control gives about 1.19, so Square, and 1920x1080 gives about 1.78, so Wide.
        /// A zero height makes the division yield infinity or NaN, which both fail the comparison,
        /// so the result is Wide.
        /// </summary>
        private string GetAspectType()
        {
            string Aspect = "Wide";

            if ((double)this.Width / (double)this.Height < 1.4)
            {
                return "Square";
            }

            return Aspect;
        }

        /// <summary>
        /// Resizing re-picks the image only when the ratio crosses 1.4.
        /// </summary>
        private void ucScreensaver_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout(false);
        }

        public void StartRotateThread()
        {
            // Stops a second rotation thread from starting while one is still running and not
            // stopped.
            if (RotateThreadRunning && RunThreads) return;
            HideCursor();
            this.Show();
            RunThreads = true;
            Thread r = new Thread(RotateImages);
            RotateThread = r;
            r.Start();
        }

        /// <summary>
        /// Sets the cursor to an icon made from a new 1x1 bitmap, and any failure leaves the cursor
        /// unchanged.
        /// </summary>
        private void HideCursor()
        {
            try
            {
                Bitmap curBitmap = new Bitmap(1, 1);
                Cursor.Current = new Cursor(curBitmap.GetHicon());
            }
            catch { }
        }

        private void ShowCursor()
        {
            try
            {
                Cursor.Current = Cursors.Arrow;
            }
            catch { }
        }

        private void RotateImages()
        {

            // Returns if a newer rotation thread has already replaced this one; the running flag
            // is checked by StartRotateThread.
            if (Thread.CurrentThread != RotateThread) return;

            RotateThreadRunning = true;
            try
            {
                // RunThreads is checked only between display periods, so after StopRotateThread
                // the thread sleeps out its current period, advances once more and then exits.
                while (RunThreads && Thread.CurrentThread == RotateThread)
                {
                    int remaining = DisplayTime;

                    while (remaining > 0)
                    {
                        Thread.Sleep(50);
                        remaining -= 50;
                    }

                    CurPos++;

                    // Forced so the picture changes even when the aspect class is unchanged; it is
                    // set on the control's own thread once it has a window, and any exception ends
                    // the loop silently.
                    if (this.InvokeRequired)
                        this.Invoke((MethodInvoker)delegate { UpdateLayout(true); });
                    else
                        UpdateLayout(true);
                }
            }
            catch { }

            // Only the thread still held in RotateThread clears the flag, so an old thread that
            // ends cannot mark a newer one as stopped.
            if (Thread.CurrentThread == RotateThread) RotateThreadRunning = false;
        }

        /// <summary>
        /// Only clears the flag, and the thread ends on its own at its next loop check.
        /// </summary>
        public void StopRotateThread()
        {
            ShowCursor();
            RunThreads = false;
        }

        public void HideScreenSaver()
        {
            StopRotateThread(); 
                if (HideRequested != null) // If there are any subscribers
            {
                HideRequested();
            }
            else // Otherwise, clear the display ourselves
            {
                this.Hide();
            }
        }

        private void ucScreensaver_MouseMove(object sender, MouseEventArgs e)
        {
            MouseMoveCount++;
            // Hides on the sixteenth move event, and VisibleChanged resets the count so that each
            // showing starts from zero.
            if (MouseMoveCount > 15) HideScreenSaver();
        }

        private void ucScreensaver_VisibleChanged(object sender, EventArgs e)
        {
            MouseMoveCount = 0;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the starting size of 378x319, which GetAspectType classes as Square, and hooks up
        /// the visibility, mouse-move and resize handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ucScreensaver
            // 
            this.Size = new System.Drawing.Size(378, 319);
            this.SizeMode = PictureBoxSizeMode.StretchImage;
            this.VisibleChanged += new System.EventHandler(ucScreensaver_VisibleChanged);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ucScreensaver_MouseMove);
            this.SizeChanged += new System.EventHandler(this.ucScreensaver_SizeChanged);

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
