/*
 * Resolves the database-backed map storage and binds it to the requested map before handing it
 * out.
 */
using System;

using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;
using DomainServices.Services.Maps.State.Storage.Persistence.Maps;

namespace DomainServices.Services.Maps.State.Storage.Factories
{
    class MapPersistentStorageFactory : IMapPersistentStorageFactory
    {
        private readonly IServiceProvider serviceProvider;

        public MapPersistentStorageFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public IMapPersistentStorage Create(Guid mapId)
        {
            var instance = (DatabaseMapPersistentStorage)serviceProvider.GetService(typeof(DatabaseMapPersistentStorage));
            // If the type is missing from the container, GetService returns null and this call
            // fails with a NullReferenceException.
            instance.SetInstanceMapId(mapId);

            return instance;
        }
    }
}
