using System;
using Spectrum;
using Libraries;
using System.Windows.Forms;
using System.Drawing;

namespace Spectrum.Controls.Options
{
    /// <summary>
    /// The floating editor of the toolbar icon size, hosted as a child control of a frmSpectrum.
    /// Each change is shown at once through SetToolbarIconSize; Save stores it in the setting
    /// ToolbarIconSize ("width,height" under user "-1"), Cancel puts back the size it opened with.
    /// </summary>
    public class ToolbarIconSizeEdit : UserControl
    {
        private Size OriginalSize;
        private bool Loading = false;
        private NumericUpDown numToolBarIconSize;
        private Label label1;
        private Button btnSave;
        private Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        public ToolbarIconSizeEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The size in use is taken each time the control is placed on the form.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (ParentForm is frmSpectrum)
            {
                OriginalSize = ((frmSpectrum)ParentForm).ToolbarScalingSize;
                Loading = true;
                numToolBarIconSize.Value = Math.Max(numToolBarIconSize.Minimum, Math.Min(numToolBarIconSize.Maximum, OriginalSize.Width));
                Loading = false;
            }
        }

        private void numToolBarIconSize_ValueChanged(object sender, EventArgs e)
        {
            if (!Loading && ParentForm is frmSpectrum)
                ((frmSpectrum)ParentForm).SetToolbarIconSize(new Size((int)numToolBarIconSize.Value, (int)numToolBarIconSize.Value));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Size S = ((frmSpectrum)ParentForm).ToolbarScalingSize;
            SpectrumSettings.Settings["-1", "ToolbarIconSize"].Data = S.Width + "," + S.Height;
            SpectrumSettings.Settings["-1", "ToolbarIconSize"].Save();
            SelfRemove();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ((frmSpectrum)ParentForm).SetToolbarIconSize(OriginalSize);
            SelfRemove();
        }

        /// <summary>
        /// The toolbars were made sticky when the editor opened; they go back to hiding with it.
        /// </summary>
        private void SelfRemove()
        {
            frmSpectrum frmReference = (frmSpectrum)ParentForm;
            frmReference.StickyToolbars = false;
            Parent.Controls.Remove(this);
            frmReference.Focus();
        }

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
            this.numToolBarIconSize = new NumericUpDown();
            this.label1 = new Label();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numToolBarIconSize)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Calibri", 14.25F, FontStyle.Bold);
            this.label1.Location = new Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(150, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Toolbar Icon Size:";
            // 
            // numToolBarIconSize
            // 
            this.numToolBarIconSize.Location = new Point(180, 12);
            this.numToolBarIconSize.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
            this.numToolBarIconSize.Minimum = new decimal(new int[] { 16, 0, 0, 0 });
            this.numToolBarIconSize.Name = "numToolBarIconSize";
            this.numToolBarIconSize.Size = new Size(47, 20);
            this.numToolBarIconSize.TabIndex = 1;
            this.numToolBarIconSize.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numToolBarIconSize.ValueChanged += new EventHandler(this.numToolBarIconSize_ValueChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(71, 48);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(152, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ToolbarIconSizeEdit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.numToolBarIconSize);
            this.Controls.Add(this.label1);
            this.Name = "ToolbarIconSizeEdit";
            this.Size = new Size(240, 84);
            ((System.ComponentModel.ISupportInitialize)(this.numToolBarIconSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
