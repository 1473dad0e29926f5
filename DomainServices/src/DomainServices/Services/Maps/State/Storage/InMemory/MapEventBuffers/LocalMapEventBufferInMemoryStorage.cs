/*
 * Keeps, per map, an in-memory buffer holding the latest event for each event key. The buffer is
 * shared by all instances through a static dictionary and is loaded from persistent storage on
 * first use. A new event replaces the buffered one only if the transition subservice for its
 * category allows moving from the buffered event type to the new one. Callers read and drop events
 * up to a cut-off date and can force the buffer to be reloaded or dropped from memory. Each public
 * operation runs under the per-map lock from the base class.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Common.Logging;

using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Abstractions;
using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.MapEventBuffers;
using DomainServices.Interfaces.Maps.State.Transitions;
using DomainServices.Services.Maps.State.Storage.Abstractions;

namespace DomainServices.Services.Maps.State.Storage.InMemory.MapEventBuffers
{
    class LocalMapEventBufferInMemoryStorage : MapDependentStorageBase<LocalMapEventBufferInMemoryStorage>, IMapEventBufferInMemoryStorage
    {
        /// <summary>
        /// The outer key is the map id and the inner key is the event hash code. The inner
        /// dictionaries are plain Dictionary, so every access to them happens inside the per-map
        /// lock.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, Dictionary<int, BufferedEventDto>> mapEventBufferStates =
            new ConcurrentDictionary<Guid, Dictionary<int, BufferedEventDto>>();

        private readonly IMapEventBufferPersistentStorageFactory mapEventBufferPersistentStorageFactory;
        private readonly IMapEventTransitionSubserviceFactory mapEventTransitionSubserviceFactory;
        private readonly ILogger logger;

        /// <summary>
        /// The first access for a map loads its buffer from persistent storage; after ForceUnload,
        /// the next access loads it again.
        /// </summary>
        private Dictionary<int, BufferedEventDto> EventBufferState
            => mapEventBufferStates.GetOrAdd(MapId, mapId => GetStateFromPersistentStorage());

        public LocalMapEventBufferInMemoryStorage(IMapEventBufferPersistentStorageFactory mapEventBufferPersistentStorageFactory, IMapEventTransitionSubserviceFactory mapEventTransitionSubserviceFactory, ILogger logger)
        {
            this.mapEventBufferPersistentStorageFactory = mapEventBufferPersistentStorageFactory;
            this.mapEventTransitionSubserviceFactory = mapEventTransitionSubserviceFactory;
            this.logger = logger;
        }

        public bool TryApplyEvent(BufferedEventDto eventDto)
        {
            if (eventDto == null)
            {
                throw new ArgumentNullException(nameof(eventDto));
            }

            lock (PerMapSyncRoot)
            {
                try
                {
                    int key = eventDto.GetEventHashCode();
                    // An event with no buffered entry under its key is stored without a transition
                    // check. Otherwise the category's transition subservice decides whether the
                    // buffered type may be followed by the new type. A refused transition leaves
                    // the buffer unchanged and returns false.
                    if (
                        EventBufferState.TryGetValue(key, out BufferedEventDto currentEvent)
                        &&
                        !mapEventTransitionSubserviceFactory
                            .Create(eventDto.Event.EventCategory)
                            .IsTransitionAllowed(currentEvent.Event.EventType, eventDto.Event.EventType, eventDto.Event)
                    )
                    {
                        return false;
                    }

                    // Stores a deep copy, so later changes to the caller's object do not alter the
                    // buffer.
                    EventBufferState[key] = eventDto.DeepCopy();
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure, including the load of the state on first access, is logged and
                    // reported as false rather than thrown.
                    logger.Error(ex, "Unable to apply map event. Event details: " + eventDto.ToString());
                    return false;
                }
            }
        }

        public IEnumerable<BufferedEventDto> GetEvents(DateTime maxDate)
        {
            lock (PerMapSyncRoot)
            {
                // Materialized with ToList inside the lock, because a deferred query would be
                // enumerated after the lock is released. The copies keep callers from mutating
                // buffered events.
                return
                    EventBufferState.Values
                    .Where(e => e.DateCreated <= maxDate)
                    .Select(e => e.DeepCopy())
                    .ToList();
            }
        }

        public void RemoveEvents(DateTime maxDate)
        {
            lock (PerMapSyncRoot)
            {
                // Keys are collected first because removing from a Dictionary while enumerating it
                // throws.
                List<int> eventKeysToRemove =
                    EventBufferState
                        .Where(e => e.Value.DateCreated <= maxDate)
                        .Select(e => e.Key)
                        .ToList();

                foreach (int key in eventKeysToRemove)
                {
                    EventBufferState.Remove(key);
                }
            }
        }

        public void ForceReload()
        {
            lock (PerMapSyncRoot)
            {
                // Overwrites the map's entry with a fresh load, discarding whatever the buffer
                // held.
                mapEventBufferStates[MapId] = GetStateFromPersistentStorage();
            }
        }

        /// <summary>
        /// Takes no lock itself; it is reached from EventBufferState and ForceReload, which run
        /// under the per-map lock.
        /// </summary>
        private Dictionary<int, BufferedEventDto> GetStateFromPersistentStorage()
        {
            var persistentStorage = mapEventBufferPersistentStorageFactory.Create(MapId);

            // Reads every event up to now, oldest first, and keeps the last event of each key
            // group, which is the newest. For example, two events for one key at 10:00 and 10:05
            // leave only the 10:05 one.
            return
                persistentStorage
                .GetEvents(DateTime.UtcNow)
                .OrderBy(e => e.DateCreated)
                .GroupBy(e => e.Event.GetEventHashCode())
                .ToDictionary(g => g.Key, g => g.Last());
        }

        public void ForceUnload()
        {
            lock (PerMapSyncRoot)
            {
                // Only drops the cached state; nothing is written back, and the next access
                // reloads it from persistent storage.
                mapEventBufferStates.TryRemove(MapId, out _);
            }
        }
    }
}
