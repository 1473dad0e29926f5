/*
 * Organogram area node in the receiver tree. It reports kind OrganogramArea and holds child
 * receivers, its area type, department and default transport way.
 */
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageOrganogramAreaReceiverContract : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.OrganogramArea;

        public IEnumerable<MessageReceiverContract> Children { get; set; } = new List<MessageReceiverContract>();

        public OrganogramAreaTypeEnum OrganogramAreaType { get; set; }
        public Guid? DepartmentId { get; set; }

        public MessageTransportWayEnum? DefaultTransportWay { get; set; }

        /// <summary>
        /// MemberwiseClone copies every field, then only Children is swapped for the given
        /// sequence. The copy shares every other reference with the original, and the sequence is
        /// stored as given, not copied.
        /// </summary>
        public MessageOrganogramAreaReceiverContract ShallowCopy(IEnumerable<MessageReceiverContract> children)
        {
            var copy = (MessageOrganogramAreaReceiverContract)MemberwiseClone();
            copy.Children = children;
            return copy;
        }
    }
}
