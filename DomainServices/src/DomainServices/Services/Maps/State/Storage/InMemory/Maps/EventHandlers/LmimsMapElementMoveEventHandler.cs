/*
 * Applies a move event for a map element by finding the element in the in-memory state by ClientId
 * and replacing its JsonData with the event's, leaving ClientId and MapId unchanged.
 */
using System;
using System.Linq;
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    internal class LmimsMapElementMoveEventHandler : LmimsEventHandler<MapElementEventDto>
    {
        public LmimsMapElementMoveEventHandler(ILogger logger) : base(logger)
        {
        }

        public override global::Common.Enums.EntityEnums.MapEventCategory EventCategory => global::Common.Enums.EntityEnums.MapEventCategory.MapElement;
        public override global::Common.Enums.EntityEnums.MapEventType EventType => global::Common.Enums.EntityEnums.MapEventType.Move;
        protected override void HandleEvent(MapElementEventDto eventDto, MapStateDto mapState)
        {
            // Single throws if no element, or more than one, has this ClientId; the base Handle
            // catches that, logs it and returns false.
            var element = mapState.MapElements.Single(e => e.ClientId == eventDto.ClientId);

            element.JsonData = eventDto.JsonData;
        }
    }
}
