/*
 * Keeps the buffer of pending map events in two layers per map: a persistent storage and an
 * in-memory storage, each obtained from a factory keyed by map id. An add goes to persistent
 * storage first and then to memory. A commit reads events from memory by the commit token's
 * CommitDateTime and then removes them from both layers using that same cutoff.
 */
using DomainServices.Dto.Maps;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage;
using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.MapEventBuffers;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEventBuffers;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Services.Maps.State.Storage
{
    internal class MapEventBufferStorageService : IMapEventBufferStorageService
    {

        private readonly IMapEventBufferInMemoryStorageFactory mapEventBufferInMemoryStorageFactory;
        private readonly IMapEventBufferPersistentStorageFactory mapEventBufferPersistentStorageFactory;

        public MapEventBufferStorageService(
            IMapEventBufferInMemoryStorageFactory mapEventBufferInMemoryStorageFactory,
            IMapEventBufferPersistentStorageFactory mapEventBufferPersistentStorageFactory)
        {
            this.mapEventBufferInMemoryStorageFactory = mapEventBufferInMemoryStorageFactory;
            this.mapEventBufferPersistentStorageFactory = mapEventBufferPersistentStorageFactory;


        }

        public MapCommitTokenDto GetCommitToken(Guid mapId)
        {
            return new MapCommitTokenDto(mapId);
        }

        public bool TryAddEvent(BaseMapEventDto eventDto)
        {
            if (eventDto == null)
            {
                throw new ArgumentNullException(nameof(eventDto));
            }

            // The buffer timestamp is taken once, in UTC, before the scope opens, and the same
            // wrapped event is applied to both layers.
            var bufferedEvent = new BufferedEventDto(eventDto, DateTime.UtcNow);
            var inMemoryStorage = this.mapEventBufferInMemoryStorageFactory.Create(eventDto.MapId);

            // The atomic scope of the in-memory storage covers both writes and is disposed on
            // every exit, including the early false return.
            using (inMemoryStorage.CreateAtomicOperationScope())
            {
                var persistentStorage = this.mapEventBufferPersistentStorageFactory.Create(eventDto.MapId);
                if (!persistentStorage.TryApplyEvent(bufferedEvent))
                {
                    return false;
                }

                // By this point the persistent write has succeeded, so an in-memory rejection does
                // not fail the add: the memory layer is forced to reload and true is returned.
                if (!inMemoryStorage.TryApplyEvent(bufferedEvent))
                {
                    inMemoryStorage.ForceReload();
                }
            }

            return true;
        }

        public IEnumerable<BaseMapEventDto> GetCommitEvents(MapCommitTokenDto commitToken)
        {
            var storage = this.mapEventBufferInMemoryStorageFactory.Create(commitToken.MapId);
            var commitedEvents = storage.GetEvents(commitToken.CommitDateTime);
            // Only the inner events are returned, copied into a list so that a later removal from
            // storage does not change what the caller holds.
            return commitedEvents.Select(b => b.Event).ToList();
        }

        public void RemoveCommitedEvents(MapCommitTokenDto commitToken)
        {
            // Persistent storage is cleared before memory, using the same CommitDateTime that was
            // used for the read.
            var persistenceStorage = this.mapEventBufferPersistentStorageFactory.Create(commitToken.MapId);
            persistenceStorage.RemoveEvents(commitToken.CommitDateTime);
            var inMemoryStorage = this.mapEventBufferInMemoryStorageFactory.Create(commitToken.MapId);
            inMemoryStorage.RemoveEvents(commitToken.CommitDateTime);
        }

        public void Unload(Guid mapId)
        {
            // Only the in-memory layer is unloaded; persistent storage is left as it is.
            var inMemoryStorage = this.mapEventBufferInMemoryStorageFactory.Create(mapId);
            inMemoryStorage.ForceUnload();
        }
    }
}
