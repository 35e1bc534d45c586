// XML-RPC reading and writing for the mail API stand-in: values map to string, int, bool,
// double, DateTime, byte[], Dictionary<string, object> (struct) and object[] (array).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using System.Xml;

namespace StandIns
{
    public static class XmlRpc
    {
        public static string ReadCall(string body, List<object> args)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            foreach (XmlNode v in doc.SelectNodes("/methodCall/params/param/value"))
                args.Add(ReadValue(v));
            return doc.SelectSingleNode("/methodCall/methodName").InnerText.Trim();
        }

        static object ReadValue(XmlNode value)
        {
            XmlElement e = null;
            foreach (XmlNode n in value.ChildNodes)
                if (n is XmlElement)
                    e = (XmlElement)n;
            if (e == null)
                return value.InnerText;
            switch (e.Name)
            {
                case "i4":
                case "int":
                    return int.Parse(e.InnerText.Trim(), CultureInfo.InvariantCulture);
                case "boolean":
                    return e.InnerText.Trim() == "1";
                case "double":
                    return double.Parse(e.InnerText.Trim(), CultureInfo.InvariantCulture);
                case "dateTime.iso8601":
                    return DateTime.ParseExact(e.InnerText.Trim(), "yyyyMMdd'T'HH':'mm':'ss", CultureInfo.InvariantCulture);
                case "base64":
                    return Convert.FromBase64String(e.InnerText.Trim());
                case "struct":
                    Dictionary<string, object> s = new Dictionary<string, object>();
                    foreach (XmlNode m in e.SelectNodes("member"))
                        s[m.SelectSingleNode("name").InnerText] = ReadValue(m.SelectSingleNode("value"));
                    return s;
                case "array":
                    List<object> a = new List<object>();
                    foreach (XmlNode v in e.SelectNodes("data/value"))
                        a.Add(ReadValue(v));
                    return a.ToArray();
            }
            return e.InnerText;
        }

        public static string Response(object result)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?><methodResponse><params><param>");
            WriteValue(sb, result);
            return sb.Append("</param></params></methodResponse>").ToString();
        }

        public static string Fault(int code, string text)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?><methodResponse><fault>");
            Dictionary<string, object> f = new Dictionary<string, object>();
            f["faultCode"] = code;
            f["faultString"] = text;
            WriteValue(sb, f);
            return sb.Append("</fault></methodResponse>").ToString();
        }

        static void WriteValue(StringBuilder sb, object v)
        {
            sb.Append("<value>");
            if (v is int)
                sb.Append("<i4>").Append(((int)v).ToString(CultureInfo.InvariantCulture)).Append("</i4>");
            else if (v is bool)
                sb.Append("<boolean>").Append((bool)v ? "1" : "0").Append("</boolean>");
            else if (v is double)
                sb.Append("<double>").Append(((double)v).ToString("R", CultureInfo.InvariantCulture)).Append("</double>");
            else if (v is DateTime)
                sb.Append("<dateTime.iso8601>").Append(((DateTime)v).ToString("yyyyMMdd'T'HH':'mm':'ss", CultureInfo.InvariantCulture)).Append("</dateTime.iso8601>");
            else if (v is byte[])
                sb.Append("<base64>").Append(Convert.ToBase64String((byte[])v)).Append("</base64>");
            else if (v is IDictionary)
            {
                sb.Append("<struct>");
                foreach (DictionaryEntry m in (IDictionary)v)
                {
                    sb.Append("<member><name>").Append(SecurityElement.Escape((string)m.Key)).Append("</name>");
                    WriteValue(sb, m.Value);
                    sb.Append("</member>");
                }
                sb.Append("</struct>");
            }
            else if (v is IList)
            {
                sb.Append("<array><data>");
                foreach (object o in (IList)v)
                    WriteValue(sb, o);
                sb.Append("</data></array>");
            }
            else
                sb.Append("<string>").Append(SecurityElement.Escape(Convert.ToString(v, CultureInfo.InvariantCulture))).Append("</string>");
            sb.Append("</value>");
        }
    }
}
