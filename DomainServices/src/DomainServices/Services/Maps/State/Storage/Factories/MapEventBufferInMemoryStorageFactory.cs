/*
 * Hands out the local in-memory event buffer storage bound to a given map id, taking the instance
 * from the service provider.
 */
using System;

using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;
using DomainServices.Interfaces.Maps.State.Transitions;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;
using Common.Logging;
using Common.Exceptions;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.MapEventBuffers;
using DomainServices.Services.Maps.State.Storage.InMemory.MapEventBuffers;

namespace DomainServices.Services.Maps.State.Storage.Factories
{
    class MapEventBufferInMemoryStorageFactory : IMapEventBufferInMemoryStorageFactory
    {
        private readonly IServiceProvider serviceProvider;

        public MapEventBufferInMemoryStorageFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public IMapEventBufferInMemoryStorage Create(Guid mapId)
        {
            LocalMapEventBufferInMemoryStorage instance = (LocalMapEventBufferInMemoryStorage)serviceProvider.GetService(typeof(LocalMapEventBufferInMemoryStorage));
            // SetInstanceMapId throws if the instance already has an id, so the registration must
            // yield a fresh instance per call. If the type is not registered, GetService returns
            // null and this line throws.
            instance.SetInstanceMapId(mapId);

            return instance;
        }
    }
}
