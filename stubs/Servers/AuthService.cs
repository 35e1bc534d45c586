// Stands in for the licence and account SOAP service behind Libraries.StaticMethods.AuthService.
// It is a licence server, so it refuses every call, always: it knows no machine, account, serial
// key, voucher or transfer code. Where the code looks for a refusal it answers that refusal (no
// such machine or account, the "Error: ..." texts the code compares or looks for); every other
// call, and every call that would change something, gets a SOAP fault. It grants nothing.
using System.Collections.Generic;

namespace StandIns
{
    public class AuthService
    {
        public List<string> Refused = new List<string>();

        public string Handle(string body)
        {
            string method = "(unreadable request)";
            string ns = null;
            try
            {
                method = Soap.ReadCall(body, new Dictionary<string, string>(), out ns);
            }
            catch (SoapFault)
            {
            }
            lock (Refused)
                Refused.Add(method);
            switch (method)
            {
                case "SpectrumNumberExists":
                case "UserExists":
                    return Soap.Response(method, ns, "false", "boolean");
                case "GetSerialKey":
                    return Soap.Response(method, ns, "Error: There is no active license for this machine.");
                case "GetAccountEmailFromSerialKey":
                    return Soap.Response(method, ns, "Invalid Serial Key. Serial Key does not exist.");
                case "RedeemVoucher":
                    return Soap.Response(method, ns, "Error: Invalid Voucher Code. Voucher Code does not exist.");
                case "TransferLicenseWithTransferKey":
                    return Soap.Response(method, ns, "Error: Invalid Transfer Code. Transfer Code does not exist.");
                case "GetAccountEmailFromSpectrumNumber":
                case "GetTransitionsPoints":
                case "GetCoverExpiryDate":
                case "GetLicenceType":
                    return Soap.Response(method, ns, "Error: Machine does not exist.");
            }
            throw new SoapFault(method + " refused: the licence service grants nothing on this machine");
        }
    }
}
