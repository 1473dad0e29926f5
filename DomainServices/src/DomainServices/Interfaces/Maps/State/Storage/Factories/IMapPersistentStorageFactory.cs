/*
 * Creates the persistent map state storage for a given map id.
 */
using DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;

namespace DomainServices.Interfaces.Maps.State.Storage.Factories;

internal interface IMapPersistentStorageFactory
{
    IMapPersistentStorage Create(Guid mapId);
}
