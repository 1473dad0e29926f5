/*
 * Carries a mission message: when and what was sent, sender and receiver (by name or by role,
 * station, resource or area id), priority, status and category, the parent message, flags, map
 * position and favourite role ids. Validation comes from DataAnnotations attributes, plus
 * EnumValidator on the enum fields.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Message
{
    public class MessageRestApiContract : MissionComponentRestApiContract
    {
        /// <summary>
        /// Required cannot fail for a non-nullable DateTime; if a client sends none, Date keeps its
        /// default of DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime Date { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only text.
        /// </summary>
        [Required]
        public string Text { get; set; }
        public string SenderName { get; set; }
        public Guid? SenderRoleId { get; set; }
        public Guid? SenderMissionResourceId { get; set; }
        public Guid? SenderDepartmentStationId { get; set; }
        public string ReceiverName { get; set; }
        public Guid? ReceiverRoleId { get; set; }
        public Guid? ReceiverDepartmentStationId { get; set; }
        public Guid? ReceiverMissionResourceId { get; set; }
        public Guid? ReceiverOrganogramAreaId { get; set; }
        [EnumValidator]
        public MessagePriorityEnum? Priority { get; set; }
        public Guid? ParentMessageId { get; set; }
        public Guid? MessageTypeId { get; set; }
        public string MessageTypeName { get; set; }
        public string MessageNumber { get; set; }
        [EnumValidator, Required]
        public RestApiMessageStatusEnum MessageStatus { get; set; }
        [EnumValidator]
        public RestApiMessageCategoryEnum? MessageCategory { get; set; }
        public bool IsPressRelease { get; set; }
        public bool IsSituationReport { get; set; }
        public bool IsNewsMessage { get; set; }
        public int AttachmentsCount { get; set; }
        public Guid? MessageGroupKey { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public Guid[] FavouriteForRoleIds { get; set; }
    }
}
