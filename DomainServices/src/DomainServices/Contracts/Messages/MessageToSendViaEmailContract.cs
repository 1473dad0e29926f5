/*
 * Carries what is needed to email one message to a single receiver address: text, type and job
 * type names, numbering, sender role and department, category, subject and attachments.
 */
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages
{
    public class MessageToSendViaEmailContract
    {
        public Guid Id { get; set; }

        public Guid? ParentMessageId { get; set; }

        public string Text { get; set; }

        public string MessageTypeName { get; set; }

        public string JobTypeName { get; set; }

        public string ReceiverAddress { get; set; }

        /// <summary>
        /// True when ReceiverAddress is a copy recipient; the single address field means each
        /// contract covers one recipient.
        /// </summary>
        public bool IsCcReceiver { get; set; }

        public MessagePriorityEnum? Priority { get; set; }

        public string SenderRoleName { get; set; }

        public string SenderDepartmentAbbreviation { get; set; }

        public MessageCategoryEnum Category { get; set; }

        public IEnumerable<MessageAttachmentToSendViaEmailContract> Attachments { get; set; }
        /// <summary>
        /// Optional reply id and subject travel alongside the message numbers.
        /// </summary>
        public string ExternalReplyId { get; set; }
        public string Subject { get; set; }
        public string GlobalNumber { get; set; }
        public string LocalNumber { get; set; }
        public Guid? CreatorDepartmentStationId { get; set; }
    }
}
