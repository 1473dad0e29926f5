/*
 * Creates the persistent map event storage instance for a given map id.
 */
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEvents;

namespace DomainServices.Interfaces.Maps.State.Storage.Factories;

internal interface IMapEventPersistentStorageFactory
{
    IMapEventPersistentStorage Create(Guid mapId);
}
