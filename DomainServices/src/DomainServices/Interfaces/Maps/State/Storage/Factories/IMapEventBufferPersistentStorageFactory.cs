/*
 * Creates the persistent map event buffer storage for a given map id.
 */
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEventBuffers;

namespace DomainServices.Interfaces.Maps.State.Storage.Factories;

internal interface IMapEventBufferPersistentStorageFactory
{
    IMapEventBufferPersistentStorage Create(Guid mapId);
}
