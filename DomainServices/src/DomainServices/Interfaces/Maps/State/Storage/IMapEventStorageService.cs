/*
 * Stores map events and hands back an operation id, which UndoEvent takes with the map id to
 * reverse that event. It also reads the latest element, linked-map, layer or typed map event, and
 * unloads a map.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Storage;

internal interface IMapEventStorageService
{
    bool TryAddEvent(BaseMapEventDto contract, out Guid operationId);

    void UndoEvent(Guid mapId, Guid operationId);

    Task<MapElementEventDto?> GetLastMapElementEventAsync(Guid mapId, Guid clientId);

    Task<MapLinkedMapEventDto?> GetLastMapLinkedMapEventAsync(Guid mapId, Guid linkedMapId);

    Task<MapLayerEventDto?> GetLastMapLayerEventAsync(Guid mapId, Guid clientId);

    Task<MapEventDto?> GetLastMapEventAsync(Guid mapId, MapEventType eventType);

    void Unload(Guid mapId);
}
