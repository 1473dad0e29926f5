/*
 * Maps a stored SynchronizationConfiguration entity into a flat contract whose filled fields
 * depend on the configured role. ToContract throws ObjectNotFoundException for a null entity. For
 * both Master and Client it copies the queue URL and username, port, virtual host, STOMP flag and
 * connection encryption mode. Master adds the management and server-side SSL settings, Client adds
 * the master connection, name and offline timing settings, and any other role sets only the role.
 * Port and SslPort are backed by private nullable fields whose setters discard zero.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Framework.Exceptions;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationConfigurationContract
    {
        /// <summary>
        /// Returns a new contract built from the entity. A null entity raises
        /// ObjectNotFoundException before any field is read.
        /// </summary>
        public static SynchronizationConfigurationContract ToContract(SynchronizationConfiguration synchronizationConfiguration)
        {
            if (synchronizationConfiguration is null)
            {
                throw new ObjectNotFoundException("Synchronization configuration not found");
            }

            // Both roles copy the client-side SSL path, password and server name. Client maps
            // ClientName to Name and the OfflineCheck values to the Offline properties. Example:
            // an entity with SslPort null gets 5671, but one with SslPort 0 gets 0 ?? 5671 = 0,
            // which the setter drops, leaving SslPort null. Any role other than Master or Client
            // leaves every other field at its default.
            SynchronizationConfigurationContract contract = synchronizationConfiguration.ConfigurationType switch
            {
                SynchronizationRoleEnum.Master => new SynchronizationConfigurationContract
                {
                    Port = synchronizationConfiguration.Port,
                    VirtualHost = synchronizationConfiguration.VirtualHost,
                    SynchronizationRole = synchronizationConfiguration.ConfigurationType,
                    QueueUrl = synchronizationConfiguration.QueueUrl,
                    QueueUsername = synchronizationConfiguration.QueueUsername,
                    ManagementUsername = synchronizationConfiguration.ManagementUsername,
                    ManagementUrl = synchronizationConfiguration.ManagementUrl,
                    IsSTOMP = synchronizationConfiguration.IsSTOMP,
                    ConnectionEncryptionMode = synchronizationConfiguration.ConnectionEncryptionMode,
                    SslServerCaCertificatePath = synchronizationConfiguration.SslServerCaCertificatePath,
                    SslServerCertificatePath = synchronizationConfiguration.SslServerCertificatePath,
                    SslServerCertificateKeyPath = synchronizationConfiguration.SslServerCertificateKeyPath,
                    SslServerCertificateKeyPassword = synchronizationConfiguration.SslServerCertificateKeyPassword,
                    SslServerConnectionEncryptionMode = synchronizationConfiguration.SslServerConnectionEncryptionMode,
                    SslCertificatePath = synchronizationConfiguration.SslCertificatePath,
                    SslCertificatePassword = synchronizationConfiguration.SslCertificatePassword,
                    SslCertificateServerName = synchronizationConfiguration.SslCertificateServerName,
                    SslPort = synchronizationConfiguration.SslPort ?? 5671,
                },
                SynchronizationRoleEnum.Client => new SynchronizationConfigurationContract
                {
                    Port = synchronizationConfiguration.Port,
                    VirtualHost = synchronizationConfiguration.VirtualHost,
                    SynchronizationRole = synchronizationConfiguration.ConfigurationType,
                    QueueUrl = synchronizationConfiguration.QueueUrl,
                    QueueUsername = synchronizationConfiguration.QueueUsername,
                    IsSTOMP = synchronizationConfiguration.IsSTOMP,
                    MasterSite = synchronizationConfiguration.MasterSite,
                    MasterUrl = synchronizationConfiguration.MasterUrl,
                    MasterUsername = synchronizationConfiguration.MasterUsername,
                    Name = synchronizationConfiguration.ClientName,
                    OfflineIntervalInMiliseconds = synchronizationConfiguration.OfflineCheckIntervalInMiliseconds,
                    OfflineTimeoutInMiliseconds = synchronizationConfiguration.OfflineCheckTimeoutInMiliseconds,
                    ConnectionEncryptionMode = synchronizationConfiguration.ConnectionEncryptionMode,
                    SslCertificatePath = synchronizationConfiguration.SslCertificatePath,
                    SslCertificatePassword = synchronizationConfiguration.SslCertificatePassword,
                    SslCertificateServerName = synchronizationConfiguration.SslCertificateServerName,
                    SslPort = synchronizationConfiguration.SslPort ?? 5671,
                },                
                _ => new SynchronizationConfigurationContract
                {
                    SynchronizationRole = synchronizationConfiguration.ConfigurationType,
                },
            };
            return contract;
        }
        /// <summary>
        /// Backing field for SslPort. It stays null until a non-zero value is assigned.
        /// </summary>
        private int? ssPort;
        /// <summary>
        /// Backing field for Port, following the same zero-skipping rule.
        /// </summary>
        private int? port;

        public SynchronizationRoleEnum SynchronizationRole { get; set; }

        public string QueueUrl { get; set; }

        public string QueueUsername { get; set; }

        /// <summary>
        /// ToContract fills none of QueuePassword, ManagementPassword or MasterPassword, so they
        /// stay null unless they are set on the instance afterwards.
        /// </summary>
        public string QueuePassword { get; set; }

        public string ManagementUsername { get; set; }

        public string ManagementPassword { get; set; }

        public string ManagementUrl { get; set; }
        /// <summary>
        /// ToContract leaves this flag and the master and management password flags false.
        /// </summary>
        public bool IsQueuePasswordChanged { get; set; }
        public string Name { get; set; }
        public string MasterSite { get; set; }
        public string MasterUrl { get; set; }
        public string MasterUsername { get; set; }
        public string MasterPassword { get; set; }
        public bool IsMasterPasswordChanged { get; set; }
        public bool IsManagementPasswordChanged { get; set; }
        /// <summary>
        /// Filled by ToContract only for the Client role; both offline values stay 0 for any other
        /// role.
        /// </summary>
        public int OfflineIntervalInMiliseconds { get; set; }
        public int OfflineTimeoutInMiliseconds { get; set; }
        public ConnectionEncryptionModeEnum ConnectionEncryptionMode { get; set; }
        public string SslServerCaCertificatePath { get; set; }
        public string SslServerCertificatePath { get; set; }
        public string SslServerCertificateKeyPath { get; set; }
        public string SslServerCertificateKeyPassword { get; set; }
        public ConnectionEncryptionModeEnum? SslServerConnectionEncryptionMode { get; set; }
        /// <summary>
        /// Assigning 0 is ignored and keeps the previous value, while null is stored because the
        /// lifted comparison null != 0 is true. Example: set 5671, then 0, and SslPort still reads
        /// 5671; set null and it reads null.
        /// </summary>
        public int? SslPort
        {
            get => ssPort;
            set
            {
                if (value != 0)
                    ssPort = value;
            }
        }

        /// <summary>
        /// Same rule as SslPort. Example: Port = 1234 followed by Port = 0 still reads 1234, and a
        /// zero Port on the entity leaves this property null in ToContract.
        /// </summary>
        public int? Port
        {
            get => port;
            set
            {
                if (value != 0)
                    port = value;
            }
        }
        public bool IsSTOMP { get; set; }
        public string VirtualHost { get; set; }
        public string SslCertificatePath { get; set; }
        public string SslCertificatePassword { get; set; }
        public string SslCertificateServerName { get; set; }
    }
}
