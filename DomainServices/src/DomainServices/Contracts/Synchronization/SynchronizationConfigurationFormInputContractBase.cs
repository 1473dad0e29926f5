/*
 * Carries the editable fields of a SynchronizationConfiguration between the entity and a form. One
 * constructor copies every property from an entity, and GetEntity builds a fresh entity from the
 * current values, copying every property back. A field added to only one side is lost on the round
 * trip. Queue, master and management passwords travel as hash and salt pairs, while the two SSL
 * passwords are plain strings. No value is checked, defaulted or filtered here.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationConfigurationFormInputContractBase : IFormInputContractBase
    {
        /// <summary>
        /// Nullable, but GetEntity reads Id.Value, which throws InvalidOperationException while Id
        /// is null. Id must be set before GetEntity is called.
        /// </summary>
        public Guid? Id { get; set; }

        public bool IsSTOMP { get; set; }

        public SynchronizationRoleEnum ConfigurationType { get; set; }

        public string? ClientName { get; set; }

        public string? QueueUrl { get; set; }

        public string? QueueUsername { get; set; }

        /// <summary>
        /// This class computes no hash. The hash and salt, here and for the master and management
        /// passwords, are copied exactly as supplied in both directions.
        /// </summary>
        public string? QueuePasswordHash { get; set; }

        public string? QueuePasswordSalt { get; set; }

        public string? MasterUrl { get; set; }

        public string? MasterUsername { get; set; }

        public string? MasterPasswordHash { get; set; }

        public string? MasterPasswordSalt { get; set; }

        public string? ManagementUsername { get; set; }

        public string? ManagementPasswordHash { get; set; }

        public string? ManagementPasswordSalt { get; set; }

        public string? ManagementUrl { get; set; }

        /// <summary>
        /// There is no zero filter here, unlike SynchronizationConfigurationContract.Port. A Port
        /// of 0 is kept and passed into the entity by GetEntity.
        /// </summary>
        public int? Port { get; set; }

        public string? VirtualHost { get; set; }

        public string? MasterSite { get; set; }

        /// <summary>
        /// A plain int, so a form that leaves it unset carries 0 into the entity; the timeout below
        /// behaves the same way.
        /// </summary>
        public int OfflineCheckIntervalInMiliseconds { get; set; }

        public int OfflineCheckTimeoutInMiliseconds { get; set; }

        public ConnectionEncryptionModeEnum ConnectionEncryptionMode { get; set; }

        public string? SslServerCaCertificatePath { get; set; }
        
        public string? SslServerCertificatePath { get; set; }

        public string? SslServerCertificateKeyPath { get; set; }

        /// <summary>
        /// The SSL key and certificate passwords are plain strings, copied unchanged in both
        /// directions.
        /// </summary>
        public string? SslServerCertificateKeyPassword { get; set; }

        public string? SslCertificatePath { get; set; }

        public string? SslCertificatePassword { get; set; }

        public string? SslCertificateServerName { get; set; }

        /// <summary>
        /// No default is applied here, so a null SslPort reaches the entity as null. The 5671
        /// fallback lives in SynchronizationConfigurationContract.ToContract.
        /// </summary>
        public int? SslPort { get; set; }

        public ConnectionEncryptionModeEnum? SslServerConnectionEncryptionMode { get; set; }


        /// <summary>
        /// Leaves every property at its default, including a null Id, so GetEntity throws until Id
        /// is assigned.
        /// </summary>
        public SynchronizationConfigurationFormInputContractBase()
        {
        }

        /// <summary>
        /// Copies every property from the entity. config must not be null, because its first member
        /// access would throw NullReferenceException.
        /// </summary>
        public SynchronizationConfigurationFormInputContractBase(SynchronizationConfiguration config)
        {
            this.Id = config.Id;
            this.IsSTOMP = config.IsSTOMP;
            this.ConfigurationType = config.ConfigurationType;
            this.ClientName = config.ClientName;
            this.QueueUrl = config.QueueUrl;
            this.QueueUsername = config.QueueUsername;
            this.QueuePasswordHash = config.QueuePasswordHash;
            this.QueuePasswordSalt = config.QueuePasswordSalt;
            this.MasterUrl = config.MasterUrl;
            this.MasterUsername = config.MasterUsername;
            this.MasterPasswordHash = config.MasterPasswordHash;
            this.MasterPasswordSalt = config.MasterPasswordSalt;
            this.ManagementUsername = config.ManagementUsername;
            this.ManagementPasswordHash = config.ManagementPasswordHash;
            this.ManagementPasswordSalt = config.ManagementPasswordSalt;
            this.ManagementUrl = config.ManagementUrl;
            this.Port = config.Port;
            this.VirtualHost = config.VirtualHost;
            this.MasterSite = config.MasterSite;
            this.OfflineCheckIntervalInMiliseconds = config.OfflineCheckIntervalInMiliseconds;
            this.OfflineCheckTimeoutInMiliseconds = config.OfflineCheckTimeoutInMiliseconds;
            this.ConnectionEncryptionMode = config.ConnectionEncryptionMode;
            this.SslServerCaCertificatePath = config.SslServerCaCertificatePath;
            this.SslServerCertificatePath = config.SslServerCertificatePath;
            this.SslServerCertificateKeyPath = config.SslServerCertificateKeyPath;
            this.SslServerCertificateKeyPassword = config.SslServerCertificateKeyPassword;
            this.SslCertificatePath = config.SslCertificatePath;
            this.SslCertificatePassword = config.SslCertificatePassword;
            this.SslCertificateServerName = config.SslCertificateServerName;
            this.SslPort = config.SslPort;
            this.SslServerConnectionEncryptionMode = config.SslServerConnectionEncryptionMode;
        }

        /// <summary>
        /// Creates a new entity instead of updating an existing one, so any entity member this
        /// class does not carry keeps its default in the result. The assignments run in a different
        /// order from the constructor's, but they cover the same properties.
        /// </summary>
        public SynchronizationConfiguration GetEntity()
        {
            var newConfiguration = new SynchronizationConfiguration();

            // Throws InvalidOperationException when Id is null, before any other field is copied.
            newConfiguration.Id = this.Id.Value;
            newConfiguration.ClientName = this.ClientName;
            newConfiguration.ConfigurationType = this.ConfigurationType;
            newConfiguration.ConnectionEncryptionMode = this.ConnectionEncryptionMode;
            newConfiguration.IsSTOMP = this.IsSTOMP;
            newConfiguration.ManagementPasswordHash = this.ManagementPasswordHash;
            newConfiguration.ManagementPasswordSalt = this.ManagementPasswordSalt;
            newConfiguration.QueueUrl = this.QueueUrl;
            newConfiguration.QueueUsername = this.QueueUsername;
            newConfiguration.QueuePasswordHash = this.QueuePasswordHash;
            newConfiguration.QueuePasswordSalt = this.QueuePasswordSalt;
            newConfiguration.MasterUrl = this.MasterUrl;
            newConfiguration.MasterUsername = this.MasterUsername;
            newConfiguration.MasterPasswordHash = this.MasterPasswordHash;
            newConfiguration.ManagementUrl = this.ManagementUrl;
            newConfiguration.ManagementUsername = this.ManagementUsername;
            newConfiguration.MasterPasswordSalt = this.MasterPasswordSalt;
            newConfiguration.OfflineCheckIntervalInMiliseconds = this.OfflineCheckIntervalInMiliseconds;
            newConfiguration.OfflineCheckTimeoutInMiliseconds = this.OfflineCheckTimeoutInMiliseconds;
            newConfiguration.MasterSite = this.MasterSite;
            newConfiguration.Port = this.Port;
            newConfiguration.VirtualHost = this.VirtualHost;
            newConfiguration.SslCertificatePassword = this.SslCertificatePassword;
            newConfiguration.SslCertificatePath = this.SslCertificatePath;
            newConfiguration.SslCertificateServerName = this.SslCertificateServerName;
            newConfiguration.SslServerCaCertificatePath = this.SslServerCaCertificatePath;
            newConfiguration.SslServerCertificateKeyPath = this.SslServerCertificateKeyPath;
            newConfiguration.SslServerCertificateKeyPassword = this.SslServerCertificateKeyPassword;
            newConfiguration.SslPort = this.SslPort;
            newConfiguration.SslServerCertificatePath = this.SslServerCertificatePath;
            newConfiguration.SslServerConnectionEncryptionMode = this.SslServerConnectionEncryptionMode;

            return newConfiguration;
        }

    }

}
