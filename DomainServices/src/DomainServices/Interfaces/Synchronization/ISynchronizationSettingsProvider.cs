/*
 * Read-only synchronization settings. They are the role, a name, the master URL, site and
 * credentials, the offline check interval and timeout as plain ints, queue broker connection
 * settings and the synchronization type.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Synchronization;

namespace DomainServices.Interfaces.Synchronization
{
    public interface ISynchronizationSettingsProvider
    {
        SynchronizationRoleEnum ConfigurationType { get; }

        string Name { get; }

        string MasterUrl { get; }

        string MasterSite { get; }

        string MasterUsername { get; }

        string MasterPassword { get; }

        /// <summary>
        /// Plain int with no unit in the type, whereas ISynchronizationSettingsService gives the
        /// interval and timeout as TimeSpan.
        /// </summary>
        int OfflineCheckInterval { get; }

        int OfflineCheckTimeout { get; }

        QueueBrokerConnectionSettings QueueBrokerConnectionSettings { get; }

        SynchronizationTypeEnum SynchronizationType { get; }
    }
}
