using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Libraries;
using SetupWizard;
using Xunit;

namespace Tests
{
    // The setup wizard as frmStart opens it, on a copy of Spectrum.dat; the region's group comes
    // from the content stand-in on the port that the tests' app.config names.
    [Collection("Spectrum.dat")]
    public class WizardTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");
        readonly dlgSetupWizard wizard;

        public WizardTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
            SpectrumSettings.Settings = new SettingsCollection();
            wizard = new dlgSetupWizard();
            wizard.Show();
        }

        public void Dispose()
        {
            wizard.Dispose();
            DatabaseObject.Close();
            SpectrumSettings.Settings = new SettingsCollection();
            File.Delete(path);
        }

        T Find<T>(string Name) where T : Control
        {
            return (T)wizard.Controls.Find(Name, true)[0];
        }

        static object Stored(string Name)
        {
            return DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE UserID = -1 AND SettingName = @p0", Name);
        }

        // In an application domain of its own with the loader's .config (this domain's settings
        // are changed by other tests), as the wizard runs in Spectrum Loader.exe.
        [Fact]
        public void NextOnTheRegionScreenJoinsTheRegionsGroup()
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = build;
            setup.ConfigurationFile = Path.Combine(build, "Spectrum Loader.exe.config");
            AppDomain loader = AppDomain.CreateDomain("Spectrum Loader", null, setup);
            loader.SetData("Spectrum.dat", path);
            loader.DoCallBack(JoinUnitedKingdom);

            Assert.Equal("Complete Setup Wizard", loader.GetData("screen"));
            Assert.Equal("Practice Info", loader.GetData("feature"));
            Assert.Equal("United Kingdom", Stored("Region"));
            Assert.Equal("United Kingdom Default", Stored("GroupName"));
        }

        static void JoinUnitedKingdom()
        {
            DatabaseObject.DBPath = (string)AppDomain.CurrentDomain.GetData("Spectrum.dat");
            StandIns.StandInServers servers = new StandIns.StandInServers();
            try
            {
                servers.Start();
            }
            catch (System.Net.Sockets.SocketException)
            {
                // Already served on this machine by the stand-in program.
                servers = null;
            }
            // The licence type that the licence check leaves behind selects the group's content.
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Premium";
            using (dlgSetupWizard wizard = new dlgSetupWizard())
            {
                wizard.Show();
                ((Button)wizard.Controls.Find("btnNext", true)[0]).PerformClick();
                ((ComboBox)wizard.Controls.Find("cmbRegion", true)[0]).SelectedItem = "United Kingdom";
                ((Button)wizard.Controls.Find("btnNext", true)[0]).PerformClick();
                AppDomain.CurrentDomain.SetData("screen", wizard.Controls.Find("lblScreenName", true)[0].Text);
            }
            object feature = null;
            for (DateTime end = DateTime.Now.AddSeconds(30); feature == null && DateTime.Now < end; Thread.Sleep(200))
                feature = DatabaseObject.GetValue("SELECT f.Name FROM Features f, Groups g WHERE g.GroupID = f.GroupID AND g.GroupName = 'United Kingdom Default'");
            Thread.Sleep(1000);
            AppDomain.CurrentDomain.SetData("feature", feature);
            DatabaseObject.Close();
            if (servers != null)
                servers.Stop();
        }

        [Fact]
        public void FinishStoresWizardRunAndTheChosenRegion()
        {
            Assert.Contains("choose your region", Find<Label>("lblTopText").Text);
            Find<Button>("btnNext").PerformClick();
            Find<ComboBox>("cmbRegion").SelectedItem = "Asia";
            Find<Button>("btnFinish").PerformClick();

            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.Equal("Yes", Stored("WizardRun"));
            Assert.Equal("Asia", Stored("Region"));
            Assert.Equal("Asia Default", Stored("GroupName"));
            Assert.Null(DatabaseObject.GetValue("SELECT GroupID FROM Groups WHERE GroupName = 'Asia Default'"));
        }
    }
}
