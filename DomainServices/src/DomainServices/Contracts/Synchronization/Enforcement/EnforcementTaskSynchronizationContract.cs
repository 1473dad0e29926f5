/*
 * Pairs an add-enforcement-task payload with the organogram area it belongs to, for
 * synchronization.
 */
using MediatR;
using DomainServices.Contracts.Mission.Enforcement;

namespace DomainServices.Contracts.Synchronization.Enforcement;

public class EnforcementTaskSynchronizationContract
{
    public Guid OrganogramAreaId { get; set; }

    public AddEnforcementTaskContract AddEnforcementTaskContract { get; set; }

    public EnforcementTaskSynchronizationContract(Guid organogramAreaId, AddEnforcementTaskContract addEnforcementTaskContract)
    {
        OrganogramAreaId = organogramAreaId;
        AddEnforcementTaskContract = addEnforcementTaskContract;
    }
}
