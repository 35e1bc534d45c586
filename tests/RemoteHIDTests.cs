using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    // The stand-in device reads its source from a process-wide environment variable.
    [Collection("USBHIDDRIVER_SOURCE")]
    public class RemoteHIDTests
    {
        static List<string> Listen(RemoteHID.RemoteHID remote)
        {
            List<string> codes = new List<string>();
            remote.RemoteButtonPressed += delegate(string code) { lock (codes) codes.Add(code); };
            return codes;
        }

        static void WaitFor(List<string> codes, int count)
        {
            for (int i = 0; i < 200; i++)
            {
                lock (codes)
                    if (codes.Count >= count)
                        return;
                Thread.Sleep(25);
            }
        }

        [Fact]
        public void ReportsFromTheDeviceRaiseButtonCodesAndRepeats()
        {
            string source = Path.GetTempFileName();
            Environment.SetEnvironmentVariable(USBHIDDRIVER.USBInterface.SourceVariable, source);
            RemoteHID.RemoteHID remote = new RemoteHID.RemoteHID();
            try
            {
                List<string> codes = Listen(remote);
                File.AppendAllText(source, "80 40 EA 00 00 00 00 00\n01 00 00 00 00 00 00 00\n");
                WaitFor(codes, 2);
                Assert.Equal(new[] { "N8040EA\r", "N8040EA\r" }, codes.ToArray());
            }
            finally
            {
                remote.StopRemote();
                Environment.SetEnvironmentVariable(USBHIDDRIVER.USBInterface.SourceVariable, null);
                File.Delete(source);
            }
        }

        [Fact]
        public void ReportsWithoutTheRemoteMarkRaiseNothing()
        {
            string source = Path.GetTempFileName();
            Environment.SetEnvironmentVariable(USBHIDDRIVER.USBInterface.SourceVariable, source);
            RemoteHID.RemoteHID remote = new RemoteHID.RemoteHID();
            try
            {
                List<string> codes = Listen(remote);
                File.AppendAllText(source, "01\n12 34 56\n80 40 EA 00\n");
                WaitFor(codes, 1);
                Assert.Equal(new[] { "N8040EA\r" }, codes.ToArray());
            }
            finally
            {
                remote.StopRemote();
                Environment.SetEnvironmentVariable(USBHIDDRIVER.USBInterface.SourceVariable, null);
                File.Delete(source);
            }
        }

        // Mono cannot open a pseudo-terminal as a serial port (its Open sets DTR, an ioctl a pty
        // refuses), so the port RemoteHID opened is given one end of a pair of connected pipes in
        // place of its device stream, and the remote's lines are written into the other end.
        class PipeSerialStream : RealProxy
        {
            readonly Stream input;

            public PipeSerialStream(Type serialStream, Stream input) : base(serialStream)
            {
                this.input = input;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object ret = null;
                if (call.MethodName == "Read")
                    ret = input.Read((byte[])call.Args[0], (int)call.Args[1], (int)call.Args[2]);
                else if (((MethodInfo)call.MethodBase).ReturnType == typeof(int))
                    ret = 0;
                return new ReturnMessage(ret, null, 0, null, call);
            }
        }

        [Fact]
        public void LinesFromASerialRemoteRaiseButtonCodes()
        {
            RemoteHID.RemoteHID remote = new RemoteHID.RemoteHID("/dev/null-remote");
            AnonymousPipeServerStream writer = new AnonymousPipeServerStream(PipeDirection.Out);
            AnonymousPipeClientStream reader = new AnonymousPipeClientStream(PipeDirection.In, writer.ClientSafePipeHandle);
            try
            {
                List<string> codes = Listen(remote);
                SerialPort port = (SerialPort)typeof(RemoteHID.RemoteHID).GetField("inPort", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(remote);
                Type serialStream = typeof(SerialPort).Assembly.GetType("System.IO.Ports.ISerialStream");
                FieldInfo stream = typeof(SerialPort).GetField("stream", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo open = typeof(SerialPort).GetField("is_open", BindingFlags.NonPublic | BindingFlags.Instance);
                object device = new PipeSerialStream(serialStream, reader).GetTransparentProxy();
                // Listen keeps closing and reopening the port while it fails to open: attach the
                // pipe until it stays attached.
                for (int i = 0; i < 20 && !(port.IsOpen && stream.GetValue(port) == device); i++)
                {
                    stream.SetValue(port, device);
                    open.SetValue(port, true);
                    Thread.Sleep(150);
                }
                byte[] lines = Encoding.ASCII.GetBytes("N8040EA\r\nN8040E9\r\n");
                writer.Write(lines, 0, lines.Length);
                writer.Flush();
                WaitFor(codes, 2);
                Assert.Equal(new[] { "N8040EA\r", "N8040E9\r" }, codes.ToArray());
            }
            finally
            {
                remote.RunThreads = false;
                writer.Dispose();
            }
        }
    }
}
