// Stands in for the licence and account SOAP service behind Libraries.StaticMethods.AuthService.
// It is a licence server, so it refuses every call, always, with a SOAP fault: no call, key,
// machine number or voucher can make it grant anything.
using System.Collections.Generic;

namespace StandIns
{
    public class AuthService
    {
        public List<string> Refused = new List<string>();

        public string Handle(string body)
        {
            string method = "(unreadable request)";
            try
            {
                string ns;
                method = Soap.ReadCall(body, new Dictionary<string, string>(), out ns);
            }
            catch (SoapFault)
            {
            }
            lock (Refused)
                Refused.Add(method);
            return Soap.Fault("soap:Server", method + " refused: the licence service grants nothing on this machine");
        }
    }
}
