/*
 * Declares two receiver checks for a mission: one over the complete receiver collection and one
 * over only the new receivers.
 */
using DomainServices.Contracts.Mission.Crm;

namespace DomainServices.Interfaces.Mission;

internal interface ICrmTaskReceiverValidationSubservice
{
    Task ValidateCompleteReceiversCollection(Guid missionId, IEnumerable<AddCrmTaskReceiverContract> receivers);

    Task ValidateOnlyNewReceiversCollection(Guid missionId, IEnumerable<AddCrmTaskReceiverContract> receivers);
}
