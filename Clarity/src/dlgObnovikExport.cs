using System;
using System.Drawing;
using System.Windows.Forms;

namespace Clarity
{
    /// <summary>
    /// The lab order panel of the dispensing assistant: shows the lens info, takes the order
    /// reference, the script and the optional second pair, and raises ExportNow when the user
    /// sends the order (scrLensRecommendation sends it to the lab bridge).
    /// </summary>
    public class dlgObnovikExport : UserControl
    {
        public delegate void ExportDelegate();
        public event ExportDelegate ExportNow;

        Label lblLensInfo = new Label();
        TextBox txtOrderRef = new TextBox();
        TextBox txtScript = new TextBox();
        CheckBox chkSend2ndOrder = new CheckBox();
        ComboBox cb2ndPairLens = new ComboBox();
        CheckBox chk2ndPairAntiReflex = new CheckBox();
        TextBox txt2ndPairTintCode = new TextBox();
        Button btnExport = new Button();
        Button btnCancel = new Button();

        public dlgObnovikExport()
        {
            txtScript.Name = "txtScript";
            chkSend2ndOrder.Name = "chkSend2ndOrder";
            cb2ndPairLens.Name = "cb2ndPairLens";
            chk2ndPairAntiReflex.Name = "chk2ndPairAntiReflex";
            txt2ndPairTintCode.Name = "txt2ndPairTintCode";
            btnExport.Name = "btnExport";
            lblLensInfo.Location = new Point(20, 15);
            lblLensInfo.Size = new Size(460, 60);
            Controls.Add(lblLensInfo);
            AddRow("Order Ref", txtOrderRef, 0);
            AddRow("Script", txtScript, 1);
            chkSend2ndOrder.Text = "Order a 2nd pair";
            AddRow("", chkSend2ndOrder, 2);
            cb2ndPairLens.DropDownStyle = ComboBoxStyle.DropDownList;
            cb2ndPairLens.Items.AddRange(new object[] { "SV Near", "SV Far", "Bifocal", "Multifocal", "Progressive Reader" });
            AddRow("2nd Pair Lens", cb2ndPairLens, 3);
            chk2ndPairAntiReflex.Text = "Anti Reflex";
            AddRow("", chk2ndPairAntiReflex, 4);
            AddRow("2nd Pair Tint Code", txt2ndPairTintCode, 5);
            btnExport.Text = "Send Order";
            btnCancel.Text = "Cancel";
            btnExport.Location = new Point(150, 260);
            btnCancel.Location = new Point(260, 260);
            btnExport.BackColor = btnCancel.BackColor = SystemColors.Control;
            btnExport.Click += new EventHandler(btnExport_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.Add(btnExport);
            Controls.Add(btnCancel);
        }

        void AddRow(string Caption, Control Editor, int Row)
        {
            Label l = new Label();
            l.Text = Caption;
            l.Location = new Point(20, 82 + Row * 28);
            l.Size = new Size(140, 22);
            Editor.Location = new Point(170, 80 + Row * 28);
            Editor.Width = 300;
            Controls.Add(l);
            Controls.Add(Editor);
        }

        public string LensDesign { get; set; }
        public string LensInfo
        {
            get { return lblLensInfo.Text; }
            set { lblLensInfo.Text = value; }
        }
        public string OrderRef
        {
            get { return txtOrderRef.Text; }
            set { txtOrderRef.Text = value; }
        }
        public bool AllowExport
        {
            get { return btnExport.Enabled; }
            set { btnExport.Enabled = value; }
        }
        public bool Send2ndOrder
        {
            get { return chkSend2ndOrder.Checked; }
        }
        public string Order2ndPairLens
        {
            get { return cb2ndPairLens.SelectedItem == null ? "" : (string)cb2ndPairLens.SelectedItem; }
        }
        public bool Order2ndPairAntiReflex
        {
            get { return chk2ndPairAntiReflex.Checked; }
        }
        public string Order2ndPairTintCode
        {
            get { return txt2ndPairTintCode.Text; }
        }
        /// <summary>
        /// The script as the order message carries it after the coatings: empty, or ";Script:" and the text.
        /// </summary>
        public string Script
        {
            get { return txtScript.Text == "" ? "" : ";Script:" + txtScript.Text; }
        }

        /// <summary>
        /// Centres the panel in Area (the host screen's bounds) and brings it to the front.
        /// </summary>
        public void PrepareToShow(Rectangle Area)
        {
            Location = new Point(Math.Max(0, (Area.Width - Width) / 2), Math.Max(0, (Area.Height - Height) / 2));
            BringToFront();
        }

        void btnExport_Click(object sender, EventArgs e)
        {
            if (ExportNow != null)
                ExportNow();
            Visible = false;
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            Visible = false;
        }
    }
}
