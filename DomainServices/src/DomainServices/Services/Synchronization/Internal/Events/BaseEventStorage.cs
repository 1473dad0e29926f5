/*
 * Stores synchronization events through repositories supplied by a subclass, converting between
 * event contracts and stored entities of type T. Rows with no MissionId count as global events and
 * rows with one as mission events, while document archive events live in a separate repository of
 * their own. Save methods turn contracts into entities through the private mappers; read methods
 * filter, order by PublishDate, optionally page, and map back; clear methods load the matching
 * rows and then delete them. Every method fetches its repository anew through GetRepository or
 * GetDocumentArchiveEventRepository.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Internal.Events
{
    /// <summary>
    /// Generic base for one event table: T is the entity type kept there, and the new() constraint
    /// lets the mappers below create T directly.
    /// </summary>
    public abstract class BaseEventStorage<T> : IEventStorage
        where T : SynchronizationEvent, new()
    {
        public abstract Task<bool> CheckIfEventWasApplied(Guid eventId);
        /// <summary>
        /// Must return the repository holding both global and mission events of type T; every read,
        /// save and clear here goes through it.
        /// </summary>
        protected abstract IRepository<T> GetRepository();
        /// <summary>
        /// Document archive events are kept apart from T rows, so SaveEvent, GetDocumentsEvents and
        /// DeleteDocumentsEvents use this repository instead.
        /// </summary>
        protected abstract IRepository<SentDocumentArchiveSynchronizationEvent> GetDocumentArchiveEventRepository();

        /// <summary>
        /// Loads only the 100 earliest mission events by PublishDate, then groups them in memory by
        /// MissionId; within each list the publish order is kept. For example, 60 rows for mission
        /// A and 40 for mission B give two keys with 60 and 40 events.
        /// </summary>
        public async Task<Dictionary<Guid, List<BaseMissionSynchronizationEvent>>> GetAllMissionEvents()
        {
            return (await this.GetRepository().GetMany(a => a.MissionId != null).OrderBy(a => a.PublishDate).Take(100).ToListAsync())
                .GroupBy(a => a.MissionId.Value).ToDictionary(a => a.Key, a => a.Select(b => EntityToMissionEvent(b)).ToList());
        }
        
        /// <summary>
        /// A null numberOfEvents returns every stored event; each row is mapped to a mission event
        /// or a plain event depending on whether it has a MissionId.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> GetEventsToPublish(int? numberOfEvents)
        {
            var items = GetRepository().GetAll();

            items = items.OrderBy(a => a.PublishDate);
            if (numberOfEvents != null)
            {
                items = items.Take(numberOfEvents.Value);
            }
            
            return await items
                .Select(a => a.MissionId == null ? EntityToEvent(a) : EntityToMissionEvent(a))
                .AsNoTracking()
                .ToListAsync();
        }

        /// <summary>
        /// Paging is zero-based: with numberOfEventsInBatch 50 and numberOfBatch 2 it skips 100
        /// rows and returns rows 101 to 150. A null numberOfBatch gives the first page, and
        /// numberOfBatch is ignored when numberOfEventsInBatch is null.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> GetGlobalEvents(DateTime? dateFrom = null, int? numberOfEventsInBatch = null, int? numberOfBatch = null)
        {
            var items = this.GetRepository().GetMany(a => a.MissionId == null);
            
            if(dateFrom != null)
            {
                // Strictly after dateFrom, so an event published exactly at dateFrom is not
                // returned.
                items = items.Where(a => a.PublishDate > dateFrom.Value);
            }

            // The ordering has to come before Skip and Take so that the batches follow publish
            // order.
            items = items.OrderBy(a => a.PublishDate);

            if (numberOfEventsInBatch != null)
            {
                items = items.Skip(numberOfEventsInBatch.Value * numberOfBatch.GetValueOrDefault()).Take(numberOfEventsInBatch.Value);
            }            

            return await items.Select(a => EntityToEvent(a)).AsNoTracking().ToListAsync();
        }

        /// <summary>
        /// Same filtering and paging as GetGlobalEvents, but over rows that have a MissionId,
        /// across all missions.
        /// </summary>
        public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(DateTime? dateFrom = null, int? numberOfEventsInBatch = null, int? numberOfBatch = null)
        {
            var items = this.GetRepository().GetMany(a => a.MissionId != null);
            
            if(dateFrom != null)
            {
                items = items.Where(a => a.PublishDate > dateFrom.Value);
            }

            items = items.OrderBy(a => a.PublishDate);

            if (numberOfEventsInBatch != null)
            {
                items = items.Skip(numberOfEventsInBatch.Value * numberOfBatch.GetValueOrDefault()).Take(numberOfEventsInBatch.Value);
            }            

            return await items.Select(a => EntityToMissionEvent(a)).AsNoTracking().ToListAsync();
        }

        /// <summary>
        /// Returns all events of one mission published after dateFrom, in publish order and without
        /// paging.
        /// </summary>
        public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom = null)
        {
            var items = this.GetRepository().GetMany(a => a.MissionId != null && a.MissionId == missionId);

            if(dateFrom != null)
            {
                items = items.Where(a => a.PublishDate > dateFrom.Value);
            }

            items = items.OrderBy(a => a.PublishDate);

            return await items.Select(a => EntityToMissionEvent(a)).AsNoTracking().ToListAsync();
        }
        
        public async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Guid missionId, DateTime? dateFrom,
            SynchronizationEventCategory category)
        {
            // Both enum values are cast to int so that the category is compared by its underlying
            // number.
            var items = this.GetRepository().GetMany(a => a.MissionId != null && a.MissionId == missionId && (int)a.EventCategory == (int)category);

            if(dateFrom != null)
            {
                items = items.Where(a => a.PublishDate > dateFrom.Value);
            }

            items = items.OrderBy(a => a.PublishDate);

            return await items.Select(a => EntityToMissionEvent(a)).AsNoTracking().ToListAsync();
        }
        #region Save
        /// <summary>
        /// Document archive events are always added; any other event is added only when no row with
        /// its Id is stored, so saving the same event again changes nothing.
        /// </summary>
        public async Task SaveEvent(BaseSynchronizationEvent currentEvent)
        {
            if (currentEvent == null)
            {
                throw new ArgumentNullException(nameof(currentEvent));
            }
            
            //filter only new events (that were not applied to site) to distinguish new from old (that have been already applied)
            if (currentEvent is BaseDocumentArchiveSynchronizationEvent documentArchive)
            {
                //always save, cause this si always sent as new event
                var entity = EventToDocumentArchiveEntity(documentArchive);
                await this.GetDocumentArchiveEventRepository().AddAsync(entity);
            }
            else if (!await CheckIfEventWithIdExist(currentEvent.Id))
            {
                // Mission events go through EventToMissionEntity so that their MissionId is
                // stored; EventToEntity leaves MissionId unset.
                if (currentEvent is BaseMissionSynchronizationEvent missionEvent)
                {
                    var missionEntity = EventToMissionEntity(missionEvent);
                    await this.GetRepository().AddAsync(missionEntity);
                }
                else
                {
                    var entity = EventToEntity(currentEvent);
                    await this.GetRepository().AddAsync(entity);
                }
            }
        }

        /// <summary>
        /// A null or empty CustomClientName is stored as an empty string, a null SiteId as
        /// Guid.Empty, and the session is serialized to JSON.
        /// </summary>
        private SentDocumentArchiveSynchronizationEvent EventToDocumentArchiveEntity(BaseDocumentArchiveSynchronizationEvent documentArchive)
        {
            if (documentArchive == null)
            {
                throw new ArgumentNullException("currentEvent");
            }

            return new SentDocumentArchiveSynchronizationEvent()
            {
                CustomClientName = string.IsNullOrEmpty(documentArchive.CustomClientName) ? string.Empty : documentArchive.CustomClientName,
                DocumentArchiveId = documentArchive.DocumentArchiveId,
                Contract = documentArchive.ContractJson,
                CurrentSession = JsonHelper.ToJsonOrNull(documentArchive.CurrentSession),
                EventCategory = documentArchive.EventCategory,
                EventType = documentArchive.EventType,
                Id = documentArchive.Id,
                Headers = documentArchive.Headers,
                SiteId = documentArchive.SiteId ?? Guid.Empty,
                Key = documentArchive.Key,
                PublishDate = documentArchive.PublishDate,
                MissionId = documentArchive.MissionId
            };
        }

        /// <summary>
        /// Splits the list into mission and global entities and adds each group in a single range
        /// call, without the existence check that SaveEvent makes. A null element is not a mission
        /// event, so it reaches EventToEntity, which throws ArgumentNullException.
        /// </summary>
        public async Task SaveEvents(List<BaseSynchronizationEvent> events)
        {
            if (events == null)
            {
                throw new ArgumentNullException(nameof(events));
            }

            var missionEvents = events.Where(a => a is BaseMissionSynchronizationEvent).Select(x => EventToMissionEntity((BaseMissionSynchronizationEvent)x)).ToList();
            var GlobalEvents = events.Where(a => !(a is BaseMissionSynchronizationEvent)).Select(x => EventToEntity(x)).ToList();
            await this.GetRepository().AddRangeAsync(missionEvents);
            await this.GetRepository().AddRangeAsync(GlobalEvents);               
        }
        #endregion

        /// <summary>
        /// Looks only in the T repository, never in the document archive repository.
        /// </summary>
        private async Task<bool> CheckIfEventWithIdExist(Guid eventId)
        {
            return await this.GetRepository().AnyAsync(a => a.Id == eventId);
        }

        /// <summary>
        /// Returns null when the event id exists but belongs to a different mission.
        /// </summary>
        public async Task<BaseMissionSynchronizationEvent?> GetMissionEvent(Guid missionId, Guid eventId)
        {
            var item = await this.GetRepository().GetFirstOrDefaultAsync(a => a.Id == eventId && a.MissionId == missionId);
            return item == null ? null : EntityToMissionEvent(item);
        }

        #region ClearEvents
        /// <summary>
        /// Clear global events, optionally only those published from the given date on
        /// </summary>
        public async Task ClearGlobalEvents(DateTime? dateFrom = null)
        {
            var items = this.GetRepository().GetMany(a => a.MissionId == null);
            
            if(dateFrom != null)
            {
                items = items.Where(a => a.PublishDate >= dateFrom.Value);
            }
            
            // Matching rows are loaded first because DeleteRangeAsync takes entity instances
            // rather than a query.
            var toDelete = await items.ToListAsync();
            await this.GetRepository().DeleteRangeAsync(toDelete);
        }

        /// <summary>
        /// Deletes one mission's events, all of them or only those published at or after dateFrom.
        /// </summary>
        public async Task ClearMissionEvents(Guid missionId, DateTime? dateFrom = null)
        {
            var items = GetRepository().GetMany(a => a.MissionId != null && a.MissionId == missionId);
            
            if(dateFrom != null)
            {
                items = items.Where(a => a.PublishDate >= dateFrom.Value);
            }
            
            var toDelete = await items.ToListAsync();
            await this.GetRepository().DeleteRangeAsync(toDelete);
        }

        /// <summary>
        /// Ids with no stored row are simply skipped; only the rows that are found get deleted.
        /// </summary>
        public async Task ClearEvents(IEnumerable<Guid> events)
        {
            var items = await this.GetRepository().GetMany(e => events.Contains(e.Id)).ToListAsync();
            await GetRepository().DeleteRangeAsync(items);
        }

        public async Task ClearEvents(IEnumerable<BaseSynchronizationEvent> events)
        {
            // Builds new T instances from the contracts through EventToEntity and hands them to
            // DeleteRangeAsync, rather than loading the stored rows.
            List<T> baseevents = events.Select(EventToEntity).ToList();
            await this.GetRepository().DeleteRangeAsync(baseevents);
        }
        #endregion

        /// <summary>
        /// Works only on the T repository; document archive events are left in place.
        /// </summary>
        public async Task TruncateAllEvents()
        {
            await GetRepository().TruncateAsync();
        }

        /// <summary>
        /// Counts only rows in the T repository, so document archive events are not included.
        /// </summary>
        public async Task<int> GetNumberOfStoredEvents()
        {
            return await this.GetRepository().GetAll().CountAsync();
        }

        public async Task<BaseSynchronizationEvent?> GetEventById(Guid eventId)
        {
            var item = await this.GetRepository().GetFirstOrDefaultAsync(a => a.Id == eventId);
            // Always maps with EntityToEvent, so a mission event found by id comes back as a plain
            // event without its MissionId.
            return item == null ? null : EntityToEvent(item);
        }

        /// <summary>
        /// Returns the batchSize oldest document archive events by PublishDate.
        /// </summary>
        public async Task<List<BaseDocumentArchiveSynchronizationEvent>> GetDocumentsEvents(int batchSize)
        {
            var items = this.GetDocumentArchiveEventRepository().GetAll().OrderBy(a => a.PublishDate)
                .Take(batchSize);

            return await items.Select(a => EntityToDocumentArchiveEvent(a)).AsNoTracking().ToListAsync();
        }

        private static BaseDocumentArchiveSynchronizationEvent EntityToDocumentArchiveEvent(SentDocumentArchiveSynchronizationEvent currentEvent)
        {
            if (currentEvent == null)
            {
                throw new ArgumentNullException(nameof(currentEvent));
            }
            // The constructor takes the stored Contract JSON as it is, while the session JSON is
            // turned back into a UserSessionContract.
            return new BaseDocumentArchiveSynchronizationEvent(currentEvent.Id, currentEvent.EventType, currentEvent.EventCategory, currentEvent.DocumentArchiveId, currentEvent.Contract, currentEvent.MissionId, currentEvent.PublishDate)
            {
                CurrentSession = JsonHelper.ToTypedObjectOrNull<Contracts.Security.UserSessionContract>(currentEvent.CurrentSession),
                Key = currentEvent.Key,
                SiteId = currentEvent.SiteId,
                Headers = currentEvent.Headers,
            };
        }

        public async Task DeleteDocumentsEvents(List<BaseDocumentArchiveSynchronizationEvent> eventsToDelete)
        {
            // Only the ids of the given events are used; the matching rows are reloaded and
            // deleted, and ids with no row are ignored.
            var ids = eventsToDelete.Select(e => e.Id).ToList();
            
            var items = await this.GetDocumentArchiveEventRepository().GetMany(a => ids.Contains(a.Id)).ToListAsync();
            await this.GetDocumentArchiveEventRepository().DeleteRangeAsync(items);
        }
        #region Mappers

        /// <summary>
        /// MissionId is not set here, so the entity keeps its default and reads back as a global
        /// event.
        /// </summary>
        private static T EventToEntity(BaseSynchronizationEvent currentEvent)
        {
            if (currentEvent == null)
            {
                throw new ArgumentNullException(nameof(currentEvent));
            }

            var result = new T()
            {
                Contract = currentEvent.ContractJson,
                CurrentSession = JsonHelper.ToJsonOrNull(currentEvent.CurrentSession),
                EventCategory = currentEvent.EventCategory,
                CustomClientName = currentEvent.CustomClientName,
                EventType = currentEvent.EventType,
                Id = currentEvent.Id,
                Headers = currentEvent.Headers,
                SiteId = currentEvent.SiteId ?? Guid.Empty,
                Key = currentEvent.Key,
                PublishDate = currentEvent.PublishDate
            };
            
            return result;
        }

        private static T EventToMissionEntity(BaseMissionSynchronizationEvent currentEvent)
        {
            if (currentEvent == null)
            {
                throw new ArgumentNullException(nameof(currentEvent));
            }

            // Unlike EventToEntity, this sets MissionId and does not copy CustomClientName.
            var result = new T()
            {
                Contract = currentEvent.ContractJson,
                CurrentSession = JsonHelper.ToJsonOrNull(currentEvent.CurrentSession),                
                EventCategory = currentEvent.EventCategory,
                EventType = currentEvent.EventType,
                Id = currentEvent.Id,
                Headers = currentEvent.Headers,
                SiteId = currentEvent.SiteId ?? Guid.Empty,
                Key = currentEvent.Key,
                PublishDate = currentEvent.PublishDate,
                MissionId = currentEvent.MissionId
            };
            
            return result;
        }

        /// <summary>
        /// Accepts any SynchronizationEvent and maps it to a plain contract, leaving out MissionId
        /// whether or not the row has one.
        /// </summary>
        private static BaseSynchronizationEvent EntityToEvent(SynchronizationEvent currentEvent)
        {
            if (currentEvent == null)
            {
                throw new ArgumentNullException(nameof(currentEvent));
            }
            return new BaseSynchronizationEvent(currentEvent.Id, currentEvent.EventType, currentEvent.EventCategory, currentEvent.Contract, currentEvent.PublishDate)
            {
                CustomClientName = currentEvent.CustomClientName,
                CurrentSession = JsonHelper.ToTypedObjectOrNull<Contracts.Security.UserSessionContract>(currentEvent.CurrentSession),
                Key = currentEvent.Key,
                SiteId = currentEvent.SiteId,
                Headers = currentEvent.Headers,
            };
        }
        
        private static BaseMissionSynchronizationEvent EntityToMissionEvent(SynchronizationEvent currentEvent)
        {
            if (currentEvent == null)
            {
                throw new ArgumentNullException(nameof(currentEvent));
            }
            // MissionId!.Value throws when MissionId is null, so callers pass only rows that have
            // a MissionId, either by filtering on it or by checking it before choosing this
            // mapper.
            return new BaseMissionSynchronizationEvent(currentEvent.Id, currentEvent.EventType, currentEvent.EventCategory, currentEvent.MissionId!.Value, currentEvent.Contract, currentEvent.PublishDate)
            {
                CurrentSession = JsonHelper.ToTypedObjectOrNull<Contracts.Security.UserSessionContract>(currentEvent.CurrentSession),
                Key = currentEvent.Key,
                SiteId = currentEvent.SiteId,
                Headers = currentEvent.Headers
            };
        }
        #endregion

        #region Obsolete Methods
        /// <summary>
        /// Loads every T row into memory and deletes it through DeleteRangeAsync, while
        /// TruncateAllEvents leaves the whole job to the repository's TruncateAsync.
        /// </summary>
        public async Task ClearAllEvents()
        {
            var items = await this.GetRepository().GetAll().ToListAsync();
            await this.GetRepository().DeleteRangeAsync(items);
        }
        #endregion
    }
}
