/*
 * Re-addresses a map element change to a map that links to the changed one. The source event's map
 * becomes LinkedMapId and the linking map becomes MapId, while client, event type and JSON payload
 * are copied unchanged. The class does not implement INotification itself.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;

namespace DomainServices.Notifications
{
    public class LinkedMapElementChanged
    {
        public Guid LinkedMapId { get; set; }
        public Guid MapId { get; set; }
        public Guid ClientId { get; set; }
        public MapEventType EventType { get; }
        public string JsonData { get; }


        public LinkedMapElementChanged(Guid linkingMapId, MapElementChanged mapElementChangedEvent)
        {
            if (mapElementChangedEvent == null)
            {
                throw new ArgumentNullException(nameof(mapElementChangedEvent));
            }
            // An empty linking map id is rejected, because it would become MapId.
            if (linkingMapId == Guid.Empty)
            {
                throw new ArgumentException(nameof(linkingMapId));
            }

            LinkedMapId = mapElementChangedEvent.MapId;
            MapId = linkingMapId;
            ClientId = mapElementChangedEvent.ClientId;
            EventType = mapElementChangedEvent.EventType;
            JsonData = mapElementChangedEvent.JsonData;
        }
    }
}
