namespace Spectrum.Controls.Options
{
    partial class OptionsItem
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
            this.SuspendLayout();
            // 
            // OptionsItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Calibri", 14F);
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.Name = "OptionsItem";
            this.Size = new System.Drawing.Size(225, 60);
            this.MouseLeave += new System.EventHandler(this.OptionsItem_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OptionsItem_Paint);
            this.SizeChanged += new System.EventHandler(this.OptionsItem_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.OptionsItem_MouseEnter);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
