using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Libraries;

namespace Spectrum.Controls.Options
{
    /// <summary>
    /// Shows the clicks that UsageTracking has recorded and not yet uploaded: how often each test
    /// or screen was opened and when last. Start reads them; Show opens the window.
    /// </summary>
    public class dlgUsageStat : Form
    {
        private ListView lstUsage;
        private ColumnHeader colName;
        private ColumnHeader colClicks;
        private ColumnHeader colLast;
        private Label lblTotal;

        public dlgUsageStat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The recorded clicks are first written to UsageData.txt (as at exit), then counted from
        /// it; each line is "time, user, user id, details, name", separated by tabs.
        /// </summary>
        public void Start()
        {
            ClickCounter.SaveData();
            string file = Path.Combine(Application.StartupPath, "UsageData.txt");
            string[] lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];

            Dictionary<string, int> counts = new Dictionary<string, int>();
            Dictionary<string, string> last = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 5)
                    continue;
                string name = parts[4];
                int n;
                counts.TryGetValue(name, out n);
                counts[name] = n + 1;
                string prev;
                if (!last.TryGetValue(name, out prev) || string.CompareOrdinal(parts[0], prev) > 0)
                    last[name] = parts[0];
            }

            List<string> names = new List<string>(counts.Keys);
            names.Sort(delegate(string a, string b)
            {
                int c = counts[b].CompareTo(counts[a]);
                return c != 0 ? c : string.Compare(a, b, StringComparison.Ordinal);
            });

            lstUsage.BeginUpdate();
            lstUsage.Items.Clear();
            foreach (string name in names)
                lstUsage.Items.Add(new ListViewItem(new string[] { name, counts[name].ToString(), last[name] }));
            lstUsage.EndUpdate();
            lblTotal.Text = "Clicks recorded: " + lines.Length + "    Tests and screens: " + names.Count;
        }

        private void InitializeComponent()
        {
            this.lstUsage = new ListView();
            this.colName = new ColumnHeader();
            this.colClicks = new ColumnHeader();
            this.colLast = new ColumnHeader();
            this.lblTotal = new Label();
            this.SuspendLayout();
            // 
            // lstUsage
            // 
            this.lstUsage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lstUsage.Columns.AddRange(new ColumnHeader[] { this.colName, this.colClicks, this.colLast });
            this.lstUsage.FullRowSelect = true;
            this.lstUsage.Location = new Point(12, 12);
            this.lstUsage.Name = "lstUsage";
            this.lstUsage.Size = new Size(560, 380);
            this.lstUsage.TabIndex = 0;
            this.lstUsage.View = View.Details;
            this.colName.Text = "Test / Screen";
            this.colName.Width = 330;
            this.colClicks.Text = "Clicks";
            this.colClicks.Width = 70;
            this.colLast.Text = "Last Used";
            this.colLast.Width = 140;
            // 
            // lblTotal
            // 
            this.lblTotal.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new Point(12, 402);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.TabIndex = 1;
            // 
            // dlgUsageStat
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 426);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lstUsage);
            this.Name = "dlgUsageStat";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Usage Statistics";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
