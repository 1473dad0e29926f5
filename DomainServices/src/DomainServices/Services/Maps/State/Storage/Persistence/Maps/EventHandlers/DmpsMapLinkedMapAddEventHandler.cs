/*
 * Turns an add event for a link between a map and a linked map into a new stored MapLinkedMap row,
 * then republishes the event through the synchronization subservice. HandleEvent builds the entity
 * from the DTO, fills in a missing id or missing dates, and hands it to the repository before
 * publishing. The publish call passes the id and creation date taken from the entity, so listeners
 * receive the same values that were stored.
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
    internal class DmpsMapLinkedMapAddEventHandler : DmpsEventHandler<MapLinkedMapEventDto>
    {
        private readonly IRepository<MapLinkedMap> mapLinkedMapRepository;
        private readonly IMapElementSynchronizationSubservice mapElementSynchronizationSubservice;


        public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;

        public override MapEventType EventType => MapEventType.Add;


        public DmpsMapLinkedMapAddEventHandler(ILogger logger, IRepository<MapLinkedMap> mapLinkedMapRepository, IMapElementSynchronizationSubservice mapElementSynchronizationSubservice) : base(logger)
        {
            this.mapLinkedMapRepository = mapLinkedMapRepository;
            this.mapElementSynchronizationSubservice = mapElementSynchronizationSubservice;
        }

        protected override async Task HandleEvent(MapLinkedMapEventDto contract)
        {
            // Read once, so when the event carries neither date, DateCreated and DateModified get
            // the same instant rather than two clock readings a few ticks apart.
            var now = DateTime.UtcNow;
            var linkedMap = new MapLinkedMap
            {
                Id = contract.Id ?? Guid.NewGuid(),
                MapId = contract.MapId,
                ElementsMapId = contract.LinkedMapId,
                DateModified = contract.DateModified ?? now,
                DateCreated = contract.DateCreated ?? now,
                JsonData = contract.JsonData
            };

            mapLinkedMapRepository.Add(linkedMap);

            // The cast throws InvalidCastException if ToMapEventContract returns a contract of
            // another type for this DTO.
            await mapElementSynchronizationSubservice.PublishMapLinkedMapAddEvent(
                contract.MapId,
                (MapLinkedMapEventContract)contract.ToMapEventContract(),
                true,
                linkedMap.Id,
                linkedMap.DateCreated);
        }
    }
}
