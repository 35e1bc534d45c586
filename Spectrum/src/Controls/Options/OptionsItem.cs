using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Spectrum.Controls.Options.Panels;
using Libraries;
using Images.Properties;

namespace Spectrum.Controls.Options
{
    /// <summary>
    /// This partial class is used as the container control for each of the pannels on the Spectrum admin Console.
    /// In Addition to the options panels set the message and command obejcts and image source for the page.
    /// </summary>
    public partial class OptionsItem : UserControl
    {

        #region Construction
        /// <summary>
        /// Init must run after InitializeComponent, so that ClientRectangle already has the
        /// designer size of 225 x 60 when the gradient brush is first built.
        /// </summary>
        public OptionsItem()
        {
            /* Call house keeping job to set control properties and styles */
            InitializeComponent();
            // Paint fills the whole client area itself, so all drawing is kept in WM_PAINT and
            // double buffered to avoid flicker.
            this.SetStyle(
            ControlStyles.AllPaintingInWmPaint |
             ControlStyles.OptimizedDoubleBuffer |
            ControlStyles.UserPaint, true);

            LineText = "New Line";
            LineImage = Resources.wheelchair;

            Init();
        }
        /// <summary>
        /// Constructoru allows for predefining of the description and image or Icon for the control.   
        /// </summary>
        public OptionsItem(string _LineText, Image _LineImage)
        {
            /* Call house keeping job to set control properties and styles */
            InitializeComponent();
            LineImage = _LineImage;
            LineText = _LineText;
            Init();
        }
        #endregion

        #region Public Variables
        /// <summary>
        /// Assigning this field directly skips the font change and repaint that the Selected setter
        /// performs.
        /// </summary>
        public bool selected = false;
        #endregion

        #region Internal Variables
        private Panels.OptionsPanel myPanel;
        private Image myImage;
        private string myText = "";
        /// <summary>
        /// The default X of 70 leaves room for the image drawn at the left edge. With no image,
        /// Paint moves the text left by 60, so the text starts at 10.
        /// </summary>
        private Point textPoint = new Point(70, 20);
        private Font myFont;
        private Color Color2 = Color.White;
        private Color Color1 = Color.FromArgb(166, 183, 215);
        private LinearGradientBrush grBrush;
        private LinearGradientMode lineGradientMode = LinearGradientMode.Horizontal;
        private bool active = true;
        #endregion

        #region Methods
        /// <summary>
        /// The diagonal direction is reversed, then the colours are swapped for every mode except
        /// Horizontal.
        /// </summary>
        public void SwopColors()
        {
            if (LineGradientMode == LinearGradientMode.BackwardDiagonal)
                LineGradientMode = LinearGradientMode.ForwardDiagonal;
            else if (LineGradientMode == LinearGradientMode.ForwardDiagonal)
                LineGradientMode = LinearGradientMode.BackwardDiagonal;

            if (LineGradientMode != LinearGradientMode.Horizontal)
            {
                // Color1 is set on the field and the last step goes through GradientColor2. This
                // way the brush is rebuilt once, with both colours already swapped.
                Color t = Color1;
                Color1 = Color2;
                GradientColor2 = t;
            }
        }
        private void Init()
        {
            this.Margin = new System.Windows.Forms.Padding(0);
            // The brush spans ClientRectangle at the time it is built. Every change of size,
            // colour or mode must build it again.
            grBrush = new LinearGradientBrush(this.ClientRectangle, Color1, Color2, lineGradientMode);
            this.AutoSize = false;
            /*  Set the initial specifications for the control.  */
            LineFont = new Font("Calibri", 16);
            // Items dock to the top, so they stack from the top of their parent.
            this.Dock = System.Windows.Forms.DockStyle.Top;

        }
        /// <summary>
        /// Tap into the MouseEnter event to set the font to bold 
        /// and thus highlight the area as being active for the benefit of the user.
        /// </summary>
        private void OptionsItem_MouseEnter(object sender, EventArgs e)
        {
            if (!active) // if inactive then do not do anything
                return;
            // This builds from this.Font (Calibri 14 from the designer), so hovering gives 16 bold
            // and leaving gives 14 regular. LineFont adds an underline again while the item is
            // selected.
            LineFont = new Font(this.Font.FontFamily,
                this.Font.Size + 2,
                FontStyle.Bold);
        }
        /// <summary>
        /// Tap into the MouseLeave event to set the font back to regular 
        /// upon the mouse moving away from the screen item. 
        /// </summary>
        private void OptionsItem_MouseLeave(object sender, EventArgs e)
        {
            if (!active) // if inactive then do not do anything
                return;
            LineFont = new Font(this.Font.FontFamily,
                this.Font.Size,
                FontStyle.Regular);
        }
        /// <summary>
        /// Handles the paint event to redraw the gradient fill at the size set by the SizeChanged event.
        /// </summary>
        private void OptionsItem_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            e.Graphics.FillRectangle(grBrush, rect);

            if (myImage == null)
            {
                // no image so use the whole space for the text
                e.Graphics.DrawString(LineText, LineFont, Brushes.Black,
                    textPoint.X - 60,
                    textPoint.Y);
            }
            else
            {
                e.Graphics.DrawString(LineText, LineFont, Brushes.Black, textPoint);
                // Only the item with this exact text has its image scaled into a 40 x 40 box at
                // (13, 10). Any other image is drawn at its own size at (4, 4).
                if (LineText == "General Settings")
                    e.Graphics.DrawImage(myImage, 13, 10, 40, 40);
                else
                    e.Graphics.DrawImage(myImage, 4, 4);
            }
        }
        /// <summary>
        /// Captures when the control gets re-sized and then re sizes the fill to fit at the new size .
        /// </summary>
        private void OptionsItem_SizeChanged(object sender, EventArgs e)
        {
            // A gradient brush cannot be built on a zero-width or zero-height rectangle, which a
            // minimised or collapsed parent can produce.
            if (this.Width == 0 || this.Height == 0) return;
            grBrush = new LinearGradientBrush(this.ClientRectangle, Color1, Color2, lineGradientMode);
            this.Invalidate(); // cause a repaint
        }

        #endregion

        #region Options Saving

        /// <summary>
        /// Panel must be assigned before Cancel or Save is called. Nothing is done unless the panel
        /// reports changes.
        /// </summary>
        public void Cancel()
        {
            if (Panel.Changed)
            {
                myPanel.Cancel();
            }
        }

        /// <summary>
        /// Save any new entries and make then permanent.
        /// </summary>
        public void Save()
        {
            if (Panel.Changed)
            {
                myPanel.SaveChanges();
                // "GO" marks a panel that has no SQL to run after SaveChanges.
                if (Panel.SaveSql != "GO")
                    DatabaseObject.DoNonQuery(Panel.SaveSql);
            }

        }

        #endregion

        #region Itemproperties
        /*
         * Below we have created the item properties for this options 
         * button. These propereties will automatically be visible in the 
         * Item Properties box within the Visual Studio environment.
         *  */

        public bool InputActive
        {
            // While this is false, hovering leaves the font unchanged.
            get { return this.active; }
            set { this.active = value; }
        }
        /// <summary>
        /// Contains thye control that is associated with the option 
        /// that is not to be displayed on the screen. Use this variable 
        /// to hold the control that you wish to call when the option is clicked.
        /// </summary>
        public OptionsPanel Panel
        {
            get { return myPanel; }
            set { myPanel = value; }
        }
        public bool Selected
        {
            get { return selected; }
            set
            {
                // The check avoids building a new font, and repainting, when the value has not
                // changed.
                if (selected == value)
                    return;

                selected = value;
                // Deselecting sets the style to Regular, which also drops any bold from hovering.
                if (value)
                    myFont = new Font(myFont, FontStyle.Underline);
                else
                    myFont = new Font(myFont, FontStyle.Regular);
                this.Invalidate();
            }
        }
        /// <summary>
        /// Control the font that is usd to write the text on the control .
        /// </summary>
        public Font LineFont
        {
            get { return myFont; }
            set
            {
                // Invalidate follows the if/else, so it runs in both cases.
                if (selected)
                    myFont = new Font(value, value.Style | FontStyle.Underline);
                else
                    myFont = value; this.Invalidate();
            }
        }
        /// <summary>
        /// The first color used in any gradient as set within the LineGradientMode.
        /// </summary>
        public Color GradientColor1
        {
            get { return Color1; }
            set
            {
                Color1 = value;
                grBrush = new LinearGradientBrush(this.ClientRectangle, Color1, Color2, lineGradientMode);
                this.Invalidate();
            }
        }
        /// <summary>
        /// The second Color to use in the gradient fill.
        /// </summary>
        public Color GradientColor2
        {
            get { return Color2; }
            set
            {
                Color2 = value;
                grBrush = new LinearGradientBrush(this.ClientRectangle, Color1, Color2, lineGradientMode);
                this.Invalidate();
            }
        }
        public LinearGradientMode LineGradientMode
        {
            get { return lineGradientMode; }
            set
            {
                lineGradientMode = value;
                grBrush = new LinearGradientBrush(this.ClientRectangle, Color1, Color2, lineGradientMode);
                this.Invalidate();
            }
        }
        /// <summary>
        /// Picture that you want to put on the control as part of the text. 
        /// Make sure that the control is wide enough to include the picture.
        /// </summary>
        public Image LineImage
        {
            get { return myImage; }
            set { myImage = value; this.Invalidate(); }
        }
        /// <summary>
        /// Tells the draw function where to start the text on the control .
        /// </summary>
        public Point TextLocation
        {
            get { return textPoint; }
            set { textPoint = value; this.Invalidate(); }
        }
        /// <summary>
        /// "Text to put on the control .
        /// </summary>
        public string LineText
        {
            get { return myText; }
            set { myText = value; this.Invalidate(); }
        }
        #endregion


    }
}
