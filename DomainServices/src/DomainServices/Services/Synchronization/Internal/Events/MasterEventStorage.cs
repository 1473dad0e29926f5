/*
 * Master-side storage for synchronization events, backed by two repositories: one for master
 * events and one for sent document archive events. Both are handed to BaseEventStorage through the
 * overridden getters. Events with no mission id count as global, and the rest belong to a mission.
 * The class also adds queries for global events by category and for the latest publish date of
 * mission and of global events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Internal.Events;

public class MasterEventStorage(
    IRepository<SynchronizationMasterEvent> eventsRepository,
    IRepository<SentDocumentArchiveSynchronizationEvent> fileEventsRepository)
    : BaseEventStorage<SynchronizationMasterEvent>, IMasterEventStorage
{
    /// <summary>
    /// An event counts as applied when a master event row with the same id exists.
    /// </summary>
    public override async Task<bool> CheckIfEventWasApplied(Guid eventId)
    {
        return await eventsRepository.AnyAsync(a => a.Id == eventId);
    }

    protected override IRepository<SentDocumentArchiveSynchronizationEvent>
        GetDocumentArchiveEventRepository()
    {
        return fileEventsRepository;
    }

    /// <summary>
    /// Returns global events whose category is in the given array, so an empty array yields an
    /// empty list. The first ToList runs the repository query, so the mapping to contracts happens
    /// in memory.
    /// </summary>
    public async Task<List<BaseSynchronizationEvent>> GetGlobalEvents(SynchronizationEventCategory[] synchronizationEventCategories)
    {
        var entityData = eventsRepository.GetMany(e => e.MissionId == null && synchronizationEventCategories.Contains(e.EventCategory)).ToList()
            .Select(e => EntityToEvent(e)).ToList();

        return entityData;
    }

    /// <summary>
    /// Copies id, type, category, contract and publish date through the constructor. It then sets
    /// the session, deserialized from its stored JSON, along with the key and the site. A null
    /// entity throws ArgumentNullException.
    /// </summary>
    private static BaseSynchronizationEvent EntityToEvent(SynchronizationEvent currentEvent)
    {
        if (currentEvent == null)
        {
            throw new ArgumentNullException(nameof(currentEvent));
        }

        return new BaseSynchronizationEvent(
            currentEvent.Id,
            currentEvent.EventType,
            currentEvent.EventCategory,
            currentEvent.Contract,
            currentEvent.PublishDate)
        {
            CurrentSession = JsonHelper.ToTypedObjectOrNull<Contracts.Security.UserSessionContract>(currentEvent.CurrentSession),
            Key = currentEvent.Key,
            SiteId = currentEvent.SiteId
        };
    }

    /// <summary>
    /// Latest PublishDate among mission events, or null when there are none. For example, mission
    /// events published at 09:00 and 11:30 give 11:30.
    /// </summary>
    public DateTime? GetLastGeneratedEventDate()
    {
        return eventsRepository.GetMany(e => e.MissionId != null)
            .OrderByDescending(x => x.PublishDate)
            .FirstOrDefault()
            ?.PublishDate;
    }

    /// <summary>
    /// Same as GetLastGeneratedEventDate, but over global events, which have no mission id.
    /// </summary>
    public DateTime? GetLastGeneratedGlobalEventDate()
    {
        return eventsRepository.GetMany(e => e.MissionId == null)
            .OrderByDescending(x => x.PublishDate)
            .FirstOrDefault()
            ?.PublishDate;
    }

    protected override IRepository<SynchronizationMasterEvent> GetRepository()
    {
        return eventsRepository;
    }
}
