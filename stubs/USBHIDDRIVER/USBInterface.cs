// Stands in for USBHIDDRIVER, the Windows USB HID library that reads the infrared remote's
// receiver: the members RemoteHID calls. The device is a source of reports named by the
// environment variable USBHIDDRIVER_SOURCE: a file or named pipe (mkfifo) holding one report a
// line, its bytes in hex (for example "80 40 EA 00 00 00 00 00"; "01" is the repeat report).
// Reports written to the source later are read as they come. With no source set, or no such
// file, Connect fails as it does when no receiver is plugged in.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace USBHIDDRIVER
{
    public class USBInterface
    {
        public const string SourceVariable = "USBHIDDRIVER_SOURCE";

        private string source;
        private List.ListWithEvent buffer = new List.ListWithEvent();
        private volatile bool reading;

        public USBInterface(string vid, string pid)
        {
        }

        public bool Connect()
        {
            source = Environment.GetEnvironmentVariable(SourceVariable);
            return !string.IsNullOrEmpty(source) && File.Exists(source);
        }

        public void Disconnect()
        {
            stopRead();
            source = null;
        }

        public void enableUsbBufferEvent(EventHandler handler)
        {
            buffer.Changed += handler;
        }

        public void startRead()
        {
            reading = true;
            Thread t = new Thread(Read);
            t.IsBackground = true;
            t.Start();
        }

        public void stopRead()
        {
            reading = false;
        }

        /// <summary>
        /// Each report read goes into the buffer, which raises the buffer event. At the end of
        /// the source it waits for more, as a device does between key presses; a source that
        /// cannot be read ends the reading, as an unplugged device does.
        /// </summary>
        private void Read()
        {
            try
            {
                Reports();
            }
            catch (Exception)
            {
                reading = false;
            }
        }

        private void Reports()
        {
            using (StreamReader reader = new StreamReader(new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                while (reading)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        Thread.Sleep(20);
                        continue;
                    }
                    string hex = line.Replace(" ", "").Trim();
                    if (hex.Length == 0)
                        continue;
                    byte[] report = new byte[hex.Length / 2];
                    for (int i = 0; i < report.Length; i++)
                        report[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
                    buffer.Add(report);
                }
            }
        }
    }
}

namespace USBHIDDRIVER.List
{
    /// <summary>
    /// The report buffer: adding a report raises Changed with the buffer as sender.
    /// </summary>
    public class ListWithEvent : System.Collections.ArrayList
    {
        public event EventHandler Changed;

        public override int Add(object value)
        {
            int i = base.Add(value);
            if (Changed != null)
                Changed(this, EventArgs.Empty);
            return i;
        }
    }
}
