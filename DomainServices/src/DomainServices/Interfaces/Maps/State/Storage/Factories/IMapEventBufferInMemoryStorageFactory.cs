/*
 * Creates the in-memory map event buffer storage for a given map id.
 */
using DomainServices.Interfaces.Maps.State.Storage.InMemory.MapEventBuffers;

namespace DomainServices.Interfaces.Maps.State.Storage.Factories;

internal interface IMapEventBufferInMemoryStorageFactory
{
    IMapEventBufferInMemoryStorage Create(Guid mapId);
}
