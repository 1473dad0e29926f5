/*
 * Decides whether a map element may move from its last event type to a new one, using a Stateless
 * machine whose states and triggers are both event types, so firing a trigger lands in the state
 * of the same name. A missing previous type starts the machine at the enum's default value, from
 * which only Add is allowed.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Transitions;
using Stateless;
using System.Collections.Generic;

namespace DomainServices.Services.Maps.State.Transitions
{
    internal class MapElementEventTransitionSubservice : IMapEventTransitionSubservice
    {
        public MapEventCategory EventCategory { get; } = MapEventCategory.MapElement;

        public bool IsTransitionAllowed(MapEventType? fromEventType, MapEventType toEventType, BaseMapEventDto context)
        {
            var fsm = new StateMachine<MapEventType?, MapEventType>(fromEventType.GetValueOrDefault());
            fsm.Configure(default(MapEventType))
                .Permit(MapEventType.Add, MapEventType.Add);

            fsm.Configure(MapEventType.Add)
                .Permit(MapEventType.Remove, MapEventType.Remove)
                .Permit(MapEventType.Update, MapEventType.Update)
                .Permit(MapEventType.Move, MapEventType.Move);

            fsm.Configure(MapEventType.Move)
                .PermitReentry(MapEventType.Move)
                .Permit(MapEventType.Remove, MapEventType.Remove)
                .Permit(MapEventType.Update, MapEventType.Update);

            fsm.Configure(MapEventType.Update)
                .PermitReentry(MapEventType.Update)
                .Permit(MapEventType.Remove, MapEventType.Remove)
                .Permit(MapEventType.Move, MapEventType.Move);
            // Remove has no configuration, so no event is allowed after it. For example, Move to
            // Move returns true and Remove to Add returns false.
            return fsm.CanFire(toEventType);
        }
    }
}
