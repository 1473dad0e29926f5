/*
 * Fronts the map state. It reads the current state, elements and linked maps, along with the
 * latest element, linked-map, layer or typed event. It accepts new events either into a buffer or
 * directly into the current state, and each add reports success as a boolean. Commit returns a
 * sequence of events for one map, and UnloadState drops that map's loaded state.
 */
using DomainServices.Dto.Maps;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State;

internal interface IMapStateFacade
{
    Task<MapStateDto?> GetCurrentStateAsync(Guid mapId);
    Task<IEnumerable<MapElementStateDto>> GetCurrentMapElementsAsync(Guid mapId);
    Task<IEnumerable<MapLinkedMapStateDto>> GetLinkedMapsAsync(Guid mapId);
    Task<MapElementEventDto?> GetLastMapElementEventAsync(Guid mapId, Guid clientId);
    Task<MapLinkedMapEventDto?> GetLastMapLinkedMapEventAsync(Guid mapId, Guid linkedMapId);
    Task<MapLayerEventDto?> GetLastMapLayerEventAsync(Guid mapId, Guid clientId);
    Task<MapEventDto?> GetLastMapEventAsync(Guid mapId, MapEventType eventType);

    bool TryAddToBuffer(BaseMapEventDto eventDto);
    bool TryAddToCurrentState(BaseMapEventDto eventDto);
    IEnumerable<BaseMapEventDto> Commit(Guid mapId);

    void UnloadState(Guid mapId);
}
