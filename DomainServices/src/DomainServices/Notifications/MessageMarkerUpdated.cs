/*
 * MediatR notification that pairs a message marker's map position and rotation with the message's
 * sender, receivers, send time, number, type, subtype, category and text. Mission id and send time
 * are nullable.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.JsonExt;
using MediatR;
using Newtonsoft.Json;

namespace DomainServices.Notifications;

public class MessageMarkerUpdated : INotification
    {
        public Guid MessageId { get; set; }
        public Guid? MissionId { get; set; }

        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }
        
        public string SenderName { get; set; }
        public IEnumerable<string> ReceiverNames { get; set; }
        public DateTime? DateSent { get; set; }
        public string MessageNumber { get; set; }
        public string MessageTypeName { get; set; }
        public string MessageSubTypeName { get; set; }
        /// <summary>
        /// The category is wrapped in EnumContract rather than carried as the bare enum value.
        /// </summary>
        public EnumContract<MessageCategoryEnum> MessageCategory { get; set; }
        public string Message { get; set; }
        public Guid SiteId { get; set; }

        /// <summary>
        /// Links is serialized through JsonStringForceConverter rather than default string
        /// handling.
        /// </summary>
        [JsonConverter(typeof(JsonStringForceConverter))]
        public string Links { get; set; }
    }
