/*
 * A borderless dialog tied to the main frmSpectrum window: typing the unlock code into the masked
 * box reveals a panel of maintenance controls. Load fills the group list. Each unlock refreshes
 * the screen and draw-mode lists through UpdateScreens, and RefreshInfo syncs the checkboxes when
 * called from outside. The handlers write straight into shared state: GlobalCollection flags,
 * SpectrumSettings entries saved per user or under "-1", properties of the owner form, and
 * database tables. Several handlers cast Owner to frmSpectrum, so the dialog has to be shown with
 * that form as its owner.
 */
namespace Spectrum
{

  using System;
  using System.Data;
  using System.Drawing;
  using System.Collections;
  using System.Windows.Forms;
  using Libraries;

  /// <summary>
  /// Hidden maintenance panel. Most actions check the typed code against DebugPwd first, so they do
  /// nothing until the panel is unlocked.
  /// </summary>
  public class DebugOptions : System.Windows.Forms.Form
  {
    /// <summary>
    /// Its text is the gate the handlers compare against. It starts as "Debug Password", shown
    /// masked with X, so nothing matches until the user types over it.
    /// </summary>
    private System.Windows.Forms.TextBox txtDebugPwd;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.CheckBox chkPixelSepRotatValue;
    private System.Windows.Forms.CheckBox chkScreenshots;
    private System.Windows.Forms.CheckBox chkRemote;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnShowUsage;
    private Button btnExportUsageStats;
    /// <summary>
    /// Filled from the Groups table on Load. A selection is saved only after the panel is unlocked.
    /// </summary>
    private ComboBox cmbGroup;
    private Label label1;
    private TextBox txtWidth;
    private TextBox txtHeight;
    private Button btnSetWindowSize;
    private Button btnFullscreen;
    private CheckBox chkTestLoadDebug;
    private CheckBox chkShowHiddenGCM;
    private TextBox txtTableName;
    private Button btnRunSql;
    private Label label3;
    private Button btnDaily;
    /// <summary>
    /// TextChanged compares against its own literal, not this field, so changing only this value
    /// leaves the panel unlocking on the old code.
    /// </summary>
    private string DebugPwd = "1111";
    /// <summary>
    /// Holds every maintenance control and starts hidden. Only the code box and the Hide button sit
    /// outside it, so the handlers with no code check can still be reached only while it is
    /// visible.
    /// </summary>
    private Panel pnlDebug;
    private Button btnClearEmail;
    /// <summary>
    /// Lists the display names built from Screen.AllScreens. The choice is stored per user profile.
    /// </summary>
    private ComboBox cmdScreens;
    private Label label4;
    /// <summary>
    /// Its SelectedIndex is stored directly as GlobalCollection.RenderType.
    /// </summary>
    private ComboBox cmbRenderType;
    private Label label5;
    private CheckBox chkScreensaverSec;
    private CheckBox chkScreensaver;
    private CheckBox chkAlternate;
    private Button btnClearSpecNum;
    // <summary>
    // Required designer variable.
    // </summary>
    private System.ComponentModel.IContainer components = null;

    public DebugOptions()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    // <summary>
    // Clean up any resources being used.
    // </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    // <summary>
    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    // </summary>
    private void InitializeComponent()
    {
      this.txtDebugPwd = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.chkPixelSepRotatValue = new System.Windows.Forms.CheckBox();
      this.chkScreenshots = new System.Windows.Forms.CheckBox();
      this.chkRemote = new System.Windows.Forms.CheckBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnShowUsage = new System.Windows.Forms.Button();
      this.btnExportUsageStats = new System.Windows.Forms.Button();
      this.cmbGroup = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.txtWidth = new System.Windows.Forms.TextBox();
      this.txtHeight = new System.Windows.Forms.TextBox();
      this.btnSetWindowSize = new System.Windows.Forms.Button();
      this.btnFullscreen = new System.Windows.Forms.Button();
      this.chkTestLoadDebug = new System.Windows.Forms.CheckBox();
      this.chkShowHiddenGCM = new System.Windows.Forms.CheckBox();
      this.txtTableName = new System.Windows.Forms.TextBox();
      this.btnRunSql = new System.Windows.Forms.Button();
      this.label3 = new System.Windows.Forms.Label();
      this.btnDaily = new System.Windows.Forms.Button();
      this.pnlDebug = new System.Windows.Forms.Panel();
      this.chkAlternate = new System.Windows.Forms.CheckBox();
      this.chkScreensaver = new System.Windows.Forms.CheckBox();
      this.chkScreensaverSec = new System.Windows.Forms.CheckBox();
      this.btnClearSpecNum = new System.Windows.Forms.Button();
      this.btnClearEmail = new System.Windows.Forms.Button();
      this.cmbRenderType = new System.Windows.Forms.ComboBox();
      this.cmdScreens = new System.Windows.Forms.ComboBox();
      this.label5 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.pnlDebug.SuspendLayout();
      this.SuspendLayout();
      // 
      // txtDebugPwd
      // 
      this.txtDebugPwd.Location = new System.Drawing.Point(140, 12);
      this.txtDebugPwd.Name = "txtDebugPwd";
      this.txtDebugPwd.PasswordChar = 'X';
      this.txtDebugPwd.Size = new System.Drawing.Size(141, 20);
      this.txtDebugPwd.TabIndex = 3;
      this.txtDebugPwd.Text = "Debug Password";
      this.txtDebugPwd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtDebugPwd.TextChanged += new System.EventHandler(this.txtDebugPwd_TextChanged);
      this.txtDebugPwd.Click += new System.EventHandler(this.txtDebugPwd_Click);
      this.txtDebugPwd.Enter += new System.EventHandler(this.txtDebugPwd_Enter);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(56, 157);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(12, 13);
      this.label2.TabIndex = 9;
      this.label2.Text = "x";
      // 
      // chkPixelSepRotatValue
      // 
      this.chkPixelSepRotatValue.AutoSize = true;
      this.chkPixelSepRotatValue.Location = new System.Drawing.Point(3, 3);
      this.chkPixelSepRotatValue.Name = "chkPixelSepRotatValue";
      this.chkPixelSepRotatValue.Size = new System.Drawing.Size(228, 17);
      this.chkPixelSepRotatValue.TabIndex = 0;
      this.chkPixelSepRotatValue.Text = "Show Rotation/Pixel Seperation Value Info";
      this.chkPixelSepRotatValue.UseVisualStyleBackColor = true;
      this.chkPixelSepRotatValue.CheckedChanged += new System.EventHandler(this.chkPixelSepRotatValue_CheckedChanged);
      // 
      // chkScreenshots
      // 
      this.chkScreenshots.AutoSize = true;
      this.chkScreenshots.Location = new System.Drawing.Point(3, 26);
      this.chkScreenshots.Name = "chkScreenshots";
      this.chkScreenshots.Size = new System.Drawing.Size(113, 17);
      this.chkScreenshots.TabIndex = 0;
      this.chkScreenshots.Text = "Allow Screenshots";
      this.chkScreenshots.UseVisualStyleBackColor = true;
      this.chkScreenshots.CheckedChanged += new System.EventHandler(this.chkScreenshots_CheckedChanged);
      // 
      // chkRemote
      // 
      this.chkRemote.AutoSize = true;
      this.chkRemote.Location = new System.Drawing.Point(3, 49);
      this.chkRemote.Name = "chkRemote";
      this.chkRemote.Size = new System.Drawing.Size(126, 17);
      this.chkRemote.TabIndex = 0;
      this.chkRemote.Text = "Show Remote Codes";
      this.chkRemote.UseVisualStyleBackColor = true;
      this.chkRemote.CheckedChanged += new System.EventHandler(this.chkRemote_CheckedChanged);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(337, 395);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 2;
      this.btnOK.Text = "Hide";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnShowUsage
      // 
      this.btnShowUsage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnShowUsage.Location = new System.Drawing.Point(6, 312);
      this.btnShowUsage.Name = "btnShowUsage";
      this.btnShowUsage.Size = new System.Drawing.Size(96, 36);
      this.btnShowUsage.TabIndex = 4;
      this.btnShowUsage.Text = "Show Usage Stats";
      this.btnShowUsage.UseVisualStyleBackColor = true;
      this.btnShowUsage.Click += new System.EventHandler(this.btnShowUsage_Click);
      // 
      // btnExportUsageStats
      // 
      this.btnExportUsageStats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnExportUsageStats.Location = new System.Drawing.Point(108, 312);
      this.btnExportUsageStats.Name = "btnExportUsageStats";
      this.btnExportUsageStats.Size = new System.Drawing.Size(96, 36);
      this.btnExportUsageStats.TabIndex = 4;
      this.btnExportUsageStats.Text = "Export Usage Stats";
      this.btnExportUsageStats.UseVisualStyleBackColor = true;
      this.btnExportUsageStats.Click += new System.EventHandler(this.btnExportUsageStats_Click);
      // 
      // cmbGroup
      // 
      this.cmbGroup.FormattingEnabled = true;
      this.cmbGroup.Location = new System.Drawing.Point(4, 130);
      this.cmbGroup.Name = "cmbGroup";
      this.cmbGroup.Size = new System.Drawing.Size(121, 21);
      this.cmbGroup.TabIndex = 5;
      this.cmbGroup.SelectedIndexChanged += new System.EventHandler(this.cmbGroup_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(-6, 114);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(105, 13);
      this.label1.TabIndex = 6;
      this.label1.Text = "Select Active Group:";
      // 
      // txtWidth
      // 
      this.txtWidth.Location = new System.Drawing.Point(3, 154);
      this.txtWidth.Name = "txtWidth";
      this.txtWidth.Size = new System.Drawing.Size(55, 20);
      this.txtWidth.TabIndex = 7;
      this.txtWidth.Text = "800";
      // 
      // txtHeight
      // 
      this.txtHeight.Location = new System.Drawing.Point(67, 154);
      this.txtHeight.Name = "txtHeight";
      this.txtHeight.Size = new System.Drawing.Size(55, 20);
      this.txtHeight.TabIndex = 7;
      this.txtHeight.Text = "600";
      // 
      // btnSetWindowSize
      // 
      this.btnSetWindowSize.Location = new System.Drawing.Point(128, 152);
      this.btnSetWindowSize.Name = "btnSetWindowSize";
      this.btnSetWindowSize.Size = new System.Drawing.Size(108, 23);
      this.btnSetWindowSize.TabIndex = 8;
      this.btnSetWindowSize.Text = "Set Window Size";
      this.btnSetWindowSize.UseVisualStyleBackColor = true;
      this.btnSetWindowSize.Click += new System.EventHandler(this.btnSetWindowSize_Click);
      // 
      // btnFullscreen
      // 
      this.btnFullscreen.Location = new System.Drawing.Point(242, 151);
      this.btnFullscreen.Name = "btnFullscreen";
      this.btnFullscreen.Size = new System.Drawing.Size(91, 23);
      this.btnFullscreen.TabIndex = 8;
      this.btnFullscreen.Text = "Fullscreen";
      this.btnFullscreen.UseVisualStyleBackColor = true;
      this.btnFullscreen.Click += new System.EventHandler(this.btnFullscreen_Click);
      // 
      // chkTestLoadDebug
      // 
      this.chkTestLoadDebug.AutoSize = true;
      this.chkTestLoadDebug.Location = new System.Drawing.Point(3, 72);
      this.chkTestLoadDebug.Name = "chkTestLoadDebug";
      this.chkTestLoadDebug.Size = new System.Drawing.Size(145, 17);
      this.chkTestLoadDebug.TabIndex = 10;
      this.chkTestLoadDebug.Text = "Enable Test Load Debug";
      this.chkTestLoadDebug.UseVisualStyleBackColor = true;
      // 
      // chkShowHiddenGCM
      // 
      this.chkShowHiddenGCM.AutoSize = true;
      this.chkShowHiddenGCM.Location = new System.Drawing.Point(3, 94);
      this.chkShowHiddenGCM.Name = "chkShowHiddenGCM";
      this.chkShowHiddenGCM.Size = new System.Drawing.Size(117, 17);
      this.chkShowHiddenGCM.TabIndex = 10;
      this.chkShowHiddenGCM.Text = "Show Hidden GCM";
      this.chkShowHiddenGCM.UseVisualStyleBackColor = true;
      this.chkShowHiddenGCM.CheckedChanged += new System.EventHandler(this.chkShowHiddenGCM_CheckedChanged);
      // 
      // txtTableName
      // 
      this.txtTableName.Location = new System.Drawing.Point(74, 190);
      this.txtTableName.Name = "txtTableName";
      this.txtTableName.Size = new System.Drawing.Size(187, 20);
      this.txtTableName.TabIndex = 11;
      // 
      // btnRunSql
      // 
      this.btnRunSql.Location = new System.Drawing.Point(267, 188);
      this.btnRunSql.Name = "btnRunSql";
      this.btnRunSql.Size = new System.Drawing.Size(75, 23);
      this.btnRunSql.TabIndex = 12;
      this.btnRunSql.Text = "Export";
      this.btnRunSql.UseVisualStyleBackColor = true;
      this.btnRunSql.Click += new System.EventHandler(this.btnRunSql_Click);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(3, 193);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(65, 13);
      this.label3.TabIndex = 13;
      this.label3.Text = "TableName:";
      // 
      // btnDaily
      // 
      this.btnDaily.Location = new System.Drawing.Point(6, 230);
      this.btnDaily.Name = "btnDaily";
      this.btnDaily.Size = new System.Drawing.Size(93, 37);
      this.btnDaily.TabIndex = 15;
      this.btnDaily.Text = "Activate Daily Functions";
      this.btnDaily.UseVisualStyleBackColor = true;
      this.btnDaily.Click += new System.EventHandler(this.btnDaily_Click);
      // 
      // pnlDebug
      // 
      this.pnlDebug.Controls.Add(this.chkAlternate);
      this.pnlDebug.Controls.Add(this.chkScreensaver);
      this.pnlDebug.Controls.Add(this.chkScreensaverSec);
      this.pnlDebug.Controls.Add(this.btnClearSpecNum);
      this.pnlDebug.Controls.Add(this.btnClearEmail);
      this.pnlDebug.Controls.Add(this.chkPixelSepRotatValue);
      this.pnlDebug.Controls.Add(this.btnExportUsageStats);
      this.pnlDebug.Controls.Add(this.btnDaily);
      this.pnlDebug.Controls.Add(this.btnShowUsage);
      this.pnlDebug.Controls.Add(this.label2);
      this.pnlDebug.Controls.Add(this.chkScreenshots);
      this.pnlDebug.Controls.Add(this.label3);
      this.pnlDebug.Controls.Add(this.chkRemote);
      this.pnlDebug.Controls.Add(this.btnRunSql);
      this.pnlDebug.Controls.Add(this.cmbRenderType);
      this.pnlDebug.Controls.Add(this.cmdScreens);
      this.pnlDebug.Controls.Add(this.cmbGroup);
      this.pnlDebug.Controls.Add(this.txtTableName);
      this.pnlDebug.Controls.Add(this.label5);
      this.pnlDebug.Controls.Add(this.label4);
      this.pnlDebug.Controls.Add(this.label1);
      this.pnlDebug.Controls.Add(this.chkShowHiddenGCM);
      this.pnlDebug.Controls.Add(this.txtWidth);
      this.pnlDebug.Controls.Add(this.chkTestLoadDebug);
      this.pnlDebug.Controls.Add(this.txtHeight);
      this.pnlDebug.Controls.Add(this.btnFullscreen);
      this.pnlDebug.Controls.Add(this.btnSetWindowSize);
      this.pnlDebug.Location = new System.Drawing.Point(12, 38);
      this.pnlDebug.Name = "pnlDebug";
      this.pnlDebug.Size = new System.Drawing.Size(402, 351);
      this.pnlDebug.TabIndex = 16;
      this.pnlDebug.Visible = false;
      // 
      // chkAlternate
      // 
      this.chkAlternate.Location = new System.Drawing.Point(215, 273);
      this.chkAlternate.Name = "chkAlternate";
      this.chkAlternate.Size = new System.Drawing.Size(104, 36);
      this.chkAlternate.TabIndex = 17;
      this.chkAlternate.Text = "Enable alternate defaults";
      this.chkAlternate.UseVisualStyleBackColor = true;
      this.chkAlternate.CheckedChanged += new System.EventHandler(this.chkAlternate_CheckedChanged);
      // 
      // chkScreensaver
      // 
      this.chkScreensaver.Location = new System.Drawing.Point(215, 231);
      this.chkScreensaver.Name = "chkScreensaver";
      this.chkScreensaver.Size = new System.Drawing.Size(97, 36);
      this.chkScreensaver.TabIndex = 17;
      this.chkScreensaver.Text = "Enable Internal Screensaver";
      this.chkScreensaver.UseVisualStyleBackColor = true;
      this.chkScreensaver.CheckedChanged += new System.EventHandler(this.chkScreensaver_CheckedChanged);
      // 
      // chkScreensaverSec
      // 
      this.chkScreensaverSec.Location = new System.Drawing.Point(318, 231);
      this.chkScreensaverSec.Name = "chkScreensaverSec";
      this.chkScreensaverSec.Size = new System.Drawing.Size(79, 36);
      this.chkScreensaverSec.TabIndex = 17;
      this.chkScreensaverSec.Text = "Delay is in seconds";
      this.chkScreensaverSec.UseVisualStyleBackColor = true;
      this.chkScreensaverSec.CheckedChanged += new System.EventHandler(this.chkScreensaverSec_CheckedChanged);
      // 
      // btnClearEmail
      // 
      this.btnClearEmail.Location = new System.Drawing.Point(108, 230);
      this.btnClearEmail.Name = "btnClearEmail";
      this.btnClearEmail.Size = new System.Drawing.Size(96, 37);
      this.btnClearEmail.TabIndex = 16;
      this.btnClearEmail.Text = "Clear Associated Email Address";
      this.btnClearEmail.UseVisualStyleBackColor = true;
      this.btnClearEmail.Click += new System.EventHandler(this.btnClearEmail_Click);
      // 
      // cmbRenderType
      // 
      this.cmbRenderType.FormattingEnabled = true;
      this.cmbRenderType.Items.AddRange(new object[] {
            "Standard",
            "Frameskipping",
            "Timed Frameskipping",
            "Queued"});
      this.cmbRenderType.Location = new System.Drawing.Point(164, 79);
      this.cmbRenderType.Name = "cmbRenderType";
      this.cmbRenderType.Size = new System.Drawing.Size(233, 21);
      this.cmbRenderType.TabIndex = 5;
      this.cmbRenderType.SelectedIndexChanged += new System.EventHandler(this.cmbRenderType_SelectedIndexChanged);
      // 
      // cmdScreens
      // 
      this.cmdScreens.FormattingEnabled = true;
      this.cmdScreens.Location = new System.Drawing.Point(166, 130);
      this.cmdScreens.Name = "cmdScreens";
      this.cmdScreens.Size = new System.Drawing.Size(233, 21);
      this.cmdScreens.TabIndex = 5;
      this.cmdScreens.SelectedIndexChanged += new System.EventHandler(this.cmdScreens_SelectedIndexChanged);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(154, 63);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(64, 13);
      this.label5.TabIndex = 6;
      this.label5.Text = "Draw mode:";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(156, 114);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(114, 13);
      this.label4.TabIndex = 6;
      this.label4.Text = "Select Primary Screen:";
      // 
      // btnClearSpecNum
      // 
      this.btnClearSpecNum.Location = new System.Drawing.Point(108, 271);
      this.btnClearSpecNum.Name = "btnClearSpecNum";
      this.btnClearSpecNum.Size = new System.Drawing.Size(96, 37);
      this.btnClearSpecNum.TabIndex = 16;
      this.btnClearSpecNum.Text = "Clear Spectrum Number";
      this.btnClearSpecNum.UseVisualStyleBackColor = true;
      this.btnClearSpecNum.Click += new System.EventHandler(this.btnClearSpecNum_Click);
      // 
      // DebugOptions
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(424, 430);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.pnlDebug);
      this.Controls.Add(this.txtDebugPwd);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "DebugOptions";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Debug Options";
      this.Load += new System.EventHandler(this.DebugOptions_Load);
      this.pnlDebug.ResumeLayout(false);
      this.pnlDebug.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      // Reapplies the screenshot choice on hide, so it sticks even if the box was ticked before
      // the code was typed.
      if(txtDebugPwd.Text == DebugPwd)
        GlobalCollection.DebugSettings.ScreenShotsAllowed = chkScreenshots.Checked;

      // Ends ShowDialog as Hide does on Windows; a plain Hide leaves the owner disabled under Mono.
      this.DialogResult = DialogResult.Cancel;
    }

    private void chkPixelSepRotatValue_CheckedChanged(object sender, System.EventArgs e)
    {
      if(txtDebugPwd.Text == DebugPwd)
        GlobalCollection.DebugSettings.DebugPixelSepRotatValue = chkPixelSepRotatValue.Checked;
    }

    private void chkScreenshots_CheckedChanged(object sender, System.EventArgs e)
    {
      if(txtDebugPwd.Text == DebugPwd)
        GlobalCollection.DebugSettings.ScreenShotsAllowed = chkScreenshots.Checked;
    }

    private void txtDebugPwd_Enter(object sender, System.EventArgs e)
    {
      // select all in the debug password
      txtDebugPwd.SelectAll();
      // Sets the selection by hand after SelectAll, so the whole code is selected on both click
      // and focus.
      txtDebugPwd.SelectionStart = 0;
      txtDebugPwd.SelectionLength = txtDebugPwd.Text.Length;
    }

    /// <summary>
    /// Repeats the Enter selection so that a click into a box that already has focus still selects
    /// the whole text, and typing replaces it.
    /// </summary>
    private void txtDebugPwd_Click(object sender, System.EventArgs e)
    {
      // select all in the debug password
      txtDebugPwd.SelectAll();
      txtDebugPwd.SelectionStart = 0;
      txtDebugPwd.SelectionLength = txtDebugPwd.Text.Length;
    }

    private void btnShowUsage_Click(object sender, System.EventArgs e)
    {
      if(txtDebugPwd.Text == DebugPwd)
      {
        // The usage dialog is opened modeless, and Start runs before Show.
        Spectrum.Controls.Options.dlgUsageStat dlg = new Spectrum.Controls.Options.dlgUsageStat();
        dlg.Start();
        dlg.Show();
      }
    }

    /// <summary>
    /// Fills the group list from the Groups table and selects the active group; if that name is not
    /// in the list, nothing is selected.
    /// </summary>
    private void DebugOptions_Load(object sender, System.EventArgs e)
    {
      // Cleared first so that a second Load does not list each group twice.
      cmbGroup.Items.Clear();
      DataSet ds = new DataSet();
      DatabaseObject.GetTable(ref ds, "Groups", "GroupName");

      // The "Groups" table name must match the name passed to GetTable, or this lookup finds
      // nothing.
      foreach (DataRow dr in ds.Tables["Groups"].Rows)
        cmbGroup.Items.Add(dr["GroupName"].ToString());

      // Setting SelectedItem here fires SelectedIndexChanged, but nothing is saved because the
      // code has not been typed yet.
      cmbGroup.SelectedItem = GlobalCollection.ActiveGroupName;
    }

    private void cmbGroup_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if(txtDebugPwd.Text == DebugPwd)
      {
        // Keyed under "-1", so the group applies to every profile, not only the current user.
        // SelectedItem is null when the selection is cleared.
        SpectrumSettings.Settings["-1", "CurGroup"].Data = cmbGroup.SelectedItem.ToString();
        // Data only changes the value in memory, and Save persists it.
        SpectrumSettings.Settings["-1", "CurGroup"].Save();
      }
    }

    /// <summary>
    /// Casts Owner to frmSpectrum; a different owner type throws InvalidCastException and no owner
    /// throws NullReferenceException.
    /// </summary>
    private void chkRemote_CheckedChanged(object sender, System.EventArgs e)
    {
      if(txtDebugPwd.Text == DebugPwd)
        ((frmSpectrum)this.Owner).ShowRemoteCode = chkRemote.Checked;
    }

    private void btnSetWindowSize_Click(object sender, System.EventArgs e)
    {
      // attempt to convert the txtWidth and txtHeight to
      // an int, if either fails the entire request fails
      int x = 640;
      int y = 480;

      if(Int32.TryParse(txtWidth.Text, out x))
        if(Int32.TryParse(txtHeight.Text, out y))
        {
          // update the width and the height of the window
          if(this.Owner.WindowState == FormWindowState.Maximized)
            this.Owner.WindowState = FormWindowState.Normal;

          // The window is set back to Normal first, so the new size applies to a normal window.
          this.Owner.Width = x;
          this.Owner.Height = y;
        }
    }

    /// <summary>
    /// There is no code check; this only maximizes the window and leaves its border style as it is.
    /// </summary>
    private void btnFullscreen_Click(object sender, System.EventArgs e)
    {
      this.Owner.WindowState = FormWindowState.Maximized;
    }

    private void btnRunSql_Click(object sender, System.EventArgs e)
    {
      if(txtDebugPwd.Text == DebugPwd)
      {
        // Get the full table
        DataSet ds = new DataSet();
        // The table name is used as typed, both for the query and as the CSV file name under the
        // startup folder.
        DatabaseObject.GetTable(ref ds, txtTableName.Text);

        // prepare to copy the table contents into
        // a string array
        ArrayList vals = new ArrayList();

        // copy the column names into the string array
        string data = "";
        // For columns Id and Name and a row with 1 and "A", the file gets "Id,Name" and then
        // "1,A".
        foreach (DataColumn dc in ds.Tables[txtTableName.Text].Columns)
        {
          // Values are joined with commas and not quoted, so a comma inside a field shifts the
          // later columns in that line.
          if (data != "")
            data += ",";
          data += dc.ColumnName;
        }
        // add the columns to the string array
        vals.Add(data.Clone());

        // copy all the row data into the string array
        foreach (DataRow dr in ds.Tables[txtTableName.Text].Rows)
        {
          // Reset for each row, so each row becomes its own line.
          data = "";
          foreach (DataColumn dc in ds.Tables[txtTableName.Text].Columns)
          {
            if (data != "")
              data += ",";

            // A DBNull value becomes an empty field, because its ToString gives "".
            data += dr[dc.ColumnName].ToString();
          }

          vals.Add(data.Clone());
        }

        // CreateText overwrites any earlier export of the same table.
        System.IO.TextWriter tw = System.IO.File.CreateText(Application.StartupPath + @"\" + txtTableName.Text + ".csv");

        // Each entry was added as a string, so this cast holds.
        foreach(string line in vals)
          tw.WriteLine(line);

        // Closing flushes the buffered lines to the file before the path is shown.
        tw.Close();

        MessageBox.Show(Application.StartupPath + @"\" + txtTableName.Text + ".csv");

      }
      else
        MessageBox.Show("Wrong Password");
    }

    private void btnExportUsageStats_Click(object sender, EventArgs e)
    {
      // Runs without the code check and sends the stored email address together with the machine
      // ID.
      UsageTracking.UploadData(GlobalCollection.EmailAddress, GlobalCollection.MachineID);
    }

    private string OutputExportTest(GlobalCollection.TestButton tb)
    {
      // One line per test button, recursing into submenus depth-first. Commas in the path become
      // "|" so each path stays a single CSV field.
      string sOut = tb.CalPathNamed().Replace(",", "|") + "," + Environment.NewLine;

      // The recursion stops at buttons whose SubMenu is null. For a path "A, B" the line is "A|
      // B," followed by a newline.
      if (tb.SubMenu != null)
      {
        foreach (GlobalCollection.TestButton t in tb.SubMenu)
          sOut += OutputExportTest(t);
      }

      return sOut;
    }

    private void chkShowHiddenGCM_CheckedChanged(object sender, EventArgs e)
    {
      // Written directly, with no code check and no saved setting.
      GlobalCollection.ShowHiddenGCM = chkShowHiddenGCM.Checked;
    }

    private void txtDebugPwd_TextChanged(object sender, EventArgs e)
    {
      // Shows the panel only while the text matches exactly; any edit away from it hides the panel
      // again.
      if (txtDebugPwd.Text == "1111")
      {
        // The screen and draw-mode lists are rebuilt before the panel appears, so each unlock
        // shows the displays as they are now.
        UpdateScreens();
        pnlDebug.Visible = true;
      }
      else
        pnlDebug.Visible = false;
    }

    private void UpdateScreens()
    {
      // Cleared so that repeated unlocks do not add each screen again.
      cmdScreens.Items.Clear();
      foreach (Screen s in Screen.AllScreens)
        cmdScreens.Items.Add(StaticMethods.FixDisplayName(s.DeviceName));      

      // Selection is per user profile, keyed by the display name as FixDisplayName returns it.
      cmdScreens.SelectedItem = Libraries.SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "PrimaryDisplayName"].Data;

      // get render type
      try
      {
        // RenderType is stored as text and parsed into an index; for example "2" selects Timed
        // Frameskipping. Text that does not parse, or an index past the last item, throws, and the
        // empty catch keeps the previous selection. A valid index fires
        // cmbRenderType_SelectedIndexChanged, which copies the value into
        // GlobalCollection.RenderType.
        if(SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RenderType"].Data != null)
          cmbRenderType.SelectedIndex = int.Parse((string)SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RenderType"].Data);
      }
      catch
      {

      }
    }

    /// <summary>
    /// This only raises a flag on the owner form and has no code check.
    /// </summary>
    private void btnDaily_Click(object sender, EventArgs e)
    {
      ((frmSpectrum)this.Owner).ActivateDailyFunctions = true;
    }

    private void btnClearEmail_Click(object sender, EventArgs e)
    {
      // Kept under "-1", like CurGroup, and emptied rather than deleted.
      SpectrumSettings.Settings["-1", "Email"].Data = "";
      SpectrumSettings.Settings["-1", "Email"].Save();
    }

    private void cmdScreens_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Filling the list in UpdateScreens fires this handler too, so the stored value is rewritten
      // with whatever that selection sets.
      SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "PrimaryDisplayName"].Data = 
        this.cmdScreens.SelectedItem;

      // Saved with the user's ID through SaveAsUser, while the "-1" entries in this form use Save.
      SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "PrimaryDisplayName"].SaveAsUser(GlobalCollection.CurUserProfile.UserID.ToString());
    }

    /// <summary>
    /// Syncs the checkboxes with the global state, and their CheckedChanged handlers write the same
    /// values back.
    /// </summary>
    public void RefreshInfo()
    {
      chkAlternate.Checked = GlobalCollection.AlternateDefaultsEnabled;
      chkScreensaver.Checked = GlobalCollection.ScreensaverEnabled;
      chkScreensaverSec.Checked = GlobalCollection.ScreensaverDelayInSeconds;
    }
    private void cmbRenderType_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Index follows the item order: 0 Standard, 1 Frameskipping, 2 Timed Frameskipping, 3
      // Queued.
      if(cmbRenderType.SelectedIndex != -1)
      {
        // The -1 check above keeps a cleared selection from overwriting the stored mode.
        GlobalCollection.RenderType = cmbRenderType.SelectedIndex;
      }
    }

    private void chkScreensaverSec_CheckedChanged(object sender, EventArgs e)
    {
      // Updates the global flag directly on every change, including changes made by RefreshInfo.
      GlobalCollection.ScreensaverDelayInSeconds = chkScreensaverSec.Checked;
    }

    private void chkScreensaver_CheckedChanged(object sender, EventArgs e)
    {
      // Acts only when the box differs from the current state, so a sync from RefreshInfo does not
      // start or show anything.
      if(GlobalCollection.ScreensaverEnabled != chkScreensaver.Checked)
      {
        // Turning it on starts the screensaver thread; turning it off calls ShowScreenSaver. The
        // flag is updated only after that call.
        if (!GlobalCollection.ScreensaverEnabled)
          ((frmSpectrum)this.Owner).StartScreenSaverThread();
        else
          Screensaver.ShowScreenSaver();
        
        // After this line the flag matches the box, so the next identical change does nothing.
        GlobalCollection.ScreensaverEnabled = chkScreensaver.Checked;
      }
    }

    private void chkAlternate_CheckedChanged(object sender, EventArgs e)
    {
      // Written on every change, so a sync from RefreshInfo writes the same value back.
      GlobalCollection.AlternateDefaultsEnabled = chkAlternate.Checked;
    }

    private void btnClearSpecNum_Click(object sender, EventArgs e)
    {
      // Deletes the SpectrumNumber setting for every user, with no unlock check.
      DatabaseObject.DoNonQuery("DELETE FROM UserSettings where SettingName = 'SpectrumNumber'");
    }
  }
}
