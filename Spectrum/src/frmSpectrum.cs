/*
 * Holds the examiner form's state, its property wrappers and its designer-built layout. Most
 * properties forward to shared holders (GlobalCollection, VATool, Screensaver), so the values are
 * seen outside this form. The image and screen indices wrap around in their setters, and the image
 * index is clamped when read. Setters for the visual-acuity (VA) and contrast modes also switch
 * their side-toolbar buttons. InitializeComponent builds hidden top, bottom, right and side tool
 * strips over a picture box that fills the form, and wires their events to handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Spectrum.Controls;

namespace Spectrum
{
    public partial class frmSpectrum : Form
    {
        #region Events
        public event VoidDelegate ShowAccountScreenRequested;
        public delegate void VoidDelegate();
        /// <summary>
        /// Used by SettsbVALineSpacingEnabled to call itself again on the UI thread through Invoke.
        /// </summary>
        public delegate void BoolDelegate(bool value);
        #endregion

        #region Variables
        DateTime dtTimerStart;
        private Size PresetScalingSize;
        public Form frmParent;

        /// <summary>
        /// Both imgFolderPos and RandomImagePos read FileNames.Length, so the array must be
        /// assigned before either is used.
        /// </summary>
        string[] FileNames;
        private string ImageFolderPath;
        private Bitmap GreyScaleTemp;

        private Thread SequenceThread;
        private Thread BlackPauseThread;
        private Thread SlideThread;

        private Rectangle destRect;
        private Rectangle srcRect;
        private Image ImageToPrint;
        private DialogResult MessageboxAnswer;

        private ToolStripButton btnTimer;
        private ToolStripButton tsbNext;
        private ToolStripButton tsbPrev;

        int PreMouseRotate;

        internal VAPainter VATool;

        internal TestPainter tpTool;

        private Cursor CurrentCursor;

        /// <summary>
        /// Win32 mouse_event from user32, which sends synthetic mouse input to the system.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "mouse_event", CallingConvention = CallingConvention.StdCall)]
        static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);

        #endregion

        #region Properties
        /// <summary>
        /// get/ set preset image position
        /// </summary>
        private int imgFolderPos
        {
            // When FolderImageOrder is "Rdm", each read returns a fresh random index, so two reads
            // in a row can differ. Otherwise the stored value is clamped: with 5 files, a stored 7
            // reads as 4 and a stored -2 reads as 0.
            get {
                if (FolderImageOrder == "Rdm")
                    return RandomImagePos;
                else if (imgfolderPos < 0)
                    return 0;
                else if (imgfolderPos >= FileNames.Length)
                    return FileNames.Length - 1;
                else
                    return imgfolderPos; 
            }
            // The setter wraps instead of clamping. With 5 files, setting 5 stores 0 and setting
            // -1 stores 4, so stepping forward or back cycles through the folder.
            set
            {
                // if less than 0, load last image
                if (value < 0)
                {
                    // Stores the last index directly in the field.
                    // For an empty FileNames array this stores -1, and the getter then returns 0.
                    imgfolderPos = FileNames.Length - 1;
                }
                // over last image index, load start position
                else if (value >= FileNames.Length)
                {
                    // Stores 0 directly, so stepping past the last
                    // image wraps back to the first.
                    imgfolderPos = 0;
                }
                else
                {
                    imgfolderPos = value;
                }
            }
        }

        private int RandomImagePos
        {
            // With an empty FileNames array, Next(0, 0) returns 0.
            get
            {
                // The upper bound of Random.Next is exclusive. With 5 files this returns 0 to 4,
                // so every file can be picked, and with 1 file it returns 0.
                return rdm.Next(0, FileNames.Length);
                
            }
        }

        public int CurScreenBoundsIndex
        {
            get { return curScreenBoundsIndex; }
            // Wraps across the available monitors. With 3 screens (bounds 0 to 2), setting 3
            // stores 0 and setting -1 stores 2, so cycling never leaves the range.
            set
            {
                if (value > Screen.AllScreens.GetUpperBound(0))
                {
                    curScreenBoundsIndex = Screen.AllScreens.GetLowerBound(0);
                }
                else if (value < Screen.AllScreens.GetLowerBound(0))
                {
                    curScreenBoundsIndex = Screen.AllScreens.GetUpperBound(0);
                }
                else
                {
                    curScreenBoundsIndex = value;
                }
            }
        }

        private DateTime LastMouseActivity
        {
            get
            {
                return lastmouseActivity;
            }
            // Writes the lastActivity field directly rather than through LastInputActivity, so
            // Screensaver.LastInputActivity is not updated on this path.
            set
            {
                lastmouseActivity = value;
                lastActivity = value;
            }
        }

        private DateTime LastInputActivity
        {
            get
            {
                return lastActivity;
            }
            // Also pushes the time to Screensaver, so anything reading
            // Screensaver.LastInputActivity sees the same moment.
            set
            {
                lastActivity = value;
                Screensaver.LastInputActivity = value;
            }
        }

        private bool MouseHidden
        {
            // The flag lives in GlobalCollection, so every reader of GlobalCollection.MouseHidden
            // shares it.
            get
            {
                return GlobalCollection.MouseHidden;
            }

            set
            {
                GlobalCollection.MouseHidden = value;
            }
        }

        private bool DisableMouseHide
        {
            get
            {
                return disableMouseHide;
            }

            set
            {
                if (disableMouseHide == value)
                    return;
                disableMouseHide = value;
            }
        }
        
        private bool ButtonClickedRunning
        {
            get
            {
                return buttonClickedRunning;
            }
            // Each assignment of true calls UpdateImage, even when the value was already true.
            // Assigning false only stores it.
            set
            {
                buttonClickedRunning = value;
                if (value)
                    UpdateImage();
       
            }
        }

        internal DateTime ExpiryDate
        {
            get
            {
                return GlobalCollection.ExpiryDate;
            }
            set
            {
                GlobalCollection.ExpiryDate = value;
            }
        }

        private int SeqPos
        {
            get
            {
                return seqPos;
            }
            set
            {
				// While SeqPosLock is true, every write is silently dropped and seqPos keeps its
				// old value.
				if (!SeqPosLock)
               	seqPos = value;
            }
        }

        private int NextRotateAngle
        {
            get
            {
                return GlobalCollection.NextRotateAngle;
            }
            set
            {
                GlobalCollection.NextRotateAngle = value;
            }
        }

        public Size ToolbarScalingSize
        {
            // Only tsTop's scaling size is read back. The setter goes through SetToolbarIconSize
            // instead of setting tsTop directly.
            get { return tsTop.ImageScalingSize; }
            set { SetToolbarIconSize(value); }
        }

        private bool VAMode
        {
            get { return vamode; }
            // Storing the flag and enabling the VA layout button happen together, and the button
            // update goes through the helper so the setter can be called from any thread.
            set 
            { 
                vamode = value;
                SettsbVALineSpacingEnabled(value);
            }
        }

        private void SettsbVALineSpacingEnabled(bool val)
        {
            // Off the UI thread, Invoke runs this method again on the UI thread and waits, and
            // that second call takes the else branch.
            if (this.InvokeRequired)
            {
                BoolDelegate deleg = new BoolDelegate(SettsbVALineSpacingEnabled);
                this.Invoke(deleg, val);
            }
            else
                tsbVALineSpacing.Enabled = val;
        }

        /// <summary>
        /// Stored on VATool, so VATool must be assigned before this property or StaticVAMode is
        /// used.
        /// </summary>
        private bool ETDRSMode
        {
            get
            {
                return VATool.ETDRSMode;
            }
            set
            {
                VATool.ETDRSMode = value;
            }
        }

        private bool StaticVAMode
        {
            get
            {
                return VATool.StaticVAMode;
            }
            set
            {
                VATool.StaticVAMode = value;
            }
        }

        public double VALineHeightRatio
        {
            get
            {
                return VATool.GetLineheightRatio();
            }
            // Stores the ratio on VATool and redraws only while VATool is active. An inactive tool
            // keeps the new ratio for later.
            set
            {
                VATool.SetLineheightRatio(value);
                if (VATool.Active)
                {
                    VATool.UpdateFinished();
                    VATool.RedrawVA();
                }
            }
        }

        public float VALineHorizontalRatio
        {
            get
            {
                return VATool.GetHorizontalSpaceRatio();
            }
            // While active, marks VATool as updated, finishes the update, then redraws, in that
            // order.
            set
            {
                VATool.SetHorizontalSpaceRatio(value);
                if (VATool.Active)
                {
                    VATool.Updated = true;
                    VATool.UpdateFinished();
                    VATool.RedrawVA();
                }
            }
        }

        public double VALineMaximumLineHeightPercentage
        {
            get
            {
                return VATool.GetMaximumLineHeightPercentage();
            }
            // Same sequence as VALineHorizontalRatio: store the value, then mark updated, finish
            // and redraw only while VATool is active.
            set
            {
                VATool.SetMaximumLineHeightPercentage(value);
                if (VATool.Active)
                {
                    VATool.Updated = true;
                    VATool.UpdateFinished();
                    VATool.RedrawVA();
                }
            }
        }

        private bool ContrastMode
        {
            get { return contrastmode; }
            set
            {
                // The chained assignment stores the flag and enables or disables the contrast
                // layout button in one step, so the two cannot diverge.
                tsbContrastLineSpacing.Enabled = contrastmode = value;
            }
        }
        private GlobalCollection.TestButton[] Menus
        {
            get
            {
                return GlobalCollection.Menus;
            }
        }
		#endregion Properties

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed;
        ///  otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no container-owned components, so it is
            // disposed only when it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(frmSpectrum));
            this.tsBottom = new System.Windows.Forms.ToolStrip();
            this.tsCurWhiteArrow = new System.Windows.Forms.ToolStrip();
            this.tsCurLabel = new System.Windows.Forms.ToolStripLabel();
            this.tsCurRedRt = new System.Windows.Forms.ToolStripButton();
            this.tsCurRedLt = new System.Windows.Forms.ToolStripButton();
            this.tsCurRedUp = new System.Windows.Forms.ToolStripButton();
            this.tsCurRedCir = new System.Windows.Forms.ToolStripButton();
            this.tsCurWin = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnWheelChair = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsVoice1 = new System.Windows.Forms.ToolStripButton();
            this.tsVoice2 = new System.Windows.Forms.ToolStripButton();
            this.tsVoice3 = new System.Windows.Forms.ToolStripButton();
            this.tsVoice4 = new System.Windows.Forms.ToolStripButton();
            this.tsBtnStop = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsRandomize = new System.Windows.Forms.ToolStripButton();
            this.tsTop = new System.Windows.Forms.ToolStrip();
            this.lblBottomTooltip = new System.Windows.Forms.Label();
            this.lblTopTooltip = new System.Windows.Forms.Label();
            this.tsSide = new System.Windows.Forms.ToolStrip();
            this.tsbIconSize = new System.Windows.Forms.ToolStripButton();
            this.tsbVALineSpacing = new System.Windows.Forms.ToolStripButton();
            this.tsbContrastLineSpacing = new System.Windows.Forms.ToolStripButton();
            this.lblTextDescription = new System.Windows.Forms.Label();
            this.pbTest = new Spectrum.Controls.VSyncPictureBox();
            this.tsCurWhiteArrow.SuspendLayout();
            this.tsSide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTest)).BeginInit();
            this.SuspendLayout();
            // 
            // tsBottom
            // 
            this.tsBottom.AutoSize = false;
            this.tsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsBottom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsBottom.ImageScalingSize = new System.Drawing.Size(60, 60);
            this.tsBottom.Location = new System.Drawing.Point(0, 897);
            this.tsBottom.Name = "tsBottom";
            this.tsBottom.Size = new System.Drawing.Size(1314, 75);
            this.tsBottom.TabIndex = 14;
            this.tsBottom.Text = "ToolStrip2";
            this.tsBottom.Visible = false;
            this.tsBottom.SizeChanged += new System.EventHandler(this.ToolStrip_SizeChanged);
            // 
            // tsCurWhiteArrow
            // 
            this.tsCurWhiteArrow.AutoSize = false;
            this.tsCurWhiteArrow.CanOverflow = false;
            this.tsCurWhiteArrow.Dock = System.Windows.Forms.DockStyle.Right;
            this.tsCurWhiteArrow.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsCurWhiteArrow.ImageScalingSize = new System.Drawing.Size(60, 60);
            this.tsCurWhiteArrow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCurLabel,
            this.tsCurRedRt,
            this.tsCurRedLt,
            this.tsCurRedUp,
            this.tsCurRedCir,
            this.tsCurWin,
            this.ToolStripSeparator1,
            this.tsBtnWheelChair,
            this.ToolStripSeparator2,
            this.tsVoice1,
            this.tsVoice2,
            this.tsVoice3,
            this.tsVoice4,
            this.tsBtnStop,
            this.ToolStripSeparator3,
            this.tsRandomize});
            this.tsCurWhiteArrow.Location = new System.Drawing.Point(1248, 0);
            this.tsCurWhiteArrow.Name = "tsCurWhiteArrow";
            this.tsCurWhiteArrow.Size = new System.Drawing.Size(66, 972);
            this.tsCurWhiteArrow.TabIndex = 15;
            this.tsCurWhiteArrow.Text = "ToolStrip2";
            this.tsCurWhiteArrow.Visible = false;
            this.tsCurWhiteArrow.SizeChanged += new System.EventHandler(this.ToolStrip_SizeChanged);
            this.tsCurWhiteArrow.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsCurWhiteArrow_ItemClicked);
            this.tsCurWhiteArrow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsCurWhiteArrow_MouseMove);
            this.tsCurWhiteArrow.MouseLeave += new System.EventHandler(this.tsCurWhiteArrow_MouseLeave);
            // 
            // tsCurLabel
            // 
            this.tsCurLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCurLabel.Image = ((System.Drawing.Image)(resources.GetObject("tsCurLabel.Image")));
            this.tsCurLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsCurLabel.Name = "tsCurLabel";
            this.tsCurLabel.Size = new System.Drawing.Size(64, 60);
            // 
            // tsCurRedRt
            // 
            this.tsCurRedRt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCurRedRt.Image = ((System.Drawing.Image)(resources.GetObject("tsCurRedRt.Image")));
            this.tsCurRedRt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCurRedRt.Name = "tsCurRedRt";
            this.tsCurRedRt.Size = new System.Drawing.Size(64, 64);
            this.tsCurRedRt.Tag = "1";
            this.tsCurRedRt.Text = "Red Right Arrow Cursor";
            this.tsCurRedRt.ToolTipText = "Red Right Arrow Cursor";
            // 
            // tsCurRedLt
            // 
            this.tsCurRedLt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCurRedLt.Image = ((System.Drawing.Image)(resources.GetObject("tsCurRedLt.Image")));
            this.tsCurRedLt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCurRedLt.Name = "tsCurRedLt";
            this.tsCurRedLt.Size = new System.Drawing.Size(64, 64);
            this.tsCurRedLt.Tag = "3";
            this.tsCurRedLt.Text = "Red Left Arrow Cursor";
            this.tsCurRedLt.ToolTipText = "Red Left Arrow Cursor";
            // 
            // tsCurRedUp
            // 
            this.tsCurRedUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCurRedUp.Image = ((System.Drawing.Image)(resources.GetObject("tsCurRedUp.Image")));
            this.tsCurRedUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCurRedUp.Name = "tsCurRedUp";
            this.tsCurRedUp.Size = new System.Drawing.Size(64, 64);
            this.tsCurRedUp.Tag = "2";
            this.tsCurRedUp.Text = "Red Up Arrow Cursor";
            this.tsCurRedUp.ToolTipText = "Red Up Arrow Cursor";
            // 
            // tsCurRedCir
            // 
            this.tsCurRedCir.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCurRedCir.Image = ((System.Drawing.Image)(resources.GetObject("tsCurRedCir.Image")));
            this.tsCurRedCir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCurRedCir.Name = "tsCurRedCir";
            this.tsCurRedCir.Size = new System.Drawing.Size(64, 64);
            this.tsCurRedCir.Tag = "4";
            this.tsCurRedCir.Text = "Red Dot";
            this.tsCurRedCir.ToolTipText = "Red Dot Cursor";
            // 
            // tsCurWin
            // 
            this.tsCurWin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCurWin.Image = ((System.Drawing.Image)(resources.GetObject("tsCurWin.Image")));
            this.tsCurWin.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsCurWin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCurWin.Name = "tsCurWin";
            this.tsCurWin.Size = new System.Drawing.Size(64, 64);
            this.tsCurWin.Tag = "5";
            this.tsCurWin.Text = "Windows Default cursor";
            this.tsCurWin.ToolTipText = "Windows Default cursor";
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(64, 6);
            // 
            // tsBtnWheelChair
            // 
            this.tsBtnWheelChair.CheckOnClick = true;
            this.tsBtnWheelChair.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnWheelChair.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnWheelChair.Image")));
            this.tsBtnWheelChair.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnWheelChair.Name = "tsBtnWheelChair";
            this.tsBtnWheelChair.Size = new System.Drawing.Size(64, 64);
            this.tsBtnWheelChair.Text = "Wheelchair";
            // 
            // ToolStripSeparator2
            // 
            this.ToolStripSeparator2.Name = "ToolStripSeparator2";
            this.ToolStripSeparator2.Size = new System.Drawing.Size(64, 6);
            // 
            // tsVoice1
            // 
            this.tsVoice1.AutoToolTip = false;
            this.tsVoice1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsVoice1.Image = global::Spectrum.Properties.Resources.voice1;
            this.tsVoice1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVoice1.Name = "tsVoice1";
            this.tsVoice1.Size = new System.Drawing.Size(64, 64);
            // 
            // tsVoice2
            // 
            this.tsVoice2.AutoToolTip = false;
            this.tsVoice2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsVoice2.Image = global::Spectrum.Properties.Resources.voice2;
            this.tsVoice2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVoice2.Name = "tsVoice2";
            this.tsVoice2.Size = new System.Drawing.Size(64, 64);
            this.tsVoice2.Text = "ToolStripButton2";
            // 
            // tsVoice3
            // 
            this.tsVoice3.AutoToolTip = false;
            this.tsVoice3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsVoice3.Image = global::Spectrum.Properties.Resources.voice3;
            this.tsVoice3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVoice3.Name = "tsVoice3";
            this.tsVoice3.Size = new System.Drawing.Size(64, 64);
            this.tsVoice3.Text = "ToolStripButton3";
            // 
            // tsVoice4
            // 
            this.tsVoice4.AutoToolTip = false;
            this.tsVoice4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsVoice4.Image = global::Spectrum.Properties.Resources.voice4;
            this.tsVoice4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVoice4.Name = "tsVoice4";
            this.tsVoice4.Size = new System.Drawing.Size(64, 64);
            this.tsVoice4.Text = "ToolStripButton4";
            // 
            // tsBtnStop
            // 
            this.tsBtnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnStop.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnStop.Image")));
            this.tsBtnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnStop.Name = "tsBtnStop";
            this.tsBtnStop.Size = new System.Drawing.Size(64, 64);
            this.tsBtnStop.Text = "Stop";
            // 
            // ToolStripSeparator3
            // 
            this.ToolStripSeparator3.Name = "ToolStripSeparator3";
            this.ToolStripSeparator3.Size = new System.Drawing.Size(64, 6);
            // 
            // tsRandomize
            // 
            this.tsRandomize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRandomize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRandomize.Name = "tsRandomize";
            this.tsRandomize.Size = new System.Drawing.Size(64, 4);
            this.tsRandomize.Text = "Rand";
            this.tsRandomize.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsRandomize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsRandomize.ToolTipText = "Randomize";
            this.tsRandomize.Click += new System.EventHandler(this.tsRandomize_Click);
            // 
            // tsTop
            // 
            this.tsTop.AutoSize = false;
            this.tsTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTop.ImageScalingSize = new System.Drawing.Size(60, 60);
            this.tsTop.Location = new System.Drawing.Point(0, 0);
            this.tsTop.Name = "tsTop";
            this.tsTop.Size = new System.Drawing.Size(1314, 75);
            this.tsTop.TabIndex = 16;
            this.tsTop.Text = "ToolStrip1";
            this.tsTop.Visible = false;
            this.tsTop.SizeChanged += new System.EventHandler(this.ToolStrip_SizeChanged);
            // 
            // lblBottomTooltip
            // 
            this.lblBottomTooltip.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblBottomTooltip.AutoSize = true;
            this.lblBottomTooltip.BackColor = System.Drawing.Color.Transparent;
            this.lblBottomTooltip.Font = new System.Drawing.Font("Calibri", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBottomTooltip.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblBottomTooltip.Location = new System.Drawing.Point(668, 865);
            this.lblBottomTooltip.Name = "lblBottomTooltip";
            this.lblBottomTooltip.Size = new System.Drawing.Size(0, 33);
            this.lblBottomTooltip.TabIndex = 17;
            this.lblBottomTooltip.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblBottomTooltip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblBottomTooltip_MouseMove);
            // 
            // lblTopTooltip
            // 
            this.lblTopTooltip.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTopTooltip.AutoSize = true;
            this.lblTopTooltip.BackColor = System.Drawing.Color.Transparent;
            this.lblTopTooltip.Font = new System.Drawing.Font("Calibri", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTopTooltip.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblTopTooltip.Location = new System.Drawing.Point(580, 75);
            this.lblTopTooltip.Name = "lblTopTooltip";
            this.lblTopTooltip.Size = new System.Drawing.Size(0, 33);
            this.lblTopTooltip.TabIndex = 18;
            this.lblTopTooltip.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tsSide
            // 
            this.tsSide.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tsSide.Dock = System.Windows.Forms.DockStyle.None;
            this.tsSide.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsSide.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsSide.ImageScalingSize = new System.Drawing.Size(60, 60);
            this.tsSide.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbIconSize,
            this.tsbVALineSpacing,
            this.tsbContrastLineSpacing});
            this.tsSide.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tsSide.Location = new System.Drawing.Point(0, 381);
            this.tsSide.Name = "tsSide";
            this.tsSide.ShowItemToolTips = false;
            this.tsSide.Size = new System.Drawing.Size(103, 242);
            this.tsSide.TabIndex = 19;
            this.tsSide.Text = "ToolStrip1";
            this.tsSide.Visible = false;
            // 
            // tsbIconSize
            // 
            this.tsbIconSize.Image = ((System.Drawing.Image)(resources.GetObject("tsbIconSize.Image")));
            this.tsbIconSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbIconSize.Name = "tsbIconSize";
            this.tsbIconSize.Size = new System.Drawing.Size(101, 77);
            this.tsbIconSize.Text = "Icon Sizes";
            this.tsbIconSize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbIconSize.Click += new System.EventHandler(this.tsbIconSize_Click);
            // 
            // tsbVALineSpacing
            // 
            this.tsbVALineSpacing.Image = ((System.Drawing.Image)(resources.GetObject("tsbVALineSpacing.Image")));
            this.tsbVALineSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVALineSpacing.Name = "tsbVALineSpacing";
            this.tsbVALineSpacing.Size = new System.Drawing.Size(101, 77);
            this.tsbVALineSpacing.Text = "VA Layout";
            this.tsbVALineSpacing.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbVALineSpacing.Click += new System.EventHandler(this.tsbVALineSpacing_Click);
            // 
            // tsbContrastLineSpacing
            // 
            this.tsbContrastLineSpacing.Image = ((System.Drawing.Image)(resources.GetObject("tsbContrastLineSpacing.Image")));
            this.tsbContrastLineSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContrastLineSpacing.Name = "tsbContrastLineSpacing";
            this.tsbContrastLineSpacing.Size = new System.Drawing.Size(101, 77);
            this.tsbContrastLineSpacing.Text = "Contrast Layout";
            this.tsbContrastLineSpacing.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbContrastLineSpacing.Click += new System.EventHandler(this.tsbContrastLineSpacing_Click);
            // 
            // lblTextDescription
            // 
            this.lblTextDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTextDescription.AutoSize = true;
            this.lblTextDescription.BackColor = System.Drawing.Color.Black;
            this.lblTextDescription.Font = new System.Drawing.Font("Calibri", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextDescription.ForeColor = System.Drawing.Color.White;
            this.lblTextDescription.Location = new System.Drawing.Point(12, 865);
            this.lblTextDescription.Name = "lblTextDescription";
            this.lblTextDescription.Size = new System.Drawing.Size(0, 33);
            this.lblTextDescription.TabIndex = 18;
            this.lblTextDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblTextDescription.Visible = false;
            // 
            // pbTest
            // 
            this.pbTest.BackColor = System.Drawing.Color.Transparent;
            this.pbTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbTest.Location = new System.Drawing.Point(0, 0);
            this.pbTest.Name = "pbTest";
            this.pbTest.Size = new System.Drawing.Size(1314, 972);
            this.pbTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTest.TabIndex = 13;
            this.pbTest.TabStop = false;
            this.pbTest.DoubleClick += new System.EventHandler(this.pbTest_DoubleClick);
            this.pbTest.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Spectrum_MouseMove);
            this.pbTest.Click += new System.EventHandler(this.pbTest_Click);
            this.pbTest.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbTest_MouseDown);
            this.pbTest.Paint += new System.Windows.Forms.PaintEventHandler(this.pbTest_Paint);
            this.pbTest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbTest_MouseUp);
            this.pbTest.SizeChanged += new System.EventHandler(this.pbTest_SizeChanged);
            // 
            // frmSpectrum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1314, 972);
            this.Controls.Add(this.lblBottomTooltip);
            this.Controls.Add(this.lblTextDescription);
            this.Controls.Add(this.lblTopTooltip);
            this.Controls.Add(this.tsTop);
            this.Controls.Add(this.tsBottom);
            this.Controls.Add(this.tsCurWhiteArrow);
            this.Controls.Add(this.tsSide);
            this.Controls.Add(this.pbTest);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "frmSpectrum";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Spectrum 5 Examiner View";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmSpectrum_Load);
            this.SizeChanged += new System.EventHandler(this.frmSpectrum_SizeChanged);
            this.Shown += new System.EventHandler(this.frmSpectrum_Shown);
            this.VisibleChanged += new System.EventHandler(this.frmSpectrum_VisibleChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSpectrum_FormClosed);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSpectrum_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSpectrum_KeyDown);
            this.tsCurWhiteArrow.ResumeLayout(false);
            this.tsCurWhiteArrow.PerformLayout();
            this.tsSide.ResumeLayout(false);
            this.tsSide.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTest)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Controls created in InitializeComponent. All four tool strips start with Visible set to
        /// false.
        /// </summary>
        internal System.Windows.Forms.ToolStrip tsBottom;
        /// <summary>
        /// Right-docked strip holding the cursor choices, the wheelchair toggle, the voice buttons,
        /// stop and randomize. ItemClicked, MouseMove and MouseLeave on it are routed to handlers.
        /// </summary>
        internal System.Windows.Forms.ToolStrip tsCurWhiteArrow;
        internal System.Windows.Forms.ToolStripButton tsCurRedRt;
        internal System.Windows.Forms.ToolStripButton tsCurRedLt;
        internal System.Windows.Forms.ToolStripButton tsCurRedUp;
        internal System.Windows.Forms.ToolStripButton tsCurRedCir;
        internal System.Windows.Forms.ToolStripButton tsCurWin;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        internal System.Windows.Forms.ToolStripButton tsBtnWheelChair;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator2;
        internal System.Windows.Forms.ToolStripButton tsVoice1;
        internal System.Windows.Forms.ToolStripButton tsVoice2;
        internal System.Windows.Forms.ToolStripButton tsVoice3;
        internal System.Windows.Forms.ToolStripButton tsVoice4;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator3;
        internal System.Windows.Forms.ToolStripButton tsBtnStop;
        internal System.Windows.Forms.ToolStrip tsTop;
        internal System.Windows.Forms.ToolStripLabel tsCurLabel;
        private System.Windows.Forms.Label lblBottomTooltip;
        private System.Windows.Forms.Label lblTopTooltip;
        /// <summary>
        /// Docked to fill the client area with StretchImage sizing. Its click, double-click, mouse,
        /// paint and resize events all go to form handlers.
        /// </summary>
        private VSyncPictureBox pbTest;
        /// <summary>
        /// Vertical strip on the left holding the icon-size, VA layout and contrast layout buttons.
        /// </summary>
        internal System.Windows.Forms.ToolStrip tsSide;
        private System.Windows.Forms.ToolStripButton tsbIconSize;
        private System.Windows.Forms.ToolStripButton tsbVALineSpacing;
        private System.Windows.Forms.Label lblTextDescription;
        private System.Windows.Forms.ToolStripButton tsbContrastLineSpacing;
        private System.Windows.Forms.ToolStripButton tsRandomize;
        private System.Windows.Forms.ToolStripButton ContrastGlyphButton;
	}
}
