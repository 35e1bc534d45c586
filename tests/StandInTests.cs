using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Libraries;
using StandIns;
using Xunit;

namespace Tests
{
    // Each test here starts its own stand-ins on free ports and points the program's clients at them.
    [Collection("Spectrum.dat")]
    public class StandInTests : IDisposable
    {
        StandInServers servers = new StandInServers();

        public StandInTests()
        {
            servers.HttpPort = FreePort();
            servers.SmtpPort = FreePort();
            servers.BridgePort = FreePort();
            servers.Start();
            Libraries.Properties.Settings.Default["Libraries_SURIWS_SURIDataService"] = servers.SuriUrl;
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
    }
}
