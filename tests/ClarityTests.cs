using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Clarity;
using Xunit;

namespace Tests
{
    // The dispensing assistant's screen in a test form, as dlgDispensingAssistant hosts it. Its
    // content pictures are placeholders that all look alike, so the content part's resources are
    // read through a manager that names each picture it gives (Tag) and keeps the names asked for.
    // Forms are made one test at a time with the other GUI tests.
    [Collection("Spectrum.dat")]
    public class ClarityTests : IDisposable
    {
        internal class NamedPictures : ResourceManager
        {
            public List<string> Asked = new List<string>();

            public override object GetObject(string name, CultureInfo culture)
            {
                Asked.Add(name);
                Bitmap b = new Bitmap(1100, 1200);
                b.Tag = name;
                return b;
            }
        }

        static readonly FieldInfo ContentManager = typeof(ClarityContent.Properties.Resources).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
        readonly NamedPictures pictures = new NamedPictures();
        readonly List<Form> forms = new List<Form>();

        public ClarityTests()
        {
            ContentManager.SetValue(null, pictures);
            File.Delete("DispensingSettings.ini");
        }

        public void Dispose()
        {
            foreach (Form f in forms)
                f.Dispose();
            ContentManager.SetValue(null, null);
            File.Delete("DispensingSettings.ini");
        }

        scrLensRecommendation Open()
        {
            Form f = new Form();
            f.Size = new Size(1000, 700);
            scrLensRecommendation scr = new scrLensRecommendation();
            scr.Dock = DockStyle.Fill;
            f.Controls.Add(scr);
            scr.LoadData();
            forms.Add(f);
            f.Show();
            Application.DoEvents();
            return scr;
        }

        static string Picture(scrLensRecommendation scr)
        {
            return (string)((Image)typeof(scrLensRecommendation).GetField("mainImage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scr)).Tag;
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        static T Child<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
                if (c is T)
                    return (T)c;
            return null;
        }

        [Fact]
        public void EachDesignCoatingAndSceneChoiceShowsThatContentPicture()
        {
            scrLensRecommendation scr = Open();
            Assert.Equal("indoor_sv", Picture(scr));

            scr.ItemClicked("Bifocal");
            Assert.Equal("indoor_bf", Picture(scr));
            scr.ItemClicked("Office");
            Assert.Equal("office_bf", Picture(scr));
            scr.ItemClicked("Outdoor");
            Assert.Equal("outdoor_bf_trans", Picture(scr));
            scr.ItemClicked("Transitions");
            Assert.Equal("outdoor_bf", Picture(scr));
            scr.ItemClicked("Single Vision Far");
            Assert.Equal("ourdoor_sv_far", Picture(scr));

            pictures.Asked.Clear();
            scr.ItemClicked("Anti-Reflex Coating");
            Find<PictureBox>(scr, "pbMain").Refresh();
            Assert.Contains("arc", pictures.Asked);
        }

        [Fact]
        public void OptionsChangeTheDefaultsInForceAtTheNextOpen()
        {
            scrLensRecommendation scr = Open();
            scr.ItemClicked("Options");
            dlgOptions options = Child<dlgOptions>(scr);
            Assert.True(options.Visible);
            options.DefaultLensDesign = "Multifocal";
            options.DefaultCoatingsARC = false;
            options.DefaultCoatingstransitions = false;
            options.DefaultPreviewEnvironment = "Office";
            options.ServerAddress = "127.0.0.1";
            options.PracticeName = "Test Practice";
            options.Telno = "012 345";
            Find<Button>(options, "btnSave").PerformClick();
            Assert.False(options.Visible);

            scrLensRecommendation next = Open();

            Assert.Equal("Multifocal", next.LensDesign);
            Assert.False(next.ARC);
            Assert.False(next.Transitions);
            Assert.Equal("office_mf", Picture(next));
            Assert.Equal("127.0.0.1", next.ClientConn.IP);
            Assert.Equal("Test Practice", Child<dlgOptions>(next).PracticeName);
        }

        [Fact]
        public void LabOrderSendsBothPairsToTheLabBridge()
        {
            int port = StandInTests.FreePort();
            StandIns.LabBridge bridge = new StandIns.LabBridge();
            bridge.Start(port);
            scrLensRecommendation scr = Open();
            scr.ClientConn.Port = port;
            scr.SetServerAddress("127.0.0.1");

            scr.ItemClicked("Bifocal");
            scr.ItemClicked("Lab Order");
            dlgObnovikExport order = Child<dlgObnovikExport>(scr);
            Assert.True(order.Visible);
            order.OrderRef = "1234";
            Find<CheckBox>(order, "chkSend2ndOrder").Checked = true;
            Find<ComboBox>(order, "cb2ndPairLens").SelectedItem = "SV Near";
            Find<CheckBox>(order, "chk2ndPairAntiReflex").Checked = true;
            Find<TextBox>(order, "txt2ndPairTintCode").Text = "G15";
            Find<Button>(order, "btnExport").PerformClick();

            bridge.Stop();
            Assert.Equal(new[] { "Ref:1234;Lens:NGTUD28GR6;Coatings:Transitions:ARC", "Ref:1234B;Lens:ESTEL15;Coatings:ARC;Tint:G15" }, bridge.Orders.ToArray());
        }

        [Fact]
        public void PrintAsksTheHostForTheImagesAndShowsThePrintPreview()
        {
            scrLensRecommendation scr = Open();
            List<string> asked = new List<string>();
            scr.PrintImageRequested += delegate (string ImageName)
            {
                asked.Add(ImageName);
                return new Bitmap(1100, 1200);
            };
            bool previewShown = false;
            System.Windows.Forms.Timer close = new System.Windows.Forms.Timer();
            close.Interval = 500;
            // Closes what printing opens over the test form: the preview and, with no printer
            // installed, the framework's message saying so.
            close.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    if (!forms.Contains(f))
                        open.Add(f);
                open.Reverse();
                foreach (Form f in open)
                {
                    previewShown |= f is PrintPreviewDialog;
                    f.Close();
                }
            };
            close.Start();
            scr.ItemClicked("Multifocal");
            scr.ItemClicked("Transitions");

            scr.ItemClicked("Print");

            close.Dispose();
            Assert.True(previewShown);
            Assert.Equal(new[] { "Multifocal", "Anti reflex coating" }, asked.ToArray());
        }

        [Fact]
        public void ExitRaisesExitingAndHidesTheHostForm()
        {
            scrLensRecommendation scr = Open();
            bool exiting = false;
            scr.Exiting += delegate { exiting = true; };

            scr.ItemClicked("Exit");

            Assert.True(exiting);
            Assert.False(scr.ParentForm.Visible);
        }
        [Fact]
        public void DefaultsSettingOfTheMainProgramIsHandedToTheScreen()
        {
            Spectrum.dlgDispensingAssistant dlg = new Spectrum.dlgDispensingAssistant();
            forms.Add(dlg);

            dlg.SetSettings("Bifocal;ARC:0;Transitions:1;Environment:Outdoor");
            dlg.Show();
            Application.DoEvents();

            Assert.Equal("outdoor_bf_trans", Picture(dlg.scrLensRecommendation1));
            Assert.False(dlg.scrLensRecommendation1.ARC);
        }
    }
}
