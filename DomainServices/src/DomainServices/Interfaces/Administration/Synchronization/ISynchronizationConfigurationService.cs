using DomainServices.Contracts.Administration.SynchronizationConfiguration;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Administration.Synchronization;

/// <summary>
/// Service providing manipulation of <see cref="SynchronizationConfiguration"/>.
/// </summary>
public interface ISynchronizationConfigurationService
{
    /// <summary>
    /// Insert synchronization new configuration or update existing configuration.
    /// </summary>
    /// <param name="contract">Filled form editation values.</param>
    Task<OperationResultContract> UpsertAsync(SynchronizationConfigurationContract contract);

    /// <summary>
    /// Load synchronization configuration form.
    /// </summary>
    Task<SynchronizationConfigurationContract> GetConfigurationAsync();

    /// <summary>
    /// Load synchronization configuration form.
    /// </summary>
    Task<SynchronizationConfigurationFormContract> GetFormAsync();

    /// <summary>
    /// Test connection of client synchronization configuration values to master center
    /// </summary>
    Task<OperationResultContract> TestClientConnection(TestSynchronizationConfigurationConnectionClientContract contract);

    /// <summary>
    /// Test connection of master synchronization configuration values to client center
    /// </summary>
    Task<OperationResultContract> TestMasterConnection(TestSynchronizationConfigurationConnectionContract contract);

    /// <summary>
    /// Generate MQRabbit access configuration file
    /// </summary>
    RabbitServerConfigurationFileContract GetRabbitServerConfigFile(RabbitServerConfigurationFileGenerateContract rabbitConfigContract);

    /// <summary>
    /// Resets the master synchronization. Expects this to be called on master site. Performs initial setup. Ensure master synchronization is not running.
    /// </summary>
    /// <returns>Whether reset completed successfuly</returns>
    Task<ResetMasterSynchronizationResultContract> RunMasterSynchronizationResetIfNotStarted();

    /// <summary>
    /// Clears the synchronization queues on RabbitMQ.
    /// </summary>
    /// <returns>Whether clear was succesful.</returns>
    Task<bool> ClearSynchronizationQueues();

    /// <summary>
    /// Resets the RabbitMQ synchronization.
    /// </summary>
    /// <returns>Whether reset was succesful.</returns>
    Task<bool> ResetRabbitMQSynchronization();
}
