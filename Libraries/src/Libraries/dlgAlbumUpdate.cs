using System;
using System.Drawing;
using System.Windows.Forms;

namespace Libraries
{
    /// <summary>
    /// Asks how an album archive is to be applied: OptionChosen 0 skips it, 1 empties the album
    /// and extracts, 2 adds only new files, 3 extracts over the old files. ApplyAll reuses the
    /// choice for the remaining albums.
    /// </summary>
    public class dlgAlbumUpdate : Form
    {
        public int OptionChosen = 0;
        public bool ApplyAll = false;

        private Label lblMessage = new Label();
        private CheckBox chkApplyAll = new CheckBox();

        public dlgAlbumUpdate()
        {
            this.Text = "Album Update";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(460, 150);

            lblMessage.SetBounds(12, 12, 436, 48);
            this.Controls.Add(lblMessage);

            string[] captions = { "Skip", "Replace Album", "Add New Only", "Update All" };
            int[] options = { 0, 1, 2, 3 };
            for (int i = 0; i < captions.Length; i++)
            {
                Button b = new Button();
                b.Text = captions[i];
                b.Tag = options[i];
                b.SetBounds(12 + i * 110, 70, 104, 30);
                b.Click += new EventHandler(Option_Click);
                this.Controls.Add(b);
            }

            chkApplyAll.Text = "Apply to all albums";
            chkApplyAll.SetBounds(12, 112, 300, 24);
            this.Controls.Add(chkApplyAll);
        }

        public void SetAlbumName(string AlbumName)
        {
            lblMessage.Text = "An update is available for the album \"" + AlbumName + "\".\nHow should it be applied?";
            OptionChosen = 0;
        }

        private void Option_Click(object sender, EventArgs e)
        {
            OptionChosen = (int)((Button)sender).Tag;
            ApplyAll = chkApplyAll.Checked;
            this.Close();
        }
    }
}
