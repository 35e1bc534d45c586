using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Clarity;
using Libraries;
using Spectrum;
using Xunit;

namespace Tests
{
    // The group content and the dispensing assistant in the running program, through StartTests'
    // harness: two starts on one copy of Spectrum.dat. The first joins the default group from the
    // content stand-in (the licence type is set in the test's setup, behind the feature gate) and
    // saves the assistant's options; the second applies the installed feature and drives the
    // assistant behind the expired licence's message, answered No at the end.
    [Collection("Spectrum.dat")]
    public class InProgramContentTests
    {
        static Lazy<string[][]> Runs = new Lazy<string[][]>(delegate
        {
            string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".dat");
            Environment.SetEnvironmentVariable("SPECTRUM_START_DAT", path);
            string[][] runs = new string[][]
            {
                StartTests.RunStartInOwnProcess("Tests.InProgramContentTests.FirstStart"),
                StartTests.RunStartInOwnProcess("Tests.InProgramContentTests.SecondStart")
            };
            Environment.SetEnvironmentVariable("SPECTRUM_START_DAT", null);
            File.Delete(path);
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DispensingSettings.ini"));
            return runs;
        });

        [OwnProcessFact]
        public void FirstStart()
        {
            StartTests.RunProgram(StartFirst);
        }

        static void StartFirst()
        {
            StartTests.StartServersAndDrive(DriveFirst);
            SpectrumSettings.Settings["-1", "LicenceType"].Data = "Premium";
            SpectrumSettings.Settings["-1", "LicenceType"].Save();
        }

        [OwnProcessFact]
        public void SecondStart()
        {
            StartTests.RunProgram(StartSecond);
        }

        static void StartSecond()
        {
            StartTests.StartServersAndDrive(DriveSecond);
        }

        static frmSpectrum StartMain()
        {
            Form splash = StartTests.OpenForm(delegate(Form f) { return f is frmSplash && f.Controls.Find("btnStart", true)[0].Enabled; }, 120);
            StartTests.Report("APPLIED " + GlobalCollection.GetTestByDesc("About the practice").Name);
            for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end && Convert.ToInt32(DatabaseObject.GetValue("SELECT COUNT(*) FROM Features")) == 0; )
                Thread.Sleep(500);
            StartTests.Report("GROUP " + SpectrumSettings.Settings["-1", "GroupName"].Data + " FEATURE " + DatabaseObject.GetValue("SELECT Name FROM Features"));
            splash.BeginInvoke(new MethodInvoker(delegate() { ((Button)splash.Controls.Find("btnStart", true)[0]).PerformClick(); }));
            frmSpectrum main = (frmSpectrum)StartTests.OpenForm(delegate(Form f) { return f is frmSpectrum && f.Visible; }, 60);
            StartTests.OpenForm(delegate(Form f) { return f.Text == "Warning" && f.Visible; }, 60);
            main.Invoke(new MethodInvoker(delegate()
            {
                ((ToolStrip)main.Controls.Find("tsTop", true)[0]).Items.Cast<ToolStripItem>().First(i => i.Text == "Clarity").PerformClick();
            }));
            StartTests.Report("CLARITY " + main.DispensingAssistant.Visible);
            return main;
        }

        static void Do(frmSpectrum main, MethodInvoker Step)
        {
            main.Invoke(Step);
        }

        static void AnswerNo()
        {
            Form box = StartTests.OpenForm(delegate(Form f) { return f.Text == "Warning" && f.Visible; }, 60);
            box.BeginInvoke(new MethodInvoker(delegate() { box.DialogResult = DialogResult.No; }));
            Thread.Sleep(30000);
        }

        static void DriveFirst()
        {
            frmSpectrum main = StartMain();
            scrLensRecommendation scr = main.DispensingAssistant.scrLensRecommendation1;
            Do(main, delegate()
            {
                scr.ItemClicked("Options");
                Clarity.dlgOptions options = scr.Controls.OfType<Clarity.dlgOptions>().First();
                options.DefaultLensDesign = "Multifocal";
                options.DefaultCoatingstransitions = false;
                options.DefaultPreviewEnvironment = "Office";
                options.ServerAddress = "127.0.0.1";
                ((Button)options.Controls.Find("btnSave", true)[0]).PerformClick();
                scr.ItemClicked("Exit");
            });
            AnswerNo();
        }

        static void DriveSecond()
        {
            ClarityTests.NamedPictures pictures = new ClarityTests.NamedPictures();
            typeof(ClarityContent.Properties.Resources).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, pictures);
            int port = StandInTests.FreePort();
            StandIns.LabBridge bridge = new StandIns.LabBridge();
            bridge.Start(port);

            frmSpectrum main = StartMain();
            dlgDispensingAssistant dlg = main.DispensingAssistant;
            scrLensRecommendation scr = dlg.scrLensRecommendation1;
            FieldInfo picture = typeof(scrLensRecommendation).GetField("mainImage", BindingFlags.NonPublic | BindingFlags.Instance);
            Do(main, delegate() { StartTests.Report("DEFAULTS " + scr.LensDesign + " " + scr.Transitions + " " + ((System.Drawing.Image)picture.GetValue(scr)).Tag); });

            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            main.BeginInvoke(new MethodInvoker(delegate() { scr.ItemClicked("Print"); }));
            // Closes what printing opens (the preview; with no printer, the framework's message).
            for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end; Thread.Sleep(500))
                Do(main, delegate()
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).Where(f => f.Text != "Warning").Reverse().ToList())
                    {
                        if (f is PrintPreviewDialog)
                            StartTests.Report("PREVIEW");
                        f.Close();
                    }
                });
            StartTests.Report("ASKED " + GlobalCollection.GetTestByDesc("Multifocal").ImagesLoaded + " " + GlobalCollection.GetTestByDesc("Anti reflex coating").ImagesLoaded);

            Do(main, delegate()
            {
                scr.ItemClicked("Bifocal");
                StartTests.Report("PICTURE " + ((System.Drawing.Image)picture.GetValue(scr)).Tag);
                StartTests.Report("LAB " + scr.ClientConn.IP);
                scr.ClientConn.Port = port;
                scr.ItemClicked("Lab Order");
                dlgObnovikExport order = scr.Controls.OfType<dlgObnovikExport>().First();
                order.OrderRef = "B1";
                ((Button)order.Controls.Find("btnExport", true)[0]).PerformClick();
                scr.ItemClicked("Exit");
                StartTests.Report("EXIT " + dlg.Visible + " " + main.Visible);
            });
            StartTests.Report("ORDER " + string.Join("|", bridge.Orders.ToArray()));

            // The remote's code, raised as the remote's own thread raises it.
            ((Delegate)typeof(RemoteHID.RemoteHID).GetField("RemoteButtonPressed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GlobalCollection.myRemote)).DynamicInvoke("N804090\r");
            Do(main, delegate() { StartTests.Report("REMOTE " + dlg.Visible); });
            AnswerNo();
        }

        [Fact]
        public void FirstStartJoinsTheDefaultGroupAndTheNextAppliesItsFeature()
        {
            string[][] runs = Runs.Value;
            Assert.Contains("GROUP OptometryZA FEATURE Practice Info", runs[0]);
            Assert.Contains("APPLIED ", runs[0]);
            Assert.Contains("APPLIED Practice Info", runs[1]);
        }

        [Fact]
        public void DispensingAssistantOpensFromTheMainWindowAndDoesItsJobs()
        {
            string[] run = Runs.Value[1];
            Assert.Contains("CLARITY True", run);
            Assert.Contains("DEFAULTS Multifocal False office_mf", run);
            Assert.Contains("PREVIEW", run);
            Assert.Contains("ASKED True True", run);
            Assert.Contains("PICTURE office_bf", run);
            Assert.Contains("LAB 127.0.0.1", run);
            Assert.Contains("ORDER Ref:B1;Lens:PFT28;Coatings:ARC", run);
            Assert.Contains("EXIT False True", run);
            Assert.Contains("REMOTE True", run);
            Assert.Equal("PROCESS ENDED", run[run.Length - 1]);
        }
    }
}
