/*
 * Edits three spacing values on the hosting form and a side-notation font for either "VA" or
 * contrast mode. LoadValues reads the spacing values from the parent frmSpectrum, remembers them
 * and puts them into the value boxes. Their ValueChanged handlers then write every change straight
 * back to the parent form, so the effect shows while editing. Init fills the font controls and
 * preview label from the current user profile, with CreatFontAllowed gating font rebuilds. Save
 * stores the preview font and the spacing values as settings, Cancel restores the remembered
 * spacing values, and both then remove the control from its parent.
 */
using System;
using Spectrum;
using Libraries;
using System.Windows.Forms;
using System.Drawing;

namespace Spectrum.Controls.Options
{
    /// <summary>
    /// Hosted as a child control of a frmSpectrum; ParentForm is cast to that type throughout, so
    /// any other host throws on the first cast. LoadValues must be called after the control is
    /// parented.
    /// </summary>
    public class VALineSpaceEdit : UserControl
    {
        /// <summary>
        /// Original values captured by LoadValues before the boxes are touched; btnCancel_Click
        /// writes them back to the parent form.
        /// </summary>
        private double VALineHeightRatioOriginalValue;
        private float VALineHorizontalRatioOriginalValue;
        private double VALineMaximumLineHeightPercentageOriginalValue;
        private NumericUpDown numVerticalDistance;
        private Label label9;
        private Label lblLineSpace;
        private Button btnSave;
        private Button btnCancel;
        private Label label2;
        private NumericUpDown numHorizontalDistance;
        private Label label3;
        private NumericUpDown numMaximumLineHeightPercentage;
        private ComboBox cmbSideNotationStyle;
        private NumericUpDown numSideNotationFontSize;
        private FontComboBox cmbSideNotationFonts;
        private Label lblSideNotationFont;
        private Label label16;
        private Label label17;
        private Label label18;
        private Label lblSideNotation;
        /// <summary>
        /// Any value other than "VA" is handled as contrast mode when saving and loading the side
        /// notation font.
        /// </summary>
        public string TargetMode
        {
            get { return targetmode; }
            set
            {
                targetmode = value;
                // Only the header texts change here; Init reads TargetMode to pick which profile
                // font to show, so it must be set before LoadValues.
                lblLineSpace.Text = "Edit " + targetmode + " Line Space:";
                lblSideNotation.Text = targetmode + " Side Notation Font:";
            }
        }
        private string targetmode = "VA";

        /// <summary>
        /// Stays false until Init has finished, so UpdateSideNotationFont does nothing before
        /// LoadValues has run.
        /// </summary>
        private bool CreatFontAllowed = false;

        private System.ComponentModel.IContainer components = null;

        public VALineSpaceEdit()
        {
            // Until TargetMode is assigned, the side-notation header shows the designer text "Side
            // Notation Font:" with no mode prefix.
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveSettings();
            // Settings are saved before removal because ParentForm becomes null once the control
            // leaves its parent.
            SelfRemove();
        }

        private void SaveSettings()
        {
            if (TargetMode == "VA")
            {
                // The key is scoped to the current user's ID, unlike the spacing keys below, and
                // the value is the comma-joined string from SelectedSideNotationFontString.
                SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "VASideNotationFont"].Data = SelectedSideNotationFontString();
                SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "VASideNotationFont"].Save();
                GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].VASideNotationFont = lblSideNotationFont.Font;
                // The highlighted variant is the chosen family two points larger and bold, e.g. 16
                // pt gives an 18 pt bold font.
                GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].VASideNotationFontHighlighted = new Font(lblSideNotationFont.Font.FontFamily, lblSideNotationFont.Font.Size + 2, FontStyle.Bold);
            }
            else
            {
                // Mirrors the VA branch with the contrast keys and profile properties, including
                // the +2 pt bold highlighted font.
                SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "ContrastSideNotationFont"].Data = SelectedSideNotationFontString();
                SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "ContrastSideNotationFont"].Save();
                GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].ContrastSideNotationFont = lblSideNotationFont.Font;
                GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].ContrastSideNotationFontHighlighted = new Font(lblSideNotationFont.Font.FontFamily, lblSideNotationFont.Font.Size + 2, FontStyle.Bold);
            }
            // The spacing values are read back from the parent form, which the value boxes keep
            // updated live, and are stored as text (the form DataLoader reads back) under user
            // "-1" rather than under the current user.
            SpectrumSettings.Settings["-1", "VALineHeightRatio"].Data = ((frmSpectrum)ParentForm).VALineHeightRatio.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Each key is assigned and then saved on its own, so all three spacing keys are
            // persisted one by one.
            SpectrumSettings.Settings["-1", "VALineHeightRatio"].Save();
            SpectrumSettings.Settings["-1", "VALineHorizontalRatio"].Data = ((frmSpectrum)ParentForm).VALineHorizontalRatio.ToString(System.Globalization.CultureInfo.InvariantCulture);
            SpectrumSettings.Settings["-1", "VALineHorizontalRatio"].Save();
            // The maximum line height percentage is stored under the key
            // "VALineMaxHorizontalDistance".
            SpectrumSettings.Settings["-1", "VALineMaxHorizontalDistance"].Data = ((frmSpectrum)ParentForm).VALineMaximumLineHeightPercentage.ToString(System.Globalization.CultureInfo.InvariantCulture);
            SpectrumSettings.Settings["-1", "VALineMaxHorizontalDistance"].Save();
        }

        /// <summary>
        /// ForeColor.Name gives a colour's name when it is a named colour; otherwise it gives the
        /// ARGB value in hex, such as "ff102030".
        /// </summary>
        private string SelectedSideNotationFontString()
        {
            // The result is "family,size,style,colour name", e.g. "Arial,16,Bold,Black".
            return string.Concat(
                lblSideNotationFont.Font.FontFamily.Name,
                ",",
                lblSideNotationFont.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ",",
                lblSideNotationFont.Font.Style,
                ",",
                lblSideNotationFont.ForeColor.Name
                );
        }
        /// <summary>
        /// Called by all three font-control change handlers and builds the whole font from the
        /// family text, the size box and the style combo. For example, "Arial", 14.5 and "Bold"
        /// give a 14.5 pt bold Arial preview.
        /// </summary>
        private void UpdateSideNotationFont()
        {
            // The style combo is hidden and may have no selected item, in which case SelectedItem
            // is null and ToString throws.
            if (CreatFontAllowed)
                lblSideNotationFont.Font = new Font(((ComboBox)cmbSideNotationFonts).Text, (float)(float)this.numSideNotationFontSize.Value, GetFontstyle(this.cmbSideNotationStyle.SelectedItem.ToString()));
        }

        /// <summary>
        /// Unknown names fall back to Regular; combined styles cannot be expressed.
        /// </summary>
        private FontStyle GetFontstyle(string Style)
        {
            // The match is exact and case-sensitive, so "Italic" gives Italic but "bold" falls to
            // the default Regular.
            switch (Style)
            {
                case ("Bold"):
                    return FontStyle.Bold;
                case ("Italic"):
                    return FontStyle.Italic;
                case ("Regular"):
                    return FontStyle.Regular;
                case ("Strikeout"):
                    return FontStyle.Strikeout;
                case ("Underline"):
                    return FontStyle.Underline;
                default:
                    return FontStyle.Regular;
            }
        }

        /// <summary>
        /// The three spacing values must be loaded before Init, because Init only deals with the
        /// font controls and ends by enabling font rebuilds.
        /// </summary>
        public void LoadValues()
        {
            this.VALineHeightRatioOriginalValue = ((frmSpectrum)ParentForm).VALineHeightRatio;
            // Writing Value raises ValueChanged, which writes the same value back to the parent
            // form; the original is captured first so Cancel can restore it. A stored value
            // outside 1..20 (0.3..20 or 0.05..20 for the others) makes NumericUpDown throw here.
            this.numVerticalDistance.Value = (decimal)this.VALineHeightRatioOriginalValue;
            // Follows the same capture-then-assign order as the vertical value, so Cancel restores
            // the pre-edit horizontal ratio.
            this.VALineHorizontalRatioOriginalValue = ((frmSpectrum)ParentForm).VALineHorizontalRatio;
            this.numHorizontalDistance.Value = (decimal)this.VALineHorizontalRatioOriginalValue;
            this.VALineMaximumLineHeightPercentageOriginalValue = ((frmSpectrum)ParentForm).VALineMaximumLineHeightPercentage;
            this.numMaximumLineHeightPercentage.Value = (decimal)this.VALineMaximumLineHeightPercentageOriginalValue;
            // Init runs last, so the font controls are filled only after the spacing boxes hold
            // the parent's values.
            Init();
        }

        /// <summary>
        /// Only the three spacing values are reverted; font changes affect only the preview label
        /// and are never written unless Save is pressed.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ((frmSpectrum)this.ParentForm).VALineHeightRatio = this.VALineHeightRatioOriginalValue;
            ((frmSpectrum)this.ParentForm).VALineHorizontalRatio = this.VALineHorizontalRatioOriginalValue;
            ((frmSpectrum)this.ParentForm).VALineMaximumLineHeightPercentage = this.VALineMaximumLineHeightPercentageOriginalValue;
            SelfRemove();
        }

        /// <summary>
        /// The parent is kept in a local because Parent becomes null once this control is removed,
        /// and focus is then returned to it.
        /// </summary>
        private void SelfRemove()
        {
            Control frmReference = Parent;
            Parent.Controls.Remove(this);
            frmReference.Focus();
        }

        /// <summary>
        /// Fires for numVerticalDistance and converts the decimal to double, so a box value of 2.7
        /// becomes VALineHeightRatio 2.7 on the parent form.
        /// </summary>
        private void numToolBarIconSize_ValueChanged(object sender, EventArgs e)
        {
            ((frmSpectrum)this.ParentForm).VALineHeightRatio = (double)this.numVerticalDistance.Value;
        }

        /// <summary>
        /// The decimal is cast to float here, so 1.5 in the box sets VALineHorizontalRatio to 1.5f.
        /// </summary>
        private void numHorizontalDistance_ValueChanged(object sender, EventArgs e)
        {
            ((frmSpectrum)this.ParentForm).VALineHorizontalRatio = (float)this.numHorizontalDistance.Value;
        }

        /// <summary>
        /// Fires for numMaximumLineHeightPercentage, so a step from 0.30 to 0.35 updates
        /// VALineMaximumLineHeightPercentage at once.
        /// </summary>
        private void numMaxHorizontalDistance_ValueChanged(object sender, EventArgs e)
        {
            ((frmSpectrum)this.ParentForm).VALineMaximumLineHeightPercentage = (float)this.numMaximumLineHeightPercentage.Value;
        }

        private void VALineSpaceEdit_Load(object sender, EventArgs e)
        {
        }

        private void Init()
        {
            // The flag stays false while the combos and size box are filled, so their change
            // events do not rebuild the preview font from half-set controls; the stored font is
            // taken as is.
            CreatFontAllowed = false;
            // The font list is filled before the family is selected below, so the stored family
            // name can be matched against its items.
            this.cmbSideNotationFonts.Populate(true);
            // The same TargetMode test as in SaveSettings, so the font that is loaded is the one
            // that Save overwrites.
            if (TargetMode == "VA")
                lblSideNotationFont.Font = GlobalCollection.CurUserProfile.VASideNotationFont;
            else
                lblSideNotationFont.Font = GlobalCollection.CurUserProfile.ContrastSideNotationFont;
            // The size box accepts 10 to 25, so a stored 16 pt font shows 16.0, while a size
            // outside that range makes the assignment throw.
            numSideNotationFontSize.Value = (decimal)lblSideNotationFont.Font.Size;
            // The colour comes from SideNotationFontColor, which is shared by both modes, and it
            // ends up as the last field of the saved font string.
            lblSideNotationFont.ForeColor = GlobalCollection.CurUserProfile.SideNotationFontColor;
            ((ComboBox)this.cmbSideNotationFonts).SelectedItem = lblSideNotationFont.Font.FontFamily.Name;
            cmbSideNotationStyle.SelectedItem = GetFontstyleName(lblSideNotationFont.Font.Style);
            // From here on every font, style or size change rebuilds the preview font.
            CreatFontAllowed = true;
        }
        /// <summary>
        /// Combined styles such as Bold|Italic match no case and map to "Regular", which Init then
        /// selects.
        /// </summary>
        private string GetFontstyleName(FontStyle Style)
        {
            switch (Style)
            {
                case (FontStyle.Bold):
                    return "Bold";
                case (FontStyle.Italic):
                    return "Italic";
                case (FontStyle.Regular):
                    return "Regular";
                case (FontStyle.Strikeout):
                    return "Strikeout";
                case (FontStyle.Underline):
                    return "Underline";
                default:
                    return "Regular";
            }
        }

        /// <summary>
        /// Every font control feeds the same rebuild, so changing any one of them recreates the
        /// preview font from the current values of all three.
        /// </summary>
        private void cmbSideNotationFonts_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSideNotationFont();
        }

        private void cmbSideNotationStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSideNotationFont();
        }

        private void numSideNotationFontSize_ValueChanged(object sender, EventArgs e)
        {
            UpdateSideNotationFont();
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets the base
        /// class release the control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The decimal constructor arrays are {low, mid, high, flags}, and the scale sits in flag
        /// bits 16 to 23. So 65536 means one decimal place and 131072 means two. For example,
        /// {27,0,0,65536} is 2.7 and {5,0,0,131072} is 0.05. The defaults are 2.7 for vertical, 1.5
        /// for horizontal, 0.3 for the maximum percentage and 16 for font size. BeginInit and
        /// EndInit bracket the value boxes so their range checks wait until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.numVerticalDistance = new NumericUpDown();
            this.label9 = new Label();
            this.lblLineSpace = new Label();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.label2 = new Label();
            this.numHorizontalDistance = new NumericUpDown();
            this.label3 = new Label();
            this.numMaximumLineHeightPercentage = new NumericUpDown();
            this.cmbSideNotationStyle = new ComboBox();
            this.numSideNotationFontSize = new NumericUpDown();
            this.cmbSideNotationFonts = new FontComboBox();
            this.lblSideNotationFont = new Label();
            this.label16 = new Label();
            this.label17 = new Label();
            this.label18 = new Label();
            this.lblSideNotation = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.numVerticalDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHorizontalDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaximumLineHeightPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSideNotationFontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // numVerticalDistance
            // 
            this.numVerticalDistance.DecimalPlaces = 1;
            this.numVerticalDistance.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numVerticalDistance.Location = new Point(180, 42);
            this.numVerticalDistance.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numVerticalDistance.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVerticalDistance.Name = "numVerticalDistance";
            this.numVerticalDistance.Size = new Size(47, 20);
            this.numVerticalDistance.TabIndex = 16;
            this.numVerticalDistance.Value = new decimal(new int[] { 27, 0, 0, 65536 });
            this.numVerticalDistance.ValueChanged += new EventHandler(this.numToolBarIconSize_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = Color.Transparent;
            this.label9.Location = new Point(84, 44);
            this.label9.Name = "label9";
            this.label9.Size = new Size(90, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "Vertical Distance:";
            // 
            // lblLineSpace
            // 
            this.lblLineSpace.BackColor = Color.Transparent;
            this.lblLineSpace.Font = new Font("Calibri", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblLineSpace.Location = new Point(23, 4);
            this.lblLineSpace.Name = "lblLineSpace";
            this.lblLineSpace.Size = new Size(172, 24);
            this.lblLineSpace.TabIndex = 15;
            this.lblLineSpace.Text = "Edit VA Line Space:";
            this.lblLineSpace.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnSave.Location = new Point(120, 297);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new Point(201, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(72, 70);
            this.label2.Name = "label2";
            this.label2.Size = new Size(102, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Horizontal Distance:";
            // 
            // numHorizontalDistance
            // 
            this.numHorizontalDistance.DecimalPlaces = 1;
            this.numHorizontalDistance.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numHorizontalDistance.Location = new Point(180, 68);
            this.numHorizontalDistance.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numHorizontalDistance.Minimum = new decimal(new int[] { 3, 0, 0, 65536 });
            this.numHorizontalDistance.Name = "numHorizontalDistance";
            this.numHorizontalDistance.Size = new Size(47, 20);
            this.numHorizontalDistance.TabIndex = 16;
            this.numHorizontalDistance.Value = new decimal(new int[] { 15, 0, 0, 65536 });
            this.numHorizontalDistance.ValueChanged += new EventHandler(this.numHorizontalDistance_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(5, 96);
            this.label3.Name = "label3";
            this.label3.Size = new Size(169, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Maximum Line Height Percentage:";
            // 
            // numMaximumLineHeightPercentage
            // 
            this.numMaximumLineHeightPercentage.DecimalPlaces = 2;
            this.numMaximumLineHeightPercentage.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.numMaximumLineHeightPercentage.Location = new Point(180, 94);
            this.numMaximumLineHeightPercentage.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numMaximumLineHeightPercentage.Minimum = new decimal(new int[] { 5, 0, 0, 131072 });
            this.numMaximumLineHeightPercentage.Name = "numMaximumLineHeightPercentage";
            this.numMaximumLineHeightPercentage.Size = new Size(47, 20);
            this.numMaximumLineHeightPercentage.TabIndex = 16;
            this.numMaximumLineHeightPercentage.Value = new decimal(new int[] { 3, 0, 0, 65536 });
            this.numMaximumLineHeightPercentage.ValueChanged += new EventHandler(this.numMaxHorizontalDistance_ValueChanged);
            // 
            // cmbSideNotationStyle
            // 
            this.cmbSideNotationStyle.FormattingEnabled = true;
            this.cmbSideNotationStyle.Items.AddRange(new object[] {
            "Regular",
            "Bold",
            "Italic",
            "Underline"});
            this.cmbSideNotationStyle.Location = new Point(135, 195);
            this.cmbSideNotationStyle.Name = "cmbSideNotationStyle";
            this.cmbSideNotationStyle.Size = new Size(112, 21);
            this.cmbSideNotationStyle.TabIndex = 30;
            this.cmbSideNotationStyle.Visible = false;
            this.cmbSideNotationStyle.SelectedIndexChanged += new EventHandler(this.cmbSideNotationStyle_SelectedIndexChanged);
            // 
            // numSideNotationFontSize
            // 
            this.numSideNotationFontSize.DecimalPlaces = 1;
            this.numSideNotationFontSize.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numSideNotationFontSize.Location = new Point(41, 196);
            this.numSideNotationFontSize.Maximum = new decimal(new int[] { 25, 0, 0, 0 });
            this.numSideNotationFontSize.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numSideNotationFontSize.Name = "numSideNotationFontSize";
            this.numSideNotationFontSize.Size = new Size(50, 20);
            this.numSideNotationFontSize.TabIndex = 29;
            this.numSideNotationFontSize.Value = new decimal(new int[] { 16, 0, 0, 0 });
            this.numSideNotationFontSize.ValueChanged += new EventHandler(this.numSideNotationFontSize_ValueChanged);
            // 
            // cmbSideNotationFonts
            // 
            this.cmbSideNotationFonts.DrawMode = DrawMode.OwnerDrawVariable;
            this.cmbSideNotationFonts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSideNotationFonts.FormattingEnabled = true;
            this.cmbSideNotationFonts.IntegralHeight = false;
            this.cmbSideNotationFonts.Location = new Point(41, 156);
            this.cmbSideNotationFonts.MaxDropDownItems = 20;
            this.cmbSideNotationFonts.Name = "cmbSideNotationFonts";
            this.cmbSideNotationFonts.Size = new Size(206, 21);
            this.cmbSideNotationFonts.TabIndex = 28;
            this.cmbSideNotationFonts.SelectedIndexChanged += new EventHandler(this.cmbSideNotationFonts_SelectedIndexChanged);
            // 
            // lblSideNotationFont
            // 
            this.lblSideNotationFont.AutoSize = true;
            this.lblSideNotationFont.BackColor = Color.Transparent;
            this.lblSideNotationFont.Location = new Point(38, 241);
            this.lblSideNotationFont.Name = "lblSideNotationFont";
            this.lblSideNotationFont.Size = new Size(99, 13);
            this.lblSideNotationFont.TabIndex = 27;
            this.lblSideNotationFont.Text = "Toolbar Description";
            this.lblSideNotationFont.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = Color.Transparent;
            this.label16.Location = new Point(18, 226);
            this.label16.Name = "label16";
            this.label16.Size = new Size(48, 13);
            this.label16.TabIndex = 24;
            this.label16.Text = "Preview:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = Color.Transparent;
            this.label17.Location = new Point(117, 180);
            this.label17.Name = "label17";
            this.label17.Size = new Size(76, 13);
            this.label17.TabIndex = 23;
            this.label17.Text = "Set Font Style:";
            this.label17.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = Color.Transparent;
            this.label18.Location = new Point(18, 180);
            this.label18.Name = "label18";
            this.label18.Size = new Size(73, 13);
            this.label18.TabIndex = 26;
            this.label18.Text = "Set Font Size:";
            // 
            // lblSideNotation
            // 
            this.lblSideNotation.AutoSize = true;
            this.lblSideNotation.BackColor = Color.Transparent;
            this.lblSideNotation.Font = new Font("Calibri", 14.25F, FontStyle.Bold);
            this.lblSideNotation.Location = new Point(29, 127);
            this.lblSideNotation.Name = "lblSideNotation";
            this.lblSideNotation.Size = new Size(164, 23);
            this.lblSideNotation.TabIndex = 25;
            this.lblSideNotation.Text = "Side Notation Font:";
            this.lblSideNotation.TextAlign = ContentAlignment.MiddleRight;
            // 
            // VALineSpaceEdit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.cmbSideNotationStyle);
            this.Controls.Add(this.numSideNotationFontSize);
            this.Controls.Add(this.cmbSideNotationFonts);
            this.Controls.Add(this.lblSideNotationFont);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.lblSideNotation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.numMaximumLineHeightPercentage);
            this.Controls.Add(this.numHorizontalDistance);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numVerticalDistance);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblLineSpace);
            this.Controls.Add(this.label9);
            this.Name = "VALineSpaceEdit";
            this.Size = new Size(289, 337);
            this.Load += new EventHandler(this.VALineSpaceEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numVerticalDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHorizontalDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaximumLineHeightPercentage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSideNotationFontSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
