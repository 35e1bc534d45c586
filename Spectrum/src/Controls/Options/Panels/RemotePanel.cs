/*
 * Builds the options panel for a remote control: detecting the remote, picking a test from the
 * menu tree, and storing that pick as one of four user buttons. Detect replaces
 * GlobalCollection.myRemote with a new RemoteHID and polls it on a worker thread, while Shown and
 * SaveChanges read that shared remote to enable the settings and persist its COM port. Up to four
 * cascading combo boxes walk GlobalCollection.Menus: each selection handler refills and selects
 * index 0 of the next level, and which combos are visible decides the depth that CurSel and
 * TestTable read. A top entry named "VA" switches the lower levels to fixed paths under Menus[0]
 * and adds a smallest-line choice. Save buttons write the current pick as a user setting and Load
 * buttons parse it back into the combos, while the checkboxes and speed box write their values
 * straight to the user settings and the in-memory profile.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;


namespace Spectrum.Controls.Options.Panels
{
	public class RemotePanel : OptionsPanel
	{
		#region  Windows Form Designer generated code 
		private System.Windows.Forms.Button btnDetect;
		private System.Windows.Forms.Label lblDetectStatus;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private VSyncPictureBox pbFourthLevel;
		private VSyncPictureBox pbThirdLevel;
		private VSyncPictureBox pbSecondLevel;
		private VSyncPictureBox pbTopLevel;
		private System.Windows.Forms.ComboBox cmbFourthLevel;
		private System.Windows.Forms.ComboBox cmbThirdLevel;
		private System.Windows.Forms.ComboBox cmbSecondLevel;
		private System.Windows.Forms.ComboBox cmbTopLevel;
		private System.Windows.Forms.CheckBox chkStretch;
		private System.Windows.Forms.ComboBox cmbVASmallest;
		private System.Windows.Forms.Label lblVASmallest;
		private System.Windows.Forms.CheckBox chkButtonInfo;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox chkSeqInfo;
		private System.Windows.Forms.Button btnLoad1;
		private System.Windows.Forms.Button btnLoad2;
		private System.Windows.Forms.Button btnLoad3;
		private System.Windows.Forms.Button btnLoad4;
		private System.Windows.Forms.GroupBox grpSettings;
		private System.Windows.Forms.NumericUpDown numMoveSpeed;
		private System.Windows.Forms.Label label2;

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components = null;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.btnDetect = new System.Windows.Forms.Button();
			this.lblDetectStatus = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.cmbFourthLevel = new System.Windows.Forms.ComboBox();
			this.cmbThirdLevel = new System.Windows.Forms.ComboBox();
			this.cmbSecondLevel = new System.Windows.Forms.ComboBox();
			this.cmbTopLevel = new System.Windows.Forms.ComboBox();
			this.chkStretch = new System.Windows.Forms.CheckBox();
			this.cmbVASmallest = new System.Windows.Forms.ComboBox();
			this.lblVASmallest = new System.Windows.Forms.Label();
			this.chkButtonInfo = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnLoad1 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnLoad2 = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnLoad3 = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnLoad4 = new System.Windows.Forms.Button();
			this.chkSeqInfo = new System.Windows.Forms.CheckBox();
			this.grpSettings = new System.Windows.Forms.GroupBox();
			this.pbTopLevel = new Spectrum.Controls.VSyncPictureBox();
			this.pbSecondLevel = new Spectrum.Controls.VSyncPictureBox();
			this.pbThirdLevel = new Spectrum.Controls.VSyncPictureBox();
			this.pbFourthLevel = new Spectrum.Controls.VSyncPictureBox();
			this.numMoveSpeed = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.grpSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pbTopLevel).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pbSecondLevel).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pbThirdLevel).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pbFourthLevel).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numMoveSpeed).BeginInit();
			this.SuspendLayout();
			// 
			// btnDetect
			// 
			this.btnDetect.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.btnDetect.Location = new System.Drawing.Point(3, 434);
			this.btnDetect.Name = "btnDetect";
			this.btnDetect.Size = new System.Drawing.Size(89, 32);
			this.btnDetect.TabIndex = 0;
			this.btnDetect.Text = "Detect Remote";
			this.btnDetect.UseVisualStyleBackColor = true;
			this.btnDetect.Click += new System.EventHandler(this.btnDetect_Click);
			// 
			// lblDetectStatus
			// 
			this.lblDetectStatus.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.lblDetectStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblDetectStatus.Font = new System.Drawing.Font("Calibri", 15F);
			this.lblDetectStatus.Location = new System.Drawing.Point(98, 434);
			this.lblDetectStatus.Name = "lblDetectStatus";
			this.lblDetectStatus.Size = new System.Drawing.Size(567, 32);
			this.lblDetectStatus.TabIndex = 1;
			this.lblDetectStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(6, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(148, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select User Button Functions:";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(96, 19);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(73, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = "Save";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(96, 19);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(73, 23);
			this.button3.TabIndex = 3;
			this.button3.Text = "Save";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(96, 19);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(73, 23);
			this.button4.TabIndex = 3;
			this.button4.Text = "Save";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(96, 19);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(73, 23);
			this.button5.TabIndex = 3;
			this.button5.Text = "Save";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// cmbFourthLevel
			// 
			this.cmbFourthLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFourthLevel.FormattingEnabled = true;
			this.cmbFourthLevel.Location = new System.Drawing.Point(93, 190);
			this.cmbFourthLevel.Name = "cmbFourthLevel";
			this.cmbFourthLevel.Size = new System.Drawing.Size(121, 21);
			this.cmbFourthLevel.TabIndex = 10;
			this.cmbFourthLevel.Visible = false;
			this.cmbFourthLevel.SelectedIndexChanged += new System.EventHandler(this.cmbFourthLevel_SelectedIndexChanged);
			// 
			// cmbThirdLevel
			// 
			this.cmbThirdLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbThirdLevel.FormattingEnabled = true;
			this.cmbThirdLevel.Location = new System.Drawing.Point(93, 145);
			this.cmbThirdLevel.Name = "cmbThirdLevel";
			this.cmbThirdLevel.Size = new System.Drawing.Size(121, 21);
			this.cmbThirdLevel.TabIndex = 9;
			this.cmbThirdLevel.Visible = false;
			this.cmbThirdLevel.SelectedIndexChanged += new System.EventHandler(this.cmbThirdLevel_SelectedIndexChanged);
			// 
			// cmbSecondLevel
			// 
			this.cmbSecondLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSecondLevel.FormattingEnabled = true;
			this.cmbSecondLevel.Location = new System.Drawing.Point(93, 99);
			this.cmbSecondLevel.Name = "cmbSecondLevel";
			this.cmbSecondLevel.Size = new System.Drawing.Size(121, 21);
			this.cmbSecondLevel.TabIndex = 11;
			this.cmbSecondLevel.Visible = false;
			this.cmbSecondLevel.SelectedIndexChanged += new System.EventHandler(this.cmbSecondLevel_SelectedIndexChanged);
			// 
			// cmbTopLevel
			// 
			this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTopLevel.FormattingEnabled = true;
			this.cmbTopLevel.Location = new System.Drawing.Point(92, 55);
			this.cmbTopLevel.Name = "cmbTopLevel";
			this.cmbTopLevel.Size = new System.Drawing.Size(121, 21);
			this.cmbTopLevel.TabIndex = 12;
			this.cmbTopLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTopLevel_SelectedIndexChanged);
			// 
			// chkStretch
			// 
			this.chkStretch.BackColor = System.Drawing.Color.Transparent;
			this.chkStretch.Location = new System.Drawing.Point(220, 140);
			this.chkStretch.Name = "chkStretch";
			this.chkStretch.Size = new System.Drawing.Size(98, 31);
			this.chkStretch.TabIndex = 17;
			this.chkStretch.Text = "Stretch Image to Fit Monitor";
			this.chkStretch.UseVisualStyleBackColor = false;
			// 
			// cmbVASmallest
			// 
			this.cmbVASmallest.FormattingEnabled = true;
			this.cmbVASmallest.Location = new System.Drawing.Point(219, 55);
			this.cmbVASmallest.Name = "cmbVASmallest";
			this.cmbVASmallest.Size = new System.Drawing.Size(98, 21);
			this.cmbVASmallest.TabIndex = 18;
			// 
			// lblVASmallest
			// 
			this.lblVASmallest.BackColor = System.Drawing.Color.Transparent;
			this.lblVASmallest.Location = new System.Drawing.Point(217, 32);
			this.lblVASmallest.Name = "lblVASmallest";
			this.lblVASmallest.Size = new System.Drawing.Size(101, 20);
			this.lblVASmallest.TabIndex = 19;
			this.lblVASmallest.Text = "VA Smallest Line:";
			this.lblVASmallest.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkButtonInfo
			// 
			this.chkButtonInfo.AutoSize = true;
			this.chkButtonInfo.BackColor = System.Drawing.Color.Transparent;
			this.chkButtonInfo.Location = new System.Drawing.Point(28, 339);
			this.chkButtonInfo.Name = "chkButtonInfo";
			this.chkButtonInfo.Size = new System.Drawing.Size(196, 17);
			this.chkButtonInfo.TabIndex = 20;
			this.chkButtonInfo.Text = "Show Description of Button Pressed";
			this.chkButtonInfo.UseVisualStyleBackColor = false;
			this.chkButtonInfo.CheckedChanged += new System.EventHandler(this.chkButtonInfo_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.btnLoad1);
			this.groupBox1.Controls.Add(this.button4);
			this.groupBox1.Location = new System.Drawing.Point(362, 20);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(175, 56);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "User Button 1";
			// 
			// btnLoad1
			// 
			this.btnLoad1.Location = new System.Drawing.Point(6, 19);
			this.btnLoad1.Name = "btnLoad1";
			this.btnLoad1.Size = new System.Drawing.Size(75, 23);
			this.btnLoad1.TabIndex = 22;
			this.btnLoad1.Text = "<-- Load";
			this.btnLoad1.UseVisualStyleBackColor = true;
			this.btnLoad1.Click += new System.EventHandler(this.btnLoad1_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.btnLoad2);
			this.groupBox2.Controls.Add(this.button2);
			this.groupBox2.Location = new System.Drawing.Point(362, 84);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(175, 53);
			this.groupBox2.TabIndex = 21;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "User Button 2";
			// 
			// btnLoad2
			// 
			this.btnLoad2.Location = new System.Drawing.Point(6, 19);
			this.btnLoad2.Name = "btnLoad2";
			this.btnLoad2.Size = new System.Drawing.Size(75, 23);
			this.btnLoad2.TabIndex = 22;
			this.btnLoad2.Text = "<-- Load";
			this.btnLoad2.UseVisualStyleBackColor = true;
			this.btnLoad2.Click += new System.EventHandler(this.btnLoad2_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.Add(this.btnLoad3);
			this.groupBox3.Controls.Add(this.button3);
			this.groupBox3.Location = new System.Drawing.Point(362, 145);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(175, 53);
			this.groupBox3.TabIndex = 21;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "User Button 3";
			// 
			// btnLoad3
			// 
			this.btnLoad3.Location = new System.Drawing.Point(6, 19);
			this.btnLoad3.Name = "btnLoad3";
			this.btnLoad3.Size = new System.Drawing.Size(75, 23);
			this.btnLoad3.TabIndex = 22;
			this.btnLoad3.Text = "<-- Load";
			this.btnLoad3.UseVisualStyleBackColor = true;
			this.btnLoad3.Click += new System.EventHandler(this.btnLoad3_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Controls.Add(this.btnLoad4);
			this.groupBox4.Controls.Add(this.button5);
			this.groupBox4.Location = new System.Drawing.Point(362, 210);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(175, 53);
			this.groupBox4.TabIndex = 21;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "User Button 4";
			// 
			// btnLoad4
			// 
			this.btnLoad4.Location = new System.Drawing.Point(6, 19);
			this.btnLoad4.Name = "btnLoad4";
			this.btnLoad4.Size = new System.Drawing.Size(75, 23);
			this.btnLoad4.TabIndex = 22;
			this.btnLoad4.Text = "<-- Load";
			this.btnLoad4.UseVisualStyleBackColor = true;
			this.btnLoad4.Click += new System.EventHandler(this.btnLoad4_Click);
			// 
			// chkSeqInfo
			// 
			this.chkSeqInfo.AutoSize = true;
			this.chkSeqInfo.BackColor = System.Drawing.Color.Transparent;
			this.chkSeqInfo.Location = new System.Drawing.Point(27, 362);
			this.chkSeqInfo.Name = "chkSeqInfo";
			this.chkSeqInfo.Size = new System.Drawing.Size(160, 17);
			this.chkSeqInfo.TabIndex = 20;
			this.chkSeqInfo.Text = "Show Sequence Button Info";
			this.chkSeqInfo.UseVisualStyleBackColor = false;
			this.chkSeqInfo.CheckedChanged += new System.EventHandler(this.chkSeqInfo_CheckedChanged);
			// 
			// grpSettings
			// 
			this.grpSettings.BackColor = System.Drawing.Color.Transparent;
			this.grpSettings.Controls.Add(this.groupBox4);
			this.grpSettings.Controls.Add(this.label1);
			this.grpSettings.Controls.Add(this.groupBox3);
			this.grpSettings.Controls.Add(this.cmbTopLevel);
			this.grpSettings.Controls.Add(this.groupBox2);
			this.grpSettings.Controls.Add(this.cmbSecondLevel);
			this.grpSettings.Controls.Add(this.cmbThirdLevel);
			this.grpSettings.Controls.Add(this.groupBox1);
			this.grpSettings.Controls.Add(this.cmbFourthLevel);
			this.grpSettings.Controls.Add(this.pbTopLevel);
			this.grpSettings.Controls.Add(this.pbSecondLevel);
			this.grpSettings.Controls.Add(this.lblVASmallest);
			this.grpSettings.Controls.Add(this.pbThirdLevel);
			this.grpSettings.Controls.Add(this.cmbVASmallest);
			this.grpSettings.Controls.Add(this.pbFourthLevel);
			this.grpSettings.Controls.Add(this.chkStretch);
			this.grpSettings.Location = new System.Drawing.Point(19, 56);
			this.grpSettings.Name = "grpSettings";
			this.grpSettings.Size = new System.Drawing.Size(551, 277);
			this.grpSettings.TabIndex = 21;
			this.grpSettings.TabStop = false;
			this.grpSettings.Text = "User Buttons:";
			// 
			// pbTopLevel
			// 
			this.pbTopLevel.BackColor = System.Drawing.Color.Transparent;
			this.pbTopLevel.Location = new System.Drawing.Point(45, 43);
			this.pbTopLevel.Margin = new System.Windows.Forms.Padding(0);
			this.pbTopLevel.Name = "pbTopLevel";
			this.pbTopLevel.Size = new System.Drawing.Size(45, 45);
			this.pbTopLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbTopLevel.TabIndex = 16;
			this.pbTopLevel.TabStop = false;
			// 
			// pbSecondLevel
			// 
			this.pbSecondLevel.BackColor = System.Drawing.Color.Transparent;
			this.pbSecondLevel.Location = new System.Drawing.Point(45, 88);
			this.pbSecondLevel.Margin = new System.Windows.Forms.Padding(0);
			this.pbSecondLevel.Name = "pbSecondLevel";
			this.pbSecondLevel.Size = new System.Drawing.Size(45, 45);
			this.pbSecondLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbSecondLevel.TabIndex = 15;
			this.pbSecondLevel.TabStop = false;
			this.pbSecondLevel.Visible = false;
			// 
			// pbThirdLevel
			// 
			this.pbThirdLevel.BackColor = System.Drawing.Color.Transparent;
			this.pbThirdLevel.Location = new System.Drawing.Point(45, 133);
			this.pbThirdLevel.Margin = new System.Windows.Forms.Padding(0);
			this.pbThirdLevel.Name = "pbThirdLevel";
			this.pbThirdLevel.Size = new System.Drawing.Size(45, 45);
			this.pbThirdLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbThirdLevel.TabIndex = 14;
			this.pbThirdLevel.TabStop = false;
			this.pbThirdLevel.Visible = false;
			// 
			// pbFourthLevel
			// 
			this.pbFourthLevel.BackColor = System.Drawing.Color.Transparent;
			this.pbFourthLevel.Location = new System.Drawing.Point(45, 178);
			this.pbFourthLevel.Margin = new System.Windows.Forms.Padding(0);
			this.pbFourthLevel.Name = "pbFourthLevel";
			this.pbFourthLevel.Size = new System.Drawing.Size(45, 45);
			this.pbFourthLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbFourthLevel.TabIndex = 13;
			this.pbFourthLevel.TabStop = false;
			this.pbFourthLevel.Visible = false;
			// 
			// numMoveSpeed
			// 
			this.numMoveSpeed.Location = new System.Drawing.Point(206, 385);
			this.numMoveSpeed.Name = "numMoveSpeed";
			this.numMoveSpeed.Size = new System.Drawing.Size(46, 20);
			this.numMoveSpeed.TabIndex = 22;
			this.numMoveSpeed.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numMoveSpeed.ValueChanged += new System.EventHandler(this.numMoveSpeed_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(25, 387);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(175, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Remote Cursor Movement Sensitity:";
			// 
			// RemotePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.numMoveSpeed);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.grpSettings);
			this.Controls.Add(this.chkSeqInfo);
			this.Controls.Add(this.chkButtonInfo);
			this.Controls.Add(this.lblDetectStatus);
			this.Controls.Add(this.btnDetect);
			this.Name = "RemotePanel";
			this.Size = new System.Drawing.Size(668, 469);
			this.Load += new System.EventHandler(this.RemotePanel_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.grpSettings.ResumeLayout(false);
			this.grpSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.pbTopLevel).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pbSecondLevel).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pbThirdLevel).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pbFourthLevel).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numMoveSpeed).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private bool noUpdate=false;
		/// <summary>
		/// Set by cmbTopLevel_SelectedIndexChanged when the chosen top entry's text is "VA"; while
		/// true, the third and fourth levels are filled from fixed paths under Menus[0] instead of
		/// from the current selection.
		/// </summary>
		private bool VAMode = false;
		// The Menus index of each top-level combo entry, as only menus with submenus are listed.
		private List<int> TopMenus = new List<int>();


		private string TestName
		{
			get{
				return CurSel.Name;
			}
		}

		/// <summary>
		/// Items store the test's Description, not its Name, as their TestName.
		/// </summary>
		private string TestDesc
		{
			get{
				return CurSel.Description;
			}
		}
		private int TestID
		{
			get{
				return CurSel.TestID;
			}
		}

		/// <summary>
		/// Returns the item at the deepest visible level, so visibility is the invariant: a combo
		/// must be hidden whenever its index is stale. For example, with top and second shown and
		/// third hidden, it returns Menus[TopMenus[top]].SubMenu[second].
		/// </summary>
		private GlobalCollection.TestButton CurSel
		{
			get{
				if (cmbFourthLevel.Visible)
					return GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu[cmbThirdLevel.SelectedIndex].SubMenu[cmbFourthLevel.SelectedIndex];
				else 
				if (cmbThirdLevel.Visible)
					return GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu[cmbThirdLevel.SelectedIndex];
				else
				if (cmbSecondLevel.Visible)
					return GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex];
				else
					return GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]];
			}
		}

		/// <summary>
		/// Indexes Menus[0] directly with the second-level combo index, so it matches the
		/// second-level list only while the VA top entry is Menus[0].
		/// </summary>
		private int VATestID
		{
			get{
				return GlobalCollection.Menus[0].SubMenu[cmbSecondLevel.SelectedIndex].TestID;
			}
		}

		/// <summary>
		/// Uses the same visibility test as CurSel, so the table name always names the depth CurSel
		/// read from; SelPath switches on these same strings when loading a saved button.
		/// </summary>
		private string TestTable
		{
			get{
				if (cmbFourthLevel.Visible)
					return "FourthLevel";
				else 
				if (cmbThirdLevel.Visible)
					return "ThirdLevel";
				else 
				if (cmbSecondLevel.Visible)
					return "SecondLevel";
				else
					return "TopLevelMenu";
			}
		}

		

		public RemotePanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The new remote is stored globally before detection finishes, and DetectRemote receives
		/// the status label by ref so it can write progress there; waiting happens on a separate
		/// thread so the UI thread keeps running.
		/// </summary>
		private void btnDetect_Click(object sender, EventArgs e)
		{
			GlobalCollection.myRemote = new  RemoteHID.RemoteHID();
			GlobalCollection.myRemote.DetectRemote(ref lblDetectStatus);
			Thread Waiter = new Thread(new ThreadStart(WaitForResults));
			Waiter.Start();
		}

		/// <summary>
		/// Runs on a worker thread. The first one-second wait gives DetectRemote time to set
		/// Detecting before it is polled. When no port is found the remote is cleared, unless a
		/// newer detection has replaced it, so Shown treats it as unconfigured.
		/// </summary>
		private void WaitForResults()
		{
			// Holding a local reference keeps this thread polling the instance it started with
			// even if Detect is clicked again meanwhile.
			RemoteHID.RemoteHID remote = GlobalCollection.myRemote;
			System.Threading.Thread.Sleep(1000);
			// There is no time limit; the loop ends only when Detecting turns false.
			while (remote.Detecting)
			{
				System.Threading.Thread.Sleep(50);
			}
			// A found port sets Changed so the options dialog's SaveChanges call will store it.
			if (remote.RemoteCOMPort != "")
				Changed=true;
			else
				if (GlobalCollection.myRemote == remote)
					GlobalCollection.myRemote = null;
		}

		public override void Shown()
		{
			// With no remote the whole user-button group is disabled, so button assignments can
			// only be made once a remote has been detected.
			if (GlobalCollection.myRemote == null)
			{
				grpSettings.Enabled=false;
				HeaderMessage = "No Remote has been Configured. Click On Detect Remote to Connect you Spectrum Remote";
				lblDetectStatus.Text = "Click on Detect Remote to Connect";
			}
			else
			{
				grpSettings.Enabled=true;
				HeaderMessage = "Spectrum Remote Configuration";
				lblDetectStatus.Text = "Remote Connected on " + GlobalCollection.myRemote.RemoteCOMPort;
			}
		}

		public override void SaveChanges()
		{
			//Saves the settings from individual panels
			if (GlobalCollection.myRemote != null)
			{
				// An empty port leaves the stored "RemoteControlInstalled" value untouched; the
				// setting is stored under owner "-1" rather than under a user ID.
				if (GlobalCollection.myRemote.RemoteCOMPort != "")
				{
					Libraries.SpectrumSettings.Settings["-1","RemoteControlInstalled"].Data = GlobalCollection.myRemote.RemoteCOMPort;
					Libraries.SpectrumSettings.Settings["-1","RemoteControlInstalled"].Save();
				}
			}
		}

		/// <summary>
		/// The combo index is mapped through TopMenus to find the Menus entry. Third and fourth
		/// levels are hidden here so CurSel does not read stale deeper indices, and the final
		/// SelectedIndex=0 fires the second-level handler, continuing the cascade. Index 0 exists
		/// because Load lists only menus with submenus.
		/// </summary>
		private void cmbTopLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			pbTopLevel.Image=GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].imgButtonPic;
			cmbSecondLevel.Items.Clear();

			foreach (GlobalCollection.TestButton Test in GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu)
			{
				cmbSecondLevel.Items.Add(Test.Name);
			}
			cmbSecondLevel.Visible=true;
			pbSecondLevel.Visible =true;
			
			cmbThirdLevel.Visible=false;
			pbThirdLevel.Visible = false;
			cmbFourthLevel.Visible=false;
			pbFourthLevel.Visible = false;

			// VA mode is chosen by the displayed text, so renaming that menu entry turns the VA
			// handling off.
			if (cmbTopLevel.SelectedItem.ToString() == "VA")
				VAMode = true;
			else
				VAMode = false;

			if (VAMode)
			{
				cmbVASmallest.Visible=true;
				lblVASmallest.Visible=true;
				chkStretch.Visible=false;
			}
			else
			{
				chkStretch.Visible=true;
				cmbVASmallest.Visible=false;
				lblVASmallest.Visible=false;
				// Name is compared untrimmed for "Images" but trimmed for "Info", so "Info "
				// matches while "Images " does not.
				if (GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].Name == "Images" ||
					GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].Name.Trim() == "Info")
					chkStretch.Visible=true;
				else
					chkStretch.Visible=false;
			}
			cmbSecondLevel.SelectedIndex=0;
		}

		private void cmbSecondLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			pbSecondLevel.Image=GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].imgButtonPic;
			cmbVASmallest.Items.Clear();
			
			// Without VA, the third level is shown only when the chosen item has submenus;
			// otherwise no deeper handler runs from here.
			if (!VAMode)
			{
				cmbThirdLevel.Items.Clear();
				foreach (GlobalCollection.TestButton Test in GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu)
				{
					cmbThirdLevel.Items.Add(Test.Name);
				}
				cmbThirdLevel.Visible=cmbThirdLevel.Items.Count>0;
				pbThirdLevel.Visible = cmbThirdLevel.Items.Count>0;
				cmbFourthLevel.Visible=false;
				pbFourthLevel.Visible =false;
				if (cmbThirdLevel.Items.Count>0)
					cmbThirdLevel.SelectedIndex=0;
			}
			else
			{
				// for the VA Test we have to show the extra picture boxes and fill in the third and fourth comboboxes.
				cmbThirdLevel.Items.Clear();
				// The third-level list always comes from Menus[0].SubMenu[0], whichever
				// second-level item is chosen; the fourth combo is made visible before the third
				// is selected so the third handler fills it while shown.
				foreach (GlobalCollection.TestButton Test in GlobalCollection.Menus[0].SubMenu[0].SubMenu)
				{
					cmbThirdLevel.Items.Add(Test.Name);
				}
				cmbThirdLevel.Visible=true;
				pbThirdLevel.Visible = true;
				cmbFourthLevel.Visible=true;
				pbFourthLevel.Visible = true;
				cmbThirdLevel.SelectedIndex=0;
				
				// Notations[0] is cast to ArrayList; the saved SmallestLinePos must be below the
				// number of notations, since ComboBox rejects an out-of-range SelectedIndex.
				foreach (GlobalCollection.VANotation Note in (ArrayList)GlobalCollection.VAList[cmbSecondLevel.SelectedIndex].Notations[0])
				{
					cmbVASmallest.Items.Add(Note.Notation);
				}	
				cmbVASmallest.SelectedIndex = GlobalCollection.CurUserVASettings.SmallestLinePos;
				
			}
			
		}

		private void cmbThirdLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			cmbFourthLevel.Items.Clear();
			if (VAMode)
			{
				pbThirdLevel.Image=GlobalCollection.Menus[0].SubMenu[0].SubMenu[cmbThirdLevel.SelectedIndex].imgButtonPic;
				// The fourth-level list always comes from the first third-level item's submenu,
				// whichever third-level item is selected.
				foreach (GlobalCollection.TestButton Test in GlobalCollection.Menus[0].SubMenu[0].SubMenu[0].SubMenu)
				{
					cmbFourthLevel.Items.Add(Test.Name);
				}
				cmbFourthLevel.SelectedIndex=0;

			}
			else
			{
				pbThirdLevel.Image=GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu[cmbThirdLevel.SelectedIndex].imgButtonPic;
				// A null SubMenu and an empty one both hide the fourth level, but only the null
				// case sets the stretch checkbox from the test's data.
				if (GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu[cmbThirdLevel.SelectedIndex].SubMenu!=null)
				{
					if (GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu[cmbThirdLevel.SelectedIndex].SubMenu.Length>0)
					{
						foreach (GlobalCollection.TestButton Test in GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu[cmbThirdLevel.SelectedIndex].SubMenu)
						{
							cmbFourthLevel.Items.Add(Test.Name);
						}
						cmbFourthLevel.Visible=true;
						pbFourthLevel.Visible = true;
						cmbFourthLevel.SelectedIndex=0;
					} 
					else
					{
						cmbFourthLevel.Visible=false;
						pbFourthLevel.Visible = false;
					}
				} 
				else
				{
					// The fourth combo is hidden before CurSel is read, so CurSel returns this
					// third-level item.
					cmbFourthLevel.Visible=false;
					pbFourthLevel.Visible = false;
					bool stretch=false;
					// Net rule: if the first image overlay contains "Stretch" the box is checked;
					// in every other case the test's ExtraAction decides. For example, loaded
					// images with no overlays first check the box, then an ExtraAction without
					// "Stretch" unchecks it.
					if (CurSel.ImagesLoaded)
					{
						if (CurSel.ImageOverlays.Count>0)
						{
							if (CurSel.ImageOverlays[0].ToString().IndexOf("Stretch")==-1)
								chkStretch.Checked=false;
							else
							{
								chkStretch.Checked=true;
								stretch=true;
							}
						}
						else
							chkStretch.Checked=true;
					}
					else
						chkStretch.Checked=true;
					if (!stretch)
						chkStretch.Checked = CurSel.ExtraAction.IndexOf("Stretch")==-1 ? false:true;
				}
			}
			UpdateItem();
		}

		private void cmbFourthLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (VAMode)
			{
				pbFourthLevel.Image=GlobalCollection.Menus[0].SubMenu[0].SubMenu[0].SubMenu[cmbFourthLevel.SelectedIndex].imgButtonPic;
				
			}
			else
			{
				pbFourthLevel.Image=GlobalCollection.Menus[TopMenus[cmbTopLevel.SelectedIndex]].SubMenu[cmbSecondLevel.SelectedIndex].SubMenu[cmbThirdLevel.SelectedIndex].SubMenu[cmbFourthLevel.SelectedIndex].imgButtonPic;
			}
			UpdateItem();
		}
		/// <summary>
		/// Setting cmbTopLevel.SelectedIndex to 0 starts the whole cascade, so at least one menu
		/// with submenus is needed.
		/// </summary>
		private void RemotePanel_Load(object sender, System.EventArgs e)
		{
			// populate the top level drop down.
			cmbTopLevel.Items.Clear();
			TopMenus.Clear();
			// Entries without submenus are skipped, so a combo index can differ from its Menus
			// index whenever an earlier entry was skipped, so the handlers map it through
			// TopMenus.
			foreach(GlobalCollection.TestButton Test in GlobalCollection.Menus)
			{
				if (Test.SubMenu.Length>0)
				{
					cmbTopLevel.Items.Add(Test.Name);
					// Handlers read Menus[TopMenus[i]], so each entry's Index must equal its
					// position in Menus.
					TopMenus.Add(Test.Index);
				}
			}
			cmbSecondLevel.Visible=true;
			pbSecondLevel.Visible =true;
			
			cmbThirdLevel.Visible=false;
			pbThirdLevel.Visible = false;
			cmbFourthLevel.Visible=false;
			pbFourthLevel.Visible =false;
			cmbTopLevel.SelectedIndex=0;

			// If these assignments change the checked state, they fire the CheckedChanged
			// handlers, which write the same values back to the settings.
			chkButtonInfo.Checked=GlobalCollection.CurUserProfile.ShowRemoteInfo;
			chkSeqInfo.Checked=GlobalCollection.CurUserProfile.ShowRemoteSeqInfo;	
		}

		private void UpdateItem()
		{
			if (noUpdate) return;

			GlobalCollection.SequenceItem CurItem = new GlobalCollection.SequenceItem();

			if (VAMode)
			{
				CurItem.TestName="VA: " + cmbSecondLevel.SelectedItem + "|" + cmbThirdLevel.SelectedItem.ToString().Replace("'","") + "|"+cmbFourthLevel.SelectedItem;
				CurItem.TestID=VATestID;
				CurItem.TestTable="SecondLevel";
				CurItem.ExtraOption = "" + cmbVASmallest.SelectedIndex;
			}
			else
			{
				CurItem.TestName=TestDesc;
				CurItem.TestID=TestID;
				CurItem.TestTable=TestTable;
				CurItem.ExtraOption = chkStretch.Checked ? "Stretch" : "none";
			}
		}

		/// <summary>
		/// Builds the sequence item from the current selection and stores its string form under
		/// "Remote" plus ButtonName, for example "RemoteUserButton1", the key the Load buttons
		/// read. In VA mode the name is "VA: second|third|fourth" with apostrophes removed from the
		/// third part, so "E's" is saved as "Es", and ExtraOption holds the smallest-line index as
		/// text. Otherwise ExtraOption is "Stretch" or "none".
		/// </summary>
		private void SetUserButton(string ButtonName)
		{
			GlobalCollection.SequenceItem CurItem = new GlobalCollection.SequenceItem();

			if (VAMode)
			{
				CurItem.TestName="VA: " + cmbSecondLevel.SelectedItem + "|" + cmbThirdLevel.SelectedItem.ToString().Replace("'","") + "|" + cmbFourthLevel.SelectedItem;
				CurItem.TestID=VATestID;
				CurItem.TestTable="SecondLevel";
				CurItem.ExtraOption = "" + cmbVASmallest.SelectedIndex;
			}
			else
			{
				CurItem.TestName=TestDesc;
				CurItem.TestID=TestID;
				CurItem.TestTable=TestTable;
				CurItem.ExtraOption = chkStretch.Checked ? "Stretch" : "none";
			}

			GlobalCollection.SetUserSetting(GlobalCollection.CurUserProfile.UserID,"Remote" + ButtonName,CurItem.ToString());
		}

		#region Button SEt

		/// <summary>
		/// The Save buttons map by their group boxes: button4 sits in "User Button 1", button2 in
		/// 2, button3 in 3 and button5 in 4.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			SetUserButton("UserButton1");
		}

		private void button2_Click(object sender, EventArgs e)
		{
			SetUserButton("UserButton2");
		}

		private void button3_Click(object sender, EventArgs e)
		{
			SetUserButton("UserButton3");
		}

		private void button5_Click(object sender, EventArgs e)
		{
			SetUserButton("UserButton4");		
		}

		#endregion

		/// <summary>
		/// Path[0] is a Menus index, converted back to a combo index through TopMenus, and the
		/// deeper entries are used as combo indices directly. Levels are set from top to bottom
		/// because each assignment fires a handler that refills the next level and resets it to 0,
		/// which would overwrite a deeper index set earlier.
		/// </summary>
		private void SelPath(string[] Params, int[] Path, string Level)
		{
			if (Params[2].IndexOf("VA:")==-1)
			{

				switch (Level)
				{
					case "TopLevelMenu":
						cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
						break;
					case "SecondLevel":
						cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
						cmbSecondLevel.SelectedIndex = Path[1];
						break;
					case "ThirdLevel":
						cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
						cmbSecondLevel.SelectedIndex = Path[1];
						cmbThirdLevel.SelectedIndex = Path[2];
						break;
					case "FourthLevel":
						cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
						cmbSecondLevel.SelectedIndex = Path[1];
						cmbThirdLevel.SelectedIndex = Path[2];
						cmbFourthLevel.SelectedIndex = Path[3];
						break;
				}
				if (Params[5]=="Stretch") chkStretch.Checked=true; else chkStretch.Checked = false;
			}
			else
			{
				string[] VAInfo = Params[2].Split('|');
				// Reverses the apostrophe removal done when saving, so the text matches the
				// third-level item "E's" again.
				if (VAInfo[1] == "Es")
				{
				    VAInfo[1] = "E's";
				}
				cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
				cmbSecondLevel.SelectedIndex = Path[1];
				cmbThirdLevel.SelectedItem = VAInfo[1];
				cmbFourthLevel.SelectedItem= VAInfo[2];
				int i = 0;
				Int32.TryParse(Params[5], out i);
				cmbVASmallest.SelectedItem= i;
				

			}
		}


		/// <summary>
		/// A null string, for a button never saved, leaves the panel unchanged. Field 3 picks the
		/// table and field 1 the test ID, and GetTest then gives the path that SelPath walks.
		/// </summary>
		private void PopulateTest(string seqString)
		{
			if (seqString == null)
				return;

			string[] Params = seqString.Split(',');
			//Params[0]-Test Type
			//Params[1]-Test ID
			//Params[2]-Test Name
			//Params[3]-Test Table
			//Params[4]-Test Dispatch Type
			//Params[5]-Test Extra Option
			SelPath(Params,GlobalCollection.GetTest(Params[3],Int32.Parse(Params[1])).CalPath(),Params[3]);
			// A non-numeric field 5 is ignored by the empty catch, keeping the smallest-line index
			// chosen by the second-level handler.
			if (VAMode)
			{
				try
				{
					cmbVASmallest.SelectedIndex = Int32.Parse(Params[5]);

				}
				catch {}
			}
			// is it a stretch test?
			if (Params[5]=="Stretch") chkStretch.Checked=true; else chkStretch.Checked = false;
		}

		private void btnLoad1_Click(object sender, EventArgs e)
		{
			// Reads the key that SetUserButton writes for the same button number under the current
			// user's ID.
			PopulateTest((string)Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(),"RemoteUserButton1"].Data);
		}

		private void btnLoad2_Click(object sender, EventArgs e)
		{
			PopulateTest((string)Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(),"RemoteUserButton2"].Data);
		}

		private void btnLoad3_Click(object sender, EventArgs e)
		{
			PopulateTest((string)Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(),"RemoteUserButton3"].Data);
		}

		private void btnLoad4_Click(object sender, EventArgs e)
		{
			PopulateTest((string)Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(),"RemoteUserButton4"].Data);
		}

		private void chkButtonInfo_CheckedChanged(object sender, EventArgs e)
		{
			// The setting is written for later sessions and the in-memory profile is updated too,
			// so the change applies right away.
			GlobalCollection.SetUserSetting(GlobalCollection.CurUserProfile.UserID,"ShowRemoteInfo",this.chkButtonInfo.Checked.ToString());
			GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].ShowRemoteInfo= chkButtonInfo.Checked;

		}

		private void chkSeqInfo_CheckedChanged(object sender, EventArgs e)
		{
			GlobalCollection.SetUserSetting(GlobalCollection.CurUserProfile.UserID,"ShowRemoteSeqInfo",this.chkSeqInfo.Checked.ToString());
			GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].ShowRemoteSeqInfo= chkSeqInfo.Checked;
		}

		private void numMoveSpeed_ValueChanged(object sender, EventArgs e)
		{
			// The decimal value is cast to int, and with no Minimum or Maximum set the control
			// keeps NumericUpDown's default range of 0 to 100.
			GlobalCollection.SetUserSetting(GlobalCollection.CurUserProfile.UserID,"RemoteSpeed",((int)numMoveSpeed.Value).ToString());
			GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].RemoteMoveSpeed=(int)numMoveSpeed.Value;
		}

    }
}
