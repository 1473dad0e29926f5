/*
 * Organogram area node for combined receiver and sender lists. It extends MessageReceiverContract
 * with resource children, area type, department station, parent id and email.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages.Receivers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Messages.ReceiversAndSenders
{
    public class MessageOrganogramAreaReceiverAndSenderContract : MessageReceiverContract
    {
        public IEnumerable<MessageResourceReceiverAndSenderContract> Children { get; set; } = new List<MessageResourceReceiverAndSenderContract>();

        public OrganogramAreaTypeEnum OrganogramAreaType { get; set; }
        public Guid? DepartmentStationId { get; set; }

        public Guid? ParentId { get; set; }

        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.OrganogramArea;

        public string Email { get; set; }

        /// <summary>
        /// Unlike the receiver-only ShallowCopy, this one materializes the children with ToList. A
        /// lazy sequence is therefore evaluated once here, and later changes to the caller's
        /// collection do not reach the copy.
        /// </summary>
        public MessageOrganogramAreaReceiverAndSenderContract ShallowCopy(IEnumerable<MessageResourceReceiverAndSenderContract> children)
        {
            var copy = (MessageOrganogramAreaReceiverAndSenderContract)MemberwiseClone();
            copy.Children = children.ToList();
            return copy;
        }
    }
}
