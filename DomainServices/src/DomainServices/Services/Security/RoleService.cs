/*
 * Reads role data for the current user and hands role changes to the user session manager. It
 * covers three lists: the catalog of active roles, the roles the user holds in an opened mission
 * with their readiness taken from the session, and the roles usable without a mission, sorted by
 * name. The mission-specific results depend on the session's opened missions and active roles.
 * GetAvailableReadinessTypes supplies the readiness list to the first two.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces;
using Common;
using Common.Enums;
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Roles;
using DomainServices.Contracts.Roles.GetRolesInMission;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Security;

public class RoleService : IRoleService
{
    private readonly IRepository<Role> roleRepository;
    private readonly IUserSessionManager userSessionManager;
    private readonly IMissionService missionService;
    private readonly IOpenRolesAndMissionsManager openRolesAndMissionsManager;

    public RoleService(IRepository<Role> roleRepository, IUserSessionManager userSessionManager, IMissionService missionService, IOpenRolesAndMissionsManager openRolesAndMissionsManager)
    {
        this.roleRepository = roleRepository;
        this.userSessionManager = userSessionManager;
        this.missionService = missionService;
        this.openRolesAndMissionsManager = openRolesAndMissionsManager;
    }

    /// <summary>
    /// Deactivated roles are excluded, and the default readiness is Ready. Roles is set through
    /// response, which is the same object that is returned.
    /// </summary>
    public async Task<RolesResponseContract> GetRoles()
    {
        var rolesResponseContract = new RolesResponseContract
        {
            ReadinessTypes = GetAvailableReadinessTypes(),
            DefaultReadinessType = new EnumImageContract<ReadinessTypeEnum>(ReadinessTypeEnum.Ready),
        };

        RolesResponseContract response = rolesResponseContract;
        response.Roles = await roleRepository.GetMany(a => !a.Deactivated)
            .Select(b => new RoleContract
            {
                Id = b.Id,
                Name = b.Name,
                ShortDescription = b.ShortDescription,
                DefaultResourceService = b.DefaultResourceService,
            }).ToListAsync();
        return rolesResponseContract;
    }

    /// <summary>
    /// Throws InvalidOperationException if the mission is not among the session's opened missions
    /// or the session has no active roles. ToDictionary throws if two active role entries share a
    /// RoleId.
    /// </summary>
    public async Task<GetUserRolesInMissionContract> GetUserRolesInMission(Guid missionId)
    {
        UserSessionContract userSession = await userSessionManager.GetCurrentUserSession();

        if (userSession.OpenedMissions.All(m => m.MissionId != missionId))
        {
            throw new InvalidOperationException($"User not in mission: {missionId}");
        }

        var userMissionRoles = userSession.ActiveRoles.ToDictionary(d => d.RoleId);
        Guid[] roleIds = userMissionRoles.Keys.ToArray();

        if (roleIds.Length == 0)
        {
            throw new InvalidOperationException($"User doesn't have any roles in mission: {missionId}");
        }

        // Loads only roles whose id is an active role id, and each role's readiness is then read
        // from its session entry.
        List<Role> roles = await roleRepository.GetMany(a => roleIds.Any(r => r == a.Id)).ToListAsync();

        return new GetUserRolesInMissionContract
        {
            ReadinessTypes = GetAvailableReadinessTypes(),
            Roles = roles.Select(role => new UserRoleInMissionContract
            {
                Id = role.Id,
                Name = role.Name,
                ShortDescription = role.ShortDescription,
                Readiness = new EnumImageContract<ReadinessTypeEnum>(userMissionRoles[role.Id].Readiness),
                DefaultResourceService = role.DefaultResourceService,
            }),
        };
    }

    /// <summary>
    /// Only allowed roles flagged AvailableWithoutMission are kept. Example: a role with
    /// AvailableWithoutMission and MultipleLogin is listed with IsMultipleLoginRole true; a role
    /// with only MultipleLogin is skipped. IsMain is false for every role when there is no main
    /// role id.
    /// </summary>
    public async Task<List<GetMissionRoleListContract>> GetUserRolesWithoutMission()
    {
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();

        var currentUserRoleIds = currentUserSession.ActiveRoles.Select(r => r.RoleId).ToList();
        IList<Role> allRoles = await missionService.GetAllowedRoles(currentUserSession);

        List<GetMissionRoleListContract> missionRoles = [];
        Guid? mainRoleId = await missionService.GetMainRoleId(currentUserSession);

        for (int i = 0; i < allRoles.Count; i++)
        {
            Role role = allRoles[i];
            RoleFunctionEnum roleFunctions = role.Functions;

            if (!roleFunctions.HasFlag(RoleFunctionEnum.AvailableWithoutMission))
            {
                continue;
            }

            bool isMultipleLoginRole = roleFunctions.HasFlag(RoleFunctionEnum.MultipleLogin);

            missionRoles.Add(new GetMissionRoleListContract
            {
                IsMain = mainRoleId == role.Id,
                Id = role.Id,
                Name = role.Name,
                ShortDescription = role.ShortDescription,
                IsRoleActiveForMission = currentUserRoleIds.Contains(role.Id),
                IsAnyLoggedUserInSelectedMission = false,
                IsMultipleLoginRole = isMultipleLoginRole,
            });
        }
        // Sorted by name with the default string comparer.
        return missionRoles.OrderBy(a => a.Name).ToList();
    }

    /// <summary>
    /// The result comes straight from the session manager.
    /// </summary>
    public async Task<SetActiveRolesResultContract> ChangeActiveRoles(ChangeActiveRolesContract contract)
    {
        return await userSessionManager.SetUserActiveRoleIds(contract.RolesIds);
    }

    /// <summary>
    /// One entry per ReadinessTypeEnum value, in the order EnumHelper returns them.
    /// </summary>
    private static List<EnumImageContract<ReadinessTypeEnum>> GetAvailableReadinessTypes()
    {
        return EnumHelper.GetEnumValues<ReadinessTypeEnum>().Select(x => new EnumImageContract<ReadinessTypeEnum>(x)).ToList();
    }
}
