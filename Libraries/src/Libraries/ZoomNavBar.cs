/*
 * Draws a magnifying, dock-style row of buttons onto a Graphics surface that the host supplies.
 * NavItem holds one button's state: four icons chosen by selected and hover flags, a width
 * multiplied by ItemScale, and a layout step that centres the icon in the item. ZoomNavBar owns
 * the item list. OnMouseMove records the pointer, marks the hovered item and calls RecalcLayout,
 * which sizes each item by its distance from the pointer, places the items left to right and
 * centres the row. Redraw then paints the background, the selection ellipses, the icons and the
 * text. Init must be called first; before that, OnMouseMove, RecalcLayout and Redraw return at
 * once.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Libraries {
    //Nav Item represents a button in the Nav bar...
    public class NavItem {
        /// <summary>
        /// When true and the item is selected, Icon returns overonicon even without mouse over.
        /// ZoomNavBar.UseHighlightImageAsSelected copies its value only into items already in its
        /// list.
        /// </summary>
        public bool UseHighlightImageAsSelected = false;

        //public members....
        public string bleh = "";
        /// <summary>
        /// Width multiplies by this on every read. RecalcLayout writes an unscaled width and then
        /// reads it back scaled: a stored 50 with scale 2 reads as 100.
        /// </summary>
        public float ItemScale = 1f;

        /// <summary>
        /// Spacers ignore Width writes and get no zoom and no text, but they still take horizontal
        /// space and are positioned like other items.
        /// </summary>
        public bool isSpacer = false;

        public bool selected = false;

        /// <summary>
        /// Height is stored and read unscaled, unlike Width.
        /// </summary>
        public float Height;
        public Image overicon;
        public Image overonicon;
        public Image officon;
        public Image onicon;
        /// <summary>
        /// These starting values are replaced by the first CalcLayout call.
        /// </summary>
        private SizeF IconSize = new Size(60,60);
        private PointF IconLocation = new Point(20,20);
        /// <summary>
        /// A public mutable struct field, so RecalcLayout can assign Location.X and Location.Y
        /// directly.
        /// </summary>
        public PointF Location = new Point(10,10);
        private PointF textLocation;
        public string Tooltip;
        public bool MouseOver = false;

        private string itemText = "Not Set";
        private float width;

        //public constructor...
        public NavItem(string _ItemText) {
            ItemText = _ItemText;
        }

        //Spcaer Constructor
        public NavItem(int _Width) {
            // Width is set before isSpacer because the setter drops writes once isSpacer is true;
            // in the other order the spacer would keep zero width.
            Width = _Width;
            isSpacer = true;
        }

        public bool Selected {
            get { return selected; }
            set { selected = value; }
        }

        public string ItemText {
            get {
                return itemText;
            }
            set {
                itemText = value;
            }
        }

        public float Width {
            get {
                return width * ItemScale;
            }
            set {
                if (!isSpacer)
                    width = value;
            }
        }

        /// <summary>
        /// The default icon, unless modified - then it's the modified icon
        /// </summary>
        public Image Icon {
            // Order of choice: selected and hovered gives overonicon; selected only gives
            // overonicon or onicon, depending on UseHighlightImageAsSelected; hovered only gives
            // overicon; otherwise officon. An unassigned image gives null, and Redraw then draws
            // no icon.
            get {
                Image r = null;
                if (Selected)
                    if (MouseOver)
                        r = overonicon;
                    else
                        if (UseHighlightImageAsSelected)
                            r = overonicon;
                        else
                            r = onicon;
                else
                    if (MouseOver)
                        r = overicon;
                    else
                        r = officon;
                return r;
            }
        }

        /// <summary>
        /// Rectangle associated with the perimater of the image
        /// </summary>
        public Rectangle IconBounds {
            get {
                // The float layout values are truncated to whole pixels here.
                return new Rectangle((int)IconLocation.X, (int)IconLocation.Y, (int)IconSize.Width, (int)IconSize.Height);
            }
        }

        /// <summary>
        /// Where in (x,y) space the text will display
        /// </summary>
        public PointF TextLocation {
            get {
                return textLocation;
            }
            set {
                textLocation = value;
            }
        }

        /// <summary>
        /// Needs Width, Height and Location already set; RecalcLayout calls it last for each item.
        /// The icon takes 75% of each dimension and is centred: Location.X 10, Width 80 and icon
        /// width 60 give X = 10 + 40 - 30 = 20.
        /// </summary>
        public void CalcLayout() {
            //icon size.
            IconSize.Width = (float)(int) (Width * .75); // .75
            IconSize.Height = (float)(int) (Height * .75); // .75

            //icon location.
            IconLocation.X = Location.X + Width / 2 - IconSize.Width / 2;
            IconLocation.Y = Location.Y + Height / 2 - IconSize.Height / 2;

            //text location
            textLocation = new PointF(5 + Location.X, Height - 20);
        }
    }

    public class ZoomNavBar {
        public bool useHighlightImageAsSelected = false;

        /// <summary>
        /// Holds the gradient built for the last selected item that RecalcLayout processed; Redraw
        /// fills every selected item's rectangle with it.
        /// </summary>
        private PathGradientBrush fillBrush;
        /// <summary>
        /// When true, and the item has an icon, text goes just under the zoomed icon rather than
        /// near the bottom of DrawArea.
        /// </summary>
        public bool PlaceTextAtBottomOfImage = false;
        /// <summary>
        /// The fraction of DrawArea's height by which the default text line is lifted.
        /// </summary>
        public float RaiseTextPerc = 0f;
        public bool AlwaysShowItemText = false;
        public bool AutoUpdateSelected = false;
        public bool UnderlineSelected = false;
        private Font TooltipFont = new Font("Tahoma", 12, FontStyle.Bold);
        /// <summary>
        /// Cleared only by Init.
        /// </summary>
        private bool NotReady = true;
        public bool MouseEntered = false;
        public bool MouseCaughtUp = false;
        public Image BackGround = null;
        public bool MouseDown = false;
        /// <summary>
        /// Scales the pointer distance before zoom: values above 1 shrink the zoomed region, values
        /// below 1 widen it.
        /// </summary>
        public float MouseDistanceSensitivity = 1f;
        /// <summary>
        /// Icons are drawn this many times the item's width, spilling past its slot; their height
        /// follows the image's aspect ratio.
        /// </summary>
        public float ImageZoomPercentage = 1.3f;

        public Rectangle DrawArea = new Rectangle();

        public Control OwnerControl = null;

        protected bool MouseOver = false;
        /// <summary>
        /// X offset for center centring
        /// </summary>
        private float xOffset = 0;
        private float TotalWidth = 0;

        //private members
        private RectangleF curSurface = new RectangleF(0, 0, 10, 10);

        /// <summary>
        /// Stays (0,0) until the first OnMouseMove.
        /// </summary>
        public Point FocusPoint; //The Mouse Position.
        /// <summary>
        /// -1 means no selection.
        /// </summary>
        private int curSel = -1;

        //SelectedSize is what an item gets scaled to when Highlighted...
        public SizeF SelectedSize;
        //UnSelectedsize is what an item is scaled back to when No longer Highlighted...
        public SizeF UnSelectedSize;

        /// <summary>
        /// The Item Currently Caught between 0 and Items.Count - 1
        /// </summary>
        protected int CurItemHover = 0;

        /// <summary>
        /// List positions are the indices that CurSel, Clicked and SetItemSelected use.
        /// </summary>
        public List<NavItem> Items = new List<NavItem>();
        /// <summary>
        /// Raised with the item's text whenever CurSel is set to a non-negative index, including
        /// through Clicked.
        /// </summary>
        public event textDelegate ItemClicked;

        protected Font itemTextFont;

        //Constructor for my NavBar...
        public ZoomNavBar() {
        }

        /// <summary>
        /// Hit testing uses positions from the previous layout. All MouseOver flags are cleared,
        /// then the first item whose horizontal span holds X, with Y inside DrawArea, is marked.
        /// CurItemHover keeps its old value when nothing matches, so Clicked also checks MouseOver.
        /// Exceptions are swallowed, and the layout is recomputed on every move.
        /// </summary>
        public void OnMouseMove(object sender, MouseEventArgs e) {
            if (NotReady)
                return;
            FocusPoint = new Point(e.X, e.Y);

            //check what the mouseover state is of all the icons...
            try {
                for (int x = 0; x < Items.Count; x++) {
                    Items[x].MouseOver = false;
                }

                for (int x = 0; x < Items.Count; x++) {
                    if (e.Y >= DrawArea.Location.Y && e.Y <= DrawArea.Location.Y + DrawArea.Height)
                        if (e.X >= Items[x].Location.X && e.X <= (Items[x].Location.X + Items[x].Width)) {
                            Items[x].MouseOver = true;
                            CurItemHover = x;
                            break;
                        }
                }
            } catch {
            }

            RecalcLayout();
        }

        //this resizes the images in the item...
        public void RecalcLayout() {
            if (NotReady)
                return;

            //check if we got something to draw....
            if (Items.Count <= 0)
                return;

            //init...
            TotalWidth = 0;
            // Items are packed from DrawArea's left edge; xOffset shifts them afterwards.
            float curx = DrawArea.Location.X;
            // Declared outside the loop, so a spacer reuses the previous item's ratio, or 0 for a
            // leading spacer, in the Location check below.
            float ImageZoomResult = 0;
            //loop thru 1 at a time...
            for (int i = 0; i < Items.Count; i++) {
                NavItem ni = Items[i];
                if (!ni.isSpacer) {
                    //calc distance from mouse (pythagorean theorem)
                    float dist = 0;
                    float disty = 0;
                    float distx = 0;
                    float memAreaX = ni.Location.X;
                    float memAreaWidth = ni.Width;
                    float memAreaY = ni.Location.Y;
                    float memAreaHeight = ni.Height;

                    //calc dist on east/west
                    if (FocusPoint.X < memAreaX)
                        distx = Math.Abs(memAreaX - FocusPoint.X);

                    if (FocusPoint.X > (memAreaX + memAreaWidth))
                        distx = Math.Abs((memAreaX + memAreaWidth) - FocusPoint.X);

                    //calc dist on north/south
                    if (FocusPoint.Y < ni.Location.Y)
                        disty = Math.Abs(memAreaY - FocusPoint.Y);

                    if (FocusPoint.Y > (ni.Location.Y + ni.Height))
                        disty = Math.Abs((memAreaY + memAreaHeight) - FocusPoint.Y);

                    //chk eastwest dists edges
                    if (distx == 0)
                        dist = disty;
                    else
                        if (disty == 0)
                            dist = distx;
                        else
                            dist = (float)Math.Sqrt(Math.Pow(distx, 2) + Math.Pow(disty, 2));

                    //improve sensitivity
                    dist *= MouseDistanceSensitivity;

                    //Choose zoom amounts
                    ImageZoomResult = (SelectedSize.Width - dist) / SelectedSize.Width;

                    //Set its size...
                    if (ImageZoomResult > 0) {
                        // Ratio = (SelectedSize.Width - dist) / SelectedSize.Width. With
                        // SelectedSize.Width 100, UnSelectedSize.Width 50 and dist 20, the ratio
                        // is 0.8 and the width 50 + 50 * 0.8 = 90. Inside the item the ratio is 1;
                        // from a distance of SelectedSize.Width onwards the else branch uses the
                        // unselected size.
                        ni.Width = UnSelectedSize.Width + ((SelectedSize.Width - UnSelectedSize.Width) * ImageZoomResult);
                        ni.Height = UnSelectedSize.Height + ((SelectedSize.Height - UnSelectedSize.Height) * ImageZoomResult);
                    }else {
                        ni.Width = UnSelectedSize.Width;
                        ni.Height = UnSelectedSize.Height;
                    }

                    if (UnderlineSelected)
                        if (ni.Selected) {
                            RectangleF r = new RectangleF(ni.Location, new SizeF(ni.Width, ni.Height));
                            //Make path
                            GraphicsPath path = new GraphicsPath();
                            path.AddEllipse(r);

                            //map color
                            ColorBlend cbl = new ColorBlend();

                            // For a PathGradientBrush, InterpolationColors position 0 is the
                            // path's boundary and 1 its centre. The ellipse fades from almost
                            // transparent SteelBlue at the edge to LightSkyBlue in the middle.
                            cbl.Colors = new Color[3] { Color.FromArgb(4, Color.SteelBlue), 
                                                        Color.FromArgb(130, Color.SteelBlue),
                                                        Color.LightSkyBlue};
                            cbl.Positions = new float[3] { 0.0F, .5F, 1.0F };
                            fillBrush = new PathGradientBrush(path);
                            fillBrush.InterpolationColors = cbl;
                        }
                }
                //this is how close to make it...
                if (ImageZoomResult < 0) {
                    // With a negative ratio, X moves only when it differs from the target by more
                    // than one pixel; otherwise it always snaps to the target.
                    if (Math.Abs(ni.Location.X - (curx + xOffset)) > 1)
                        ni.Location.X = curx + xOffset;
                } else
                    ni.Location.X = curx + xOffset;

                // Centred against DrawArea's height alone; DrawArea.Location.Y is not added.
                ni.Location.Y = (DrawArea.Height - ni.Height) / 2;
                // Advancing by the scaled width makes the next item start where this one ends.
                curx += ni.Width;
                TotalWidth += ni.Width;
                ni.CalcLayout();
                Items[i] = ni;
            }
            // Centres the row using this pass's total, but it only takes effect in the next
            // RecalcLayout call, so centring follows size changes one call late.
            xOffset = (DrawArea.Width - TotalWidth) / 2;
        }

        public void Init() {
            
            NotReady = false;
        }

        //this proportionally adjusts hight to width...
        private float GetProportionateHeight(SizeF src, float dstWidth) {
            // A 64x32 source at destination width 96 gives ratio 1.5 and height 48.
            float ratio = dstWidth / src.Width;
            return (src.Height * ratio);
        }

        public int CurSel {
            get { return curSel; }
            set {
                curSel = value;

                //auto update the selected state of others if needed...
                if (AutoUpdateSelected) {
                    foreach (NavItem it in Items) {
                        // Items are matched by reference against Items[curSel]; an index out of
                        // range clears every item.
                        if (curSel < 0 || curSel >= Items.Count || it != Items[curSel])
                            it.Selected = false;
                        else
                            it.Selected = true;
                    }
                }

                //fire event
                if (ItemClicked != null && value >= 0) {
                    // Indexes Items directly, so any non-negative value must be below Items.Count.
                    ItemClicked.Invoke(Items[value].ItemText);
                }
            }
        }

        public bool UseHighlightImageAsSelected {
            get { return useHighlightImageAsSelected; }
            // Items added later keep their own setting.
            set { useHighlightImageAsSelected = value;
                //set for each one.
                foreach (NavItem ni in Items) {
                    ni.UseHighlightImageAsSelected = value;
                }
            }
        }

        public Font ItemTextFont {
            get { return itemTextFont; }
            set { itemTextFont = value; }
        }

        public void Redraw(Graphics dstGFX) {
            //speed thing..
            if (NotReady) {
                return;
            }

            //draw bg for testing...
            if (BackGround != null)
                dstGFX.DrawImage(BackGround, DrawArea.Location.X, DrawArea.Location.Y, DrawArea.Width + 1, DrawArea.Height + 1);

            // Items are painted in list order, so later, zoomed items overlap earlier ones.
            foreach (NavItem ni in Items) {
                // Reset for each item, so an item without an icon places its text on the default
                // line.
                float iwidth = 0;
                float iheight = 0;
                float yoffset = 0;
                float xoffset = 0;

                if (UnderlineSelected)
                    if (ni.Selected) {
                        RectangleF r = new RectangleF(ni.Location, new SizeF(ni.Width, ni.Height));
                        if (fillBrush != null)
                            dstGFX.FillRectangle(fillBrush, r);
                        dstGFX.DrawEllipse(new Pen(new SolidBrush(Color.FromArgb(100, Color.LightSkyBlue)), 4), r);
                    }

                // Example: item width 80 with ImageZoomPercentage 1.3 gives iwidth 104. A square
                // icon is then 104 high, with offsets of 12 when Height is 80, which centres the
                // enlarged icon over its slot.
                if (ni.Icon != null) {
                    iwidth = ni.Width * ImageZoomPercentage;
                    iheight = GetProportionateHeight(ni.Icon.Size, iwidth);

                    yoffset = (iheight - ni.Height) / 2;
                    xoffset = (iwidth - ni.Width) / 2;

                    //draw the icon
                    dstGFX.DrawImage(ni.Icon, ni.Location.X - xoffset, ni.Location.Y - yoffset, iwidth, iheight);
                }

                // Spacers may show an icon but never text.
                if (ni.isSpacer)
                    continue;

                //draw text if we are on it...
                if (ni.MouseOver || AlwaysShowItemText) {
                    // Text is measured and drawn with TooltipFont; ItemTextFont is not read here.
                    float textWidth = dstGFX.MeasureString(ni.ItemText, TooltipFont).Width;
                    float xpos = ni.Location.X + ni.Width / 2 - textWidth / 2;
                    float ypos = 0;
                    //Test with text place at bottom of image
                    if (PlaceTextAtBottomOfImage && ni.Icon != null)
                        ypos = (ni.Location.Y - yoffset + iheight);
                    else
                        ypos = DrawArea.Height - (TooltipFont.Height + 2 + (DrawArea.Height * RaiseTextPerc));

                    dstGFX.DrawString(ni.ItemText, TooltipFont, Brushes.CornflowerBlue, xpos, ypos);
                }
            }
        }

        public void AddItem(NavItem newNI) {
            Items.Add(newNI);
        }

        /// <summary>
        /// SelectedOffIcon becomes onicon (selected, not hovered) and SelectedOverIcon becomes
        /// overonicon (selected and hovered).
        /// </summary>
        public void AddItem(string Text, float ItemScale, Image DefaultIcon, Image MouseOverIcon, Image SelectedOffIcon, Image SelectedOverIcon) {
            NavItem n = new NavItem(Text);
            n.officon = DefaultIcon;
            n.ItemScale = ItemScale;
            n.onicon = SelectedOffIcon;
            n.overicon = MouseOverIcon;
            n.overonicon = SelectedOverIcon;

            AddItem(n);
        }

        public void AddItem(string Text, Image DefaultIcon, Image MouseOverIcon, Image SelectedOffIcon, Image SelectedOverIcon) {
            AddItem(Text, 1, DefaultIcon, MouseOverIcon, SelectedOffIcon, SelectedOverIcon);
        }

        /// <summary>
        /// Acts on the hover state from the last OnMouseMove. The catch also takes exceptions
        /// thrown by ItemClicked handlers and resets CurSel to -1.
        /// </summary>
        public void Clicked() {
            try {
                if (Items[CurItemHover].MouseOver)
                    CurSel = CurItemHover;
                else
                    CurSel = -1;
            } catch {
                CurSel = -1;
            }
        }

        /// <summary>
        /// Only the first item with matching text is changed. CurSel and ItemClicked are untouched.
        /// </summary>
        public void SetItemSelected(string ItemText, bool Value) {
            for (int i = 0; i < Items.Count; i++) {
                if (Items[i].ItemText == ItemText) {
                    SetItemSelected(i, Value);
                    return;
                }
            }
        }

        public void SetItemSelected(int ItemIndex, bool Value) {
            // Changes only this item's flag; other items keep theirs even when AutoUpdateSelected
            // is on.
            if (ItemIndex < Items.Count)
                Items[ItemIndex].Selected = Value;
        }

        public delegate void textDelegate(string ItemText);
    }
}
