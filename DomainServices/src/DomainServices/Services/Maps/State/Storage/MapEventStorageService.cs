/*
 * Looks up a map's most recent events, adds events and removes them by operation id. On every call
 * it asks the factory for that map's persistent event storage and forwards the call to it. No
 * storage instance is kept between calls, so the methods need no particular call order, and Unload
 * has nothing to release.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage;
using DomainServices.Interfaces.Maps.State.Storage.Factories;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEvents;

namespace DomainServices.Services.Maps.State.Storage;

internal class MapEventStorageService(IMapEventPersistentStorageFactory mapEventPersistentStorageFactory) : IMapEventStorageService
{
    /// <summary>
    /// Supplies the persistent event storage for a map; the map id passed to Create picks the
    /// storage used for that call.
    /// </summary>
    private readonly IMapEventPersistentStorageFactory mapEventPersistentStorageFactory = mapEventPersistentStorageFactory;

    /// <inheritdoc />
    public async Task<MapElementEventDto?> GetLastMapElementEventAsync(Guid mapId, Guid clientId)
    {
        IMapEventPersistentStorage persistentStorage = this.mapEventPersistentStorageFactory.Create(mapId);
        return await persistentStorage.GetLastMapElementEventAsync(mapId, clientId);
    }

    /// <inheritdoc />
    public async Task<MapLinkedMapEventDto?> GetLastMapLinkedMapEventAsync(Guid mapId, Guid linkedMapId)
    {
        IMapEventPersistentStorage persistentStorage = this.mapEventPersistentStorageFactory.Create(mapId);
        return await persistentStorage.GetLastMapLinkedMapEventAsync(mapId, linkedMapId);
    }

    /// <inheritdoc />
    public async Task<MapEventDto?> GetLastMapEventAsync(Guid mapId, MapEventType eventType)
    {
        IMapEventPersistentStorage persistentStorage = this.mapEventPersistentStorageFactory.Create(mapId);
        return await persistentStorage.GetLastMapEventAsync(mapId, eventType);
    }

    /// <inheritdoc />
    public async Task<MapLayerEventDto?> GetLastMapLayerEventAsync(Guid mapId, Guid clientId)
    {
        IMapEventPersistentStorage persistentStorage = this.mapEventPersistentStorageFactory.Create(mapId);
        return await persistentStorage.GetLastMapLayerEventAsync(mapId, clientId);
    }

    /// <inheritdoc />
    public bool TryAddEvent(BaseMapEventDto eventDto, out Guid operationId)
    {
        // Checked before the factory call, because eventDto.MapId selects the storage and would
        // otherwise fail with a null reference.
        if (eventDto is null)
        {
            throw new ArgumentNullException(nameof(eventDto));
        }

        IMapEventPersistentStorage persistentStorage = this.mapEventPersistentStorageFactory.Create(eventDto.MapId);
        // The storage fills operationId; UndoEvent later passes this value to RemoveEvent on the
        // storage for the same map.
        return persistentStorage.TryApplyEvent(eventDto, out operationId);
    }

    /// <inheritdoc />
    public void UndoEvent(Guid mapId, Guid operationId)
    {
        // mapId only selects the storage; RemoveEvent identifies the event by operationId alone.
        IMapEventPersistentStorage persistentStorage = this.mapEventPersistentStorageFactory.Create(mapId);
        persistentStorage.RemoveEvent(operationId);
    }

    /// <inheritdoc />
    /// <remarks>
    /// No-op. Each event is immediately persisted to the database,
    /// so there is no in-memory state to unload.
    /// </remarks>
    public void Unload(Guid mapId)
    {
        // Not needed, since each update is directly persisted to database.
    }
}
