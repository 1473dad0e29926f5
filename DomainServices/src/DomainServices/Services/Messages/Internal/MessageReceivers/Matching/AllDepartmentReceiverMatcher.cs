/*
 * Classifies a receiver description as the all-departments kind when both a sender department and
 * a mission are set. No other field is checked, so a description that also carries other IDs can
 * match here as well as elsewhere.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    public class AllDepartmentReceiverMatcher : IMessageReceiverTypeMatcher
    {
        public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.AllDepartments;

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

            // Both IDs must be non-null; with only a mission set, the mission matcher accepts the
            // description instead.
            return receiverTypeMatchingDto.SenderDepartmentId != null && receiverTypeMatchingDto.MissionId != null;
        }
    }
}
