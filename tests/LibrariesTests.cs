using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Libraries;
using Libraries.Logging;
using Spectrum.DataBaseUpgrader;
using Xunit;

namespace Tests
{
    // Libraries keeps its connection, settings and log in statics: these tests share the
    // "Spectrum.dat" collection with the other database tests and work on a temp copy.
    [Collection("Spectrum.dat")]
    public class LibrariesTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");

        public LibrariesTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
        }

        public void Dispose()
        {
            DatabaseObject.Close();
            RegistryAccess.DeleteValue("DBPath");
            File.Delete(path);
        }

        [Fact]
        public void SettingSavedIsReadBackOnANewLoad()
        {
            Setting s = SpectrumSettings.Settings["-1", "ProxyAddress"];
            s.Data = "proxy.example";
            s.Save();

            Assert.Equal("proxy.example", new SettingsCollection()["-1", "ProxyAddress"].Data);

            // A setting assigned for one user leaves another user's setting of that name.
            SettingsCollection users = new SettingsCollection();
            users["1", "Region"].Data = "ZA";
            Setting other = new Setting("Region", "2");
            other.Data = "UK";
            users["2", "Region"] = other;
            Assert.Equal("ZA", users["1", "Region"].Data);
        }

        [Fact]
        public void LogWritesCurrentAndZipsThePreviousLogAtTheNextStart()
        {
            string logs = Path.Combine(Application.StartupPath, "Logs");
            string line = "first run " + Guid.NewGuid();

            Log.Addline(line);
            Assert.True(WaitFor(() => File.ReadAllText(Path.Combine(logs, "Current.txt")).Contains(line)));
            Log.CloseAndFinish("test");
            Log.Addline("second run");

            bool zipped = false;
            using (ZipFile zip = ZipFile.Read(Path.Combine(logs, "Older.zip")))
                foreach (ZipEntry entry in zip)
                {
                    MemoryStream ms = new MemoryStream();
                    entry.Extract(ms);
                    zipped |= Encoding.UTF8.GetString(ms.ToArray()).Contains(line);
                }
            Assert.True(zipped);
            Assert.DoesNotContain(line, File.ReadAllText(Path.Combine(logs, "Current.txt")));
        }

        [Fact]
        public void ComponentCheckPassesOnTheBuiltDatabase()
        {
            RegistryAccess.SetValue("DBPath", path);
            Assert.False(Reliability.CheckComponents(false));
            // The check marks the missing resource folders for unzipping beside the runner.
            File.Delete(Path.Combine(Application.StartupPath, "WelcomeScreen.zip.unzip"));
            File.Delete(Path.Combine(Application.StartupPath, "xulrunner.zip.unzip"));
        }

        [Fact]
        public void ComponentCheckFailsWhenTheDatabaseIsMissing()
        {
            // Spectrum.exe started without the file reads its settings table first; that leaves no file behind.
            DatabaseObject.Close();
            DatabaseObject.DBPath = path + ".missing";
            System.Data.DataSet ds = new System.Data.DataSet();
            Assert.False(DatabaseObject.GetTable(ref ds, "UserSettings"));
            Assert.False(File.Exists(path + ".missing"));
            Assert.Equal("-1", new SettingsCollection()["-1", "ProxyAddress"].UserID);
            RegistryAccess.SetValue("DBPath", path + ".missing");
            Assert.True(Reliability.CheckComponents(true));
        }

        [Fact]
        public void DatabaseErrorOtherThanAMissingFileIsReportedByMail()
        {
            string message = "The column name is not valid. " + Guid.NewGuid();
            Assert.True(Reliability.HandleErr(new SqlCeException(message, null)));

            string current = Path.Combine(Application.StartupPath, "Logs", "Current.txt");
            Assert.True(WaitFor(() =>
            {
                string log = File.ReadAllText(current);
                int at = log.IndexOf(message);
                return at != -1 && log.IndexOf("Starting error send", at) != -1 && log.IndexOf("Error mail sent", at) != -1;
            }));
        }

        [Fact]
        public void OlderDatabaseIsUpgradedTo571()
        {
            DatabaseObject.DoNonQuery("UPDATE Version SET Version = '5.0.0.0'");
            DatabaseObject.DoNonQuery("ALTER TABLE FourthLevel DROP COLUMN [Order]");
            Upgrader upgrader = new Upgrader();
            Assert.True(upgrader.UpgradeNeeded());

            upgrader.UpgradeDB();
            Assert.True(WaitFor(() => !upgrader.UpgradingDB));

            Assert.False(upgrader.UpgradeNeeded());
            Assert.Contains("Order", DatabaseObject.GetColumnList("FourthLevel"));
        }

        static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    if (condition())
                        return true;
                }
                catch (IOException)
                {
                }
                Thread.Sleep(50);
            }
            return false;
        }
    }
}
