/*
 * Applies an update event for a map layer by finding the layer with the event's ClientId in the
 * in-memory state and replacing its JsonData, leaving LayerType, GroupId and MapId as they were.
 */
using System;
using System.Linq;
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    internal class LmimsMapLayerUpdateEventHandler : LmimsEventHandler<MapLayerEventDto>
    {
        public LmimsMapLayerUpdateEventHandler(ILogger logger) : base(logger)
        {
        }

        public override global::Common.Enums.EntityEnums.MapEventCategory EventCategory => global::Common.Enums.EntityEnums.MapEventCategory.MapLayer;
        public override global::Common.Enums.EntityEnums.MapEventType EventType => global::Common.Enums.EntityEnums.MapEventType.Update;
        protected override void HandleEvent(MapLayerEventDto eventDto, MapStateDto mapState)
        {
            // If no layer or more than one matches, Single throws and the base Handle catches it,
            // logs it and returns false.
            var layer = mapState.MapLayers.Single(e => e.ClientId == eventDto.ClientId);

            layer.JsonData = eventDto.JsonData;
        }
    }
}
