using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Threading;
using GroupContentClient;
using Libraries;
using StandIns;
using Xunit;

namespace Tests
{
    // The group content jobs, as DataLoader and the region screen run them, against a content
    // stand-in of the test's own (free ports, serving a copy of the sample content whose addresses
    // name that port) and a copy of Spectrum.dat. The folders the code names under the program's
    // folder are taken under the test's temporary folder.
    [Collection("Spectrum.dat")]
    public class GroupContentTests : IDisposable
    {
        readonly string temp = Path.Combine(Path.GetTempPath(), "GroupContent-" + Guid.NewGuid().ToString("N"));
        readonly StandInServers servers;

        public GroupContentTests()
        {
            Directory.CreateDirectory(Path.Combine(temp, "content"));
            int port = StandInTests.FreePort();
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandIns", "content")))
            {
                string to = Path.Combine(temp, "content", Path.GetFileName(f));
                if (f.EndsWith(".xml"))
                    File.WriteAllText(to, File.ReadAllText(f).Replace("127.0.0.1:18780", "127.0.0.1:" + port));
                else
                    File.Copy(f, to);
            }
            servers = new StandInServers(temp);
            servers.HttpPort = port;
            servers.SmtpPort = StandInTests.FreePort();
            servers.BridgePort = StandInTests.FreePort();
            servers.Start();

            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), Path.Combine(temp, "Spectrum.dat"));
            DatabaseObject.Close();
            DatabaseObject.DBPath = Path.Combine(temp, "Spectrum.dat");
            SpectrumSettings.Settings = new SettingsCollection();
        }

        public void Dispose()
        {
            servers.Stop();
            DatabaseObject.Close();
            SpectrumSettings.Settings = new SettingsCollection();
            try { Directory.Delete(temp, true); } catch { }
        }

        // The program runs these steps on a thread of their own (DataLoader, scr1Region): the
        // downloads wait for WebClient completions that a UI thread's context would hold back.
        static void OnOwnThread(ThreadStart Steps)
        {
            // As in the program, the log (whose first use makes a Control) starts on the calling
            // thread, not on the worker.
            Libraries.Logging.Log.Addline("Group content steps");
            Thread t = new Thread(Steps);
            t.Start();
            Assert.True(t.Join(60000));
        }

        GroupList LoadAndStoreGroupList()
        {
            GroupList list = new GroupList();
            list.LocalCacheDir = Path.Combine(temp, "ContentCache");
            list.LoadListFromURL(servers.GroupListUrl);
            new Client("Spectrum").SaveGroupsInDB(list, new List<string>());
            return list;
        }

        // DataLoader.GroupContentRetrieval's steps.
        void JoinAndInstall(string GroupName, bool ClearAll = true)
        {
            OnOwnThread(delegate { JoinAndInstallSteps(GroupName, ClearAll); });
        }

        void JoinAndInstallSteps(string GroupName, bool ClearAll)
        {
            LoadAndStoreGroupList();
            Client c = new Client("Spectrum", GroupName);
            c.ContentCacheLocation = Path.Combine(temp, "GroupContent");
            c.myGroup.LocalCacheDir = Path.Combine(temp, "Resources", "ContentCache");
            c.myGroup.LandingPageDir = Path.Combine(temp, "Resources", "LandingPage");
            c.myGroup.WelcomeScreenDir = Path.Combine(temp, "Resources", "WelcomeScreen");
            c.myGroup.ScreensaverDir = Path.Combine(temp, "Resources", "Screensaver");
            c.LoadGroupInfoFromDB();
            c.myGroup.LoadContent();
            c.myGroup.SelectProduct("Spectrum");
            c.FetchContent();
            c.InstallContent(ClearAll);
        }

        static DataTable Rows(string Table)
        {
            DataSet ds = new DataSet();
            Assert.True(DatabaseObject.GetTable(ref ds, Table));
            return ds.Tables[Table];
        }

        static object GroupID(string GroupName)
        {
            return DatabaseObject.GetValue("SELECT GroupID FROM Groups WHERE GroupName = @p0", GroupName);
        }

        [Fact]
        public void GroupListIsLoadedAndStoredInGroupsWithItsIcons()
        {
            OnOwnThread(delegate { LoadAndStoreGroupList(); });

            GroupList stored = new GroupList();
            stored.LoadGroupsFromDB();
            Assert.Equal(new[] { "OptometryZA", "United Kingdom Default" }, stored.Items.ConvertAll(g => g.Name).ToArray());
            Assert.All(stored.Items, g => Assert.NotNull(g.Icon));
            Assert.Equal(servers.BaseUrl + "content/OptometryZA.xml", stored.Items[0].URL);
        }

        [Fact]
        public void DefaultGroupIsJoinedAndItsContentInstalledForTheLicenceType()
        {
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Premium";

            JoinAndInstall("OptometryZA");

            DataRow feature = Rows("Features").Rows[0];
            Assert.Equal(1, Rows("Features").Rows.Count);
            Assert.Equal(GroupID("OptometryZA"), feature["GroupID"]);
            Assert.Equal("Practice Info", feature["Name"]);
            Assert.Equal("SecondLevel", feature["TestTable"]);
            Assert.NotNull(StaticMethods.ConvertToImage(feature["Icon"], ""));
            DataRow image = Rows("GroupImages").Rows[0];
            Assert.Equal(1, Rows("GroupImages").Rows.Count);
            Assert.Equal(1, image["ImageID"]);
            Assert.NotNull(StaticMethods.ConvertToImage(image["Image"], ""));
            Assert.True(File.Exists(Path.Combine(temp, "Resources", "Screensaver", "Wide", "blank.png")));
            Assert.True(File.Exists(Path.Combine(temp, "Resources", "ContentCache", "OptometryZA-PracticeInfo.1")));
            Assert.Equal("OptometryZA", DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE SettingName = 'IxvoRixFilter'"));
            Assert.Contains("newstitle1=OptometryZA news", (string)DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE SettingName = 'WelcomScreenNewsParams'"));
        }

        [Fact]
        public void WithoutALicenceTypeNoFeatureEntryIsApplied()
        {
            JoinAndInstall("OptometryZA");

            Assert.Equal(0, Rows("Features").Rows.Count);
            Assert.False(File.Exists(Path.Combine(temp, "Resources", "Screensaver", "Wide", "blank.png")));
            Assert.Equal("SADEFAULT", SpectrumSettings.Settings["-1", "IxvoRixFilter"].Data);
            Assert.Equal("", SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Data);
        }

        [Fact]
        public void SecondFetchOfUnchangedContentKeepsWhatIsThere()
        {
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Premium";
            JoinAndInstall("OptometryZA");
            string icon = Path.Combine(temp, "Resources", "ContentCache", "OptometryZA-PracticeInfo.1");
            DateTime cached = File.GetLastWriteTimeUtc(icon);

            JoinAndInstall("OptometryZA");

            Assert.Equal(1, Rows("Features").Rows.Count);
            Assert.Equal(1, Rows("GroupImages").Rows.Count);
            Assert.Equal(cached, File.GetLastWriteTimeUtc(icon));
        }

        [Fact]
        public void IconThatFailsToLoadLeavesTheOtherGroupsFeatures()
        {
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Premium";
            JoinAndInstall("OptometryZA");
            DatabaseObject.DoNonQuery("INSERT INTO Features (GroupID, Name) VALUES (@p0, 'Other Feature')", GroupID("United Kingdom Default"));
            File.WriteAllText(Path.Combine(temp, "Resources", "ContentCache", "OptometryZA-PracticeInfo.1"), "not an image");

            JoinAndInstall("OptometryZA", false);

            Assert.Equal(1, Rows("Features").Rows.Count);
            Assert.Equal("Other Feature", Rows("Features").Rows[0]["Name"]);
        }

        [Fact]
        public void GroupImagesAreReplacedWhenNoFeatureIsForTheLicenceType()
        {
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Basic";

            JoinAndInstall("OptometryZA");
            JoinAndInstall("OptometryZA");

            Assert.Equal(0, Rows("Features").Rows.Count);
            Assert.Equal(1, Rows("GroupImages").Rows.Count);
        }

        [Fact]
        public void GroupNameMismatchInTheContentLeavesTheDataAsItWas()
        {
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Premium";
            JoinAndInstall("OptometryZA");
            string served = Path.Combine(temp, "content", "OptometryZA.xml");
            File.WriteAllText(served, File.ReadAllText(served).Replace("<GroupName>OptometryZA<", "<GroupName>United Kingdom Default<").Replace("Practice Info", "Other Feature"));

            JoinAndInstall("OptometryZA");

            Assert.Equal(1, Rows("Features").Rows.Count);
            Assert.Equal("Practice Info", Rows("Features").Rows[0]["Name"]);
            Assert.Equal(1, Rows("GroupImages").Rows.Count);
        }

        [Fact]
        public void InstalledFeatureIsAppliedToTheMenusByLoadApplyGroupContent()
        {
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Premium";
            JoinAndInstall("OptometryZA");

            Spectrum.GlobalCollection.GetMenuItems();
            Spectrum.GlobalCollection.ActiveGroupName = "OptometryZA";
            Spectrum.GlobalCollection.UpdateGroupID();
            Spectrum.GlobalCollection.LoadApplyGroupContent(Spectrum.GlobalCollection.ActiveGroupID);

            Spectrum.GlobalCollection.TestButton feature = Spectrum.GlobalCollection.GetTestByDesc("About the practice");
            Assert.Equal("Practice Info", feature.Name);
            Assert.Equal("Info", Spectrum.GlobalCollection.GetTest("TopLevelMenu", feature.ParentID).Name);
            Assert.NotNull(feature.imgButtonPic);
        }
    }
}
