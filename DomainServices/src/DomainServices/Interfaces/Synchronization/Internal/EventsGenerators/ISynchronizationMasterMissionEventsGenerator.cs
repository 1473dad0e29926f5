/*
 * Builds the events for one mission from an optional date and returns them as mission-typed
 * events.
 */
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;

public interface ISynchronizationMasterMissionEventsGenerator
{
    Task<List<BaseMissionSynchronizationEvent>> GenerateEvents(Guid missionId, DateTime? dateFrom);
}
