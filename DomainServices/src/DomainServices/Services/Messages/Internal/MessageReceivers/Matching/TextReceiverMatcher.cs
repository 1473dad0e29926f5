/*
 * Classifies a receiver description as the free-text kind when its text contains at least one
 * non-whitespace character.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    internal class TextReceiverMatcher : IMessageReceiverTypeMatcher
    {
        public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.Text;

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

            // Null, empty and whitespace-only text all fail here, so such a description must match
            // some other kind or none.
            return !string.IsNullOrWhiteSpace(receiverTypeMatchingDto.Text);
        }
    }
}
