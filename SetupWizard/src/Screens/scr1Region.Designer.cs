namespace SetupWizard.Screens
{
    partial class scr1Region
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(scr1Region));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbRegionLang = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblHoverRegion = new System.Windows.Forms.Label();
            this.pbRegion = new System.Windows.Forms.PictureBox();
            this.cmbRegion = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbRegion)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Location = new System.Drawing.Point(-4, 321);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(656, 3);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label1.Location = new System.Drawing.Point(156, 367);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select your language:";
            // 
            // cmbRegionLang
            // 
            this.cmbRegionLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegionLang.FormattingEnabled = true;
            this.cmbRegionLang.Items.AddRange(new object[] {
            "English"});
            this.cmbRegionLang.Location = new System.Drawing.Point(295, 366);
            this.cmbRegionLang.Name = "cmbRegionLang";
            this.cmbRegionLang.Size = new System.Drawing.Size(158, 21);
            this.cmbRegionLang.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.label2.Location = new System.Drawing.Point(181, 336);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Region Selected:";
            // 
            // lblHoverRegion
            // 
            this.lblHoverRegion.AutoSize = true;
            this.lblHoverRegion.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHoverRegion.ForeColor = System.Drawing.Color.Gray;
            this.lblHoverRegion.Location = new System.Drawing.Point(251, 300);
            this.lblHoverRegion.Name = "lblHoverRegion";
            this.lblHoverRegion.Size = new System.Drawing.Size(0, 18);
            this.lblHoverRegion.TabIndex = 2;
            this.lblHoverRegion.TextChanged += new System.EventHandler(this.lblHoverRegion_TextChanged);
            // 
            // pbRegion
            // 
            this.pbRegion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbRegion.Image = ((System.Drawing.Image)(resources.GetObject("pbRegion.Image")));
            this.pbRegion.Location = new System.Drawing.Point(-90, -7);
            this.pbRegion.Name = "pbRegion";
            this.pbRegion.Size = new System.Drawing.Size(742, 329);
            this.pbRegion.TabIndex = 0;
            this.pbRegion.TabStop = false;
            this.pbRegion.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbRegion_MouseMove);
            this.pbRegion.Click += new System.EventHandler(this.pbRegion_Click);
            this.pbRegion.Paint += new System.Windows.Forms.PaintEventHandler(this.pbRegion_Paint);
            // 
            // cmbRegion
            // 
            this.cmbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Items.AddRange(new object[] {
            "Australia",
            "North America",
            "South America",
            "United Kingdom",
            "Africa",
            "South Africa",
            "Asia",
            "Middle East",
            "Europe"});
            this.cmbRegion.Location = new System.Drawing.Point(295, 335);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(158, 21);
            this.cmbRegion.TabIndex = 3;
            this.cmbRegion.SelectedIndexChanged += new System.EventHandler(this.cmbRegion_SelectedIndexChanged);
            // 
            // scr1Region
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.cmbRegion);
            this.Controls.Add(this.cmbRegionLang);
            this.Controls.Add(this.lblHoverRegion);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbRegion);
            this.Controls.Add(this.panel1);
            this.Name = "scr1Region";
            ((System.ComponentModel.ISupportInitialize)(this.pbRegion)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbRegion;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbRegionLang;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblHoverRegion;
        private System.Windows.Forms.ComboBox cmbRegion;
    }
}
