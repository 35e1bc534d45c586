using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Libraries;
using Spectrum;
using Spectrum.Controls;
using Spectrum.Controls.Options.Panels;
using StandIns;
using Xunit;

namespace Tests
{
    // The Options dialog's panels and the debug options, each driven through its own handlers on a
    // copy of the built Spectrum.dat, behind the licence check (which runs only in the shown window).
    [Collection("Spectrum.dat")]
    public class OptionsTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");

        public OptionsTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
            Load();
        }

        public void Dispose()
        {
            DatabaseObject.Close();
            // A new cache: the settings a test changed are not handed to the next test class.
            SpectrumSettings.Settings = new SettingsCollection();
            File.Delete(path);
        }

        // What a restart reads: the settings, then DataLoader.LoadData's loads, for user 1.
        static void Load()
        {
            SpectrumSettings.Settings.LoadSettings();
            StartTests.LoadData();
        }

        static T F<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                        return m.Invoke(o, args);
            throw new MissingMethodException(name);
        }

        static object Click(object o, string handler)
        {
            return Call(o, handler, o, EventArgs.Empty);
        }

        static GlobalCollection.TestButton Menu(string name)
        {
            return Array.Find(GlobalCollection.Menus, t => t.Name == name);
        }

        static string Setting(string user, string name)
        {
            return (string)DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE UserID = @p0 AND SettingName = @p1", user, name);
        }

        static void ClickMenu(object dlg, string menu, string text)
        {
            VistaMenuControl vmc = F<VistaMenuControl>(dlg, menu);
            for (int i = 0; i < vmc.Items.Count; i++)
                if (vmc.Items[i].Text == text)
                {
                    Call(dlg, menu + "_VistaMenuItemClick", new VistaMenuControl.VistaMenuItemClickArgs(vmc.Items[i]));
                    return;
                }
            throw new ArgumentException(text);
        }

        [Fact]
        public void DialogSwitchesPanelsAndItsSaveStoresTheAnaglyphColoursOfTheProfile()
        {
            frmSpectrum main = new frmSpectrum();
            dlgOptions dlg = main.OptionsDialog;
            dlg.Owner = main;
            Control container = F<Control>(dlg, "vmcContainer");
            VistaMenuControl save = F<VistaMenuControl>(dlg, "vmcSave");

            ClickMenu(dlg, "vmcSideList", "Version Info");
            Assert.IsType<VersionPanel>(container.Controls[0]);
            Assert.Equal("Refresh Licence", save.Items[0].Text);
            ClickMenu(dlg, "vmcSideList", "Anaglyph Calibration");
            Assert.Equal("Save", save.Items[0].Text);
            AnaglyphCalibration panel = Assert.IsType<AnaglyphCalibration>(container.Controls[0]);

            F<ZetaColorEditor.Runtime.InternalControls.CustomColorEditorUserControl>(panel, "ColorControl").DarkRed = Color.FromArgb(120, 10, 20);
            panel.Changed = true;
            ClickMenu(dlg, "vmcSave", "Save");
            Assert.Equal(DialogResult.Cancel, dlg.DialogResult);
            Assert.Equal(Color.FromArgb(120, 10, 20).ToArgb(), GlobalCollection.CurUserProfile.DarkRed.ToArgb());

            Load();
            Assert.Equal(Color.FromArgb(120, 10, 20).ToArgb(), GlobalCollection.CurUserProfile.DarkRed.ToArgb());
            main.Dispose();
        }

        [Fact]
        public void GeneralSettingsAreStoredAndReadAtTheNextStart()
        {
            GeneralSettings panel = new GeneralSettings();
            panel.Shown();
            F<NumericUpDown>(panel, "numMouseIdleTime").Value = 2.5m;
            F<CheckBox>(panel, "chkShowToolbars").Checked = false;
            F<ComboBox>(panel, "cmbMouseCursor").SelectedIndex = 1;
            F<ComboBox>(panel, "cmbAutoSequence").SelectedIndex = 1;
            F<ComboBox>(panel, "cmbDefaultTest").SelectedItem = "Images";
            panel.Save();

            Load();
            Assert.Equal(2.5, GlobalCollection.CurUserProfile.MouseIdleTimout);
            Assert.False(GlobalCollection.CurUserProfile.ShowToolBars);
            Assert.Equal("Images", GlobalCollection.Menus[GlobalCollection.DefaultTestIndex].Name);
            Assert.Equal(GlobalCollection.Sequences[0].SequenceName, Setting("1", "SequenceOnStart"));
            Assert.NotNull(Setting("1", "MouseCursorOnStart"));
        }

        [Fact]
        public void RemoteUserButtonKeepsItsTestAndTheInfoToggleIsStored()
        {
            RemotePanel panel = new RemotePanel();
            Click(panel, "RemotePanel_Load");
            // Binocular's first test, Aneisokonia, has no third level: the button keeps it at the
            // second.
            F<ComboBox>(panel, "cmbTopLevel").SelectedItem = "Binocular";
            Click(panel, "button2_Click");
            F<CheckBox>(panel, "chkButtonInfo").Checked = false;

            Load();
            Assert.False(GlobalCollection.CurUserProfile.ShowRemoteInfo);
            GlobalCollection.SequenceItem item = new GlobalCollection.SequenceItem(Setting("1", "RemoteUserButton2"));
            Assert.Equal("Aneisokonia", GlobalCollection.GetTest(item.TestTable, item.TestID).Name);
            RemotePanel again = new RemotePanel();
            Click(again, "RemotePanel_Load");
            Click(again, "btnLoad2_Click");
            Assert.Equal("Binocular", F<ComboBox>(again, "cmbTopLevel").SelectedItem);
            Assert.Equal("Aneisokonia", F<ComboBox>(again, "cmbSecondLevel").SelectedItem);
        }

        [Fact]
        public void TestDefaultSetByRightClickIsStoredAppliedAndReset()
        {
            TestDefaults panel = new TestDefaults();
            Click(panel, "TestDefaults_Load");
            // Binocular's default test, Aneisokonia, has no third level.
            GlobalCollection.TestButton binocular = Menu("Binocular");
            Call(panel, "ButtonClicked", binocular);
            GlobalCollection.TestButton last = binocular.SubMenu[binocular.SubMenu.Length - 1];
            Call(panel, "btnTest_MouseDown", last.btnTest, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            panel.Save();

            Assert.Equal(last.TestID, Convert.ToInt32(DatabaseObject.GetValue("SELECT TestDefaultChildID FROM TestDefaults WHERE UserID = 1 AND TestID = @p0 AND TestTable = 'TopLevelMenu'", binocular.TestID)));
            Load();
            Assert.True(Menu("Binocular").SubMenu[binocular.SubMenu.Length - 1].isDefault);
            Click(new TestDefaults(), "btnReset_Click");
            Assert.Equal(0, Convert.ToInt32(DatabaseObject.GetValue("SELECT COUNT(*) FROM TestDefaults WHERE UserID = 1")));
        }

        [Fact]
        public void VADefaultsRowsAreWrittenForAUserThatHasNone()
        {
            DatabaseObject.DoNonQuery("DELETE FROM VADefaults WHERE UserID = 1");
            TestDefaults panel = new TestDefaults();
            Click(panel, "TestDefaults_Load");
            // The E's button chosen as the first chart's optotype, as the panel stores it.
            ArrayList settings = F<ArrayList>(panel, "VASettings");
            GlobalCollection.VASetting first = (GlobalCollection.VASetting)settings[0];
            first.DefaultOptoType = "E's";
            settings[0] = first;
            panel.Changed = true;
            panel.Save();

            Assert.Equal(GlobalCollection.CurUserProfile.VASettings.Count, Convert.ToInt32(DatabaseObject.GetValue("SELECT COUNT(*) FROM VADefaults WHERE UserID = 1")));
            Assert.Equal(1, Convert.ToInt32(DatabaseObject.GetValue("SELECT COUNT(*) FROM VADefaults WHERE UserID = 1 AND VAID = 1")));
            Assert.Equal(3, Convert.ToInt32(DatabaseObject.GetValue("SELECT DefaultOptotypeID FROM VADefaults WHERE UserID = 1 AND VAID = @p0", first.VAID)));
        }

        [Fact]
        public void NewSequenceIsSavedListedInTheMainWindowAndDeleted()
        {
            frmSpectrum main = new frmSpectrum();
            main.LoadUserSettings();
            dlgOptions dlg = main.OptionsDialog;
            dlg.Owner = main;
            dlg.Show();
            ClickMenu(dlg, "vmcSideList", "Sequences");
            Control container = F<Control>(dlg, "vmcContainer");
            SequencePanel panel = (SequencePanel)container.Controls[0];
            // The panel fits the dialog's container: Delete lies within what the container shows.
            Assert.InRange(panel.Top + F<Button>(panel, "btnDelete").Bottom, 0, container.ClientSize.Height);
            Click(panel, "SequencePanel_Load");
            ListView seqs = F<ListView>(panel, "lstSequences");
            IntPtr handle = seqs.Handle;
            seqs.Items[seqs.Items.Count - 1].Selected = true;
            Click(panel, "lstSequences_SelectedIndexChanged");
            Click(panel, "btnAdd_Click");
            // Binocular's first test, Aneisokonia, has no third level: the item is a second-level one.
            F<ComboBox>(panel, "cmbTopLevel").SelectedItem = "Binocular";
            Click(panel, "btnAdd_Click");
            F<TextBox>(panel, "txtSequenceName").Text = "Evening";
            Click(panel, "btnSave_Click");
            ClickMenu(dlg, "vmcSave", "Save");

            GlobalCollection.TestButton menu = Array.Find(GlobalCollection.Menus, t => t.origName == "Sequence");
            ToolStripItem[] items = new ToolStripItem[menu.sbTest.DropDownItems.Count];
            menu.sbTest.DropDownItems.CopyTo(items, 0);
            Assert.Contains("Evening", Array.ConvertAll(items, i => i.Text));
            Load();
            GlobalCollection.Sequence seq = Array.Find(GlobalCollection.Sequences, s => s.SequenceName == "Evening");
            Assert.Equal(2, seq.SequenceItems.Count);
            GlobalCollection.SequenceItem second = (GlobalCollection.SequenceItem)seq.SequenceItems[1];
            Assert.Equal("Aneisokonia", GlobalCollection.GetTest(second.TestTable, second.TestID).Name);
            seqs.Items[seqs.Items.Count - 2].Selected = true;
            Click(panel, "lstSequences_SelectedIndexChanged");
            Click(panel, "btnDelete_Click");
            Assert.Null(DatabaseObject.GetValue("SELECT SeqNum FROM Sequence WHERE SeqName = 'Evening'"));
            main.Dispose();
        }

        [Fact]
        public void AlbumSlideshowIsStoredInItsExtraAction()
        {
            // The panel keeps the slideshow time in seconds (0 to 100); the shipped row's 3000 is
            // out of that range, so the album starts from the panel's own form here.
            DatabaseObject.DoNonQuery("UPDATE ThirdLevel SET ExtraAction = 'Slideshow:0:3;Display:Zoom;Order:Asc;scroll;LoadImagesFromFolder' WHERE TestID = 15");
            GlobalCollection.GetMenuItems();
            ImageLoader panel = new ImageLoader();
            panel.LoadStrip();
            ToolStripItem album = F<ToolStrip>(panel, "tsImages").Items[0];
            Call(panel, "tsbImage_Click", album, EventArgs.Empty);
            F<CheckBox>(panel, "chkSlideShow").Checked = true;
            F<NumericUpDown>(panel, "numericUpDown1").Value = 7;
            F<CheckBox>(panel, "chkStretch").Checked = true;
            F<RadioButton>(panel, "rbDesc").Checked = true;
            Click(panel, "btnSaveChanges_Click");

            Load();
            GlobalCollection.TestButton stored = Menu("Images").SubMenu[0].SubMenu[0];
            Assert.Equal("Slideshow:1:7;Display:Stretch;Order:Desc;scroll;LoadImagesFromFolder", stored.ExtraAction);
            ImageLoader again = new ImageLoader();
            again.LoadStrip();
            Call(again, "tsbImage_Click", F<ToolStrip>(again, "tsImages").Items[0], EventArgs.Empty);
            Assert.True(F<RadioButton>(again, "rbDesc").Checked);
        }

        [Fact]
        public void UserCreatedFromTheDefaultsIsListedWithItsVADefaults()
        {
            UserProfiles panel = new UserProfiles();
            Click(panel, "UserProfiles_Load");
            ListView users = F<ListView>(panel, "lstUsers");
            users.Items[users.Items.Count - 1].Selected = true;
            F<TextBox>(panel, "txtUsername").Text = "O'Neil";
            F<RadioButton>(panel, "rbDefaults").Checked = true;
            // The start test is Images, and the machine writes decimals with a comma.
            GlobalCollection.SetDefaultTest(Menu("Images").TestID);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Click(panel, "btnNew_Click");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Load();
            GlobalCollection.UserProfile added = Array.Find(GlobalCollection.UserProfiles, p => p.UserName == "O'Neil");
            Assert.Equal(Menu("Images").TestID, added.DefaultTestID);
            Assert.Equal(3, Convert.ToInt32(DatabaseObject.GetValue("SELECT COUNT(*) FROM VADefaults WHERE UserID = @p0", added.UserID)));
            Assert.Equal("O'Neil", users.Items[users.Items.Count - 2].Text);
        }

        [Fact]
        public void RefreshAndTransferLicenceStopAtTheServersRefusal()
        {
            StandInServers servers = new StandInServers();
            servers.HttpPort = StandInTests.FreePort();
            servers.SmtpPort = servers.HttpPort + 1;
            servers.BridgePort = servers.HttpPort + 2;
            servers.Start();
            string url = StaticMethods.AuthService.Url;
            StaticMethods.AuthService.Url = servers.AuthUrl;
            try
            {
                VersionPanel panel = new VersionPanel();
                panel.UpdateLicence();
                Assert.StartsWith("An Error has Occured", F<Label>(panel, "lblStatus").Text);
                Assert.Contains("GetSerialKey", servers.Auth.Refused);
                // Transfer License has no error path of its own: the refusal ends it before the
                // serial key is cleared.
                SpectrumSettings.Settings["-1", "SerialKey"].Data = "KEY";
                Assert.ThrowsAny<Exception>(() => Call(panel, "GetTransferCode"));
                Assert.Equal("KEY", SpectrumSettings.Settings["-1", "SerialKey"].Data);
            }
            finally
            {
                StaticMethods.AuthService.Url = url;
                servers.Stop();
            }
        }

        [Fact]
        public void LayoutEditorStoresItsRatiosAsTheTextDataLoaderReads()
        {
            frmSpectrum main = new frmSpectrum();
            Spectrum.Controls.Options.VALineSpaceEdit edit = F<Spectrum.Controls.Options.VALineSpaceEdit>(main, "ctlVALineSpaceEdit");
            main.Controls.Add(edit);
            main.VALineHeightRatio = 3.25;
            Call(edit, "SaveSettings");

            Assert.Equal("3.25", (string)SpectrumSettings.Settings["-1", "VALineHeightRatio"].Data);
            Assert.IsType<string>(SpectrumSettings.Settings["-1", "VALineHorizontalRatio"].Data);
            Assert.Equal("3.25", Setting("-1", "VALineHeightRatio"));
            main.Dispose();
        }

        [Fact]
        public void DebugOptionsAfterTheCodeStoreTheGroupAndClearTheEmail()
        {
            DatabaseObject.DoNonQuery("INSERT INTO Groups (GroupName) VALUES ('United Kingdom Default')");
            frmSpectrum main = new frmSpectrum();
            DebugOptions dlg = new DebugOptions();
            dlg.Owner = main;
            Click(dlg, "DebugOptions_Load");
            F<CheckBox>(dlg, "chkScreenshots").Checked = true;
            Assert.False(GlobalCollection.DebugSettings.ScreenShotsAllowed);
            F<TextBox>(dlg, "txtDebugPwd").Text = "1111";
            F<CheckBox>(dlg, "chkScreenshots").Checked = false;
            F<CheckBox>(dlg, "chkScreenshots").Checked = true;
            Assert.True(GlobalCollection.DebugSettings.ScreenShotsAllowed);
            ComboBox groups = F<ComboBox>(dlg, "cmbGroup");
            groups.SelectedItem = "United Kingdom Default";
            SpectrumSettings.Settings["-1", "Email"].Data = "me@example.com";
            Click(dlg, "btnClearEmail_Click");

            Assert.Equal("United Kingdom Default", Setting("-1", "CurGroup"));
            Assert.Equal("", Setting("-1", "Email"));
            main.Dispose();
        }
    }
}
