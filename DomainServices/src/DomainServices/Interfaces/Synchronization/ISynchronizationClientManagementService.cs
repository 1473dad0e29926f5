/*
 * Switches client synchronization on and off. It covers turning global realtime synchronization on
 * and off, starting global and per-mission initial synchronization with queue names, enabling
 * realtime synchronization per mission, and changing mission access through a contract.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.DepartmentStations;

namespace DomainServices.Interfaces.Synchronization;

public interface ISynchronizationClientManagementService
{
    Task DisableRealtimeGlobalSynchronization();

    Task EnableRealtimeGlobalSynchronization();

    /// <summary>
    /// Takes the mission's personal queue name along with its id.
    /// </summary>
    Task EnableMissionClientInitialSynchronization(
        Guid missionId,
        string missionPersonalQueueName
    );

    Task EnableMissionClientRealtimeSynchronization(
        Guid missionId
    );

    // Initializes the global sync
    Task EnableInitialGlobalSynchronization(
        string queueName
    );

    Task SetMissionAccess(
        SynchronizationSetClientMissionAccessContract contract
    );
}
