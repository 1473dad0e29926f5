/*
 * Wraps a possibly null Email entity and exposes its values, falling back to empty strings or
 * defaults when there is no entity. It builds inbox and outbox settings with the stored port text
 * parsed to an integer and the stored password decrypted with its salt. Exchange OAuth settings
 * are parsed from the record's ConfigurationProps JSON.
 */
using MiviZo.Services.Mail.Exchange;
using Common.Encryption;
using DomainModel.Entitites;
using Emailing.Dto;
using Enums;

namespace DomainServices.Services.Administration.EmailDetails
{
    public class EmailSettingsProvider
    {
        /// <summary>
        /// May be null when the service finds no record. Every member below checks it before use,
        /// except the private builders, which receive the entity directly.
        /// </summary>
        private Email? _email;

        public EmailSettingsProvider(Email email) { _email = email; }

        public EEmailConfigurationType EmailConfigurationType => _email?.EmailConfigurationType ?? default(EEmailConfigurationType);
        public string ConfigurationProps => _email?.ConfigurationProps ?? string.Empty;
        public string EmailAddress => _email?.EmailAddress ?? string.Empty;

        public string SenderIdentification => _email?.SenderIdentification ?? string.Empty;

        public Guid? DepartmentId => _email?.DepartmentId;

        /// <summary>
        /// Returns empty inbox settings instead of throwing when there is no entity, so callers can
        /// ask without checking first.
        /// </summary>
        public EmailInboxSettings GetMailServerInboxSettings()
        {
            if (_email == null)
                return new EmailInboxSettings();

            return GetEmailInboxSettings(_email);
        }

        public EmailOutboxSettings GetMailServerOutboxSettings()
        {
            if (_email == null)
                return new EmailOutboxSettings();

            return GetEmailOutboxSettings(_email);
        }

        /// <summary>
        /// Returns an empty string unless both the ciphertext and the salt are present, so a record
        /// without a stored password yields an empty password.
        /// </summary>
        private string GetDecryptedPassword(string password, string salt)
        {
            if (!string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(salt))
            {
                return RijndaelManagedEncryption.DecryptRijndael(password, salt);
            }
            return string.Empty;
        }

        private EmailInboxSettings GetEmailInboxSettings(Email email)
        {
            if (email == null)
            {
                throw new Exception("Email inbox settings are not set.");
            }
            // Ports are stored as text: "993" parses to 993, but an empty or non-numeric value
            // throws, even when the rest of the inbox settings are filled in.
            if (!int.TryParse(email.InboxServerPort, out var portInDb))
            {
                throw new Exception("Email inbox server port is not a number.");
            }

            return new EmailInboxSettings
            {
                Server = email.InboxServer,
                Port = portInDb,
                User = email.InboxUser,
                SecureSocketOption = email.InboxSecureSocketOption,
                ServerType = email.InboxServerType,
                Password = GetDecryptedPassword(email.InboxPassword!, email.InboxPasswordSalt!)
            };
        }

        private EmailOutboxSettings GetEmailOutboxSettings(Email email)
        {
            if (email == null)
            {
                throw new Exception("Email outbox settings are not set.");
            }

            // Same rule as the inbox port, applied to the stored SMTP port text.
            if (!int.TryParse(email.SMTPServerPort, out var portInDb))
            {
                throw new Exception("Email SMTP server port is not a number.");
            }

            return new EmailOutboxSettings
            {
                EmailAddress = email.EmailAddress,
                Server = email.SMTPServer,
                Port = portInDb,
                User = email.SMTPUser,
                SecureSocketOption = email.SMTPSecureSocketOption,
                Password = GetDecryptedPassword(email.SMTPPassword!, email.SMTPPasswordSalt!),
                SenderIdentification = email.SenderIdentification
            };
        }
        /// <summary>
        /// Unlike the inbox and outbox getters, this throws instead of returning empty settings
        /// when there is no entity or its ConfigurationProps is empty.
        /// </summary>
        public EwsOAuthSettings GetExchangeSettings()
        {
            if (_email == null || string.IsNullOrEmpty(_email.ConfigurationProps))
            {
                throw new Exception("Email exchange settings are not set.");
            }

            return EwsOAuthSettings.FromJson(_email.ConfigurationProps);
        }

    }
}
