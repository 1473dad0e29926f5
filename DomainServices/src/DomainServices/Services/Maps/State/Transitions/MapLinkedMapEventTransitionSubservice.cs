/*
 * Checks linked-map event transitions with a Stateless machine built on each call, where each
 * event type is both the trigger and the resulting state.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Transitions;
using Stateless;
using System.Collections.Generic;

namespace DomainServices.Services.Maps.State.Transitions
{
    internal class MapLinkedMapEventTransitionSubservice : IMapEventTransitionSubservice
    {
        public MapEventCategory EventCategory { get; } = MapEventCategory.MapLinkedMap;

        public bool IsTransitionAllowed(MapEventType? fromEventType, MapEventType toEventType, BaseMapEventDto context)
        {
            var fsm = new StateMachine<MapEventType?, MapEventType>(fromEventType.GetValueOrDefault());
            fsm.Configure(default(MapEventType))
                .Permit(MapEventType.Add, MapEventType.Add);
            fsm.Configure(MapEventType.Add)
                .Permit(MapEventType.Update, MapEventType.Update)
                .Permit(MapEventType.Remove, MapEventType.Remove);

            fsm.Configure(MapEventType.Remove)
                .Permit(MapEventType.Add, MapEventType.Add);

            fsm.Configure(MapEventType.Update)
                .PermitReentry(MapEventType.Update)
                .Permit(MapEventType.Remove, MapEventType.Remove);
            // Unlike default layers, Remove cannot repeat: from Remove only Add returns true. Add
            // and Update both lead on to Update or Remove, and a null previous type allows only
            // Add.
            return fsm.CanFire(toEventType);
        }
    }
}
