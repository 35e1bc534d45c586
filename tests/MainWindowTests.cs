using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Libraries;
using Spectrum;
using Xunit;

namespace Tests
{
    // The main window's jobs, driven as StartTests drives it: built and used behind the licence
    // check (which runs only when the window is shown), through its own handlers.
    [Collection("Spectrum.dat")]
    public class MainWindowTests : IDisposable
    {
        frmSpectrum Main;
        ToolStrip Top, Bottom;
        string Album;

        public MainWindowTests()
        {
            StartTests.CopyOfSpectrumDat();
            // The album under a name of its own, so that runs beside this one keep their folders.
            string name = "Targets Album " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DatabaseObject.DoNonQuery("UPDATE ThirdLevel SET Name = @p0 WHERE TestID = 15", name);
            Album = Path.Combine(Path.Combine(Application.StartupPath, "Images"), name);
            StartTests.LoadData();
            Main = new frmSpectrum();
            Main.LoadUserSettings();
            IntPtr handle = Main.Handle;
            GlobalCollection.CanvasSize = new Size(800, 600);
            Top = (ToolStrip)Main.Controls.Find("tsTop", true)[0];
            Bottom = (ToolStrip)Main.Controls.Find("tsBottom", true)[0];
            // The album's pictures, in Images\<test name> beside the program.
            Directory.CreateDirectory(Album);
            foreach (Color c in new Color[] { Color.Red, Color.Green, Color.Blue })
                using (Bitmap b = new Bitmap(40, 30))
                {
                    using (Graphics g = Graphics.FromImage(b))
                        g.Clear(c);
                    b.Save(Path.Combine(Album, c.Name + ".jpg"), ImageFormat.Jpeg);
                }
        }

        public void Dispose()
        {
            Main.Dispose();
            Directory.Delete(Album, true);
            DatabaseObject.Close();
        }

        object Get(string name)
        {
            Type t = typeof(frmSpectrum);
            FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            return f != null ? f.GetValue(Main) : t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Main);
        }

        void Set(string name, object value)
        {
            Type t = typeof(frmSpectrum);
            FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (f != null)
                f.SetValue(Main, value);
            else
                t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Main, value);
        }

        object Call(string name, params object[] args)
        {
            return typeof(frmSpectrum).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(Main, args);
        }

        void Click(ToolStrip strip, string text)
        {
            strip.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
        }

        string[] Items(ToolStrip strip)
        {
            return strip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        }

        // A button of the hidden window is pressed through its click handler.
        static void Press(Control parent, string name)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(parent.Controls.Find(name, true)[0], new object[] { EventArgs.Empty });
        }

        static GlobalCollection.TestButton Current
        {
            get { return GlobalCollection.curTest; }
        }

        static string Signature(Image image)
        {
            Bitmap b = (Bitmap)image;
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for (int x = 0; x < b.Width; x += 8)
                for (int y = 0; y < b.Height; y += 8)
                {
                    Color p = b.GetPixel(x, y);
                    s.Append((char)('A' + p.R / 86 * 9 + p.G / 86 * 3 + p.B / 86));
                }
            return s.ToString();
        }

        static void Wheel(Control c, int delta)
        {
            typeof(frmSpectrum).GetMethod("Spectrum_MouseWheel", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { c, new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta) });
        }

        [Fact]
        public void TopButtonLoadsItsLevelsAndTheTestsExtraActionsAct()
        {
            Click(Top, "Binocular");
            Assert.Equal(new string[] { "Aneisokonia", "RG8", "Duo Test", "Fixation Disparity", "HESS", "Contrast Sensitivity" }, Items(Bottom).Where(s => s != "").ToArray());
            Assert.True(GlobalCollection.CustomMode);
            Assert.Equal("Aneisokonia", Get("customTestName"));
            Assert.True(((ToolStripButton)Top.Items.Cast<ToolStripItem>().First(i => i.Text == "Binocular")).Checked);
            Click(Bottom, "RG8");
            Assert.True(Checked("RG8") && !Checked("Aneisokonia"));

            // Targets Album: Slideshow:0:3;Display:Zoom;Order:Asc;scroll;LoadImagesFromFolder
            Click(Top, "Images");
            Assert.Contains("Next", Items(Bottom));
            Assert.Contains("Play", Items(Bottom));
            Assert.Equal(3000, Get("SlideTimeout"));
            Assert.False((bool)Get("SlideRun"));
            Assert.Equal(3, ((string[])Get("FileNames")).Length);
            // Asc: by name, so Blue.jpg first.
            Assert.True(((Bitmap)GlobalCollection.SourceImage).GetPixel(20, 15).B > 200);

            // Eye Anatomy: ShowPrint adds Print; its second picture carries the label overlay.
            Click(Top, "Info");
            Assert.Contains("Print", Items(Bottom));
            Assert.Equal("Eye Anatomy", Current.Name);
            Click(Bottom, "Next");
            Assert.Equal("Retina", GlobalCollection.ContextedTestValue);
            // The label is drawn over the picture, where the top and bottom strips leave it seen.
            Rectangle seen = new Rectangle(0, Top.Height, GlobalCollection.CanvasSize.Width, GlobalCollection.CanvasSize.Height - Top.Height - Bottom.Height);
            string labelled = Signature(((Bitmap)GlobalCollection.CurrentImage).Clone(seen, PixelFormat.Format32bppArgb));
            GlobalCollection.ContextedTestValue = "";
            GlobalCollection.RenderSourceImage();
            Assert.NotEqual(labelled, Signature(((Bitmap)GlobalCollection.CurrentImage).Clone(seen, PixelFormat.Format32bppArgb)));
            // Bifocal's first picture: the pixel separation in arc seconds, drawn after a pause.
            Click(Bottom, "Bifocal");
            Assert.True(int.Parse(GlobalCollection.ContextedTestValue) > 0);
            Assert.Equal(200, Get("ImagePause"));
            Thread.Sleep(600);
            Assert.NotNull(GlobalCollection.SourceImage);

            // Custom:VAContrast;LoadContrastButtons: the contrast chart with its own buttons,
            // which restyle it in place.
            // frmSpectrum_Load (run only when the window is shown) makes the glyph button; the
            // contrast buttons are the VA chart's, made when the VA menu is first shown.
            Set("ContrastGlyphButton", new ToolStripButton("Glyph"));
            Click(Top, "VA");
            Click(Top, "Binocular");
            Click(Bottom, "Contrast Sensitivity");
            Assert.True((bool)Get("ContrastMode"));
            Assert.Contains("Glyph", Items(Bottom));
            string chart = Signature(GlobalCollection.CurrentImage);
            Click(Bottom, "Glyph");
            Assert.True(((ToolStripButton)Get("ContrastGlyphButton")).Checked);
            Assert.NotEqual(chart, Signature(GlobalCollection.CurrentImage));
            // The side strip's contrast layout editor opens for the contrast chart.
            ((ToolStrip)Main.Controls.Find("tsSide", true)[0]).Items[2].PerformClick();
            Assert.Equal("Contrast", Main.Controls.OfType<Spectrum.Controls.Options.VALineSpaceEdit>().Single().TargetMode);
        }

        bool Checked(string text)
        {
            return Bottom.Items.OfType<ToolStripButton>().Any(b => b.Text == text && b.Checked);
        }

        static int Reds(Image image)
        {
            Bitmap b = (Bitmap)image;
            int n = 0;
            for (int x = 0; x < b.Width; x += 8)
                for (int y = 0; y < b.Height; y += 8)
                    if (b.GetPixel(x, y).R > 200 && b.GetPixel(x, y).G < 80)
                        n++;
            return n;
        }

        [Fact]
        public void VAChartsDrawTheirLayoutsWithTheUsersSettings()
        {
            // The user's own setting of the Snellen chart: Narrow letters in a row.
            DatabaseObject.DoNonQuery("UPDATE VADefaults SET DefaultOptotypeID = 2, DefaultLayout = 'Row' WHERE UserID = 1 AND VAID = 2");
            GlobalCollection.UpdateUserDefaults(true);
            GlobalCollection.CanvasSize = new Size(1600, 1200);
            Click(Top, "VA");
            string logmar = Signature(GlobalCollection.CurrentImage);
            Click(Bottom, "Snellen");
            Assert.True(Checked("Narrow") && Checked("Row") && !Checked("Wide") && !Checked("Full"));
            string snellen = Signature(GlobalCollection.CurrentImage);
            Assert.NotEqual(logmar, snellen);
            Click(Bottom, "3 Line");
            Assert.NotEqual(snellen, Signature(GlobalCollection.CurrentImage));
            Click(Bottom, "Numbers");
            string numbers = Signature(GlobalCollection.CurrentImage);
            Assert.NotEqual(snellen, numbers);
            Click(Bottom, "Single");
            Assert.True(Checked("Single") && !Checked("Row"));
            Assert.NotEqual(numbers, Signature(GlobalCollection.CurrentImage));
            Click(Bottom, "Contrast");
            Assert.True(Checked("Contrast") && !Checked("Snellen"));
            Assert.NotEqual(numbers, Signature(GlobalCollection.CurrentImage));
            Click(Bottom, "ETDRS");
            // The ETDRS chart, not the contrast row.
            object va = Get("VATool");
            Assert.False((bool)va.GetType().GetProperty("ContrastMode").GetValue(va));
            Click(Bottom, "Chart R");
            Assert.True(Checked("Chart R") && !Checked("Chart 1"));
            Assert.NotEqual(snellen, Signature(GlobalCollection.CurrentImage));

            Click(Bottom, "Snellen");
            Assert.Equal(0, Reds(GlobalCollection.CurrentImage));
            Click(Bottom, "Duoch");
            Assert.True(Reds(GlobalCollection.CurrentImage) > 0, "no duochrome");
            Click(Bottom, "Duoch");
            Assert.Equal(snellen, Signature(GlobalCollection.CurrentImage));
            Click(Bottom, "Space");
            Assert.NotEqual(snellen, Signature(GlobalCollection.CurrentImage));
            Click(Bottom, "Space");
            Assert.Equal(snellen, Signature(GlobalCollection.CurrentImage));

            // The profile's mirror letters (the mirrored fonts), and + raising the line height.
            GlobalCollection.SetMirrorLetters(true);
            Click(Bottom, "Logmar");
            Assert.Equal("Spectrum Wide R", va.GetType().GetProperty("OptoType", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(va));
            double ratio = Main.VALineHeightRatio;
            Call("frmSpectrum_KeyUp", Main, new KeyEventArgs(Keys.Add));
            Assert.Equal(ratio + 0.1, Main.VALineHeightRatio, 6);

            // The ETDRS chart with 20/ notation on the left: 6/3 is 20/10, and 6/6 is 20/20.
            GlobalCollection.UserProfiles[GlobalCollection.curProfileIndex].LeftNotationIndex = 1;
            Click(Bottom, "ETDRS");
            ArrayList rows = (ArrayList)va.GetType().GetField("EDRTSChartRLines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(va);
            Func<int, object> left = i => rows[i].GetType().GetField("LeftNotation").GetValue(rows[i]);
            Assert.Equal("20/10", left(0));
            Assert.Equal("20/20", left(3));
        }

        // The wheel as the user turns it; the delay the InteractionDelay thread counts down is over.
        void Turn(int delta)
        {
            Set("ExtraActionDelay", 0);
            Wheel(Main, delta);
        }

        void Drag(int fromX, int toX)
        {
            Call("pbTest_MouseDown", Main, new MouseEventArgs(MouseButtons.Left, 1, fromX, 300, 0));
            Main.Spectrum_MouseMove(Main, new MouseEventArgs(MouseButtons.Left, 0, toX, 300, 0));
            Call("pbTest_MouseUp", Main, new MouseEventArgs(MouseButtons.Left, 1, toX, 300, 0));
        }

        [Fact]
        public void ImageTestsScrollOrRotateAndTheAlbumStepsAndRuns()
        {
            Click(Top, "Images");
            Assert.Equal(0, Get("imgFolderPos"));
            Turn(-120);
            Assert.Equal(1, Get("imgFolderPos"));
            Call("frmSpectrum_KeyUp", Main, new KeyEventArgs(Keys.Right));
            Assert.Equal(0, Get("imgFolderPos"));
            Click(Bottom, "Next");
            Click(Bottom, "Next");
            Assert.Equal(2, Get("imgFolderPos"));
            Click(Bottom, "Previous");
            Assert.Equal(1, Get("imgFolderPos"));
            Click(Bottom, "Play");
            for (DateTime end = DateTime.Now.AddSeconds(8); DateTime.Now < end && (int)Get("imgFolderPos") == 1; Thread.Sleep(50))
                Application.DoEvents();
            Assert.Equal(2, Get("imgFolderPos"));

            // A picture that rotates: a notch, an arrow (ten steps) and a drag (a third of it).
            Click(Bottom, "Rotating Target");
            int angle = GlobalCollection.NextRotateAngle;
            Turn(-120);
            Assert.Equal(angle - 1, GlobalCollection.NextRotateAngle);
            Call("frmSpectrum_KeyUp", Main, new KeyEventArgs(Keys.Right));
            Assert.Equal(angle + 9, GlobalCollection.NextRotateAngle);
            Drag(200, 260);
            Assert.Equal(angle + 29, GlobalCollection.NextRotateAngle);
        }

        [Fact]
        public void CustomTestsReactToTheWheelDragAndClick()
        {
            Click(Top, "Binocular");
            foreach (string test in new string[] { "RG8", "Duo Test" })
            {
                Click(Bottom, test);
                Assert.Equal(test, Get("customTestName"));
                string before = Signature(GlobalCollection.CurrentImage);
                Turn(-120);
                Assert.NotEqual(before, Signature(GlobalCollection.CurrentImage));
            }
            Click(Bottom, "Fixation Disparity");
            foreach (string test in new string[] { "FD H White", "FD H Black", "FD V White", "FD V Black" })
            {
                Click(Bottom, test);
                string before = Signature(GlobalCollection.CurrentImage);
                Turn(120);
                Assert.NotEqual(before, Signature(GlobalCollection.CurrentImage));
            }

            // Aneisokonia: the wheel and a drag turn the bars; a click where the arc shows
            // (pointer at right angles to the bars) jumps them a quarter turn.
            Click(Top, "Binocular");
            Assert.Equal("Aneisokonia", Get("customTestName"));
            int angle = GlobalCollection.NextRotateAngle;
            string before2 = Signature(GlobalCollection.CurrentImage);
            Turn(120);
            Assert.Equal(angle + 1, GlobalCollection.NextRotateAngle);
            Drag(300, 330);
            Assert.Equal(angle + 11, GlobalCollection.NextRotateAngle);
            Assert.NotEqual(before2, Signature(GlobalCollection.CurrentImage));
            GlobalCollection.NextRotateAngle = 100;
            Main.Spectrum_MouseMove(Main, new MouseEventArgs(MouseButtons.None, 0, 790, 300, 0));
            Call("pbTest_MouseDown", Main, new MouseEventArgs(MouseButtons.Left, 1, 790, 300, 0));
            Call("pbTest_Click", Main, EventArgs.Empty);
            Assert.Equal(190, GlobalCollection.NextRotateAngle);
        }

        [Fact]
        public void RightClickSetsTheDefaultTestForTheNextStart()
        {
            GlobalCollection.AlternateDefaultsEnabled = true;
            Click(Top, "Binocular");
            ToolStripItem rg8 = Bottom.Items.Cast<ToolStripItem>().First(i => i.Text == "RG8");
            typeof(ToolStripItem).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(rg8, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            GlobalCollection.AlternateDefaultsEnabled = false;

            // The next start: the data loaded again, the Binocular menu opens on RG8.
            Main.Dispose();
            GlobalCollection.LoadUserProfiles();
            GlobalCollection.GetMenuItems();
            Main = new frmSpectrum();
            Main.LoadUserSettings();
            IntPtr handle = Main.Handle;
            Top = (ToolStrip)Main.Controls.Find("tsTop", true)[0];
            Click(Top, "Binocular");
            Assert.Equal("RG8", Current.Name);
        }

        [Fact]
        public void SideStripEditorsSaveOrRestoreAndRandomizeRedraws()
        {
            GlobalCollection.CanvasSize = new Size(1600, 1200);
            Click(Top, "VA");
            Size size = Main.ToolbarScalingSize;
            ((ToolStrip)Main.Controls.Find("tsSide", true)[0]).Items[0].PerformClick();
            Control edit = Main.Controls.OfType<Spectrum.Controls.Options.ToolbarIconSizeEdit>().Single();
            ((NumericUpDown)edit.Controls.Find("numToolBarIconSize", true)[0]).Value = 40;
            Assert.Equal(new Size(40, 40), Main.ToolbarScalingSize);
            Press(edit, "btnCancel");
            Assert.Equal(size, Main.ToolbarScalingSize);
            ((ToolStrip)Main.Controls.Find("tsSide", true)[0]).Items[0].PerformClick();
            ((NumericUpDown)edit.Controls.Find("numToolBarIconSize", true)[0]).Value = 40;
            Press(edit, "btnSave");
            Assert.Equal(new Size(40, 40), Main.ToolbarScalingSize);
            Assert.Equal("40,40", SpectrumSettings.Settings["-1", "ToolbarIconSize"].Data);

            double ratio = Main.VALineHeightRatio;
            ((ToolStrip)Main.Controls.Find("tsSide", true)[0]).Items[1].PerformClick();
            Control va = Main.Controls.OfType<Spectrum.Controls.Options.VALineSpaceEdit>().Single();
            ((NumericUpDown)va.Controls.Find("numVerticalDistance", true)[0]).Value = (decimal)ratio + 1;
            Assert.Equal(ratio + 1, Main.VALineHeightRatio);
            Press(va, "btnCancel");
            Assert.Equal(ratio, Main.VALineHeightRatio);
            ((ToolStrip)Main.Controls.Find("tsSide", true)[0]).Items[1].PerformClick();
            ((NumericUpDown)va.Controls.Find("numVerticalDistance", true)[0]).Value = (decimal)ratio + 1;
            Press(va, "btnSave");
            SpectrumSettings.Settings.LoadSettings();
            Assert.Equal((ratio + 1).ToString(System.Globalization.CultureInfo.InvariantCulture), SpectrumSettings.Settings["-1", "VALineHeightRatio"].Data);

            // Random letters may come out as they were: one of a few redraws differs.
            string before = Signature(GlobalCollection.CurrentImage);
            for (int i = 0; i < 5 && before == Signature(GlobalCollection.CurrentImage); i++)
                ((ToolStripButton)Get("tsRandomize")).PerformClick();
            Assert.NotEqual(before, Signature(GlobalCollection.CurrentImage));
        }

        // The album's ExtraAction as the menu tables give it.
        void AlbumActions(string extraAction)
        {
            DatabaseObject.DoNonQuery("UPDATE ThirdLevel SET ExtraAction = @p0 WHERE TestID = 15", extraAction);
            GlobalCollection.GetMenuItems();
            Main.LoadUserSettings();
            Click(Top, "Images");
        }

        [Fact]
        public void SlideshowItemWithRunOneStartsAtOnceWithItsTimeout()
        {
            AlbumActions("Slideshow:1:1;scroll;LoadImagesFromFolder");
            Assert.True((bool)Get("SlideRun"));
            Assert.Equal(1000, Get("SlideTimeout"));
            for (DateTime end = DateTime.Now.AddSeconds(5); DateTime.Now < end && (int)Get("imgFolderPos") == 0; Thread.Sleep(20))
                Application.DoEvents();
            Assert.NotEqual(0, Get("imgFolderPos"));
            Click(Top, "Binocular");
            Assert.False((bool)Get("SlideRun"));
        }

        [Fact]
        public void DescendingOrderStartsAtTheLastPictureOnlyWhenItComesFirst()
        {
            AlbumActions("Order:Desc;scroll;LoadImagesFromFolder");
            Assert.Equal(2, Get("imgFolderPos"));
            // The wheel towards the user steps down in descending order.
            Turn(-120);
            Assert.Equal(1, Get("imgFolderPos"));

            AlbumActions("Order:Asc;LoadImagesFromFolder");
            Set("imgFolderPos", 0);
            AlbumActions("LoadImagesFromFolder;Order:Desc");
            Assert.Equal(0, Get("imgFolderPos"));

            // An album with no pictures yet.
            foreach (string picture in Directory.GetFiles(Album))
                File.Delete(picture);
            AlbumActions("Order:Desc;LoadImagesFromFolder");
            Assert.Equal(0, Get("imgFolderPos"));
        }

        [Fact]
        public void DisplayStretchSizesTheTestsPictureToTheScreen()
        {
            DatabaseObject.DoNonQuery("UPDATE SecondLevel SET ExtraAction = 'Display:Stretch' WHERE TestID = 12");
            GlobalCollection.GetMenuItems();
            Main.LoadUserSettings();
            Click(Top, "Info");
            Assert.Equal(PictureBoxSizeMode.StretchImage, GlobalCollection.SizeMode);
            Click(Top, "Images");
            Assert.Equal(PictureBoxSizeMode.Zoom, GlobalCollection.SizeMode);
        }
    }
}
