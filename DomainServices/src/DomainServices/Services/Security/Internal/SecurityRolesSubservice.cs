using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.Internal;

/// <summary>
/// Works out which of a user's roles apply on the user's site for an optional department and
/// resource.
/// </summary>
public class SecurityRolesSubservice : ISecurityRolesSubservice
{
    private readonly ISecurityEntitiesRepository<Role> rolesRepository;

    public SecurityRolesSubservice(ISecurityEntitiesRepository<Role> rolesRepository)
    {
        this.rolesRepository = rolesRepository;
    }

    /// <summary>Gets a subset of user's roles that are valid for requested department and/or resource.</summary>
    /// <param name="user">The user.</param>
    /// <param name="departmentStationId">The department station identifier (when available).</param>
    /// <param name="resourceId">The resource identifier (when available).</param>
    /// <returns>The task that represents asynchronous operation. The task contains list of valid roles.</returns>
    /// <exception cref="ArgumentNullException">When user is null</exception>
    /// <exception cref="ArgumentException">When user.UserRoles is null</exception>
    public async Task<List<Guid>> GetAvailableRolesForUser(User user, Guid? departmentStationId, Guid? resourceId)
    {
        if (user == null)
        {
            throw new ArgumentNullException(nameof(user));
        }

        // UserRoles must be loaded on the entity, but UserResourceRoles is used below without that
        // check, so callers must load both.
        if (user.UserRoles == null)
        {
            throw new ArgumentException("To get valid roles configuration for user, entity should include UserRoles table");
        }

        // "Security department role" is in a special position. The idea is that long time ago, the data were associated with user. Now it's associated with department.
        // The trick is, admins should be allowed to (de)activate users cross department, so they need to have everything.
        if (user.TypeOfUser == TypeOfUserEnum.SecurityDepartment)
        {
            // For this user type, every active role on the site is returned, filtered only by
            // department, whatever roles the user holds.
            return await rolesRepository.GetAll()
                                        .Include(n => n.RoleDepartmentStations)
                                        .Where(d => d.SiteId == user.SiteId && !d.Deactivated &&
                                                    (departmentStationId == null ||
                                                     d.RoleDepartmentStations.Any(s => s.DepartmentStationId == departmentStationId)))
                                        .Select(d => d.Id)
                                        .ToListAsync();
        }

        var userResourceRoles = user.UserResourceRoles
                                    .Select(r => r.RoleId);

        // Resource roles are let through even when not linked to the requested department, so
        // resource grants still count under a department filter.
        var potentialRoles = await rolesRepository.GetAll()
                                                  .Include(n => n.RoleDepartmentStations)
                                                  .Where(d => d.SiteId == user.SiteId && !d.Deactivated &&
                                                              (departmentStationId == null ||
                                                               d.RoleDepartmentStations.Any(s => s.DepartmentStationId == departmentStationId) ||
                                                               userResourceRoles.Contains(d.Id)))
                                                  .Select(d => d.Id)
                                                  .ToListAsync();

        var validRoles = new List<Guid>();

        // When a resource is given, only resource roles are checked; otherwise only the non-null
        // role ids from UserRoles.
        var userRoles = resourceId != null
                            ? userResourceRoles
                            : user.UserRoles.Where(r => r.RoleId != null).Select(r => r.RoleId.Value);

        // Keeps the user's own ordering and any duplicate ids; potentialRoles is a list, so each
        // check is a linear scan.
        foreach (var userRoleId in userRoles)
        {
            if (potentialRoles.Contains(userRoleId))
            {
                validRoles.Add(userRoleId);
            }
        }

        return validRoles;
    }
}
