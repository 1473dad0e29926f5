/*
 * Creates the in-memory map state storage for a map id.
 */
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Interfaces.Maps.State.Storage.Factories;

internal interface IMapInMemoryStorageFactory
{
    IMapInMemoryStorage Create(Guid mapId);
}
