using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Libraries;
using Licencing;
using StandIns;
using Xunit;

namespace Tests
{
    // The licence check's dialogs behind the check: the account service and the licence cipher
    // stand-ins refuse, on a copy of Spectrum.dat and stand-ins on free ports of their own.
    [Collection("Spectrum.dat")]
    public class LicenceTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");
        readonly StandInServers servers = new StandInServers();

        public LicenceTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
            SpectrumSettings.Settings = new SettingsCollection();
            servers.HttpPort = StandInTests.FreePort();
            servers.SmtpPort = StandInTests.FreePort();
            servers.BridgePort = StandInTests.FreePort();
            servers.Start();
            StaticMethods.AuthService.Url = servers.AuthUrl;
            StaticMethods.AuthService.Proxy = null;
        }

        public void Dispose()
        {
            StaticMethods.AuthService.Proxy = null;
            servers.Stop();
            DatabaseObject.Close();
            SpectrumSettings.Settings = new SettingsCollection();
            File.Delete(path);
        }

        static T Find<T>(Form f, string Name) where T : Control
        {
            return (T)f.Controls.Find(Name, true)[0];
        }

        [Fact]
        public void LoginIsRefusedByTheAccountService()
        {
            using (frmLogin f = new frmLogin())
            {
                f.EmailAddress = "owner@example.org";
                f.Show();
                Find<Button>(f, "btnOK").PerformClick();

                Assert.NotEqual(DialogResult.Yes, f.DialogResult);
                Assert.True(f.Visible);
                Assert.Contains("UserExists", servers.Auth.Refused);
            }
        }

        [Fact]
        public void TrialRequestIsRefusedByTheAccountService()
        {
            using (frmLogin f = new frmLogin())
            {
                f.TrialMode = true;
                f.MachineID = "MACHINE-7";
                f.EmailAddress = "owner@example.org";
                f.Show();
                Find<Button>(f, "btnOK").PerformClick();

                Assert.NotEqual(DialogResult.Yes, f.DialogResult);
                Assert.Contains("CreateMachine", servers.Auth.Refused);
                Assert.DoesNotContain("UserExists", servers.Auth.Refused);
            }
        }

        // The account screen as frmStart opens it, after its own refused licence refresh.
        frmAccount OpenAccountScreen()
        {
            frmAccount f = new frmAccount();
            f.MachineID = "MACHINE-7";
            f.Show();
            for (DateTime end = DateTime.Now.AddSeconds(10); !servers.Auth.Refused.Contains("SpectrumNumberExists") && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
            return f;
        }

        // Runs Act, closes the message box it leads to and gives that box's caption.
        static string CaptionOfMessageBoxAfter(Action Act)
        {
            string caption = null;
            new Thread(() =>
            {
                for (DateTime end = DateTime.Now.AddSeconds(30); caption == null && DateTime.Now < end; Thread.Sleep(100))
                    try
                    {
                        foreach (Form m in Application.OpenForms)
                            if (m.GetType().Name == "MessageBoxForm")
                            {
                                caption = m.Text;
                                m.BeginInvoke(new MethodInvoker(m.Close));
                            }
                    }
                    catch (InvalidOperationException)
                    {
                    }
            }) { IsBackground = true }.Start();
            Act();
            for (DateTime end = DateTime.Now.AddSeconds(30); caption == null && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
            return caption;
        }

        string EnterSerialKey(string Key)
        {
            using (frmAccount f = OpenAccountScreen())
            {
                Find<TextBox>(f, "txtSerial").Text = Key;
                string caption = CaptionOfMessageBoxAfter(() => typeof(frmAccount).GetMethod("pbAcceptSerial_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }));
                Panel validating = Find<Panel>(f, "pnlValidating");
                for (DateTime end = DateTime.Now.AddSeconds(10); validating.Visible && DateTime.Now < end; Thread.Sleep(20))
                    Application.DoEvents();
                Assert.True(f.Visible);
                return caption;
            }
        }

        [Fact]
        public void SerialKeyTypedOnTheAccountScreenIsRefused()
        {
            Assert.Equal("Error", EnterSerialKey("SPEC-1234-5678"));
            Assert.Contains("GetAccountEmailFromSerialKey", servers.Auth.Refused);
            Assert.Null(DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE SettingName = 'SerialKey'"));
        }

        [Fact]
        public void TrialRequestOnTheAccountScreenIsMailed()
        {
            pMailer.newAPI.Url = servers.TransactionalUrl;
            using (frmAccount f = OpenAccountScreen())
            {
                // Request hides the serial box; the first trial field takes the focus from it.
                Find<TextBox>(f, "txtSerial").Focus();
                typeof(frmAccount).GetMethod("pbRequest_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                Assert.Same(Find<TextBox>(f, "txtName"), f.ActiveControl);
                Find<TextBox>(f, "txtName").Text = "Dr Tester";
                Find<TextBox>(f, "txtEmail").Text = "tester@example.org";
                Find<TextBox>(f, "txtNum").Text = "012 345 6789";
                string caption = CaptionOfMessageBoxAfter(() => typeof(frmAccount).GetMethod("pbSubmit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }));

                Assert.Equal("Thank you", caption);
            }
            MailApi.TransactionalMail mail = servers.MailApi.Mails.Find(m => m.Subject == "New Trial Request on Spectrum Installation");
            Assert.NotNull(mail);
            Assert.Contains("Name: Dr Tester", mail.Text);
            Assert.Contains("Email: tester@example.org", mail.Text);
        }

        [Fact]
        public void OfflineActivationCodeIsRefusedAndNotKept()
        {
            using (dlgOffline d = new dlgOffline())
            {
                d.SpectrumNumber = "MACHINE-7";
                d.Show();
                Find<TextBox>(d, "txtCode").Text = "ANY-CODE-AT-ALL";
                Find<Button>(d, "btnActivate").PerformClick();

                Assert.NotEqual(DialogResult.Yes, d.DialogResult);
                Assert.Equal("MACHINE-7", Find<TextBox>(d, "txtNumber").Text);
                Assert.Null(DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE SettingName = 'SerialKey'"));
            }
        }

        [Fact]
        public void ProxyTestReachesTheAccountServiceThroughTheProxyAndOkStoresIt()
        {
            // A plain forwarding proxy to the stand-in that counts what passes through it. The
            // service is named by a name of no network, as a loopback address would bypass a proxy.
            StaticMethods.AuthService.Url = "http://licence.invalid:" + servers.HttpPort + "/soap/auth";
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            int proxied = 0;
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = proxy.AcceptTcpClient())
                        using (TcpClient s = new TcpClient("127.0.0.1", servers.HttpPort))
                        {
                            NetworkStream cs = c.GetStream(), ss = s.GetStream();
                            string head = "";
                            while (!head.EndsWith("\r\n\r\n"))
                                head += (char)cs.ReadByte();
                            int length = 0;
                            foreach (string line in head.Split('\n'))
                                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                    length = int.Parse(line.Substring(15).Trim());
                            head = head.Replace("licence.invalid", "127.0.0.1");
                            byte[] b = Encoding.ASCII.GetBytes(head);
                            ss.Write(b, 0, b.Length);
                            for (int i = 0; i < length; i++)
                                ss.WriteByte((byte)cs.ReadByte());
                            Interlocked.Increment(ref proxied);
                            ss.CopyTo(cs);
                        }
                }
                catch
                {
                }
            }) { IsBackground = true }.Start();

            using (dlgProxyConfig d = new dlgProxyConfig())
            {
                d.Show();
                Find<TextBox>(d, "txtProxyAddress").Text = "127.0.0.1";
                Find<TextBox>(d, "txtProxyPort").Text = ((IPEndPoint)proxy.LocalEndpoint).Port.ToString();
                Label status = Find<Label>(d, "lblProxyTest");
                Button ok = Find<Button>(d, "btnOKProxy");
                Find<Button>(d, "btnTestProxy").PerformClick();
                for (DateTime end = DateTime.Now.AddSeconds(20); (status.Text != "Failed" && !status.Text.StartsWith("Success") || !ok.Enabled) && DateTime.Now < end; Thread.Sleep(20))
                    Application.DoEvents();
                proxy.Stop();

                Assert.Equal(1, proxied);
                Assert.Contains("UserExists", servers.Auth.Refused);
                Assert.StartsWith("Success", status.Text);

                ok.PerformClick();
            }
            Assert.Equal("127.0.0.1", DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE SettingName = 'ProxyAddress'"));
            Assert.NotNull(DatabaseObject.GetValue("SELECT SettingValue FROM UserSettings WHERE SettingName = 'ProxyPort'"));
        }

        [Fact]
        public void ProxyDialogClosedOverTheConnectionProblemLeavesItAnswering()
        {
            using (dlgConnectionProblem problem = new dlgConnectionProblem())
            {
                problem.Show();
                StartTests.WhenShown(delegate { Find<Button>(StartTests.OpenForm(f => f is dlgProxyConfig, 10), "btnCancelProxy").PerformClick(); });
                Find<Button>(problem, "btnProxy").PerformClick();
                Assert.True(problem.Enabled);
            }
        }

        [Fact]
        public void LoaderArgumentReplaceProcessEndsThatProcess()
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            using (Process stale = Process.Start("sleep", "60"))
            {
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(build, "Spectrum Loader.exe") + "\" ReplaceProcess=" + stale.Id);
                psi.UseShellExecute = false;
                psi.WorkingDirectory = build;
                using (Process loader = Process.Start(psi))
                {
                    Assert.True(loader.WaitForExit(60000), "the loader did not end");
                    Assert.True(stale.WaitForExit(5000), "the process was not ended");
                }
            }
        }
    }
}
