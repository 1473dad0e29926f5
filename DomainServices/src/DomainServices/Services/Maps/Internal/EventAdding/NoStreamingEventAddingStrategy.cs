/*
 * With streaming disabled, events are written straight to the current state and no client is
 * notified, unlike in the live streaming strategy.
 */
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.State;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.EventAdding;

internal class NoStreamingEventAddingStrategy(IMapStateFacade mapStateFacade) : IEventAddingStrategy
{
    public MapStreamingMode MapStreamingMode => MapStreamingMode.Disabled;

    
    public bool TryAddEvent(BaseMapEventContract eventContract)
    {
        return mapStateFacade.TryAddToCurrentState(eventContract.ToDto());
    }
}
