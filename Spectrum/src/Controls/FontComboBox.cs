using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Spectrum.Controls
{
    /// <summary>
    /// A ComboBox of the installed font family names. The items are the names as strings, so a
    /// caller selects a font by its FontFamily.Name.
    /// </summary>
    public class FontComboBox : ComboBox
    {
        private bool showSamples = false;

        /// <summary>
        /// Fills the list with the installed families. With showSamples each name is drawn in
        /// its own font (the owner-draw mode the designer sets).
        /// </summary>
        public void Populate(bool showSamples)
        {
            this.showSamples = showSamples;
            BeginUpdate();
            Items.Clear();
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily ff in fonts.Families)
                    Items.Add(ff.Name);
            }
            EndUpdate();
        }

        private Font SampleFont(int index)
        {
            if (!showSamples || index < 0)
                return null;
            try
            {
                return new Font(Items[index].ToString(), Font.Size);
            }
            catch
            {
                // A family without a regular style cannot be drawn in a plain font.
                return null;
            }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            Font f = SampleFont(e.Index);
            if (f != null)
            {
                e.ItemHeight = Math.Max(e.ItemHeight, f.Height + 2);
                f.Dispose();
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Font f = SampleFont(e.Index);
                using (SolidBrush b = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(Items[e.Index].ToString(), f != null ? f : e.Font, b, e.Bounds.X, e.Bounds.Y + 1);
                if (f != null)
                    f.Dispose();
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
