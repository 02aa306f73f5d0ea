/*
 * Two static helpers that build a MailMessage and send it through an SmtpClient made with its
 * default constructor, so the host, port and credentials come from the application's mail
 * configuration.
 */
using System.Linq;
using System.Net.Mail;

namespace Renvozo.Turin.Utility
{
    public class Email
    {
        public static void SendEmail(string from, string to, string subject, string body)
        {
            // The using block disposes the client after one send, so each call opens a new client.
            using (System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient())
            {
                System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage(from, to, subject, body)
                {
                    IsBodyHtml = false
                };

                smtp.Send(mail);
            }
        }

        /// <summary>
        /// The sender address stays `from`, with a display name of "On behalf of " plus onBehalfOf,
        /// so onBehalfOf "Ann" shows as "On behalf of Ann".
        /// </summary>
        public static void SendEmailWithAttachment(string from, string onBehalfOf, string to, string subject, string body, System.IO.Stream attachment, string filename)
        {
            using (System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient())
            {
                MailAddress onBehalfOfAddress = new MailAddress(from, "On behalf of " + onBehalfOf);
                System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage(from, to, subject, body)
                {
                    IsBodyHtml = true
                };

                // Replaces the From address set by the constructor, so only the display name
                // changes.
                mail.From = onBehalfOfAddress;

                // The stream must be open and readable until Send returns, and it is attached
                // under the given filename.
                if (attachment != null)
                {
                    mail.Attachments.Add(new Attachment(attachment, filename));
                }

                smtp.Send(mail);
            }
        }
    }
}
