/*
 * Classifies a receiver description as the organogram-area kind whenever an organogram area ID is
 * present.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    internal class OrganogramAreaReceiverMatcher : IMessageReceiverTypeMatcher
    {
        public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.OrganogramArea;

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

            // No other field is checked, so a description that also carries other IDs can match
            // here and elsewhere; the first matcher tried wins.
            return receiverTypeMatchingDto.OrganogramAreaId.HasValue;
        }
    }
}
