/*
 * Describes a message type with its display color, optional preset values for priority, direction,
 * transport way, status and accuracy, its main and copy receivers, its sender, and its subtypes in
 * Children.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.Senders;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages
{
    public class MessageTypeContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public BasicColorEnumContract Color { get; set; }

        /// <summary>
        /// Each preset is nullable, so a type can leave any of these fields without a value.
        /// </summary>
        public MessagePriorityEnum? Priority { get; set; }

        public MessageDirectionEnum? Direction { get; set; }

        public MessageTransportWayEnum? TransportWay { get; set; }

        public MessageStatusEnum? Status { get; set; }

        public MessageAccuracyEnum? Accuracy { get; set; }

        public IList<MessageRoleReceiverContract> Receivers { get; set; }

        public IList<MessageRoleReceiverContract> CcReceivers { get; set; }

        public IList<MessageSubTypeContract> Children { get; set; }

        /// <summary>
        /// Flags for whether the type is a note, is the diary default, and in which of the diary
        /// and normal modes it is shown.
        /// </summary>
        public bool IsNote { get; set; }
        public bool IsDefaultForDiary { get; set; }

        public bool VisibleInDiaryMode { get; set; }

        public bool VisibleInNormalMode { get; set; }

        public MessageRoleSenderContract Sender { get; set; }
    }
}
