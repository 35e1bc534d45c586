using System;
using System.Drawing;
using System.Windows.Forms;
using ZetaColorEditor.Runtime.Helper;

namespace ZetaColorEditor.Runtime.InternalControls
{
    /// <summary>
    /// Edits the four anaglyph colours. A click on a swatch selects that colour; the red, green
    /// and blue boxes then edit it, and every edit raises OnColorChanged.
    /// </summary>
    public class CustomColorEditorUserControl : UserControl
    {
        public delegate void ColorChanged();
        public event ColorChanged OnColorChanged;

        private static readonly string[] Captions = new string[] { "Light Green", "Light Red", "Dark Green", "Dark Red" };
        private Color[] colors = new Color[] { Color.LightGreen, Color.LightCoral, Color.DarkGreen, Color.DarkRed };
        private Panel[] swatches = new Panel[4];
        private int selected = 0;
        private bool loading = false;
        private ExtendedNumericUpDownControl numRed;
        private ExtendedNumericUpDownControl numGreen;
        private ExtendedNumericUpDownControl numBlue;

        public CustomColorEditorUserControl()
        {
            InitializeComponent();
            SelectSwatch(0);
        }

        public Color LightGreen
        {
            get { return colors[0]; }
            set { SetColor(0, value); }
        }

        public Color LightRed
        {
            get { return colors[1]; }
            set { SetColor(1, value); }
        }

        public Color DarkGreen
        {
            get { return colors[2]; }
            set { SetColor(2, value); }
        }

        public Color DarkRed
        {
            get { return colors[3]; }
            set { SetColor(3, value); }
        }

        private void SetColor(int index, Color value)
        {
            colors[index] = value;
            swatches[index].BackColor = value;
            if (index == selected)
                SelectSwatch(index);
        }

        private void SelectSwatch(int index)
        {
            selected = index;
            for (int i = 0; i < swatches.Length; i++)
                swatches[i].BorderStyle = i == index ? BorderStyle.Fixed3D : BorderStyle.None;
            loading = true;
            numRed.Value = colors[index].R;
            numGreen.Value = colors[index].G;
            numBlue.Value = colors[index].B;
            loading = false;
        }

        private void swatch_Click(object sender, EventArgs e)
        {
            SelectSwatch((int)((Control)sender).Tag);
        }

        private void num_ValueChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            colors[selected] = Color.FromArgb(colors[selected].A, (int)numRed.Value, (int)numGreen.Value, (int)numBlue.Value);
            swatches[selected].BackColor = colors[selected];
            if (OnColorChanged != null)
                OnColorChanged();
        }

        private ExtendedNumericUpDownControl AddNumber(string name, string caption, int x, int y)
        {
            Label lbl = new Label();
            lbl.Text = caption;
            lbl.Location = new Point(x, y + 3);
            lbl.Size = new Size(50, 20);
            Controls.Add(lbl);
            ExtendedNumericUpDownControl num = new ExtendedNumericUpDownControl();
            num.Name = name;
            num.Maximum = 255;
            num.Location = new Point(x + 55, y);
            num.Size = new Size(60, 20);
            num.ValueChanged += new EventHandler(num_ValueChanged);
            Controls.Add(num);
            return num;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            for (int i = 0; i < swatches.Length; i++)
            {
                swatches[i] = new Panel();
                swatches[i].Name = "pnl" + Captions[i].Replace(" ", "");
                swatches[i].Tag = i;
                swatches[i].BackColor = colors[i];
                swatches[i].Cursor = Cursors.Hand;
                swatches[i].Location = new Point(10 + i * 130, 10);
                swatches[i].Size = new Size(120, 80);
                swatches[i].Click += new EventHandler(swatch_Click);
                this.Controls.Add(swatches[i]);
                Label lbl = new Label();
                lbl.Text = Captions[i];
                lbl.TextAlign = ContentAlignment.MiddleCenter;
                lbl.Location = new Point(10 + i * 130, 92);
                lbl.Size = new Size(120, 20);
                this.Controls.Add(lbl);
            }
            this.numRed = AddNumber("numRed", "Red", 10, 125);
            this.numGreen = AddNumber("numGreen", "Green", 140, 125);
            this.numBlue = AddNumber("numBlue", "Blue", 270, 125);
            this.Name = "CustomColorEditorUserControl";
            this.Size = new Size(540, 160);
            this.ResumeLayout(false);
        }
    }
}
