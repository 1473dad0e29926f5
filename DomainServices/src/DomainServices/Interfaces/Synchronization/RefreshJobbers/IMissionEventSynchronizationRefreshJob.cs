/*
 * Refresh job for mission events. It decides per event whether it should run, processes an event,
 * runs for a whole mission, and lists the event categories it covers.
 */
using Common.Enums;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.RefreshJobbers;

public interface IMissionEventSynchronizationRefreshJob
{
    Task ProcessEvent(BaseMissionSynchronizationEvent missionEvent);

    Task<bool> ShouldBeRunning(BaseMissionSynchronizationEvent missionEvent);

    Task Execute(Guid missionId);

    /// <summary>
    /// Synchronous, and returns an array of categories.
    /// </summary>
    global::Common.Enums.EntityEnums.SynchronizationEventCategory[] GetSynchronizationEventCategories();
}
