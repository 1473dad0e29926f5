/*
 * Read side of event access. It offers global and mission queries with an optional date and
 * paging, a per-mission query with an optional category filter, and the document archive batch
 * read and delete. The signatures mirror the matching IEventStorage members.
 */
using Common.Enums;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.EventsProviders;

public interface ISynchronizationEventsProvider
{
    /// <summary>
    /// Both paging arguments are nullable. Leaving them out requests no paging.
    /// </summary>
    Task<List<BaseSynchronizationEvent>> GetGlobalEvents(DateTime? dateFrom = null, int? numberOfEventsInBatch = null, int? numberOfBatch = null);

    Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(DateTime? dateFrom = null, int? numberOfEventsInBatch = null, int? numberOfBatch = null);

    /// <summary>
    /// This per-mission overload has no paging.
    /// </summary>
    Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom = null);

    /// <summary>
    /// dateFrom has no default here, unlike the overload above, so the category form needs it
    /// passed explicitly.
    /// </summary>
    Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom, global::Common.Enums.EntityEnums.SynchronizationEventCategory category);

    Task DeleteDocumentsEvents(List<BaseDocumentArchiveSynchronizationEvent> eventsToDelete);

    /// <summary>
    /// batchSize is required here, unlike the nullable paging arguments above.
    /// </summary>
    Task<List<BaseDocumentArchiveSynchronizationEvent>> GetDocumentsEvents(int batchSize);
}
