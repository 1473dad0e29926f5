/*
 * Applies an add event for a map element to an in-memory map state. It builds a new element state
 * from the event's ClientId, JsonData and MapId and appends it to the state's MapElements.
 */
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    internal class LmimsMapElementAddEventHandler : LmimsEventHandler<MapElementEventDto>
    {
        public LmimsMapElementAddEventHandler(ILogger logger) : base(logger)
        {
        }

        public override global::Common.Enums.EntityEnums.MapEventCategory EventCategory => global::Common.Enums.EntityEnums.MapEventCategory.MapElement;
        public override global::Common.Enums.EntityEnums.MapEventType EventType => global::Common.Enums.EntityEnums.MapEventType.Add;
        protected override void HandleEvent(MapElementEventDto eventDto, MapStateDto mapState)
        {
            // The move, update and remove handlers look elements up with Single on ClientId, so
            // each ClientId is meant to appear once in MapElements.
            var element = new MapElementStateDto
            {
                ClientId = eventDto.ClientId,
                JsonData = eventDto.JsonData,
                MapId = eventDto.MapId
            };

            mapState.MapElements.Add(element);
        }
    }
}
