namespace Clarity
{
    partial class scrLensRecommendation
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(scrLensRecommendation));
            this.pnlTopBar = new Spectrum.Controls.VSyncPictureBox();
            this.pbMain = new System.Windows.Forms.PictureBox();
            this.OptionsDialog = new Clarity.dlgOptions();
            this.dlgObnovikExport = new Clarity.dlgObnovikExport();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTopBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTopBar
            // 
            this.pnlTopBar.BackgroundImage = global::Clarity.Properties.Resources.background2_top;
            this.pnlTopBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopBar.Location = new System.Drawing.Point(0, 0);
            this.pnlTopBar.Name = "pnlTopBar";
            this.pnlTopBar.Size = new System.Drawing.Size(982, 88);
            this.pnlTopBar.TabIndex = 1;
            this.pnlTopBar.TabStop = false;
            this.pnlTopBar.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTopBar_Paint);
            this.pnlTopBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTopBar_MouseDown);
            this.pnlTopBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlTopBar_MouseUp);
            this.pnlTopBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlTopBar_MouseMove);
            this.pnlTopBar.MouseEnter += new System.EventHandler(this.pnlTopBar_MouseEnter);
            this.pnlTopBar.MouseLeave += new System.EventHandler(this.pnlTopBar_MouseLeave);
            this.pnlTopBar.SizeChanged += new System.EventHandler(this.pnlTopBar_SizeChanged);
            // 
            // pbMain
            // 
            this.pbMain.BackColor = System.Drawing.Color.White;
            this.pbMain.Location = new System.Drawing.Point(427, 447);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(100, 50);
            this.pbMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMain.TabIndex = 2;
            this.pbMain.TabStop = false;
            this.pbMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pbMain_Paint);
            // 
            // OptionsDialog
            // 
            this.OptionsDialog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.OptionsDialog.BackColor = System.Drawing.Color.Black;
            this.OptionsDialog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.OptionsDialog.Location = new System.Drawing.Point(136, 74);
            this.OptionsDialog.Name = "OptionsDialog";
            this.OptionsDialog.PracticeName = "";
            this.OptionsDialog.ServerAddress = "";
            this.OptionsDialog.Size = new System.Drawing.Size(709, 469);
            this.OptionsDialog.TabIndex = 4;
            this.OptionsDialog.Telno = "";
            // 
            // dlgObnovikExport
            // 
            this.dlgObnovikExport.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dlgObnovikExport.BackColor = System.Drawing.Color.Transparent;
            this.dlgObnovikExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dlgObnovikExport.BackgroundImage")));
            this.dlgObnovikExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.dlgObnovikExport.LensDesign = "";
            this.dlgObnovikExport.LensInfo = "";
            this.dlgObnovikExport.Location = new System.Drawing.Point(110, 393);
            this.dlgObnovikExport.MinimumSize = new System.Drawing.Size(504, 304);
            this.dlgObnovikExport.Name = "dlgObnovikExport";
            this.dlgObnovikExport.OrderRef = "";
            this.dlgObnovikExport.Size = new System.Drawing.Size(504, 304);
            this.dlgObnovikExport.TabIndex = 5;
            // 
            // scrLensRecommendation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Clarity.Properties.Resources.Background2;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.dlgObnovikExport);
            this.Controls.Add(this.OptionsDialog);
            this.Controls.Add(this.pnlTopBar);
            this.Controls.Add(this.pbMain);
            this.Name = "scrLensRecommendation";
            this.Size = new System.Drawing.Size(982, 614);
            this.Load += new System.EventHandler(this.scrLensRecommendation_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.scrLensRecommendation_KeyUp);
            this.MouseEnter += new System.EventHandler(this.scrLensRecommendation_MouseEnter);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlTopBar_MouseMove);
            this.SizeChanged += new System.EventHandler(this.scrLensRecommendation_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTopBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).EndInit();
            this.ResumeLayout(false);
        }

        private Spectrum.Controls.VSyncPictureBox pnlTopBar;
        private System.Windows.Forms.PictureBox pbMain;
        private dlgOptions OptionsDialog;
        private dlgObnovikExport dlgObnovikExport;
    }
}
