namespace SetupWizard.Screens
{
    partial class scrFinish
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
            this.lblStepText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStepText
            // 
            this.lblStepText.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStepText.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lblStepText.Location = new System.Drawing.Point(57, 79);
            this.lblStepText.Name = "lblStepText";
            this.lblStepText.Size = new System.Drawing.Size(538, 76);
            this.lblStepText.TabIndex = 14;
            this.lblStepText.Text = "Congratulations you have successfully setup Spectrum";
            this.lblStepText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.label1.Location = new System.Drawing.Point(57, 228);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(538, 76);
            this.label1.TabIndex = 14;
            this.label1.Text = "Click Finish to Start Spectrum now!";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // scrFinish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblStepText);
            this.Name = "scrFinish";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblStepText;
        private System.Windows.Forms.Label label1;
    }
}
