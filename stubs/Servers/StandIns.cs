// Host of the stand-ins for the servers the program talks to (none of them can be had here):
// one HTTP listener on 127.0.0.1 for the SOAP services, the mail API (XML-RPC) and the content
// files, an SMTP server and the lab order bridge. Start() / Stop() run them in-process.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIns
{
    public class StandInServers
    {
        public int HttpPort = 18780;
        public int SmtpPort = 2525;
        public int BridgePort = 12784;
        public string Root;

        public AuthService Auth = new AuthService();
        public IxvorixService Ixvorix = new IxvorixService();
        public SuriService Suri = new SuriService();
        public MailApi MailApi;
        public ContentFiles Content;
        public SmtpServer Smtp = new SmtpServer();
        public LabBridge Bridge = new LabBridge();

        private HttpListener listener;

        public StandInServers() : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandIns"))
        {
        }

        public StandInServers(string root)
        {
            Root = root;
            MailApi = new MailApi(Path.Combine(root, "templates"));
            Content = new ContentFiles(Path.Combine(root, "content"));
        }

        public string BaseUrl { get { return "http://127.0.0.1:" + HttpPort + "/"; } }
        public string AuthUrl { get { return BaseUrl + "soap/auth"; } }
        public string IxvorixUrl { get { return BaseUrl + "soap/ixvorix"; } }
        public string SuriUrl { get { return BaseUrl + "soap/suri"; } }
        public string MailApiUrl { get { return BaseUrl + "api/1.0/"; } }
        public string TransactionalUrl { get { return BaseUrl + "api/2.0/xmlrpc"; } }
        public string GroupListUrl { get { return BaseUrl + "content/Grouplist.xml"; } }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Smtp.Start(SmtpPort);
            Bridge.Start(BridgePort);
        }

        public void Stop()
        {
            listener.Close();
            Smtp.Stop();
            Bridge.Stop();
        }

        private void Serve()
        {
            HttpListener l = listener;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = l.GetContext();
                }
                catch
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Handle(ctx); });
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            int status = 200;
            string type = "text/xml; charset=utf-8";
            byte[] answer;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                if (path.StartsWith("/soap/auth"))
                    answer = Encoding.UTF8.GetBytes(Auth.Handle(body));
                else if (path.StartsWith("/soap/ixvorix"))
                    answer = Encoding.UTF8.GetBytes(Ixvorix.Handle(body));
                else if (path.StartsWith("/soap/suri"))
                    answer = Encoding.UTF8.GetBytes(Suri.Handle(body));
                else if (path.StartsWith("/api/1.0/") || path.StartsWith("/api/2.0/xmlrpc"))
                    answer = Encoding.UTF8.GetBytes(MailApi.Handle(body, ctx.Request.Headers["Authorization"]));
                else
                {
                    answer = Content.Get(path.Substring(1), out type);
                    if (answer == null)
                    {
                        status = 404;
                        type = "text/plain";
                        answer = Encoding.UTF8.GetBytes("Not found: " + path);
                    }
                }
            }
            catch (SoapFault f)
            {
                status = 500;
                answer = Encoding.UTF8.GetBytes(Soap.Fault("soap:Client", f.Message));
            }
            catch (Exception e)
            {
                status = 500;
                type = "text/plain";
                answer = Encoding.UTF8.GetBytes(e.ToString());
            }
            Console.WriteLine("{0} {1} {2}", ctx.Request.HttpMethod, path, status);
            try
            {
                ctx.Response.StatusCode = status;
                // Each connection ends with its answer: Mono's listener drops a kept-alive connection
                // after 15 s idle, and a request sent on it about then goes unanswered.
                ctx.Response.KeepAlive = false;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = answer.Length;
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }
    }
}
