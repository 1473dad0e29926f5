/*
 * In manual refresh, events go to a buffer instead of the current state; the switching strategies
 * call mapStateFacade.Commit for the map when it leaves this mode.
 */
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.State;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.EventAdding;

internal class ManualRefreshEventAddingStrategy(IMapStateFacade mapStateFacade) : IEventAddingStrategy
{
    public MapStreamingMode MapStreamingMode => MapStreamingMode.ManualRefresh;


    public bool TryAddEvent(BaseMapEventContract eventContract)
    {
        return mapStateFacade.TryAddToBuffer(eventContract.ToDto());
    }
}
