/*
 * Client-side mission state: a map from mission id to a nullable last synchronized event id, and a
 * refresh driven by a mission access contract.
 */
using DomainServices.Contracts.Synchronization.DepartmentStations;

namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface ISynchronizationClientMissionStateManager
{
    /// <summary>
    /// This map has the same shape that TryUpdateManyMissionSynchronizationStates on the master
    /// accepts.
    /// </summary>
    Task<Dictionary<Guid, Guid?>> GetSynchronizationMissionLastSynchronizedEventIds();
    Task RefreshMissionSynchronizationSettings(SynchronizationSetClientMissionAccessContract contract);
}
