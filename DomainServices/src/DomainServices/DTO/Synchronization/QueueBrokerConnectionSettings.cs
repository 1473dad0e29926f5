/*
 * Connection settings for a queue broker, filled either directly through setters or from a
 * SynchronizationConfiguration. The configuration constructor decrypts the queue and management
 * passwords and turns null usernames and URLs into empty strings. It copies SSL settings only when
 * encryption is enabled, so under NoEncryption the SSL fields stay null.
 */
using Common.Encryption;
using Common.Enums;
using DomainModel.Entitites;

namespace DomainServices.Dto.Synchronization
{
    public class QueueBrokerConnectionSettings
    {
        public bool IsSTOMP { get; set; }
        public string Url { get; set; }
        public string Username { get; set; }
        public string ManagementUsername { get; set; }
        public string ManagementPassword { get; set; }
        public string ManagementUrl { get; set; }
        public string Password { get; set; }
        public int? SslPort { get; set; }
        public int? Port { get; set; }
        public string VirtualHost { get; set; }
        public string SslCertificatePath { get; set; }
        public string SslCertificatePassword { get; set; }
        public string SslCertificateServerName { get; set; }
        public ConnectionEncryptionModeEnum ConnectionEncryptionMode { get; set; }

        public QueueBrokerConnectionSettings() { }
        public QueueBrokerConnectionSettings(SynchronizationConfiguration configuration)
        {
            // A null or empty stored hash yields an empty password without calling
            // DecryptRijndael. Otherwise the hash is decrypted with its matching salt, and the
            // management password is handled the same way.
            string password = string.IsNullOrEmpty(configuration.QueuePasswordHash) ? string.Empty : RijndaelManagedEncryption.DecryptRijndael(configuration.QueuePasswordHash, configuration.QueuePasswordSalt);
            string managementPassword = string.IsNullOrEmpty(configuration.ManagementPasswordHash) ? string.Empty : RijndaelManagedEncryption.DecryptRijndael(configuration.ManagementPasswordHash, configuration.ManagementPasswordSalt);
            this.Username = configuration.QueueUsername ?? string.Empty;
            this.ManagementUsername = configuration.ManagementUsername ?? string.Empty;
            this.ManagementPassword = managementPassword;
            this.ManagementUrl = configuration.ManagementUrl ?? string.Empty;
            this.IsSTOMP = configuration.IsSTOMP;
            this.Password = password;
            this.Url = configuration.QueueUrl ?? string.Empty;
            this.ConnectionEncryptionMode = configuration.ConnectionEncryptionMode;
            // VirtualHost and Port are copied unchanged, so unlike the coalesced strings above
            // they may stay null.
            this.VirtualHost = configuration.VirtualHost;
            this.Port = configuration.Port;
            // Any mode other than NoEncryption copies the SSL port and certificate settings. The
            // certificate password is copied as stored, with no decryption step.
            if (configuration.ConnectionEncryptionMode != ConnectionEncryptionModeEnum.NoEncryption)
            {
                this.SslPort = configuration.SslPort;
                this.SslCertificatePath = configuration.SslCertificatePath;
                this.SslCertificatePassword = configuration.SslCertificatePassword;
                this.SslCertificateServerName = configuration.SslCertificateServerName;
            }
        }
    }
}
