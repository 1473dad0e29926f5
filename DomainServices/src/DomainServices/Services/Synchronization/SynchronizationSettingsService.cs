/*
 * Exposes synchronization configuration from the settings provider as contracts, enums, connection
 * settings and time spans. It holds no state besides the provider and reads the provider again on
 * each call.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Synchronization;
using DomainServices.Interfaces.Synchronization;

namespace DomainServices.Services.Synchronization;

public class SynchronizationSettingsService : ISynchronizationSettingsService
{
    private readonly ISynchronizationSettingsProvider synchronizationSettingsProvider;
    
    public SynchronizationSettingsService(ISynchronizationSettingsProvider synchronizationSettingsProvider)
    {
        this.synchronizationSettingsProvider = synchronizationSettingsProvider;
    }

    /// <summary>
    /// Combines this node's own Name with the master's connection details (URL, site, username and
    /// password) into one contract, in the argument order the contract constructor takes.
    /// </summary>
    public SynchronizationClientContract GetSynchronizationClientInfo()
    {
        var name = synchronizationSettingsProvider.Name;
        return new SynchronizationClientContract(synchronizationSettingsProvider.MasterUrl, name, synchronizationSettingsProvider.MasterSite, synchronizationSettingsProvider.MasterUsername, synchronizationSettingsProvider.MasterPassword);
    }

    public SynchronizationRoleContract GetSynchronizationRoleInfo()
    {
        var configurationType = synchronizationSettingsProvider.ConfigurationType;
        return new SynchronizationRoleContract(configurationType);
    }

    /// <summary>
    /// Returns the same ConfigurationType that GetSynchronizationRoleInfo wraps in a contract, for
    /// callers that need only the enum.
    /// </summary>
    public SynchronizationRoleEnum GetSynchronizationRole()
    {
       return synchronizationSettingsProvider.ConfigurationType;
    }
    

    public QueueBrokerConnectionSettings GetSynchronizationQueueBrokerConnectionSettings()
    {
        return synchronizationSettingsProvider.QueueBrokerConnectionSettings;
    }

    public SynchronizationTypeEnum GetSynchronizationType()
    {
        return synchronizationSettingsProvider.SynchronizationType;
    }

    /// <summary>
    /// The provider value is taken as milliseconds, so for example 30000 becomes a 30-second
    /// TimeSpan.
    /// </summary>
    public TimeSpan GetOfflineCheckInterval()
    {
        return TimeSpan.FromMilliseconds(synchronizationSettingsProvider.OfflineCheckInterval);
    }

    /// <summary>
    /// Uses the same millisecond conversion as GetOfflineCheckInterval.
    /// </summary>
    public TimeSpan GetOfflineCheckTimeout()
    {
        return TimeSpan.FromMilliseconds(synchronizationSettingsProvider.OfflineCheckTimeout);
    }

}
