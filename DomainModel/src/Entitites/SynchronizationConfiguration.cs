/*
 * Holds one synchronization setup row. Unlike the site-scoped synchronization entities, it derives
 * from Entity. It records the role type, a STOMP switch, the queue, master and management
 * endpoints with their user names, TLS certificate paths and ports, and the password hash and salt
 * pairs. The offline-check interval and timeout configure how often, and for how long, offline
 * checks run.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(SynchronizationConfiguration))]
public class SynchronizationConfiguration : Entity
{
    public bool IsSTOMP { get; set; }
    public SynchronizationRoleEnum ConfigurationType { get; set; }
    // Stomp Client Configurations:
    public string ClientName { get; set; }

    // Server Configuration
    public string QueueUrl { get; set; }
    public string QueueUsername { get; set; }
    public string MasterUrl { get; set; }
    public string MasterUsername { get; set; }
    /// <summary>
    /// Port and SslPort are nullable, so an unset port is stored as null rather than 0.
    /// </summary>
    public int? Port { get; set; }
    public string VirtualHost { get; set; }

    public string MasterSite { get; set; }
    /// <summary>
    /// Both offline-check values are in milliseconds: 5000 stands for five seconds.
    /// </summary>
    public int OfflineCheckIntervalInMiliseconds { get; set; }
    public int OfflineCheckTimeoutInMiliseconds { get; set; }

    public ConnectionEncryptionModeEnum ConnectionEncryptionMode { get; set; }

    public string SslServerCaCertificatePath { get; set; }

    public string SslServerCertificatePath { get; set; }
    public string SslServerCertificateKeyPath { get; set; }
    public string SslServerCertificateKeyPassword { get; set; }

    public string SslCertificatePath { get; set; }
    public string SslCertificatePassword { get; set; }
    public string SslCertificateServerName { get; set; }
    public int? SslPort { get; set; }
    /// <summary>
    /// Nullable, unlike ConnectionEncryptionMode above, so the server-side mode can be left unset.
    /// </summary>
    public ConnectionEncryptionModeEnum? SslServerConnectionEncryptionMode { get; set; }
    /// <summary>
    /// The queue, master and management credentials are each stored as a hash with a matching salt
    /// column. MasterPasswordSalt is declared at the end of the class, apart from its hash.
    /// </summary>
    public string QueuePasswordHash { get; set; }
    public string QueuePasswordSalt { get; set; }
    public string MasterPasswordHash { get; set; }
    public string ManagementUsername { get; set; }
    public string ManagementPasswordHash { get; set; }
    public string ManagementPasswordSalt { get; set; }
    public string ManagementUrl { get; set; }
    public string MasterPasswordSalt { get; set; }


}
