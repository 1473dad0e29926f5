/*
 * Holds a message planned for a mission, with its timing, status, priority, direction, transport
 * way, accuracy, text and optional map placement. Two sender references, original and current,
 * both point to PlannedMessageSender rows. Receivers and attachments hang off the message as child
 * rows. Map coordinates and address can change only through SetMapPosition. The foreign keys and
 * navigation properties marked below are left out of Newtonsoft JSON output.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using Common;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.Messages
{
    /// <summary>
    /// Message that is informationally linked to the mission.
    /// </summary>
    [Table("PlannedMessage")]
    public class PlannedMessage : SitedEntity, IDeletableEntity, IEntity
    {
        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        public DateTime DatePlanned { get; set; }
        public MessageStatusEnum Status { get; set; }
        public MessagePriorityEnum Priority { get; set; }
        public MessageDirectionEnum Direction { get; set; }
        public MessageTransportWayEnum TransportWay { get; set; }

        /// <summary>
        /// Accuracy of planned message, which is over course of event for planned message corrected by user.
        /// </summary>
        public MessageAccuracyEnum Accuracy { get; set; }

        public string Text { get; set; }
        /// <summary>
        /// Optional reminder time; null means no reminder is set.
        /// </summary>
        public DateTime? DateReminder { get; set; }
        public bool IsVisibleOnMap { get; set; }
        /// <summary>
        /// Private setters keep longitude, latitude and address from being changed one at a time;
        /// SetMapPosition writes them together.
        /// </summary>
        public double? MapLongitude { get; private set; }
        public double? MapLatitude { get; private set; }
        public string MapAddress { get; private set; }
        public double MarkerRotationAngle { get; set; }

        /// <summary>
        /// Sender id. Identifies, who created/sent message.
        /// </summary>
        public Guid OriginalSenderId { get; set; }

        /// <summary>
        /// Hidden from JSON; only OriginalSenderId is serialized for the original sender.
        /// </summary>
        [JsonIgnore]
        public PlannedMessageSender OriginalSender { get; set; }

        /// <summary>
        /// Current sender id. Can be modified e.g., when message is redirected.
        /// </summary>
        public Guid CurrentSenderId { get; set; }

        /// <summary>
        /// May point to the same sender row as OriginalSender or to a different one, so updating
        /// one does not update the other.
        /// </summary>
        [JsonIgnore]
        public PlannedMessageSender CurrentSender { get; set; }

        [JsonIgnore]
        public Guid MissionId { get; set; }

        [JsonIgnore]
        public Mission Mission { get; set; }

        [JsonIgnore]
        public Guid MessageTypeId { get; set; }

        [JsonIgnore]
        public MessageType MessageType { get; set; }

        [JsonIgnore]
        public Guid? MessageSubTypeId { get; set; }

        [JsonIgnore]
        public MessageSubType MessageSubType { get; set; }

        [JsonIgnore]
        public ICollection<PlannedMessageAttachment> Attachments { get; set; }

        [JsonIgnore]
        public ICollection<PlannedMessageReceiver> Receivers { get; set; }

        /// <summary>
        /// A null geoLocation falls back to GeoLocation.Empty, so all four map fields are always
        /// overwritten and none keeps an earlier position. The deconstruction order is longitude,
        /// latitude, address, visibility, and the assignments below depend on it. IsVisibleOnMap
        /// also has a public setter, so later code can overwrite the visibility set here.
        /// </summary>
        public void SetMapPosition(GeoLocation geoLocation)
        {
            (var mapLongitude, var mapLatitude, var mapAddress, var isVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
            MapLongitude = mapLongitude;
            MapLatitude = mapLatitude;
            MapAddress = mapAddress;
            IsVisibleOnMap = isVisibleOnMap;
        }
    }
}
