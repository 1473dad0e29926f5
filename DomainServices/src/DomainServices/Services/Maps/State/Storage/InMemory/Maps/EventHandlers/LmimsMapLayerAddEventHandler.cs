/*
 * Applies an add event for a map layer by building a layer state from the event's ClientId,
 * JsonData, MapId, LayerType and GroupId and appending it to the in-memory state's MapLayers.
 */
using Common.Logging;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    internal class LmimsMapLayerAddEventHandler : LmimsEventHandler<MapLayerEventDto>
    {
        public LmimsMapLayerAddEventHandler(ILogger logger) : base(logger)
        {
        }

        public override global::Common.Enums.EntityEnums.MapEventCategory EventCategory => global::Common.Enums.EntityEnums.MapEventCategory.MapLayer;
        public override global::Common.Enums.EntityEnums.MapEventType EventType => global::Common.Enums.EntityEnums.MapEventType.Add;
        protected override void HandleEvent(MapLayerEventDto eventDto, MapStateDto mapState)
        {
            // The layer update handler overwrites only JsonData, so LayerType and GroupId keep the
            // values set here for as long as this layer state stays in the list.
            var element = new MapLayerStateDto
            {
                ClientId = eventDto.ClientId,
                JsonData = eventDto.JsonData,
                MapId = eventDto.MapId,
                LayerType = eventDto.LayerType,
                GroupId = eventDto.GroupId
            };

            mapState.MapLayers.Add(element);
        }
    }
}
