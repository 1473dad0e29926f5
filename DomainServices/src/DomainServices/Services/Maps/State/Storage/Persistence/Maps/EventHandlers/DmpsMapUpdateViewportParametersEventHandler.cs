/*
 * Stores new viewport parameters on a map in response to an update event, then republishes the
 * event. HandleEvent loads the map without a delete date, replaces its viewport JSON and
 * modification date, passes it to Update, and publishes with the date it just stored.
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
    internal class DmpsMapUpdateViewportParametersEventHandler : DmpsEventHandler<MapEventDto>
    {
        private readonly IRepository<Map> mapRepository;
        private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice;


        public override MapEventCategory EventCategory => MapEventCategory.Map;

        public override MapEventType EventType => MapEventType.UpdateViewportParameters;


        public DmpsMapUpdateViewportParametersEventHandler(IMapElementSynchronizationSubservice mapElementSynchronizationSubservice, ILogger logger, IRepository<Map> mapRepository) : base(logger)
        {
            this.mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;
            this.mapRepository = mapRepository;
        }

        protected override async Task HandleEvent(MapEventDto eventDto)
        {
            // The DeleteDate check limits the match to maps whose delete date is unset; a map with
            // a delete date is not picked up even if its id matches.
            var map = mapRepository.GetSingle(m => m.Id == eventDto.MapId &&  m.DeleteDate == null);
            // The JSON is stored as given, with no parsing or merging of the earlier viewport
            // value.
            map.ViewportPropertiesJson = eventDto.JsonData;
            map.DateModified = eventDto.DateModified ?? DateTime.UtcNow;

            mapRepository.Update(map);

            await mapElementSynchronizationSubservice.PublishMapUpdateViewportParametersEvent(
                eventDto.MapId,
                (MapEventContract)eventDto.ToMapEventContract(),
                true,
                map.DateModified);
        }
    }
}
