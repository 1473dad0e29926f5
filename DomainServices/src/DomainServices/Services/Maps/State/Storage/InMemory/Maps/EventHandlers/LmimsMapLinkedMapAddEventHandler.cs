/*
 * Applies a linked-map add event to the in-memory map state by appending an entry with the event's
 * linked map id and JSON data.
 */
using Common.Enums.EntityEnums;
using Common.Logging;

using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using Common;
using Common.Exceptions;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    class LmimsMapLinkedMapAddEventHandler : LmimsEventHandler<MapLinkedMapEventDto>
    {
        public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;

        public override MapEventType EventType => MapEventType.Add;

        public LmimsMapLinkedMapAddEventHandler(ILogger logger)
            : base(logger)
        {
        }

        protected override void HandleEvent(MapLinkedMapEventDto eventDto, MapStateDto mapState)
        {
            // Appends without checking for an existing entry with that id; the remove handler
            // later looks entries up with Single, which needs exactly one match.
            mapState.LinkedMaps.Add(new MapLinkedMapStateDto
            {
                Id = eventDto.LinkedMapId,
                JsonData = eventDto.JsonData,
            });
        }
    }
}
