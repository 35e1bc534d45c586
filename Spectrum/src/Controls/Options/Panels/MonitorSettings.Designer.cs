namespace Spectrum.Controls.Options.Panels
{
    partial class MonitorSettings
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.lblRes = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numBarHeight = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.lblErrorVal = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numBarWidth = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.txtMonitorDistance = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtWheelChairDistance = new System.Windows.Forms.TextBox();
            this.lblMeasure = new System.Windows.Forms.Label();
            this.chkMirror = new System.Windows.Forms.CheckBox();
            this.numPixelSize = new System.Windows.Forms.NumericUpDown();
            this.chkMirrorPatient = new System.Windows.Forms.CheckBox();
            this.numBarHeight.BeginInit();
            this.numBarWidth.BeginInit();
            this.numPixelSize.BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(287, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Resolution:";
            // 
            // lblRes
            // 
            this.lblRes.AutoSize = true;
            this.lblRes.BackColor = System.Drawing.Color.Transparent;
            this.lblRes.Location = new System.Drawing.Point(347, 69);
            this.lblRes.Name = "lblRes";
            this.lblRes.Size = new System.Drawing.Size(66, 13);
            this.lblRes.TabIndex = 1;
            this.lblRes.Text = "1280 x 1024";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(213, 165);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Fine Tune Pixel Size (mm):";
            // 
            // numBarHeight
            // 
            this.numBarHeight.Location = new System.Drawing.Point(350, 318);
            this.numBarHeight.Maximum = new decimal(new int[] { 150, 0, 0, 0 });
            this.numBarHeight.Minimum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numBarHeight.Name = "numBarHeight";
            this.numBarHeight.Size = new System.Drawing.Size(76, 20);
            this.numBarHeight.TabIndex = 2;
            this.numBarHeight.Value = new decimal(new int[] { 111, 0, 0, 0 });
            this.numBarHeight.Visible = false;
            this.numBarHeight.ValueChanged += new System.EventHandler(this.numLetterHeight_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(261, 320);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Bar Height (mm):";
            this.label4.Visible = false;
            // 
            // lblErrorVal
            // 
            this.lblErrorVal.AutoSize = true;
            this.lblErrorVal.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorVal.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblErrorVal.ForeColor = System.Drawing.Color.Red;
            this.lblErrorVal.Location = new System.Drawing.Point(347, 323);
            this.lblErrorVal.Name = "lblErrorVal";
            this.lblErrorVal.Size = new System.Drawing.Size(0, 26);
            this.lblErrorVal.TabIndex = 1;
            this.lblErrorVal.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(263, 346);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Bar Width (mm):";
            this.label5.Visible = false;
            // 
            // numBarWidth
            // 
            this.numBarWidth.Location = new System.Drawing.Point(350, 344);
            this.numBarWidth.Maximum = new decimal(new int[] { 40, 0, 0, 0 });
            this.numBarWidth.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numBarWidth.Name = "numBarWidth";
            this.numBarWidth.Size = new System.Drawing.Size(76, 20);
            this.numBarWidth.TabIndex = 2;
            this.numBarWidth.Value = new decimal(new int[] { 15, 0, 0, 0 });
            this.numBarWidth.Visible = false;
            this.numBarWidth.ValueChanged += new System.EventHandler(this.numLetterHeight_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(229, 216);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(115, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Monitor Distance (mm):";
            // 
            // txtMonitorDistance
            // 
            this.txtMonitorDistance.Location = new System.Drawing.Point(350, 213);
            this.txtMonitorDistance.Name = "txtMonitorDistance";
            this.txtMonitorDistance.Size = new System.Drawing.Size(100, 20);
            this.txtMonitorDistance.TabIndex = 1;
            this.txtMonitorDistance.TextChanged += new System.EventHandler(this.txtDist_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(209, 242);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(135, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "WheelChair Distance (mm):";
            // 
            // txtWheelChairDistance
            // 
            this.txtWheelChairDistance.Location = new System.Drawing.Point(350, 239);
            this.txtWheelChairDistance.Name = "txtWheelChairDistance";
            this.txtWheelChairDistance.Size = new System.Drawing.Size(100, 20);
            this.txtWheelChairDistance.TabIndex = 1;
            this.txtWheelChairDistance.TextChanged += new System.EventHandler(this.txtDist_TextChanged);
            // 
            // lblMeasure
            // 
            this.lblMeasure.BackColor = System.Drawing.Color.Transparent;
            this.lblMeasure.Location = new System.Drawing.Point(231, 103);
            this.lblMeasure.Name = "lblMeasure";
            this.lblMeasure.Size = new System.Drawing.Size(251, 56);
            this.lblMeasure.TabIndex = 1;
            this.lblMeasure.Text = "Measure the Bar Height with a Ruler, and if the Height is not 100% Correct,  Click in the field below and use the Mouse Wheel or arrows to fine tune the pixel size until the bar is exactly 80mm";
            // 
            // chkMirror
            // 
            this.chkMirror.AutoSize = true;
            this.chkMirror.BackColor = System.Drawing.Color.Transparent;
            this.chkMirror.Location = new System.Drawing.Point(350, 265);
            this.chkMirror.Name = "chkMirror";
            this.chkMirror.Size = new System.Drawing.Size(87, 17);
            this.chkMirror.TabIndex = 3;
            this.chkMirror.Text = "Mirror Letters";
            this.chkMirror.UseVisualStyleBackColor = false;
            this.chkMirror.Visible = false;
            // 
            // numPixelSize
            // 
            this.numPixelSize.DecimalPlaces = 4;
            this.numPixelSize.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            this.numPixelSize.Location = new System.Drawing.Point(350, 163);
            this.numPixelSize.Name = "numPixelSize";
            this.numPixelSize.Size = new System.Drawing.Size(100, 20);
            this.numPixelSize.TabIndex = 4;
            this.numPixelSize.ValueChanged += new System.EventHandler(this.numPixelSize_ValueChanged);
            this.numPixelSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numPixelSize_KeyUp);
            // 
            // chkMirrorPatient
            // 
            this.chkMirrorPatient.AutoSize = true;
            this.chkMirrorPatient.BackColor = System.Drawing.Color.Transparent;
            this.chkMirrorPatient.Location = new System.Drawing.Point(350, 288);
            this.chkMirrorPatient.Name = "chkMirrorPatient";
            this.chkMirrorPatient.Size = new System.Drawing.Size(125, 17);
            this.chkMirrorPatient.TabIndex = 3;
            this.chkMirrorPatient.Text = "Mirror Patient Screen";
            this.chkMirrorPatient.UseVisualStyleBackColor = false;
            // 
            // MonitorSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.numPixelSize);
            this.Controls.Add(this.chkMirrorPatient);
            this.Controls.Add(this.chkMirror);
            this.Controls.Add(this.txtWheelChairDistance);
            this.Controls.Add(this.txtMonitorDistance);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numBarWidth);
            this.Controls.Add(this.numBarHeight);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblErrorVal);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblMeasure);
            this.Controls.Add(this.lblRes);
            this.MinimumSize = new System.Drawing.Size(585, 412);
            this.Name = "MonitorSettings";
            this.Size = new System.Drawing.Size(971, 664);
            this.Load += new System.EventHandler(this.MonitorSettings_Load);
            this.numBarHeight.EndInit();
            this.numBarWidth.EndInit();
            this.numPixelSize.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblRes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numBarHeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblErrorVal;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numBarWidth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtMonitorDistance;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtWheelChairDistance;
        private System.Windows.Forms.Label lblMeasure;
        private System.Windows.Forms.CheckBox chkMirror;
        private System.Windows.Forms.NumericUpDown numPixelSize;
        private System.Windows.Forms.CheckBox chkMirrorPatient;
    }
}
