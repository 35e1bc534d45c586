// Stands in for the lab order bridge that TorlaTra.TorlaTraConnection talks to (TCP, port 12784):
// answers "TEST" with "TEST SUCCESSFULL" and keeps every other line as an order, answering "OK".
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns
{
    public class LabBridge
    {
        public List<string> Orders = new List<string>();
        private TcpListener listener;

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            TcpListener l = listener;
            while (true)
            {
                TcpClient c;
                try
                {
                    c = l.AcceptTcpClient();
                }
                catch
                {
                    return;
                }
                new Thread(delegate() { Session(c); }) { IsBackground = true }.Start();
            }
        }

        private void Session(TcpClient c)
        {
            using (c)
            {
                try
                {
                    NetworkStream s = c.GetStream();
                    byte[] buf = new byte[65536];
                    int n = s.Read(buf, 0, buf.Length);
                    Thread.Sleep(20);
                    while (s.DataAvailable && n < buf.Length)
                        n += s.Read(buf, n, buf.Length - n);
                    if (n == 0)
                        return;
                    string text = Encoding.ASCII.GetString(buf, 0, n);
                    string answer = "OK";
                    if (text == "TEST")
                        answer = "TEST SUCCESSFULL";
                    else
                    {
                        lock (Orders)
                            Orders.Add(text);
                        Console.WriteLine("Lab order: " + text);
                    }
                    byte[] a = Encoding.ASCII.GetBytes(answer);
                    s.Write(a, 0, a.Length);
                    // The client reads until the reply pauses for 200 ms, then closes.
                    c.Client.Poll(2000000, SelectMode.SelectRead);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
