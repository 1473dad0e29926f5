/*
 * MediatR notification announcing that an element on a map changed, with the acting client, the
 * event type and the raw JSON payload.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using MediatR;

namespace DomainServices.Notifications
{
    public class MapElementChanged : INotification
    {
        public Guid MapId { get; set; }
        public Guid ClientId { get; set; }
        public MapEventType EventType { get; }
        public string JsonData { get; }

        /// <summary>
        /// EventType and JsonData are get-only, so an instance created here keeps their defaults.
        /// Only the internal DTO constructor fills them.
        /// </summary>
        public MapElementChanged()
        {
        }

        internal MapElementChanged(MapElementEventDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            MapId = dto.MapId;
            ClientId = dto.ClientId;
            EventType = dto.EventType;
            JsonData = dto.JsonData;
        }
    }
}
