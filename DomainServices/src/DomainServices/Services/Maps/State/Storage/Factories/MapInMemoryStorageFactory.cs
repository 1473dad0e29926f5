/*
 * Creates the local in-memory map state storage for a map id by resolving the concrete type from
 * the service provider and binding the id.
 */
using System;

using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.Factories
{
    class MapInMemoryStorageFactory : IMapInMemoryStorageFactory
    {
        private readonly IServiceProvider serviceProvider;

        public MapInMemoryStorageFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public IMapInMemoryStorage Create(Guid mapId)
        {
            LocalMapInMemoryStorage instance = (LocalMapInMemoryStorage)serviceProvider.GetService(typeof(LocalMapInMemoryStorage));
            // Set before returning, so the caller never receives the instance without a map id.
            instance.SetInstanceMapId(mapId);

            return instance;
        }
    }
}
