using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Libraries;
using Spectrum;
using Xunit;

namespace Tests
{
    // GlobalCollection loaded, as DataLoader.LoadData loads it, from a copy of the built Spectrum.dat.
    [Collection("Spectrum.dat")]
    public class GlobalCollectionTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");

        public GlobalCollectionTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            // DatabaseObject keeps its connection open: a new one is opened on the new path.
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
            Load();
        }

        public void Dispose()
        {
            DatabaseObject.Close();
            File.Delete(path);
        }

        static void Load()
        {
            StartTests.LoadData();
            GlobalCollection.LoadApplyGroupContent(GlobalCollection.ActiveGroupID);
        }

        [Fact]
        public void MenuTreeAndATestsImagesLoad()
        {
            GlobalCollection.TestButton va = GlobalCollection.Menus[0];
            Assert.Equal("VA", va.Name);
            Assert.Equal(new[] { "Logmar", "Snellen", "3 Line", "Contrast", "ETDRS" }, Array.ConvertAll(va.SubMenu, t => t.Name));
            Assert.Equal("VA,Logmar,Wide,Full", va.SubMenu[0].SubMenu[0].SubMenu[0].CalPathNamed());

            GlobalCollection.TestButton test = GlobalCollection.GetTestByDesc("Eye Anatomy");
            Assert.False(test.ImagesLoaded);
            GlobalCollection.GetTestImages(ref test);
            Assert.Equal(2, test.TestImages.Count);
            Assert.Equal("ShowLabel,Retina", test.ImageOverlays[1]);
            // Read once: the tree keeps the images for the next lookup.
            Assert.True(GlobalCollection.GetTest(test.CalPath(), "SecondLevel").ImagesLoaded);
        }

        [Fact]
        public void ProfileSettingIsStoredAndReadBackInANewLoad()
        {
            GlobalCollection.SetMonitorDistance(4000);
            GlobalCollection.SetMirrorPatientScreen(true);

            Load();

            Assert.Equal(4000, GlobalCollection.CurUserProfile.MonitorDistance);
            Assert.True(GlobalCollection.CurUserProfile.MirrorPatientScreen);
        }

        [Fact]
        public void SequenceIsSavedAndLoadedBackItemForItem()
        {
            GlobalCollection.Sequence seq = new GlobalCollection.Sequence();
            seq.SequenceName = "Mrs O'Neil's Morning";
            seq.isNewSequence = true;
            seq.SequenceItems.Add(new GlobalCollection.SequenceItem("1,2,VA: Snellen|Narrow|Row,SecondLevel,5,3"));
            seq.SequenceItems.Add(new GlobalCollection.SequenceItem("2,12,Eye Anatomy,SecondLevel,-1,Stretch"));
            seq.Save();

            GlobalCollection.LoadSequences();

            GlobalCollection.Sequence loaded = Array.Find(GlobalCollection.Sequences, s => s.SequenceName == "Mrs O'Neil's Morning");
            Assert.Equal(seq.SequenceID, loaded.SequenceID);
            Assert.Equal(new[] { "1,2,VA: Snellen|Narrow|Row,SecondLevel,5,3", "2,12,Eye Anatomy,SecondLevel,-1,Stretch" },
                Array.ConvertAll(loaded.SequenceItems.ToArray(), i => i.ToString()));
        }

        [Fact]
        public void VADataOfAChartGivesItsRows()
        {
            GlobalCollection.VAData snellen = GlobalCollection.GetCurrentVAData("Snellen");

            ArrayList metric = (ArrayList)snellen.Notations[0];
            Assert.Equal(9, metric.Count);
            Assert.Equal("6/60", ((GlobalCollection.VANotation)metric[0]).Notation);
            Assert.Equal("20/200", ((GlobalCollection.VANotation)((ArrayList)snellen.Notations[GlobalCollection.GetRightNotationIndex()])[0]).Notation);
            Assert.Equal("Invalid", GlobalCollection.GetCurrentVAData("No Such Chart").VAName);
        }

        [Fact]
        public void RenderSourceImageStretchesTheSourceOverTheCanvas()
        {
            Bitmap red = new Bitmap(4, 4);
            using (Graphics g = Graphics.FromImage(red))
                g.Clear(Color.Red);
            GlobalCollection.CanvasSize = new Size(100, 50);
            GlobalCollection.SizeMode = PictureBoxSizeMode.StretchImage;
            GlobalCollection.SourceImage = red;

            GlobalCollection.RenderSourceImage();

            Bitmap canvas = (Bitmap)GlobalCollection.CurrentImage;
            Assert.Equal(new Size(100, 50), canvas.Size);
            Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(90, 40).ToArgb());
        }

        [Fact]
        public void LookupsThatFindNothingGiveANullName()
        {
            Assert.Null(GlobalCollection.GetTestByDesc("No such test").Name);
            Assert.Null(GlobalCollection.GetTest("ThirdLevel", 999).Name);
            Assert.Null(GlobalCollection.GetTest(new[] { 0, 99 }, "SecondLevel").Name);
            // Sequences store "E's" without its apostrophe.
            Assert.Equal("E's", GlobalCollection.GetTest("ThirdLevel", "Es").Name);
        }

        [Fact]
        public void UserDefaultPicksTheChildThatOpensFirst()
        {
            GlobalCollection.TestDefault td = new GlobalCollection.TestDefault();
            td.TestID = 1;
            td.TestTable = "TopLevelMenu";
            td.TestDefaultChildID = 2;
            GlobalCollection.SaveTestDefault(td);

            Load();

            Assert.False(GlobalCollection.Menus[0].SubMenu[0].isDefault);
            Assert.True(GlobalCollection.Menus[0].SubMenu[1].isDefault);
        }
    }
}
