/*
 * Declares changing a task's priority flag and optional order, returning the task.
 */
using DomainModel.Entitites.Crm;

namespace DomainServices.Interfaces.Mission;

internal interface ICrmTaskOrderSubservice
{
    Task<CrmTask> UpdateTaskOrder(Guid crmTaskId, bool isHighPriority, int? order);
}
