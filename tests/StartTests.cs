using System;
using System.Diagnostics;
using System.Drawing;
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
    // Runs only in the process that StartTests starts for it: the program ends that process.
    public class OwnProcessFactAttribute : FactAttribute
    {
        public OwnProcessFactAttribute()
        {
            if (Environment.GetEnvironmentVariable("SPECTRUM_START_REPORT") == null)
                Skip = "runs in its own process, started by StartTests";
        }
    }

    [Collection("Spectrum.dat")]
    public class StartTests
    {
        static string Build = AppDomain.CurrentDomain.BaseDirectory;
        static Lazy<string[]> StartRun = new Lazy<string[]>(delegate { return RunStartInOwnProcess("Tests.StartTests.ProgramStartsAndTheExpiredLicenceEndsIt"); });

        // The program's own Main in a process of its own (the test Method runs it), on a copy of
        // the built Spectrum.dat; returns the lines the driver wrote and whether the process ended
        // before the runner did. Setup may add to the process's environment.
        internal static string[] RunStartInOwnProcess(string Method, Action<ProcessStartInfo> Setup = null)
        {
            string report = Path.Combine(Path.GetTempPath(), "SpectrumStart-" + Guid.NewGuid().ToString("N") + ".txt");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Environment.GetCommandLineArgs()[0] + "\" \"" + typeof(StartTests).Assembly.Location
                + "\" -noshadow -method " + Method);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.WorkingDirectory = Build;
            psi.EnvironmentVariables["SPECTRUM_START_REPORT"] = report;
            if (Setup != null)
                Setup(psi);
            using (Process p = Process.Start(psi))
            {
                System.Text.StringBuilder output = new System.Text.StringBuilder();
                p.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (output) output.AppendLine(e.Data); };
                p.BeginOutputReadLine();
                bool ended = p.WaitForExit(240000);
                if (!ended)
                    p.Kill();
                Assert.True(ended, "the program did not end");
                p.WaitForExit();
                string[] lines = File.Exists(report) ? File.ReadAllLines(report) : new string[0];
                File.Delete(report);
                // Nothing reported: the exit code and the end of the program's output tell where it stopped.
                if (lines.Length == 0)
                    lines = new[] { "EXIT CODE " + p.ExitCode }.Concat(output.ToString().Split('\n').Where(l => l.Trim() != "" && !l.StartsWith("  at ")).Reverse().Take(3).Reverse()).ToArray();
                // The runner prints its summary only when the test returns: an ended program never lets it.
                Array.Resize(ref lines, lines.Length + 1);
                lines[lines.Length - 1] = output.ToString().Contains("TEST EXECUTION SUMMARY") ? "RUNNER FINISHED" : "PROCESS ENDED";
                return lines;
            }
        }

        // A run that continues an earlier one names its copy in SPECTRUM_START_DAT.
        internal static string CopyOfSpectrumDat()
        {
            string path = Environment.GetEnvironmentVariable("SPECTRUM_START_DAT") ?? Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".dat");
            if (!File.Exists(path))
                File.Copy(Path.Combine(Build, "Spectrum.dat"), path);
            // DatabaseObject keeps its connection open: a new one is opened on the new path.
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
            // The program keeps its database path in its settings; under the test runner its
            // start folder is the runner's, so the copy is named there.
            SpectrumSettings.Settings.LoadSettings();
            SpectrumSettings.Settings["-1", "DBPath"].Data = path;
            SpectrumSettings.Settings["-1", "DBPath"].Save();
            return path;
        }

        // The loads of DataLoader.LoadData, for user 1.
        internal static void LoadData()
        {
            GlobalCollection.Init();
            GlobalCollection.LoadUserProfiles();
            GlobalCollection.LoadPriorityTestList();
            GlobalCollection.LoadLanguages();
            GlobalCollection.GetVAList();
            GlobalCollection.GetVAUserSettings();
            GlobalCollection.LoadSequences();
            GlobalCollection.GetMenuItems();
            GlobalCollection.UserID = 1;
        }

        // Runs Act from the message loop of the modal dialog that is shown next.
        internal static void WhenShown(Action Act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 300;
            timer.Tick += delegate { timer.Dispose(); Act(); };
            timer.Start();
        }

        internal static Form OpenForm(Func<Form, bool> match, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
            {
                try
                {
                    foreach (Form f in Application.OpenForms)
                        if (match(f))
                            return f;
                }
                catch (InvalidOperationException)
                {
                }
            }
            return null;
        }

        internal static void Report(string line)
        {
            File.AppendAllText(Environment.GetEnvironmentVariable("SPECTRUM_START_REPORT"), line + Environment.NewLine);
        }

        // The program runs in an application domain of its own, as Spectrum.exe with its
        // Spectrum.exe.config; the driver below runs beside it there.
        [OwnProcessFact]
        public void ProgramStartsAndTheExpiredLicenceEndsIt()
        {
            RunProgram(StartDriver);
        }

        internal static void RunProgram(CrossAppDomainDelegate StartDriver)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Build;
            setup.ConfigurationFile = Path.Combine(Build, "Spectrum.exe.config");
            AppDomain program = AppDomain.CreateDomain("Spectrum", null, setup);
            program.DoCallBack(StartDriver);
            program.ExecuteAssembly(Path.Combine(Build, "Spectrum.exe"));
            Report("PROGRAM RETURNED");
        }

        static void StartDriver()
        {
            StartServersAndDrive(Drive);
        }

        internal static void StartServersAndDrive(ThreadStart Drive)
        {
            CopyOfSpectrumDat();
            // The group content the first start fetches comes from the stand-in on 127.0.0.1.
            try
            {
                new StandIns.StandInServers(Path.Combine(Build, "StandIns")).Start();
            }
            catch (System.Net.Sockets.SocketException)
            {
                // Already served on this machine.
            }
            new Thread(delegate()
            {
                try
                {
                    Drive();
                }
                catch (Exception e)
                {
                    Report("DRIVER FAILED " + e);
                    Environment.Exit(1);
                }
            }) { IsBackground = true }.Start();
        }

        // What the user does: waits for the loaded splash, presses START, sees the main window,
        // answers Yes to the licence message, goes back to the splash with L, answers Yes to the
        // message there, presses START again, and answers No when the message comes back.
        static void Drive()
        {
            Form splash = OpenForm(delegate(Form f) { return f is frmSplash && f.Controls.Find("btnStart", true)[0].Enabled; }, 120);
            ComboBox users = (ComboBox)splash.Controls.Find("cmbUsers", true)[0];
            Report("USER " + splash.Invoke(new Func<object>(delegate() { return users.Text; })));
            MethodInvoker start = delegate() { ((Button)splash.Controls.Find("btnStart", true)[0]).PerformClick(); };
            splash.BeginInvoke(start);

            Form main = OpenForm(delegate(Form f) { return f is frmSpectrum && f.Visible; }, 60);
            ToolStrip top = (ToolStrip)main.Controls.Find("tsTop", true)[0];
            main.Invoke(new MethodInvoker(delegate()
            {
                foreach (ToolStripItem item in top.Items)
                    Report("MENU " + item.Text);
            }));

            for (int i = 0; i < 2; i++)
            {
                Form yes = OpenForm(delegate(Form f) { return f.Text == "Warning" && f.Visible; }, 60);
                yes.BeginInvoke(new MethodInvoker(delegate() { yes.DialogResult = DialogResult.Yes; }));
                OpenForm(delegate(Form f) { return f == main && !yes.Visible; }, 30);
                main.BeginInvoke(new MethodInvoker(delegate()
                {
                    typeof(frmSpectrum).GetMethod("frmSpectrum_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, new KeyEventArgs(Keys.L) });
                }));
                if (OpenForm(delegate(Form f) { return f == splash && f.Visible && f.Enabled && !main.Visible && !main.Modal; }, 30) != null)
                    Report("SPLASH ENABLED");
                // The message comes back at the splash too; START follows its answer.
                Form atSplash = OpenForm(delegate(Form f) { return f.Text == "Warning" && f.Visible && !main.Visible; }, 30);
                atSplash.BeginInvoke(new MethodInvoker(delegate() { atSplash.DialogResult = DialogResult.Yes; }));
                OpenForm(delegate(Form f) { return f == splash && f.Enabled && !atSplash.Visible; }, 30);
                FieldInfo glyph = typeof(frmSpectrum).GetField("ContrastGlyphButton", BindingFlags.NonPublic | BindingFlags.Instance);
                object loaded = glyph.GetValue(main);
                splash.BeginInvoke(start);
                if (OpenForm(delegate(Form f) { return f == main && f.Visible && top.Visible; }, 30) != null)
                    Report("MAIN AGAIN");
                // Load, which makes the glyph button and starts the licence thread, runs only once.
                if (glyph.GetValue(main) == loaded)
                    Report("NOT LOADED AGAIN");
            }
            Form box = OpenForm(delegate(Form f) { return f.Text == "Warning" && f.Visible; }, 60);
            // The box is the one the main window shows through ShowMessageBox.
            Report("BOX " + box.Text + ": " + typeof(frmSpectrum).GetField("MessageBoxText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main));
            Report("ANSWERED No");
            box.BeginInvoke(new MethodInvoker(delegate() { box.DialogResult = DialogResult.No; }));
            Thread.Sleep(30000);
            Report("STILL RUNNING");
        }

        [Fact]
        public void MainWindowOfAUserShowsTheTopMenuAndDrawsTheVAChart()
        {
            string path = CopyOfSpectrumDat();
            // The main window is built and driven behind the licence check, which runs only when
            // the window is shown.
            LoadData();

            frmSpectrum main = new frmSpectrum();
            main.LoadUserSettings();
            ToolStrip top = (ToolStrip)main.Controls.Find("tsTop", true)[0];
            Assert.Equal("VA", top.Items[0].Text);
            Assert.Contains(top.Items.Cast<ToolStripItem>(), delegate(ToolStripItem i) { return i.Text == "Exit"; });

            // The window's handle lets its toolbar updates run on this thread.
            IntPtr handle = main.Handle;
            GlobalCollection.CanvasSize = new Size(800, 600);
            using (Graphics g = Graphics.FromImage(GlobalCollection.CurrentImage))
                g.Clear(Color.White);
            top.Items[0].PerformClick();

            Bitmap chart = (Bitmap)GlobalCollection.CurrentImage;
            Assert.NotNull(chart);
            int dark = 0;
            for (int x = 0; x < chart.Width; x += 4)
                for (int y = 0; y < chart.Height; y += 4)
                    if (chart.GetPixel(x, y).GetBrightness() < 0.3f)
                        dark++;
            Assert.True(dark > 50, "no letters drawn");
            main.Dispose();
            DatabaseObject.Close();
            File.Delete(path);
        }

        [Fact]
        public void SplashLoadsTheDataOpensTheMainWindowWithItsMenusAndLBringsItBack()
        {
            string[] run = StartRun.Value;
            Assert.Contains("USER User", run);
            Assert.Contains("MENU VA", run);
            Assert.Equal(2, run.Count(l => l == "SPLASH ENABLED"));
            Assert.Equal(2, run.Count(l => l == "MAIN AGAIN"));
            Assert.Equal(2, run.Count(l => l == "NOT LOADED AGAIN"));
        }

        [Fact]
        public void ExpiredLicenceAnsweredNoEndsTheProgram()
        {
            string[] run = StartRun.Value;
            Assert.Contains(run, delegate(string l) { return l.StartsWith("BOX ") && l.Contains("Your Spectrum Licence Has Expired"); });
            Assert.Contains("ANSWERED No", run);
            Assert.DoesNotContain("STILL RUNNING", run);
            Assert.Equal("PROCESS ENDED", run[run.Length - 1]);
        }
    }
}
