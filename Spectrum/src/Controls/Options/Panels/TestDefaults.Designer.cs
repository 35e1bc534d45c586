namespace Spectrum.Controls.Options.Panels
{
    partial class TestDefaults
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tsOptionsBottom = new System.Windows.Forms.ToolStrip();
            this.tsOptionsTop = new System.Windows.Forms.ToolStrip();
            this.pbTest = new VSyncPictureBox();
            this.btnSaveCurrent = new System.Windows.Forms.Button();
            this.grpTestSettings = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbLeftNotation = new System.Windows.Forms.ComboBox();
            this.cmbRightNotation = new System.Windows.Forms.ComboBox();
            this.lblSmallestLine = new System.Windows.Forms.Label();
            this.cmbSmallestLine = new System.Windows.Forms.ComboBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTest)).BeginInit();
            this.grpTestSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tsOptionsBottom);
            this.panel1.Controls.Add(this.tsOptionsTop);
            this.panel1.Controls.Add(this.pbTest);
            this.panel1.Location = new System.Drawing.Point(1, 79);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1061, 404);
            this.panel1.TabIndex = 3;
            // 
            // tsOptionsBottom
            // 
            this.tsOptionsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsOptionsBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsOptionsBottom.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tsOptionsBottom.Location = new System.Drawing.Point(0, 379);
            this.tsOptionsBottom.Name = "tsOptionsBottom";
            this.tsOptionsBottom.Size = new System.Drawing.Size(1061, 25);
            this.tsOptionsBottom.TabIndex = 2;
            // 
            // tsOptionsTop
            // 
            this.tsOptionsTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsOptionsTop.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tsOptionsTop.Location = new System.Drawing.Point(0, 0);
            this.tsOptionsTop.Name = "tsOptionsTop";
            this.tsOptionsTop.Size = new System.Drawing.Size(1061, 25);
            this.tsOptionsTop.TabIndex = 3;
            // 
            // pbTest
            // 
            this.pbTest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTest.BackColor = System.Drawing.Color.White;
            this.pbTest.Location = new System.Drawing.Point(0, 25);
            this.pbTest.Name = "pbTest";
            this.pbTest.Size = new System.Drawing.Size(1061, 354);
            this.pbTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbTest.TabIndex = 4;
            this.pbTest.TabStop = false;
            // 
            // btnSaveCurrent
            // 
            this.btnSaveCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveCurrent.Location = new System.Drawing.Point(829, 87);
            this.btnSaveCurrent.Name = "btnSaveCurrent";
            this.btnSaveCurrent.Size = new System.Drawing.Size(108, 23);
            this.btnSaveCurrent.TabIndex = 4;
            this.btnSaveCurrent.Text = "Save Current Test";
            this.btnSaveCurrent.UseVisualStyleBackColor = true;
            this.btnSaveCurrent.Visible = false;
            // 
            // grpTestSettings
            // 
            this.grpTestSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpTestSettings.BackColor = System.Drawing.Color.Transparent;
            this.grpTestSettings.Controls.Add(this.label3);
            this.grpTestSettings.Controls.Add(this.label2);
            this.grpTestSettings.Controls.Add(this.cmbLeftNotation);
            this.grpTestSettings.Controls.Add(this.cmbRightNotation);
            this.grpTestSettings.Controls.Add(this.lblSmallestLine);
            this.grpTestSettings.Controls.Add(this.cmbSmallestLine);
            this.grpTestSettings.Controls.Add(this.btnSaveCurrent);
            this.grpTestSettings.Location = new System.Drawing.Point(3, 489);
            this.grpTestSettings.Name = "grpTestSettings";
            this.grpTestSettings.Size = new System.Drawing.Size(943, 116);
            this.grpTestSettings.TabIndex = 5;
            this.grpTestSettings.TabStop = false;
            this.grpTestSettings.Text = "Test Settings:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Right Notation:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(44, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Left Notation:";
            // 
            // cmbLeftNotation
            // 
            this.cmbLeftNotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLeftNotation.FormattingEnabled = true;
            this.cmbLeftNotation.Location = new System.Drawing.Point(121, 52);
            this.cmbLeftNotation.Name = "cmbLeftNotation";
            this.cmbLeftNotation.Size = new System.Drawing.Size(121, 21);
            this.cmbLeftNotation.TabIndex = 7;
            this.cmbLeftNotation.SelectedIndexChanged += new System.EventHandler(this.cmbLeftNotation_SelectedIndexChanged);
            // 
            // cmbRightNotation
            // 
            this.cmbRightNotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRightNotation.FormattingEnabled = true;
            this.cmbRightNotation.Location = new System.Drawing.Point(121, 79);
            this.cmbRightNotation.Name = "cmbRightNotation";
            this.cmbRightNotation.Size = new System.Drawing.Size(121, 21);
            this.cmbRightNotation.TabIndex = 7;
            this.cmbRightNotation.SelectedIndexChanged += new System.EventHandler(this.cmbRightNotation_SelectedIndexChanged);
            // 
            // lblSmallestLine
            // 
            this.lblSmallestLine.AutoSize = true;
            this.lblSmallestLine.Location = new System.Drawing.Point(6, 28);
            this.lblSmallestLine.Name = "lblSmallestLine";
            this.lblSmallestLine.Size = new System.Drawing.Size(109, 13);
            this.lblSmallestLine.TabIndex = 6;
            this.lblSmallestLine.Text = "Smallest Default Line:";
            // 
            // cmbSmallestLine
            // 
            this.cmbSmallestLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSmallestLine.FormattingEnabled = true;
            this.cmbSmallestLine.Location = new System.Drawing.Point(121, 25);
            this.cmbSmallestLine.Name = "cmbSmallestLine";
            this.cmbSmallestLine.Size = new System.Drawing.Size(121, 21);
            this.cmbSmallestLine.TabIndex = 5;
            this.cmbSmallestLine.SelectedIndexChanged += new System.EventHandler(this.cmbSmallestLine_SelectedIndexChanged);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(952, 576);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(107, 23);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "Reset All Defaults";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // TestDefaults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.grpTestSettings);
            this.Controls.Add(this.panel1);
            this.HeaderMessage = "";
            this.Name = "TestDefaults";
            this.Size = new System.Drawing.Size(1062, 608);
            this.Load += new System.EventHandler(this.TestDefaults_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTest)).EndInit();
            this.grpTestSettings.ResumeLayout(false);
            this.grpTestSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private VSyncPictureBox pbTest;
        private System.Windows.Forms.ToolStrip tsOptionsTop;
        private System.Windows.Forms.ToolStrip tsOptionsBottom;
        private System.Windows.Forms.Button btnSaveCurrent;
        private System.Windows.Forms.GroupBox grpTestSettings;
        private System.Windows.Forms.Label lblSmallestLine;
        private System.Windows.Forms.ComboBox cmbSmallestLine;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbRightNotation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbLeftNotation;
    }
}
