/*
 * Handler for one event category and type that applies an event asynchronously and reports
 * success.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.State.Storage.Persistence.Maps;
internal interface IDmpsEventHandler
{
    MapEventCategory EventCategory { get; }

    MapEventType EventType { get; }

    Task<bool> Handle(BaseMapEventDto eventDto);
}
