/*
 * Adds event generation for one mission to the read contract it extends, either from an optional
 * date or for all of that mission's events.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.EventsProviders;

public interface ISynchronizationMasterEventsProvider : ISynchronizationEventsProvider
{
    Task<List<BaseMissionSynchronizationEvent>> GenerateMissionEvents(Guid missionId, DateTime? dateFrom = null);
    Task<List<BaseMissionSynchronizationEvent>> GenerateAllMissionEvents(Guid missionId);
}
