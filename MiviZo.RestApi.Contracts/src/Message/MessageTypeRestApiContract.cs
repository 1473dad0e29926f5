/*
 * Defines a message type: a required name, optional priority, direction, transport way, status and
 * accuracy, a color, two flags, and the receiving roles, each flagged as CC or not.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Message
{
    /// <summary>
    /// Pairs a role id with a CC flag; unlike the type itself, it has no base contract and no
    /// validation attributes.
    /// </summary>
    public class MessageTypeReceiverContract
    {
        public bool IsCc { get; set; }
        public Guid RoleId { get; set; }
    }

    public class MessageTypeRestApiContract : BaseRestApiContract
    {
        [Required]
        public string Name { get; set; }
        [EnumValidator]
        public MessagePriorityEnum? Priority { get; set; }
        [EnumValidator]
        public MessageDirectionEnum? Direction { get; set; }
        [EnumValidator]
        public MessageTransportWayEnum? TransportWay { get; set; }
        [EnumValidator]
        public MessageStatusEnum? Status { get; set; }
        [EnumValidator]
        public MessageAccuracyEnum? Accuracy { get; set; }
        [EnumValidator]
        public BasicColorEnum Color { get; set; }
        public bool IsDefaultForDiary { get; set; }
        public bool IsNote { get; set; }
        public IList<MessageTypeReceiverContract> Receivers { get; set; }
    }
}
