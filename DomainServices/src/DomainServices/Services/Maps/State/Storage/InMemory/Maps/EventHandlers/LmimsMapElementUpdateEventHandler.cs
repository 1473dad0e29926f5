/*
 * Applies an update event for a map element by finding the element with the event's ClientId in
 * the in-memory state and overwriting its JsonData; no other field changes.
 */
using System;
using System.Linq;
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    internal class LmimsMapElementUpdateEventHandler : LmimsEventHandler<MapElementEventDto>
    {
        public LmimsMapElementUpdateEventHandler(ILogger logger) : base(logger)
        {
        }

        public override global::Common.Enums.EntityEnums.MapEventCategory EventCategory => global::Common.Enums.EntityEnums.MapEventCategory.MapElement;
        public override global::Common.Enums.EntityEnums.MapEventType EventType => global::Common.Enums.EntityEnums.MapEventType.Update;
        protected override void HandleEvent(MapElementEventDto contract, MapStateDto mapState)
        {
            // A missing or duplicated ClientId makes Single throw, and the base Handle turns that
            // into a logged false result.
            var targetToUpdate = mapState.MapElements.Single(e => e.ClientId == contract.ClientId);

            targetToUpdate.JsonData = contract.JsonData;
        }
    }
}
