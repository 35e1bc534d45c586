namespace TorlaTra {
    using System;
    using System.Net.Sockets;
    using System.Text;

    public class TorlaTraConnection
    {
        /// <summary>
        /// Replaced by a new socket on every parameterless Connect, so this first instance only
        /// serves the two-argument Connect.
        /// </summary>
        Socket clientSock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);

        bool Connected {
            get { return clientSock.Connected;}
        }

        public string IP = "localhost";
        public int Port = 12784;

        public TorlaTraConnection(){

        }

        /// <summary>
        /// Stores the endpoint that every later Send reconnects to, and connects the current socket
        /// without the 3-second receive timeout.
        /// </summary>
        public void Connect(string IP, int Port) {
            this.IP = IP;
            this.Port = Port;
            clientSock.Connect(IP, Port);
        }

        /// <summary>
        /// Returns true only for the exact reply text; a failed connection, an error string or any
        /// other reply gives false.
        /// </summary>
        public bool TestConnection() {
            try {
                string Respond = Send("TEST");
                if (Respond == "TEST SUCCESSFULL") {
                    return true;
                }
            } catch {}
            return false;
        }

        /// <summary>
        /// Failures are swallowed, so callers must check Connected afterwards, as Send does.
        /// </summary>
        public void Connect() {
            try {
                clientSock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                clientSock.ReceiveTimeout = 3000;
                clientSock.Connect(IP, Port);
            } catch {}
        }

        public void Disconnect() {
            try {
                clientSock.Close();
            } catch {}
        }

        /// <summary>
        /// Each call opens its own connection, sends once, reads the reply and closes, so no state
        /// carries between calls; failures come back as returned text rather than exceptions.
        /// </summary>
        public string Send(string Text) {
            string Resp = ""; 
            
            Connect();

            if (Connected) {
                try {
                    byte[] SendedByte = Encoding.ASCII.GetBytes(Text);
                    clientSock.Send(SendedByte);
                    // Waits for the reply up to the receive timeout, then reads on until the
                    // server closes or sends nothing more for 200 ms.
                    byte[] ReceivedBytes = new byte[4096];
                    int Count = clientSock.Receive(ReceivedBytes);
                    while (Count > 0) {
                        Resp += Encoding.ASCII.GetString(ReceivedBytes, 0, Count);
                        // Poll also reports readable when the server has closed, and the next
                        // Receive then returns 0 and ends the loop.
                        if (!clientSock.Poll(200000, SelectMode.SelectRead))
                            break;
                        Count = clientSock.Receive(ReceivedBytes);
                    }
                } catch (Exception e) {
                    // Any text already received is dropped here.
                    Resp = "ERROR: " + e.Message;
                }

                Disconnect();
            } else {
                return Resp = "Could Not Connect";
            }

            return Resp;

        }




    }
}
