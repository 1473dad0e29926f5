/*
 * Applies a remove event for a map layer by looking the layer up in the in-memory state by
 * ClientId and deleting that instance from MapLayers.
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
    internal class LmimsMapLayerRemoveEventHandler : LmimsEventHandler<MapLayerEventDto>
    {
        public LmimsMapLayerRemoveEventHandler(ILogger logger) : base(logger)
        {
        }

        public override global::Common.Enums.EntityEnums.MapEventCategory EventCategory => global::Common.Enums.EntityEnums.MapEventCategory.MapLayer;
        public override global::Common.Enums.EntityEnums.MapEventType EventType => global::Common.Enums.EntityEnums.MapEventType.Remove;
        protected override void HandleEvent(MapLayerEventDto eventDto, MapStateDto mapState)
        {
            // Single requires exactly one layer with this ClientId; zero or several matches throw,
            // and the base Handle logs the exception and reports false.
            var element = mapState.MapLayers.Single(e => e.ClientId == eventDto.ClientId);

            mapState.MapLayers.Remove(element);
        }
    }
}
