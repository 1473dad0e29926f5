/*
 * All checks return booleans. They cover a given configuration (synchronous), an async check with
 * no arguments, connections to the master and to the queue broker, and the change from an existing
 * role to an incoming one.
 */
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Dto.Synchronization;

namespace DomainServices.Interfaces.Synchronization;

public interface ISynchronizationConfigurationValidationService
{
    bool Validate(
        SynchronizationConfiguration configuration
    );

    Task<bool> ValidateAsync();

    Task<bool> ValidateConnectionToMasterAsync(
        MasterConnectionSettings masterConnectionSettings
    );

    /// <summary>
    /// exisitingType is nullable, so the check also accepts a case with no existing role value.
    /// </summary>
    bool ValidateConfigurationTypeChange(
        SynchronizationRoleEnum? exisitingType,
        SynchronizationRoleEnum incomingType
    );

    /// <summary>
    /// ignoreExistingConnection has no default, so each caller states it.
    /// </summary>
    Task<bool> ValidateConnectionToRabbit(
        QueueBrokerConnectionSettings rabbitQueueSettings,
        bool ignoreExistingConnection);
}
