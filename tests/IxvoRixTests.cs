using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CookComputing.XmlRpc;
using Libraries;
using Spectrum;
using StandIns;
using Xunit;

namespace Tests
{
    // dlgIxvoRix driven through its own handlers, as the IxvoRix button opens it behind the licence
    // check, against stand-ins started here on free ports and a copy of the built Spectrum.dat.
    [Collection("Spectrum.dat")]
    public class IxvoRixTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "Spectrum-" + Guid.NewGuid().ToString("N") + ".dat");
        readonly StandInServers servers = new StandInServers(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandIns"));
        readonly dlgIxvoRix dlg;

        public IxvoRixTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spectrum.dat"), path);
            DatabaseObject.Close();
            DatabaseObject.DBPath = path;
            SpectrumSettings.Settings.LoadSettings();
            servers.HttpPort = StandInTests.FreePort();
            servers.SmtpPort = StandInTests.FreePort();
            servers.BridgePort = StandInTests.FreePort();
            servers.Start();
            StaticMethods.IxvorixWebService.Url = servers.IxvorixUrl;
            StaticMethods.AuthService.Url = servers.AuthUrl;
            ((IXmlRpcProxy)pMailer.myAPI).Url = servers.MailApiUrl;
            pMailer.newAPI.Url = servers.TransactionalUrl;
            // pMailer is static: each test starts from an empty template list.
            Unsubscribe();
            pMailer.Templates.Clear();
            pMailer.MainTemplateIndex = pMailer.ContactDetailsTemplateIndex = -1;
            pMailer.LoadingCompleted = pMailer.TrackMailsSent = false;
            // What the group content stores on joining a group, the account e-mail that the licence
            // screen stores and this machine's number.
            SpectrumSettings.Settings["-1", "IxvoRixFilter"].Data = "SADEFAULT";
            GlobalCollection.EmailAddress = "optom@example.org";
            GlobalCollection.MachineID = "MACHINE-11";
            dlg = new dlgIxvoRix();
        }

        public void Dispose()
        {
            Unsubscribe();
            dlg.Dispose();
            servers.Stop();
            GlobalCollection.MachineID = null;
            DatabaseObject.Close();
            File.Delete(path);
        }

        static void Unsubscribe()
        {
            typeof(pMailer).GetField("ProgressUpdated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(pMailer).GetField("StatusUpdate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        T F<T>(string name)
        {
            return (T)typeof(dlgIxvoRix).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
        }

        void Click(string handler)
        {
            typeof(dlgIxvoRix).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { dlg, EventArgs.Empty });
        }

        static void Until(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
            Assert.True(done());
        }

        // The main window's load calls Init; the IxvoRix button shows the dialog.
        void Open()
        {
            dlg.Init();
            Until(() => F<string>("finalHTML") != "");
            dlg.Show();
        }

        [Fact]
        public void ClosingTheShownDialogGivesTheOtherWindowsTheirInputBack()
        {
            using (Form main = new Form())
            {
                main.Show();
                StartTests.WhenShown(dlg.Close);
                dlg.ShowDialog();
                Assert.True(main.Enabled);
                Assert.False(dlg.IsDisposed);
            }
        }

        [Fact]
        public void TheTemplateListFillsTheTreeWithItsProgressAndAChosenTemplateIsPreviewed()
        {
            int highest = 0;
            pMailer.ProgressUpdated += v => highest = Math.Max(highest, v);
            Open();
            Assert.Equal(100, highest);
            Assert.Equal("Completed.", F<Label>("lblTemplateStatus").Text);
            TreeNode eyes = F<TreeView>("treeView1").Nodes[0];
            Assert.Equal(new[] { "EYES", "CONTACT" }, new[] { eyes.Text, F<TreeView>("treeView1").Nodes[1].Text });
            Assert.Equal("Glasses", eyes.Nodes[0].Text);
            Assert.True(eyes.Nodes[0].Checked);
            Assert.False(eyes.Nodes[1].Checked);
            Assert.Contains("ready for collection", F<string>("finalHTML"));
            Assert.DoesNotContain("contact lenses", F<string>("finalHTML"));

            // Checking a template rebuilds the preview. Mono's WebBrowser has no engine here (no
            // libgluezilla), so it shows nothing and its DocumentText reads back empty: the built
            // message is checked instead, which is also what Send sends.
            eyes.Nodes[1].Checked = true;
            Until(() => F<string>("finalHTML").Contains("contact lenses"));
        }

        [Fact]
        public void RegisteredMailsAreSentToTheMailApiAndTrackedForTheFoundOrAddedPatient()
        {
            Open();
            Click("btnRegisterEmail_Click");
            Click("btnRegisterMachine_Click");
            Until(() => pMailer.TrackMailsSent && F<Label>("lblEMRStatus").Text == "Machine Registered");
            F<TextBox>("txtPracticeName").Text = "Sample Optometrists";
            F<TextBox>("txtEmail").Text = "practice@example.org";
            F<TextBox>("txtRecipientName").Text = "Pat Sample";
            F<TextBox>("txtToEmail").Text = "pat@example.org";
            F<TextBox>("txtMailSubject").Text = "Your visit";
            Click("txtMailInfo_Leave");
            Click("btnSendMail_Click");
            Click("btnSendMail_Click");

            MailApi.TransactionalMail m = servers.MailApi.Mails[0];
            Assert.Equal(2, servers.MailApi.Mails.Count);
            Assert.Equal("Your visit", m.Subject);
            Assert.Equal("Pat Sample", m.To["pat@example.org"]);
            Assert.Equal("Sample Optometrists", m.From["practice@example.org"]);
            Assert.Equal(F<string>("finalHTML").Replace("\r\n", "\n"), m.Html);
            Assert.Contains("Dear Pat Sample,", m.Html);
            Assert.Contains("practice@example.org", m.Html);
            Assert.Equal("Mail Sent, ID: " + servers.MailApi.Mails[1].TransactionIDs["pat@example.org"], F<Label>("lblTemplateStatus").Text);

            IxvorixService.Patient p = Assert.Single(servers.Ixvorix.Patients);
            Assert.Equal("pat@example.org Pat Sample", p.Email + " " + p.Name);
            Assert.Equal(2, servers.Ixvorix.Mails.Count);
            Assert.All(servers.Ixvorix.Mails, t => Assert.Equal(p.PatientID + " MACHINE-11", t.PatientID + " " + t.MachineID));
            Assert.Equal(m.TransactionIDs["pat@example.org"], servers.Ixvorix.Mails[0].TransactionID);
        }

        [Fact]
        public void AnEmptyOrMalformedPatientOrPracticeEmailIsRefused()
        {
            F<TextBox>("txtEmail").Text = "practice@example.org";
            foreach (string to in new[] { "", "pat@example" })
            {
                F<TextBox>("txtToEmail").Text = to;
                Click("btnSendMail_Click");
                Assert.Equal("Invalid patient email address.", F<Label>("lblTemplateStatus").Text);
            }
            F<TextBox>("txtToEmail").Text = "pat@example.org";
            F<TextBox>("txtEmail").Text = "practice";
            Click("btnSendMail_Click");
            Assert.Equal("Invalid practice email address.", F<Label>("lblTemplateStatus").Text);
            Assert.Empty(servers.MailApi.Mails);
        }

        [Fact]
        public void PracticeDetailsRefusedByTheLicenceServiceLeaveTheTypedDetails()
        {
            F<TextBox>("txtPracticeName").Text = "Sample Optometrists";
            Click("btnRefresh_Click");
            Click("btnRebuild_Click");
            Until(() => servers.Auth.Refused.Contains("UpdateMachinePracticeDetails") && F<Button>("btnRebuild").Enabled);
            Assert.Contains("GetMachinePracticeDetails", servers.Auth.Refused);
            Assert.Equal("Sample Optometrists", F<TextBox>("txtPracticeName").Text);
        }

        [Fact]
        public void AnUnreachableTemplateServerShowsTheOfflinePanelAndRetryLoads()
        {
            ((IXmlRpcProxy)pMailer.myAPI).Url = "http://127.0.0.1:" + StandInTests.FreePort() + "/api/1.0/";
            dlg.Init();
            Until(() => F<Label>("lblTemplateStatus").Text == "Unable to connect to Template Server");
            dlg.Show();
            Assert.True(F<Panel>("pnlOffline").Visible);
            Assert.False(F<TabControl>("tcMain").Visible);

            ((IXmlRpcProxy)pMailer.myAPI).Url = servers.MailApiUrl;
            Click("Retry_Click");
            Until(() => F<TabControl>("tcMain").Visible && F<TreeView>("treeView1").Nodes.Count == 2);
        }
    }
}
