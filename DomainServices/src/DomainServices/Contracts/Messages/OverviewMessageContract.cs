/*
 * Flat row for a message overview list. Each enum field pairs a JsonIgnore enum property with a
 * serialized EnumContract wrapper that backs it. Group details are stored as a JSON string and
 * exposed as an object. NotMapped marks the properties that Entity Framework leaves out of
 * database mapping. JsonIgnore keeps a property out of Json.NET output.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainServices.Contracts.Messages
{
    public class OverviewMessageContract
    {
        public Guid Id { get; set; }
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Priority and Status are plain ints here, not the enum types used by other message
        /// contracts.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// A plain enum view over TransportWayContract: reading returns the wrapper's Value, and
        /// writing replaces the wrapper with a new one. JSON shows only the wrapper, named
        /// transportWay.
        /// </summary>
        [JsonIgnore]
        public MessageTransportWayEnum TransportWay
        {
            // If TransportWayContract has been set to null, this read throws
            // NullReferenceException.
            get => TransportWayContract.Value;
            set => TransportWayContract = new EnumContract<MessageTransportWayEnum>(value);
        }

        /// <summary>
        /// Defaults to a Fax wrapper, so a row that never sets TransportWay reports Fax.
        /// </summary>
        [NotMapped]
        [JsonProperty("transportWay")]
        public EnumContract<MessageTransportWayEnum> TransportWayContract { get; set; } = new EnumContract<MessageTransportWayEnum>(MessageTransportWayEnum.Fax);

        public DateTime? DateSent { get; set; }
        public string Text { get; set; }

        public string MessageTypeName { get; set; }

        public string MessageSubTypeName { get; set; }

        public string SenderName { get; set; }

        public Guid? SenderDepartmentStationId { get; set; }

        public string MapAddress { get; set; }

        public double? MapLatitude { get; set; }

        public double? MapLongitude { get; set; }

        public string LocalNumberForMessageWithAddress { get; set; }

        public string GlobalNumberForMessageWithAddress { get; set; }

        public int Status { get; set; }

        public bool IsFavourite { get; set; }

        public bool IsNewsMessage { get; set; }
        public bool IsPressRelease { get; set; }
        public bool IsSituationReport { get; set; }

        public bool CanUpdatePressReleaseFlag { get; set; }
        public bool CanUpdateSituationReportFlag { get; set; }
        public bool CanUpdateNewsMessageFlag { get; set; }

        /// <summary>
        /// Same pattern as TransportWay: the enum reads and writes through CategoryContract, which
        /// is serialized as category.
        /// </summary>
        [JsonIgnore]
        public MessageCategoryEnum Category
        {
            get => CategoryContract.Value;
            set => CategoryContract = new EnumContract<MessageCategoryEnum>(value);
        }

        /// <summary>
        /// Defaults to Message, so an unset category reports Message.
        /// </summary>
        [NotMapped]
        [JsonProperty("category")]
        public EnumContract<MessageCategoryEnum> CategoryContract { get; set; } = new EnumContract<MessageCategoryEnum>(MessageCategoryEnum.Message);

        public Guid? MessageSubTypeId { get; set; }

        public bool IsViewed { get; set; }

        public bool HasAttachments { get; set; }

        [NotMapped]
        public ICollection<MessageAttachment> Attachments { get; set; }

        public bool IsInMission { get; set; }

        /// <summary>
        /// The getter serializes GroupDetails with Json.NET on every read. The setter parses the
        /// string back, but a null or empty string yields a fresh empty details object instead of
        /// null. For example, setting "" leaves GroupDetails with all six arrays null.
        /// </summary>
        [JsonIgnore]
        public string GroupDetailsJson
        {
            get => JsonConvert.SerializeObject(GroupDetails);
            set => GroupDetails = string.IsNullOrEmpty(value) ?
                new OverviewMessageGroupDetailsContract() :
                JsonConvert.DeserializeObject<OverviewMessageGroupDetailsContract>(value);
        }

        /// <summary>
        /// Starts as an empty object, so GroupDetailsJson reads as a JSON object with null arrays
        /// rather than as null.
        /// </summary>
        [NotMapped]
        public OverviewMessageGroupDetailsContract GroupDetails { get; set; } = new OverviewMessageGroupDetailsContract();

        public Guid? MissionId { get; set; }

        public int? MissionYearId { get; set; }

        public DateTime? MissionStartDate { get; set; }

        public bool isParentMission { get; set; }

        public bool HasChildMessages { get; set; }

        /// <summary>
        /// Starts as an empty list and is not mapped, so it is filled separately from the row's
        /// mapped columns.
        /// </summary>
        [NotMapped]
        public List<RelatedMessageContract> RelatedMessage { get; set; } = new List<RelatedMessageContract>();

        public string DispatchNumber { get; set; }

        /// <summary>
        /// The explicit false matches the bool default and changes nothing.
        /// </summary>
        public bool IsSameAddressForAllMessagesInGroup { get; set; } = false;
    } 
}
