/*
 * Decides whether a map event type may follow the previous type within a category, where the
 * previous type may be null.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Transitions;

internal interface IMapEventTransitionSubservice
{
    MapEventCategory EventCategory { get; }

    bool IsTransitionAllowed(MapEventType? fromEventType, MapEventType toEventType, BaseMapEventDto context);
}
