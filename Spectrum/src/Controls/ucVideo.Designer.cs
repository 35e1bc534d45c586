namespace Spectrum.Controls
{
    partial class ucVideo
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
            this.pnlNoVideos = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlNoVideos
            // 
            this.pnlNoVideos.BackColor = System.Drawing.Color.Black;
            this.pnlNoVideos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlNoVideos.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlNoVideos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNoVideos.Location = new System.Drawing.Point(0, 0);
            this.pnlNoVideos.Name = "pnlNoVideos";
            this.pnlNoVideos.Size = new System.Drawing.Size(1072, 604);
            this.pnlNoVideos.TabIndex = 0;
            this.pnlNoVideos.Visible = false;
            this.pnlNoVideos.Click += new System.EventHandler(this.lblBrowseFiles_Click);
            // 
            // ucVideo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlNoVideos);
            this.Name = "ucVideo";
            this.Size = new System.Drawing.Size(1072, 604);
            this.Load += new System.EventHandler(this.ucVideo_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlNoVideos;
    }
}
