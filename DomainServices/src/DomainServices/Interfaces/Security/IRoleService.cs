/*
 * Declares listing roles, reading the user's roles inside a given mission or outside any mission,
 * and changing active roles, which returns a result contract.
 */
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Roles;
using DomainServices.Contracts.Roles.GetRolesInMission;
using MiviZo.Infrastructure.UserSession.Contracts;

namespace DomainServices.Interfaces.Security;

public interface IRoleService
{
    Task<RolesResponseContract> GetRoles();
    Task<GetUserRolesInMissionContract> GetUserRolesInMission(Guid missionId);
    Task<List<GetMissionRoleListContract>> GetUserRolesWithoutMission();
    Task<SetActiveRolesResultContract> ChangeActiveRoles(ChangeActiveRolesContract contract);
}
