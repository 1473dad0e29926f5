/*
 * Keeps per-user session state and keeps it consistent across synchronization clients. It creates,
 * replaces, expires and removes session entries, opens and closes missions, and changes the state
 * of a user's active roles. Each local change goes through the open-roles-and-missions manager and
 * is announced to connected clients through the notifiers. The non-event variants also publish a
 * mission action event under an impersonated security context, while the FromEvent methods apply a
 * received change without publishing it. Two stores are used, the user session data context and
 * the shared one, and several methods write to both. Mobile sessions also raise a MediatR
 * session-changed notification, and expiry uses per-role thresholds with a configured default.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Synchronization.Session.Storages;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Logging;
using Common.Security;
using DomainModel.ChangeEvents;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Security;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Settings;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Notifications.Grpc;
using DomainServices.Security;
using DomainServices.Security.Helpers;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using MediatR;
using Microsoft.Extensions.Configuration;

namespace MiviZo.Infrastructure.UserSession.Services
{
    /// <summary>
    /// Coordinates session storage, role and mission state, client notifications and cross-client
    /// event publishing for one request scope. The constructor re-reads the default in-memory
    /// session duration into a static property, so the last constructed instance sets the value
    /// that every instance uses.
    /// </summary>
    internal sealed class UserSessionManager : IUserSessionManager
    {
        /// <summary>
        /// Throttle for activity refreshes: a refresh is attempted only when the stored
        /// last-activity date is more than this many seconds old.
        /// </summary>
        private const int LastActivityDateRefreshIntervalInSeconds = 60;

        private readonly ISecurityContextProvider securityContextProvider;
        private readonly ISecurityClientNotifier securityClientNotifier;
        private readonly IRoleConfigurationManager roleConfigurationManager;
        private readonly IAccessTokenProvider accessTokenProvider;
        private readonly IOpenRolesAndMissionsManager openRolesAndMissionsManager;
        private readonly IConfiguration configuration;
        private readonly IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider;
        private readonly IUserSessionProvider userSessionProvider;
        private readonly IUserSettingsService userSettingsService;
        private readonly IUserSessionChangeClientNotifier userSessionChangeClientNotifier;
        private readonly ISynchronizationConfigurationRetrievingService
            synchronizationConfigurationRetrievingService;
        private readonly IMediator mediator;
        private readonly ICurrentUserSessionDataProvider currentUserSessionDataProvider;
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        private readonly IJwtSecurityTokenHandlerUtility jwtSecurityTokenHandlerUtility;
        private readonly ICreateUserSessionDataSubservice createUserSessionDataSubservice;
        private readonly ISynchronizationHandlerScopeProvider
            synchronizationHandlerScopeProvider;
        /// <summary>
        /// Reads the database copy of a mobile user's last activity, so RemoveExpiredMobileRoles
        /// does not clear a mobile user who is still active according to the database.
        /// </summary>
        private readonly IDbSessionManager dbSessionManager;
        private readonly ILogger logger;

        /// <summary>
        /// Static backing store: every instance in the process reads and writes the same value
        /// through StartSyncDate.
        /// </summary>
        private static DateTime _StartSyncDate { get; set; }

        /// <summary>
        /// Session lifetime in seconds. It is used when no active role configures its own
        /// threshold, and as the idle limit for mobile users who have no roles and no missions.
        /// </summary>
        public static int DefaultInMemorySessionDurationInSeconds { get; private set; }

        public UserSessionManager(
            ILogger nlogger,
            ISynchronizationSettingsService synchronizationSettingsService,
            ISecurityContextProvider securityContextProvider,
            ISecurityClientNotifier securityClientNotifier,
            IRoleConfigurationManager roleConfigurationManager,
            IAccessTokenProvider accessTokenProvider,
            IOpenRolesAndMissionsManager openRolesAndMissionsManager,
            IConfiguration configuration,
            IGetCurrentUserSessionSettingsProvider currentRoleAndMissionProvider,
            IUserSessionProvider userSessionProvider,
            IUserSettingsService userSettingsService,
            IUserSessionChangeClientNotifier userSessionChangeClientNotifier,
            ISynchronizationConfigurationRetrievingService
                synchronizationConfigurationRetrievingService,
            IMediator mediator,
            ICurrentUserSessionDataProvider currentUserSessionDataProvider,
            IJwtSecurityTokenHandlerUtility jwtSecurityTokenHandlerUtility,
            ICreateUserSessionDataSubservice createUserSessionDataSubservice,
            ILogger logger,
            ISynchronizationHandlerScopeProvider
                synchronizationHandlerScopeProvider,
            IDbSessionManager dbSessionManager
        )
        {
            this.logger = nlogger;
            this.synchronizationSettingsService =
                synchronizationSettingsService;
            this.securityContextProvider = securityContextProvider;
            this.securityClientNotifier = securityClientNotifier;
            this.roleConfigurationManager = roleConfigurationManager;
            this.accessTokenProvider = accessTokenProvider;
            this.openRolesAndMissionsManager = openRolesAndMissionsManager;
            this.configuration = configuration;
            this.currentRoleAndMissionProvider = currentRoleAndMissionProvider;
            this.userSessionProvider = userSessionProvider;
            this.userSettingsService = userSettingsService;
            this.userSessionChangeClientNotifier =
                userSessionChangeClientNotifier;
            this.synchronizationConfigurationRetrievingService =
                synchronizationConfigurationRetrievingService;
            this.mediator = mediator;
            this.currentUserSessionDataProvider =
                currentUserSessionDataProvider;
            this.jwtSecurityTokenHandlerUtility =
                jwtSecurityTokenHandlerUtility;
            this.createUserSessionDataSubservice =
                createUserSessionDataSubservice;
            this.synchronizationHandlerScopeProvider =
                synchronizationHandlerScopeProvider;
            this.dbSessionManager = dbSessionManager;

            // Falls back to 4 * 60 * 60 = 14400 seconds (four hours) when the configuration key is
            // absent. Because the target is static, every new instance overwrites it.
            DefaultInMemorySessionDurationInSeconds = configuration.GetValue(
                "UserSession:InMemorySessionDurationInSeconds",
                defaultValue: 4 * 60 * 60);
        }

        /// <summary>
        /// Instance wrapper over the static field, so the sync start date set by
        /// PublishNewUserSessionEvent is visible through any instance.
        /// </summary>
        public DateTime StartSyncDate
        {
            get => _StartSyncDate;
            set => _StartSyncDate = value;
        }

        /// <summary>
        /// Builds the full session contract for the caller. The stored session data is combined
        /// with the current role and mission ids taken from the session settings provider;
        /// CreateUserSessionContract then resolves roles and missions and may drop the mission id.
        /// </summary>
        public async ValueTask<UserSessionContract> GetCurrentUserSession()
        {
            var userSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();


            var currentMissionId =
                currentRoleAndMissionProvider.GetCurrentMissionId();
            var currentRoleId = currentRoleAndMissionProvider.GetCurrentRoleId();

            return await CreateUserSessionContract(userSessionData,
                currentRoleId,
                currentMissionId);
        }

        /// <summary>
        /// Logs out every session whose user id differs from the caller's. For each one it clears
        /// role and mission data, then tells its clients to log out with the session-expired
        /// message key. The session entries themselves are not removed from the context here.
        /// </summary>
        public async Task LogoutAllUsersExceptCurrentUser()
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();

            var currentUserSession = await GetCurrentUserSession();
            // ToList takes a snapshot of the sessions before the loop, so the per-session awaits
            // do not enumerate the context while it may change.
            var userSessions = userSessionDataContext.GetAll().Where(x => x.UserId != currentUserSession.UserId)
                .ToList();
            foreach (var session in userSessions)
            {
                await openRolesAndMissionsManager.ClearUserData(session);

                await securityClientNotifier.ForceUserLogout(session.UserId,
                    new TranslatedClientMessage("UserSession_SessionExpired"));
            }
        }
        /// <summary>
        /// Same clearing and forced logout as above, but selected by user type: only User and
        /// MainUser sessions are affected, and the caller is included if their type matches.
        /// </summary>
        public async Task LogoutAllMainUserAndUsers()
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();

            var userSessions = userSessionDataContext.GetAll().Where(x => x.UserType == TypeOfUserEnum.User || x.UserType == TypeOfUserEnum.MainUser).ToList();
            foreach (var session in userSessions)
            {
                await openRolesAndMissionsManager.ClearUserData(session);

                await securityClientNotifier.ForceUserLogout(session.UserId,
                    new TranslatedClientMessage("UserSession_SessionExpired"));
            }
        }


        /// <summary>
        /// Logs out other users whose department station is in the given list; the caller is always
        /// skipped. The message key can be overridden and defaults to the session-expired key.
        /// </summary>
        public async Task LogoutUsersFromDepartments(List<Guid> departmentId, string clientMessageKey= "UserSession_SessionExpired")
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();

            var currentUserSession = await GetCurrentUserSession();
            // Sessions without a department station never match, so users with no department are
            // never logged out by this method.
            var userSessions = userSessionDataContext.GetAll().Where(s => s.UserId != currentUserSession.UserId && s.DepartmentStationId.HasValue && departmentId.Contains(s.DepartmentStationId.Value))
                .ToList();
            foreach (var session in userSessions)
            {
                await openRolesAndMissionsManager.ClearUserData(session);

                await securityClientNotifier.ForceUserLogout(session.UserId,
                    new TranslatedClientMessage(clientMessageKey));
            }
        }


        /// <summary>
        /// Records the module the caller last used. Hosted service executors report success without
        /// any change. Otherwise the session data checks the update against the current access
        /// token, and only a successful update is written to the shared context.
        /// </summary>
        public async Task<bool> TryUpdateCurrentUserLastUsedModule(
            ApplicationModuleEnum value)
        {
            var sharedUserSessionContext =
                userSessionProvider.GetSharedUserSessionDataContext();
            // The shared context is disposed only if it implements IAsyncDisposable; otherwise the
            // cast yields null and the using does nothing.
            await using var sharedDisposable = sharedUserSessionContext as IAsyncDisposable;


            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();
            // Service-executor sessions are not tracked per module, so they short-circuit with
            // true and the shared context is not touched.
            if (currentUserSessionData.UserType.Is(TypeOfUserEnum.HostedServiceExecutor))
            {
                return true;
            }
            var result =
                currentUserSessionData.TryUpdateLastUsedModule(
                    await accessTokenProvider.GetCurrentUserAccessToken(),
                    value);

            // The shared context is written only when the session data accepted the update, so a
            // rejected token leaves the stored session unchanged.
            if (result)
            {
                sharedUserSessionContext.UpdateSession(
                    currentUserSessionData
                        .UserId,
                    currentUserSessionData);
            }

            return result;
        }

        /// <summary>
        /// Refreshes the caller's last-activity date at most once per refresh interval. Calls
        /// inside the interval, and calls from hosted service executors, return true without doing
        /// anything. A successful refresh updates the shared context, notifies session-change
        /// listeners and publishes an Update mission action event with no mission.
        /// </summary>
        public async Task<bool> TryUpdateCurrentUserLastActivityDate()
        {
            var sharedUserSessionContext =
                userSessionProvider.GetSharedUserSessionDataContext();
            await using var sharedDisposable = sharedUserSessionContext as IAsyncDisposable;


            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();
            if (currentUserSessionData.UserType.Is(TypeOfUserEnum.HostedServiceExecutor))
            {
                return true;
            }
            // Example: a last activity at 10:00:00 checked at 10:00:45 is 45 seconds old, which is
            // not more than 60, so nothing happens and true is returned. The same check at
            // 10:01:30 is 90 seconds old, so a refresh is attempted.
            if (ShouldNotify(currentUserSessionData.LastActivityDate))
            {
                var result =
                    currentUserSessionData.TryRefreshLastActivityDate(
                        await accessTokenProvider.GetCurrentUserAccessToken());

                if (result)
                {
                    sharedUserSessionContext.UpdateSession(
                        currentUserSessionData
                            .UserId,
                        currentUserSessionData);
                    await userSessionChangeClientNotifier.Notify(
                        new UserSessionChangeEvent(
                            ActionTypeEnum.Update,
                            currentUserSessionData.UserId));


                    // An Update event with a null mission and an empty destination carries the
                    // activity refresh to other synchronization clients. SiteId.Value throws if
                    // the session has no site.
                    var parm = new MissionAktionEventContract
                    {
                        Type = ActionTypeEnum.Update,
                        UserId = currentUserSessionData
                            .UserId,
                        MissionId = null,
                        IsForStarting = false,
                        Destination = "",
                        SynchronizationClientName = currentUserSessionData
                            .SynchronizationClientName,
                        SiteId = currentUserSessionData.SiteId.Value
                    };

                    await PublishMissionAktionEvent(parm);
                }

                return result;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Reports whether the caller's access token is still the one stored in their session. A
        /// mismatch means a newer login has replaced it. In that case place operators are told they
        /// can overtake the session, and the mobile flag is passed on.
        /// </summary>
        public async Task<UsersSessionTokenConsistencyValidationResult>
            ValidateCurrentUserTokenConsistency()
        {
            await using var context =
                userSessionProvider.GetSharedUserSessionDataContext();
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();
            // Hosted service executors always pass. Other users pass only when the hash of the
            // presented token equals the stored AccessTokenHash.
            if (currentUserSessionData.UserType == TypeOfUserEnum.HostedServiceExecutor || (await accessTokenProvider.GetCurrentUserAccessTokenHash()).Equals(
                    currentUserSessionData.AccessTokenHash))
            {
                return new UsersSessionTokenConsistencyValidationResult(true);
            }

            var synchronizationConfiguration =
                await
                    synchronizationConfigurationRetrievingService
                        .GetLatestConfiguration();
            // Only the PlaceOperator user type may take over a session whose token no longer
            // matches.
            var canOvertakeSession = currentUserSessionData.UserType
                .Is(TypeOfUserEnum.PlaceOperator);
            return
                new UsersSessionTokenConsistencyValidationResult(false)
                {
                    CanOvertakeSession = canOvertakeSession,
                    IsMobileSession = currentUserSessionData.IsMobileSession,
                };
        }

        /// <summary>
        /// Opens a mission for the caller with the selected roles. The order is: publish the
        /// OpenMission event, record the open mission, set the active roles (taking over the listed
        /// ones), store the mission as the user's last mission, then notify clients and mobile
        /// listeners. The result reports the roles that were skipped.
        /// </summary>
        public async Task<OpenMissionResultContract> OpenMission(Guid missionId,
            MissionCategoryEnum missionCategory,
            IEnumerable<Guid> selectedRoleIds,
            IEnumerable<Guid> rolesIdsToTakeover,
            bool isOpenedInReadonly, bool isPartlyShared)
        {
            ArgumentNullException.ThrowIfNull(selectedRoleIds);

            var userSessionData = await
                currentUserSessionDataProvider.GetCurrentUserSessionData();
            var currentMissionId =
                currentRoleAndMissionProvider.GetCurrentMissionId();
            var currentRoleId = currentRoleAndMissionProvider.GetCurrentRoleId();

            // Both id sequences are materialized once, so the same lists go into the event, the
            // role assignment and the mobile notification.
            var roles = selectedRoleIds.ToList();
            var rolesToTakeover = rolesIdsToTakeover.ToList();

            var parm =
                new MissionAktionEventContract
                {
                    Type = ActionTypeEnum.OpenMission,
                    UserId = userSessionData.UserId,
                    MissionId = missionId,
                    IsForStarting = false,
                    Destination = "",
                    SynchronizationClientName = userSessionData
                        .SynchronizationClientName,
                    OpenMissionContract =
                        new OpenMissionContract()
                        {
                            MissionId = missionId,
                            RolesIds = roles,
                            RolesIdsToTakeover = rolesToTakeover,
                            IsOpendInreadOnly = isOpenedInReadonly,
                        },
                    SiteId = userSessionData.SiteId.Value
                };

            // The event is published before any local state changes. If publishing throws, nothing
            // is recorded locally for this mission.
            await PublishMissionAktionEvent(parm);

            // The read-only flag is stored with the open mission, so other code can tell read-only
            // openings from editable ones.
            await openRolesAndMissionsManager.AddUserOpenMissionId(
                userSessionData,
                missionId, isOpenedInReadonly);

            var skippedRolesResult =
                await openRolesAndMissionsManager.SetUserActiveRoleIdsAsync(
                    userSessionData,
                    roles, rolesToTakeover);

            await userSettingsService.SetUserSetting(f => f.LastMissionId,
                missionId);


            await securityClientNotifier.MissionRolesChanged(
                new MissionRolesChangedContract(userSessionData.UserId,
                    missionId));

            await userSessionChangeClientNotifier.Notify(
                new UserSessionChangeEvent(ActionTypeEnum.Update,
                    userSessionData.UserId));

            // Fetches all of the user's open missions after the change, so the mobile notification
            // carries the complete set and not just the mission opened here.
            var missions =
                await openRolesAndMissionsManager.GetUserOpenedMissions(
                    userSessionData);


            // Sent as active (true) with the selected roles; nothing is published when the session
            // is not mobile.
            await NotifyAboutMobileSessionChangedGrpcClient(
                userSessionData.IsMobileSession, userSessionData.UserId,
                userSessionData.DepartmentStationId, roles,
                missions.Select(s => s.MissionId).ToList(), true);

            var result = new OpenMissionResultContract(true)
            {
                    IsReadonly = isOpenedInReadonly, 
                    IsPartlyShared=isPartlyShared,
                    SkippedRoles = skippedRolesResult.SkippedRoles,
                    MissionCategory = missionCategory
            };
            return result;
        }

        /// <summary>
        /// Replaces the caller's active roles without a mission. Guid.Empty is first recorded as
        /// the open mission id, not read-only, and then the roles are set with no roles to take
        /// over. The manager's result, including any skipped roles, is returned as is.
        /// </summary>
        public async Task<SetActiveRolesResultContract> SetUserActiveRoleIds(
            IEnumerable<Guid> roleIds)
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            var currentMissionId =
                currentRoleAndMissionProvider.GetCurrentMissionId();
            var currentRoleId = currentRoleAndMissionProvider.GetCurrentRoleId();

            await openRolesAndMissionsManager.AddUserOpenMissionId(
                currentUserSessionData,
                Guid.Empty, false);

            var setActiveRolesResult =
                await openRolesAndMissionsManager.SetUserActiveRoleIdsAsync(
                    currentUserSessionData, roleIds, []);


            return setActiveRolesResult;
        }

        /// <summary>
        /// Closes a mission for the caller. The order is: remove it from the open missions, notify
        /// role-change and session-change listeners, send the remaining missions and roles to
        /// mobile listeners, and only then publish the CloseMission event.
        /// </summary>
        public async Task<OperationResultContract> CloseMission(
            Guid missionId)
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            await openRolesAndMissionsManager.RemoveUserOpenMissionId(
                currentUserSessionData,
                missionId);

            await securityClientNotifier.MissionRolesChanged(
                new MissionRolesChangedContract(
                    currentUserSessionData.UserId,
                    missionId));

            // A Delete change event is raised even though the session itself stays; listeners
            // receive Delete for a mission close as well as for a session removal.
            await userSessionChangeClientNotifier.Notify(
                new UserSessionChangeEvent(ActionTypeEnum.Delete,
                    currentUserSessionData.UserId));

            var missions =
                await openRolesAndMissionsManager.GetUserOpenedMissions(
                    currentUserSessionData);

            // Roles are read again after the removal, so the mobile notification reflects the
            // state after closing.
            var roleIds =
                (await openRolesAndMissionsManager.GetUserActiveRoles(
                    currentUserSessionData)).Select(s => s.RoleId).ToList();


            await NotifyAboutMobileSessionChangedGrpcClient(
                currentUserSessionData.IsMobileSession,
                currentUserSessionData.UserId,
                currentUserSessionData.DepartmentStationId,
                roleIds,
                missions.Select(s => s.MissionId).ToList(), true);


            // Published last, unlike OpenMission. If publishing fails here, the local close has
            // already taken effect.
            var parm = new MissionAktionEventContract
            {
                Type = ActionTypeEnum.CloseMission,
                UserId = currentUserSessionData
                    .UserId,
                MissionId = missionId,
                IsForStarting = false,
                Destination = "",
                SynchronizationClientName = currentUserSessionData
                    .SynchronizationClientName,
                SiteId = currentUserSessionData.SiteId.Value
            };

            await PublishMissionAktionEvent(parm);


            return new OperationResultContract();
        }

        /// <summary>
        /// Applies a CloseMission received from another client to the given session. It follows the
        /// same local steps and notifications as CloseMission but publishes no event.
        /// </summary>
        public async Task<OperationResultContract> CloseMissionFromEvent(
            UserSessionData session, Guid missionId)
        {
            await openRolesAndMissionsManager.RemoveUserOpenMissionId(
                session,
                missionId);

            await securityClientNotifier.MissionRolesChanged(
                new MissionRolesChangedContract(
                    session.UserId,
                    missionId));

            await userSessionChangeClientNotifier.Notify(
                new UserSessionChangeEvent(ActionTypeEnum.Delete,
                    session.UserId));

            var missions =
                await openRolesAndMissionsManager.GetUserOpenedMissions(
                    session);

            var roleIds =
                (await openRolesAndMissionsManager.GetUserActiveRoles(
                    session)).Select(s => s.RoleId).ToList();


            await NotifyAboutMobileSessionChangedGrpcClient(
                session.IsMobileSession,
                session.UserId,
                session.DepartmentStationId,
                roleIds,
                missions.Select(s => s.MissionId).ToList(), true);


            return new OperationResultContract();
        }

        /// <summary>
        /// Changes readiness on one of the caller's active roles through the manager. No change
        /// event, mobile notification or mission action event is raised here.
        /// </summary>
        public async Task ChangeCurrentUserActiveRoleReadiness(
            Guid roleId, ReadinessTypeEnum readiness)
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            await openRolesAndMissionsManager
                .ChangeUserActiveRoleReadinessAsync(
                    currentUserSessionData,
                    roleId, readiness);
        }

        /// <summary>
        /// Changes readiness for any user's role and publishes the change. An unknown user id
        /// returns silently. The event is published whatever the manager did, because its result is
        /// not checked.
        /// </summary>
        public async Task ChangeUserActiveRoleReadiness(Guid userId,
            Guid roleId, ReadinessTypeEnum readiness)
        {
            var userSessionData = await GetUserSession(userId);
            if (userSessionData == null)
            {
                return;
            }

            await openRolesAndMissionsManager
                .ChangeUserActiveRoleReadinessAsync(
                    userSessionData,
                    roleId, readiness);

            var parm = new MissionAktionEventContract
            {
                Type = ActionTypeEnum.ChangeUserActiveRoleReadiness,
                UserId = userId,
                ChangeRoleReadinessContract =
                    new ChangeRoleReadinessContract
                    {
                        RoleId = roleId,
                        UserId = userId,
                        Readiness = readiness
                    },
                SynchronizationClientName = userSessionData
                    .SynchronizationClientName,
                SiteId = userSessionData.SiteId.Value
            };
            await PublishMissionAktionEvent(parm);
        }

        /// <summary>
        /// Event-side counterpart of ChangeUserActiveRoleReadiness: it applies the change when the
        /// session exists and publishes nothing.
        /// </summary>
        public async Task ChangeUserActiveRoleReadinessFromEvent(Guid userId,
            Guid roleId, ReadinessTypeEnum readiness)
        {
            var userSessionData = await GetUserSession(userId);
            if (userSessionData != null)
            {
                await openRolesAndMissionsManager
                    .ChangeUserActiveRoleReadinessAsync(
                        userSessionData,
                        roleId, readiness);
            }
        }


        /// <summary>
        /// Each of these four role queries hands the caller's session to the manager and copies the
        /// result into an immutable list. Later changes to manager state therefore do not show
        /// through the returned sequence.
        /// </summary>
        public async Task<IEnumerable<UserActiveRoleContract>>
            GetCurrentDepartmentActiveRoles(bool allowResources = false)
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            var contracts =
                await openRolesAndMissionsManager
                    .GetCurrentDepartmentActiveRoles
                        (currentUserSessionData, allowResources);

            return contracts.ToImmutableList();
        }

        public async Task<IEnumerable<UserActiveRoleContract>>
            GetCurrentDepartmentActiveRolesInMission(Guid missionId,
                bool allowResources = false)
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            var contracts =
                await openRolesAndMissionsManager
                    .GetCurrentDepartmentActiveRolesInMission
                        (currentUserSessionData, missionId, allowResources);

            return contracts.ToImmutableList();
        }

        public async Task<IEnumerable<UserActiveRoleContract>>
            GetAnyDepartmentActiveRoles(bool allowResources = false)
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            var contracts =
                await openRolesAndMissionsManager
                    .GetAnyDepartmentActiveRoles
                        (currentUserSessionData, allowResources);

            return contracts.ToImmutableList();
        }

        public async Task<IEnumerable<UserActiveRoleContract>>
            GetAnyDepartmentActiveRolesInMission(Guid missionId,
                bool allowResources = false)
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            var contracts =
                await openRolesAndMissionsManager
                    .GetAnyDepartmentActiveRolesInMission
                        (currentUserSessionData, missionId, allowResources);

            return contracts.ToImmutableList();
        }

        /// <summary>
        /// Collects resource ids linked to a mission from two sources: sessions with that mission
        /// open, and active roles in the mission across all departments, including resource roles.
        /// Sessions with no user type or a forbidden user type are excluded from the first source.
        /// </summary>
        public async Task<List<Guid>> GetAnyActiveResourcesInMission(
            Guid missionId)
        {
            // get session data from all users
            var activeUsers = await GetUsersSessions();

            var resourceIdsFromSessions = activeUsers
                .Where(user =>
                    user.UserType.HasValue &&
                    user.OpenedMissions.Any(n => n.MissionId == missionId) &&
                    user.ResourceId.HasValue &&
                    !AuthenticationHelper.ForbiddenUserTypes.Contains(
                        user.UserType.Value))
                .Select(u => u.ResourceId.Value);

            var resourceIdsFromActiveRoles =
                (await GetAnyDepartmentActiveRolesInMission(missionId, true))
                .Where(role => role.ResourceId.HasValue)
                .Select(role => role.ResourceId.Value);

            // Union removes duplicates. Sessions yielding {A, B} and roles yielding {B, C} give
            // [A, B, C].
            var allResourceIds = resourceIdsFromSessions
                .Union(resourceIdsFromActiveRoles).ToList();

            return allResourceIds;
        }

        /// <summary>
        /// Returns the caller's site id. A session without a site is treated as unauthorized and an
        /// UnauthorizedAccessException is thrown.
        /// </summary>
        public async Task<Guid> GetCurrentSiteIdAuthorized()
        {
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();

            if (!currentUserSessionData.SiteId.HasValue)
            {
                throw new UnauthorizedAccessException();
            }

            return currentUserSessionData.SiteId.Value;
        }


        /// <summary>
        /// Non-throwing form of GetCurrentUserSession: any exception during lookup or contract
        /// building gives null.
        /// </summary>
        public async Task<UserSessionContract> TryGetCurrentSession()
        {
            try
            {
                return await GetCurrentUserSession();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sets whether a user is present in a role. The flag i continues only when the session
        /// exists and the manager reports a change. The change event and the ChangeRoleIsPresent
        /// mission action event are raised only in that case.
        /// </summary>
        public async Task
            ChangeRoleIsPresent(Guid userId, Guid roleId, bool isPresent)
        {
            var userSessionData = await GetUserSession(userId);

            // The short-circuit keeps the manager from being called with a null session; a missing
            // user leaves i false and the method does nothing.
            var i = (userSessionData != null);
            if (i)
                i = await openRolesAndMissionsManager
                    .ChangeUserActiveRoleIsPresentAsync(userSessionData,
                        roleId,
                        isPresent);

            if (i)
            {
                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Update,
                        userId));

                var parm =
                    new MissionAktionEventContract
                    {
                        Type = ActionTypeEnum.ChangeRoleIsPresent,

                        UserId = userSessionData.UserId,
                        IsForStarting = false,
                        Destination = "",
                        SiteId = userSessionData.SiteId.Value,
                        SynchronizationClientName = userSessionData
                            .SynchronizationClientName,

                        ChangeRoleIsPresentContract =
                            new ChangeRoleIsPresentContract
                            {
                                RoleId = roleId,
                                UserId = userId,
                                IsPresent = isPresent
                            }
                    };

                await PublishMissionAktionEvent(parm);
            }
        }

        /// <summary>
        /// Event-side version of ChangeRoleIsPresent: the same guarded change and change event,
        /// without publishing.
        /// </summary>
        public async Task ChangeRoleIsPresentFromEvent(Guid userId,
            Guid roleId, bool isPresent)
        {
            var userSessionData = await GetUserSession(userId);

            var i = (userSessionData != null);
            if (i)
                i = await openRolesAndMissionsManager
                    .ChangeUserActiveRoleIsPresentAsync(userSessionData,
                        roleId, isPresent);

            if (i)
            {
                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Update,
                        userId));
            }
        }

        /// <summary>
        /// Assigns a substitution role to a user's active role. As with presence, the change event
        /// and the published ChangeRoleSubstitution event depend on the manager reporting a change.
        /// </summary>
        public async Task ChangeRoleSubstitution(Guid userId, Guid roleId,
            Guid roleSubstitutionId)
        {
            var userSessionData = await GetUserSession(userId);

            var i = (userSessionData != null);
            if (i)
                i = await openRolesAndMissionsManager
                    .ChangeUserActiveRoleSubstitutionAsync(userSessionData,
                        roleId, roleSubstitutionId);

            if (i)
            {
                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Update,
                        userId));

                var parm =
                    new MissionAktionEventContract
                    {
                        Type = ActionTypeEnum.ChangeRoleSubstitution,
                        UserId = userSessionData
                            .UserId,
                        IsForStarting = false,
                        Destination = "",
                        SiteId = userSessionData.SiteId.Value,
                        SynchronizationClientName = userSessionData
                            .SynchronizationClientName,
                        ChangeRoleSubstitutionContract =
                            new ChangeRoleSubstitutionContract()
                            {
                                RoleId = roleId,
                                UserId = userId,
                                RoleSubstitutionId = roleSubstitutionId
                            }
                    };

                await PublishMissionAktionEvent(parm);
            }
        }

        /// <summary>
        /// Applies a received substitution change locally; listeners are notified only when the
        /// manager reports a change.
        /// </summary>
        public async Task ChangeRoleSubstitutionFromEvent(Guid userId,
            Guid roleId,
            Guid roleSubstitutionId)
        {
            var userSessionData = await GetUserSession(userId);

            var i = (userSessionData != null);
            if (i)
                i = await openRolesAndMissionsManager
                    .ChangeUserActiveRoleSubstitutionAsync(userSessionData,
                        roleId, roleSubstitutionId);

            if (i)
            {
                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Update,
                        userId));
            }
        }

        /// <summary>
        /// Stores the expected return date for a user's role. Only when the manager reports a
        /// change is it announced to listeners and published as a ChangeRoleExpectedReturnDate
        /// event.
        /// </summary>
        public async Task ChangeRoleExpectedReturnDate(Guid userId, Guid roleId,
            DateTime expectedReturnDate)
        {
            var userSessionData = await GetUserSession(userId);

            var i = (userSessionData != null);
            if (i)
                i = await openRolesAndMissionsManager
                    .ChangeRoleExpectedReturnDate(userSessionData, roleId,
                        expectedReturnDate);

            if (i)
            {
                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Update,
                        userId));

                var parm = new MissionAktionEventContract
                {
                    Type = ActionTypeEnum
                        .ChangeRoleExpectedReturnDate,

                    UserId = userSessionData
                        .UserId,
                    IsForStarting = false,
                    Destination = "",
                    SynchronizationClientName = userSessionData
                        .SynchronizationClientName,
                    ChangeRoleExpectedReturnDateContract =
                        new ChangeRoleExpectedReturnDateContract
                        {
                            UserId = userSessionData
                                .UserId,
                            RoleId = roleId,
                            ExpectedReturnDate = expectedReturnDate
                        },
                    SiteId = userSessionData.SiteId.Value
                };

                await PublishMissionAktionEvent(parm);
            }
        }

        /// <summary>
        /// Applies a received expected return date locally, with a change event but no publishing.
        /// </summary>
        public async Task ChangeRoleExpectedReturnDateFromEvent(Guid userId,
            Guid roleId,
            DateTime expectedReturnDate)
        {
            var userSessionData = await GetUserSession(userId);

            var i = (userSessionData != null);
            if (i)
                i = await openRolesAndMissionsManager
                    .ChangeRoleExpectedReturnDate(userSessionData, roleId,
                        expectedReturnDate);

            if (i)
            {
                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Update,
                        userId));
            }
        }

        /// <summary>
        /// Removes the caller's own session by user id with an empty message key. notifyAllClients
        /// decides whether the caller's clients get a forced logout.
        /// </summary>
        public async Task RemoveCurrentUserSession(
            bool notifyAllClients = true)
        {
            await using var userSessionDataContext =
                userSessionProvider.GetSharedUserSessionDataContext();
            var currentUserSessionData =
                await currentUserSessionDataProvider
                    .GetCurrentUserSessionData();
            await RemoveUserSession(currentUserSessionData.UserId, "",
                notifyAllClients);
        }

        /// <summary>
        /// Replaces the caller's existing session with a fresh one after another login. The old
        /// state is read first, then the old session is removed, and a new entry built from the
        /// current security context and token is added. Other sessions of the user are forced to
        /// log out, and mobile listeners get the previous roles and missions as inactive.
        /// </summary>
        public async Task OvertakeCurrentUserSession(bool isMobileSession)
        {
            await using var userSessionDataContext =
                userSessionProvider.GetSharedUserSessionDataContext();
            var accessToken =
                await accessTokenProvider.GetCurrentUserAccessToken();
            var siteSecurityContext = securityContextProvider.Get();
            var siteDictionaryKey = (siteSecurityContext as ISiteContext)
                ?.SiteId;

            var currentUserSessionData = await
                currentUserSessionDataProvider.GetCurrentUserSessionData();

            var isCurrentMobileSession =
                currentUserSessionData.IsMobileSession;
            // Missions and roles must be captured before the removal below, because removal clears
            // the user's role and mission data.
            var openedMissions =
                await openRolesAndMissionsManager.GetUserOpenedMissions(
                    currentUserSessionData);
            var activeRoles =
                await openRolesAndMissionsManager.GetUserActiveRoles(
                    currentUserSessionData);

            // Logout of all clients is requested only when running inside a synchronization
            // handler scope; otherwise the old session is removed without a forced logout.
            await RemoveCurrentUserSession(
                synchronizationHandlerScopeProvider
                    .CheckIfInHandlerScope());

            var userSession =
                await NotifyAndCreateNewSessionEntry(siteSecurityContext,
                    siteDictionaryKey.GetValueOrDefault(), isMobileSession, accessToken);

            await userSessionDataContext.AddSession(userSession.UserId,
                userSession);

            var message =
                new TranslatedClientMessage("UserSession_AnotherUserSignedIn");
            // The MD5 hash of the current token goes with the forced logout, alongside the user id
            // and the message.
            var accessTokenHash =
                MD5Helper.CreateMD5(accessToken);
            await securityClientNotifier.ForceUserLogout(
                siteSecurityContext.UserId, message, accessTokenHash);

            // Always sent as a mobile change (true) with isActive false, whatever the old
            // session's mobile flag was.
            await NotifyAboutMobileSessionChangedGrpcClient(true,
                siteSecurityContext.UserId,
                currentUserSessionData.DepartmentStationId,
                activeRoles.Select(s => s.RoleId).ToList(),
                openedMissions.Select(s => s.MissionId).ToList(), false);
        }

        /// <summary>
        /// Converts every stored session into a base contract with roles and missions. Each
        /// conversion awaits the manager twice, so the cost grows with the number of sessions.
        /// </summary>
        public async Task<List<BaseUserSessionContract>> GetUsersSessions()
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();
            var usersSessionContracts = new List<BaseUserSessionContract>();
            foreach (var userSessionData in userSessionDataContext.GetAll())
                usersSessionContracts.Add(
                    await CreateBaseUserSessionContract(userSessionData));

            return usersSessionContracts;
        }

        /// <summary>
        /// Like GetUsersSessions, but keeps only sessions whose synchronization client name equals
        /// this client's name.
        /// </summary>
        public async Task<List<BaseUserSessionContract>>
            GetUsersSessionsForCurrentClient()
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();
            var usersSessionContracts = new List<BaseUserSessionContract>();
            foreach (var userSessionData in userSessionDataContext.GetAll())
            {
                if (userSessionData.SynchronizationClientName ==
                    synchronizationSettingsService
                        .GetSynchronizationClientInfo().ClientName)
                {
                    usersSessionContracts.Add(
                        await
                            CreateBaseUserSessionContract(userSessionData));
                }
            }

            return usersSessionContracts;
        }

        /// <summary>
        /// Filters GetUsersSessions down to sessions that have a user type and whose type is not in
        /// AuthenticationHelper.ForbiddenUserTypes.
        /// </summary>
        public async Task<List<BaseUserSessionContract>>
            GetActiveUsersSessions()
        {
            var activeUsers = await GetUsersSessions();

            return activeUsers.Where(user =>
                user.UserType.HasValue &&
                !AuthenticationHelper.ForbiddenUserTypes.Contains(user
                    .UserType.Value)).ToList();
        }

        /// <summary>
        /// Logs out sessions on this or a named client, except those in the departments to skip.
        /// Sessions with no department are never logged out. An empty or null client name matches
        /// every client. A null or empty message falls back to the session-expired key.
        /// </summary>
        public async Task LogoutAllUsersExceptSpecificDepartments(
            string synchronizationClientName,
            IEnumerable<Guid> idsOfDepartmentsToSkipLoggingOut,
            string clientMessage)
        {
            idsOfDepartmentsToSkipLoggingOut ??= Array.Empty<Guid>();
            var message =
                new TranslatedClientMessage(
                    clientMessage.DefaultIfIsNullOrEmpty(
                        "UserSession_SessionExpired"));

            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();

            // Example: with skip list {D1} and client name empty, a session in D2 on any client is
            // cleared and logged out, while sessions in D1 and sessions without a department are
            // kept.
            foreach (var session in userSessionDataContext.GetAll())
                if (session.DepartmentStationId.HasValue &&
                    !idsOfDepartmentsToSkipLoggingOut.Contains(session
                        .DepartmentStationId.Value) &&
                    (string.IsNullOrEmpty(
                         synchronizationClientName) ||
                     synchronizationClientName == session
                         .SynchronizationClientName))
                {
                    await openRolesAndMissionsManager.ClearUserData(session);
                    await securityClientNotifier.ForceUserLogout(
                        session.UserId,
                        message);
                }
        }

        /// <summary>
        /// Returns the full contract for a given user, or null when no session exists. No current
        /// role or mission id is passed in.
        /// </summary>
        public async Task<UserSessionContract> FindUserSession(Guid userId)
        {
            var userSessionData = await GetUserSession(userId);
            if (userSessionData != null)
            {
                return await CreateUserSessionContract(userSessionData,
                    findUserSession: true);
            }

            return null;
        }

        /// <summary>
        /// Looks up one session by user id in the user session data context; callers check the
        /// result for null.
        /// </summary>
        public async Task<UserSessionData> GetUserSession(
            Guid userId)
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();
            var userSessionData = userSessionDataContext.GetSingle(userId);
            return userSessionData;
        }

        /// <summary>
        /// Sends every stored session through RemoveUserFromMission. Users who did not have the
        /// mission open still receive the forced exit.
        /// </summary>
        public async Task RemoveAllUsersFromMission(Guid missionId,
            string exitMessage)
        {
            await using var userSessionContext =
                await userSessionProvider.GetUserSessionDataContext();

            var allUsersSessions = userSessionContext.GetAll();

            foreach (var userSession in allUsersSessions)
            {
                await RemoveUserFromMission(missionId,
                    userSession.UserId, exitMessage);
            }
        }

        /// <summary>
        /// Removes the mission from the user's open missions if a session exists, then always sends
        /// a forced exit with the given message key.
        /// </summary>
        public async Task RemoveUserFromMission(Guid missionId, Guid userId,
            string exitMessage)
        {
            var userSession = await GetUserSession(userId);
            if (userSession != null)
                await openRolesAndMissionsManager.RemoveUserOpenMissionId(
                    userSession,
                    missionId);

            await securityClientNotifier.ForceExitFromMission(userId, missionId,
                new TranslatedClientMessage(exitMessage));
        }

        /// <summary>
        /// Returns the manager's active mission ids for the site as an immutable copy.
        /// </summary>
        public async Task<IEnumerable<Guid>> GetIdsOfActiveMissions(
            Guid? siteId)
        {
            var ids = await openRolesAndMissionsManager.GetIdsOfActiveMissions(
                siteId);
            return ids.ToImmutableList();
        }

        /// <summary>
        /// Lists only sessions flagged IsSynchronizationClientSession, converted to base contracts.
        /// </summary>
        public async Task<List<BaseUserSessionContract>>
            GetSynchronizationSessions()
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();
            var usersSessionData = userSessionDataContext.GetAll().Where(a => a.IsSynchronizationClientSession);
            var usersSessionContracts = new List<BaseUserSessionContract>();

            foreach (var userSessionData in usersSessionData)
                usersSessionContracts.Add(
                    await CreateBaseUserSessionContract(userSessionData));

            return usersSessionContracts;
        }

        /// <summary>
        /// Removes one expired session and returns true if it was removed. Only User and MainUser
        /// sessions with a recorded activity date qualify. A session marked to be logged out is
        /// removed at once. Otherwise it expires when its last activity plus the largest threshold
        /// among its active roles has passed, and a threshold of -1 means it never expires.
        /// </summary>
        public async Task<bool> CheckAndRemoveUserSessionExpiration(
            UserSessionData p)
        {
            // DateTime.MinValue marks a session with no recorded activity; it is never expired
            // here.
            if (p.UserType is not (TypeOfUserEnum.User or TypeOfUserEnum.MainUser) ||
                p.LastActivityDate == DateTime.MinValue)
                return false;

            await using var userSessionDataContext = await userSessionProvider.GetUserSessionDataContext();
            if (!p.ShouldBeLoggedOut)
            {
                var activeRoles =
                    await openRolesAndMissionsManager.GetUserActiveRoles(p);
                var expirationThresholdInSeconds =
                    await GetMaxSessionExpirationThresholdFromRole(activeRoles);

                // -1 comes back when any active role has an unlimited session, so the session
                // stays.
                if (expirationThresholdInSeconds == -1)
                {
                    return false;
                }

                // Example: last activity at 10:00 with a threshold of 1800 seconds gives
                // valid-until 10:30. At 10:20 the session is kept; at 10:31 it is removed with the
                // session-expired key.
                var sessionValidUntil = p.LastActivityDate.AddSeconds(
                    expirationThresholdInSeconds);

                if (sessionValidUntil > DateTime.UtcNow)
                {
                    return false;
                }
            }

            await RemoveUserSession(p.UserId,
                "UserSession_SessionExpired");
            return true;
        }

        /// <summary>
        /// Finds the session threshold for a set of active roles. Roles without a configuration or
        /// without a threshold are ignored. Any -1 returns -1 at once. Otherwise the largest value
        /// wins, and the default duration is used when none was found.
        /// </summary>
        private async Task<int> GetMaxSessionExpirationThresholdFromRole(
            IEnumerable<UserActiveRoleContract> activeRoles)
        {
            var roleConfigurations =
                await roleConfigurationManager.GetRoleConfigurations();

            // Zero is the "nothing configured" marker that the end of this method swaps for the default. A
            // non-zero start value would hide that case.
            const int maxRoleSessionThresholdFromConfig = 0;
            var roleSessionThreshold = maxRoleSessionThresholdFromConfig;

            foreach (var activeRole in activeRoles)
            {
                if (!roleConfigurations.TryGetValue(activeRole.RoleId,
                        out var roleConfig))
                {
                    continue;
                }

                if (roleConfig.SessionExpirationThresholdInSeconds
                    is { } threshold)
                {
                    // -1 wins over every other value, even ones already seen, so one unlimited
                    // role keeps the whole session alive.
                    if (threshold == -1)
                        return -1;

                    // Example: thresholds 600 and 1800 plus one unconfigured role give 1800. With
                    // no configured thresholds the value stays 0 and becomes 14400 when the
                    // default is used.
                    roleSessionThreshold =
                        Math.Max(roleSessionThreshold, threshold);
                }
            }

            if (roleSessionThreshold == 0)
                roleSessionThreshold = DefaultInMemorySessionDurationInSeconds;

            return roleSessionThreshold;
        }

        /// <summary>
        /// Runs the expiry check on every stored session. Sessions that are removed go through
        /// RemoveUserSession with its notifications.
        /// </summary>
        public async Task RemoveExpiredUserSessions()
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();

            foreach (var p in userSessionDataContext.GetAll())
            {
                await CheckAndRemoveUserSessionExpiration(p);
            }
        }

        /// <summary>
        /// Walks the mobile roles dictionary by site, department and user and clears users whose
        /// activity is too old. Users with nothing open use the default duration; others use their
        /// roles' threshold. A newer database activity date keeps the user. Cleared users get an
        /// inactive mobile notification.
        /// </summary>
        public async Task RemoveExpiredMobileRoles()
        {
            var mobileRoles = await GetMobileUserOpenRolesDic();

            var now = DateTime.UtcNow;
            var expirationTs =
                TimeSpan.FromSeconds(DefaultInMemorySessionDurationInSeconds);

            foreach (var (siteId, deptDic) in mobileRoles)
            foreach (var (deptId, userDic) in deptDic)
            foreach (var (userId, status) in userDic)
            {
                // Example with the default of 14400: a user with no roles or missions idle for 5
                // hours is expired. A user whose roles give a threshold of -1 never expires,
                // because the "not -1" pattern fails and isExpired is false.
                var isExpired =
                    status.ActiveRoles.Count == 0 &&
                    status.OpenMissions.Count == 0
                        ? now - status.LastActive > expirationTs
                        : await
                              GetMaxSessionExpirationThresholdFromRole(
                                  status.ActiveRoles.Values
                                      .Select(r => r.ToContract())) is
                              { } thresholdSeconds and not -1 &&
                          now -
                          status.LastActive >
                          TimeSpan.FromSeconds(thresholdSeconds);

                if (!isExpired)
                    continue;

                // check for newer DB activity
                var dbLastActive =
                    await dbSessionManager.GetMobileRoleLastActiveFromDbAsync(
                        siteId,
                        deptId, userId);
                // A database date later than the in-memory one means the user acted elsewhere, so
                // the in-memory date is treated as stale and the user is kept.
                if (dbLastActive.HasValue &&
                    dbLastActive.Value > status.LastActive)
                    continue;

                // gather on roleIds, missionIds, call OpenRolesAndMissionsManager
                var roleIds = status.ActiveRoles.Keys.ToList();
                var missionIds = status.OpenMissions.Select(m => m.MissionId)
                    .ToList();
                // ClearUserData takes a session object, so one is built from just the dictionary
                // keys and the mobile flag.
                var syntheticSession =
                    new UserSessionData
                    {
                        UserId = userId,
                        SiteId = siteId,
                        DepartmentStationId = deptId,
                        IsMobileSession = true
                    };

                await openRolesAndMissionsManager.ClearUserData(
                    syntheticSession);

                // then push via gRPC notification
                await NotifyAboutMobileSessionChangedGrpcClient(
                    true, userId, deptId,
                    roleIds, missionIds, false);
            }
        }

        /// <summary>
        /// Removes a user's session from both stores. Cleanup and notifications follow only if the
        /// regular context actually held a session: data is cleared, a Delete change event is sent,
        /// optionally a forced logout with the given key, and an inactive mobile notification with
        /// empty lists.
        /// </summary>
        public async Task RemoveUserSession(Guid userId,
            string clientTranslatedMessage, bool notifyAllClients = true)
        {
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();

            // Its result decides whether the cleanup below runs; the shared-context removal is
            // done either way.
            var removedSessionData =
                await userSessionDataContext.RemoveSession(userId);

            await using (var sharedUserSessionContext =
                userSessionProvider.GetSharedUserSessionDataContext())
            {
                await sharedUserSessionContext.RemoveSession(userId);
            }

            if (removedSessionData != null)
            {
                await openRolesAndMissionsManager.ClearUserData(
                    removedSessionData);

                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Delete,
                        userId));

                if (notifyAllClients)
                {
                    await securityClientNotifier.ForceUserLogout(userId,
                        new TranslatedClientMessage(
                            clientTranslatedMessage));
                }

                await NotifyAboutMobileSessionChangedGrpcClient(
                    removedSessionData.IsMobileSession,
                    removedSessionData.UserId,
                    removedSessionData
                        .DepartmentStationId, [], [], false);
            }
        }

        /// <summary>
        /// Swaps a user's stored access token for a refreshed one. The context is resolved from a
        /// security context built from the token claims, not from the ambient one. Returns false
        /// when no session exists or the session data rejects the old token, and writes back only
        /// on success.
        /// </summary>
        public async Task<bool> TryUpdateUserSessionAccessToken(
            ClaimsWithSiteIdContract accessTokenClaims, string oldAccessToken,
            string newAccessToken)
        {
            var siteSecurityContext =
                CreateSecurityContext(accessTokenClaims);

            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext(
                    siteSecurityContext);

            var userSessionData =
                userSessionDataContext.GetSingle(
                    accessTokenClaims.UserId);

            if (userSessionData == null)
            {
                return false;
            }

            var result = userSessionData.TrySetRefreshedAccessToken(
                oldAccessToken,
                newAccessToken);

            if (result)
            {
                userSessionDataContext.UpdateSession(
                    accessTokenClaims.UserId,
                    userSessionData);
            }

            return result;
        }

        /// <summary>
        /// Marks the session of the token's user to be logged out. Removal happens later in
        /// CheckAndRemoveUserSessionExpiration, which skips the threshold check for marked
        /// sessions.
        /// </summary>
        public async Task SetUserToLogout(string accessToken)
        {
            var userId =
                jwtSecurityTokenHandlerUtility.ReadTokenUserId(accessToken);
            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();
            var userSessionData = userSessionDataContext.GetSingle(userId);
            if (userSessionData != null)
            {
                userSessionData.SetUserShouldBeLoggedOut();
                userSessionDataContext.UpdateSession(
                    userId, userSessionData);
            }
        }

        /// <summary>
        /// Decides after a login whether the new token may own the user's session. With no existing
        /// session, a new one is created, announced and added. A replaceable session is overwritten
        /// in place without the Add notification. Otherwise the result reports a multiple-session
        /// conflict, invalid and with nothing stored.
        /// </summary>
        public async Task<CheckUserSessionResultDto> CheckUserSessionAfterLogin(
            CreateTokenResultDto createTokenResult, bool isMobileSession)
        {
            var siteSecurityContext =
                CreateSecurityContext(
                    createTokenResult.AccessTokenClaims);

            await using var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext(
                    siteSecurityContext);

            var currentUserSession =
                userSessionDataContext.GetSingle(
                    createTokenResult.AccessTokenClaims.UserId);

            if (currentUserSession == null)
            {
                var userSessionData =
                    await NotifyAndCreateNewSessionEntry(siteSecurityContext,
                        siteSecurityContext.SiteId, isMobileSession,
                        createTokenResult.AccessToken);

                await userSessionDataContext.AddSession(userSessionData.UserId,
                    userSessionData);

                return new CheckUserSessionResultDto
                {
                    IsMultipleUserSession = false,
                    IsValid = true
                };
            }

            // Example: a stored session without a department and a login whose claims carry one is
            // replaced; two logins that both carry a department, or both lack one, conflict.
            if (ShouldReplaceSession(currentUserSession,
                    siteSecurityContext))
            {
                var userSessionData =
                    await
                        createUserSessionDataSubservice.CreateNewSessionEntry(
                            siteSecurityContext,
                            isMobileSession,
                            createTokenResult.AccessToken);

                userSessionDataContext.UpdateSession(userSessionData.UserId,
                    userSessionData);

                return new CheckUserSessionResultDto
                {
                    IsMultipleUserSession = false,
                    IsValid = true
                };
            }

            return new CheckUserSessionResultDto
            {
                IsMultipleUserSession = true,
                IsValid = false
            };
        }

        /// <summary>
        /// Removes the mission from every session and raises role-change and Delete change events
        /// for each user, including users who did not have it open.
        /// </summary>
        public async Task RemoveOpenedMissionForUsers(Guid missionId)
        {
            await using var userSessionContext =
                await userSessionProvider.GetUserSessionDataContext();

            var allUsersSessions = userSessionContext.GetAll();

            foreach (var userSession in allUsersSessions)
            {
                await openRolesAndMissionsManager.RemoveUserOpenMissionId(
                    userSession, missionId);
                await securityClientNotifier.MissionRolesChanged(
                    new MissionRolesChangedContract(userSession.UserId,
                        missionId));

                await userSessionChangeClientNotifier.Notify(
                    new UserSessionChangeEvent(ActionTypeEnum.Delete,
                        userSession.UserId));
            }
        }

        /// <summary>
        /// Returns true only when strictly more than the refresh interval has passed; a
        /// future-dated activity gives a negative span and false.
        /// </summary>
        private static bool ShouldNotify(DateTime lastActivityDate)
        {
            return ((DateTime.UtcNow - lastActivityDate).TotalSeconds >
                    LastActivityDateRefreshIntervalInSeconds);
        }

        /// <summary>
        /// Publishes a MediatR SessionChangedNotification only for mobile sessions; non-mobile
        /// calls do nothing. The lists are copied so the notification does not share the caller's
        /// lists.
        /// </summary>
        private async Task NotifyAboutMobileSessionChangedGrpcClient(
            bool isMobileSession, Guid userId, Guid? departmentStationId,
            IList<Guid> roles,
            IList<Guid> missionIds, bool isActive)
        {
            if (isMobileSession)
            {
                await mediator.Publish(new SessionChangedNotification()
                {
                    UserId = userId,
                    DepartmentStationId = departmentStationId,
                    RoleIds = roles.ToList(),
                    MissionIds = missionIds.ToList(),
                    IsActive = isActive
                });
            }
        }

        /// <summary>
        /// Builds a new session entry through the subservice and announces an Add change. The entry
        /// is not stored here; callers must add it to a context themselves.
        /// </summary>
        private async Task<UserSessionData>
            NotifyAndCreateNewSessionEntry(
                ISecurityContext securityContext, Guid siteId,
                bool isMobileSession, string providedAccessToken = null)
        {
            var sessionEntry =
                await createUserSessionDataSubservice.CreateNewSessionEntry(
                    securityContext,
                    isMobileSession, providedAccessToken);

            await userSessionChangeClientNotifier.Notify(
                new UserSessionChangeEvent(ActionTypeEnum.Add,
                    securityContext.UserId));

            return sessionEntry;
        }

        /// <summary>
        /// Assembles the full contract from stored session data. Allowed roles come from the role
        /// configurations filtered by the session's allowed ids. Active roles and opened missions
        /// come from the manager. The current mission id is defaulted for mobile sessions and
        /// dropped when that mission is not open.
        /// </summary>
        private async ValueTask<UserSessionContract> CreateUserSessionContract(
            UserSessionData userSessionData, Guid? currentRoleId = null,
            Guid? currentMissionId = null, bool? findUserSession = false)
        {
            var allowedRoles =
                ((await roleConfigurationManager.GetRoleConfigurations())
                    .Where(r => userSessionData.AllowedRoleIds.Contains(r.Key))
                    .Select(m => m.Value)).ToList();

            // Hosted service executors have no tracked roles, so each allowed role is presented as
            // active, present and ready in the session's department.
            var activeRoles =
                userSessionData.UserType == TypeOfUserEnum.HostedServiceExecutor
                    ? allowedRoles.Select(role =>
                        new UserActiveRoleContract
                        {
                            RoleId = role.Id,
                            IsPresent = true,
                            Readiness = ReadinessTypeEnum.Ready,
                            ExpectedReturnDate = null,
                            DepartmentId = userSessionData.DepartmentStationId,
                            UserId = userSessionData.UserId
                        })
                    : await
                        openRolesAndMissionsManager.GetUserActiveRoles(
                            userSessionData);

            var openedMissions =
                (await openRolesAndMissionsManager.GetUserOpenedMissions(
                    userSessionData)).ToList();

            var synchronizationConfiguration =
                await
                    synchronizationConfigurationRetrievingService
                        .GetLatestConfiguration();

            // A mobile session with no current mission falls back to its first opened mission, if
            // any.
            if (userSessionData.IsMobileSession && !currentMissionId.HasValue)
            {
                var firstOpenedMission = openedMissions.FirstOrDefault();

                if (firstOpenedMission != null)
                {
                    currentMissionId = firstOpenedMission.MissionId;
                }
            }

            // Example: current mission M1 with opened missions {M2} gives false, so
            // CurrentMissionId becomes null; with no current mission at all it stays null and the
            // check is true.
            var isCurrentMissionOpenedOrNull = !currentMissionId.HasValue ||
                                               openedMissions.Select(a =>
                                                       a.MissionId)
                                                   .Contains(currentMissionId
                                                       .Value);

            var userSessionContract =
                new UserSessionContract
                {
                    SiteId = userSessionData.SiteId,
                    UserId = userSessionData.UserId,
                    UserType = userSessionData.UserType,
                    AdministratorUserSubtype = userSessionData
                        .AdministratorUserSubtype,
                    ResourceId = userSessionData.ResourceId,
                    DepartmentStationId = userSessionData
                        .DepartmentStationId,
                    AllowedRoles = allowedRoles,
                    ActiveRoles = activeRoles.ToList(),
                    OpenedMissions = openedMissions,

                    CurrentMissionId =
                        isCurrentMissionOpenedOrNull
                            ? currentMissionId
                            : null,
                    CurrentRoleId = currentRoleId,
                    SynchronizationRole = synchronizationConfiguration
                        ?.ConfigurationType,
                    IsMobileSession = userSessionData.IsMobileSession
                };

            return userSessionContract;
        }

        /// <summary>
        /// Builds the lighter per-session contract used by the list queries: identity, department,
        /// activity date, client and server names, last module, and the manager's active roles and
        /// open missions.
        /// </summary>
        private async ValueTask<BaseUserSessionContract>
            CreateBaseUserSessionContract(
                UserSessionData userSessionData)
        {
            var activeRoles =
                await
                    openRolesAndMissionsManager.GetUserActiveRoles(
                        userSessionData);
            var openMissionIds =
                await
                    openRolesAndMissionsManager.GetUserOpenedMissions(
                        userSessionData);

            var userSessionContract =
                new BaseUserSessionContract
                {
                    SiteId = userSessionData.SiteId,
                    UserId = userSessionData.UserId,
                    UserType = userSessionData.UserType,
                    AdministratorUserSubtype = userSessionData
                        .AdministratorUserSubtype,
                    ResourceId = userSessionData.ResourceId,
                    DepartmentStationId = userSessionData
                        .DepartmentStationId,
                    LastActivityDate = userSessionData.LastActivityDate,
                    ActiveRoles = activeRoles.ToList(),
                    IsMobileSession = userSessionData.IsMobileSession,
                    OpenedMissions = openMissionIds
                        .ToList(),
                    SynchronizationClientName = userSessionData
                        .SynchronizationClientName,
                    LastUsedModule = userSessionData.LastUsedModule,
                    ConnectedServerName = userSessionData.ConnectedServerName
                };

            return userSessionContract;
        }

        /// <summary>
        /// Allows a new login to replace an existing session for place operators, or when exactly
        /// one of the stored session and the new context has a department station.
        /// </summary>
        private bool ShouldReplaceSession(
            UserSessionData currentUserSession,
            SiteSecurityContext createdSecurityContext)
        {
            if (currentUserSession == null)
                return true;

            if (currentUserSession.UserType == TypeOfUserEnum.PlaceOperator)
            {
                return true;
            }

            // This is an exclusive-or on HasValue: a change from no department to some department,
            // or the reverse, allows replacement; a change between two different departments does
            // not.
            if ((!currentUserSession.DepartmentStationId.HasValue &&
                 createdSecurityContext.DepartmentStationId.HasValue) ||
                (currentUserSession.DepartmentStationId.HasValue &&
                 !createdSecurityContext.DepartmentStationId.HasValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Turns token claims into a site security context keyed by claim type; a repeated claim
        /// type makes ToDictionary throw.
        /// </summary>
        private SiteSecurityContext CreateSecurityContext(
            ClaimsWithSiteIdContract accessTokenClaims)
        {
            var dictionary = ClaimsHelper.GetClaimsList(accessTokenClaims)
                .ToDictionary(a => a.Type, a => a.Value);
            var siteSecurityContext =
                new SiteSecurityContext(dictionary);
            return siteSecurityContext;
        }


        /// <summary>
        /// Publishes a mission action event through the user session data context. By default the
        /// context is resolved while impersonating the event's site and user under this client's
        /// name, so the event goes out on behalf of that user. With impersonate false the ambient
        /// security context is used.
        /// </summary>
        public async Task PublishMissionAktionEvent(
            MissionAktionEventContract eventContract,
            bool impersonate = true)
        {
            if (!impersonate)
            {
                await FinalizePublishMissionAktionEvent();

                return;
            }

            // The claim takes its site and user from the event, not from the caller, and is
            // stamped with the current UTC time.
            var claim = new ClaimsWithSiteIdContract
            {
                SiteId = eventContract.SiteId,
                CreateDate = DateTime.UtcNow,
                UserId = eventContract.UserId,
                SynchronizationClientName =
                    synchronizationSettingsService
                        .GetSynchronizationClientInfo().ClientName
            };

            // The impersonation scope is disposed after publishing, restoring the previous
            // security context even if publishing throws.
            using (securityContextProvider.Impersonate(claim))
            {
                await FinalizePublishMissionAktionEvent();
            }

            return;

            // The context is resolved inside this local function, so it is looked up under
            // whichever security context is in effect when it runs.
            async Task FinalizePublishMissionAktionEvent()
            {
                var userSessionDataContext =
                    await userSessionProvider.GetUserSessionDataContext();

                await userSessionDataContext.PublishMissionAktionEvent(
                    eventContract);
            }
        }

        /// <summary>
        /// Sets a temporary department override when the provider is the concrete
        /// CurrentUserSessionDataProvider; with any other provider nothing happens. The argument is
        /// returned either way, and passing null sets the override to null.
        /// </summary>
        public async Task<Guid?> OverrideCurrentDepartmentId(Guid? depId = null)
        {
            if (currentUserSessionDataProvider is
                CurrentUserSessionDataProvider userSessionDataProvider)
            {
                userSessionDataProvider.TempOverrideDepartmentStationId = depId;
            }

            return depId;
        }


        /// <summary>
        /// Publishes a session event for the ambient site and the given client name through the
        /// user session data context.
        /// </summary>
        private async Task PublishSessionEvent(string clientName)
        {
            var userSessionDataContext =
                await userSessionProvider.GetUserSessionDataContext();
            var securityContext = securityContextProvider.Get();
            var siteId = (securityContext as ISiteContext).SiteId;
            await userSessionDataContext.PublishSessionEvent(siteId,
                clientName);
        }

        /// <summary>
        /// Adds a received session to the regular context and then to the shared one. A null
        /// session is ignored. Exceptions are caught and not reported, so a failure after the first
        /// add leaves the session in the regular context only.
        /// </summary>
        public async Task AddUserSessionFromEvent(UserSessionData session)
        {
            try
            {
                if (session == null)
                {
                    return;
                }

                var userSessionDataContext =
                    await userSessionProvider.GetUserSessionDataContext();
                await userSessionDataContext.AddSession(session.UserId,
                    session);

                await using var sharedUserSessionContext =
                    userSessionProvider.GetSharedUserSessionDataContext();
                await sharedUserSessionContext.AddSession(session.UserId,
                    session);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Applies a received mission opening to a session: it records the mission and roles,
        /// stores the last mission setting, notifies listeners, and sends an active mobile
        /// notification with the mission's roles. Nothing is published.
        /// </summary>
        public async Task OpenMissionFromEvent(UserSessionData sessionData,
            OpenMissionContract missionContract)
        {
            await
                openRolesAndMissionsManager.AddUserOpenMissionId(
                    sessionData,
                    missionContract.MissionId, missionContract.IsOpendInreadOnly);


            await
                openRolesAndMissionsManager.SetUserActiveRoleIdsAsync(
                    sessionData,
                    missionContract.RolesIds, missionContract.RolesIdsToTakeover);

            await userSettingsService.SetUserSetting(f => f.LastMissionId,
                missionContract.MissionId);


            await securityClientNotifier.MissionRolesChanged(
                new MissionRolesChangedContract(sessionData.UserId,
                    missionContract.MissionId));

            await userSessionChangeClientNotifier.Notify(
                new UserSessionChangeEvent(ActionTypeEnum.Update,
                    sessionData.UserId));

            var missions =
                await
                    openRolesAndMissionsManager.GetUserOpenedMissions(
                        sessionData);


            await NotifyAboutMobileSessionChangedGrpcClient(
                sessionData.IsMobileSession, sessionData.UserId,
                sessionData.DepartmentStationId, missionContract.RolesIds,
                missions.Select(s => s.MissionId).ToList(), true);
        }

        /// <summary>
        /// Merges one received session into both stores. A missing entry is added. An existing
        /// entry is replaced only when the incoming last activity is newer. If the replaced entry
        /// belonged to this client and the new one to another, the local user is forced to log out.
        /// </summary>
        public async Task AddOrUpdateUserSessionFromEvent(
            UserSessionData session)
        {
            try
            {
                var userSessionDataContext =
                    await userSessionProvider.GetUserSessionDataContext();

                var old = userSessionDataContext.GetSingle(session.UserId);
                if (old == null)
                {
                    await userSessionDataContext.AddSession(session.UserId,
                        session);
                }
                else
                {
                    // Example: stored activity 10:00 and incoming 10:05 means the incoming session
                    // wins; incoming 09:55 or an equal time leaves the stored one unchanged.
                    if (old.LastActivityDate < session.LastActivityDate)
                    {
                        await userSessionDataContext.RemoveSession(
                            session.UserId);
                        await userSessionDataContext.AddSession(session.UserId,
                            session);
                        // Only a move to another client triggers the logout, and only when the old
                        // owner is this client, so a user is logged out only on the client that
                        // lost the session.
                        if (old.SynchronizationClientName !=
                            session.SynchronizationClientName)
                        {
                            if (old.SynchronizationClientName ==
                                synchronizationSettingsService
                                    .GetSynchronizationClientInfo()
                                    .ClientName)
                            {
                                var message = new TranslatedClientMessage(
                                    "UserSession_AnotherUserSignedIn");
                                await
                                    securityClientNotifier.ForceUserLogout(
                                        session.UserId,
                                        message);
                            }
                        }
                    }
                }

                // The same newest-wins merge is repeated for the shared context, compared against
                // the shared copy's own activity date.
                await using var sharedUserSessionContext =
                    userSessionProvider.GetSharedUserSessionDataContext();

                var olds =
                    sharedUserSessionContext.GetSingle(session.UserId);
                if (olds == null)
                    await sharedUserSessionContext.AddSession(session.UserId,
                        session);
                else
                {
                    if (olds.LastActivityDate < session.LastActivityDate)
                    {
                        await sharedUserSessionContext.RemoveSession(
                            session.UserId);
                        await sharedUserSessionContext.AddSession(
                            session.UserId,
                            session);
                        if (olds.SynchronizationClientName !=
                            session.SynchronizationClientName)
                        {
                            if (olds.SynchronizationClientName ==
                                synchronizationSettingsService
                                    .GetSynchronizationClientInfo()
                                    .ClientName)
                            {
                                var message = new TranslatedClientMessage(
                                    "UserSession_AnotherUserSignedIn");
                                await
                                    securityClientNotifier.ForceUserLogout(
                                        session.UserId,
                                        message);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Merges a received snapshot: sessions first, then role and mission status, then the
        /// mobile status when present. Errors are logged and rethrown to the caller.
        /// </summary>
        public async Task UpdateUserSessionDicFromEvent(
            MissionAktionEventContract contract)
        {
            try
            {
                await MergeUserSessionDictinary(
                    contract.UserSessionDictinary);
                await MergeRoleSessionDictinary(
                    contract
                        .UserRolesAndMissionsDictionary);

                // The mobile dictionary is optional in the contract; the other two are cast
                // without a null check.
                if (contract.MobileUserRolesAndMissionsDictionary != null)
                    await MergeRoleSessionDictinary(
                        contract.MobileUserRolesAndMissionsDictionary);
            }
            catch (Exception e)
            {
                logger.Error(e, "");
                throw;
            }
        }

        /// <summary>
        /// Merges another client's session dictionary into local state for the caller's site only.
        /// Entries with no client name or the same client name as the current session are skipped.
        /// Unknown users are added. Known users are replaced, with a forced logout, when the
        /// incoming activity is newer.
        /// </summary>
        private async Task MergeUserSessionDictinary(IDictionary dictionary2)
        {
            var newdictionary = dictionary2 as
                ConcurrentDictionary<Guid,
                    ConcurrentDictionary<Guid, UserSessionData>>;

            var current = await GetCurrentUserSession();

            foreach (var item in newdictionary)
            {
                // The outer key is the site id; entries for other sites are not merged.
                if (item.Key != current.SiteId!.Value) continue;
                foreach (var item2 in item.Value)
                {
                    if (string.IsNullOrEmpty(item2.Value
                            .SynchronizationClientName) ||
                        item2.Value
                            .SynchronizationClientName ==
                        current
                            .SynchronizationClientName)
                        continue;

                    var oldSession =
                        await GetUserSession(item2.Value.UserId);
                    if (oldSession == null)
                        await AddUserSessionFromEvent(item2.Value);
                    else
                    {
                        if (oldSession.LastActivityDate <
                            item2.Value.LastActivityDate)
                        {
                            // RemoveUserSession clears the old session's data and logs its clients
                            // out with the another-user-signed-in key before the newer session is
                            // added.
                            await RemoveUserSession(oldSession.UserId,
                                "UserSession_AnotherUserSignedIn");
                            await AddUserSessionFromEvent(item2.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replays another client's role and mission status for users known locally under the same
        /// client name. Only users with no open missions locally are updated. For each received
        /// mission the mission is opened with all received roles, and then readiness, presence,
        /// substitution and expected return date are reapplied through the FromEvent methods.
        /// </summary>
        private async Task MergeRoleSessionDictinary(IDictionary dictionary2)
        {
            var newdictionary = dictionary2 as
                ConcurrentDictionary<Guid,
                    ConcurrentDictionary<Guid,
                        ConcurrentDictionary<Guid,
                            UserRolesAndMissionsStatus>>>;

            var current = await GetCurrentUserSession();

            foreach (var item in newdictionary)
            {
                if (item.Key != current.SiteId!.Value) continue;
                foreach (var item2 in item.Value)
                {
                    foreach (var item3 in item2.Value)
                    {
                        if (string.IsNullOrEmpty(
                                item3.Value
                                    .SynchronizationClientName) ||
                            item3.Value
                                .SynchronizationClientName ==
                            current
                                .SynchronizationClientName)
                            continue;


                        var oldSession =
                            await GetUserSession(item3.Value.UserId);
                        // Skips users who are unknown locally or whose stored client differs from
                        // the entry's client.
                        if (oldSession == null ||
                            oldSession?.SynchronizationClientName !=
                            item3.Value.SynchronizationClientName)
                        {
                            continue;
                        }


                        var active =
                            await
                                openRolesAndMissionsManager
                                    .GetUserActiveRoles(
                                        oldSession);

                        var opendMession =
                            await
                                openRolesAndMissionsManager
                                    .GetUserOpenedMissions(
                                        oldSession);
                        // Users who already have open missions locally are left alone, so local
                        // state is not overwritten.
                        if (opendMession == null ||
                            opendMession.Count() == 0)
                        {
                            foreach (var mission in item3.Value
                                         .GetOpenMissionIds())
                            {
                                await OpenMissionFromEvent(oldSession,
                                    new OpenMissionContract()
                                    {
                                        MissionId = mission,
                                        RolesIds = item3.Value.ActiveRoles
                                            .Select(x => x.Value.RoleId).ToList(),
                                    });
                                // The role states are reapplied once for each opened mission. With
                                // two missions every role gets its readiness, presence and
                                // optional values applied twice.
                                foreach (var role in item3.Value
                                             .ActiveRoles)
                                {
                                    await
                                        ChangeUserActiveRoleReadinessFromEvent
                                            (role.Value.UserId,
                                                role
                                                    .Value.RoleId,
                                                role.Value
                                                    .Readiness);


                                    await ChangeRoleIsPresentFromEvent
                                        (role.Value.UserId,
                                            role.Value
                                                .RoleId, role.Value
                                                .IsPresent);

                                    if (role.Value.SubstitutionRoleId
                                        .HasValue)
                                        await
                                            ChangeRoleSubstitutionFromEvent
                                                (role.Value.UserId, role
                                                    .Value.RoleId,
                                                    role.Value
                                                        .SubstitutionRoleId
                                                        .Value);

                                    if (role.Value
                                        .ExpectedReturnDate.HasValue)
                                        await
                                            ChangeRoleExpectedReturnDateFromEvent
                                                (role.Value.UserId,
                                                    role
                                                        .Value.RoleId,
                                                    role.Value
                                                        .ExpectedReturnDate
                                                        .Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the sync start in the shared static date before publishing the session event.
        /// </summary>
        public async Task PublishNewUserSessionEvent(string clientName)
        {
            StartSyncDate = DateTime.UtcNow;
            await PublishSessionEvent(clientName);
        }

        /// <summary>
        /// Removes a user's session from the shared context when another client reports it. If the
        /// removed session belonged to this client, the local user is forced out. Data is then
        /// cleared, a Delete change is sent, and an inactive mobile notification uses the
        /// contract's mobile flag and department.
        /// </summary>
        public async Task RemoveUserSessionFromEvent(
            SetActiveRolesContract contract)
        {
            if (contract == null)
                return;

            await using var userSessionDataContext =
                userSessionProvider.GetSharedUserSessionDataContext();

            var oldSession =
                userSessionDataContext.GetSingle(contract.UserId);


            if (oldSession != null)
            {
                var removedSessionData =
                    await userSessionDataContext.RemoveSession(contract.UserId);

                await using (var sharedUserSessionContext =
                    userSessionProvider.GetSharedUserSessionDataContext())
                {
                    await sharedUserSessionContext.RemoveSession(contract.UserId);
                }

                if (removedSessionData != null)
                {
                    var currentclient =
                        synchronizationSettingsService
                            .GetSynchronizationClientInfo().ClientName;
                    // The logout goes only to users whose session was owned by this client, so
                    // sessions owned by other clients are dropped without a logout message.
                    if (removedSessionData.SynchronizationClientName ==
                        currentclient)
                    {
                        var message = new TranslatedClientMessage(
                            "UserSession_AnotherUserSignedIn");
                        await securityClientNotifier.ForceUserLogout(
                            removedSessionData.UserId,
                            message);
                    }

                    await openRolesAndMissionsManager.ClearUserData(
                        removedSessionData);

                    await userSessionChangeClientNotifier.Notify(
                        new UserSessionChangeEvent(
                            ActionTypeEnum.Delete,
                            contract.UserId));

                    await NotifyAboutMobileSessionChangedGrpcClient(contract.IsMobileSession, contract.UserId, contract.DepartmentStationId,[],[],false);
                }
            }
        }

        /// <summary>
        /// Returns the live session dictionary instance from the provider; its outer key is the
        /// site id, as MergeUserSessionDictinary relies on.
        /// </summary>
        public async Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>> GetSessionDic()
        {
            var x = userSessionProvider.GetUserSessionDictionary();

            return await x.GetInstance();
        }

        /// <summary>
        /// Returns the live role and mission status dictionary, nested by site, then department,
        /// then user.
        /// </summary>
        public async Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetUserOpenRolesDic()
        {
            var x = userSessionProvider.GetUserOpenRolesAndMissionsDictionary();

            return await x.GetInstance();
        }

        /// <summary>
        /// Returns the mobile counterpart of the status dictionary, with the same site, department
        /// and user nesting used by RemoveExpiredMobileRoles.
        /// </summary>
        public async Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetMobileUserOpenRolesDic()
        {
            var x = userSessionProvider.GetMobileUserOpenRolesAndMissionsDictionary();

            return await x.GetInstance();
        }
    }
}
