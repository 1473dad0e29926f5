/*
 * Persistence contract for synchronization events. It saves single events or lists and reads
 * events by id or by mission, as global events, or as events waiting to be published. It also
 * clears or truncates them. Most queries take an optional start date, and several take a batch
 * size with a batch number for paging. Mission events are a subtype of the base event, and
 * document archive events have their own read and delete pair.
 */
using Common.Enums;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IEventStorage
{
    Task SaveEvent(BaseSynchronizationEvent currentEvent);

    Task SaveEvents(List<BaseSynchronizationEvent> events);

    Task<BaseSynchronizationEvent> GetEventById(Guid eventId);

    /// <summary>
    /// numberOfEvents is nullable, so a caller can pass null instead of a limit.
    /// </summary>
    Task<List<BaseSynchronizationEvent>> GetEventsToPublish(int? numberOfEvents);

    /// <summary>
    /// All three filters default to null. numberOfEventsInBatch and numberOfBatch together select
    /// one page.
    /// </summary>
    Task<List<BaseSynchronizationEvent>> GetGlobalEvents(DateTime? dateFrom = null, int? numberOfEventsInBatch = null, int? numberOfBatch = null);

    Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(DateTime? dateFrom = null, int? numberOfEventsInBatch = null, int? numberOfBatch = null);

    Task<BaseMissionSynchronizationEvent> GetMissionEvent(Guid missionId, Guid eventId);

    /// <summary>
    /// This overload has no paging and limits the result to one mission.
    /// </summary>
    Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom = null);

    /// <summary>
    /// dateFrom has no default here, so callers must pass it, even as null, to filter by category.
    /// </summary>
    Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom, global::Common.Enums.EntityEnums.SynchronizationEventCategory category);

    /// <summary>
    /// The result is grouped into lists keyed by mission id.
    /// </summary>
    Task<Dictionary<Guid, List<BaseMissionSynchronizationEvent>>> GetAllMissionEvents();

    Task ClearAllEvents();

    /// <summary>
    /// The two overloads let callers clear events either by id or by event object.
    /// </summary>
    Task ClearEvents(IEnumerable<Guid> events);

    Task ClearEvents(IEnumerable<BaseSynchronizationEvent> events);

    Task TruncateAllEvents();

    Task ClearGlobalEvents(DateTime? dateFrom = null);

    Task ClearMissionEvents(Guid missionId, DateTime? dateFrom = null);

    Task<bool> CheckIfEventWasApplied(Guid eventId);

    Task<int> GetNumberOfStoredEvents();

    /// <summary>
    /// The returned list has the same type DeleteDocumentsEvents accepts, so a batch read here can
    /// be passed straight to it.
    /// </summary>
    Task<List<BaseDocumentArchiveSynchronizationEvent>> GetDocumentsEvents(int batchSize);

    Task DeleteDocumentsEvents(List<BaseDocumentArchiveSynchronizationEvent> eventsToDelete);
}
