/*
 * Checks transitions for map-level events with a Stateless machine built on each call. From no
 * previous event, from ResetStream and from StreamTick, both ResetStream and StreamTick are
 * allowed, including a repeat of the same type.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Transitions;
using Stateless;
using System.Collections.Generic;

namespace DomainServices.Services.Maps.State.Transitions
{
    internal class MapEventTransitionSubservice : IMapEventTransitionSubservice
    {
        public MapEventCategory EventCategory { get; } = MapEventCategory.Map;

        public bool IsTransitionAllowed(MapEventType? fromEventType, MapEventType toEventType, BaseMapEventDto context)
        {
            var fsm = new StateMachine<MapEventType?, MapEventType>(fromEventType.GetValueOrDefault());
            fsm.Configure(default(MapEventType))
                .Permit(MapEventType.ResetStream, MapEventType.ResetStream)
                .Permit(MapEventType.StreamTick, MapEventType.StreamTick);

            fsm.Configure(MapEventType.ResetStream)
                .PermitReentry(MapEventType.ResetStream)
                .Permit(MapEventType.StreamTick, MapEventType.StreamTick);

            fsm.Configure(MapEventType.StreamTick)
                .Permit(MapEventType.ResetStream, MapEventType.ResetStream)
                .PermitReentry(MapEventType.StreamTick);
            // Any other previous type has no configuration, so CanFire returns false for every new
            // type.
            return fsm.CanFire(toEventType);
        }
    }
}
