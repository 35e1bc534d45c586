// SOAP 1.1 (RPC/encoded) reading and writing for the SOAP service stand-ins: reads the called
// method and its string parameters, writes the <return> answer (a string, or the xsd type given)
// or a fault.
using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;

namespace StandIns
{
    public class SoapFault : Exception
    {
        public SoapFault(string message) : base(message)
        {
        }
    }

    public static class Soap
    {
        const string Env = "http://schemas.xmlsoap.org/soap/envelope/";

        // Returns the method name; args gets each parameter element's text by its name.
        public static string ReadCall(string body, Dictionary<string, string> args, out string ns)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(body);
            }
            catch (XmlException e)
            {
                throw new SoapFault("Not a SOAP request: " + e.Message);
            }
            XmlNamespaceManager m = new XmlNamespaceManager(doc.NameTable);
            m.AddNamespace("soap", Env);
            XmlNode call = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", m);
            if (call == null)
                throw new SoapFault("No call in the SOAP body");
            foreach (XmlNode p in call.ChildNodes)
                if (p is XmlElement)
                    args[p.LocalName] = p.InnerText;
            ns = call.NamespaceURI;
            return call.LocalName;
        }

        public static string Response(string method, string ns, string result, string type = "string")
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"" + Env + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + "<soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">"
                + "<ns:" + method + "Response xmlns:ns=\"" + SecurityElement.Escape(ns) + "\">"
                + "<return xsi:type=\"xsd:" + type + "\">" + SecurityElement.Escape(result) + "</return>"
                + "</ns:" + method + "Response></soap:Body></soap:Envelope>";
        }

        public static string Fault(string code, string text)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"" + Env + "\"><soap:Body><soap:Fault>"
                + "<faultcode>" + code + "</faultcode><faultstring>" + SecurityElement.Escape(text) + "</faultstring>"
                + "</soap:Fault></soap:Body></soap:Envelope>";
        }

        public static string Arg(Dictionary<string, string> args, string name)
        {
            string v;
            if (!args.TryGetValue(name, out v))
                throw new SoapFault("Missing parameter " + name);
            return v;
        }
    }
}
