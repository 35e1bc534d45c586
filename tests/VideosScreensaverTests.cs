using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Spectrum;
using Spectrum.Controls;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    // The Videos button and the screensaver of the running program, driven behind the expired
    // licence's message (left unanswered until the end, then answered No, which ends the process).
    [Collection("Spectrum.dat")]
    public class VideosScreensaverTests
    {
        static Lazy<string[]> Run = new Lazy<string[]>(() => RunStartInOwnProcess("Tests.VideosScreensaverTests.ProgramPlaysVideosAndShowsTheScreensaverBehindTheLicenceMessage"));

        static Form OpenForm(Func<Form, bool> match)
        {
            return StartTests.OpenForm(match, 120) ?? throw new TimeoutException();
        }

        static void Click(Form main, string strip, string text)
        {
            main.Invoke(new MethodInvoker(delegate()
            {
                ((ToolStrip)main.Controls.Find(strip, true)[0]).Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
            }));
        }

        // Each player: where it is shown, its play state, mute and playlist.
        static void ReportPlayers(Form main, string step)
        {
            main.Invoke(new MethodInvoker(delegate()
            {
                foreach (string name in new string[] { "vidPlayerPractitioner", "vidPlayerPatient" })
                {
                    ucVideo v = (ucVideo)typeof(frmSpectrum).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    AxWMPLib.AxWindowsMediaPlayer p = v.Controls.OfType<AxWMPLib.AxWindowsMediaPlayer>().Single();
                    string list = p.currentPlaylist == null ? "" : string.Join(",", Enumerable.Range(0, p.currentPlaylist.count)
                        .Select(i => Path.GetFileName(p.currentPlaylist.get_Item(i).sourceURL)).OrderBy(s => s));
                    Report(step + " " + name + " " + (v.Parent == null ? "-" : v.Parent.GetType().Name) + " " + v.PlayState + " mute=" + p.settings.mute + " " + list);
                }
            }));
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new Control[] { x }.Concat(All(x)));
        }

        static void OnClick(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        // The program runs in an application domain of its own, as Spectrum.exe with its
        // Spectrum.exe.config (as StartTests runs it); Drive runs beside it there.
        [OwnProcessFact]
        public void ProgramPlaysVideosAndShowsTheScreensaverBehindTheLicenceMessage()
        {
            RunProgram(StartDriver);
        }

        static void StartDriver()
        {
            StartServersAndDrive(Drive);
        }

        static void Drive()
        {
            Form splash = OpenForm(f => f is frmSplash && f.Controls.Find("btnStart", true)[0].Enabled);
            splash.BeginInvoke(new MethodInvoker(delegate() { ((Button)splash.Controls.Find("btnStart", true)[0]).PerformClick(); }));
            Form main = OpenForm(f => f is frmSpectrum && f.Visible);
            Form box = OpenForm(f => f.Text == "Warning" && f.Visible);
            try
            {
                DriveVideosAndScreensaver(main);
            }
            catch (Exception e)
            {
                Report("ERROR " + e);
            }
            box.BeginInvoke(new MethodInvoker(delegate() { box.DialogResult = DialogResult.No; }));
        }

        static void DriveVideosAndScreensaver(Form main)
        {
            // Videos, beside the program: a category with two files, and an empty one.
            string videos = Path.Combine(Application.StartupPath, "Videos");
            bool existed = Directory.Exists(videos);
            string picked = Path.Combine(Path.GetTempPath(), "picked" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".mp4");
            File.WriteAllText(picked, "");
            try
            {
                Directory.CreateDirectory(Path.Combine(videos, "Vision"));
                Directory.CreateDirectory(Path.Combine(videos, "Lenses"));
                File.WriteAllText(Path.Combine(videos, "Lenses", "a.mp4"), "");
                File.WriteAllText(Path.Combine(videos, "Lenses", "b.wmv"), "");
                Click(main, "tsTop", "Videos");
                Click(main, "tsBottom", "Lenses");
                ReportPlayers(main, "LENSES");
                Click(main, "tsBottom", "Vision");
                // The empty category's no-video panel: its click asks for files to copy in.
                main.BeginInvoke(new MethodInvoker(delegate() { OnClick(((frmSpectrum)main).Controls.OfType<ucVideo>().Single().Controls.Find("pnlNoVideos", true)[0]); }));
                Form dialog = OpenForm(f => f.Visible && f.Text == "Select video file..");
                dialog.Invoke(new MethodInvoker(delegate()
                {
                    All(dialog).OfType<ComboBox>().First(c => c.Text == "").Text = picked;
                    All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }));
                for (int i = 0; i < 50 && dialog.Visible; i++)
                    Thread.Sleep(100);
                ReportPlayers(main, "VISION");
                Report("COPIED " + string.Join(",", Directory.GetFiles(Path.Combine(videos, "Vision")).Select(Path.GetFileName)));
                Click(main, "tsTop", "VA");
                ReportPlayers(main, "HIDDEN");
            }
            finally
            {
                if (!existed)
                    Directory.Delete(videos, true);
                File.Delete(picked);
            }

            // Screensaver pictures: each display's folder gets its own colours, three for the
            // patient and two for the practitioner.
            string pictures = Path.Combine(Path.GetTempPath(), "Screensaver" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Color[][] colours = { new Color[] { Color.Red, Color.Lime, Color.Blue }, new Color[] { Color.Yellow, Color.Cyan } };
            string[] displays = { "PatientDisplay", "PractitionerDisplay" };
            foreach (string aspect in new string[] { "Wide", "Square" })
                for (int d = 0; d < 2; d++)
                {
                    Directory.CreateDirectory(Path.Combine(pictures, aspect, displays[d]));
                    for (int i = 0; i < colours[d].Length; i++)
                        using (Bitmap b = new Bitmap(8, 8))
                        {
                            using (Graphics g = Graphics.FromImage(b))
                                g.Clear(colours[d][i]);
                            b.Save(Path.Combine(pictures, aspect, displays[d], i + ".png"));
                        }
                }
            Type screensaver = typeof(frmSpectrum).Assembly.GetType("Spectrum.Screensaver");
            screensaver.GetField("ScreensaverDir").SetValue(null, pictures);
            screensaver.GetField("DisplayTime").SetValue(null, 300);
            GlobalCollection.ScreensaverDelayInSeconds = true;
            GlobalCollection.ScreensaverDelay = 1;
            GlobalCollection.ScreensaverEnabled = true;
            for (int t = 0; t < 60; t++)
            {
                Thread.Sleep(100);
                if (GlobalCollection.ScreensaverActive && GlobalCollection.ScreensaverPatientImage != null)
                {
                    Report("PATIENT " + ((Bitmap)GlobalCollection.CurrentPatientImage).GetPixel(0, 0).Name);
                    Report("PRACTITIONER " + ((Bitmap)GlobalCollection.CurrentImage).GetPixel(0, 0).Name);
                }
            }
            main.Invoke(new MethodInvoker(delegate()
            {
                OnClick(main.Controls.Find("pbTest", true)[0]);
                Report("CLICKED " + GlobalCollection.ScreensaverActive + " " + (GlobalCollection.CurrentImage == GlobalCollection.ScreensaverPractitionerImage));
            }));
            GlobalCollection.ScreensaverEnabled = false;
            Directory.Delete(pictures, true);
        }

        [Fact]
        public void VideosPlaysACategoryOnBothPlayersCopiesPickedFilesIntoAnEmptyOneAndStopsWhenHidden()
        {
            string[] run = Run.Value;
            Assert.Contains("LENSES vidPlayerPractitioner frmSpectrum wmppsPlaying mute=False a.mp4,b.wmv", run);
            Assert.Contains("LENSES vidPlayerPatient frmCloned wmppsPlaying mute=True a.mp4,b.wmv", run);
            string picked = run.Single(l => l.StartsWith("COPIED ")).Substring(7);
            Assert.StartsWith("picked", picked);
            Assert.Contains("VISION vidPlayerPractitioner frmSpectrum wmppsPlaying mute=False " + picked, run);
            Assert.Contains("VISION vidPlayerPatient frmCloned wmppsPlaying mute=True " + picked, run);
            Assert.Contains("HIDDEN vidPlayerPractitioner - wmppsStopped mute=False " + picked, run);
            Assert.Contains("HIDDEN vidPlayerPatient - wmppsStopped mute=True " + picked, run);
        }

        [Fact]
        public void ScreensaverShowsEachDisplaysPicturesInTurnAfterTheIdleDelayAndAClickHidesIt()
        {
            string[] run = Run.Value;
            Assert.Equal(new string[] { "PATIENT ff0000ff", "PATIENT ff00ff00", "PATIENT ffff0000" }, run.Where(l => l.StartsWith("PATIENT ")).Distinct().OrderBy(s => s));
            Assert.Equal(new string[] { "PRACTITIONER ff00ffff", "PRACTITIONER ffffff00" }, run.Where(l => l.StartsWith("PRACTITIONER ")).Distinct().OrderBy(s => s));
            Assert.Contains("CLICKED False False", run);
        }
    }
}
