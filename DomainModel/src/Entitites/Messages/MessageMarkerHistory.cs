/*
 * Keeps a snapshot of a message's map marker: its position, rotation and links, plus text copies
 * of the sender, the receivers, the send date, the number and the type name. A required MessageId
 * ties each snapshot to its message.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageMarkerHistory")]
    public class MessageMarkerHistory : SitedEntity, IMapObjectEntity, IMapVisibleEntity, IGeoLocalizableEntity, IMapMarkerCustomizableEntity
    {
        // IMapObjectEntity
        public bool IsVisibleOnMap { get; set; }
        public string MapLinks { get; set; }
        /// <summary>
        /// Longitude, latitude and address have private setters, so outside this class they change
        /// only through SetMapPosition; visibility stays publicly settable.
        /// </summary>
        public double? MapLongitude { get; private set; }
        public double? MapLatitude { get; private set; }
        public string MapAddress { get; private set; }
        public double MarkerRotationAngle { get; set; }

        public string SenderName { get; set; }
        public string ReceiverNames { get; set; }
        public DateTime? DateSent { get; set; }
        public string MessageNumber { get; set; }
        public string MessageTypeName { get; set; }

        [JsonIgnore]
        public Guid MessageId { get; set; }

        [JsonIgnore]
        public Message Message { get; set; }

        /// <summary>
        /// Unpacks the GeoLocation into the four map fields at once and replaces a null argument
        /// with GeoLocation.Empty.
        /// </summary>
        public void SetMapPosition(GeoLocation geoLocation)
        {
            (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
        }
    }
}
