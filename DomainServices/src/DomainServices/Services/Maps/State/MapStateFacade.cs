/*
 * Coordinates three storages that hold a map's state: an event record, a buffer of pending events
 * and the current state. A new event is always written to the event record first and then either
 * to the buffer or straight into current state. If that second write fails, the record entry is
 * undone so the two storages agree. Commit moves buffered events into current state and clears
 * them from the buffer, and UnloadState drops a map from all three storages. Read methods pass
 * through to the event record or current state; GetCurrentStateAsync also fills in map properties.
 */
using Common.Logging;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Maps;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.State.Storage;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Maps;

namespace DomainServices.Services.Maps.State
{
    internal class MapStateFacade : Interfaces.Maps.State.IMapStateFacade
    {
        private readonly IMapStorageService mapStorageService;
        private readonly IMapEventStorageService mapEventStorageService;
        private readonly IMapEventBufferStorageService mapEventBufferStorageService;
        private readonly IMapSubservice mapSubservice;
        private readonly ILogger logger;

        public MapStateFacade(IMapStorageService mapStorageService,
            IMapEventStorageService mapEventStorageService,
            IMapEventBufferStorageService mapEventBufferStorageService,
            IMapSubservice mapSubservice,
            ILogger logger)
        {
            this.mapStorageService = mapStorageService;
            this.mapEventStorageService = mapEventStorageService;
            this.mapEventBufferStorageService = mapEventBufferStorageService;
            this.mapSubservice = mapSubservice;
            this.logger = logger;
        }

        /// <summary>
        /// Name and MapType on the stored state are overwritten with the map's current properties
        /// before the state is returned.
        /// </summary>
        public async Task<MapStateDto> GetCurrentStateAsync(Guid mapId)
        {
            var mapState = mapStorageService.GetCurrentState(mapId);
            var map = await this.mapSubservice.GetMapPropertiesAsync(mapId);
            mapState.Name = map.Name;
            mapState.MapType = map.MapType;
            return mapState;
        }

        /// <summary>
        /// The storage call is synchronous; Task.FromResult only adapts its result to the async
        /// interface.
        /// </summary>
        public Task<IEnumerable<MapElementStateDto>> GetCurrentMapElementsAsync(Guid mapId)
        {
            return Task.FromResult<IEnumerable<MapElementStateDto>>(mapStorageService.GetCurrentMapElements(mapId));
        }

        public Task<IEnumerable<MapLinkedMapStateDto>> GetLinkedMapsAsync(Guid mapId)
        {
            return Task.FromResult<IEnumerable<MapLinkedMapStateDto>>(mapStorageService.GetLinkedMaps(mapId));
        }

        public async Task<MapElementEventDto> GetLastMapElementEventAsync(Guid mapId, Guid clientId)
        {
            return await mapEventStorageService.GetLastMapElementEventAsync(mapId, clientId);
        }

        public async Task<MapLinkedMapEventDto> GetLastMapLinkedMapEventAsync(Guid mapId, Guid linkedMapId)
        {
            return await mapEventStorageService.GetLastMapLinkedMapEventAsync(mapId, linkedMapId);
        }

        public async Task<MapLayerEventDto> GetLastMapLayerEventAsync(Guid mapId, Guid clientId)
        {
            return await mapEventStorageService.GetLastMapLayerEventAsync(mapId, clientId);
        }

        public async Task<MapEventDto> GetLastMapEventAsync(Guid mapId, global::Common.Enums.EntityEnums.MapEventType eventType)
        {
            return await mapEventStorageService.GetLastMapEventAsync(mapId, eventType);
        }

        /// <summary>
        /// Follows the same path as TryAddToCurrentState, but the second write goes to the buffer,
        /// where the event waits for Commit.
        /// </summary>
        public bool TryAddToBuffer(BaseMapEventDto eventDto)
        {
            return PerformNewEventProcessing(eventDto, a => mapEventBufferStorageService.TryAddEvent(a));
        }

        /// <summary>
        /// Attempts to add event to memento state. Returns true if event was successfully added.
        /// </summary>
        public bool TryAddToCurrentState(BaseMapEventDto eventDto)
        {
            return PerformNewEventProcessing(eventDto, a => mapStorageService.TryAddEvent(a));
        }

        /// <summary>
        /// This is a two-step write. The event record must accept the event first, which yields an
        /// operationId identifying the new entry; if the record rejects the event, nothing else is
        /// touched. If storageAction then rejects the event, UndoEvent reverts that entry by its
        /// id, so the record does not keep an event that the target storage refused.
        /// </summary>
        private bool PerformNewEventProcessing(BaseMapEventDto eventDto, Func<BaseMapEventDto, bool> storageAction)
        {
            if (eventDto == null)
            {
                throw new ArgumentNullException(nameof(eventDto));
            }

            if (storageAction == null)
            {
                throw new ArgumentNullException(nameof(storageAction));
            }

            Guid operationId;
            if (!mapEventStorageService.TryAddEvent(eventDto, out operationId))
            {
                return false;
            }

            if (!storageAction(eventDto))
            {
                try
                {
                    mapEventStorageService.UndoEvent(eventDto.MapId, operationId);
                    return false;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"CRITICAL ERROR: Unable undo last map event. " 
                        + $"Map ID: {eventDto.MapId}; " 
                        + $"Operation ID: {operationId}");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Events reach the buffer through TryAddToBuffer, which has already recorded them in the
        /// event record, so Commit only copies them into current state. Reading and removing use
        /// the same token and therefore the same CommitDateTime cutoff.
        /// </summary>
        public IEnumerable<BaseMapEventDto> Commit(Guid mapId)
        {
            var commitToken = mapEventBufferStorageService.GetCommitToken(mapId);
            var commitedEvents = mapEventBufferStorageService.GetCommitEvents(commitToken);
            foreach (var commitedEvent in commitedEvents)
            {
                mapStorageService.TryAddEvent(commitedEvent);
            }

            mapEventBufferStorageService.RemoveCommitedEvents(commitToken);
            // GetCommitEvents returns a materialized list, so it still holds the events after they
            // have been removed from the buffer.
            return commitedEvents;
        }

        public void UnloadState(Guid mapId)
        {
            mapEventBufferStorageService.Unload(mapId);
            mapStorageService.Unload(mapId);
            mapEventStorageService.Unload(mapId);
        }
    }
}
