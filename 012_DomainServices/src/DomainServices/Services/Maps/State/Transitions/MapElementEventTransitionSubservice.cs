using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Transitions;
using Stateless;
using System.Collections.Generic;

namespace DomainServices.Services.Maps.State.Transitions
{
    /// <summary>
    /// Allowed lifecycle of a map element: created first, then any mix of moved and changed, ending
    /// with deleted. Nothing is allowed after deleted, so an id cannot be recreated.
    /// </summary>
    internal class MapElementEventTransitionSubservice : IMapEventTransitionSubservice
    {
        public MapEventCategory EventCategory { get; } = MapEventCategory.MapElement;

        public bool IsTransitionAllowed(MapEventType? fromEventType, MapEventType toEventType, BaseMapEventDto context)
        {
            // A null previous type maps to the enum default, the state for "no event yet". A new
            // machine is built on each call, so the method holds no state between calls.
            var fsm = new StateMachine<MapEventType?, MapEventType>(fromEventType.GetValueOrDefault());
            fsm.Configure(default(MapEventType))
                .Permit(MapEventType.MapElementCreated, MapEventType.MapElementCreated);

            fsm.Configure(MapEventType.MapElementCreated)
                .Permit(MapEventType.MapElementDeleted, MapEventType.MapElementDeleted)
                .Permit(MapEventType.MapElementChanged, MapEventType.MapElementChanged)
                .Permit(MapEventType.MapElementMoved, MapEventType.MapElementMoved);

            fsm.Configure(MapEventType.MapElementMoved)
                .PermitReentry(MapEventType.MapElementMoved)
                .Permit(MapEventType.MapElementDeleted, MapEventType.MapElementDeleted)
                .Permit(MapEventType.MapElementChanged, MapEventType.MapElementChanged);

            fsm.Configure(MapEventType.MapElementChanged)
                .PermitReentry(MapEventType.MapElementChanged)
                .Permit(MapEventType.MapElementDeleted, MapEventType.MapElementDeleted)
                .Permit(MapEventType.MapElementMoved, MapEventType.MapElementMoved);
            return fsm.CanFire(toEventType);
        }
    }
}
