/*
 * Declares one asynchronous call that clears a department's usage within a mission. departmentId
 * may be null.
 */
namespace DomainServices.Interfaces.Mission.Organogram;

public interface IOrganogramDepartmentService
{
    Task ClearDepartmentUsage(Guid? departmentId, Guid missionId);
}
