/*
 * Declares permission checks of resource service types against resource management rights, plus a
 * list of permissions per service type.
 */
using Common.Enums;
using static Common.Roles.RoleRights;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security;
using Common.Enums.EntityEnums;
using Common.Roles;

namespace DomainServices.Interfaces.Resources;

public interface IResourcePermissionService
{
    Task<List<ResourceServiceTypePermissionsContract>> GetResourceServiceTypePermissions(GetResourceListSearchContract? getResourceListSearchContract = null);

    /// <summary>
    /// The two CheckPermissions overloads take the rights as params and return only a Task.
    /// CheckPermission below instead returns a bool for one service type and one right.
    /// </summary>
    Task CheckPermissions(ResourceServicesEnum resourceServicesEnum, params EResourceManagementRights[] resourceManagementRights);
    Task CheckPermissions(IEnumerable<ResourceServicesEnum> resourceServiceTypes, params EResourceManagementRights[] resourceManagementRights);

    Task<bool> CheckPermission(ResourceServicesEnum resourceServiceType, EResourceManagementRights resourceManagementRights);
}
