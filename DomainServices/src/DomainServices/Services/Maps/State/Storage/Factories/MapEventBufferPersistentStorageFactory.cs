/*
 * Resolves the database-backed event buffer storage from the service provider and binds it to the
 * requested map id before returning it.
 */
using System;

using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEventBuffers;
using DomainServices.Services.Maps.State.Storage.Persistence.MapEventBuffers;

namespace DomainServices.Services.Maps.State.Storage.Factories
{
    class MapEventBufferPersistentStorageFactory : IMapEventBufferPersistentStorageFactory
    {
        private readonly IServiceProvider serviceProvider;

        public MapEventBufferPersistentStorageFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public IMapEventBufferPersistentStorage Create(Guid mapId)
        {
            DatabaseMapEventBufferPersistentStorage instance = (DatabaseMapEventBufferPersistentStorage)serviceProvider.GetService(typeof(DatabaseMapEventBufferPersistentStorage));
            // An id can be bound only once per instance, so an instance that is shared or reused
            // throws here the second time.
            instance.SetInstanceMapId(mapId);

            return instance;
        }
    }
}
