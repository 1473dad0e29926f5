/*
 * Declares the task workflow: adding and editing through contracts, loading add or edit forms,
 * listing active or completed tasks with timelines, setting the order, and sending reminders for
 * overdue tasks without arguments.
 */
using DomainServices.Contracts.Mission.Crm;

namespace DomainServices.Interfaces.Mission;

public interface ICrmTaskService
{
    Task<AddCrmTaskContractResult> AddTask(AddCrmTaskContract contract);

    Task<UpdateCrmTaskContractResult> UpdateTask(EditCrmTaskContract contract);

    Task<CrmTaskFormContract> GetAddForm(Guid missionId);

    Task<CrmTaskFormContract> GetEditForm(Guid crmTaskId);

    Task<IEnumerable<GetCrmTaskResultWithTimelineContract>> GetActiveTasks(GetCrmTasksContract contract);

    Task<IEnumerable<GetCrmTaskResultWithTimelineContract>> GetCompletedTasks(GetCrmTasksContract contract);

    Task SetTaskOrder(SetCrmTaskOrderContract contract);

    Task SendReminderToOverdueCRMTasks();
}
