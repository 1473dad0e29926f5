/*
 * Describes one message for history display as a tree, holding display strings, numbering, status,
 * viewed flag and category, with further entries nested in Children next to the ParentMessageId
 * link.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.MessageHistory
{
    using Mission = DomainModel.Entitites.Mission;
    public class MessageInfoContract
    {
        public Guid Id { get; set; }
        
        public Guid? ParentMessageId { get; set; }

        public string Text { get; set; }

        public string MessageTypeName { get; set; }

        public string MessageSubTypeName { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime? DateReminder { get; set; }

        public string SenderName { get; set; }

        public string ReceiverName { get; set; }

        public string CcReceiverName { get; set; }

        /// <summary>
        /// This string is separate from the nullable DateReminder above, and nothing here keeps the
        /// two in step.
        /// </summary>
        public string RemainderDate { get; set; }

        public MessagePriorityEnum? Priority { get; set; }

        public string GlobalNumber { get; set; }

        public string LocalNumber { get; set; }

        public MessageStatusEnum Status { get; set; }

        public bool Viewed { get; set; }

        public EnumContract<MessageCategoryEnum> Category { get; set; }

        public List<MessageInfoContract> Children { get; set; }

        public bool IsInMission { get; set; }

        public string CreatorUserName { get; set; }

        public Mission Mission { get; set; }

        /// <summary>
        /// Attachments are domain entities, not contracts.
        /// </summary>
        public ICollection<MessageAttachment> Attachments { get; set; }
    }
}
