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
            return DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE UserID = -1 AND SettingName = '" + Name + "'");
        }

        [Fact]
        public void NextOnTheRegionScreenJoinsTheRegionsGroup()
        {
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
            Find<Button>("btnNext").PerformClick();
            Find<ComboBox>("cmbRegion").SelectedItem = "United Kingdom";
            Find<Button>("btnNext").PerformClick();

            Assert.Equal("Complete Setup Wizard", Find<Label>("lblScreenName").Text);
            object feature = null;
            for (DateTime end = DateTime.Now.AddSeconds(30); feature == null && DateTime.Now < end; Thread.Sleep(200))
                feature = DatabaseObject.GetValue("SELECT f.Name FROM Features f, Groups g WHERE g.GroupID = f.GroupID AND g.GroupName = 'United Kingdom Default'");
            Thread.Sleep(1000);
            if (servers != null)
                servers.Stop();
            Assert.Equal("Practice Info", feature);
            Assert.Equal("United Kingdom", Stored("Region"));
            Assert.Equal("United Kingdom Default", Stored("GroupName"));
        }

        [Fact]
        public void FinishStoresWizardRunAndTheChosenRegion()
        {
            Find<Button>("btnNext").PerformClick();
            Find<ComboBox>("cmbRegion").SelectedItem = "Asia";
            Find<Button>("btnFinish").PerformClick();

            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.Equal("Yes", Stored("WizardRun"));
            Assert.Equal("Asia", Stored("Region"));
            Assert.Equal("Asia Default", Stored("GroupName"));
            Assert.Null(DatabaseObject.GetValue("SELECT GroupID FROM Groups WHERE GroupName = 'Asia Default'"));
        }

        [Fact]
        public void RegionLeftUnchosenIsSouthAfrica()
        {
            Find<Button>("btnNext").PerformClick();
            Find<Button>("btnFinish").PerformClick();

            Assert.Equal("South Africa", Stored("Region"));
            Assert.Equal("South Africa Default", Stored("GroupName"));
        }
    }
}
