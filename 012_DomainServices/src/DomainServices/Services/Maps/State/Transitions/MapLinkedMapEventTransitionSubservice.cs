using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Transitions;
using Stateless;
using System.Collections.Generic;

namespace DomainServices.Services.Maps.State.Transitions
{
    /// <summary>
    /// Linked map lifecycle: created, then changed any number of times, then deleted. After a
    /// delete the link may be created again.
    /// </summary>
    internal class MapLinkedMapEventTransitionSubservice : IMapEventTransitionSubservice
    {
        public MapEventCategory EventCategory { get; } = MapEventCategory.MapLinkedMap;

        public bool IsTransitionAllowed(MapEventType? fromEventType, MapEventType toEventType, BaseMapEventDto context)
        {
            var fsm = new StateMachine<MapEventType?, MapEventType>(fromEventType.GetValueOrDefault());
            fsm.Configure(default(MapEventType))
                .Permit(MapEventType.MapLinkedMapCreated, MapEventType.MapLinkedMapCreated);
            fsm.Configure(MapEventType.MapLinkedMapCreated)
                .Permit(MapEventType.MapLinkedMapChanged, MapEventType.MapLinkedMapChanged)
                .Permit(MapEventType.MapLinkedMapDeleted, MapEventType.MapLinkedMapDeleted);

            fsm.Configure(MapEventType.MapLinkedMapDeleted)
                .Permit(MapEventType.MapLinkedMapCreated, MapEventType.MapLinkedMapCreated);

            fsm.Configure(MapEventType.MapLinkedMapChanged)
                .PermitReentry(MapEventType.MapLinkedMapChanged)
                .Permit(MapEventType.MapLinkedMapDeleted, MapEventType.MapLinkedMapDeleted);
            return fsm.CanFire(toEventType);
        }
    }
}
