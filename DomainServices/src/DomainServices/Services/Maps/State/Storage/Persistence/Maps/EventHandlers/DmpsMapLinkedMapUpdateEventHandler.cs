/*
 * Applies an update event to an existing map link and republishes it. HandleEvent finds the row by
 * MapId and LinkedMapId, overwrites its JSON payload and modification date, passes it to the
 * repository's Update, and then publishes with the row's id.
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
    internal class DmpsMapLinkedMapUpdateEventHandler : DmpsEventHandler<MapLinkedMapEventDto>
    {
        private readonly IRepository<MapLinkedMap> mapLinkedMapRepository;
        private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice;


        public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;

        public override MapEventType EventType => MapEventType.Update;


        public DmpsMapLinkedMapUpdateEventHandler(ILogger logger, IRepository<MapLinkedMap> mapLinkedMapRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : base(logger)
        {
            this.mapLinkedMapRepository = mapLinkedMapRepository;
            this.mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;
        }

        protected override async Task HandleEvent(MapLinkedMapEventDto eventDto)
        {
            // Only JsonData and DateModified change; MapId, ElementsMapId and DateCreated keep
            // their stored values.
            var mapLinkedMap = mapLinkedMapRepository.GetSingle(m => m.MapId == eventDto.MapId && m.ElementsMapId == eventDto.LinkedMapId);
            mapLinkedMap.JsonData = eventDto.JsonData;
            // If the event has no DateModified, the row is stamped with the current UTC time; an
            // event dated 10:00 keeps 10:00 however late it is handled.
            mapLinkedMap.DateModified = eventDto.DateModified ?? DateTime.UtcNow;

            mapLinkedMapRepository.Update(mapLinkedMap);

            await mapElementSynchronizationSubservice.PublishMapLinkedMapUpdateEvent(
                eventDto.MapId,
                (MapLinkedMapEventContract)eventDto.ToMapEventContract(),
                true,
                mapLinkedMap.Id,
                DateTime.UtcNow);
        }
    }
}
