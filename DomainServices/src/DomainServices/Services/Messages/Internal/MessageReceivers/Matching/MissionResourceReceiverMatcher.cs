/*
 * Classifies a receiver description as the mission-resource kind whenever a mission resource ID is
 * present, whatever the other fields hold.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    internal class MissionResourceReceiverMatcher : IMessageReceiverTypeMatcher
    {
        public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.MissionResource;

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

            // Other IDs set alongside it do not block a match, so for mixed input the matcher
            // order in the caller decides which kind wins.
            return receiverTypeMatchingDto.MissionResourceId != null;
        }
    }
}
