/*
 * Wraps two XML-RPC proxies for a mail service behind static state. It loads message templates,
 * fetches their bodies while reporting progress through events, builds single-contact lists, and
 * sends campaign or transactional mails. LoadTemplateThread drives loading: it reads a filter from
 * SpectrumSettings and calls GetTemplateList to fill Templates and record the main and
 * contact-details indexes. It then calls GetTemplateBodies to fill the matching bodies, moves
 * Progress from 1 to 100 and finally sets LoadingCompleted. Calls on newAPI rely on the
 * Authorization header that Init sets from apiuser and apikey, while calls on myAPI pass apikey as
 * an argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CookComputing.XmlRpc;
using static Libraries.pMailerObjects;
using System.Threading;
using System.Net;

namespace Libraries
{
    public static class pMailer
    {


        public static bool TrackMailsSent = false;
        public static string IxvorixUserID = "";
        /// <summary>
        /// Backing store for Progress; writing it directly skips the 0 to 100 clamp and the
        /// ProgressUpdated event.
        /// </summary>
        public static double progress = 0;
        public static int matches = 0;
        /// <summary>
        /// Indexes into Templates, set by GetTemplateList when a contact-details or master name
        /// matches; -1 means none was found, and MainTemplate then returns a new empty pTemplate.
        /// </summary>
        public static int ContactDetailsTemplateIndex = -1;
        public static int MainTemplateIndex = -1;
        public static string apiuser = "YOUR_API_USER";
        public static string apikey = "YOUR_API_KEY";

        private static XmlRpcStruct myAPIObject = null;
        public static List<pTemplate> Templates = new List<pTemplate>();
        /// <summary>
        /// myAPI serves the template, list, contact and message calls; newAPI serves the
        /// transactional-mail calls and carries the Authorization header that Init sets.
        /// </summary>
        public static iPMailer myAPI = (iPMailer)XmlRpcProxyGen.Create(typeof(iPMailer));
        public static iPMailer2 newAPI = (iPMailer2)XmlRpcProxyGen.Create(typeof(iPMailer2));
        /// <summary>
        /// True until Init runs; the template methods call Init only while this is true, whereas
        /// SendMailer calls Init on every call.
        /// </summary>
        private static bool init = true;

        /// <summary>
        /// Runs before the first use of the class, so both proxy URLs are set before any method can
        /// make a call.
        /// </summary>
        static pMailer()
        {
            // The endpoints come from the settings, so each can point at its stand-in.
            ((IXmlRpcProxy)myAPI).Url = Properties.Settings.Default.Libraries_pMailer_iPMailer;
            newAPI.Url = Properties.Settings.Default.Libraries_pMailer_iPMailer2;
        }

        public static bool LoadingCompleted = false;

        public delegate void IntDelegate(int val);
        public static event IntDelegate ProgressUpdated;
        public delegate void TextDelegate(string text);
        public static event TextDelegate StatusUpdate;



        public static double Progress
        {
            get { return progress; }
            set
            {
                // Clamps before storing, so 130 stores 100 and -5 stores 0; the event then
                // receives the stored value truncated to int, so 37.8 reports 37.
                if (value < 0)
                    progress = 0;
                else if (value > 100)
                    progress = 100;
                else
                    progress = value;
                if (ProgressUpdated != null)
                    ProgressUpdated((int)progress);
            }
        }
        public static pTemplate MainTemplate
        {
            get
            {
                if (MainTemplateIndex == -1)
                    return new pTemplate();
                return Templates[MainTemplateIndex];
            } 

        }
        public static void Init()
        {
            // The header value is Basic followed by the base64 of the UTF-8 text user:key, built
            // by CreateAuthorization; calling Init again overwrites it.
            newAPI.Headers["Authorization"] = "Basic " + CreateAuthorization(apiuser, apikey);
            init = false;
        }

        private static string CreateAuthorization(string userName, string password)
        {
            //Create the String to Encode
            string sCredentials = userName+":"+password;

            //Encode
            sCredentials = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sCredentials.ToCharArray()));

            //Authorization         
            return sCredentials;
        }




        #region Template handlers

        /// <summary>
        /// Gets a list of all the available templates from the mail service
        /// </summary>
        public static void GetTemplateList(string GroupFilter)
        {
            if (init) Init();
            if (StatusUpdate != null)
                StatusUpdate("Getting template list");

            XmlRpcStruct Filter = new XmlRpcStruct();
            // An empty filter and the display name South Africa Default both map to SADEFAULT as
            // the from-name filter sent to the service.
            if (GroupFilter != "" && GroupFilter!="South Africa Default")
                Filter["template_from_name"] = GroupFilter;
            else
                Filter["template_from_name"] = "SADEFAULT";
            XmlRpcStruct Ob = new XmlRpcStruct();
            // Sends an empty second struct and the fixed values 1 and 50; the reply's data entry
            // is read as an object array of structs, one per template.
            XmlRpcStruct temp = myAPI.GetTemplateBatch(apikey, Filter, Ob, 1, 50);
            if (StatusUpdate != null)
                StatusUpdate("Found " + ((object[])temp["data"]).Length.ToString() + " objects");
            System.Threading.Thread.Sleep(500);
            foreach (object data in (object[])temp["data"])
            {
                pTemplate t = new pTemplate();
                // A template is kept only when SetHeader returns true; Templates is appended to
                // and never cleared here.
                if (t.SetHeader((XmlRpcStruct)data))
                {
                    Templates.Add(t);
                    // With GroupFilter X, the names that match are Mailer:X MASTERFILE, Spectrum
                    // Automailer MASTERFILE and Spectrum Automailer MASTERFILEX; a later match
                    // overwrites an earlier index.
                    if(t.template_name=="Mailer:" + GroupFilter + " MASTERFILE" || t.template_name== "Spectrum Automailer MASTERFILE" || t.template_name == "Spectrum Automailer MASTERFILE" + GroupFilter)
                    {
                        MainTemplateIndex = Templates.IndexOf(t);
                    }
                    else if(t.template_name == "Mailer:" + GroupFilter + " CONTACT DETAILS" || t.template_name == "Spectrum Automailer CONTACT DETAILS" )
                    {
                        ContactDetailsTemplateIndex = Templates.IndexOf(t);
                    }
                }
            }           
        }

        public static bool GetTemplateBodies(string NameMask)
        {
            if (init) Init();
            try
            {
                matches = 0;
                foreach (pTemplate t in Templates)
                    if (t.template_name.IndexOf(NameMask) != -1)
                        matches++;

                // Spreads the remaining progress evenly: at Progress 5 with 19 matches, each body
                // adds 5 and the total reaches 100. With zero matches, the double division gives
                // infinity instead of throwing, and the loop adds nothing.
                double update = (100 - Progress) / matches;
                for (int a= 0; a<Templates.Count; a++)
                {
                    if(Templates[a].template_name.IndexOf(NameMask) != -1)
                    {
                        // The template is copied out, filled and written back, so the new body
                        // stays in the list even if pTemplate is a value type.
                        pTemplate t = Templates[a];
                        t.GetBody();
                        Templates[a] = t;
                        if (StatusUpdate != null)
                            StatusUpdate("Getting Body for: " + Templates[a].template_name);
                        Progress += update;
                    }
                }
                // An exception from any body fetch ends the loop and returns false, and bodies
                // fetched before it stay filled.
                return true;
            }
            catch
            {

            }
            return false;
        }

        #endregion

        #region send messages
        public static XmlRpcStruct GetTemplateData(int ID)
        {
            return myAPI.GetTemplate(apikey, ID);
        }

        public static void LoadTemplateThread()
        {
            string MailGroup = (string)SpectrumSettings.Settings["-1", "GroupName"].Data;
            string IxvorixFilter = (string)SpectrumSettings.Settings["-1", "IxvoRixFilter"].Data;
            if (IxvorixFilter == null || IxvorixFilter=="")
                IxvorixFilter = "SADEFAULT";

            string MailerFilter = "Spectrum Automailer";
            // The default filter selects templates containing Spectrum Automailer; any other
            // filter X selects Mailer:X, which are the same prefixes that GetTemplateList matches.
            if (IxvorixFilter != "" && IxvorixFilter != "SADEFAULT")
            {
                MailerFilter = "Mailer:" + IxvorixFilter;
            }

            // Progress is set to 5 before the bodies are fetched, so GetTemplateBodies spreads the
            // remaining 95 across the matching templates.
            Progress = 1;
            GetTemplateList(IxvorixFilter);
            Progress = 5;
            GetTemplateBodies(MailerFilter);
            if (StatusUpdate != null)
                StatusUpdate("Completed.");
            Progress = 100;
            LoadingCompleted = true;

        }

        public static string CreateListForContact(string emailaddress)
        {
            string strErrorMessage = "";
            try
            {
                // Create contact list
                XmlRpcStruct NewList = new XmlRpcStruct();
                // A suffix taken from the current time makes the list name differ between calls.
                NewList.Add("list_name", "TempMailerList_"+DateTime.Now.ToString("ddMMyyHHssmm"));
                XmlRpcStruct resultList = myAPI.CreateList(apikey, NewList);
                string mlistid = resultList["list_id"].ToString();
                // Subscribe contact in list
                NewList.Clear();
                NewList.Add("contact_name", emailaddress);
                NewList.Add("contact_email", emailaddress);
                NewList.Add("contact_mobile", "0800000000");
                resultList.Remove("message");
                resultList.Remove("status");
                // Subscribes the contact to the new list only, passing the list id parsed back to
                // int.
                resultList = myAPI.CreateContact(apikey, NewList, new int[] { int.Parse(mlistid) }, "subscribed", "add");
                // Returns the list id on success and error for any other status; an exception from
                // any call returns an empty string instead.
                if (resultList["status"].ToString() == "success")
                    return mlistid;
                else
                    return "error";
            }
            catch
            {
            }
            return strErrorMessage;
        }


        public static bool CreateAndSendMessage(XmlRpcStruct Message)
        {
            try
            {
                XmlRpcStruct abstractOptions = new XmlRpcStruct();
                // The message is created, sent and then deleted by its id; if any step throws, the
                // method returns false, and a failure after creation skips the delete.
                XmlRpcStruct message_resp = myAPI.CreateMessage(apikey, "email", abstractOptions, Message);
                int message_id = int.Parse(message_resp["message_id"].ToString());
                myAPI.SendMessage(apikey, message_id);
                myAPI.DeleteMessage(apikey, message_id);
                return true;
                }
            catch
            {
            }
            return false;
        }
        public static string SendMailer(string fromEmail, string toEmail, string recipientName, string Subject, string bodyHTML)
        {
            Init();
            string response = "";
            XmlRpcStruct ListMethods;
            try
            {
                // The result is discarded and any exception from it is ignored, so sending
                // continues either way.
                ListMethods = newAPI.ListMethods();
            }
            catch
            {
            }
            XmlRpcStruct From = new XmlRpcStruct();
            From.Add("noreply@sender.example", "Mailer Support");
            XmlRpcStruct To = new XmlRpcStruct();
            To.Add("recipient@mail.example", "Recipient Name");
            // could add more than one receipient with more lines like this one. 

            // create a message body.             
            XmlRpcStruct Message = new XmlRpcStruct();
            Message.Add("from", From);
            Message.Add("to", To);
            Message.Add("subject", "Pmailer transactional mail test");
            Message.Add("trans-group-name", "API Testing");
            XmlRpcStruct MailBody = new XmlRpcStruct();
            Message.Add("text", "Testing mail TEXT");
            Message.Add("html", "Testing mail HTML");
            // create some extra options.
            XmlRpcStruct TransactionOptions = new XmlRpcStruct();
            XmlRpcStruct mailOptions = new XmlRpcStruct();
            XmlRpcStruct mailConstraints = new XmlRpcStruct();
            // Create a transactional mail.  This is the main API method. 
            XmlRpcStruct result = newAPI.CreateTransactionalMail(Message, MailBody, TransactionOptions, mailOptions);
            // The reply is read as a plain value through ToString. Nothing here catches
            // exceptions, so a failed call propagates to the caller.
            response = result["transaction_id"].ToString();

            return response;
        }

        public static string SendTransactionalMail(string fromEmail, string fromName, string toEmail, string toName, string Subject, string bodyTEXT, string bodyHTML, string Trans_Group)
        {
            string response = "";
            try
            {
                XmlRpcStruct From = new XmlRpcStruct();
                // From and To are structs that map an email address to a display name.
                From.Add(fromEmail, fromName);
                XmlRpcStruct To = new XmlRpcStruct();
                To.Add(toEmail, toName);
                XmlRpcStruct Message = new XmlRpcStruct();
                Message.Add("from", From);
                Message.Add("to", To);
                Message.Add("subject", Subject);
                Message.Add("trans-group-name", Trans_Group);
                XmlRpcStruct MailBody = new XmlRpcStruct();
                MailBody.Add("text", bodyTEXT);
                MailBody.Add("html", bodyHTML);
                XmlRpcStruct TransactionOptions = new XmlRpcStruct();
                XmlRpcStruct mailOptions = new XmlRpcStruct();
                XmlRpcStruct mailConstraints = new XmlRpcStruct();
                XmlRpcStruct result = newAPI.CreateTransactionalMail(Message, MailBody, TransactionOptions, mailOptions);

                XmlRpcStruct resultIDData = (XmlRpcStruct)result["transaction_id"];
                // transaction_id comes back as a struct keyed by recipient address, and the id for
                // toEmail is returned. The method returns an empty string if anything throws.
                response = (string)((XmlRpcStruct)result["transaction_id"])[toEmail];
            }
            catch
            {
            }
            return response;
        }
        #endregion

    }
}
