/*
 * Applies a viewport-parameter update to the map state by replacing the stored viewport JSON with
 * the event's JSON data.
 */
using System.Text.Json;

using Common.Enums.EntityEnums;
using Common.Logging;

using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    class LmimsMapUpdateViewportParametersEventHandler : LmimsEventHandler<MapEventDto>
    {
        public override MapEventCategory EventCategory => MapEventCategory.Map;

        public override MapEventType EventType => MapEventType.UpdateViewportParameters;

        public LmimsMapUpdateViewportParametersEventHandler(ILogger logger)
            : base(logger)
        {
        }

        protected override void HandleEvent(MapEventDto eventDto, MapStateDto mapState)
        {
            // This is a whole replacement, not a merge, so any field absent from the new JSON is
            // gone from the state.
            mapState.ViewportPropertiesJson = eventDto.JsonData;
        }

    }
}
