using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Libraries;
using Libraries.Logging;
using Spectrum.DataBaseUpgrader;
using Xunit;

namespace Tests
{
    // Libraries keeps its connection, settings and log in statics: these tests share the
    // "Spectrum.dat" collection with the other database tests and work on a temp copy.
    [Collection("Spectrum.dat")]
    public class LibrariesTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");

        public LibrariesTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
            // No server of the settings' defaults is called: each points at a closed local port
            // unless a test starts its own listener.
            foreach (string name in new string[] { "Libraries_SURIWS_SURIDataService", "Libraries_IxvorixService_Emailregistered",
                "Libraries_AuthenticationServer_AuthService", "Libraries_pMailer_iPMailer", "Libraries_pMailer_iPMailer2" })
                Libraries.Properties.Settings.Default[name] = "http://127.0.0.1:9/";
            Libraries.Properties.Settings.Default["Reporting_MailSender_SmtpHost"] = "127.0.0.1";
            Libraries.Properties.Settings.Default["Reporting_MailSender_SmtpPort"] = 9;
        }

        public void Dispose()
        {
            DatabaseObject.Close();
            RegistryAccess.DeleteValue("DBPath");
            File.Delete(path);
        }

        [Fact]
        public void SettingSavedIsReadBackOnANewLoad()
        {
            Setting s = SpectrumSettings.Settings["-1", "ProxyAddress"];
            s.Data = "proxy.example";
            s.Save();

            Assert.Equal("proxy.example", new SettingsCollection()["-1", "ProxyAddress"].Data);
        }

        [Fact]
        public void LogWritesCurrentAndZipsThePreviousLogAtTheNextStart()
        {
            string logs = Path.Combine(Application.StartupPath, "Logs");
            string line = "first run " + Guid.NewGuid();

            Log.Addline(line);
            Assert.True(WaitFor(() => File.ReadAllText(Path.Combine(logs, "Current.txt")).Contains(line)));
            Log.CloseAndFinish("test");
            Log.Addline("second run");

            bool zipped = false;
            using (ZipFile zip = ZipFile.Read(Path.Combine(logs, "Older.zip")))
                foreach (ZipEntry entry in zip)
                {
                    MemoryStream ms = new MemoryStream();
                    entry.Extract(ms);
                    zipped |= Encoding.UTF8.GetString(ms.ToArray()).Contains(line);
                }
            Assert.True(zipped);
            Assert.DoesNotContain(line, File.ReadAllText(Path.Combine(logs, "Current.txt")));
        }

        [Fact]
        public void ComponentCheckPassesOnTheBuiltDatabase()
        {
            RegistryAccess.SetValue("DBPath", path);
            Assert.False(Reliability.CheckComponents(false));
            // The check marks the missing resource folders for unzipping beside the runner.
            File.Delete(Path.Combine(Application.StartupPath, "WelcomeScreen.zip.unzip"));
            File.Delete(Path.Combine(Application.StartupPath, "xulrunner.zip.unzip"));
        }

        [Fact]
        public void ComponentCheckFailsWhenTheDatabaseIsMissing()
        {
            RegistryAccess.SetValue("DBPath", path + ".missing");
            Assert.True(Reliability.CheckComponents(true));
        }

        [Fact]
        public void DatabaseErrorIsMailedAsAComponentCheckError()
        {
            using (SmtpListener smtp = new SmtpListener())
            {
                Assert.True(Reliability.HandleErr(new SqlCeException("The column name is not valid.", null)));
                Assert.True(WaitFor(() => smtp.Mails.Count > 0));
                Assert.Contains("Subject: Component Check", smtp.Mails[0]);
                Assert.Contains("The column name is not valid.", smtp.Mails[0]);
            }
        }

        [Fact]
        public void OlderDatabaseIsUpgradedTo571()
        {
            DatabaseObject.DoNonQuery("UPDATE Version SET Version = '5.0.0.0'");
            DatabaseObject.DoNonQuery("ALTER TABLE FourthLevel DROP COLUMN [Order]");
            Upgrader upgrader = new Upgrader();
            Assert.True(upgrader.UpgradeNeeded());

            upgrader.UpgradeDB();
            Assert.True(WaitFor(() => !upgrader.UpgradingDB));

            Assert.False(upgrader.UpgradeNeeded());
            Assert.Contains("Order", DatabaseObject.GetColumnList("FourthLevel"));
        }

        [Fact]
        public void ClicksAreHandedToTheSuriUploadOnce()
        {
            List<string> requests = new List<string>();
            using (HttpListener http = SoapListener(requests))
            {
                UsageTracking.RegisterClick("Tester", new object[] { 9, "FourthLevel" }, "VA , Logmar , Wide , Rand");
                UsageTracking.UploadData("owner@example.org", "MACHINE-1");
                UsageTracking.UploadData("owner@example.org", "MACHINE-1");
            }
            Assert.Single(requests);
            Assert.Contains("UploadData", requests[0]);
            Assert.Contains("owner@example.org", requests[0]);
            Assert.Contains("9|FourthLevel", requests[0]);
            Assert.Contains("VA , Logmar , Wide , Rand", requests[0]);
        }

        [Fact]
        public void MailIsSentToTheSmtpServerOfTheSettings()
        {
            using (SmtpListener smtp = new SmtpListener())
            {
                Assert.True(new Reporting.MailSender().SendEmail("to@example.org", "from@example.org", "Requested Sequence", "Sequence Order", "Text", ""));
                Assert.Contains("RCPT TO:<to@example.org>", smtp.Commands);
                Assert.Contains("Subject: Requested Sequence", smtp.Mails[0]);
            }
        }

        [Fact]
        public void SerialKeyDecryptionRefusesEveryKey()
        {
            Assert.Throws<CryptographicException>(() => VellaRel.Cryptography.Cryptography.Decrypt("AAAA", SpectrumNumber.GeneratedNumber));
        }

        [Fact]
        public void TodaysPasswordEqualsNoText()
        {
            Assert.False(new TextBox().Text == StaticMethods.GetTodaysPwd());
            Assert.False("" == StaticMethods.GetTodaysPwd());
        }

        [Fact]
        public void LicenceTypeIsUnknownUntilTheServerReportsOne()
        {
            StaticMethods.RefreshLicenseType();
            Assert.Null(StaticMethods.LicenseType);
        }

        static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    if (condition())
                        return true;
                }
                catch (IOException)
                {
                }
                Thread.Sleep(50);
            }
            return false;
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // A SOAP endpoint answering every call with the string "OK", at the SURI setting's address.
        static HttpListener SoapListener(List<string> requests)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/soap/suri/";
            Libraries.Properties.Settings.Default["Libraries_SURIWS_SURIDataService"] = url;
            HttpListener http = new HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext ctx = http.GetContext();
                        lock (requests)
                            requests.Add(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                        byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
                            "<soap:Body><ns:UploadDataResponse xmlns:ns=\"http://203.0.113.10/suri/services/suriws.php\"><return>OK</return></ns:UploadDataResponse></soap:Body></soap:Envelope>");
                        ctx.Response.ContentType = "text/xml; charset=utf-8";
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        ctx.Response.Close();
                    }
                }
                catch
                {
                }
            }) { IsBackground = true }.Start();
            return http;
        }

        // An SMTP server for one client at a time, at the MailSender settings' address.
        class SmtpListener : IDisposable
        {
            public List<string> Commands = new List<string>();
            public List<string> Mails = new List<string>();
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

            public SmtpListener()
            {
                listener.Start();
                Libraries.Properties.Settings.Default["Reporting_MailSender_SmtpPort"] = ((IPEndPoint)listener.LocalEndpoint).Port;
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                try
                {
                    while (true)
                        using (TcpClient c = listener.AcceptTcpClient())
                        {
                            StreamReader r = new StreamReader(c.GetStream());
                            StreamWriter w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                            w.WriteLine("220 localhost");
                            string line;
                            while ((line = r.ReadLine()) != null)
                            {
                                Commands.Add(line);
                                if (line == "DATA")
                                {
                                    w.WriteLine("354 go on");
                                    StringBuilder mail = new StringBuilder();
                                    while ((line = r.ReadLine()) != null && line != ".")
                                        mail.AppendLine(line);
                                    lock (Mails)
                                        Mails.Add(mail.ToString());
                                    w.WriteLine("250 queued");
                                }
                                else if (line.StartsWith("QUIT"))
                                {
                                    w.WriteLine("221 bye");
                                    break;
                                }
                                else
                                    w.WriteLine("250 ok");
                            }
                        }
                }
                catch
                {
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }
    }
}
