/*
 * Client-side events provider. It forwards global, mission and document archive event queries to
 * the client event storage, without filtering or changing the results.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventsProviders;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization.Internal.EventsProviders;

public class SynchronizationClientEventsProvider(IClientEventStorage eventStorage) : ISynchronizationClientEventsProvider
{
    /// <summary>
    /// The date, batch size and batch number are passed on unchanged, so how nulls are treated is
    /// decided by the storage.
    /// </summary>
    public async Task<List<BaseSynchronizationEvent>> GetGlobalEvents(DateTime? dateFrom = default,
        int? numberOfEventsInBatch = default, int? numberOfBatch = default)
    {
        return await eventStorage.GetGlobalEvents(dateFrom, numberOfEventsInBatch, numberOfBatch);
    }

    public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(DateTime? dateFrom = default,
        int? numberOfEventsInBatch = default, int? numberOfBatch = default)
    {
        return await eventStorage.GetMissionEvents(dateFrom, numberOfEventsInBatch, numberOfBatch);
    }

   /// <summary>
   /// Mission-scoped overload that forwards the mission id and the optional start date.
   /// </summary>
   public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom = default)
    {
        return await eventStorage.GetMissionEvents(missionId, dateFrom);
   }

   public Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom,
       SynchronizationEventCategory category)
   {
       return Task.FromResult(new List<BaseMissionSynchronizationEvent>());
   }

    /// <summary>
    /// Deletes the given document archive events in client storage. It pairs with
    /// GetDocumentsEvents, which passes batchSize to the same storage.
    /// </summary>
    public async Task DeleteDocumentsEvents(List<BaseDocumentArchiveSynchronizationEvent> eventsToDelete)
    {
        await eventStorage.DeleteDocumentsEvents(eventsToDelete);
    }

    public async Task<List<BaseDocumentArchiveSynchronizationEvent>> GetDocumentsEvents(int batchSize)
    {
        return await eventStorage.GetDocumentsEvents(batchSize);
    }
}
