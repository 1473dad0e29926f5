/*
 * Declares reading permissions for mission and non-mission modules, and synchronously building
 * simulation module permissions from a passed user session and module flag.
 */
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Security.Permissions;

namespace DomainServices.Interfaces.Security;

public interface IUserPermissionService
{
    Task<MissionModulesPermissionsResultContract> GetMissionModulePermissions();
    Task<NonMissionModulesPermissionsResultContract> GetGeneralModulesPermission();
    SimulationModulePermissionsBaseContract GetSimulationModulePermissionsBaseContract(UserSessionContract userSession, bool isInMissionModule);
}
