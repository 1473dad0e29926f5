/*
 * Applies a linked-map remove event by deleting the entry whose id matches the event's linked map
 * id.
 */
using System;
using System.Linq;

using Common.Enums.EntityEnums;
using Common.Logging;

using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    class LmimsMapLinkedMapRemoveEventHandler : LmimsEventHandler<MapLinkedMapEventDto>
    {
        public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;

        public override MapEventType EventType => MapEventType.Remove;

        public LmimsMapLinkedMapRemoveEventHandler(ILogger logger)
            : base(logger)
        {
        }

        protected override void HandleEvent(MapLinkedMapEventDto eventDto, MapStateDto mapState)
        {
            // Single throws if no entry or more than one entry has this id, so a missing or
            // duplicated id raises an exception rather than being skipped.
            MapLinkedMapStateDto linkedMap = mapState.LinkedMaps.Single(e => e.Id == eventDto.LinkedMapId);
            mapState.LinkedMaps.Remove(linkedMap);
        }
    }
}
