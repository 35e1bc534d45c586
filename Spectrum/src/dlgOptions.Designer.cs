namespace Spectrum
{
    partial class dlgOptions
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
            this.components = new System.ComponentModel.Container();
            this.ilIcons = new System.Windows.Forms.ImageList(this.components);
            this.vmcSideList = new Spectrum.Controls.VistaMenuControl();
            this.vmcContainer = new Spectrum.Controls.VistaMenuControl();
            this.vmcSave = new Spectrum.Controls.VistaMenuControl();
            this.pnlOverLay = new System.Windows.Forms.Panel();
            this.vmcTransfer = new Spectrum.Controls.VistaMenuControl();
            this.pnlOverLay.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilIcons
            // 
            this.ilIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilIcons.ImageSize = new System.Drawing.Size(60, 60);
            this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // vmcSideList
            // 
            this.vmcSideList.BackImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.vmcSideList.BackMenuImage = null;
            this.vmcSideList.CheckOnClick = false;
            this.vmcSideList.FlatSeparators = false;
            this.vmcSideList.FlatSeparatorsColor = System.Drawing.Color.Silver;
            this.vmcSideList.ItemHeight = 48;
            this.vmcSideList.ItemWidth = 150;
            this.vmcSideList.Location = new System.Drawing.Point(12, 12);
            this.vmcSideList.MenuEndColor = System.Drawing.Color.SkyBlue;
            this.vmcSideList.MenuInnerBorderColor = System.Drawing.Color.RoyalBlue;
            this.vmcSideList.MenuOrientation = Spectrum.Controls.VistaMenuControl.VistaMenuOrientation.Vertical;
            this.vmcSideList.MenuOuterBorderColor = System.Drawing.Color.DarkSlateBlue;
            this.vmcSideList.MenuStartColor = System.Drawing.Color.SteelBlue;
            this.vmcSideList.MinimumSize = new System.Drawing.Size(100, 46);
            this.vmcSideList.Name = "vmcSideList";
            this.vmcSideList.RenderSeparators = true;
            this.vmcSideList.SelectedItem = -1;
            this.vmcSideList.SideBar = true;
            this.vmcSideList.SideBarBitmap = null;
            this.vmcSideList.SideBarCaption = "Spectrum Options";
            this.vmcSideList.SideBarEndGradient = System.Drawing.Color.FromArgb(42, 42, 42);
            this.vmcSideList.SideBarFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vmcSideList.SideBarFontColor = System.Drawing.Color.AliceBlue;
            this.vmcSideList.SideBarStartGradient = System.Drawing.Color.LightSkyBlue;
            this.vmcSideList.Size = new System.Drawing.Size(288, 456);
            this.vmcSideList.TabIndex = 3;
            this.vmcSideList.VistaMenuItemClick += new Spectrum.Controls.VistaMenuControl.VistaMenuItemClickHandler(this.vmcSideList_VistaMenuItemClick);
            // 
            // vmcContainer
            // 
            this.vmcContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vmcContainer.BackImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.vmcContainer.BackMenuImage = null;
            this.vmcContainer.CheckOnClick = false;
            this.vmcContainer.FlatSeparators = false;
            this.vmcContainer.FlatSeparatorsColor = System.Drawing.Color.Silver;
            this.vmcContainer.ItemHeight = 48;
            this.vmcContainer.ItemWidth = 150;
            this.vmcContainer.Location = new System.Drawing.Point(306, 12);
            this.vmcContainer.MenuEndColor = System.Drawing.Color.SkyBlue;
            this.vmcContainer.MenuInnerBorderColor = System.Drawing.Color.RoyalBlue;
            this.vmcContainer.MenuOrientation = Spectrum.Controls.VistaMenuControl.VistaMenuOrientation.Vertical;
            this.vmcContainer.MenuOuterBorderColor = System.Drawing.Color.DarkSlateBlue;
            this.vmcContainer.MenuStartColor = System.Drawing.Color.SteelBlue;
            this.vmcContainer.MinimumSize = new System.Drawing.Size(100, 46);
            this.vmcContainer.Name = "vmcContainer";
            this.vmcContainer.RenderSeparators = true;
            this.vmcContainer.SelectedItem = -1;
            this.vmcContainer.SideBar = false;
            this.vmcContainer.SideBarBitmap = null;
            this.vmcContainer.SideBarCaption = "Spectrum Options";
            this.vmcContainer.SideBarEndGradient = System.Drawing.Color.FromArgb(42, 42, 42);
            this.vmcContainer.SideBarFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vmcContainer.SideBarFontColor = System.Drawing.Color.AliceBlue;
            this.vmcContainer.SideBarStartGradient = System.Drawing.Color.LightSkyBlue;
            this.vmcContainer.Size = new System.Drawing.Size(564, 514);
            this.vmcContainer.TabIndex = 3;
            this.vmcContainer.SizeChanged += new System.EventHandler(this.vmcContainer_SizeChanged);
            // 
            // vmcSave
            // 
            this.vmcSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vmcSave.BackImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.vmcSave.BackMenuImage = null;
            this.vmcSave.CheckOnClick = false;
            this.vmcSave.FlatSeparators = false;
            this.vmcSave.FlatSeparatorsColor = System.Drawing.Color.Silver;
            this.vmcSave.ItemHeight = 48;
            this.vmcSave.ItemWidth = 204;
            this.vmcSave.Location = new System.Drawing.Point(455, 532);
            this.vmcSave.MenuEndColor = System.Drawing.Color.SkyBlue;
            this.vmcSave.MenuInnerBorderColor = System.Drawing.Color.RoyalBlue;
            this.vmcSave.MenuOrientation = Spectrum.Controls.VistaMenuControl.VistaMenuOrientation.Horizontal;
            this.vmcSave.MenuOuterBorderColor = System.Drawing.Color.DarkSlateBlue;
            this.vmcSave.MenuStartColor = System.Drawing.Color.SteelBlue;
            this.vmcSave.MinimumSize = new System.Drawing.Size(100, 48);
            this.vmcSave.Name = "vmcSave";
            this.vmcSave.RenderSeparators = true;
            this.vmcSave.SelectedItem = -1;
            this.vmcSave.SideBar = false;
            this.vmcSave.SideBarBitmap = null;
            this.vmcSave.SideBarCaption = "Spectrum Options";
            this.vmcSave.SideBarEndGradient = System.Drawing.Color.FromArgb(42, 42, 42);
            this.vmcSave.SideBarFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vmcSave.SideBarFontColor = System.Drawing.Color.AliceBlue;
            this.vmcSave.SideBarStartGradient = System.Drawing.Color.LightSkyBlue;
            this.vmcSave.Size = new System.Drawing.Size(415, 56);
            this.vmcSave.TabIndex = 3;
            this.vmcSave.VistaMenuItemClick += new Spectrum.Controls.VistaMenuControl.VistaMenuItemClickHandler(this.vmcSave_VistaMenuItemClick);
            // 
            // pnlOverLay
            // 
            this.pnlOverLay.Controls.Add(this.vmcTransfer);
            this.pnlOverLay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverLay.Location = new System.Drawing.Point(0, 0);
            this.pnlOverLay.Name = "pnlOverLay";
            this.pnlOverLay.Size = new System.Drawing.Size(882, 600);
            this.pnlOverLay.TabIndex = 4;
            // 
            // vmcTransfer
            // 
            this.vmcTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vmcTransfer.BackImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.vmcTransfer.BackMenuImage = null;
            this.vmcTransfer.CheckOnClick = false;
            this.vmcTransfer.FlatSeparators = false;
            this.vmcTransfer.FlatSeparatorsColor = System.Drawing.Color.Silver;
            this.vmcTransfer.ItemHeight = 48;
            this.vmcTransfer.ItemWidth = 210;
            this.vmcTransfer.Location = new System.Drawing.Point(228, 532);
            this.vmcTransfer.MenuEndColor = System.Drawing.Color.SkyBlue;
            this.vmcTransfer.MenuInnerBorderColor = System.Drawing.Color.RoyalBlue;
            this.vmcTransfer.MenuOrientation = Spectrum.Controls.VistaMenuControl.VistaMenuOrientation.Horizontal;
            this.vmcTransfer.MenuOuterBorderColor = System.Drawing.Color.DarkSlateBlue;
            this.vmcTransfer.MenuStartColor = System.Drawing.Color.SteelBlue;
            this.vmcTransfer.MinimumSize = new System.Drawing.Size(100, 48);
            this.vmcTransfer.Name = "vmcTransfer";
            this.vmcTransfer.RenderSeparators = true;
            this.vmcTransfer.SelectedItem = -1;
            this.vmcTransfer.SideBar = false;
            this.vmcTransfer.SideBarBitmap = null;
            this.vmcTransfer.SideBarCaption = "Spectrum Options";
            this.vmcTransfer.SideBarEndGradient = System.Drawing.Color.FromArgb(42, 42, 42);
            this.vmcTransfer.SideBarFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vmcTransfer.SideBarFontColor = System.Drawing.Color.AliceBlue;
            this.vmcTransfer.SideBarStartGradient = System.Drawing.Color.LightSkyBlue;
            this.vmcTransfer.Size = new System.Drawing.Size(221, 56);
            this.vmcTransfer.TabIndex = 5;
            this.vmcTransfer.Visible = false;
            this.vmcTransfer.VistaMenuItemClick += new Spectrum.Controls.VistaMenuControl.VistaMenuItemClickHandler(this.vmcTransfer_VistaMenuItemClick);
            // 
            // dlgOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(882, 600);
            this.ControlBox = false;
            this.Controls.Add(this.vmcSave);
            this.Controls.Add(this.vmcContainer);
            this.Controls.Add(this.vmcSideList);
            this.Controls.Add(this.pnlOverLay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "dlgOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dlgOptions";
            this.TransparencyKey = System.Drawing.Color.LightCyan;
            this.Load += new System.EventHandler(this.dlgOptions_Load);
            this.pnlOverLay.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Spectrum.Controls.VistaMenuControl vmcSideList;
        private System.Windows.Forms.ImageList ilIcons;
        private Spectrum.Controls.VistaMenuControl vmcContainer;
        private Spectrum.Controls.VistaMenuControl vmcSave;
        private System.Windows.Forms.Panel pnlOverLay;
        private Spectrum.Controls.VistaMenuControl vmcTransfer;
    }
}
