using System.Linq;

using Common.Enums.EntityEnums;
using Common.Logging;

using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.State;

namespace DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers
{
    class LmimsMapLinkedMapUpdateEventHandler : LmimsEventHandler<MapLinkedMapEventDto>
    {
        public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;

        public override MapEventType EventType => MapEventType.Update;

        public LmimsMapLinkedMapUpdateEventHandler(ILogger logger)
            : base(logger)
        {
        }

        protected override void HandleEvent(MapLinkedMapEventDto eventDto, MapStateDto mapState)
        {
            // The lookup uses LinkedMapId, like the add and remove handlers.
            // Single throws when there is no match or more than one.
            MapLinkedMapStateDto linkedMap = mapState.LinkedMaps.Single(e => e.Id == eventDto.LinkedMapId);
            linkedMap.JsonData = eventDto.JsonData;
        }

    }
}
