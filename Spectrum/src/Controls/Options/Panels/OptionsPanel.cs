/*
 * Base control for option pages. It paints a gradient background with a header line and rebuilds
 * the gradient brush whenever the size, colours or angle change. Mouse-wheel input is forwarded to
 * the virtual MouseScroll. Save runs the virtual SaveChanges and then executes the SQL from the
 * virtual SaveSql, unless that SQL is "GO". Subclasses override SaveChanges, SaveSql, Cancel,
 * Shown and PaintBackground to supply their own behaviour.
 */
namespace Spectrum.Controls.Options.Panels
{
    using Libraries;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class OptionsPanel : UserControl
    {
        protected string errtext = "";
        private string header = "This option has not been implemented yet.";
        private Color Color1 = Color.SteelBlue;
        private Color Color2 = Color.SkyBlue;
        private IContainer components = null;
        /// <summary>
        /// Save acts only while this is true.
        /// </summary>
        public bool Changed = false;
        private Brush headerColor = Brushes.Black;
        private Font headerFont = new Font("Calibri", 15f);
        private bool hideMainSave = false;
        /// <summary>
        /// Sized from ClientRectangle, so the brush must be rebuilt whenever the size, either
        /// colour or the angle changes; SizeChanged and each gradient setter do this.
        /// </summary>
        protected LinearGradientBrush grBrush;
        private int lineGradientAngle = 90;
        public string SaveCaption = "";
        public string SaveDescription = "";

        public OptionsPanel()
        {
            this.InitializeComponent();
            base.ForeColor = Color.Black;
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.Margin = new Padding(0);
            // InitializeComponent has already given the control a non-zero size, so the client
            // rectangle is usable for the brush here.
            this.grBrush = new LinearGradientBrush(base.ClientRectangle, this.Color1, this.Color2, (float) this.GradientAngle);
            // The wheel handler is attached here rather than in InitializeComponent, and it only
            // forwards to the overridable MouseScroll.
            base.MouseWheel += new MouseEventHandler(this.OptionsPanel_MouseWheel);
        }

        public virtual void Cancel()
        {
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
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Name = "OptionsPanel";
            base.Size = new Size(0x1f7, 0x169);
            base.Paint += new PaintEventHandler(this.OptionsPanel_Paint);
            base.ParentChanged += new EventHandler(this.OptionsPanel_ParentChanged);
            base.SizeChanged += new EventHandler(this.OptionsPanel_SizeChanged);
            base.KeyDown += new KeyEventHandler(this.OptionsPanel_KeyDown);
            base.ResumeLayout(false);
        }

        public virtual void MouseScroll(MouseEventArgs e)
        {
        }

        private void OptionsPanel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.I)
            {
                if (this.errtext != "")
                {
                    MessageBox.Show(this.errtext);
                }
            }
        }

        private void OptionsPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            this.MouseScroll(e);
        }

        protected virtual void OptionsPanel_Paint(object sender, PaintEventArgs e)
        {
            this.PaintBackground(e.Graphics);
        }

        private void OptionsPanel_ParentChanged(object sender, EventArgs e)
        {
        }

        private void OptionsPanel_SizeChanged(object sender, EventArgs e)
        {
            // LinearGradientBrush rejects a rectangle with zero width or height, so a collapsed
            // panel keeps its previous brush instead of throwing.
            if ((base.Width == 0) || (base.Height == 0))
            {
                return;
            }
            this.grBrush = new LinearGradientBrush(base.ClientRectangle, this.Color1, this.Color2, (float) this.GradientAngle);
            base.Invalidate();
        }

        /// <summary>
        /// Fills the whole control with the current gradient and draws the header text 20 pixels in
        /// from the top-left corner; subclasses can override this to paint more.
        /// </summary>
        public virtual void PaintBackground(Graphics gfx)
        {
            Rectangle rect = new Rectangle(0, 0, base.Width, base.Height);
            gfx.FillRectangle(this.grBrush, rect);
            gfx.DrawString(this.header, this.headerFont, this.headerColor, 20f, 20f);
        }

        /// <summary>
        /// SaveChanges runs before SaveSql is read, so an override can prepare the state that its
        /// SQL property builds from.
        /// </summary>
        public void Save()
        {
            if (this.Changed)
            {
                this.SaveChanges();
                // "GO" is the default SaveSql and marks a panel with no SQL to run. A panel that
                // keeps the default therefore only gets its SaveChanges call.
                if (this.SaveSql != "GO")
                {
                    DatabaseObject.DoNonQuery(this.SaveSql);
                }
            }
        }

        public virtual void SaveChanges()
        {
        }

        public virtual void Shown()
        {
        }

        public System.Drawing.Color GradientColor1
        {
            get
            {
                return this.Color1;
            }
            set
            {
                this.Color1 = value;
                // The brush is rebuilt with both colours and the angle together, and Invalidate
                // makes the next paint use it.
                this.grBrush = new LinearGradientBrush(base.ClientRectangle, this.Color1, this.Color2, (float) this.GradientAngle);
                base.Invalidate();
            }
        }

        public System.Drawing.Color GradientColor2
        {
            get
            {
                return this.Color2;
            }
            set
            {
                this.Color2 = value;
                this.grBrush = new LinearGradientBrush(base.ClientRectangle, this.Color1, this.Color2, (float) this.GradientAngle);
                base.Invalidate();
            }
        }

        public int GradientAngle
        {
            get
            {
                return this.lineGradientAngle;
            }
            set
            {
                this.lineGradientAngle = value;
                // Reads the field directly; it has just been assigned the same value the property
                // would return.
                this.grBrush = new LinearGradientBrush(base.ClientRectangle, this.Color1, this.Color2, (float) this.lineGradientAngle);
                base.Invalidate();
            }
        }

        public Brush HeaderColor
        {
            get
            {
                return this.headerColor;
            }
            set
            {
                this.headerColor = value;
                base.Invalidate();
            }
        }

        public Font HeaderFont
        {
            get
            {
                return this.headerFont;
            }
            set
            {
                this.headerFont = value;
            }
        }

        public string HeaderMessage
        {
            get
            {
                return this.header;
            }
            set
            {
                this.header = value;
                base.Invalidate();
            }
        }

        internal bool HideMainSave
        {
            get
            {
                return this.hideMainSave;
            }
            set
            {
                this.hideMainSave = value;
            }
        }
        
        /// <summary>
        /// The "GO" default tells Save to skip the database call.
        /// </summary>
        public virtual string SaveSql
        {
            get
            {
                return "GO";
            }
        }
    }
}
