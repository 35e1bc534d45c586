// Stands in for the Ixvorix SOAP service (Libraries.IxvorixService.IxvorixService): account
// emails and machines registered to them, their patients and the mails sent to those patients.
// Lookups answer the account's user ID, or "NOTFOUND".
using System;
using System.Collections.Generic;

namespace StandIns
{
    public class IxvorixService
    {
        public class Account
        {
            public string UserID, Email, Password, Description;
        }

        public class Patient
        {
            public string PatientID, UserID, Email, Name, ReferenceCode;
        }

        public class TrackedMail
        {
            public string UserID, MachineID, TransactionID, PatientID;
        }

        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Machines = new Dictionary<string, string>();
        public List<Patient> Patients = new List<Patient>();
        public List<TrackedMail> Mails = new List<TrackedMail>();

        public string Handle(string body)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            string ns;
            string method = Soap.ReadCall(body, a, out ns);
            lock (this)
                return Soap.Response(method, ns, Call(method, a));
        }

        private string Call(string method, Dictionary<string, string> a)
        {
            Account acc;
            switch (method)
            {
                case "CheckEmailRegistered":
                    return Accounts.TryGetValue(Soap.Arg(a, "Email"), out acc) ? acc.UserID : "NOTFOUND";
                case "CheckMachineRegistered":
                    string owner;
                    return Machines.TryGetValue(Soap.Arg(a, "MachineID"), out owner) ? owner : "NOTFOUND";
                case "RegisterEmail":
                    if (Accounts.ContainsKey(Soap.Arg(a, "Email")))
                        return "EXISTS";
                    acc = new Account();
                    acc.UserID = (1001 + Accounts.Count).ToString();
                    acc.Email = Soap.Arg(a, "Email");
                    acc.Password = Soap.Arg(a, "Password");
                    acc.Description = Soap.Arg(a, "Description");
                    Accounts[acc.Email] = acc;
                    return acc.UserID;
                case "RegisterMachine":
                    if (!Accounts.TryGetValue(Soap.Arg(a, "Email"), out acc))
                        return "NOTFOUND";
                    if (acc.Password != Soap.Arg(a, "Password"))
                        return "WRONGPASSWORD";
                    Machines[Soap.Arg(a, "MachineID")] = acc.UserID;
                    return acc.UserID;
                case "FindPatient":
                    foreach (Patient p in Patients)
                        if (p.UserID == Soap.Arg(a, "UserID") && string.Equals(p.Email, Soap.Arg(a, "Email"), StringComparison.OrdinalIgnoreCase) && p.Name == Soap.Arg(a, "Name"))
                            return p.PatientID;
                    return "NOTFOUND";
                case "AddPatient":
                    if (!IsUser(Soap.Arg(a, "UserID")))
                        return "NOTFOUND";
                    Patient np = new Patient();
                    np.PatientID = (5001 + Patients.Count).ToString();
                    np.UserID = Soap.Arg(a, "UserID");
                    np.Email = Soap.Arg(a, "Email");
                    np.Name = Soap.Arg(a, "Name");
                    np.ReferenceCode = Soap.Arg(a, "ReferenceCode");
                    Patients.Add(np);
                    return np.PatientID;
                case "TrackSentMail":
                    if (!IsUser(Soap.Arg(a, "UserID")))
                        return "NOTFOUND";
                    TrackedMail m = new TrackedMail();
                    m.UserID = Soap.Arg(a, "UserID");
                    m.MachineID = Soap.Arg(a, "MachineID");
                    m.TransactionID = Soap.Arg(a, "TransactionID");
                    m.PatientID = Soap.Arg(a, "PaitenID");
                    Mails.Add(m);
                    return Mails.Count.ToString();
            }
            throw new SoapFault("No such method: " + method);
        }

        private bool IsUser(string userID)
        {
            foreach (Account acc in Accounts.Values)
                if (acc.UserID == userID)
                    return true;
            return false;
        }
    }
}
