// Stands in for the SURI usage SOAP service (Libraries.SURIWS.SURIDataService): keeps each
// usage upload.
using System.Collections.Generic;

namespace StandIns
{
    public class SuriService
    {
        public class Upload
        {
            public string AccountEmail, MachineID, UsageData;
        }

        public List<Upload> Uploads = new List<Upload>();

        public string Handle(string body)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            string ns;
            string method = Soap.ReadCall(body, a, out ns);
            lock (Uploads)
            {
                if (method == "UploadData")
                {
                    Upload u = new Upload();
                    u.AccountEmail = Soap.Arg(a, "AccountEmail");
                    u.MachineID = Soap.Arg(a, "MachineID");
                    u.UsageData = Soap.Arg(a, "UsageData");
                    Uploads.Add(u);
                    return Soap.Response(method, ns, "OK");
                }
            }
            throw new SoapFault("No such method: " + method);
        }
    }
}
