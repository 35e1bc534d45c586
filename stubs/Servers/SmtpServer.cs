// Stands in for the mail server that Reporting.MailSender sends through: a plain SMTP server on
// 127.0.0.1 that accepts each mail and keeps it (envelope, headers and body as sent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns
{
    public class SmtpServer
    {
        public class Mail
        {
            public string From;
            public List<string> To = new List<string>();
            public string Data;

            public string Header(string name)
            {
                foreach (string line in Data.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                {
                    if (line == "")
                        break;
                    if (line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                        return line.Substring(name.Length + 1).Trim();
                }
                return null;
            }
        }

        public List<Mail> Mails = new List<Mail>();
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
            try
            {
                Talk(c);
            }
            catch (IOException)
            {
                // The client went away.
            }
        }

        private void Talk(TcpClient c)
        {
            using (c)
            {
                NetworkStream s = c.GetStream();
                StreamReader r = new StreamReader(s, Encoding.ASCII);
                StreamWriter w = new StreamWriter(s, Encoding.ASCII);
                w.NewLine = "\r\n";
                w.AutoFlush = true;
                w.WriteLine("220 127.0.0.1 SMTP stand-in ready");
                Mail m = new Mail();
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    if (cmd == "EHLO")
                    {
                        w.WriteLine("250-127.0.0.1");
                        w.WriteLine("250 8BITMIME");
                    }
                    else if (cmd == "HELO")
                        w.WriteLine("250 127.0.0.1");
                    else if (cmd == "MAIL")
                    {
                        m = new Mail();
                        m.From = Address(line);
                        w.WriteLine("250 OK");
                    }
                    else if (cmd == "RCPT")
                    {
                        if (m.From == null)
                        {
                            w.WriteLine("503 MAIL first");
                            continue;
                        }
                        m.To.Add(Address(line));
                        w.WriteLine("250 OK");
                    }
                    else if (cmd == "DATA")
                    {
                        if (m.To.Count == 0)
                        {
                            w.WriteLine("503 RCPT first");
                            continue;
                        }
                        w.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        StringBuilder data = new StringBuilder();
                        while ((line = r.ReadLine()) != null && line != ".")
                            data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        m.Data = data.ToString();
                        int n;
                        lock (Mails)
                        {
                            Mails.Add(m);
                            n = Mails.Count;
                        }
                        Console.WriteLine("SMTP mail from {0} to {1}: {2}", m.From, string.Join(", ", m.To.ToArray()), m.Header("Subject"));
                        w.WriteLine("250 OK queued as " + n);
                        m = new Mail();
                    }
                    else if (cmd == "RSET")
                    {
                        m = new Mail();
                        w.WriteLine("250 OK");
                    }
                    else if (cmd == "NOOP")
                        w.WriteLine("250 OK");
                    else if (cmd == "QUIT")
                    {
                        w.WriteLine("221 Bye");
                        return;
                    }
                    else
                        w.WriteLine("502 Command not implemented");
                }
            }
        }

        private static string Address(string line)
        {
            string a = line.Substring(line.IndexOf(':') + 1).Trim();
            int sp = a.IndexOf(' ');
            if (sp != -1)
                a = a.Substring(0, sp);
            return a.Trim('<', '>');
        }
    }
}
