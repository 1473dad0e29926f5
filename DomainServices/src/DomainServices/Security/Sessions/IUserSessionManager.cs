/*
 * Declares the operations on user sessions: looking up the session of the current user, a given
 * user or groups of users, logging users out, opening and closing missions, and changing an active
 * role's readiness, presence, substitution and expected return date. Several mutators have a
 * FromEvent counterpart, and four of those pairs take identical arguments. Raw session state is
 * also exposed as nested ConcurrentDictionary maps keyed by Guid. Event publishing belongs to the
 * same contract.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Security;
using DomainModel;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Security;

namespace DomainServices.Security.Sessions;

/// <summary>
/// Claim and role management for a single user
/// </summary>
public interface IUserSessionManager
{
    /// <summary>
    /// This is the only property, and it can be both read and set through the interface, so any
    /// holder of it may change the value.
    /// </summary>
    DateTime StartSyncDate { get; set; }

    /// <summary>
    /// A ValueTask result should be awaited only once, so keep the awaited contract rather than the
    /// task if it is needed again.
    /// </summary>
    ValueTask<UserSessionContract> GetCurrentUserSession();

    /// <summary>
    /// Returns all sessions of all users.
    /// </summary>
    Task<List<BaseUserSessionContract>> GetUsersSessions();

    /// <summary>
    /// Returns all sessions of all active users.
    /// </summary>
    Task<List<BaseUserSessionContract>> GetActiveUsersSessions();

    /// <summary>
    /// Returns all sessions of Users for current client.
    /// </summary>
    Task<List<BaseUserSessionContract>> GetUsersSessionsForCurrentClient();

    /// <summary>
    /// Returns all SynchronizationClient sessions of Users.
    /// </summary>
    Task<List<BaseUserSessionContract>> GetSynchronizationSessions();

    Task RemoveCurrentUserSession(bool notifyAllClients = true);
    /// <summary>
    /// Takes a translation key rather than message text, and like the current-user removal it
    /// notifies all clients unless notifyAllClients is passed as false.
    /// </summary>
    Task RemoveUserSession(Guid userId, string clientMessageTranslationKey, bool notifyAllClients = true);
    Task OvertakeCurrentUserSession(bool isMobileSession);
    Task<UserSessionContract> FindUserSession(Guid userId);
    /// <summary>
    /// Unlike FindUserSession, this returns the infrastructure UserSessionData model instead of the
    /// contract type.
    /// </summary>
    Task<UserSessionData> GetUserSession(Guid userId);

    Task RemoveExpiredUserSessions();
    Task RemoveExpiredMobileRoles();
    Task LogoutAllUsersExceptCurrentUser();
    Task LogoutAllMainUserAndUsers();
    Task LogoutAllUsersExceptSpecificDepartments(string synchronizationClientName, IEnumerable<Guid> idsOfDepartmentsToSkipLoggingOut, string clientMessage);

    /// <summary>
    /// The Try methods report their outcome as a bool that the caller can check.
    /// </summary>
    Task<bool> TryUpdateCurrentUserLastActivityDate();
    Task<UsersSessionTokenConsistencyValidationResult> ValidateCurrentUserTokenConsistency();
    Task<bool> TryUpdateCurrentUserLastUsedModule(ApplicationModuleEnum value);

    Task<CheckUserSessionResultDto> CheckUserSessionAfterLogin(CreateTokenResultDto createTokenResult, bool isMobileSession);
    Task<bool> TryUpdateUserSessionAccessToken(ClaimsWithSiteIdContract accessTokenClaims, string oldAccessToken, string newAccessToken);

    /// <summary>
    /// Selected roles and roles to take over are passed as separate sequences, alongside the
    /// read-only and partly-shared flags.
    /// </summary>
    Task<OpenMissionResultContract> OpenMission(Guid missionId, MissionCategoryEnum missionCategory, IEnumerable<Guid> selectedRoleIds, IEnumerable<Guid> rolesIdsToTakeover, bool isOpenedInReadonly, bool isPartlyShared);
    Task<OperationResultContract> CloseMission(Guid missionId);
    Task<OperationResultContract> CloseMissionFromEvent(UserSessionData session, Guid missionId);

    Task RemoveAllUsersFromMission(Guid missionId, string exitMessage);
    Task RemoveUserFromMission(Guid missionId, Guid userId, string exitMessage);

    Task SetUserToLogout(string accessToken);
    Task RemoveOpenedMissionForUsers(Guid missionId);

    Task ChangeCurrentUserActiveRoleReadiness(Guid roleId, ReadinessTypeEnum readiness);
    Task ChangeUserActiveRoleReadiness(Guid userId, Guid roleId, ReadinessTypeEnum readiness);
    Task ChangeUserActiveRoleReadinessFromEvent(Guid userId, Guid roleId, ReadinessTypeEnum readiness);
    /// <summary>
    /// The four active-role queries differ in department scope and in whether they filter by a
    /// mission, and all four default allowResources to false.
    /// </summary>
    Task<IEnumerable<UserActiveRoleContract>> GetCurrentDepartmentActiveRoles(bool allowResources = false);
    Task<IEnumerable<UserActiveRoleContract>> GetCurrentDepartmentActiveRolesInMission(Guid missionId, bool allowResources = false);
    Task<IEnumerable<UserActiveRoleContract>> GetAnyDepartmentActiveRoles(bool allowResources = false);
    Task<IEnumerable<UserActiveRoleContract>> GetAnyDepartmentActiveRolesInMission(Guid missionId, bool allowResources = false);
    Task<Guid> GetCurrentSiteIdAuthorized();
    /// <summary>
    /// The site id is nullable here, so null is an accepted argument.
    /// </summary>
    Task<IEnumerable<Guid>> GetIdsOfActiveMissions(Guid? siteId);
    Task<UserSessionContract> TryGetCurrentSession();
    Task ChangeRoleIsPresent(Guid userId, Guid roleId, bool isPresent);
    Task ChangeRoleIsPresentFromEvent(Guid userId, Guid roleId, bool isPresent);
    Task ChangeRoleSubstitution(Guid userId, Guid roleId, Guid roleSubstitutionId);
    Task ChangeRoleSubstitutionFromEvent(Guid userId, Guid roleId, Guid roleSubstitutionId);
    Task ChangeRoleExpectedReturnDate(Guid userId, Guid roleId, DateTime expectedReturnDate);
    Task ChangeRoleExpectedReturnDateFromEvent(Guid userId, Guid roleId, DateTime expectedReturnDate);

    /// <summary>
    /// When no key is given, UserSession_SessionExpired is passed as the client message key.
    /// </summary>
    Task LogoutUsersFromDepartments(List<Guid> departmentId, string clientMessageKey = "UserSession_SessionExpired");

    Task<SetActiveRolesResultContract> SetUserActiveRoleIds(IEnumerable<Guid> roleIds);


    Task RemoveUserSessionFromEvent(SetActiveRolesContract contract);
    Task AddUserSessionFromEvent(UserSessionData session);
    Task AddOrUpdateUserSessionFromEvent(UserSessionData session);
    Task UpdateUserSessionDicFromEvent(MissionAktionEventContract contract);
    Task PublishNewUserSessionEvent(string clientName);
    Task OpenMissionFromEvent(UserSessionData sessionData, OpenMissionContract missionContract);
    /// <summary>
    /// Two levels of Guid keys lead to each UserSessionData, while the role maps returned below go
    /// three levels deep to UserRolesAndMissionsStatus.
    /// </summary>
    Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>> GetSessionDic();
    Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetUserOpenRolesDic();
    Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetMobileUserOpenRolesDic();
    Task<bool> CheckAndRemoveUserSessionExpiration(UserSessionData p);
    /// <summary>
    /// Impersonation is on by default, and passing false turns it off for this call.
    /// </summary>
    Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract, bool impersonate = true);
    /// <summary>
    /// Both the argument and the result may be null, and omitting the argument passes null.
    /// </summary>
    Task<Guid?> OverrideCurrentDepartmentId(Guid? depId = null);
    Task<List<Guid>> GetAnyActiveResourcesInMission(Guid missionId);
}
