using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Spectrum.Controls
{
    /// <summary>
    /// A progress bar of 0 to 100 filled with a gradient from StartColor to EndColor, with a
    /// HighlightColor gloss on its upper half and border.
    /// </summary>
    public class ProgressBar : Control
    {
        private int value = 0;
        private Color startColor = Color.Purple;
        private Color endColor = Color.DodgerBlue;
        private Color highlightColor = Color.Blue;

        public ProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(100, value));
                Invalidate();
            }
        }

        public Color StartColor
        {
            get { return startColor; }
            set { startColor = value; Invalidate(); }
        }

        public Color EndColor
        {
            get { return endColor; }
            set { endColor = value; Invalidate(); }
        }

        public Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (r.Width < 2 || r.Height < 2)
                return;
            int w = r.Width * value / 100;
            if (w > 0)
            {
                Rectangle fill = new Rectangle(0, 0, w, r.Height);
                using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, r.Width, r.Height), startColor, endColor, LinearGradientMode.Horizontal))
                    e.Graphics.FillRectangle(b, fill);
                using (SolidBrush gloss = new SolidBrush(Color.FromArgb(80, highlightColor)))
                    e.Graphics.FillRectangle(gloss, 0, 0, w, r.Height / 2);
            }
            using (Pen p = new Pen(highlightColor))
                e.Graphics.DrawRectangle(p, r);
        }
    }
}
