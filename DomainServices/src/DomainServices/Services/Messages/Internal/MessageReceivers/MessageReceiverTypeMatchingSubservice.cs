/*
 * Picks the receiver kind for a description by asking each injected matcher in turn and returning
 * the kind of the first one that accepts it. Because matchers can overlap, the enumeration order
 * of the injected sequence decides the result. A description that no matcher accepts raises an
 * exception instead of falling back to a default kind.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers
{
    internal class MessageReceiverTypeMatchingSubservice : IMessageReceiverTypeMatchingSubservice
    {
        private readonly IEnumerable<IMessageReceiverTypeMatcher> messageReceiverTypeMatchers;

        public MessageReceiverTypeMatchingSubservice(
            IEnumerable<IMessageReceiverTypeMatcher> messageReceiverTypeMatchers
        )
        {
            this.messageReceiverTypeMatchers = messageReceiverTypeMatchers;
        }

        public MessageReceiverKindEnum GetMatchingReceiverType(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

            // FirstOrDefault stops at the first match, so later matchers are not evaluated. A
            // matcher that throws aborts the whole lookup.
            var matchingReceiverTypeMatcher = this.messageReceiverTypeMatchers.FirstOrDefault(s => s.DoesMatch(receiverTypeMatchingDto));
            if (matchingReceiverTypeMatcher == null)
            {
                throw new NotSupportedException("Unable to get the actual message receivers - no matching receiver creation strategy found.");
            }

            return matchingReceiverTypeMatcher.ReceiverType;
        }
    }
}
