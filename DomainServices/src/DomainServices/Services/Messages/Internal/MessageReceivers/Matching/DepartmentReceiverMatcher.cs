/*
 * Classifies a receiver description as the single-department kind: a department must be set, while
 * role and mission must both be absent.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    internal class DepartmentReceiverMatcher : IMessageReceiverTypeMatcher
    {
        public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.Department;

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

            // A department together with a role belongs to the role kind, and any mission excludes
            // this kind, so only a bare department ID is accepted here. The sender department
            // field is not checked.
            var matchingCriteriaMet = receiverTypeMatchingDto.DepartmentId.HasValue 
                                      && !receiverTypeMatchingDto.RoleId.HasValue 
                                      && !receiverTypeMatchingDto.MissionId.HasValue;
            return matchingCriteriaMet;
        }
    }
}
