/*
 * Master-side provider that generates mission events on demand and serves stored global, mission
 * and document archive events. GenerateMissionEvents combines both roles. It reads what is already
 * stored for the mission, asks the mission events generator only for what follows the newest
 * stored event, and saves the result, so repeated calls extend the stored history instead of
 * rebuilding it. The other query and delete methods forward to the master event storage unchanged.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;
using DomainServices.Interfaces.Synchronization.Internal.EventsProviders;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization.Internal.EventsProviders;

public class SynchronizationMasterEventsProvider : ISynchronizationMasterEventsProvider
{
    private readonly ISynchronizationMasterMissionEventsGenerator synchronizationMasterMissionEventsGenerator;

    /// <summary>
    /// Typed as the general storage interface, but the constructor fills it with the master event
    /// storage.
    /// </summary>
    private readonly IEventStorage masterEventStorage;

    public SynchronizationMasterEventsProvider(
        ISynchronizationMasterMissionEventsGenerator synchronizationMasterMissionEventsGenerator,
        IMasterEventStorage masterEventStorage)
    {
        this.masterEventStorage = masterEventStorage;
        this.synchronizationMasterMissionEventsGenerator = synchronizationMasterMissionEventsGenerator;
    }

    public async Task<List<BaseMissionSynchronizationEvent>> GenerateMissionEvents(Guid missionId,
        DateTime? dateFrom = default)
    {
        // The events stored for this mission since dateFrom decide where generation resumes.
        var currentMissionEvents = await masterEventStorage.GetMissionEvents(missionId, dateFrom);

        List<BaseMissionSynchronizationEvent> generatedEvents;

        if (currentMissionEvents.Any())
        {
            // The newest stored publish date becomes the generator's start date. For example,
            // stored events at 10:00 and 12:00 give 12:00, so events are requested from 12:00 on.
            // Whether the boundary event is produced again depends on the creators.
            var lastEventPublishedDate = currentMissionEvents.OrderBy(a => a.PublishDate).Last().PublishDate;
            generatedEvents = await GenerateEventsForMission(missionId, lastEventPublishedDate);
        }
        else
        {
            // When nothing is stored, or nothing since dateFrom, generation starts with no date
            // and rebuilds the mission's events from the beginning.
            generatedEvents = await GenerateEventsForMission(missionId);
        }

        // Events are saved one by one in generator order. An exception leaves the earlier ones
        // saved and the rest unsaved, and the list is not returned.
        foreach (var generatedEvent in generatedEvents)
        {
            await masterEventStorage.SaveEvent(generatedEvent);
        }

        return generatedEvents;
    }

    /// <summary>
    /// FORCE recreation of master events even if they exists
    /// </summary>
    public async Task<List<BaseMissionSynchronizationEvent>> GenerateAllMissionEvents(Guid missionId)
    {
        var generatedEvents = await GenerateEventsForMission(missionId);

        return generatedEvents;
    }

    public async Task DeleteDocumentsEvents(List<BaseDocumentArchiveSynchronizationEvent> eventsToDelete)
    {
        await masterEventStorage.DeleteDocumentsEvents(eventsToDelete);
    }

    public async Task<List<BaseDocumentArchiveSynchronizationEvent>> GetDocumentsEvents(int batchSize)
    {
        return await masterEventStorage.GetDocumentsEvents(batchSize);
    }

    public async Task<List<BaseSynchronizationEvent>> GetGlobalEvents(DateTime? dateFrom = default,
        int? numberOfEventsInBatch = default, int? numberOfBatch = default)
    {
        return await masterEventStorage.GetGlobalEvents(dateFrom, numberOfEventsInBatch, numberOfBatch);
    }

    public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(DateTime? dateFrom = default,
        int? numberOfEventsInBatch = default, int? numberOfBatch = default)
    {
        return await masterEventStorage.GetMissionEvents(dateFrom, numberOfEventsInBatch, numberOfBatch);
    }

    public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom = default)
    {
        return await masterEventStorage.GetMissionEvents(missionId, dateFrom);
    }

    /// <summary>
    /// This overload limits the stored mission events to one category.
    /// </summary>
    public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom, SynchronizationEventCategory category)
    {
        return await masterEventStorage.GetMissionEvents(missionId, dateFrom, category);
    }

    /// <summary>
    /// The only place the generator is called. A null dateFrom asks for all of the mission's
    /// events.
    /// </summary>
    private async Task<List<BaseMissionSynchronizationEvent>> GenerateEventsForMission(Guid missionId,
        DateTime? dateFrom = default)
    {
        return await synchronizationMasterMissionEventsGenerator.GenerateEvents(missionId, dateFrom);
    }
}
