/*
 * Applies a weather-info update to the map state by replacing the stored weather JSON with the
 * event's JSON data.
 */
using System.Text.Json;

using Common.Enums.EntityEnums;
using Common.Logging;

using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    class LmimsMapUpdateWeatherInfoEventHandler : LmimsEventHandler<MapEventDto>
    {
        public override MapEventCategory EventCategory => MapEventCategory.Map;

        public override MapEventType EventType => MapEventType.UpdateWeatherInfo;

        public LmimsMapUpdateWeatherInfoEventHandler(ILogger logger)
            : base(logger)
        {
        }

        protected override void HandleEvent(MapEventDto eventDto, MapStateDto mapState)
        {
            // The previous JSON is overwritten outright, and a null JsonData in the event clears
            // it.
            mapState.WeatherInfoJson = eventDto.JsonData;
        }
    }
}
