using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using StandIns;
using Xunit;

namespace Tests
{
    // Spectrum Loader.exe from its start, run from a copy of the built output with no licence
    // and, at first, no licence server answering, driven through its windows with xdotool.
    [Collection("Spectrum.dat")]
    public class LoaderTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "SpectrumLoader-" + Guid.NewGuid().ToString("N"));
        readonly StandInServers servers = new StandInServers();

        public LoaderTests()
        {
            string build = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            foreach (string d in Directory.GetDirectories(build, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(folder + d.Substring(build.Length));
            foreach (string f in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
                File.Copy(f, folder + f.Substring(build.Length));
            // The copy's server addresses name a free port, where a test may start stand-ins.
            servers.HttpPort = StandInTests.FreePort();
            servers.SmtpPort = servers.HttpPort + 1;
            servers.BridgePort = servers.HttpPort + 2;
            string config = Path.Combine(folder, "Spectrum Loader.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:18780/", servers.BaseUrl)
                .Replace("<value>2525</value>", "<value>" + servers.SmtpPort + "</value>"));
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch { }
        }

        static string XdoTool(string Args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("xdotool", Args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return output;
            }
        }

        static string WaitForWindow(string Name, string Not)
        {
            for (DateTime end = DateTime.Now.AddSeconds(90); DateTime.Now < end; Thread.Sleep(300))
                foreach (string id in XdoTool("search --onlyvisible --name \"^" + Name + "$\"").Split('\n'))
                    if (id != "" && id != Not)
                        return id;
            return null;
        }

        // Clicks at a point of the window given as fractions of its size, which the form's
        // scaling to the fonts at hand changes.
        static void Click(string Window, double X, double Y)
        {
            int width = 0, height = 0;
            foreach (string line in XdoTool("getwindowgeometry --shell " + Window).Split('\n'))
            {
                if (line.StartsWith("WIDTH="))
                    width = int.Parse(line.Substring(6));
                if (line.StartsWith("HEIGHT="))
                    height = int.Parse(line.Substring(7));
            }
            XdoTool("mousemove --window " + Window + " " + (int)(X * width) + " " + (int)(Y * height) + " click 1");
        }

        // The copy's loader, from its folder, with the given arguments after its path.
        Process StartLoader(string Args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "Spectrum Loader.exe") + "\"" + Args);
            psi.UseShellExecute = false;
            psi.WorkingDirectory = folder;
            return Process.Start(psi);
        }

        // Clicks OK on the message box of that title until the box is gone. The button has a window
        // of its own, made by the same X client as the box: their ids share the client's high bits.
        static void AnswerMessage(string Title)
        {
            string box = WaitForWindow(Title, null);
            Assert.NotNull(box);
            for (DateTime end = DateTime.Now.AddSeconds(20); XdoTool("search --onlyvisible --name \"^" + Title + "$\"") != "" && DateTime.Now < end; Thread.Sleep(1000))
                foreach (string ok in XdoTool("search --onlyvisible --name \"^OK$\"").Split('\n'))
                    if (ok != "" && long.Parse(ok) >> 21 == long.Parse(box) >> 21)
                        XdoTool("mousemove --window " + ok + " 5 5 click 1");
            Assert.Equal("", XdoTool("search --onlyvisible --name \"^" + Title + "$\""));
        }

        [Fact]
        public void LoaderChecksComponentsThenRetriesTheLicenceCheckOpensTheAccountScreenAndEndsOnExit()
        {
            using (Process loader = StartLoader(""))
            {
                try
                {
                    string problem = WaitForWindow("Connection Problem", null);
                    Assert.NotNull(problem);
                    // The stand-ins start while the connection problem is shown.
                    servers.Start();
                    Click(problem, 126.0 / 460, 156.0 / 185);
                    string account = WaitForWindow("Spectrum Account Management", null);
                    Assert.NotNull(account);
                    Assert.Contains("SpectrumNumberExists", servers.Auth.Refused);
                    // The refusal of an empty serial key is answered; the account screen stays.
                    Click(account, 781.0 / 900, 392.0 / 500);
                    AnswerMessage("Error");
                    Thread.Sleep(2000);
                    Assert.False(loader.HasExited, "the message ended the loader");
                    Assert.Equal(account, WaitForWindow("Spectrum Account Management", null));
                    // Request, then a name longer than its box: the box scrolls as it is typed, the
                    // window still answers, and Submit mails the request.
                    Click(account, 245.0 / 900, 329.0 / 500);
                    XdoTool("type --delay 30 \"Jane Example Optometry Practice Name That Is Long!\"");
                    Click(account, 732.0 / 900, 395.0 / 500);
                    AnswerMessage("Thank you");
                    Assert.Contains("Name: Jane Example Optometry Practice Name That Is Long!\n", servers.MailApi.Mails.Find(m => m.Subject == "New Trial Request on Spectrum Installation").Text);
                    for (DateTime end = DateTime.Now.AddSeconds(30); !loader.HasExited && DateTime.Now < end; Thread.Sleep(2000))
                        Click(account, 865.0 / 900, 31.0 / 500);
                    Assert.True(loader.WaitForExit(10000), "Exit did not end the loader");
                }
                finally
                {
                    if (!loader.HasExited)
                        loader.Kill();
                    servers.Stop();
                }
            }
            string log = File.ReadAllText(Path.Combine(folder, "Logs", "Current.txt"));
            Assert.Contains("Starting Component Check", log);
            Assert.DoesNotContain("Fatal Error", log);
        }

        [Fact]
        public void FailedComponentCheckMailsTheLogThenEnds()
        {
            File.Move(Path.Combine(folder, "Spectrum.dat"), Path.Combine(folder, "Spectrum.moved"));
            servers.Start();
            using (Process loader = StartLoader(""))
            {
                try
                {
                    AnswerMessage("Fatal Error");
                    Assert.True(loader.WaitForExit(30000), "the loader did not end");
                }
                finally
                {
                    if (!loader.HasExited)
                        loader.Kill();
                    servers.Stop();
                }
            }
            SmtpServer.Mail mail = servers.Smtp.Mails.Find(m => m.Header("Subject") == "Fatal Component Error");
            Assert.NotNull(mail);
            Assert.Contains("current.txt", mail.Data);
            Assert.Contains("Closing application called by frmStart.MainThread", File.ReadAllText(Path.Combine(folder, "Logs", "Current.txt")));
        }

        // The processes running the loader of this test's folder, read from their command lines.
        List<Process> LoadersOfTheFolder()
        {
            List<Process> found = new List<Process>();
            foreach (Process p in Process.GetProcesses())
                try
                {
                    if (File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(Path.Combine(folder, "Spectrum Loader.exe")))
                        found.Add(p);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            return found;
        }

        [Fact]
        public void UpgradeProcessReplacesTheLoaderWithTheNewOneAndStartsIt()
        {
            string exe = Path.Combine(folder, "Spectrum Loader.exe");
            byte[] next = File.ReadAllBytes(exe);
            Array.Resize(ref next, next.Length + 3);
            File.WriteAllBytes(Path.Combine(folder, "Spectrum Loader.new.exe"), next);
            using (Process old = Process.Start("sleep", "60"))
            {
                using (Process upgrade = StartLoader(" UpgradeProcess=" + old.Id))
                    Assert.True(upgrade.WaitForExit(60000), "the upgrade did not end");
                Assert.True(old.WaitForExit(5000), "the old process was not ended");
            }
            Assert.Equal(next, File.ReadAllBytes(exe));
            Assert.Single(Directory.GetFiles(Path.Combine(folder, "Updates"), "Spectrum Loader.exe Backup *", SearchOption.AllDirectories));

            // The new loader is started from the folder; it is ended through its windows.
            try
            {
                string problem = WaitForWindow("Connection Problem", null);
                Assert.NotNull(problem);
                Click(problem, 386.0 / 460, 156.0 / 185);
                string start = WaitForWindow("Spectrum Licencing Check", null);
                for (DateTime end = DateTime.Now.AddSeconds(30); LoadersOfTheFolder().Count > 0 && DateTime.Now < end; Thread.Sleep(2000))
                    Click(start, 348.0 / 450, 104.0 / 150);
                Assert.Empty(LoadersOfTheFolder());
            }
            finally
            {
                foreach (Process p in LoadersOfTheFolder())
                    p.Kill();
            }
        }
    }
}
