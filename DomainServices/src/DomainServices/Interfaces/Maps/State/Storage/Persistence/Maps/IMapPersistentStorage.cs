/*
 * Persistent state storage for one map that returns its state and applies events, reporting
 * success.
 */
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps.State.Storage.Abstractions;

namespace DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;

internal interface IMapPersistentStorage : IMapDependentStorage
{
    MapStateDto GetState();

    bool TryApplyEvent(BaseMapEventDto eventDto);
}
