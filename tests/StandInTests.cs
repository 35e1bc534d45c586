using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using CookComputing.XmlRpc;
using Libraries;
using StandIns;
using TorlaTra;
using Xunit;

namespace Tests
{
    // The server stand-ins, started in-process on the ports that standins.config.xml (the tests'
    // app.config) names, for tests that rely on those addresses. Test classes that use them join
    // the "Spectrum.dat" collection, so only one set runs at a time.
    public class StandInFixture : IDisposable
    {
        public StandInServers Servers = new StandInServers();

        public StandInFixture()
        {
            Servers.Start();
        }

        public void Dispose()
        {
            Servers.Stop();
        }
    }

    // Each test here starts its own stand-ins on free ports and points the program's clients at them.
    [Collection("Spectrum.dat")]
    public class StandInTests : IDisposable
    {
        const string Key = "YOUR_USER_KEY";
        StandInServers servers = new StandInServers();

        public StandInTests()
        {
            servers.HttpPort = FreePort();
            servers.SmtpPort = FreePort();
            servers.BridgePort = FreePort();
            servers.Start();
            Libraries.Properties.Settings s = Libraries.Properties.Settings.Default;
            s["Libraries_SURIWS_SURIDataService"] = servers.SuriUrl;
            s["Reporting_MailSender_SmtpHost"] = "127.0.0.1";
            s["Reporting_MailSender_SmtpPort"] = servers.SmtpPort;
            s["Libraries_AuthenticationServer_AuthService"] = servers.AuthUrl;
            StaticMethods.IxvorixWebService.Url = servers.IxvorixUrl;
            ((IXmlRpcProxy)pMailer.myAPI).Url = servers.MailApiUrl;
            pMailer.newAPI.Url = servers.TransactionalUrl;
        }

        public void Dispose()
        {
            servers.Stop();
        }

        // A port on 127.0.0.1 that nothing listens on.
        internal static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void UsageSavedByTheLastRunIsUploadedAtTheStartAndCleared()
        {
            UsageTracking.RegisterClick("Tester", new object[] { 4, "FourthLevel" }, "VA , Snellen");
            // The last run saved its clicks as it ended; this one starts with none in memory.
            ClickCounter.SaveData();
            ((System.Collections.Generic.List<string>)typeof(UsageTracking).GetField("Clicks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            UsageTracking.UploadData("owner@example.org", "MACHINE-7");
            SuriService.Upload u = servers.Suri.Uploads.Find(x => x.MachineID == "MACHINE-7");
            Assert.Equal("owner@example.org", u.AccountEmail);
            Assert.Contains("VA , Snellen", u.UsageData);
            Assert.False(System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UsageData.txt")));
        }

        [Fact]
        public void MailSentByMailSenderArrives()
        {
            Assert.True(Reporting.MailSender.SendEmailOnceOff("support@example.org", "app@example.org", "Error report", "Body text", "", ""));
            SmtpServer.Mail m = servers.Smtp.Mails.Find(x => x.Header("Subject") == "Error report");
            Assert.Equal("app@example.org", m.From);
            Assert.Equal("support@example.org", m.To[0]);
        }

        [Fact]
        public void PMailerLoadsTheTemplatesAndSendsATransactionalMail()
        {
            pMailer.GetTemplateList("");
            Assert.True(pMailer.GetTemplateBodies("Spectrum Automailer"));
            Assert.Contains("<tr id=\"newrow_eyes\">", pMailer.MainTemplate.html_content);
            Assert.Contains("{telno}", pMailer.Templates[pMailer.ContactDetailsTemplateIndex].html_content);

            string id = pMailer.SendTransactionalMail("practice@example.org", "Practice", "patient@example.org", "Pat", "Your visit", "text", "<p>html</p>", "Practice");
            MailApi.TransactionalMail m = servers.MailApi.Mails.Find(x => x.Subject == "Your visit");
            Assert.Equal(id, m.TransactionIDs["patient@example.org"]);
            Assert.Equal("<p>html</p>", m.Html);
        }

        [Fact]
        public void IxvorixRegistersFindsAndAddsAPatientAndTracksAMail()
        {
            Libraries.IxvorixService.IxvorixService ix = StaticMethods.IxvorixWebService;
            Assert.Equal("NOTFOUND", ix.CheckEmailRegistered(Key, "optom@example.org"));
            ix.RegisterEmail(Key, "optom@example.org", "1111", "Alex Sample");
            ix.RegisterMachine(Key, "optom@example.org", "1111", "MACHINE-9", "box");
            string user = ix.CheckEmailRegistered(Key, "optom@example.org");
            Assert.Equal(user, ix.CheckMachineRegistered(Key, "MACHINE-9"));

            Assert.Equal("NOTFOUND", ix.FindPatient(Key, user, "pat@example.org", "Pat"));
            string patient = ix.AddPatient(Key, user, "pat@example.org", "Pat", "NOTSET");
            Assert.Equal(patient, ix.FindPatient(Key, user, "pat@example.org", "Pat"));
            ix.TrackSentMail(Key, user, "MACHINE-9", "70001", patient);
            Assert.Contains(servers.Ixvorix.Mails, m => m.PatientID == patient && m.TransactionID == "70001");
        }

        [Fact]
        public void EveryAuthServiceCallIsRefused()
        {
            MethodInfo[] calls = typeof(Libraries.AuthenticationServer.AuthService).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            object auth = new Libraries.AuthenticationServer.AuthService();
            foreach (MethodInfo m in calls)
            {
                object[] args = Array.ConvertAll(m.GetParameters(), p => p.ParameterType == typeof(string) ? "x" : Activator.CreateInstance(p.ParameterType));
                // The refusal the code looks for (no such machine or account, an error text), else a fault.
                try
                {
                    Assert.Matches("^(False|Error: .+|Invalid Serial Key\\. Serial Key does not exist\\.)$", m.Invoke(auth, args).ToString());
                }
                catch (TargetInvocationException e)
                {
                    Assert.Contains(m.Name + " refused", e.InnerException.Message);
                }
                Assert.Contains(m.Name, servers.Auth.Refused);
            }
        }

        [Fact]
        public void TorlaTraConnectionSendsAnOrderThatArrives()
        {
            TorlaTraConnection conn = new TorlaTraConnection();
            conn.Port = servers.BridgePort;
            Assert.True(conn.TestConnection());
            conn.Send("Ref:77;Lens:SV;Coatings:ARC");
            lock (servers.Bridge.Orders)
                Assert.Contains("Ref:77;Lens:SV;Coatings:ARC", servers.Bridge.Orders);
        }
    }
}
