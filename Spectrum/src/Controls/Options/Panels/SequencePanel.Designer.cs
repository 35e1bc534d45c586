namespace Spectrum.Controls.Options.Panels
{
    public partial class SequencePanel : OptionsPanel
    {
       
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblVASmallest;
        private System.Windows.Forms.ListView lstSequences;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ListViewEx lstSequenceItems;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbTopLevel;
        private System.Windows.Forms.ComboBox cmbSecondLevel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbThirdLevel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ComboBox cmbFourthLevel;
        private Spectrum.Controls.VSyncPictureBox pbTopLevel;
        private Spectrum.Controls.VSyncPictureBox pbSecondLevel;
        private Spectrum.Controls.VSyncPictureBox pbThirdLevel;
        private Spectrum.Controls.VSyncPictureBox pbFourthLevel;
        private System.Windows.Forms.NumericUpDown numTestDuration;
        private System.Windows.Forms.CheckBox chkShowUntilClick;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.TextBox txtSequenceName;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbVASmallest;
        private System.Windows.Forms.CheckBox chkStretch;
        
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
            this.label1 = new System.Windows.Forms.Label();
            this.lblVASmallest = new System.Windows.Forms.Label();
            this.lstSequences = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lstSequenceItems = new Spectrum.ListViewEx();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbTopLevel = new System.Windows.Forms.ComboBox();
            this.cmbSecondLevel = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbThirdLevel = new System.Windows.Forms.ComboBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.cmbFourthLevel = new System.Windows.Forms.ComboBox();
            this.pbTopLevel = new Spectrum.Controls.VSyncPictureBox();
            this.pbSecondLevel = new Spectrum.Controls.VSyncPictureBox();
            this.pbThirdLevel = new Spectrum.Controls.VSyncPictureBox();
            this.pbFourthLevel = new Spectrum.Controls.VSyncPictureBox();
            this.numTestDuration = new System.Windows.Forms.NumericUpDown();
            this.chkShowUntilClick = new System.Windows.Forms.CheckBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.txtSequenceName = new System.Windows.Forms.TextBox();
            this.lblError = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbVASmallest = new System.Windows.Forms.ComboBox();
            this.chkStretch = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbTopLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSecondLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbThirdLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFourthLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTestDuration)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(242, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Select Test:";
            // 
            // lblVASmallest
            // 
            this.lblVASmallest.BackColor = System.Drawing.Color.Transparent;
            this.lblVASmallest.Location = new System.Drawing.Point(425, 70);
            this.lblVASmallest.Name = "lblVASmallest";
            this.lblVASmallest.Size = new System.Drawing.Size(101, 20);
            this.lblVASmallest.TabIndex = 5;
            this.lblVASmallest.Text = "VA Smallest Line:";
            this.lblVASmallest.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lstSequences
            // 
            this.lstSequences.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstSequences.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstSequences.FullRowSelect = true;
            this.lstSequences.HideSelection = false;
            this.lstSequences.Location = new System.Drawing.Point(28, 65);
            this.lstSequences.MultiSelect = false;
            this.lstSequences.Name = "lstSequences";
            this.lstSequences.Size = new System.Drawing.Size(165, 569);
            this.lstSequences.TabIndex = 2;
            this.lstSequences.UseCompatibleStateImageBehavior = false;
            this.lstSequences.View = System.Windows.Forms.View.Details;
            this.lstSequences.SelectedIndexChanged += new System.EventHandler(this.lstSequences_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "SequenceName";
            this.columnHeader1.Width = 135;
            // 
            // lstSequenceItems
            // 
            this.lstSequenceItems.AllowDrop = true;
            this.lstSequenceItems.AllowRowReorder = true;
            this.lstSequenceItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstSequenceItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader3,
            this.columnHeader4});
            this.lstSequenceItems.FullRowSelect = true;
            this.lstSequenceItems.HideSelection = false;
            this.lstSequenceItems.Location = new System.Drawing.Point(245, 342);
            this.lstSequenceItems.MultiSelect = false;
            this.lstSequenceItems.Name = "lstSequenceItems";
            this.lstSequenceItems.Size = new System.Drawing.Size(302, 217);
            this.lstSequenceItems.TabIndex = 2;
            this.lstSequenceItems.UseCompatibleStateImageBehavior = false;
            this.lstSequenceItems.View = System.Windows.Forms.View.Details;
            this.lstSequenceItems.SelectedIndexChanged += new System.EventHandler(this.lstSequenceItems_SelectedIndexChanged);
            this.lstSequenceItems.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstSequenceItems_DragDrop);
            this.lstSequenceItems.DragDropDone += new ListViewEx.DropComplete(this.lstSequenceItems_DragDropDone);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "No.";
            this.columnHeader5.Width = 32;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Test Name";
            this.columnHeader3.Width = 143;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Duration";
            this.columnHeader4.Width = 100;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(388, 264);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Seconds";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbTopLevel
            // 
            this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopLevel.FormattingEnabled = true;
            this.cmbTopLevel.Location = new System.Drawing.Point(292, 93);
            this.cmbTopLevel.Name = "cmbTopLevel";
            this.cmbTopLevel.Size = new System.Drawing.Size(121, 21);
            this.cmbTopLevel.TabIndex = 6;
            this.cmbTopLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTopLevel_SelectedIndexChanged);
            // 
            // cmbSecondLevel
            // 
            this.cmbSecondLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSecondLevel.FormattingEnabled = true;
            this.cmbSecondLevel.Location = new System.Drawing.Point(293, 137);
            this.cmbSecondLevel.Name = "cmbSecondLevel";
            this.cmbSecondLevel.Size = new System.Drawing.Size(121, 21);
            this.cmbSecondLevel.TabIndex = 6;
            this.cmbSecondLevel.Visible = false;
            this.cmbSecondLevel.SelectedIndexChanged += new System.EventHandler(this.cmbSecondLevel_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(210, 591);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.TabIndex = 5;
            this.label4.Text = "Sequence Name:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(448, 612);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(261, 264);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 20);
            this.label6.TabIndex = 5;
            this.label6.Text = "Show test for";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbThirdLevel
            // 
            this.cmbThirdLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbThirdLevel.FormattingEnabled = true;
            this.cmbThirdLevel.Location = new System.Drawing.Point(293, 183);
            this.cmbThirdLevel.Name = "cmbThirdLevel";
            this.cmbThirdLevel.Size = new System.Drawing.Size(121, 21);
            this.cmbThirdLevel.TabIndex = 6;
            this.cmbThirdLevel.Visible = false;
            this.cmbThirdLevel.SelectedIndexChanged += new System.EventHandler(this.cmbThirdLevel_SelectedIndexChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(118, 640);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // cmbFourthLevel
            // 
            this.cmbFourthLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFourthLevel.FormattingEnabled = true;
            this.cmbFourthLevel.Location = new System.Drawing.Point(293, 228);
            this.cmbFourthLevel.Name = "cmbFourthLevel";
            this.cmbFourthLevel.Size = new System.Drawing.Size(121, 21);
            this.cmbFourthLevel.TabIndex = 6;
            this.cmbFourthLevel.Visible = false;
            this.cmbFourthLevel.SelectedIndexChanged += new System.EventHandler(this.cmbFourthLevel_SelectedIndexChanged);
            // 
            // pbTopLevel
            // 
            this.pbTopLevel.BackColor = System.Drawing.Color.Transparent;
            this.pbTopLevel.Location = new System.Drawing.Point(245, 81);
            this.pbTopLevel.Margin = new System.Windows.Forms.Padding(0);
            this.pbTopLevel.Name = "pbTopLevel";
            this.pbTopLevel.Size = new System.Drawing.Size(45, 45);
            this.pbTopLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbTopLevel.TabIndex = 8;
            this.pbTopLevel.TabStop = false;
            // 
            // pbSecondLevel
            // 
            this.pbSecondLevel.BackColor = System.Drawing.Color.Transparent;
            this.pbSecondLevel.Location = new System.Drawing.Point(245, 126);
            this.pbSecondLevel.Margin = new System.Windows.Forms.Padding(0);
            this.pbSecondLevel.Name = "pbSecondLevel";
            this.pbSecondLevel.Size = new System.Drawing.Size(45, 45);
            this.pbSecondLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSecondLevel.TabIndex = 8;
            this.pbSecondLevel.TabStop = false;
            this.pbSecondLevel.Visible = false;
            // 
            // pbThirdLevel
            // 
            this.pbThirdLevel.BackColor = System.Drawing.Color.Transparent;
            this.pbThirdLevel.Location = new System.Drawing.Point(245, 171);
            this.pbThirdLevel.Margin = new System.Windows.Forms.Padding(0);
            this.pbThirdLevel.Name = "pbThirdLevel";
            this.pbThirdLevel.Size = new System.Drawing.Size(45, 45);
            this.pbThirdLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbThirdLevel.TabIndex = 8;
            this.pbThirdLevel.TabStop = false;
            this.pbThirdLevel.Visible = false;
            // 
            // pbFourthLevel
            // 
            this.pbFourthLevel.BackColor = System.Drawing.Color.Transparent;
            this.pbFourthLevel.Location = new System.Drawing.Point(245, 216);
            this.pbFourthLevel.Margin = new System.Windows.Forms.Padding(0);
            this.pbFourthLevel.Name = "pbFourthLevel";
            this.pbFourthLevel.Size = new System.Drawing.Size(45, 45);
            this.pbFourthLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbFourthLevel.TabIndex = 8;
            this.pbFourthLevel.TabStop = false;
            this.pbFourthLevel.Visible = false;
            // 
            // numTestDuration
            // 
            this.numTestDuration.Enabled = false;
            this.numTestDuration.Location = new System.Drawing.Point(339, 264);
            this.numTestDuration.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numTestDuration.Name = "numTestDuration";
            this.numTestDuration.Size = new System.Drawing.Size(43, 20);
            this.numTestDuration.TabIndex = 9;
            this.numTestDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numTestDuration.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // chkShowUntilClick
            // 
            this.chkShowUntilClick.AutoSize = true;
            this.chkShowUntilClick.BackColor = System.Drawing.Color.Transparent;
            this.chkShowUntilClick.Checked = true;
            this.chkShowUntilClick.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowUntilClick.Location = new System.Drawing.Point(339, 290);
            this.chkShowUntilClick.Name = "chkShowUntilClick";
            this.chkShowUntilClick.Size = new System.Drawing.Size(131, 17);
            this.chkShowUntilClick.TabIndex = 10;
            this.chkShowUntilClick.Text = "Show Until Right-Click";
            this.chkShowUntilClick.UseVisualStyleBackColor = false;
            this.chkShowUntilClick.CheckedChanged += new System.EventHandler(this.chkShowUntilClick_CheckedChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(457, 313);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 23);
            this.btnAdd.TabIndex = 11;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(451, 583);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(98, 23);
            this.btnRemove.TabIndex = 11;
            this.btnRemove.Text = "Remove Test";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // txtSequenceName
            // 
            this.txtSequenceName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSequenceName.Enabled = false;
            this.txtSequenceName.Location = new System.Drawing.Point(264, 614);
            this.txtSequenceName.Name = "txtSequenceName";
            this.txtSequenceName.Size = new System.Drawing.Size(177, 20);
            this.txtSequenceName.TabIndex = 12;
            this.txtSequenceName.TextChanged += new System.EventHandler(this.txtSequenceName_TextChanged);
            // 
            // lblError
            // 
            this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(243, 637);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(490, 23);
            this.lblError.TabIndex = 13;
            this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(244, 562);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(258, 18);
            this.label5.TabIndex = 14;
            this.label5.Text = "Drag && Drop Items to reorder sequence";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbVASmallest
            // 
            this.cmbVASmallest.FormattingEnabled = true;
            this.cmbVASmallest.Location = new System.Drawing.Point(428, 93);
            this.cmbVASmallest.Name = "cmbVASmallest";
            this.cmbVASmallest.Size = new System.Drawing.Size(98, 21);
            this.cmbVASmallest.TabIndex = 15;
            this.cmbVASmallest.SelectedIndexChanged += new System.EventHandler(this.cmbVASmallest_SelectedIndexChanged);
            // 
            // chkStretch
            // 
            this.chkStretch.BackColor = System.Drawing.Color.Transparent;
            this.chkStretch.Location = new System.Drawing.Point(428, 178);
            this.chkStretch.Name = "chkStretch";
            this.chkStretch.Size = new System.Drawing.Size(98, 31);
            this.chkStretch.TabIndex = 16;
            this.chkStretch.Text = "Stretch Image to Fit Monitor";
            this.chkStretch.UseVisualStyleBackColor = false;
            this.chkStretch.CheckedChanged += new System.EventHandler(this.chkStretch_CheckedChanged);
            // 
            // SequencePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.chkStretch);
            this.Controls.Add(this.cmbVASmallest);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.txtSequenceName);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.chkShowUntilClick);
            this.Controls.Add(this.numTestDuration);
            this.Controls.Add(this.pbFourthLevel);
            this.Controls.Add(this.pbThirdLevel);
            this.Controls.Add(this.pbSecondLevel);
            this.Controls.Add(this.pbTopLevel);
            this.Controls.Add(this.cmbFourthLevel);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.cmbThirdLevel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cmbSecondLevel);
            this.Controls.Add(this.cmbTopLevel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lstSequenceItems);
            this.Controls.Add(this.lstSequences);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblVASmallest);
            this.Controls.Add(this.label1);
            this.HeaderMessage = "Create New or Edit Existing Sequences";
            this.Name = "SequencePanel";
            this.Size = new System.Drawing.Size(1021, 666);
            this.Load += new System.EventHandler(this.SequencePanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbTopLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSecondLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbThirdLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFourthLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTestDuration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
