/*
 * Client-side types for two XML-RPC mail services built on the CookComputing.XmlRpc library.
 * pTemplate holds one template: SetHeader fills its header fields from a batch result, GetBody
 * fetches its HTML through pMailer.GetTemplateData, and Default reads a marker from that HTML. The
 * two interfaces only declare remote calls. The library generates proxies from them, taking the
 * endpoint from XmlRpcUrl and each remote method name from XmlRpcMethod.
 */
using System;
using System.Collections.Generic;
using CookComputing.XmlRpc;
using System.Management;
using System.Data.SqlClient;

namespace Libraries
{
    public static class pMailerObjects
    {
        /// <summary>
        /// Because this is a struct, SetHeader, GetBody and ToString change only the copy they are
        /// called on; a copy taken from a list or array does not update the stored one.
        /// </summary>
        public struct pTemplate
        {
            public string template_name;
            public string template_description;
            public string template_create_date;
            public int template_id;
            public bool BodyLoaded;
            public string html_content;
            public XmlRpcStruct templatedata;


            /// <summary>
            /// False until GetBody has succeeded, so html_content is never searched while unset;
            /// the match is plain, case-sensitive text.
            /// </summary>
            public bool Default
            {
                get
                {
                    if (BodyLoaded)
                        if (html_content.IndexOf("default=\"yes\"") != -1)
                            return true;
                    return false;
                }
            }

            /// <summary>
            /// Fields are assigned in order, so a failure partway leaves the earlier ones set. For
            /// example, a non-numeric template_id still leaves name, description and date filled,
            /// but the method returns false.
            /// </summary>
            public bool SetHeader(XmlRpcStruct data)
            {
                try
                {
                    template_name = (string)data["template_name"];
                    template_description = (string)data["template_description"];
                    template_create_date = (string)data["template_create_date"];
                    template_id = int.Parse((string)data["template_id"]);
                    return true;
                }
                catch { }
                return false;
            
            }

            /// <summary>
            /// BodyLoaded becomes true only if the fetch and the cast both succeed; if the cast
            /// fails, templatedata may already hold the new response.
            /// </summary>
            public bool GetBody()
            {
                try
                {
                    templatedata = pMailer.GetTemplateData(this.template_id);
                    html_content = (string)templatedata["template_content_html"];
                    BodyLoaded = true;
                }
                catch
                {
                    BodyLoaded = false;
                }
                return BodyLoaded;
            }

            /// <summary>
            /// A null name is replaced by "Not Set" in this copy, so later reads of template_name
            /// on it see that text.
            /// </summary>
            public override string ToString()
            {
                if (template_name == null)
                    template_name = "Not Set";
                return template_name;
            }
        }

        [XmlRpcUrl("http://live.pmailer.net/api/1.0/")]
        public interface iPMailer
        {

            #region "Message Related"

            /// <summary>
            /// The batch calls share one shape: the key, filter and order structs, then a page
            /// number and page size passed through unchanged.
            /// </summary>
            [XmlRpcMethod("messages.getBatch")]
            XmlRpcStruct GetMessageBatch(string apikey, XmlRpcStruct filters, XmlRpcStruct order, int page, int limit);

            [XmlRpcMethod("messages.get")]
            XmlRpcStruct GetMessage(string apikey, int message_id);

            /// <summary>
            /// XML-RPC parameters are positional, so the parameter name _using does not reach the
            /// server; it only avoids the C# keyword.
            /// </summary>
            [XmlRpcMethod("messages.create")]
            XmlRpcStruct CreateMessage(string apikey, string message_type, XmlRpcStruct _using, XmlRpcStruct properties);


            [XmlRpcMethod("messages.update")]
            XmlRpcStruct UpdateMessage(string apikey, int message_id, XmlRpcStruct properties);

            [XmlRpcMethod("messages.delete")]
            XmlRpcStruct DeleteMessage(string apikey, int message_id);

            [XmlRpcMethod("messages.send")]
            XmlRpcStruct SendMessage(string apikey, int message_id);

            [XmlRpcMethod("messages.preview")]
            XmlRpcStruct PreviewMessage(string apikey, int message_id, string recipient);

            [XmlRpcMethod("messages.pause")]
            XmlRpcStruct PauseMessage(string apikey, int message_id);

            [XmlRpcMethod("messages.resume")]
            XmlRpcStruct ResumeMessage(string apikey, int message_id);

            [XmlRpcMethod("messages.cancel")]
            XmlRpcStruct CancelMessage(string apikey, int message_id);
            #endregion
            #region "Contact Related"
            [XmlRpcMethod("contacts.getBatch")]
            XmlRpcStruct GetContactBatch(string apikey, XmlRpcStruct filters, XmlRpcStruct order, int page, int limit);

            [XmlRpcMethod("contacts.get")]
            XmlRpcStruct GetContact(string apikey, int Contact_id);

            [XmlRpcMethod("contacts.getLists")]
            XmlRpcStruct GetContactLists(string apikey, int Contact_id, XmlRpcStruct filters, XmlRpcStruct order, int page, int limit);

            /// <summary>
            /// CreateContact and CreateContact2 call the same remote method and differ only in
            /// whether list IDs are sent as an integer array or a string array.
            /// </summary>
            [XmlRpcMethod("contacts.create")]
            XmlRpcStruct CreateContact(string apikey, XmlRpcStruct properties, int[] list_ids, string subscription_status,string action);

            [XmlRpcMethod("contacts.create")]
            XmlRpcStruct CreateContact2(string apikey, XmlRpcStruct properties, string[] list_ids, string subscription_status,string action);

            [XmlRpcMethod("contacts.createBatch")]
            XmlRpcStruct CreateContactBatch(string apikey, string Contact_type, XmlRpcStruct list_ids, string subscription_status, string action);


            [XmlRpcMethod("contacts.update")]
            XmlRpcStruct UpdateContact(string apikey, int Contact_id, XmlRpcStruct properties);

            [XmlRpcMethod("contacts.updatBatch")]
            XmlRpcStruct UpdateBatchContact(string apikey, XmlRpcStruct updates);

            #endregion
            #region "List Related"
            [XmlRpcMethod("lists.getBatch")]
            XmlRpcStruct GetListBatch(string apikey, XmlRpcStruct filters, XmlRpcStruct order, int page, int limit);

            [XmlRpcMethod("lists.get")]
            XmlRpcStruct GetList(string apikey, int List_id);

            [XmlRpcMethod("lists.getContacts")]
            XmlRpcStruct GetListContacts(string apikey, int List_id, XmlRpcStruct filters, XmlRpcStruct order, int page, int limit);

            [XmlRpcMethod("lists.create")]
            XmlRpcStruct CreateList(string apikey, XmlRpcStruct properties);

            [XmlRpcMethod("lists.update")]
            XmlRpcStruct UpdateList(string apikey, int List_id, XmlRpcStruct properties);

            #endregion
            #region "Template Related"
            [XmlRpcMethod("templates.getBatch")]
            XmlRpcStruct GetTemplateBatch(string apikey, XmlRpcStruct filters, XmlRpcStruct order, int page, int limit);

            [XmlRpcMethod("templates.get")]
            XmlRpcStruct GetTemplate(string apikey, int template_id);
            #endregion
        }

        /// <summary>
        /// Inheriting IXmlRpcProxy lets callers reach the generated proxy's client settings, such
        /// as its URL and timeout, through this interface.
        /// </summary>
        [XmlRpcUrl("http://live.everlytic.net/api/2.0/xmlrpc")]
        public interface iPMailer2 : IXmlRpcProxy
        {
            #region "TransactionalMail Related"
            /// <summary>
            /// Unlike iPMailer, these methods take no key argument, and each part of the mail is
            /// passed as its own struct.
            /// </summary>
            [XmlRpcMethod("transactional._mails.CreateTransactionalMail")]
            XmlRpcStruct CreateTransactionalMail(XmlRpcStruct headers, XmlRpcStruct body, XmlRpcStruct attachments, XmlRpcStruct options);

            /// <summary>
            /// These map to the standard XML-RPC introspection calls for listing the server's
            /// methods and reading one method's signature.
            /// </summary>
            [XmlRpcMethod("system.listMethods")]
            XmlRpcStruct ListMethods();

            [XmlRpcMethod("system.methodSignature")]
            XmlRpcStruct methodSignature(string methodName);
            #endregion
        }
    }
}
