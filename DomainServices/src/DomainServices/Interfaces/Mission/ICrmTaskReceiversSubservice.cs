/*
 * Declares updating a task's receivers from an edit contract and counting tasks per role,
 * optionally within one mission.
 */
using DomainModel.Entitites.Crm;
using DomainServices.Contracts.Mission.Crm;

namespace DomainServices.Interfaces.Mission;

internal interface ICrmTaskReceiversSubservice
{
    Task<UpdateCrmTaskReceiversResultContract> UpdateCrmTaskReceivers(CrmTask crmTask, EditCrmTaskContract contract);

    Task<IEnumerable<CrmTasksCount>> GetRolesTasksCounts(IEnumerable<Guid> roleIds, Guid? missionId);
}
