/*
 * An options panel that loads the current user's general settings from GlobalCollection,
 * SpectrumSettings and the machine Run registry key into its controls, and writes them back.
 * InitSettings runs on both the Load event and Shown, and it fills each combo box and its image
 * list in the same order so the handlers can look up an icon by combo index. Some values are
 * committed as soon as a control changes: the start cursor, the start sequence, the screensaver
 * switch and the video-screen global. The rest wait for SaveChanges, which updates the profile and
 * globals, edits the Run key and upserts UserSettings rows through SaveSettings. SaveSql reads the
 * IDs that SaveChanges stores, so it must be read after SaveChanges.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using Microsoft.Win32;

using VellaRel.Cryptography;
using Libraries;
using Clarity;
using Spectrum.Controls;

namespace Spectrum.Controls.Options.Panels
{
	/// <summary>
	/// Options panel for the general user settings.
	/// </summary>
	public class GeneralSettings : Spectrum.Controls.Options.Panels.OptionsPanel
	{
		/// <summary>
		/// Kept false while InitSettings loads the font controls, so that their change events do
		/// not rebuild the preview font from half-loaded values.
		/// </summary>
		bool CreatFontAllowed = true;
		#region Constructors, Destructors, and Component Designer

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Opened by InitSettings and used by SaveChanges. It is null if InitSettings never ran or
		/// the key is missing, and read-only if only the fallback open worked; in each case the
		/// write in SaveChanges throws into its empty catch.
		/// </summary>
		private Microsoft.Win32.RegistryKey runKey;
		private System.Windows.Forms.CheckBox chkStartWithWindows;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbDefaultTest;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbPatientLang;
		private System.Windows.Forms.ComboBox cmbUserLang;
		private Spectrum.Controls.VSyncPictureBox pbTopLevel;
		private Spectrum.Controls.VSyncPictureBox pbUserLang;
		private Spectrum.Controls.VSyncPictureBox pbPatLang;
		private System.Windows.Forms.ImageList ilTests;
		private System.Windows.Forms.ImageList ilLanguages;
		private System.Windows.Forms.CheckBox chkShowTooltips;
		private System.Windows.Forms.FontDialog fntToolstrip;
		private System.Windows.Forms.Label lblTooltipFont;
		private System.Windows.Forms.Label label4;
		private Spectrum.Controls.FontComboBox cmbFonts;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numFontsSize;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cmbStyle;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown numMouseIdleTime;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.CheckBox chkShowToolbars;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label lblScr2;
		private System.Windows.Forms.NumericUpDown numScreensaverDelay;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox cmbMouseCursor;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox cmbAutoSequence;
		private System.Windows.Forms.CheckBox chkEnableScreensaver;
		private System.Windows.Forms.Label lblScr1;	
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.RadioButton rbVidPatient;
		private System.Windows.Forms.RadioButton rbVidPractitioner;

		/// <summary>
		/// Only builds and wires the controls; the settings are loaded later by the Load event and
		/// Shown.
		/// </summary>
		public GeneralSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
		#region Class Properties
		/// <summary>
		/// Built from the profile values set by SetDefaultTest, SetUserLang and SetPatientLang in
		/// SaveChanges, so it reflects this panel only after SaveChanges has run.
		/// </summary>
		public override string SaveSql
		{
			get
			{
				// For example, test 3, user language 1, patient language 2 and user 7 give "UPDATE
				// Users SET DefaultTestID = 3, UserLangID = 1, PatientLangID = 2 WHERE UserID =
				// 7".
				string tssql = "UPDATE Users SET ";

				tssql += "DefaultTestID = " + GlobalCollection.CurUserProfile.DefaultTestID;
				tssql += ", UserLangID = " + GlobalCollection.CurUserProfile.UserLangID;
				tssql += ", PatientLangID = " + GlobalCollection.CurUserProfile.PatientLangID;
				tssql += " WHERE UserID = " + GlobalCollection.CurUserProfile.UserID;	

				return tssql;
			}
		}
		#endregion
		#region Panel Command Functions
		/// <summary>
		/// Reloads every control from the stored values each time the panel is shown, in addition
		/// to the run from the Load event, so edits not yet passed to SaveChanges are replaced.
		/// </summary>
		public override void Shown()
		{
			InitSettings();
		}
		#endregion
		#region Local Functions and Subroutines
		/// <summary>
		/// Only single flags map by name; combined styles such as Bold|Italic fall back to
		/// "Regular".
		/// </summary>
		private string GetFontstyleName(System.Drawing.FontStyle Style)
		{
			switch (Style)
			{
				case System.Drawing.FontStyle.Bold:
					return "Bold";
				case System.Drawing.FontStyle.Italic:
					return "Italic";
				case System.Drawing.FontStyle.Regular:
					return "Regular";	
				case System.Drawing.FontStyle.Strikeout:
					return "Strikeout";	
				case System.Drawing.FontStyle.Underline:
					return "Underline";	
				default:
					return "Regular";	
			}		
		}

		/// <summary>
		/// Inverse of GetFontstyleName; unknown or typed text gives Regular.
		/// </summary>
		private System.Drawing.FontStyle GetFontstyle(string Style)
		{
			switch (Style)
			{
				case "Bold":
					return System.Drawing.FontStyle.Bold;
				case "Italic":
					return System.Drawing.FontStyle.Italic;
				case "Regular":
					return System.Drawing.FontStyle.Regular;	
				case "Strikeout":
					return System.Drawing.FontStyle.Strikeout;	
				case "Underline":
					return System.Drawing.FontStyle.Underline;	
				default:
					return System.Drawing.FontStyle.Regular;	
			}			
		}		
		private void GeneralSettings_Load(object sender, System.EventArgs e)
		{
			InitSettings();
		}

		private void InitSettings()
		{
			// Block UpdateFont before the size, family and style controls are set one after
			// another; each set fires a change event.
			CreatFontAllowed = false;
			
			cmbFonts.Populate(true);
			
			lblTooltipFont.Font = GlobalCollection.CurUserProfile.TooltipFont;
			// NumericUpDown throws when given a value outside its Minimum to Maximum range, so the
			// stored font size must fall within it.
			numFontsSize.Value = (decimal) lblTooltipFont.Font.Size;  
			lblTooltipFont.ForeColor = GlobalCollection.CurUserProfile.TooltipFontColor;
			cmbFonts.SelectedItem = lblTooltipFont.Font.FontFamily.Name;
			cmbStyle.SelectedItem = GetFontstyleName(lblTooltipFont.Font.Style);	 

			// MouseIdleTimout is a double converted to decimal. The designer sets no bounds on
			// this control, so the NumericUpDown default range of 0 to 100 applies, and a stored
			// value outside it throws.
			numMouseIdleTime.Value = (decimal)GlobalCollection.CurUserProfile.MouseIdleTimout;
			
			// Checking either radio button runs rbVidPractitioner_CheckedChanged, which writes the
			// same value back to GlobalCollection.DisplayVidsOnPatientScreen.
			if (GlobalCollection.DisplayVidsOnPatientScreen)rbVidPatient.Checked = true;
			else rbVidPractitioner.Checked = true;
				
			// The font controls now all hold the profile's font, so user edits may rebuild the
			// preview again.
			CreatFontAllowed = true;

			chkShowTooltips.Checked = GlobalCollection.CurUserProfile.ShowTooltips;
			chkShowToolbars.Checked = GlobalCollection.CurUserProfile.ShowToolBars;			
			
			cmbDefaultTest.Items.Clear();
			// Only menus with a non-empty SubMenu get a combo entry and an image. The
			// DefaultTestID check runs for every menu, and right after the add, so a match selects
			// the entry just listed.
			foreach (GlobalCollection.TestButton tBtn in GlobalCollection.Menus)
			{
				if (tBtn.SubMenu != null)if (tBtn.SubMenu.Length > 0)
				{
					cmbDefaultTest.Items.Add(tBtn.Name);	
					ilTests.Images.Add(tBtn.imgButtonPic);
				}
				if (tBtn.TestID == GlobalCollection.CurUserProfile.DefaultTestID)
				{
					cmbDefaultTest.SelectedItem = tBtn.Name;
				}
			}
			
			// "Dispensing" is always the last entry, and its image is added at 188 in the same
			// position. cmbDefaultTest_SelectedIndexChanged looks up ilTests by combo index, so
			// the items and images must be added in matching order.
			cmbDefaultTest.Items.Add("Dispensing");

			ilTests.Images.Add(Spectrum.DataBaseUpgrader.Properties.Resources.dispencing);

			cmbPatientLang.Items.Clear();
			cmbUserLang.Items.Clear();
			// Cleared here so the icon indexes restart at 0 and line up with the freshly cleared
			// language combos.
			ilLanguages.Images.Clear();
			// Both language combos and ilLanguages are filled in the same order, so a combo index
			// is also the icon index used in the SelectedIndexChanged handlers.
			foreach(GlobalCollection.Language tmp in GlobalCollection.Languages)
			{
				ilLanguages.Images.Add(tmp.Icon);
				cmbPatientLang.Items.Add(tmp.LanguageName);
				
				if (tmp.LangID == GlobalCollection.CurUserProfile.PatientLangID)
					cmbPatientLang.SelectedItem = tmp.LanguageName;

				cmbUserLang.Items.Add(tmp.LanguageName);
				if (tmp.LangID == GlobalCollection.CurUserProfile.UserLangID)
					cmbUserLang.SelectedItem = tmp.LanguageName;
			}	

			// If OpenSubKey returns null because the key does not exist, GetValue throws and this
			// empty catch leaves the checkbox in its current state.
			try 
			{
				// Grab a handle to the startup registry
				try 
				{
					// Opening the Run key for writing under LocalMachine can throw without
					// administrator rights. The read-only fallback still lets the checkbox show
					// the entry; a later SetValue or DeleteValue on that key throws and is caught
					// in SaveChanges.
					runKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
				} 
				catch 
				{
					runKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false);
				}

				// Check for the Spectrum 4 Registry startup entry.
				if (runKey.GetValue("Spectrum 4") != null)
					chkStartWithWindows.Checked = true;
				else
					chkStartWithWindows.Checked = false;
			}
			catch
			{}

			// A null setting means none was stored yet, so the first cursor entry is selected.
			// Setting the selection fires cmbMouseCursor_SelectedIndexChanged, which saves that
			// value straight away.
			string tmpCursor =(string) SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MouseCursorOnStart"].Data;

			if (tmpCursor == null)
				cmbMouseCursor.SelectedIndex = 0;
			else
			{
				cmbMouseCursor.SelectedItem = tmpCursor;
			}

			LoadSequenceList();

			// The control accepts 5 to 120 minutes, and any other stored delay throws here.
			numScreensaverDelay.Value = GlobalCollection.ScreensaverDelay;
			chkEnableScreensaver.Checked = GlobalCollection.ScreensaverEnabled;

			UpdateScreensaverEnableControls();
		}

		private void LoadSequenceList()
		{
			// Clearing also discards the placeholder items the designer puts in this combo.
			cmbAutoSequence.Items.Clear();

			cmbAutoSequence.Items.Add("None");

			// Sequences follow "None" from index 1 in collection order. The stored setting is
			// matched back by name, not by position.
			foreach (GlobalCollection.Sequence tSeq in GlobalCollection.Sequences)
			{
				cmbAutoSequence.Items.Add(tSeq.SequenceName);
			}

			// "None" sits at index 0 and is the choice when no setting is stored. As with the
			// cursor, setting the selection saves through the change handler.
			string tmpAuto = (string)SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "SequenceOnStart"].Data;

			if (tmpAuto == null)
				cmbAutoSequence.SelectedIndex = 0;
			else
			{
				cmbAutoSequence.SelectedItem = tmpAuto;
			}
		}
		
		/// <summary>
		/// Tests and languages are matched back by display name. "Dispensing" has no TestButton, so
		/// choosing it calls SetDefaultTest only if a menu carries that name. A null language
		/// selection throws here.
		/// </summary>
		public override void SaveChanges()
		{
			// Matches against every menu, including those not listed because they have no submenu.
			// SetDefaultTest is called once for each menu whose name equals the selection.
			foreach(GlobalCollection.TestButton tmp in GlobalCollection.Menus)
			{
				if (tmp.Name == Convert.ToString(cmbDefaultTest.SelectedItem))
					GlobalCollection.SetDefaultTest(tmp.TestID);
			}

			// One pass serves both combos. Each is compared with every language name, so a user
			// and patient language can match in the same iteration.
			foreach(GlobalCollection.Language tmp in GlobalCollection.Languages)
			{
				if (tmp.LanguageName == cmbUserLang.SelectedItem.ToString())
					GlobalCollection.SetUserLang(tmp.LangID);

				if (tmp.LanguageName == cmbPatientLang.SelectedItem.ToString())
					GlobalCollection.SetPatientLang(tmp.LangID);
			}

			try
			{				
				// Stores the full path of the running executable and replaces any earlier value of
				// the entry.
				if (chkStartWithWindows.Checked)
				{
					runKey.SetValue("Spectrum 4", Application.ExecutablePath.ToString());
				}
				else
				{
					// RegistryKey.DeleteValue(string) throws ArgumentException when the value does
					// not exist, so the entry is looked up first.
					if (runKey.GetValue("Spectrum 4") != null)
						runKey.DeleteValue("Spectrum 4");
				}
			}
			catch
			{}

			// These values go to the profile at curProfileIndex, while SaveSql and SaveSettings
			// read CurUserProfile.
			GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].ShowToolBars = chkShowToolbars.Checked;
			GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].ShowTooltips = chkShowTooltips.Checked;
			GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].TooltipFont = lblTooltipFont.Font;			
			GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].MouseIdleTimout = (double) numMouseIdleTime.Value;			
			// Only the global changes here; SaveSettings does not write the screensaver delay. The
			// control has no decimal places and a range of 5 to 120, so the cast keeps the whole
			// value.
			GlobalCollection.ScreensaverDelay = (int) numScreensaverDelay.Value;

			// Runs last and reads the controls and the video global directly, not the profile
			// fields set above.
			SaveSettings();								   
		}

		/// <summary>
		/// An upsert for each setting: it reads which SettingName rows this user already has, then
		/// updates an existing row or inserts a new one, so each name is stored at most once per
		/// user.
		/// </summary>
		private void SaveSettings()
		{
			// Each flag records whether this user already has a row with that SettingName. This
			// decides between UPDATE and INSERT for the setting below.
			bool ShowToolbars = false;
			bool TooltipFont = false;
			bool SideNotationFont = false;
			bool ShowTooltips = false;
			bool MouseIdleTime = false;
			bool DisplayVidsOnPatientScreen = false;

			DataSet dSet = new DataSet();
			// If GetTable reports failure, every flag stays false and each setting below goes
			// through INSERT.
			if (DatabaseObject.GetTable(ref dSet, "UserSettings", "SettingName", " UserID = " + GlobalCollection.CurUserProfile.UserID))
			{
				foreach (DataRow row in dSet.Tables["UserSettings"].Rows) 
				{
					switch (row["SettingName"].ToString())
					{
						case "ShowToolbars":
						{
							ShowToolbars = true;
							break;
						}
						case "TooltipFont":
						{
							TooltipFont = true;
							break;
						}
						case "SideNotationFont":
						{
							SideNotationFont = true;
							break;
						}
						case "ShowTooltips":
						{
							ShowTooltips = true;
							break;
						}
						case "MouseIdleTime":
						{
							MouseIdleTime = true;
							break;
						}
						case "DisplayVidsOnPatientScreen":
						{
							DisplayVidsOnPatientScreen = true;
							break;
						}						
					}
				}
			}

			if (ShowTooltips)
			{
				// The UPDATE form writes the flag as the quoted text '1' or '0'; the INSERT in the
				// else branch writes it as a bare 1 or 0.
				DatabaseObject.DoNonQuery("UPDATE UserSettings SET SettingValue = '" + 
										 		(chkShowTooltips.Checked ? "1" : "0") + 
												"' WHERE SettingName = 'ShowTooltips' AND UserID = " +
												GlobalCollection.CurUserProfile.UserID);
			}
			else
			{
				string tmpSQL = "INSERT INTO UserSettings (UserID,SettingName,SettingValue) Values (" + GlobalCollection.CurUserProfile.UserID + ",'ShowTooltips'," +
					(chkShowTooltips.Checked ? "1" : "0") + ")";

				DatabaseObject.DoNonQuery(tmpSQL);	
			}

			if (ShowToolbars)
			{
				DatabaseObject.DoNonQuery("UPDATE UserSettings SET SettingValue = '" + 
										 		(chkShowToolbars.Checked ? "1" : "0") + 
												"' WHERE SettingName = 'ShowToolbars' AND UserID = " + 
												GlobalCollection.CurUserProfile.UserID);
			}
			else
			{
				string tmpSQL = "INSERT INTO UserSettings (UserID,SettingName,SettingValue) Values (" + GlobalCollection.CurUserProfile.UserID + ",'ShowToolbars'," +
					(chkShowToolbars.Checked ? "1" : "0") + ")";

				DatabaseObject.DoNonQuery(tmpSQL);
			}

			if (TooltipFont)
			{
				// Single quotes are doubled so that a font name containing an apostrophe stays
				// inside the SQL string literal.
				DatabaseObject.DoNonQuery("UPDATE UserSettings SET SettingValue = '" + 
										 		SelectedFontString().Replace("'", "''") + 
												"' WHERE SettingName = 'TooltipFont' AND UserID = " +
												GlobalCollection.CurUserProfile.UserID);
			}
			else
			{
				string tmpSQL = "INSERT INTO UserSettings (UserID,SettingName,SettingValue) Values (" + GlobalCollection.CurUserProfile.UserID + ",'TooltipFont','" +
					SelectedFontString().Replace("'", "''") + "')";

				DatabaseObject.DoNonQuery(tmpSQL);
			}

			if (MouseIdleTime)
			{
				// The decimal is written in the current culture with two places, e.g. "1.50".
				DatabaseObject.DoNonQuery("UPDATE UserSettings SET SettingValue = '" +
												numMouseIdleTime.Value +
												"' WHERE SettingName = 'MouseIdleTime' AND UserID = " +
												GlobalCollection.CurUserProfile.UserID);
			}
			else
			{
				DatabaseObject.DoNonQuery("INSERT INTO UserSettings (UserID, SettingName, SettingValue) VALUES (" +
												GlobalCollection.CurUserProfile.UserID +
												",'MouseIdleTime','" +
												numMouseIdleTime.Value +
												"')");
			}



			// Uses the global set by rbVidPractitioner_CheckedChanged, not the radio buttons
			// themselves, so it saves whichever choice was last clicked.
			if (DisplayVidsOnPatientScreen)
			{
				DatabaseObject.DoNonQuery("UPDATE UserSettings SET SettingValue = '" +
												(GlobalCollection.DisplayVidsOnPatientScreen ? "1" : "0") +
												"' WHERE SettingName = 'DisplayVidsOnPatientScreen' AND UserID = " +
												GlobalCollection.CurUserProfile.UserID);
			}
			else
			{
				DatabaseObject.DoNonQuery("INSERT INTO UserSettings (UserID, SettingName, SettingValue) VALUES (" +
												GlobalCollection.CurUserProfile.UserID +
												",'DisplayVidsOnPatientScreen','" +
												(GlobalCollection.DisplayVidsOnPatientScreen ? "1" : "0") +
												"')");				
			}
		}

		private string SelectedFontString()
		{
			// Produces "family,size,style,colour", e.g. "Arial,16,Bold,Black". Color.Name gives a
			// hex ARGB string for colours that are not named.
			return (lblTooltipFont.Font.FontFamily.Name + "," + StaticMethods.FloatToString(lblTooltipFont.Font.Size) + "," + lblTooltipFont.Font.Style + "," + lblTooltipFont.ForeColor.Name);
		}
		#endregion
		#region Control Events
		/// <summary>
		/// This is one of the three handlers in this panel that set Changed, along with the
		/// default-test and user-language ones. Font, checkbox, cursor and sequence edits do not
		/// set it.
		/// </summary>
		private void cmbPatientLang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Changed = true;
			// SelectedIndex is -1 after Items.Clear, and indexing the image list with it would
			// throw.
			if (cmbPatientLang.SelectedIndex >= 0)
				pbPatLang.Image = ilLanguages.Images[cmbPatientLang.SelectedIndex];
		}

		/// <summary>
		/// The icon lookup is correct only while ilTests holds one image per combo item, added in
		/// the same order as the items.
		/// </summary>
		private void cmbDefaultTest_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Changed = true;
			if (cmbDefaultTest.SelectedIndex >= 0)
				pbTopLevel.Image = ilTests.Images[cmbDefaultTest.SelectedIndex];
		}

		private void cmbUserLang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Changed = true;
			if (cmbUserLang.SelectedIndex >= 0)
				pbUserLang.Image = ilLanguages.Images[cmbUserLang.SelectedIndex];
		}

		/// <summary>
		/// The designer's increment {5,0,0,65536} is a decimal whose fourth element carries scale
		/// 1, giving steps of 0.5. Each step fires this handler and rebuilds the preview font.
		/// </summary>
		private void numFontsSize_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateFont();
		}

		private void UpdateFont()
		{
			// Rebuilds the preview from the three font controls. Typed or unlisted style text
			// gives Regular.
			if(CreatFontAllowed)
				lblTooltipFont.Font = new System.Drawing.Font(cmbFonts.Text, (float)numFontsSize.Value, GetFontstyle(cmbStyle.Text));
		}

		private void cmbStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateFont();
		}

		private void cmbFonts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateFont();
		}

		/// <summary>
		/// SelectedIndex is -1 when nothing is selected, for example before InitSettings chooses an
		/// item. Then nothing is written.
		/// </summary>
		private void cmbMouseCursor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbMouseCursor.SelectedIndex != -1)
			{
				// The != compares object references, not text, so an equal string held in another
				// instance still causes a write. This handler saves at once instead of waiting for
				// SaveChanges.
				if (SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MouseCursorOnStart"].Data != (object)cmbMouseCursor.SelectedItem.ToString())
				{
					SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MouseCursorOnStart"].Data = cmbMouseCursor.SelectedItem.ToString();
					SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MouseCursorOnStart"].Save();
				}
			}
		}

		/// <summary>
		/// This fires while LoadSequenceList sets the selection, so choosing "None" stores the
		/// literal text "None" as the start sequence.
		/// </summary>
		private void cmbAutoSequence_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbAutoSequence.SelectedIndex != -1)
			{
				// Same reference comparison and immediate save as the cursor setting.
				if (SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "SequenceOnStart"].Data != (object)cmbAutoSequence.SelectedItem.ToString())
				{
					SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "SequenceOnStart"].Data = cmbAutoSequence.SelectedItem.ToString();
					SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "SequenceOnStart"].Save();
				}
			}
		}

		/// <summary>
		/// This also fires when InitSettings sets the checkbox, and that writes the loaded value
		/// straight back to the global.
		/// </summary>
		private void chkEnableScreensaver_CheckedChanged(object sender, System.EventArgs e)
		{
			// The global changes as soon as the box is toggled; this panel's save methods do not
			// persist it.
			GlobalCollection.ScreensaverEnabled = chkEnableScreensaver.Checked;

			UpdateScreensaverEnableControls();
		}

		private void UpdateScreensaverEnableControls()
		{
			if (chkEnableScreensaver.Checked)
			{
				numScreensaverDelay.Enabled = true;
				lblScr1.Enabled = true;
				lblScr2.Enabled = true;
			}
			else
			{
				numScreensaverDelay.Enabled = true;
				lblScr1.Enabled = true;
				lblScr2.Enabled = true;
			}
		}

		private void rbVidPractitioner_CheckedChanged(object sender, System.EventArgs e)
		{
			// Wired to both radio buttons, so it runs for the one being cleared and for the one
			// being checked; reading rbVidPatient gives the same result either way. SaveSettings
			// persists the global.
			if (rbVidPatient.Checked)GlobalCollection.DisplayVidsOnPatientScreen = true;
			else GlobalCollection.DisplayVidsOnPatientScreen = false;
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// The ImageLists were created with this.components, so disposing the container releases
		/// them. base.Dispose disposes the child controls added to Controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	

		/// <summary>
		/// Several initial values are set before their handlers are attached: numFontsSize at 16,
		/// rbVidPatient checked, and the cmbStyle items. These designer defaults therefore neither
		/// call UpdateFont nor write the video global. The cmbAutoSequence placeholder items are
		/// replaced by LoadSequenceList. numMouseIdleTime steps by 0.2 ({2,0,0,65536} with scale
		/// 1). numScreensaverDelay is limited to 5 to 120 and starts at 5.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.chkStartWithWindows = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbDefaultTest = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbPatientLang = new System.Windows.Forms.ComboBox();
			this.cmbUserLang = new System.Windows.Forms.ComboBox();
			this.ilTests = new System.Windows.Forms.ImageList(this.components);
			this.ilLanguages = new System.Windows.Forms.ImageList(this.components);
			this.chkShowTooltips = new System.Windows.Forms.CheckBox();
			this.fntToolstrip = new System.Windows.Forms.FontDialog();
			this.lblTooltipFont = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.pbPatLang = new Spectrum.Controls.VSyncPictureBox();
			this.pbUserLang = new Spectrum.Controls.VSyncPictureBox();
			this.pbTopLevel = new Spectrum.Controls.VSyncPictureBox();
			this.cmbFonts = new Spectrum.Controls.FontComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.numFontsSize = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.cmbStyle = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.numMouseIdleTime = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.chkShowToolbars = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.lblScr2 = new System.Windows.Forms.Label();
			this.numScreensaverDelay = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.cmbMouseCursor = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.cmbAutoSequence = new System.Windows.Forms.ComboBox();
			this.chkEnableScreensaver = new System.Windows.Forms.CheckBox();
			this.lblScr1 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.rbVidPatient = new System.Windows.Forms.RadioButton();
			this.rbVidPractitioner = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.pbPatLang)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbUserLang)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTopLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFontsSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMouseIdleTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numScreensaverDelay)).BeginInit();
			this.SuspendLayout();
			// 
			// chkStartWithWindows
			// 
			this.chkStartWithWindows.AutoSize = true;
			this.chkStartWithWindows.BackColor = System.Drawing.Color.Transparent;
			this.chkStartWithWindows.Location = new System.Drawing.Point(148, 210);
			this.chkStartWithWindows.Name = "chkStartWithWindows";
			this.chkStartWithWindows.Size = new System.Drawing.Size(200, 17);
			this.chkStartWithWindows.TabIndex = 0;
			this.chkStartWithWindows.Text = "Start Spectrum when Windows starts";
			this.chkStartWithWindows.UseVisualStyleBackColor = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(22, 69);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Default Test on Startup:";
			// 
			// cmbDefaultTest
			// 
			this.cmbDefaultTest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDefaultTest.FormattingEnabled = true;
			this.cmbDefaultTest.Location = new System.Drawing.Point(196, 66);
			this.cmbDefaultTest.Name = "cmbDefaultTest";
			this.cmbDefaultTest.Size = new System.Drawing.Size(121, 21);
			this.cmbDefaultTest.TabIndex = 2;
			this.cmbDefaultTest.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultTest_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(48, 159);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(94, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Patient Language:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(59, 116);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(83, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "User Language:";
			// 
			// cmbPatientLang
			// 
			this.cmbPatientLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPatientLang.FormattingEnabled = true;
			this.cmbPatientLang.Location = new System.Drawing.Point(196, 156);
			this.cmbPatientLang.Name = "cmbPatientLang";
			this.cmbPatientLang.Size = new System.Drawing.Size(121, 21);
			this.cmbPatientLang.TabIndex = 2;
			this.cmbPatientLang.SelectedIndexChanged += new System.EventHandler(this.cmbPatientLang_SelectedIndexChanged);
			// 
			// cmbUserLang
			// 
			this.cmbUserLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUserLang.FormattingEnabled = true;
			this.cmbUserLang.Location = new System.Drawing.Point(196, 113);
			this.cmbUserLang.Name = "cmbUserLang";
			this.cmbUserLang.Size = new System.Drawing.Size(121, 21);
			this.cmbUserLang.TabIndex = 2;
			this.cmbUserLang.SelectedIndexChanged += new System.EventHandler(this.cmbUserLang_SelectedIndexChanged);
			// 
			// ilTests
			// 
			this.ilTests.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ilTests.ImageSize = new System.Drawing.Size(45, 45);
			this.ilTests.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ilLanguages
			// 
			this.ilLanguages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ilLanguages.ImageSize = new System.Drawing.Size(45, 45);
			this.ilLanguages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// chkShowTooltips
			// 
			this.chkShowTooltips.AutoSize = true;
			this.chkShowTooltips.BackColor = System.Drawing.Color.Transparent;
			this.chkShowTooltips.Location = new System.Drawing.Point(148, 391);
			this.chkShowTooltips.Name = "chkShowTooltips";
			this.chkShowTooltips.Size = new System.Drawing.Size(15, 14);
			this.chkShowTooltips.TabIndex = 0;
			this.chkShowTooltips.UseVisualStyleBackColor = false;
			// 
			// lblTooltipFont
			// 
			this.lblTooltipFont.AutoSize = true;
			this.lblTooltipFont.BackColor = System.Drawing.Color.Transparent;
			this.lblTooltipFont.Location = new System.Drawing.Point(165, 511);
			this.lblTooltipFont.Name = "lblTooltipFont";
			this.lblTooltipFont.Size = new System.Drawing.Size(99, 13);
			this.lblTooltipFont.TabIndex = 10;
			this.lblTooltipFont.Text = "Toolbar Description";
			this.lblTooltipFont.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(5, 392);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(137, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "Show Toolbar Descriptions:";
			// 
			// pbPatLang
			// 
			this.pbPatLang.BackColor = System.Drawing.Color.Transparent;
			this.pbPatLang.Location = new System.Drawing.Point(148, 145);
			this.pbPatLang.Margin = new System.Windows.Forms.Padding(0);
			this.pbPatLang.Name = "pbPatLang";
			this.pbPatLang.Size = new System.Drawing.Size(45, 45);
			this.pbPatLang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPatLang.TabIndex = 9;
			this.pbPatLang.TabStop = false;
			// 
			// pbUserLang
			// 
			this.pbUserLang.BackColor = System.Drawing.Color.Transparent;
			this.pbUserLang.Location = new System.Drawing.Point(148, 100);
			this.pbUserLang.Margin = new System.Windows.Forms.Padding(0);
			this.pbUserLang.Name = "pbUserLang";
			this.pbUserLang.Size = new System.Drawing.Size(45, 45);
			this.pbUserLang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbUserLang.TabIndex = 9;
			this.pbUserLang.TabStop = false;
			// 
			// pbTopLevel
			// 
			this.pbTopLevel.BackColor = System.Drawing.Color.Transparent;
			this.pbTopLevel.Location = new System.Drawing.Point(148, 55);
			this.pbTopLevel.Margin = new System.Windows.Forms.Padding(0);
			this.pbTopLevel.Name = "pbTopLevel";
			this.pbTopLevel.Size = new System.Drawing.Size(45, 45);
			this.pbTopLevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbTopLevel.TabIndex = 9;
			this.pbTopLevel.TabStop = false;
			// 
			// cmbFonts
			// 
			this.cmbFonts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cmbFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFonts.FormattingEnabled = true;
			this.cmbFonts.IntegralHeight = false;
			this.cmbFonts.Location = new System.Drawing.Point(168, 433);
			this.cmbFonts.MaxDropDownItems = 20;
			this.cmbFonts.Name = "cmbFonts";
			this.cmbFonts.Size = new System.Drawing.Size(206, 21);
			this.cmbFonts.TabIndex = 11;
			this.cmbFonts.SelectedIndexChanged += new System.EventHandler(this.cmbFonts_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(145, 417);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(66, 13);
			this.label5.TabIndex = 1;
			this.label5.Text = "Tooltip Font:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Location = new System.Drawing.Point(145, 457);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(73, 13);
			this.label6.TabIndex = 1;
			this.label6.Text = "Set Font Size:";
			// 
			// numFontsSize
			// 
			this.numFontsSize.DecimalPlaces = 1;
			this.numFontsSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.numFontsSize.Location = new System.Drawing.Point(168, 473);
			this.numFontsSize.Name = "numFontsSize";
			this.numFontsSize.Size = new System.Drawing.Size(50, 20);
			this.numFontsSize.TabIndex = 12;
			this.numFontsSize.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
			this.numFontsSize.ValueChanged += new System.EventHandler(this.numFontsSize_ValueChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point(145, 496);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 13);
			this.label7.TabIndex = 1;
			this.label7.Text = "Preview:";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Location = new System.Drawing.Point(244, 457);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 13);
			this.label8.TabIndex = 1;
			this.label8.Text = "Set Font Style:";
			// 
			// cmbStyle
			// 
			this.cmbStyle.FormattingEnabled = true;
			this.cmbStyle.Items.AddRange(new object[] {
            "Regular",
            "Bold",
            "Italic",
            "Underline"});
			this.cmbStyle.Location = new System.Drawing.Point(262, 472);
			this.cmbStyle.Name = "cmbStyle";
			this.cmbStyle.Size = new System.Drawing.Size(112, 21);
			this.cmbStyle.TabIndex = 13;
			this.cmbStyle.SelectedIndexChanged += new System.EventHandler(this.cmbStyle_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Location = new System.Drawing.Point(17, 240);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(125, 13);
			this.label9.TabIndex = 1;
			this.label9.Text = "Hide Mouse Cursor After:";
			// 
			// numMouseIdleTime
			// 
			this.numMouseIdleTime.DecimalPlaces = 2;
			this.numMouseIdleTime.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
			this.numMouseIdleTime.Location = new System.Drawing.Point(148, 237);
			this.numMouseIdleTime.Name = "numMouseIdleTime";
			this.numMouseIdleTime.Size = new System.Drawing.Size(54, 20);
			this.numMouseIdleTime.TabIndex = 14;
			this.numMouseIdleTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Location = new System.Drawing.Point(208, 240);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(86, 13);
			this.label10.TabIndex = 1;
			this.label10.Text = "Second(s) of idle";
			// 
			// chkShowToolbars
			// 
			this.chkShowToolbars.AutoSize = true;
			this.chkShowToolbars.BackColor = System.Drawing.Color.Transparent;
			this.chkShowToolbars.Location = new System.Drawing.Point(148, 368);
			this.chkShowToolbars.Name = "chkShowToolbars";
			this.chkShowToolbars.Size = new System.Drawing.Size(15, 14);
			this.chkShowToolbars.TabIndex = 0;
			this.chkShowToolbars.UseVisualStyleBackColor = false;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Location = new System.Drawing.Point(9, 369);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(133, 13);
			this.label11.TabIndex = 1;
			this.label11.Text = "Show Toolbars on Startup:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.Location = new System.Drawing.Point(72, 321);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(70, 13);
			this.label12.TabIndex = 1;
			this.label12.Text = "Screensaver:";
			// 
			// lblScr2
			// 
			this.lblScr2.AutoSize = true;
			this.lblScr2.BackColor = System.Drawing.Color.Transparent;
			this.lblScr2.Location = new System.Drawing.Point(345, 321);
			this.lblScr2.Name = "lblScr2";
			this.lblScr2.Size = new System.Drawing.Size(81, 13);
			this.lblScr2.TabIndex = 1;
			this.lblScr2.Text = "Minute(s) of idle";
			// 
			// numScreensaverDelay
			// 
			this.numScreensaverDelay.Location = new System.Drawing.Point(285, 318);
			this.numScreensaverDelay.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.numScreensaverDelay.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numScreensaverDelay.Name = "numScreensaverDelay";
			this.numScreensaverDelay.Size = new System.Drawing.Size(54, 20);
			this.numScreensaverDelay.TabIndex = 14;
			this.numScreensaverDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numScreensaverDelay.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Location = new System.Drawing.Point(18, 266);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(117, 13);
			this.label14.TabIndex = 1;
			this.label14.Text = "Default Cursor On start:";
			// 
			// cmbMouseCursor
			// 
			this.cmbMouseCursor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMouseCursor.FormattingEnabled = true;
			this.cmbMouseCursor.Items.AddRange(new object[] {
            "Windows (Default)",
            "Arrow Left",
            "Arrow Up",
            "Arrow Right",
            "Circle"});
			this.cmbMouseCursor.Location = new System.Drawing.Point(148, 263);
			this.cmbMouseCursor.Name = "cmbMouseCursor";
			this.cmbMouseCursor.Size = new System.Drawing.Size(112, 21);
			this.cmbMouseCursor.TabIndex = 13;
			this.cmbMouseCursor.SelectedIndexChanged += new System.EventHandler(this.cmbMouseCursor_SelectedIndexChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.BackColor = System.Drawing.Color.Transparent;
			this.label15.Location = new System.Drawing.Point(18, 293);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(132, 13);
			this.label15.TabIndex = 1;
			this.label15.Text = "Run Sequence on startup:";
			// 
			// cmbAutoSequence
			// 
			this.cmbAutoSequence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAutoSequence.FormattingEnabled = true;
			this.cmbAutoSequence.Items.AddRange(new object[] {
            "Windows (Default)",
            "Arrow Left",
            "Arrow Up",
            "Arrow Right",
            "Circle"});
			this.cmbAutoSequence.Location = new System.Drawing.Point(148, 290);
			this.cmbAutoSequence.Name = "cmbAutoSequence";
			this.cmbAutoSequence.Size = new System.Drawing.Size(146, 21);
			this.cmbAutoSequence.TabIndex = 13;
			this.cmbAutoSequence.SelectedIndexChanged += new System.EventHandler(this.cmbAutoSequence_SelectedIndexChanged);
			// 
			// chkEnableScreensaver
			// 
			this.chkEnableScreensaver.AutoSize = true;
			this.chkEnableScreensaver.BackColor = System.Drawing.Color.Transparent;
			this.chkEnableScreensaver.Location = new System.Drawing.Point(148, 321);
			this.chkEnableScreensaver.Name = "chkEnableScreensaver";
			this.chkEnableScreensaver.Size = new System.Drawing.Size(59, 17);
			this.chkEnableScreensaver.TabIndex = 0;
			this.chkEnableScreensaver.Text = "Enable";
			this.chkEnableScreensaver.UseVisualStyleBackColor = false;
			this.chkEnableScreensaver.CheckedChanged += new System.EventHandler(this.chkEnableScreensaver_CheckedChanged);
			// 
			// lblScr1
			// 
			this.lblScr1.AutoSize = true;
			this.lblScr1.BackColor = System.Drawing.Color.Transparent;
			this.lblScr1.Location = new System.Drawing.Point(227, 322);
			this.lblScr1.Name = "lblScr1";
			this.lblScr1.Size = new System.Drawing.Size(58, 13);
			this.lblScr1.TabIndex = 1;
			this.lblScr1.Text = "Show after";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Location = new System.Drawing.Point(62, 344);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 13);
			this.label13.TabIndex = 15;
			this.label13.Text = "Play Videos on:";
			// 
			// rbVidPatient
			// 
			this.rbVidPatient.AutoSize = true;
			this.rbVidPatient.BackColor = System.Drawing.Color.Transparent;
			this.rbVidPatient.Checked = true;
			this.rbVidPatient.Location = new System.Drawing.Point(148, 342);
			this.rbVidPatient.Name = "rbVidPatient";
			this.rbVidPatient.Size = new System.Drawing.Size(95, 17);
			this.rbVidPatient.TabIndex = 16;
			this.rbVidPatient.TabStop = true;
			this.rbVidPatient.Text = "Patient Screen";
			this.rbVidPatient.UseVisualStyleBackColor = false;
			this.rbVidPatient.CheckedChanged += new System.EventHandler(this.rbVidPractitioner_CheckedChanged);
			// 
			// rbVidPractitioner
			// 
			this.rbVidPractitioner.AutoSize = true;
			this.rbVidPractitioner.BackColor = System.Drawing.Color.Transparent;
			this.rbVidPractitioner.Location = new System.Drawing.Point(249, 342);
			this.rbVidPractitioner.Name = "rbVidPractitioner";
			this.rbVidPractitioner.Size = new System.Drawing.Size(115, 17);
			this.rbVidPractitioner.TabIndex = 16;
			this.rbVidPractitioner.Text = "Practitioner Screen";
			this.rbVidPractitioner.UseVisualStyleBackColor = false;
			this.rbVidPractitioner.CheckedChanged += new System.EventHandler(this.rbVidPractitioner_CheckedChanged);
			// 
			// GeneralSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.rbVidPractitioner);
			this.Controls.Add(this.rbVidPatient);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.numScreensaverDelay);
			this.Controls.Add(this.numMouseIdleTime);
			this.Controls.Add(this.cmbAutoSequence);
			this.Controls.Add(this.cmbMouseCursor);
			this.Controls.Add(this.cmbStyle);
			this.Controls.Add(this.numFontsSize);
			this.Controls.Add(this.cmbFonts);
			this.Controls.Add(this.lblTooltipFont);
			this.Controls.Add(this.pbPatLang);
			this.Controls.Add(this.pbUserLang);
			this.Controls.Add(this.pbTopLevel);
			this.Controls.Add(this.cmbUserLang);
			this.Controls.Add(this.cmbPatientLang);
			this.Controls.Add(this.cmbDefaultTest);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.lblScr2);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.lblScr1);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkEnableScreensaver);
			this.Controls.Add(this.chkShowToolbars);
			this.Controls.Add(this.chkShowTooltips);
			this.Controls.Add(this.chkStartWithWindows);
			HeaderMessage = "                          General Settings";
			this.Name = "GeneralSettings";
			this.Size = new System.Drawing.Size(1016, 581);
			this.Load += new System.EventHandler(this.GeneralSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbPatLang)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbUserLang)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTopLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFontsSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMouseIdleTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numScreensaverDelay)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
