/*
 * Handler for one event category and type that applies an event DTO to a given map state and
 * reports success.
 */
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;

internal interface ILmimsEventHandler
{
    MapEventCategory EventCategory { get; }

    MapEventType EventType { get; }

    bool Handle(BaseMapEventDto eventDto, MapStateDto mapState);
}
