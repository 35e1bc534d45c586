using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Spectrum.Controls
{
    /// <summary>
    /// A menu of captioned items drawn on a gradient, laid out in a row or a column. Each item is
    /// a child control; a click on it raises VistaMenuItemClick with that item. Other controls may
    /// be added to the menu (or to an item) as to any container.
    /// </summary>
    public class VistaMenuControl : UserControl
    {
        public enum VistaMenuOrientation
        {
            Horizontal,
            Vertical
        }

        public class VistaMenuItemClickArgs : EventArgs
        {
            private VistaMenuItem item;

            public VistaMenuItemClickArgs(VistaMenuItem item)
            {
                this.item = item;
            }

            public VistaMenuItem Item
            {
                get { return item; }
            }
        }

        public delegate void VistaMenuItemClickHandler(VistaMenuItemClickArgs e);
        public event VistaMenuItemClickHandler VistaMenuItemClick;

        public class VistaMenuItemCollection
        {
            private VistaMenuControl owner;
            private List<VistaMenuItem> items = new List<VistaMenuItem>();

            public VistaMenuItemCollection(VistaMenuControl owner)
            {
                this.owner = owner;
            }

            public VistaMenuItem Add(string text, string description)
            {
                return Add(text, description, null);
            }

            public VistaMenuItem Add(string text, string description, Image image)
            {
                VistaMenuItem item = new VistaMenuItem(owner);
                item.Text = text;
                item.Description = description;
                item.Image = image;
                items.Add(item);
                owner.Controls.Add(item);
                owner.LayoutItems();
                return item;
            }

            public int Count
            {
                get { return items.Count; }
            }

            public VistaMenuItem this[int index]
            {
                get { return items[index]; }
            }

            internal int IndexOf(VistaMenuItem item)
            {
                return items.IndexOf(item);
            }
        }

        private const int Gap = 4;
        private const int SideBarWidth = 30;
        private VistaMenuItemCollection items;
        private VistaMenuOrientation orientation = VistaMenuOrientation.Vertical;
        private int itemHeight = 48;
        private int itemWidth = 150;
        private int selectedItem = -1;
        private bool sideBar = false;

        public ContentAlignment BackImageAlign = ContentAlignment.TopRight;
        public Image BackMenuImage;
        public bool CheckOnClick;
        public bool FlatSeparators;
        public Color FlatSeparatorsColor = Color.Silver;
        public Color MenuStartColor = Color.SteelBlue;
        public Color MenuEndColor = Color.SkyBlue;
        public Color MenuInnerBorderColor = Color.RoyalBlue;
        public Color MenuOuterBorderColor = Color.DarkSlateBlue;
        public bool RenderSeparators = true;
        public Bitmap SideBarBitmap;
        public string SideBarCaption = "";
        public Color SideBarStartGradient = Color.LightSkyBlue;
        public Color SideBarEndGradient = Color.FromArgb(42, 42, 42);
        public Font SideBarFont = new Font("Calibri", 12F, FontStyle.Bold);
        public Color SideBarFontColor = Color.AliceBlue;

        public VistaMenuControl()
        {
            items = new VistaMenuItemCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public VistaMenuItemCollection Items
        {
            get { return items; }
        }

        public VistaMenuOrientation MenuOrientation
        {
            get { return orientation; }
            set { orientation = value; LayoutItems(); }
        }

        public int ItemHeight
        {
            get { return itemHeight; }
            set { itemHeight = value; LayoutItems(); }
        }

        public int ItemWidth
        {
            get { return itemWidth; }
            set { itemWidth = value; LayoutItems(); }
        }

        public bool SideBar
        {
            get { return sideBar; }
            set { sideBar = value; LayoutItems(); }
        }

        /// <summary>
        /// Index of the checked item, -1 for none. Set by a click only when CheckOnClick is on.
        /// </summary>
        public int SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                for (int i = 0; i < items.Count; i++)
                    items[i].Invalidate();
            }
        }

        internal void ItemClicked(VistaMenuItem item)
        {
            if (CheckOnClick)
                SelectedItem = items.IndexOf(item);
            if (VistaMenuItemClick != null)
                VistaMenuItemClick(new VistaMenuItemClickArgs(item));
        }

        internal bool IsChecked(VistaMenuItem item)
        {
            return selectedItem >= 0 && selectedItem == items.IndexOf(item);
        }

        /// <summary>
        /// A row places the items side by side at ItemWidth; a column stacks them under each other
        /// at the menu's width, right of the side bar when it is shown.
        /// </summary>
        internal void LayoutItems()
        {
            if (items == null)
                return;
            int left = Gap + (sideBar ? SideBarWidth : 0);
            for (int i = 0; i < items.Count; i++)
            {
                if (orientation == VistaMenuOrientation.Horizontal)
                    items[i].SetBounds(Gap + i * itemWidth, Gap, itemWidth, itemHeight);
                else
                    items[i].SetBounds(left, 3 * Gap + i * itemHeight, Math.Max(1, Width - left - Gap), itemHeight);
            }
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutItems();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (r.Width < 2 || r.Height < 2)
                return;
            LinearGradientMode mode = orientation == VistaMenuOrientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            using (LinearGradientBrush b = new LinearGradientBrush(r, MenuStartColor, MenuEndColor, mode))
                g.FillRectangle(b, r);
            if (BackMenuImage != null)
                g.DrawImage(BackMenuImage, AlignImage(BackMenuImage.Size, BackImageAlign));
            if (sideBar)
            {
                Rectangle sb = new Rectangle(1, 1, SideBarWidth, Height - 3);
                using (LinearGradientBrush b = new LinearGradientBrush(sb, SideBarStartGradient, SideBarEndGradient, LinearGradientMode.Vertical))
                    g.FillRectangle(b, sb);
                if (SideBarBitmap != null)
                    g.DrawImage(SideBarBitmap, 1, Height - 2 - SideBarWidth, SideBarWidth, SideBarWidth);
                // The caption runs up the bar from its foot.
                GraphicsState state = g.Save();
                g.TranslateTransform(1, Height - 4);
                g.RotateTransform(-90);
                using (SolidBrush fb = new SolidBrush(SideBarFontColor))
                    g.DrawString(SideBarCaption, SideBarFont, fb, 4, (SideBarWidth - SideBarFont.Height) / 2);
                g.Restore(state);
            }
            if (RenderSeparators)
            {
                for (int i = 1; i < items.Count; i++)
                {
                    Rectangle ib = items[i].Bounds;
                    Color light = FlatSeparators ? FlatSeparatorsColor : Color.FromArgb(120, Color.White);
                    using (Pen p = new Pen(light))
                    {
                        if (orientation == VistaMenuOrientation.Horizontal)
                            g.DrawLine(p, ib.Left, ib.Top + 4, ib.Left, ib.Bottom - 4);
                        else
                            g.DrawLine(p, ib.Left + 4, ib.Top, ib.Right - 4, ib.Top);
                    }
                }
            }
            using (Pen p = new Pen(MenuOuterBorderColor))
                g.DrawRectangle(p, r);
            r.Inflate(-1, -1);
            using (Pen p = new Pen(MenuInnerBorderColor))
                g.DrawRectangle(p, r);
        }

        private Point AlignImage(Size s, ContentAlignment a)
        {
            int x = Width - s.Width - Gap;
            int y = Gap;
            if ((a & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0)
                x = Gap;
            else if ((a & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                x = (Width - s.Width) / 2;
            if ((a & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                y = (Height - s.Height) / 2;
            else if ((a & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                y = Height - s.Height - Gap;
            return new Point(x, y);
        }
    }

    /// <summary>
    /// One entry of a VistaMenuControl: an image, a caption and a description under it. It is a
    /// control of its own and can hold child controls.
    /// </summary>
    public class VistaMenuItem : Control
    {
        private VistaMenuControl owner;
        private string description = "";
        private Image image;
        private Color captionColor = Color.White;
        private Font captionFont = new Font("Calibri", 15F, FontStyle.Bold);
        private Color contentColor = Color.SlateBlue;
        private bool hover = false;

        public VistaMenuItem(VistaMenuControl owner)
        {
            this.owner = owner;
            Cursor = Cursors.Hand;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public string Description
        {
            get { return description; }
            set { description = value; Invalidate(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public Color CaptionColor
        {
            get { return captionColor; }
            set { captionColor = value; Invalidate(); }
        }

        public Font CaptionFont
        {
            get { return captionFont; }
            set { captionFont = value; Invalidate(); }
        }

        public Color ContentColor
        {
            get { return contentColor; }
            set { contentColor = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hover = false;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            owner.ItemClicked(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = new Rectangle(1, 1, Width - 3, Height - 3);
            if (r.Width < 2 || r.Height < 2)
                return;
            if (hover || owner.IsChecked(this))
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, Color.FromArgb(hover ? 150 : 90, Color.White), Color.FromArgb(20, Color.White), LinearGradientMode.Vertical))
                    g.FillRectangle(b, r);
                using (Pen p = new Pen(owner.MenuInnerBorderColor))
                    g.DrawRectangle(p, r);
            }
            int x = 6;
            if (image != null)
            {
                int s = Height - 8;
                g.DrawImage(image, 4, 4, s, s);
                x = s + 10;
            }
            using (SolidBrush cb = new SolidBrush(captionColor))
                g.DrawString(Text, captionFont, cb, x, 2);
            using (SolidBrush db = new SolidBrush(contentColor))
                g.DrawString(description, Font, db, x + 2, 4 + captionFont.Height);
        }
    }
}
