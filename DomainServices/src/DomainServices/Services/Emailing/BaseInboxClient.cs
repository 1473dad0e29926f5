/*
 * Wraps a MailKit mail client of type T (for example an IMAP or POP3 client) so that subclasses
 * can open and close an inbox session from stored settings. SetConnectionSettings must run before
 * Connect, because Connect reads server, port, socket option and credentials from the saved
 * settings. Each Connect builds a fresh client, and Dispose ends and releases it.
 */
using DomainServices.Exceptions.EmailingExceptions;
using Emailing.Dto;
using MailKit;
using MailKit.Net.Imap;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Emailing
{
    public class BaseInboxClient<T> where T : IMailService, new()
    {
        protected const int MaximumNumberOfMessagesToLoad = 50;

        protected EmailInboxSettings settings;
        protected T client;
        /// <summary>
        /// Reads false while no client exists, which covers both before Connect and after Dispose.
        /// </summary>
        protected bool IsConnected => client != null ? client.IsConnected : false;

        public void SetConnectionSettings(EmailInboxSettings settings)
        {
            this.settings = settings;
        }

        public bool Connect()
        {
            // A new client is created on every call, so calling Connect twice replaces the
            // previous instance without disposing it.
            client = new T();
            client.Connect(settings.Server, settings.Port, settings.SecureSocketOption.GetAsSecureSocketOptions());
            client.Authenticate(settings.User, settings.Password);
            // A session that connects but reports itself as not authenticated is turned into
            // EmailInvalidCredentialsException instead of a false result.
            if (client.IsAuthenticated)
            {
                return true;
            }
            throw new EmailInvalidCredentialsException();
        }

        /// <summary>
        /// Ends the session cleanly (for POP3 the QUIT that removes the messages marked for
        /// deletion) and releases the client.
        /// </summary>
        public void Dispose()
        {
            if (client == null)
            {
                return;
            }

            if (client.IsConnected)
            {
                client.Disconnect(true);
            }

            client.Dispose();
            // Resetting the field makes a second Dispose return early and lets a later Connect
            // start cleanly.
            client = default;
        }
    }
}
