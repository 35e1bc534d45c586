// Runs the server stand-ins (see StandIns.cs) until Enter is pressed or the process is ended.
using System;
using System.Threading;

namespace StandIns
{
    static class Program
    {
        static void Main(string[] args)
        {
            StandInServers s = new StandInServers();
            s.Start();
            Console.WriteLine("Stand-ins on 127.0.0.1: HTTP {0} (SOAP, mail API, content from {1}), SMTP {2}, lab bridge {3}",
                s.HttpPort, s.Root, s.SmtpPort, s.BridgePort);
            if (Console.In.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            s.Stop();
        }
    }
}
