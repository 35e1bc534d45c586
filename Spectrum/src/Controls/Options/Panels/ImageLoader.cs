/*
 * Lets the user pick an image album from a toolbar and edit its slideshow settings, which are
 * stored as a delimited ExtraAction string. LoadStrip makes one toolbar button for each submenu of
 * the "Images" menu, with the menu entry kept in the button's Tag. Clicking a button sets curAlbum
 * to the entry's first submenu, enables the settings box and parses ExtraAction into the controls.
 * Saving, from the Save Changes button or from the SaveChanges override, rebuilds the string from
 * the controls, writes it to the database and updates GlobalCollection. grpAlbum starts disabled,
 * so its buttons only become usable after an album has been clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Libraries;

namespace Spectrum.Controls.Options.Panels
{
    public class ImageLoader : OptionsPanel
    {
        private ToolStrip tsImages;
        private GroupBox grpAlbum;
        private Label label1;
        private Button btnOpenFolder;
        private CheckBox chkSlideShow;
        private RadioButton rbRandom;
        private RadioButton rbDesc;
        private RadioButton rbAsc;
        private CheckBox chkStretch;
        private NumericUpDown numericUpDown1;
        private Label label3;
        private Label label2;
        private Button btnSaveChanges;
        /// <summary>
        /// Set by tsbImage_Click; null until an album button has been clicked.
        /// </summary>
        private GlobalCollection.TestButton curAlbum;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tsImages = new ToolStrip();
            grpAlbum = new GroupBox();
            numericUpDown1 = new NumericUpDown();
            chkStretch = new CheckBox();
            chkSlideShow = new CheckBox();
            rbRandom = new RadioButton();
            rbDesc = new RadioButton();
            rbAsc = new RadioButton();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            btnOpenFolder = new Button();
            btnSaveChanges = new Button();
            grpAlbum.SuspendLayout();
            ((ISupportInitialize)numericUpDown1).BeginInit();
            SuspendLayout();
            //
            // tsImages
            //
            tsImages.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tsImages.AutoSize = false;
            tsImages.Dock = DockStyle.None;
            tsImages.GripStyle = ToolStripGripStyle.Hidden;
            tsImages.ImageScalingSize = new Size(50, 50);
            tsImages.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            tsImages.Location = new Point(23, 53);
            tsImages.Margin = new Padding(3);
            tsImages.Name = "tsImages";
            tsImages.Size = new Size(952, 76);
            tsImages.TabIndex = 3;
            tsImages.Text = "toolStrip1";
            //
            // grpAlbum
            //
            grpAlbum.BackColor = Color.Transparent;
            grpAlbum.Controls.Add(numericUpDown1);
            grpAlbum.Controls.Add(chkStretch);
            grpAlbum.Controls.Add(chkSlideShow);
            grpAlbum.Controls.Add(rbRandom);
            grpAlbum.Controls.Add(rbDesc);
            grpAlbum.Controls.Add(rbAsc);
            grpAlbum.Controls.Add(label3);
            grpAlbum.Controls.Add(label2);
            grpAlbum.Controls.Add(label1);
            grpAlbum.Controls.Add(btnSaveChanges);
            grpAlbum.Controls.Add(btnOpenFolder);
            grpAlbum.Enabled = false;
            grpAlbum.Font = new Font("Calibri", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            grpAlbum.Location = new Point(23, 135);
            grpAlbum.Name = "grpAlbum";
            grpAlbum.Size = new Size(526, 268);
            grpAlbum.TabIndex = 5;
            grpAlbum.TabStop = false;
            grpAlbum.Text = "No Album Selected";
            //
            // numericUpDown1
            //
            numericUpDown1.Location = new Point(75, 89);
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(60, 32);
            numericUpDown1.TabIndex = 4;
            //
            // chkStretch
            //
            chkStretch.AutoSize = true;
            chkStretch.Location = new Point(276, 129);
            chkStretch.Name = "chkStretch";
            chkStretch.Size = new Size(234, 28);
            chkStretch.TabIndex = 3;
            chkStretch.Text = "Stretch Images to Screen";
            chkStretch.UseVisualStyleBackColor = true;
            //
            // chkSlideShow
            //
            chkSlideShow.AutoSize = true;
            chkSlideShow.Location = new Point(6, 31);
            chkSlideShow.Name = "chkSlideShow";
            chkSlideShow.Size = new Size(151, 28);
            chkSlideShow.TabIndex = 3;
            chkSlideShow.Text = "Run Slideshow";
            chkSlideShow.UseVisualStyleBackColor = true;
            //
            // rbRandom
            //
            rbRandom.AutoSize = true;
            rbRandom.Location = new Point(72, 224);
            rbRandom.Name = "rbRandom";
            rbRandom.Size = new Size(98, 28);
            rbRandom.TabIndex = 2;
            rbRandom.TabStop = true;
            rbRandom.Text = "Random";
            rbRandom.UseVisualStyleBackColor = true;
            //
            // rbDesc
            //
            rbDesc.AutoSize = true;
            rbDesc.Location = new Point(72, 190);
            rbDesc.Name = "rbDesc";
            rbDesc.Size = new Size(123, 28);
            rbDesc.TabIndex = 2;
            rbDesc.TabStop = true;
            rbDesc.Text = "Descending";
            rbDesc.UseVisualStyleBackColor = true;
            //
            // rbAsc
            //
            rbAsc.AutoSize = true;
            rbAsc.Location = new Point(72, 156);
            rbAsc.Name = "rbAsc";
            rbAsc.Size = new Size(113, 28);
            rbAsc.TabIndex = 2;
            rbAsc.TabStop = true;
            rbAsc.Text = "Ascending";
            rbAsc.UseVisualStyleBackColor = true;
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new Point(141, 91);
            label3.Name = "label3";
            label3.Size = new Size(78, 24);
            label3.TabIndex = 1;
            label3.Text = "Seconds";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(34, 62);
            label2.Name = "label2";
            label2.Size = new Size(167, 24);
            label2.TabIndex = 1;
            label2.Text = "Display Images for:";
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(34, 129);
            label1.Name = "label1";
            label1.Size = new Size(152, 24);
            label1.TabIndex = 1;
            label1.Text = "Slideshow Order:";
            //
            // btnOpenFolder
            //
            btnOpenFolder.Location = new Point(276, 35);
            btnOpenFolder.Name = "btnOpenFolder";
            btnOpenFolder.Size = new Size(234, 86);
            btnOpenFolder.TabIndex = 0;
            btnOpenFolder.Text = "Open Folder";
            btnOpenFolder.UseVisualStyleBackColor = true;
            btnOpenFolder.Click += btnOpenFolder_Click;
            //
            // btnSaveChanges
            //
            btnSaveChanges.Location = new Point(300, 190);
            btnSaveChanges.Name = "btnSaveChanges";
            btnSaveChanges.Size = new Size(184, 62);
            btnSaveChanges.TabIndex = 0;
            btnSaveChanges.Text = "Save Changes";
            btnSaveChanges.UseVisualStyleBackColor = true;
            btnSaveChanges.Click += btnSaveChanges_Click;
            //
            // ImageLoader
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpAlbum);
            Controls.Add(tsImages);
            HeaderMessage = "Select an Album to Edit";
            Name = "ImageLoader";
            Size = new Size(1018, 637);
            Load += ImageLoader_Load;
            grpAlbum.ResumeLayout(false);
            grpAlbum.PerformLayout();
            ((ISupportInitialize)numericUpDown1).EndInit();
            ResumeLayout(false);
        }

        public ImageLoader()
        {
            HideMainSave = true;
            InitializeComponent();
            SaveCaption = "Save Album";
            SaveDescription = "Save Changes to Album ";


        }
        public override void Cancel()
        {
            base.Cancel();
        }
        private void ImageLoader_Load(object sender, EventArgs e)
        {
            LoadStrip();
        }
        public void LoadStrip()
        {
            tsImages.Items.Clear();
            foreach (GlobalCollection.TestButton tb in GlobalCollection.Menus)
            {
                // Only the submenus of the "Images" menu become buttons; the Tag lets the click
                // handlers recover the menu entry.
                if (tb.Name != "Images") continue;
                foreach (GlobalCollection.TestButton i in tb.SubMenu)
                {
                    ToolStripButton tsb = new ToolStripButton();

                    tsb.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    tsb.TextAlign = ContentAlignment.BottomCenter;
                    tsb.TextImageRelation = TextImageRelation.ImageAboveText;

                    tsb.Text = i.Name;
                    tsb.Image = i.imgButtonPic;

                    tsb.Click += tsbImage_Click;
                    tsb.DoubleClickEnabled = true;
                    tsb.DoubleClick += tsbImage_DoubleClick;
                    tsb.Tag = i;
                    tsImages.Items.Add(tsb);

                }
            }
        }

        private void tsbImage_DoubleClick(object sender, EventArgs e)
        {
            // Creates the folder for the clicked entry's album, then opens the folder named by
            // curAlbum, which the single-click handler has already set for the same button.
            string album = ((GlobalCollection.TestButton)((ToolStripButton)sender).Tag).SubMenu[0].Name;


            if (!Directory.Exists(Application.StartupPath + "\\Images\\" + album)) Directory.CreateDirectory(Application.StartupPath + "\\Images\\" + album);


            // explorer.exe is used when the directory separator is a backslash, otherwise
            // xdg-open; the path is quoted so spaces survive, and launch failures are ignored.
            try { System.Diagnostics.Process.Start(Path.DirectorySeparatorChar == '\\' ? "explorer.exe" : "xdg-open", "\"" + Path.Combine(Path.Combine(Application.StartupPath, "Images"), curAlbum.Name) + "\""); }
            catch { }
        }
        private void tsbImage_Click(object sender, EventArgs e)
        {
            //Loop through all the toolstrip items to make sure we're unchecking everyone but us.

            foreach (ToolStripButton tsb in tsImages.Items)
            {
                // Keeps exactly one album button checked.
                if (tsb == sender) tsb.Checked = true; else tsb.Checked = false;
            }


            curAlbum = ((GlobalCollection.TestButton)((ToolStripButton)sender).Tag).SubMenu[0];

            grpAlbum.Enabled = true;
            grpAlbum.Text = "Album: " + curAlbum.Name;




            // Resets to the defaults (no slideshow, normal display, ascending order) so that keys
            // missing from ExtraAction leave these values.
            chkSlideShow.Checked = false;
            chkStretch.Checked = false;
            rbAsc.Checked = true;


            string line = curAlbum.ExtraAction;


            // For example, "Slideshow:1:5;Display:Stretch;Order:Desc;scroll" checks the slideshow
            // box, sets 5 seconds, stretch and descending; "scroll" matches no case and is
            // skipped.
            foreach (string word in line.Split(';'))
            {
                string[] part = word.Split(':');

                switch (part[0])
                {
                    case "Slideshow":
                        chkSlideShow.Checked = (part[1] == "1");
                        // The NumericUpDown keeps its default range, 0 to 100, so a stored value
                        // outside it throws.
                        numericUpDown1.Value = int.Parse(part[2]);
                        break;
                    case "Display":
                        chkStretch.Checked = (part[1] == "Stretch");
                        break;
                    case "Order":
                        // Any order other than Desc or Rdm leaves Ascending selected.
                        if (part[1] == "Desc")
                            rbDesc.Checked = true;
                        else if (part[1] == "Rdm")
                            rbRandom.Checked = true;
                        break;

                }

            }

        }

        /// <summary>
        /// The panel's main save routes to the same routine as the Save Changes button.
        /// </summary>
        public override void SaveChanges()
        {
            SaveAlbumChanges();
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(Application.StartupPath + "\\Images\\" + curAlbum.Name)) Directory.CreateDirectory(Application.StartupPath + "\\Images\\" + curAlbum.Name);


            try { System.Diagnostics.Process.Start(Path.DirectorySeparatorChar == '\\' ? "explorer.exe" : "xdg-open", "\"" + Path.Combine(Path.Combine(Application.StartupPath, "Images"), curAlbum.Name) + "\""); }
            catch { }
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            SaveAlbumChanges();
        }

        private void SaveAlbumChanges()
        {
            string Order = "Asc";
            if (rbDesc.Checked) Order = "Desc";
            else if (rbRandom.Checked) Order = "Rdm";

            // With slideshow on, 10 seconds, stretch off and random order, the line becomes
            // "Slideshow:1:10;Display:Normal;Order:Rdm;scroll".
            string Slideshow = chkSlideShow.Checked ? "1" : "0";

            string Line = "Slideshow:" + Slideshow;
            Line += ":" + numericUpDown1.Value.ToString() + ";Display:";
            Line += chkStretch.Checked ? "Stretch" : "Normal";
            Line += ";Order:" + Order + ";scroll";

            // A LoadImagesFromFolder flag present in the old string is carried over, since the
            // controls do not represent it.
            if (curAlbum.ExtraAction.IndexOf(";LoadImagesFromFolder") != -1) Line += ";LoadImagesFromFolder";

            // The table is named by curAlbum.Level and the row is picked by TestID.
            DatabaseObject.DoNonQuery("UPDATE " + curAlbum.Level + " SET ExtraAction = '" + Line + "' WHERE TestID = " + curAlbum.TestID);
            // Updates the in-memory entry so that re-selecting the album shows the saved values.
            curAlbum.ExtraAction = Line;
            GlobalCollection.UpdateTest(curAlbum);
        }




    }
}
