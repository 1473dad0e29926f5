/*
 * Deletes the stored link between a map and a linked map when a remove event arrives, then
 * republishes the event. HandleEvent finds the row by the pair of map ids, deletes it, and
 * publishes using the id read from that row.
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
    class DmpsMapLinkedMapRemoveEventHandler : DmpsEventHandler<MapLinkedMapEventDto>
    {
        private readonly IRepository<MapLinkedMap> mapLinkedMapRepository;
        private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice;


        public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;

        public override MapEventType EventType => MapEventType.Remove;


        public DmpsMapLinkedMapRemoveEventHandler(ILogger logger, IRepository<MapLinkedMap> mapLinkedMapRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : base(logger)
        {
            this.mapLinkedMapRepository = mapLinkedMapRepository;
            this.mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;
        }

        protected override async Task HandleEvent(MapLinkedMapEventDto contract)
        {
            // The lookup matches on MapId together with ElementsMapId, so the DTO's own Id plays
            // no part in choosing the row to delete.
            var mapLinkedMap = mapLinkedMapRepository.GetSingle(m => m.MapId == contract.MapId && m.ElementsMapId == contract.LinkedMapId);
            mapLinkedMapRepository.Delete(mapLinkedMap);

            await mapElementSynchronizationSubservice.PublishMapLinkedMapRemoveEvent(
                contract.MapId,
                (MapLinkedMapEventContract)contract.ToMapEventContract(),
                true,
                mapLinkedMap.Id,
                DateTime.UtcNow);   
        }
    }
}
