/*
 * Classifies a receiver description as the mission kind when a mission is set without a sender
 * department.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    internal class MissionReceiversMatcher : IMessageReceiverTypeMatcher
    {
        public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.Mission;

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            ArgumentNullException.ThrowIfNull(receiverTypeMatchingDto);

            // For a set MissionId this is the exact complement of the all-departments rule, so at
            // most one of those two matchers accepts a given description.
            var matchingCriteriaMet = receiverTypeMatchingDto.MissionId.HasValue
                                      && !receiverTypeMatchingDto.SenderDepartmentId.HasValue;
            return matchingCriteriaMet;
        }
    }
}
