/*
 * Gives out the database event storage for one map: the service provider supplies the instance,
 * and the map id is set on it once.
 */
using System;

using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEvents;
using DomainServices.Services.Maps.State.Storage.Persistence.MapEvents;

namespace DomainServices.Services.Maps.State.Storage.Factories
{
    class MapEventPersistentStorageFactory : IMapEventPersistentStorageFactory
    {
        private readonly IServiceProvider serviceProvider;

        public MapEventPersistentStorageFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public IMapEventPersistentStorage Create(Guid mapId)
        {
            var instance = (DatabaseMapEventPersistentStorage)serviceProvider.GetService(typeof(DatabaseMapEventPersistentStorage));
            // The instance keeps this id for its lifetime; a second SetInstanceMapId on it throws
            // InvalidOperationException.
            instance.SetInstanceMapId(mapId);

            return instance;
        }
    }
}
