using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Clarity
{
    /// <summary>
    /// The dispensing assistant's options: practice name, lab server address, telephone number
    /// and the screen's default lens design, coatings and scene. Save keeps them in
    /// DispensingSettings.ini in the layout scrLensRecommendation.LoadSettings reads, so they
    /// are in force the next time the screen loads; the server address is handed to the
    /// screen (Tag) at once.
    /// </summary>
    public class dlgOptions : UserControl
    {
        TextBox txtPracticeName = new TextBox();
        TextBox txtServerAddress = new TextBox();
        TextBox txtTelno = new TextBox();
        ComboBox cbLensDesign = new ComboBox();
        CheckBox chkARC = new CheckBox();
        CheckBox chkTransitions = new CheckBox();
        ComboBox cbPreviewEnvironment = new ComboBox();
        Button btnSave = new Button();
        Button btnClose = new Button();

        public dlgOptions()
        {
            btnSave.Name = "btnSave";
            cbLensDesign.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLensDesign.Items.AddRange(new object[] { "Single Vision", "Single Vision Near", "Single Vision Far", "Bifocal", "Multifocal", "Progressive Reader" });
            cbPreviewEnvironment.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPreviewEnvironment.Items.AddRange(new object[] { "Indoor", "Outdoor", "Office" });
            chkARC.Text = "Anti-Reflex Coating";
            chkTransitions.Text = "Transitions";
            // The screen's own defaults (scrLensRecommendation.LoadData) until the file says otherwise.
            DefaultLensDesign = "Single Vision";
            DefaultCoatingsARC = DefaultCoatingstransitions = true;
            DefaultPreviewEnvironment = "Indoor";
            btnSave.Text = "Save";
            btnClose.Text = "Close";
            btnSave.Click += new EventHandler(btnSave_Click);
            btnClose.Click += new EventHandler(btnClose_Click);

            AddRow("Practice Name", txtPracticeName, 0);
            AddRow("Telephone", txtTelno, 1);
            AddRow("Lab Server Address", txtServerAddress, 2);
            AddRow("Default Lens Design", cbLensDesign, 3);
            AddRow("Default Coatings", chkARC, 4);
            AddRow("", chkTransitions, 5);
            AddRow("Default Scene", cbPreviewEnvironment, 6);
            btnSave.Location = new Point(200, 330);
            btnClose.Location = new Point(300, 330);
            btnSave.BackColor = btnClose.BackColor = SystemColors.Control;
            Controls.Add(btnSave);
            Controls.Add(btnClose);
        }

        void AddRow(string Caption, Control Editor, int Row)
        {
            Label l = new Label();
            l.Text = Caption;
            l.ForeColor = Color.White;
            l.Location = new Point(20, 30 + Row * 40);
            l.Size = new Size(170, 24);
            Editor.Location = new Point(200, 28 + Row * 40);
            Editor.Width = 300;
            Editor.ForeColor = Editor is CheckBox ? Color.White : Editor.ForeColor;
            Controls.Add(l);
            Controls.Add(Editor);
        }

        public string PracticeName
        {
            get { return txtPracticeName.Text; }
            set { txtPracticeName.Text = value; }
        }
        public string ServerAddress
        {
            get { return txtServerAddress.Text; }
            set { txtServerAddress.Text = value; }
        }
        public string Telno
        {
            get { return txtTelno.Text; }
            set { txtTelno.Text = value; }
        }
        public string DefaultLensDesign
        {
            get { return cbLensDesign.SelectedItem == null ? "" : (string)cbLensDesign.SelectedItem; }
            set { cbLensDesign.SelectedItem = value; }
        }
        public bool DefaultCoatingsARC
        {
            get { return chkARC.Checked; }
            set { chkARC.Checked = value; }
        }
        public bool DefaultCoatingstransitions
        {
            get { return chkTransitions.Checked; }
            set { chkTransitions.Checked = value; }
        }
        public string DefaultPreviewEnvironment
        {
            get { return cbPreviewEnvironment.SelectedItem == null ? "" : (string)cbPreviewEnvironment.SelectedItem; }
            set { cbPreviewEnvironment.SelectedItem = value; }
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            File.WriteAllText("DispensingSettings.ini", DefaultLensDesign + ";\r\n"
                + "ARC:" + (DefaultCoatingsARC ? "1" : "0") + ";\r\n"
                + "Transitions:" + (DefaultCoatingstransitions ? "1" : "0") + ";\r\n"
                + "Environment:" + DefaultPreviewEnvironment + ";\r\n"
                + "Server:" + ServerAddress + ";\r\n"
                + "Practice:" + PracticeName + ";\r\n"
                + "Telno:" + Telno + "\r\n");
            if (Tag is scrLensRecommendation)
                ((scrLensRecommendation)Tag).SetServerAddress(ServerAddress);
            Visible = false;
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            Visible = false;
        }
    }
}
