using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TorlaTra;
using Xunit;

namespace Tests
{
    public class TorlaTraTests
    {
        // A one-shot lab bridge on 127.0.0.1 that answers each request with reply(request).
        static int Serve(System.Func<string, string> reply, int count, StringBuilder received)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(delegate()
            {
                for (int i = 0; i < count; i++)
                {
                    using (TcpClient c = listener.AcceptTcpClient())
                    {
                        byte[] buf = new byte[4096];
                        int n = c.GetStream().Read(buf, 0, buf.Length);
                        string text = Encoding.ASCII.GetString(buf, 0, n);
                        lock (received) received.Append(text);
                        string answer = reply(text);
                        if (answer != null)
                            c.GetStream().Write(Encoding.ASCII.GetBytes(answer), 0, answer.Length);
                        Thread.Sleep(400);
                    }
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void TestConnectionIsTrueOnlyOnTheBridgeAnswer()
        {
            StringBuilder got = new StringBuilder();
            TorlaTraConnection good = new TorlaTraConnection();
            good.IP = "127.0.0.1";
            good.Port = Serve(delegate(string s) { return s == "TEST" ? "TEST SUCCESSFULL" : "NO"; }, 1, got);
            Assert.True(good.TestConnection());

            TorlaTraConnection other = new TorlaTraConnection();
            other.IP = "127.0.0.1";
            other.Port = Serve(delegate(string s) { return "SOMETHING ELSE"; }, 1, got);
            Assert.False(other.TestConnection());

            TorlaTraConnection silent = new TorlaTraConnection();
            silent.IP = "127.0.0.1";
            silent.Port = Serve(delegate(string s) { return null; }, 1, got);
            Assert.False(silent.TestConnection());

            TorlaTraConnection slow = new TorlaTraConnection();
            slow.IP = "127.0.0.1";
            slow.Port = Serve(delegate(string s) { Thread.Sleep(500); return "TEST SUCCESSFULL"; }, 1, got);
            Assert.True(slow.TestConnection());
        }

        [Fact]
        public void SendDeliversTheOrderAndReturnsTheAnswer()
        {
            StringBuilder got = new StringBuilder();
            TorlaTraConnection conn = new TorlaTraConnection();
            conn.IP = "127.0.0.1";
            conn.Port = Serve(delegate(string s) { return "OK"; }, 1, got);
            Assert.Equal("OK", conn.Send("Ref:1;Lens:SV;Coatings:ARC"));
            lock (got) Assert.Equal("Ref:1;Lens:SV;Coatings:ARC", got.ToString());
        }

        [Fact]
        public void SendWithNoBridgeSaysSo()
        {
            int port = StandInTests.FreePort();
            TorlaTraConnection conn = new TorlaTraConnection();
            conn.IP = "127.0.0.1";
            conn.Port = port;
            Assert.Equal("Could Not Connect", conn.Send("TEST"));
        }
    }
}
