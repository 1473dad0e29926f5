/*
 * Persistent event store for one map. Applying an event returns an operation id, which RemoveEvent
 * takes to delete that event again. It also reads the latest element, linked-map, layer or typed
 * event, and each of these queries takes the map id explicitly.
 */
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Abstractions;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEvents;

internal interface IMapEventPersistentStorage : IMapDependentStorage
{
    bool TryApplyEvent(BaseMapEventDto contract, out Guid operationId);

    void RemoveEvent(Guid operationId);

    Task<MapElementEventDto?> GetLastMapElementEventAsync(Guid mapId, Guid clientId);

    Task<MapLinkedMapEventDto?> GetLastMapLinkedMapEventAsync(Guid mapId, Guid linkedMapId);

    Task<MapLayerEventDto?> GetLastMapLayerEventAsync(Guid mapId, Guid clientId);

    Task<MapEventDto?> GetLastMapEventAsync(Guid mapId, MapEventType eventType);
}
