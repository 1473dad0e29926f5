using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps.State.Storage.Abstractions;

namespace DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;

/// <summary>
/// In-memory copy of one map's current state.
/// </summary>
internal interface IMapInMemoryStorage : IMapDependentStorage
{
    MapStateDto GetState();

    IEnumerable<MapElementStateDto> GetMapElements();

    IEnumerable<MapLinkedMapStateDto> GetLinkedMaps();

    /// <summary>
    /// Returns false when the event cannot be applied.
    /// </summary>
    bool TryApplyEvent(BaseMapEventDto eventDto);

    /// <summary>
    /// Reloads the state even when it is already loaded.
    /// </summary>
    void ForceReload();

    /// <summary>
    /// Clears loaded in-memory storage state data.
    /// </summary>
    void ForceUnload();

    /// <summary>
    /// Loads current state if it is not yet loaded.
    /// </summary>
    void EnsureLoaded();
}
