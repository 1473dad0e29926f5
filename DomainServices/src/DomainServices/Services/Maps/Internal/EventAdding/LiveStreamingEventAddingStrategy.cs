/*
 * In live streaming, applies an event to the map's current state and, only when that changed
 * something, pushes that single event to stream clients.
 */
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.State;
using DomainServices.Interfaces.Notifiers;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal.EventAdding;

internal class LiveStreamingEventAddingStrategy
    (IMapStateFacade mapStateFacade,
     IMapStreamClientNotifier mapStreamClientNotifier) : IEventAddingStrategy
{
    public MapStreamingMode MapStreamingMode => MapStreamingMode.LiveStreaming;

    
    public bool TryAddEvent(BaseMapEventContract eventContract)
    {
        var areAnyChangesMade = mapStateFacade.TryAddToCurrentState(eventContract.ToDto());
        
        if (areAnyChangesMade)
        {
            // Wait blocks until the notification finishes, so TryAddEvent returns only after
            // clients were sent the update.
            mapStreamClientNotifier.SendMapUpdated(eventContract.MapId, [eventContract]).Wait();
        }

        return areAnyChangesMade;
    }
}
