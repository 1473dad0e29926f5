/*
 * Query for one user's CRM roles, optionally limited to a mission.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class CrmGetUserRoleListContract
{
    public Guid? MissionId { get; set; }
    public Guid UserId { get; set; }
}
