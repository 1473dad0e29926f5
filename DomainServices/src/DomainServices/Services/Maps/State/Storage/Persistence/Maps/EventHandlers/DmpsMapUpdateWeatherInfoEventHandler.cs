/*
 * Stores new weather information on a map in response to an update event, then republishes the
 * event. HandleEvent loads the map without a delete date, replaces its weather JSON and
 * modification date, passes it to Update, and publishes with the map's id and stored date.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps.State.Storage.Persistence.Maps.EventHandlers
{
    internal class DmpsMapUpdateWeatherInfoEventHandler : DmpsEventHandler<MapEventDto>
    {
        private readonly IRepository<Map> mapRepository;
        private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice;


        public override MapEventCategory EventCategory => MapEventCategory.Map;

        public override MapEventType EventType => MapEventType.UpdateWeatherInfo;


        public DmpsMapUpdateWeatherInfoEventHandler(ILogger logger, IRepository<Map> mapRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : base(logger)
        {
            this.mapRepository = mapRepository;
            this.mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;
        }

        protected override async Task HandleEvent(MapEventDto eventDto)
        {
            // Maps with a delete date set are excluded, matching the viewport handler's lookup.
            var map = mapRepository.GetSingle(m => m.Id == eventDto.MapId && m.DeleteDate == null);
            // The payload replaces WeatherInfoJson as a whole; earlier weather data is not kept.
            map.WeatherInfoJson = eventDto.JsonData;
            map.DateModified = eventDto.DateModified ?? DateTime.UtcNow;

            mapRepository.Update(map);

            await mapElementSynchronizationSubservice.PublishMapWeatherInfoEvent(
                eventDto.MapId,
                (MapEventContract)eventDto.ToMapEventContract(),
                true,
                map.Id,
                map.DateModified);
        }
    }
}
