/*
 * Keeps each map's state in memory, keyed by the base's MapId, in a static dictionary shared by
 * all instances, and loads it from persistent storage the first time it is needed. Events are
 * applied through handlers chosen by the factory. Reads return deep copies, so callers cannot
 * change the cached state through them. The public methods shown take the base's PerMapSyncRoot
 * lock. ForceReload replaces the cached state and ForceUnload drops it, so after an unload the
 * next access loads it again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;
using DomainServices.Services.Maps.State.Storage.Abstractions;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps
{
    internal sealed class LocalMapInMemoryStorage : MapDependentStorageBase<LocalMapInMemoryStorage>, IMapInMemoryStorage
    {
        /// <summary>
        /// Static, so the cache outlives any one instance, and every instance with the same MapId
        /// works on the same state object.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, MapStateDto> mapStates = new ConcurrentDictionary<Guid, MapStateDto>();

        private readonly IMapPersistentStorageFactory mapPersistentStorageFactory;
        private readonly ILmimsEventHandlerFactory eventHandlerFactory;

        /// <summary>
        /// Every access goes through GetOrAddState, so the first use for a MapId, or the first
        /// after ForceUnload, loads from persistent storage.
        /// </summary>
        private MapStateDto MapState => GetOrAddState();

        public LocalMapInMemoryStorage(IMapPersistentStorageFactory mapPersistentStorageFactory, ILmimsEventHandlerFactory eventHandlerFactory)
        {
            this.mapPersistentStorageFactory = mapPersistentStorageFactory;
            this.eventHandlerFactory = eventHandlerFactory;
        }

        private MapStateDto GetOrAddState()
        {
            // Under contention, GetOrAdd can invoke the loader more than once and keeps only one
            // result. Callers here invoke it inside the PerMapSyncRoot lock.
            return mapStates.GetOrAdd(MapId, mapId => GetStateFromPersistentStorage());
        }

        public void EnsureLoaded()
        {
            lock (PerMapSyncRoot)
            {
                GetOrAddState();
            }
        }
        public bool TryApplyEvent(BaseMapEventDto eventDto)
        {
            if (eventDto == null) throw new ArgumentNullException(nameof(eventDto));

            // The handler is chosen before the lock is taken, so an unknown category and type pair
            // throws without waiting on it.
            var handler = eventHandlerFactory.Create(eventDto.EventCategory, eventDto.EventType);

            // Lock with other threads specifically to ensure that multi-processing transaction does not lose currently processing event data
            lock (PerMapSyncRoot)
            {
                // The event is deep-copied, so later changes to the caller's object don't reach
                // the stored state. False means the handler failed and logged the error.
                return handler.Handle(eventDto.DeepCopy(), MapState);
            }
        }

        public MapStateDto GetState()
        {
            lock (PerMapSyncRoot)
            {
                return MapState.DeepCopy();
            }

        }

        public IEnumerable<MapElementStateDto> GetMapElements()
        {
            lock (PerMapSyncRoot)
            {
                // Copying each element and materializing the list inside the lock keeps the
                // returned sequence independent of later changes to the state.
                return MapState.MapElements.Select(m => m.DeepCopy()).ToList();
            }
        }

        public IEnumerable<MapLinkedMapStateDto> GetLinkedMaps()
        {
            lock (PerMapSyncRoot)
            {
                return MapState.LinkedMaps.Select(m => m.DeepCopy()).ToList();
            }
        }

        public void ForceReload()
        {
            lock (PerMapSyncRoot)
            {
                // The indexer replaces any cached state, or adds one if the map wasn't loaded yet.
                mapStates[MapId] = GetStateFromPersistentStorage();
            }

        }

        private MapStateDto GetStateFromPersistentStorage()
        {
            var persistentStorage = mapPersistentStorageFactory.Create(MapId);
            return persistentStorage.GetState();
        }

        public void ForceUnload()
        {
            lock (PerMapSyncRoot)
            {
                // Removing a map that isn't loaded does nothing; the next access reloads it
                // through GetOrAddState.
                mapStates.TryRemove(MapId, out _);
            }

        }


    }

}
