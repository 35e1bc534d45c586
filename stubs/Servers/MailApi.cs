// Stands in for the mail service's XML-RPC API (Libraries.pMailer): templates.getBatch and
// templates.get serve the sample templates of the templates folder (index templates.xml, one
// HTML file each); transactional._mails.CreateTransactionalMail keeps each mail and answers its
// transaction id per recipient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace StandIns
{
    public class MailApi
    {
        public class TransactionalMail
        {
            public Dictionary<string, object> From, To;
            public string Subject, Group, Text, Html, Authorization;
            public Dictionary<string, object> TransactionIDs = new Dictionary<string, object>();
        }

        public List<TransactionalMail> Mails = new List<TransactionalMail>();
        private string folder;
        private int nextTransaction = 70001;

        public MailApi(string templateFolder)
        {
            folder = templateFolder;
        }

        public string Handle(string body, string authorization)
        {
            List<object> a = new List<object>();
            string method;
            try
            {
                method = XmlRpc.ReadCall(body, a);
            }
            catch (Exception e)
            {
                return XmlRpc.Fault(-32700, "Not an XML-RPC call: " + e.Message);
            }
            try
            {
                switch (method)
                {
                    case "templates.getBatch":
                        return XmlRpc.Response(GetBatch((Dictionary<string, object>)a[1], (int)a[3], (int)a[4]));
                    case "templates.get":
                        return XmlRpc.Response(Get((int)a[1]));
                    case "transactional._mails.CreateTransactionalMail":
                        return XmlRpc.Response(CreateTransactionalMail((Dictionary<string, object>)a[0], (Dictionary<string, object>)a[1], authorization));
                    case "system.listMethods":
                        return XmlRpc.Response(new object[] { "templates.getBatch", "templates.get", "transactional._mails.CreateTransactionalMail", "system.listMethods" });
                }
                return XmlRpc.Fault(-32601, "No such method: " + method);
            }
            catch (Exception e)
            {
                return XmlRpc.Fault(-32602, method + ": " + e.Message);
            }
        }

        private Dictionary<string, object> GetBatch(Dictionary<string, object> filters, int page, int limit)
        {
            object from;
            filters.TryGetValue("template_from_name", out from);
            List<object> all = new List<object>();
            foreach (XmlElement t in Index())
                if (from == null || (string)from == t.GetAttribute("from"))
                    all.Add(Header(t));
            Dictionary<string, object> r = new Dictionary<string, object>();
            int skip = Math.Max(0, (page - 1) * limit);
            r["data"] = all.GetRange(Math.Min(skip, all.Count), Math.Max(0, Math.Min(limit, all.Count - skip))).ToArray();
            r["total"] = all.Count;
            return r;
        }

        private Dictionary<string, object> Get(int id)
        {
            foreach (XmlElement t in Index())
                if (t.GetAttribute("id") == id.ToString())
                {
                    Dictionary<string, object> r = Header(t);
                    string html = File.ReadAllText(Path.Combine(folder, t.GetAttribute("file")));
                    r["template_content_html"] = html.Replace("\r\n", "\n").Replace("\n", "\r\n");
                    return r;
                }
            throw new ArgumentException("No template " + id);
        }

        private Dictionary<string, object> Header(XmlElement t)
        {
            Dictionary<string, object> h = new Dictionary<string, object>();
            h["template_id"] = t.GetAttribute("id");
            h["template_name"] = t.GetAttribute("name");
            h["template_description"] = t.GetAttribute("description");
            h["template_create_date"] = t.GetAttribute("created");
            h["template_from_name"] = t.GetAttribute("from");
            return h;
        }

        private XmlNodeList Index()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "templates.xml"));
            return doc.SelectNodes("/templates/template");
        }

        private Dictionary<string, object> CreateTransactionalMail(Dictionary<string, object> headers, Dictionary<string, object> body, string authorization)
        {
            TransactionalMail m = new TransactionalMail();
            m.From = (Dictionary<string, object>)headers["from"];
            m.To = (Dictionary<string, object>)headers["to"];
            if (m.To.Count == 0)
                throw new ArgumentException("No recipient");
            m.Subject = (string)headers["subject"];
            object v;
            m.Group = headers.TryGetValue("trans-group-name", out v) ? (string)v : "";
            m.Text = body.TryGetValue("text", out v) ? (string)v : "";
            m.Html = body.TryGetValue("html", out v) ? (string)v : "";
            m.Authorization = authorization;
            lock (Mails)
            {
                foreach (string to in m.To.Keys)
                    m.TransactionIDs[to] = (nextTransaction++).ToString();
                Mails.Add(m);
            }
            Console.WriteLine("Transactional mail \"{0}\" to {1}", m.Subject, string.Join(", ", new List<string>(m.To.Keys).ToArray()));
            Dictionary<string, object> r = new Dictionary<string, object>();
            r["status"] = "success";
            r["transaction_id"] = m.TransactionIDs;
            return r;
        }
    }
}
