using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Libraries;
using Spectrum;
using WelcomeScreen;
using Xunit;

namespace Tests
{
    // The welcome screen as frmStart opens and waits on it in the licensed path, in a process of
    // its own (the program ends that process), on a copy of Spectrum.dat and the stand-ins.
    [Collection("Spectrum.dat")]
    public class WelcomeTests
    {
        [Fact]
        public void WelcomeScreenLoadsAndStartOpensTheMainWindowWhileFrmStartWaits()
        {
            string[] run = StartTests.RunStartInOwnProcess("Tests.WelcomeTests.WelcomeScreenRuns");

            Assert.Equal(new[] { "PROGRESS SHOWN", "LOADED", "PROFILE User", "MAIN SHOWN", "WELCOME HIDDEN", "BOX Warning",
                "ACCOUNT SCREEN REQUESTED", "BOX AGAIN", "PROCESS ENDED" }, run);
        }

        // In an application domain of its own with the loader's .config, as in Spectrum Loader.exe.
        [OwnProcessFact]
        public void WelcomeScreenRuns()
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = build;
            setup.ConfigurationFile = Path.Combine(build, "Spectrum Loader.exe.config");
            AppDomain.CreateDomain("Spectrum Loader", null, setup).DoCallBack(RunWelcomeScreen);
            StartTests.Report("WELCOME RETURNED");
        }

        static void RunWelcomeScreen()
        {
            StartTests.StartServersAndDrive(Drive);
            // The group that an earlier start joined, so that this load fetches no group list.
            SpectrumSettings.Settings["-1", "GroupName"].Data = "OptometryZA";
            SpectrumSettings.Settings["-1", "GroupName"].Save();
            DatabaseObject.DoNonQuery("INSERT INTO Groups (GroupName, GroupURL, ExtraInfo1, ExtraInfo2, Visible) VALUES ('OptometryZA', '', '', '1', 1)");
            dlgWelcome welcome = new dlgWelcome();
            welcome.DaysLeft = "20 Days";
            // frmStart opens its account screen here.
            welcome.ShowAccountScreenRequested += delegate() { StartTests.Report("ACCOUNT SCREEN REQUESTED"); };
            // frmStart shows it on its own window's thread, which built it and waits on it.
            Licencing.frmStart start = new Licencing.frmStart();
            IntPtr window = start.Handle;
            typeof(Licencing.frmStart).GetField("NextWindow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(start, welcome);
            typeof(Licencing.frmStart).GetMethod("ShowNextWindow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, null);
            typeof(Licencing.frmStart).GetMethod("WaitOnNextWindow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, null);
        }

        static T Read<T>(Control c, Func<T> read)
        {
            return (T)c.Invoke(new Func<object>(delegate() { return read(); }));
        }

        // What the user does: watches the load, takes the profile shown, presses START, answers
        // Yes to renew at the main window's licence message and No when it comes back.
        static void Drive()
        {
            Form welcome = StartTests.OpenForm(delegate(Form f) { return f is dlgWelcome && f.Visible; }, 60);
            Control progress = welcome.Controls.Find("prgProgress", true)[0];
            bool moved = false;
            for (DateTime end = DateTime.Now.AddSeconds(120); Read(welcome, delegate() { return progress.Visible; }) && DateTime.Now < end; Thread.Sleep(50))
                moved |= Read(welcome, delegate() { return ((Spectrum.Controls.ProgressBar)progress).Value > 0; });
            if (moved)
                StartTests.Report("PROGRESS SHOWN");
            StartTests.Report("LOADED");
            Control user = welcome.Controls.Find("lblUser", true)[0];
            StartTests.Report("PROFILE " + Read(welcome, delegate() { return user.Text; }));
            welcome.BeginInvoke(new MethodInvoker(delegate()
            {
                typeof(dlgWelcome).GetMethod("lblLaunch_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(welcome, new object[] { null, EventArgs.Empty });
            }));

            Form main = StartTests.OpenForm(delegate(Form f) { return f is frmSpectrum && f.Visible; }, 60);
            if (main == null)
                return;
            StartTests.Report("MAIN SHOWN");
            if (!Read(welcome, delegate() { return welcome.Visible; }))
                StartTests.Report("WELCOME HIDDEN");
            Form box = StartTests.OpenForm(delegate(Form f) { return f.Text == "Warning" && f.Visible; }, 60);
            if (box == null)
                return;
            StartTests.Report("BOX Warning");
            box.BeginInvoke(new MethodInvoker(delegate() { box.DialogResult = DialogResult.Yes; }));
            // The message comes back; No ends the program.
            Thread.Sleep(1000);
            box = StartTests.OpenForm(delegate(Form f) { return f.Text == "Warning" && f.Visible; }, 60);
            if (box == null)
                return;
            StartTests.Report("BOX AGAIN");
            box.BeginInvoke(new MethodInvoker(delegate() { box.DialogResult = DialogResult.No; }));
            Thread.Sleep(30000);
            StartTests.Report("STILL RUNNING");
        }
    }
}
