/*
 * Organogram area node in the sender tree, holding child senders and its area type.
 */
using Common.Enums.EntityEnums;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.Senders
{
    public class MessageOrganogramAreaSenderContract : MessageSenderContract
    {
        public override MessageSenderKindEnum Type => MessageSenderKindEnum.OrganogramArea;

        public IEnumerable<MessageSenderContract> Children { get; set; } = new List<MessageSenderContract>();

        public OrganogramAreaTypeEnum OrganogramAreaType { get; set; }

        /// <summary>
        /// Copies every field with MemberwiseClone, then swaps in the given children without
        /// copying them, so the sequence stays shared with the caller.
        /// </summary>
        public MessageOrganogramAreaSenderContract ShallowCopy(IEnumerable<MessageSenderContract> children)
        {
            var copy = (MessageOrganogramAreaSenderContract)MemberwiseClone();
            copy.Children = children;
            return copy;
        }
    }
}
