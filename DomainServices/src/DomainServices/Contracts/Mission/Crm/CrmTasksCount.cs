/*
 * Open and in-progress task counts for one role in one mission.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class CrmTasksCount
{
    public int OpenTasksCount { get; set; }
    public int InProgressTasksCount { get; set; }
    public Guid RoleId { get; set; }
    public Guid MissionId { get; set; }
}
