/*
 * Keeps a shared, in-memory record of which roles each user has active and which missions each
 * user has open. The record is nested site → department → user, and web and mobile sessions each
 * have their own store. Most operations pick a store by session type, get or create the department
 * dictionary through GetUsersInDepartmentFromSession, and then read or change user entries while
 * holding a per-department lock object. Changes to the calling user's open missions or role set
 * add (user, site, mission) entries to the active-role-in-mission operation context. Setting roles
 * can take a role away from another user who shares an open mission, and that user is then
 * notified. The locally started role and readiness changes are also published through the
 * user-session data context; the FromEvent methods apply the same change without publishing it
 * again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Security;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Notifications.Grpc;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Common.Attributes;
using Common.Enums.EntityEnums;
using Common.Enums;
using Common.Roles;
using Common;

namespace MiviZo.Infrastructure.UserSession.Services.Status;

/// <summary>
/// Server-side implementation of IOpenRolesAndMissionsManager; it holds no per-instance state
/// besides its injected services, so all shared data lives in the session stores and the static
/// lock table.
/// </summary>
[IsServerSide]
internal class OpenRolesAndMissionsManager(
    IRoleConfigurationManager roleConfigurationManager,
    ISecurityClientNotifier securityClientNotifier,
    IActiveRoleInMissionChangeOperationContext activeRoleInMissionChangeOperationContext,
    IUserSessionProvider userSessionProvider,
    IRepository<DomainModel.Entitites.User> userRepository,
    ILocalizationProvider localizationProvider,
    IMediator mediator) : IOpenRolesAndMissionsManager
{
    /// <summary>
    /// Lock objects keyed by department id, shared by every instance because the field is static. A
    /// null department maps to Guid.Empty, so all such sessions share one lock. Nothing here
    /// removes entries, so each department seen keeps its lock object.
    /// </summary>
    private static readonly ConcurrentDictionary<Guid, object> departmentSyncRoots = new ();

    /// <summary>
    /// Returns the caller's active roles as contracts, or an empty sequence when the user has no
    /// entry in the department, for example before any mission was opened.
    /// </summary>
    public async Task<IEnumerable<UserActiveRoleContract>> GetUserActiveRoles(UserSessionData userSession)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        // The operation yields the web or mobile store and is disposed by the await using block,
        // so the store instance is only used inside it.
        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (operation)
        {
            var sessionInstance = await operation.GetInstance();

            var usersInDepartment = await GetUsersInDepartmentFromSession(
                sessionInstance,
                userSession.SiteId,
                userSession.DepartmentStationId);
            if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
            {
                return Enumerable.Empty<UserActiveRoleContract>();
            }

            // The projection runs under the department lock so that concurrent role adds or
            // removals cannot change ActiveRoles while it is enumerated; ToImmutableList
            // materializes a copy that later changes don't affect.
            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            lock (departmentSyncRoot)
            {
                return userStatus.ActiveRoles.Values
                    .Select(r => r.ToContract())
                    .ToImmutableList();
            }
        }
    }

    /// <summary>
    /// Applies the requested role set to the calling user, but only if the user currently has open
    /// missions; otherwise nothing changes and the result is built with false. Roles held by other
    /// users who share one of the caller's missions are either taken over or reported as skipped,
    /// depending on roleIdsToTakeover. In both cases the change is then published as a
    /// SetActiveRolesContract. roleIdsToTakeover is enumerated without a null check.
    /// </summary>
    public async Task<SetActiveRolesResultContract> SetUserActiveRoleIdsAsync(
        UserSessionData userSession,
        IEnumerable<Guid> roleIds,
        IEnumerable<Guid> roleIdsToTakeover)
    {
        ArgumentNullException.ThrowIfNull(userSession);
        ArgumentNullException.ThrowIfNull(roleIds);

        SetActiveRolesResultContract result;
        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (operation)
        {
            var sessionInstance = await operation.GetInstance();
            // The lock object is fetched up front, but it is only taken after the awaited calls,
            // because C# does not allow await inside a lock body.
            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);

            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                sessionInstance,
                userSession.SiteId,
                userSession.DepartmentStationId);

            // Collected inside the lock and consumed after it, because sending notifications needs
            // await.
            List<(Guid UserId, RoleConfigurationContract RoleConfiguration)> userRemovedFromRoles = new();
            List<BaseEntityContract> skippedRoles = new();
            UserRolesAndMissionsStatus userStatus;
            bool hasOpenMissions;
            lock (departmentSyncRoot)
            {
                // A user with no entry, or an entry with no open missions, gets no role changes at
                // all.
                hasOpenMissions = usersInDepartment.TryGetValue(userSession.UserId, out userStatus)
                    && userStatus.OpenMissions.Any();
                if (hasOpenMissions)
                {
                    // Diff of current and requested roles. Example: current {A,B} and requested
                    // {B,C} give roleIdsToRemove {A} and roleIdsToAdd {C}; B stays untouched, so
                    // its readiness and other settings survive.
                    var currentRoleIds = userStatus.ActiveRoles.Keys.ToList();
                    var roleIdsToRemove = currentRoleIds.Except(roleIds).ToList();
                    var roleIdsToAdd = roleIds.Except(currentRoleIds).ToList();

                    // Snapshot taken before any changes, because OpenMissions may be cleared
                    // further down and CheckUsersAlreadyInRole must still compare other users
                    // against the missions the caller had at the start.
                    var initialOpenMissionIds = userStatus.GetOpenMissionIds().ToArray();

                    // One entry per open mission is added only when the role set really changes;
                    // resubmitting the same set records nothing.
                    if (roleIdsToAdd.Any() || roleIdsToRemove.Any())
                    {
                        foreach (var missionId in initialOpenMissionIds)
                        {
                            activeRoleInMissionChangeOperationContext.Add(new ActiveRoleInMissionChangeOperationInfoDto(
                                userSession.UserId,
                                userSession.SiteId!.Value,
                                missionId));
                        }
                    }

                    foreach (var roleIdToRemove in roleIdsToRemove)
                    {
                        userStatus.ActiveRoles.Remove(roleIdToRemove);
                    }

                    // Takeover ids that are also being added are left to the add loop below so
                    // that each one is handled once. Any other takeover id, including one the
                    // caller does not request, still strips that role from other users who share a
                    // mission with the caller.
                    foreach (var roleIdToTakeover in roleIdsToTakeover)
                    {
                        if (roleIdsToAdd.Contains(roleIdToTakeover))
                        {
                            continue;
                        }
                        CheckUsersAlreadyInRole(
                            userSession.UserId,
                            userSession.DepartmentStationId ?? Guid.Empty,
                            roleIdsToTakeover,
                            roleConfigurations,
                            usersInDepartment,
                            userRemovedFromRoles,
                            skippedRoles,
                            initialOpenMissionIds,
                            roleIdToTakeover);
                    }

                    // CheckUsersAlreadyInRole returns true only when another user sharing a
                    // mission holds the role and the role was not listed for takeover. Example: U2
                    // holds C in mission M1, the caller has M1 open and does not list C → C is
                    // skipped. If C is listed → U2 loses C and the caller gets it.
                    foreach (var roleIdToAdd in roleIdsToAdd)
                    {
                        if (CheckUsersAlreadyInRole(
                                userSession.UserId,
                                userSession.DepartmentStationId ?? Guid.Empty,
                                roleIdsToTakeover,
                                roleConfigurations,
                                usersInDepartment,
                                userRemovedFromRoles,
                                skippedRoles,
                                initialOpenMissionIds,
                                roleIdToAdd))
                        {
                            continue;
                        }

                        // New roles start as Ready and carry the session's resource id; the null
                        // arguments leave the remaining optional values unset.
                        userStatus.ActiveRoles.Add(
                            roleIdToAdd,
                            new UserActiveRoleStatus(
                                userStatus.UserId,
                                userSession.DepartmentStationId,
                                roleIdToAdd,
                                ReadinessTypeEnum.Ready,
                                true,
                                null,
                                null,
                                userSession.ResourceId));
                    }

                    // A user left with no roles also loses all open missions, and each of those
                    // missions gets another entry in the operation context.
                    if (!userStatus.ActiveRoles.Any())
                    {
                        foreach (var missionId in initialOpenMissionIds)
                        {
                            activeRoleInMissionChangeOperationContext.Add(new ActiveRoleInMissionChangeOperationInfoDto(
                                userSession.UserId,
                                userSession.SiteId!.Value,
                                missionId));
                        }

                        userStatus.OpenMissions.Clear();
                    }
                }
            }

            // Runs after the lock is released so the database lookup and notifications can be
            // awaited.
            if (hasOpenMissions)
            {
                // Groups the removal pairs per affected user, e.g. [(U1,R1),(U1,R2),(U2,R1)] →
                // {U1:[R1,R2], U2:[R1]}, so each user receives a single message.
                var removedUserRoles = userRemovedFromRoles
                    .GroupBy(p => p.UserId)
                    .ToDictionary(
                        g => g.Key,
                        g => g.Select(p => p.RoleConfiguration));
                // Looked up even when no user lost a role; GetCurrentUserName throws if the
                // caller's user record is not found exactly once.
                var userName = await GetCurrentUserName(userSession.UserId);
                await NotifyAboutRoleRemoval(userName, removedUserRoles);

                // The first argument tells whether the caller ended with any active role;
                // skippedRoles lists the roles held by others that were not taken over.
                result = new SetActiveRolesResultContract(userStatus.ActiveRoles.Any(), skippedRoles);
            }
            else
            {
                result = new SetActiveRolesResultContract(false);
            }
        }

        // Built and published after the store operation is disposed, whether or not any role
        // changed. Null roleIds was already rejected above, and SiteId must be set here too.
        var contract = new SetActiveRolesContract
        {
            RoleIds = roleIds ?? new List<Guid>(),
            RoleIdsToTakeover = roleIdsToTakeover ?? new List<Guid>(),
            DepartmentStationId = userSession.DepartmentStationId ?? Guid.Empty,
            SiteId = userSession.SiteId!.Value,
            UserId = userSession.UserId,
            SessionData = userSession,
        };
        var context = await userSessionProvider.GetUserSessionDataContext(false);
        await context.PublishUserRolePermissionChangeEvent(contract);

        return result;
    }

    /// <summary>
    /// Applies a published SetActiveRolesContract with the same diff, takeover and skip rules as
    /// SetUserActiveRoleIdsAsync, but for the user named in the contract and without publishing
    /// again. It returns early, without notifications or a user-name lookup, when that user has no
    /// entry or no open missions.
    /// </summary>
    public async Task SetUserActiveRoleIdsAsyncFromEvent(SetActiveRolesContract contract)
    {
        var operation = GetOpenRolesAndMissionsOperation(contract.IsMobileSession);
        await using (operation)
        {
            var sessionInstance = await operation.GetInstance();
            var departmentSyncRoot = GetDepartmentSyncRoot(contract.DepartmentStationId);

            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                sessionInstance,
                contract.SiteId,
                contract.DepartmentStationId);

            List<(Guid UserId, RoleConfigurationContract RoleConfiguration)> userRemovedFromRoles = new();
            List<BaseEntityContract> skippedRoles = new();
            lock (departmentSyncRoot)
            {
                if (!usersInDepartment.TryGetValue(contract.UserId, out var userStatus)
                    || !userStatus.OpenMissions.Any())
                {
                    return;
                }

                var currentRoleIds = userStatus.ActiveRoles.Keys.ToList();
                var roleIdsToRemove = currentRoleIds.Except(contract.RoleIds).ToList();
                var roleIdsToAdd = contract.RoleIds.Except(currentRoleIds).ToList();

                // Snapshot of the open missions before OpenMissions may be cleared below.
                var initialOpenMissionIds = userStatus.GetOpenMissionIds().ToArray();

                if (roleIdsToAdd.Any() || roleIdsToRemove.Any())
                {
                    foreach (var missionId in initialOpenMissionIds)
                    {
                        activeRoleInMissionChangeOperationContext.Add(new ActiveRoleInMissionChangeOperationInfoDto(
                            contract.UserId,
                            contract.SiteId,
                            missionId));
                    }
                }

                foreach (var roleIdToRemove in roleIdsToRemove)
                {
                    userStatus.ActiveRoles.Remove(roleIdToRemove);
                }

                foreach (var roleIdToTakeover in contract.RoleIdsToTakeover)
                {
                    if (roleIdsToAdd.Contains(roleIdToTakeover))
                    {
                        continue;
                    }
                    CheckUsersAlreadyInRole(
                        contract.UserId,
                        contract.DepartmentStationId,
                        contract.RoleIdsToTakeover,
                        roleConfigurations,
                        usersInDepartment,
                        userRemovedFromRoles,
                        skippedRoles,
                        initialOpenMissionIds,
                        roleIdToTakeover);
                }

                foreach (var roleIdToAdd in roleIdsToAdd)
                {
                    if (CheckUsersAlreadyInRole(
                            contract.UserId,
                            contract.DepartmentStationId,
                            contract.RoleIdsToTakeover,
                            roleConfigurations,
                            usersInDepartment,
                            userRemovedFromRoles,
                            skippedRoles,
                            initialOpenMissionIds,
                            roleIdToAdd))
                    {
                        continue;
                    }

                    // The resource id comes from the contract's session data and stays null when
                    // that data is missing.
                    userStatus.ActiveRoles.Add(
                        roleIdToAdd,
                        new UserActiveRoleStatus(
                            userStatus.UserId,
                            contract.DepartmentStationId,
                            roleIdToAdd,
                            ReadinessTypeEnum.Ready,
                            true,
                            null,
                            null,
                            contract.SessionData?.ResourceId));
                }

                if (!userStatus.ActiveRoles.Any())
                {
                    foreach (var missionId in initialOpenMissionIds)
                    {
                        activeRoleInMissionChangeOperationContext.Add(new ActiveRoleInMissionChangeOperationInfoDto(
                            contract.UserId,
                            contract.SiteId,
                            missionId));
                    }

                    userStatus.OpenMissions.Clear();
                }
            }

            // Grouped per user outside the lock, like in SetUserActiveRoleIdsAsync, so each
            // displaced user gets one message.
            var removedUserRoles = userRemovedFromRoles
                .GroupBy(p => p.UserId)
                .ToDictionary(
                    g => g.Key,
                    g => g.Select(p => p.RoleConfiguration));
            var userName = await GetCurrentUserName(contract.UserId);
            await NotifyAboutRoleRemoval(userName, removedUserRoles);
            return;
        }
    }

    /// <summary>
    /// Only mobile sessions get this MediatR notification, carrying the user's remaining roles and
    /// open missions; for web sessions the method does nothing.
    /// </summary>
    private async Task NotifyAboutRoleRemovalGrpcClient(
        bool isMobileSession,
        Guid userId,
        Guid? departmentStationId,
        IList<Guid> roles,
        IList<Guid> missionIds,
        bool isActive)
    {
        if (isMobileSession)
        {
            await mediator.Publish(new SessionChangedNotification
            {
                UserId = userId,
                DepartmentStationId = departmentStationId,
                RoleIds = roles.ToList(),
                MissionIds = missionIds.ToList(),
                IsActive = isActive,
            });
        }
    }

    /// <summary>
    /// Checks whether other users sharing one of the caller's initial missions already hold the
    /// role, and returns true if the role must be skipped. For each holder, the role is either
    /// removed (takeover) or one skipped entry is added, so two holders produce two skipped entries
    /// for the same role. It runs inside the caller's department lock, which also covers the other
    /// users it changes.
    /// </summary>
    private bool CheckUsersAlreadyInRole(
        Guid userId,
        Guid? departmentStationId,
        IEnumerable<Guid> roleIdsToTakeover,
        IDictionary<Guid, RoleConfigurationContract> roleConfigurations,
        ConcurrentDictionary<Guid, UserRolesAndMissionsStatus> usersInDepartment,
        List<(Guid UserId, RoleConfigurationContract RoleConfiguration)> userRemovedFromRoles,
        List<BaseEntityContract> skippedRoles,
        Guid[] initialOpenMissionIds,
        Guid roleIdToAdd)
    {
        // The IDictionary indexer throws KeyNotFoundException if the role id has no configuration.
        var roleConfiguration = roleConfigurations[roleIdToAdd];
        // Roles flagged MultipleLogin are never checked for conflicts here and so are never
        // skipped or taken over; any number of users may hold them.
        var isSingleUserRole = roleConfiguration.Functions.HasFlag(RoleFunctionEnum.MultipleLogin);
        var hasBeenSkipped = false;
        if (!isSingleUserRole)
        {
            var usersAlreadyInRole = GetUsersAlreadyInRole(userId, usersInDepartment, initialOpenMissionIds, roleIdToAdd);
            foreach (var userAlreadyInRole in usersAlreadyInRole)
            {
                if (roleIdsToTakeover.Contains(roleIdToAdd))
                {
                    // The holder loses the role; if it was their last role, their open missions
                    // are cleared too, the same rule the caller is subject to.
                    userAlreadyInRole.Value.ActiveRoles.Remove(roleIdToAdd);
                    if (!userAlreadyInRole.Value.ActiveRoles.Any())
                    {
                        userAlreadyInRole.Value.OpenMissions.Clear();
                    }

                    // The notification runs on the thread pool and is not awaited. Its role and
                    // mission lists are built inside the lambda, so they reflect the holder's
                    // state when the task runs rather than at this line.
                    _ = Task.Run(() => NotifyAboutRoleRemovalGrpcClient(
                            userAlreadyInRole.Value.IsMobileSession,
                            userAlreadyInRole.Value.UserId,
                            departmentStationId,
                            userAlreadyInRole.Value.ActiveRoles.Values.Select(s => s.RoleId).ToList(),
                            userAlreadyInRole.Value.GetOpenMissionIds().ToList(),
                            true));

                    // Recorded so that NotifyAboutRoleRemoval can send the holder a localized
                    // message after the lock is released.
                    userRemovedFromRoles.Add((userAlreadyInRole.Key, roleConfiguration));
                }
                else
                {
                    skippedRoles.Add(new BaseEntityContract
                    {
                        Id = roleIdToAdd,
                        Name = roleConfiguration.Name
                    });
                    hasBeenSkipped = true;
                }
            }
        }

        return hasBeenSkipped;
    }

    /// <summary>
    /// Selects the other users in the department who have at least one of the given missions open
    /// and hold the role. Example: the caller's missions are {M1}; U2 has {M1,M2} and role R →
    /// included; U3 has {M3} and role R → excluded. ToList materializes the result so the caller
    /// can change ActiveRoles while looping over it.
    /// </summary>
    private static List<KeyValuePair<Guid, UserRolesAndMissionsStatus>> GetUsersAlreadyInRole(
        Guid userId,
        ConcurrentDictionary<Guid, UserRolesAndMissionsStatus> usersInDepartment,
        Guid[] initialOpenMissionIds,
        Guid roleId)
    {
        return usersInDepartment
            .Where(u => u.Key != userId)
            .Where(u => u.Value.OpenMissions.Any(m => initialOpenMissionIds.Contains(m.MissionId)))
            .Where(u => u.Value.ActiveRoles.ContainsKey(roleId))
            .ToList();
    }

    /// <summary>
    /// Sets the readiness of one of the caller's active roles. If the user has no entry or the role
    /// is not active, it returns without notifying; otherwise it notifies security clients and
    /// publishes the event.
    /// </summary>
    public async Task ChangeUserActiveRoleReadinessAsync(UserSessionData userSession, Guid roleId, ReadinessTypeEnum readiness)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (operation)
        {
            var instance = await operation.GetInstance();
        
            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                instance,
                userSession.SiteId,
                userSession.DepartmentStationId);

            lock (departmentSyncRoot)
            {
                if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus)
                    || !userStatus.ActiveRoles.TryGetValue(roleId, out var activeRoleStatus))
                {
                    return;
                }

                // Readiness is changed under the department lock; the notifications below run
                // after the lock because they are awaited.
                activeRoleStatus.Readiness = readiness;
            }

            var roleEvent = new RoleReadinessChangedEvent
            {
                UserId = userSession.UserId,
                RoleId = roleId,
                Readiness = new EnumImageContract<ReadinessTypeEnum>(readiness)
            };

            await securityClientNotifier.UserRoleReadinessChange(roleEvent);

            await userSessionProvider.GetUserSessionDataContext(false)
                .Result.PublishUserRoleReadinessChangeEvent(roleEvent);
        }
    }

    /// <summary>
    /// Same readiness change as ChangeUserActiveRoleReadinessAsync, applied from a received event,
    /// so clients are notified but nothing is republished.
    /// </summary>
    public async Task ChangeUserActiveRoleReadinessAsyncFromEvent(
        UserSessionData userSession,
        Guid roleId,
        ReadinessTypeEnum readiness)
    {
        ArgumentNullException.ThrowIfNull(userSession);
        
        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (operation)
        {
            var instance = await operation.GetInstance();

            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                instance,
                userSession.SiteId,
                userSession.DepartmentStationId);

            lock (departmentSyncRoot)
            {
                if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus)
                    || !userStatus.ActiveRoles.TryGetValue(roleId, out var activeRoleStatus))
                {
                    return;
                }

                activeRoleStatus.Readiness = readiness;
            }

            var roleevent = new RoleReadinessChangedEvent
            {
                UserId = userSession.UserId,
                RoleId = roleId,
                Readiness = new EnumImageContract<ReadinessTypeEnum>(readiness)
            };

            await securityClientNotifier.UserRoleReadinessChange(roleevent);
        }
    }

    /// <summary>
    /// Sends each displaced user one ForceUserPermissionChange with the taken role ids and a
    /// message from the "RoleRemovalInfo" template. The template gets the acting user's name as
    /// argument 0 and the comma-joined role names as argument 1, e.g. roles "Lead" and "Medic" give
    /// "Lead,Medic". An empty dictionary sends nothing.
    /// </summary>
    private async Task NotifyAboutRoleRemoval(
        string userName,
        IDictionary<Guid, IEnumerable<RoleConfigurationContract>> removedUserRoles)
    {
        var template = localizationProvider.GetLocalizedValue("RoleRemovalInfo");
        foreach (var (userId, roleConfigurations) in removedUserRoles)
        {
            var contract = new MissionRolesTakeoverContract
            {
                UserId = userId,
                TakenRoles = roleConfigurations.Select(c => c.Id).ToList(),
                Info = new PlainClientMessage(
                    string.Format(template, userName, string.Join(",", roleConfigurations.Select(c => c.Name)))),
            };
            await securityClientNotifier.ForceUserPermissionChange(userId, contract);
        }
    }

    /// <summary>
    /// Collects the open mission ids of every user in every department of the site across both
    /// stores. A null site uses the Guid.Empty key. Distinct removes a mission opened by several
    /// users. The SelectMany, Concat and Distinct queries are deferred, so they run when the caller
    /// enumerates the result.
    /// </summary>
    public async Task<IEnumerable<Guid>> GetIdsOfActiveMissions(Guid? siteId)
    {
        var siteKey = siteId ?? Guid.Empty;
        var operation = userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false);

        IEnumerable<Guid> result;
        await using (operation)
        {
            result = !(await operation.GetInstance()).TryGetValue(siteKey, out var siteDictionary)
                ? Enumerable.Empty<Guid>()
                : siteDictionary.SelectMany(x => x.Value.SelectMany(a => a.Value.GetOpenMissionIds()));
        }

        var mobileOperation = userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false);
        IEnumerable<Guid> mobileResult;
        await using (mobileOperation)
        {
            mobileResult = !(await mobileOperation.GetInstance()).TryGetValue(siteKey, out var mobileSiteDictionary)
                ? Enumerable.Empty<Guid>()
                : mobileSiteDictionary.SelectMany(x => x.Value.SelectMany(a => a.Value.GetOpenMissionIds()));
        }

        return result.Concat(mobileResult).Distinct();
    }

    /// <summary>
    /// Resolves the user dictionary for a site and department, creating empty levels that are
    /// missing, so even read-only callers add entries. Null ids map to Guid.Empty. TryGetValue
    /// avoids allocating on the common path, and GetOrAdd makes racing callers share the instance
    /// that was stored. The method contains no await, so its task is already complete when
    /// returned.
    /// </summary>
    public async Task<ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>> GetUsersInDepartmentFromSession(
        ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> sessionDictionary,
        Guid? siteId,
        Guid? departmentId)
    {
        var siteKey = siteId ?? Guid.Empty;
        if (!sessionDictionary.TryGetValue(siteKey, out var siteDictionary))
        {
            siteDictionary =
                sessionDictionary.GetOrAdd(siteKey,
                    new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>());
        }

        var departmentKey = departmentId ?? Guid.Empty;
        if (!siteDictionary.TryGetValue(departmentKey, out var departmentDictionary))
        {
            departmentDictionary =
                siteDictionary.GetOrAdd(departmentKey,
                    new ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>());
        }

        return departmentDictionary;
    }

    /// <summary>
    /// Department keys of the site found in either store, without duplicates. Each key list is
    /// copied with ToList inside its await using block; Concat and Distinct are deferred.
    /// </summary>
    private async Task<IEnumerable<Guid>> GetDepartmentKeys(Guid? siteId)
    {
        var siteKey = siteId ?? Guid.Empty;
        var operation = userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false);
        IEnumerable<Guid> result;
        await using (operation)
        {
            result = !(await operation.GetInstance()).TryGetValue(siteKey, out var siteDictionary)
                ? Enumerable.Empty<Guid>()
                : siteDictionary.Keys.ToList();
        }

        var mobileOperation = userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false);
        IEnumerable<Guid> mobileResult;
        await using (mobileOperation)
        {
            mobileResult = !(await mobileOperation.GetInstance()).TryGetValue(siteKey, out var mobileSiteDictionary)
                ? Enumerable.Empty<Guid>()
                : mobileSiteDictionary.Keys.ToList();
        }

        return result.Concat(mobileResult).Distinct();
    }

    /// <summary>
    /// The same TryGetValue/GetOrAdd pattern as the store lookup: if two threads race, the object
    /// one of them created is discarded and both lock the stored one.
    /// </summary>
    private object GetDepartmentSyncRoot(Guid? departmentId)
    {
        var departmentKey = departmentId ?? Guid.Empty;
        if (!departmentSyncRoots.TryGetValue(departmentKey, out var departmentSyncRoot))
        {
            departmentSyncRoot = departmentSyncRoots.GetOrAdd(departmentKey, new object());
        }

        return departmentSyncRoot;
    }

    /// <summary>
    /// Mobile sessions use the mobile store and all others use the web store; callers dispose the
    /// returned operation except where noted otherwise in their code.
    /// </summary>
    private SynchronizationSessionOperation<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetOpenRolesAndMissionsOperation(
        bool isMobileSession)
    {
        return isMobileSession
            ? userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false)
            : userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false);
    }

    /// <summary>
    /// Returns a copy of the caller's open missions taken under the department lock, or an empty
    /// sequence when the user has no entry.
    /// </summary>
    public async Task<IEnumerable<OpenedMission>> GetUserOpenedMissions(UserSessionData userSession)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var sessionInstance = await GetOpenRolesAndMissionsOperation(userSession.IsMobileSession).GetInstance();
        var usersInDepartment = await GetUsersInDepartmentFromSession(sessionInstance, userSession.SiteId, userSession.DepartmentStationId);

        if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
        {
            return Enumerable.Empty<OpenedMission>();
        }

        var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
        lock (departmentSyncRoot)
        {
            return userStatus.OpenMissions.ToImmutableList();
        }
    }

    /// <summary>
    /// Marks a mission as open for the caller, creating the user entry on first use with the
    /// current UTC time and the session's synchronization client name. An already open mission with
    /// the same readonly flag is a no-op, and LastActive is not updated in that case.
    /// </summary>
    public async Task AddUserOpenMissionId(UserSessionData userSession, Guid missionId, bool isMissionReadonly)
    {
        ArgumentNullException.ThrowIfNull(userSession, nameof(userSession));

        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);

        await using (operation)
        {
            var instance = await operation.GetInstance();
            
            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                instance,
                userSession.SiteId,
                userSession.DepartmentStationId);
            lock (departmentSyncRoot)
            {
                // get value or add new status

                if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
                {
                    // GetOrAdd with a factory, so an entry added between the check and this call
                    // is reused rather than replaced.
                    userStatus = usersInDepartment.GetOrAdd(userSession.UserId,
                        _ => new UserRolesAndMissionsStatus(userSession.UserId, userSession.IsMobileSession, DateTime.UtcNow, userSession.SynchronizationClientName));
                }
                
                var existingMission = userStatus.OpenMissions.FirstOrDefault(om => om.MissionId == missionId);
                
                if (existingMission != null && existingMission.IsReadonly != isMissionReadonly)
                {
                    // If readonlyness changed, remove mission and then add it back with updated readonlyness
                    userStatus.RemoveMissionFromOpened(missionId);
                }
                else if (existingMission != null)
                {
                    return;
                }
                
                // An entry is recorded only when the mission is not in GetOpenMissionIds at this
                // point, so the readonly-change path records one when RemoveMissionFromOpened has
                // dropped it.
                if (!userStatus.GetOpenMissionIds().Contains(missionId))
                {
                    activeRoleInMissionChangeOperationContext.Add(new ActiveRoleInMissionChangeOperationInfoDto(
                        userSession.UserId,
                        userSession.SiteId!.Value,
                        missionId));
                }

                userStatus.OpenMissions.Add(new OpenedMission(missionId, isMissionReadonly));
                // LastActive is refreshed only when a mission is actually added or re-added.
                userStatus.LastActive = DateTime.UtcNow;
            }
        }
    }

    /// <summary>
    /// Closes a mission for the caller, recording an entry only if it was open. When the last
    /// mission closes, all active roles are cleared, because roles are only kept while some mission
    /// is open. The user entry itself remains, with empty lists.
    /// </summary>
    public async Task RemoveUserOpenMissionId(UserSessionData userSession, Guid missionId)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (operation)
        {
            var instance = await operation.GetInstance();
            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                instance,
                userSession.SiteId,
                userSession.DepartmentStationId);
            lock (departmentSyncRoot)
            {
                if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
                {
                    // in case the status is not initialized yet - do nothing
                    return;
                }

                if (userStatus.GetOpenMissionIds().Contains(missionId))
                {
                    activeRoleInMissionChangeOperationContext.Add(new ActiveRoleInMissionChangeOperationInfoDto(
                        userSession.UserId,
                        userSession.SiteId!.Value,
                        missionId));
                }

                userStatus.RemoveMissionFromOpened(missionId);
                if (!userStatus.OpenMissions.Any())
                {
                    userStatus.ActiveRoles.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Lists each user's open missions from both stores for one department; a user present in both
    /// stores appears twice. The projection is deferred, and each OpenedMissions list is copied
    /// when the result is enumerated.
    /// </summary>
    public async Task<IEnumerable<UserOpenedMissions>> GetDepartmentOpenedMissions(Guid siteId, Guid departmentStationId)
    {
        var departmentSyncRoot = GetDepartmentSyncRoot(departmentStationId);
        var webSessionOperation = userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false);
        var mobileSessionOperation = userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false);

        var webUsers = await GetUsersInDepartmentFromSession(await webSessionOperation.GetInstance(), siteId, departmentStationId);
        var mobileUsers = await GetUsersInDepartmentFromSession(await mobileSessionOperation.GetInstance(), siteId, departmentStationId);

        return webUsers.Values
            .Concat(mobileUsers.Values)
            .Select(x => new UserOpenedMissions()
            {
                OpenedMissions = x.OpenMissions.ToList(),
                UserId = x.UserId,
            });
    }

    /// <summary>
    /// Active roles of all users in the caller's department across the web and mobile stores. When
    /// allowResources is false, roles tied to a resource (non-null ResourceId) are left out. The
    /// list is built under the lock and returned as is.
    /// </summary>
    public async Task<IEnumerable<UserActiveRoleContract>> GetCurrentDepartmentActiveRoles(
        UserSessionData userSession,
        bool allowResources)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
        var usersInDepartment = await GetUsersInDepartmentFromSession(
            await userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false).GetInstance(),
            userSession.SiteId,
            userSession.DepartmentStationId);
        var mobileUsersInDepartment = await GetUsersInDepartmentFromSession(
            await userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false).GetInstance(),
            userSession.SiteId,
            userSession.DepartmentStationId);

        lock (departmentSyncRoot)
        {
            List<UserActiveRoleContract> result = new();
            foreach (var user in usersInDepartment.Concat(mobileUsersInDepartment))
            {
                foreach (var role in user.Value.ActiveRoles)
                {
                    if (!allowResources && role.Value.ResourceId != null)
                    {
                        continue;
                    }

                    result.Add(new UserActiveRoleContract
                    {
                        UserId = role.Value.UserId,
                        DepartmentId = role.Value.DepartmentId,
                        RoleId = role.Value.RoleId,
                        Readiness = role.Value.Readiness,
                        ResourceId = role.Value.ResourceId,
                    });
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Like GetCurrentDepartmentActiveRoles, but limited to users who have the given mission open.
    /// Roles are not stored per mission, so all of such a user's active roles are included.
    /// </summary>
    public async Task<IEnumerable<UserActiveRoleContract>> GetCurrentDepartmentActiveRolesInMission(
        UserSessionData userSession,
        Guid missionId,
        bool allowResources)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
        var usersInDepartment = await GetUsersInDepartmentFromSession(
            await userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false).GetInstance(),
            userSession.SiteId,
            userSession.DepartmentStationId);
        var mobileUsersInDepartment = await GetUsersInDepartmentFromSession(
            await userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false).GetInstance(),
            userSession.SiteId,
            userSession.DepartmentStationId);

        lock (departmentSyncRoot)
        {
            var result = new List<UserActiveRoleContract>();
            foreach (var user in usersInDepartment.Concat(mobileUsersInDepartment))
            {
                if (!user.Value.GetOpenMissionIds().Contains(missionId))
                {
                    // filter out roles opened by other missions
                    continue;
                }

                foreach (var role in user.Value.ActiveRoles)
                {
                    if (!allowResources && role.Value.ResourceId != null)
                    {
                        continue;
                    }

                    result.Add(new UserActiveRoleContract
                    {
                        UserId = role.Value.UserId,
                        DepartmentId = role.Value.DepartmentId,
                        RoleId = role.Value.RoleId,
                        Readiness = role.Value.Readiness,
                        ResourceId = role.Value.ResourceId,
                    });
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Active roles across every department of the session's site, from both stores. Inside the
    /// lock the lambda is synchronous and C# forbids await in a lock body, so the store lookups
    /// block with GetAwaiter().GetResult(). A department present in only one store is created empty
    /// in the other by GetUsersInDepartmentFromSession.
    /// </summary>
    public async Task<IEnumerable<UserActiveRoleContract>> GetAnyDepartmentActiveRoles(
        UserSessionData userSession,
        bool allowResources)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        return (await GetDepartmentKeys(userSession?.SiteId))
            .SelectMany(departmentKey =>
            {
                lock (GetDepartmentSyncRoot(departmentKey))
                {
                    var usersInDepartment =
                        GetUsersInDepartmentFromSession(
                            userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false).GetInstance().GetAwaiter()
                                .GetResult(), userSession.SiteId, departmentKey).GetAwaiter().GetResult();
                    var mobileUsersInDepartment =
                        GetUsersInDepartmentFromSession(
                            userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false).GetInstance().GetAwaiter()
                                .GetResult(), userSession.SiteId, departmentKey).GetAwaiter().GetResult();

                    return usersInDepartment.Concat(mobileUsersInDepartment).SelectMany(u =>
                        u.Value.ActiveRoles.Where(role => allowResources || role.Value.ResourceId == null).Select(
                            role => new UserActiveRoleContract
                            {
                                UserId = role.Value.UserId,
                                DepartmentId = role.Value.DepartmentId,
                                RoleId = role.Value.RoleId,
                                Readiness = role.Value.Readiness,
                                ResourceId = role.Value.ResourceId,
                            }));
                }
            })
            .ToList();
    }

    /// <summary>
    /// Per-department version of GetCurrentDepartmentActiveRolesInMission over every department of
    /// the site. Unlike the other role queries, it also copies IsPresent, SubstitutionRoleId and
    /// ExpectedReturnDate into each contract.
    /// </summary>
    public async Task<IEnumerable<UserActiveRoleContract>> GetAnyDepartmentActiveRolesInMission(
        UserSessionData userSession,
        Guid missionId,
        bool allowResources)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var result = new List<UserActiveRoleContract>();
        foreach (var departmentKey in await GetDepartmentKeys(userSession.SiteId))
        {
            var departmentSyncRoot = GetDepartmentSyncRoot(departmentKey);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                await userSessionProvider.GetUserOpenRolesAndMissionsDictionary(false).GetInstance(),
                userSession.SiteId,
                departmentKey);
            var mobileUsersInDepartment = await GetUsersInDepartmentFromSession(
                await userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary(false).GetInstance(),
                userSession.SiteId,
                departmentKey);

            // The awaited lookups happen before the lock is taken; each department's users are
            // read under that department's own lock.
            lock (departmentSyncRoot)
            {

                foreach (var user in usersInDepartment.Concat(mobileUsersInDepartment))
                {
                    if (!user.Value.GetOpenMissionIds().Contains(missionId))
                    {
                        // filter out roles opened by other missions
                        continue;
                    }

                    foreach (var role in user.Value.ActiveRoles)
                    {
                        if (!allowResources && role.Value.ResourceId != null)
                        {
                            continue;
                        }

                        result.Add(new UserActiveRoleContract
                        {
                            UserId = role.Value.UserId,
                            DepartmentId = role.Value.DepartmentId,
                            RoleId = role.Value.RoleId,
                            Readiness = role.Value.Readiness,
                            IsPresent = role.Value.IsPresent,
                            SubstitutionRoleId = role.Value.SubstitutionRoleId,
                            ExpectedReturnDate = role.Value.ExpectedReturnDate,
                            ResourceId = role.Value.ResourceId,
                        });
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Removes the caller's entry from the department. Entries for the missions it had open are
    /// recorded only when the session has a site; with no site, initialOpenMissionIds stays empty,
    /// so the SiteId!.Value below is never reached.
    /// </summary>
    public async Task ClearUserData(UserSessionData userSession)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);

        var sessionInstance = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (sessionInstance)
        {
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                await sessionInstance.GetInstance(),
                userSession.SiteId,
                userSession.DepartmentStationId);
            lock (departmentSyncRoot)
            {
                var initialOpenMissionIds = Array.Empty<Guid>();
                if (userSession.SiteId != null && usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
                {
                    initialOpenMissionIds = userStatus.GetOpenMissionIds().ToArray();
                }

                usersInDepartment.TryRemove(userSession.UserId, out _);

                foreach (var missionId in initialOpenMissionIds)
                {
                    activeRoleInMissionChangeOperationContext.Add(new ActiveRoleInMissionChangeOperationInfoDto(
                        userSession.UserId,
                        userSession.SiteId!.Value,
                        missionId));
                }
            }
        }
    }

    /// <summary>
    /// SingleAsync throws when no user, or more than one user, matches the id.
    /// </summary>
    private async Task<string> GetCurrentUserName(Guid userId)
    {
        return await userRepository
            .GetMany(u => u.Id == userId)
            .Select(u => u.Name)
            .SingleAsync();
    }

    /// <summary>
    /// Sets the expected return date of one of the caller's active roles. It returns false when the
    /// user has no entry or the role is not active; nothing is notified or published.
    /// </summary>
    public async Task<bool> ChangeRoleExpectedReturnDate(
        UserSessionData userSession,
        Guid roleId,
        DateTime expectedReturnDate)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (operation)
        {
            var instance = await operation.GetInstance();

            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                instance,
                userSession.SiteId,
                userSession.DepartmentStationId);

            lock (departmentSyncRoot)
            {
                if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
                {
                    return false;
                }

                if (!userStatus.ActiveRoles.TryGetValue(roleId, out var activeRoleStatus))
                {
                    return false;
                }

                activeRoleStatus.ExpectedReturnDate = expectedReturnDate;
                return true;
            }
        }
    }

    /// <summary>
    /// Sets the substitution role of one of the caller's active roles, returning false under the
    /// same conditions as ChangeRoleExpectedReturnDate, with no notification.
    /// </summary>
    public async Task<bool> ChangeUserActiveRoleSubstitutionAsync(
        UserSessionData userSession,
        Guid roleId,
        Guid roleSubstitutionId)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);
        await using (operation)
        {
            var instance = await operation.GetInstance();

            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                instance,
                userSession.SiteId,
                userSession.DepartmentStationId);

            lock (departmentSyncRoot)
            {
                if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
                {
                    return false;
                }

                if (!userStatus.ActiveRoles.TryGetValue(roleId, out var activeRoleStatus))
                {
                    return false;
                }

                activeRoleStatus.SubstitutionRoleId = roleSubstitutionId;

                return true;
            }
        }
    }

    /// <summary>
    /// Sets whether the caller is present in one of their active roles, returning false when the
    /// user or role is not found.
    /// </summary>
    public async Task<bool> ChangeUserActiveRoleIsPresentAsync(
        UserSessionData userSession,
        Guid roleId,
        bool isPresent)
    {
        ArgumentNullException.ThrowIfNull(userSession);

        var operation = GetOpenRolesAndMissionsOperation(userSession.IsMobileSession);

        await using (operation)
        {
            var instance = await operation.GetInstance();

            var departmentSyncRoot = GetDepartmentSyncRoot(userSession.DepartmentStationId);
            var usersInDepartment = await GetUsersInDepartmentFromSession(
                instance,
                userSession.SiteId,
                userSession.DepartmentStationId);

            lock (departmentSyncRoot)
            {
                if (!usersInDepartment.TryGetValue(userSession.UserId, out var userStatus))
                {
                    return false;
                }

                if (!userStatus.ActiveRoles.TryGetValue(roleId, out var activeRoleStatus))
                {
                    return false;
                }

                activeRoleStatus.IsPresent = isPresent;
                // Marking a role absent clears its substitution and expected return date; marking
                // it present leaves both values as they are.
                if (!isPresent)
                {
                    activeRoleStatus.SubstitutionRoleId = null;
                    activeRoleStatus.ExpectedReturnDate = null;
                }

                return true;
            }
        }
    }
}
