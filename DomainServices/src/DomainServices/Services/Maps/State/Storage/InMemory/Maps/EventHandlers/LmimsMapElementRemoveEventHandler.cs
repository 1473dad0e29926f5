/*
 * Applies a remove event for a map element by locating the element in the in-memory state by
 * ClientId and deleting that instance from MapElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    internal class LmimsMapElementRemoveEventHandler : LmimsEventHandler<MapElementEventDto>
    {
        public LmimsMapElementRemoveEventHandler(ILogger logger) : base(logger)
        {
        }

        public override global::Common.Enums.EntityEnums.MapEventCategory EventCategory => global::Common.Enums.EntityEnums.MapEventCategory.MapElement;
        public override global::Common.Enums.EntityEnums.MapEventType EventType => global::Common.Enums.EntityEnums.MapEventType.Remove;
        protected override void HandleEvent(MapElementEventDto eventDto, MapStateDto mapState)
        {
            // Single throws when the ClientId is absent or repeated, so removing the same element
            // twice ends in the base Handle logging the exception and returning false.
            var element = mapState.MapElements.Single(e => e.ClientId == eventDto.ClientId);

            // The found instance itself is passed, so only that one entry leaves the list.
            mapState.MapElements.Remove(element);
        }
    }
}
