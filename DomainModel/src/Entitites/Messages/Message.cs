/*
 * Stores one message in the Message table: its status, classification, text, dates and map
 * position, and links to sender, receiver, mission, type, sub type, parent message, CRM task and
 * creator. Most foreign keys and navigations carry JsonIgnore, so Newtonsoft serialization leaves
 * them out of the JSON and only the plain values are written. Map data is set either through the
 * public setters or in one step through SetMapPosition, which unpacks a GeoLocation into four
 * properties. GetNamesOfUnmodifiableProperties names LocalNumber and GlobalNumber for the
 * IEntityWithUnmodifiableProperties contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.Crm;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("Message")]
    public class Message : SitedEntity, IMapObjectEntity, IGeoLocalizableEntity, IMapVisibleEntity, IMapMarkerCustomizableEntity, IMissionPartEntity, IEntityWithUnmodifiableProperties, IExternalIdEntity
    {
        public MessageStatusEnum Status { get; set; }
        public MessagePriorityEnum? Priority { get; set; }
        public MessageCategoryEnum Category { get; set; }
        public MessageDirectionEnum? Direction { get; set; }
        public MessageTransportWayEnum TransportWay { get; set; }
        public MessageAccuracyEnum Accuracy { get; set; }
        public string Text { get; set; }
        public MessageViewStatusEnum ViewStatus { get; set; }
        public DateTime? DateSent { get; set; }
        public DateTime? DateReminder { get; set; }
        public DateTime? DateCompleted { get; set; }
        public MessageViewStatusEnum ReminderViewStatus { get; set; }

        // IMapObjectEntity
        public bool IsVisibleOnMap { get; set; }
        /// <summary>
        /// Longitude and latitude are nullable, so a message can exist with no position;
        /// SetMapPosition sets them together with the address and the visibility flag.
        /// </summary>
        public string MapLinks { get; set; }
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }

        [JsonIgnore, JsonForce]
        public string LocalNumber { get; set; }
        public string GlobalNumber { get; set; }
        public bool IsPressRelease { get; set; }
        public bool IsSituationReport { get; set; }
        public bool IsNewsMessage { get; set; }
        public Guid MessageGroupKey { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? SenderId { get; set; }

        [JsonIgnore, JsonForce]
        public MessageSender Sender { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? ReceiverId { get; set; }
        
        [JsonIgnore, JsonForce]
        public MessageReceiver Receiver { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? MissionId { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? RelatedMissionId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone, TakeoverIgnoreClone]
        public Mission Mission { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? MessageTypeId { get; set; }

        [JsonIgnore]
        public MessageType MessageType { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? MessageSubTypeId { get; set; }

        [JsonIgnore]
        public MessageSubType MessageSubType { get; set; }

        /// <summary>
        /// ParentMessageId points at another Message row, so messages can form parent and child
        /// chains; null means the message has no parent.
        /// </summary>
        [JsonIgnore, JsonForce]
        public Guid? ParentMessageId { get; set; }

        [JsonIgnore]
        public Message ParentMessage { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? CrmTaskId { get; set; }

        [JsonIgnore, JsonForce]
        public CrmTask CrmTask { get; set; }

        /// <summary>
        /// StringLength caps the external id at 250 characters.
        /// </summary>
        [StringLength(250)]
        public string ExternalId { get; set; }
        public DateTime? ExternalDateModified { get; set; }

        [JsonIgnore]
        public ICollection<MessageHistory> MessageHistory { get; set; }

        [JsonIgnore]
        public ICollection<MessageMarkerHistory> MessageMarkerHistory { get; set; }

        [JsonIgnore]
        public ICollection<MessageAttachment> Attachments { get; set; }

        [JsonIgnore, JsonForce]
        public ICollection<MessageFavouriteForRole> FavouriteForRoles { get; set; }

        public MessageCreatedByEnum? CreatedBy { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? CreatorRoleId { get; set; }

        [JsonIgnore]
        public Role CreatorRole { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? CreatorUserId { get; set; }

        [JsonIgnore]
        public User CreatorUser { get; set; }

        [JsonIgnore]
        public Guid? CreatorDepartmentStationId { get; set; }

        [JsonIgnore]
        public DepartmentStation CreatorDepartmentStation { get; set; }
        /// <summary>
        /// NotMapped keeps this switch out of the database, so it exists only on the loaded
        /// instance and is not saved with the message.
        /// </summary>
        [NotMapped]
        public bool TemporarilyAllowModificationOfUnmodifiableProperties { get; set; }

        /// <summary>
        /// A single tuple assignment deconstructs the GeoLocation into longitude, latitude, address
        /// and visibility. A null argument falls back to GeoLocation.Empty instead of throwing, so
        /// passing null overwrites all four from that value.
        /// </summary>
        public void SetMapPosition(GeoLocation geoLocation)
        {
            (MapLongitude, MapLatitude, MapAddress, IsVisibleOnMap) = geoLocation ?? GeoLocation.Empty;
        }
        /// <summary>
        /// Builds a new two-element array on each call and names both properties through nameof, so
        /// a rename of either property is reflected here.
        /// </summary>
        public IEnumerable<string> GetNamesOfUnmodifiableProperties() => new string[2] { nameof(LocalNumber), nameof(GlobalNumber) };
    }
}
