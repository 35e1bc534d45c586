// Stands in for XML-RPC.NET (CookComputing.XmlRpc), which NuGet does not serve here: the members
// the mail code calls. XmlRpcProxyGen.Create builds a proxy for an interface whose calls are sent
// as XML-RPC method calls over HTTP POST to the interface's XmlRpcUrl, and whose responses are
// parsed back into values (struct -> XmlRpcStruct, array -> object[]); a fault throws.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting;
using System.Text;
using System.Xml;

namespace CookComputing.XmlRpc
{
    public class XmlRpcStruct : Hashtable
    {
    }

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class XmlRpcUrlAttribute : Attribute
    {
        public XmlRpcUrlAttribute(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method)
        {
            Method = method;
        }

        public string Method { get; private set; }
    }

    public interface IXmlRpcProxy
    {
        WebHeaderCollection Headers { get; }
        string Url { get; set; }
    }

    public class XmlRpcFaultException : Exception
    {
        public XmlRpcFaultException(int faultCode, string faultString) : base("Server returned a fault exception: [" + faultCode + "] " + faultString)
        {
            FaultCode = faultCode;
            FaultString = faultString;
        }

        public int FaultCode { get; private set; }
        public string FaultString { get; private set; }
    }

    public static class XmlRpcProxyGen
    {
        public static object Create(Type itf)
        {
            return new XmlRpcRealProxy(itf).GetTransparentProxy();
        }
    }

    internal class XmlRpcRealProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly Type itf;
        private readonly WebHeaderCollection headers = new WebHeaderCollection();
        private string url;

        public XmlRpcRealProxy(Type itf) : base(itf)
        {
            this.itf = itf;
            XmlRpcUrlAttribute attr = (XmlRpcUrlAttribute)Attribute.GetCustomAttribute(itf, typeof(XmlRpcUrlAttribute));
            if (attr != null)
                url = attr.Uri;
        }

        public string TypeName
        {
            get { return itf.FullName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(itf) || fromType == typeof(IXmlRpcProxy);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            try
            {
                object ret;
                switch (call.MethodName)
                {
                    case "get_Headers":
                        ret = headers;
                        break;
                    case "get_Url":
                        ret = url;
                        break;
                    case "set_Url":
                        url = (string)call.Args[0];
                        ret = null;
                        break;
                    default:
                        ret = Call((MethodInfo)call.MethodBase, call.Args);
                        break;
                }
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        private object Call(MethodInfo method, object[] args)
        {
            XmlRpcMethodAttribute attr = (XmlRpcMethodAttribute)Attribute.GetCustomAttribute(method, typeof(XmlRpcMethodAttribute));
            string name = attr != null ? attr.Method : method.Name;

            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = false }))
            {
                w.WriteStartElement("methodCall");
                w.WriteElementString("methodName", name);
                w.WriteStartElement("params");
                foreach (object arg in args)
                {
                    w.WriteStartElement("param");
                    WriteValue(w, arg);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
            byte[] body = Encoding.UTF8.GetBytes(sb.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\""));

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "text/xml";
            foreach (string key in headers.AllKeys)
                req.Headers[key] = headers[key];
            req.ContentLength = body.Length;
            using (Stream s = req.GetRequestStream())
                s.Write(body, 0, body.Length);

            XmlDocument doc = new XmlDocument();
            using (WebResponse resp = req.GetResponse())
            using (Stream s = resp.GetResponseStream())
                doc.Load(s);

            XmlNode fault = doc.SelectSingleNode("/methodResponse/fault/value");
            if (fault != null)
            {
                Hashtable f = (Hashtable)ParseValue(fault);
                throw new XmlRpcFaultException(Convert.ToInt32(f["faultCode"]), Convert.ToString(f["faultString"]));
            }
            XmlNode value = doc.SelectSingleNode("/methodResponse/params/param/value");
            if (method.ReturnType == typeof(void) || value == null)
                return null;
            return ParseValue(value);
        }

        private static void WriteValue(XmlWriter w, object v)
        {
            w.WriteStartElement("value");
            if (v == null)
                w.WriteElementString("nil", "");
            else if (v is string)
                w.WriteElementString("string", (string)v);
            else if (v is int)
                w.WriteElementString("i4", ((int)v).ToString(CultureInfo.InvariantCulture));
            else if (v is bool)
                w.WriteElementString("boolean", (bool)v ? "1" : "0");
            else if (v is double || v is float)
                w.WriteElementString("double", Convert.ToDouble(v).ToString("R", CultureInfo.InvariantCulture));
            else if (v is DateTime)
                w.WriteElementString("dateTime.iso8601", ((DateTime)v).ToString("yyyyMMdd'T'HH':'mm':'ss", CultureInfo.InvariantCulture));
            else if (v is byte[])
                w.WriteElementString("base64", Convert.ToBase64String((byte[])v));
            else if (v is IDictionary)
            {
                w.WriteStartElement("struct");
                foreach (DictionaryEntry e in (IDictionary)v)
                {
                    w.WriteStartElement("member");
                    w.WriteElementString("name", e.Key.ToString());
                    WriteValue(w, e.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            else if (v is IEnumerable)
            {
                w.WriteStartElement("array");
                w.WriteStartElement("data");
                foreach (object o in (IEnumerable)v)
                    WriteValue(w, o);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            else
                w.WriteElementString("string", Convert.ToString(v, CultureInfo.InvariantCulture));
            w.WriteEndElement();
        }

        private static object ParseValue(XmlNode value)
        {
            XmlElement typed = null;
            foreach (XmlNode n in value.ChildNodes)
                if (n is XmlElement)
                {
                    typed = (XmlElement)n;
                    break;
                }
            if (typed == null)
                return value.InnerText;
            string text = typed.InnerText;
            switch (typed.Name)
            {
                case "i4":
                case "int":
                    return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "i8":
                    return long.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "boolean":
                    return text.Trim() == "1";
                case "double":
                    return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "dateTime.iso8601":
                    return DateTime.ParseExact(text.Trim(), new string[] { "yyyyMMdd'T'HH':'mm':'ss", "yyyy-MM-dd'T'HH':'mm':'ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
                case "base64":
                    return Convert.FromBase64String(text.Trim());
                case "nil":
                    return null;
                case "struct":
                    XmlRpcStruct st = new XmlRpcStruct();
                    foreach (XmlNode m in typed.SelectNodes("member"))
                        st[m.SelectSingleNode("name").InnerText] = ParseValue(m.SelectSingleNode("value"));
                    return st;
                case "array":
                    XmlNodeList items = typed.SelectNodes("data/value");
                    object[] arr = new object[items.Count];
                    for (int i = 0; i < arr.Length; i++)
                        arr[i] = ParseValue(items[i]);
                    return arr;
                default:
                    return text;
            }
        }
    }
}
