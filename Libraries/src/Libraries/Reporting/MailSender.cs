using System;
using System.Net.Mail;
using System.Threading;
using Libraries;

namespace Reporting
{
    /// <summary>
    /// Sends plain or HTML mails, with an optional attachment, through the SMTP server named in
    /// the settings (Reporting_MailSender_SmtpHost / Port).
    /// </summary>
    public class MailSender
    {
        /// <summary>
        /// True while a send of this instance is under way.
        /// </summary>
        public bool Sending = false;

        public static bool SendEmailOnceOff(string To, string From, string Subject, string Body, string Format, string Attachment)
        {
            return new MailSender().SendEmail(To, From, Subject, Body, Format, Attachment);
        }

        public static void SendEmailOnceOffThreaded(string To, string From, string Subject, string Body, string Format, string Attachment)
        {
            new MailSender().SendEmailThreaded(To, From, Subject, Body, Format, Attachment);
        }

        /// <summary>
        /// Returns true once the server took the mail; any failure is logged and gives false.
        /// Format "HTML" (any case) sends an HTML body; an empty Attachment sends none.
        /// </summary>
        public bool SendEmail(string To, string From, string Subject, string Body, string Format, string Attachment)
        {
            Sending = true;
            try
            {
                using (MailMessage msg = new MailMessage(From, To, Subject, Body))
                // Mono's MailMessage.Dispose leaves the attached file (the log) open, so its
                // attachments are disposed here.
                using (msg.Attachments)
                {
                    msg.IsBodyHtml = Format != null && Format.ToUpper() == "HTML";
                    if (Attachment != null && Attachment != "")
                        msg.Attachments.Add(new System.Net.Mail.Attachment(Attachment));
                    SmtpClient client = new SmtpClient(Libraries.Properties.Settings.Default.Reporting_MailSender_SmtpHost, Libraries.Properties.Settings.Default.Reporting_MailSender_SmtpPort);
                    client.Send(msg);
                }
                return true;
            }
            catch (Exception ex)
            {
                Libraries.Logging.Log.Addline("MailSender: " + Subject + ": " + ex.Message);
                return false;
            }
            finally
            {
                Sending = false;
            }
        }

        public void SendEmailThreaded(string To, string From, string Subject, string Body, string Format, string Attachment)
        {
            Sending = true;
            Thread t = new Thread(delegate() { SendEmail(To, From, Subject, Body, Format, Attachment); });
            t.IsBackground = true;
            t.Start();
        }
    }
}
