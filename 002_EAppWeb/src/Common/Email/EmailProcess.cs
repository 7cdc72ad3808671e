/*
 * Sends one mail whose body is the given text, with one file attached. Sender, host and port are
 * read afresh on each call, and every outcome is turned into an EmailMessage instead of an
 * exception.
 */
using System;
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;

namespace EApp.Web.Common.Email
{
    /// <summary>
    /// Sends the illustration by mail through the SMTP server of Web.config's
    /// system.net/mailSettings (host, port and sender).
    /// </summary>
    public class EmailProcess
    {
        private const string Subject = "Bảng minh họa quyền lợi bảo hiểm";

        public static EmailMessage SendEmailNotification(string body, string toAddress, string attachmentPath)
        {
            try
            {
                var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                using (var message = new MailMessage(settings.From, toAddress, Subject, body))
                using (var client = new SmtpClient(settings.Network.Host, settings.Network.Port))
                {
                    message.Attachments.Add(new Attachment(attachmentPath));
                    client.Send(message);
                }
                return new EmailMessage { IsError = false, Message = "Đã gửi bảng minh họa tới " + toAddress };
            }
            catch (Exception)
            {
                // A missing smtp section, a bad attachment path and a failed send all end up here.
                // The exception is dropped and only the address goes into the message.
                return new EmailMessage { IsError = true, Message = "Gửi mail tới " + toAddress + " không thành công !" };
            }
        }
    }
}
