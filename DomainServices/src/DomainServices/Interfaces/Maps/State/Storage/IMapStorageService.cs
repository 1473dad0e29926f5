/*
 * Applies events to map state and reads a map's nullable current state, its elements and its
 * linked maps. Unload releases the state held for a map.
 */
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;

namespace DomainServices.Interfaces.Maps.State.Storage;

internal interface IMapStorageService
{
    bool TryAddEvent(BaseMapEventDto eventContract);

    MapStateDto? GetCurrentState(Guid mapId);

    IEnumerable<MapElementStateDto> GetCurrentMapElements(Guid mapId);

    IEnumerable<MapLinkedMapStateDto> GetLinkedMaps(Guid mapId);

    void Unload(Guid mapId);
}
