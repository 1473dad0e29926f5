/*
 * Records map events in the database for the base's MapId and answers queries about the most
 * recent event for a target. TryApplyEvent stamps the entity with the current UTC time and finds
 * the previous event type for the same map, category and target. A per-category transition
 * subservice then decides whether going from that type to the new one is allowed, and only then is
 * the row added, returning an id that RemoveEvent accepts. The GetLast...Async methods order by
 * DateCreated descending and take the first match, returning null when none exists.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEvents;
using DomainServices.Interfaces.Maps.State.Transitions;
using DomainServices.Services.Maps.State.Storage.Abstractions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Common.Logging;

namespace DomainServices.Services.Maps.State.Storage.Persistence.MapEvents
{
    // DI registration must be wrapped according to current map since different maps are stored in different dbs
    internal class DatabaseMapEventPersistentStorage : MapDependentStorageBase<DatabaseMapEventPersistentStorage>, IMapEventPersistentStorage
    {
        private readonly IRepository<MapEvent> mapEventRepository;
        private readonly IMapEventTransitionSubserviceFactory mapEventTransitionSubserviceFactory;
        private readonly ILogger logger;

        public DatabaseMapEventPersistentStorage(IRepository<MapEvent> mapEventRepository,
                                    IMapEventTransitionSubserviceFactory mapEventTransitionSubserviceFactory,
                                    ILogger logger)
        {
            this.mapEventRepository = mapEventRepository;
            this.mapEventTransitionSubserviceFactory = mapEventTransitionSubserviceFactory;
            this.logger = logger;

        }

        public bool TryApplyEvent(BaseMapEventDto eventDto, out Guid operationId)
        {
            if (eventDto == null) throw new ArgumentNullException(nameof(eventDto));

            // Set before the try, so operationId stays default whenever the event is rejected or
            // saving fails.
            operationId = default;

            // Prevent multiple db calls from parallel lmims layer operations
            lock (PerMapSyncRoot)
            {
                try
                {
                    // One timestamp for both fields, so a new event has DateCreated equal to
                    // DateModified. DateCreated also decides its place in the newest-first lookups
                    // below.
                    var now = DateTime.UtcNow;

                    var entity = eventDto.ToEntity();
                    entity.DateCreated = now;
                    entity.DateModified = now;

                    // Result blocks until the query finishes. Because this runs inside the lock,
                    // another call holding PerMapSyncRoot cannot add an event between this read
                    // and the Add below.
                    var previousLmimsEventType = GetPreviousObjectEventType(entity).Result;

                    var mecSubservice = mapEventTransitionSubserviceFactory.Create(eventDto.EventCategory);

                    // previousLmimsEventType is null when the target has no earlier event, for
                    // example the first add for a new element, so the subservice receives null in
                    // that case.
                    var isAllowedTransition = mecSubservice.IsTransitionAllowed(previousLmimsEventType, entity.EventType, eventDto);

                    if (isAllowedTransition)
                    {
                        // operationId is the value Add returns; passing it to RemoveEvent deletes
                        // this row again.
                        operationId = mapEventRepository.Add(entity);
                    }

                    // A disallowed transition returns false without writing or logging, while a
                    // thrown exception is logged before returning false.
                    return isAllowedTransition;
                }
                catch (Exception e)
                {
                    logger.Error(e, $"Unable to save map event. Event details: {eventDto.ToString()}");
                    return false;
                }
                
            }

        }

        private async Task<MapEventType?> GetPreviousObjectEventType(MapEvent mapEvent)
        {
            // Ordering newest first and projecting to a nullable type makes FirstOrDefaultAsync
            // yield null when nothing matches, instead of the enum's default value.
            var lastEvent = await mapEventRepository.GetAll().OrderByDescending(e => e.DateCreated)
                .Where(e => e.MapId == mapEvent.MapId && e.TargetCategory == mapEvent.TargetCategory && e.TargetId == mapEvent.TargetId)
                .Select(e => (MapEventType?)e.EventType)
                .FirstOrDefaultAsync();

            return lastEvent;

        }

        public void RemoveEvent(Guid operationId)
        {
            lock (PerMapSyncRoot)
            {
                // Done under the same lock as TryApplyEvent, so the delete does not interleave
                // with another event for this lock being checked and added.
                var eventEntity = mapEventRepository.GetSingleById(operationId);

                mapEventRepository.Delete(eventEntity);
            }
            
        }

        /// <summary>
        /// These lookups take mapId as a parameter and do not filter by the base's MapId.
        /// </summary>
        public async Task<MapElementEventDto> GetLastMapElementEventAsync(Guid mapId, Guid clientId)
        {
            var lastEvent = await mapEventRepository.GetAll().OrderByDescending(e => e.DateCreated)
                .FirstOrDefaultAsync(e => e.MapId == mapId && e.TargetId == clientId && e.TargetCategory == MapEventCategory.MapElement);

            if (lastEvent == null) return null;

            return new MapElementEventDto(lastEvent);
        }

        public async Task<MapLinkedMapEventDto> GetLastMapLinkedMapEventAsync(Guid mapId, Guid selectedMapId)
        {
            var lastEvent = await mapEventRepository.GetAll().OrderByDescending(e => e.DateCreated)
                .FirstOrDefaultAsync(e => e.MapId == mapId && e.TargetId == selectedMapId && e.TargetCategory == MapEventCategory.MapLinkedMap);

            if (lastEvent == null) return null;

            return new MapLinkedMapEventDto(lastEvent);
        }



        public async Task<MapLayerEventDto> GetLastMapLayerEventAsync(Guid mapId, Guid clientId)
        {
            var lastEvent = await mapEventRepository.GetAll().OrderByDescending(e=>e.DateCreated)
                .FirstOrDefaultAsync(e => e.MapId == mapId && e.TargetId == clientId && e.TargetCategory == MapEventCategory.MapLayer);

            if (lastEvent == null) return null;

            return new MapLayerEventDto(lastEvent);
        }

        /// <summary>
        /// Map-level events are matched by event type instead of target id, giving the latest event
        /// of that type for the map itself.
        /// </summary>
        public async Task<MapEventDto> GetLastMapEventAsync(Guid mapId, MapEventType eventType)
        {
            var lastEvent = await mapEventRepository.GetAll().OrderByDescending(e => e.DateCreated)
                .FirstOrDefaultAsync(e => e.MapId == mapId && e.EventType == eventType && e.TargetCategory == MapEventCategory.Map);

            if (lastEvent == null) return null;

            return new MapEventDto(lastEvent);
        }
    }
}
