/*
 * Declares operations on users' active roles and opened missions. Each operation is keyed by a
 * caller's UserSessionData, a site or a department. Read members return UserActiveRoleContract,
 * OpenedMission or mission id views. Change members activate roles or set readiness, presence,
 * substitution or expected return date for one role, and a separate pair of members takes requests
 * that arrive as events.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace MiviZo.Infrastructure.UserSession.Interfaces
{
    public interface IOpenRolesAndMissionsManager
    {
        Task<IEnumerable<UserActiveRoleContract>> GetUserActiveRoles(UserSessionData userSession);
        /// <summary>
        /// Takes the roles to activate and a separate set to take over. The result type carries a
        /// SkippedRoles list.
        /// </summary>
        Task<SetActiveRolesResultContract> SetUserActiveRoleIdsAsync(
            UserSessionData userSession, 
            IEnumerable<Guid> roleIds, 
            IEnumerable<Guid> roleIdsToTakeover);
        Task ChangeUserActiveRoleReadinessAsync(
            UserSessionData userSession,
            Guid roleId,
            ReadinessTypeEnum readiness);
        /// <summary>
        /// Same parameters as ChangeUserActiveRoleReadinessAsync, in the variant named for events.
        /// SetUserActiveRoleIdsAsyncFromEvent instead takes a whole SetActiveRolesContract.
        /// </summary>
        Task ChangeUserActiveRoleReadinessAsyncFromEvent(
            UserSessionData userSession,
            Guid roleId,
            ReadinessTypeEnum readiness);
        /// <summary>
        /// Every department-level query takes allowResources, and the InMission variants add a
        /// mission id.
        /// </summary>
        Task<IEnumerable<UserActiveRoleContract>> GetCurrentDepartmentActiveRoles(UserSessionData userSession,bool allowResources);
        Task<IEnumerable<UserActiveRoleContract>> GetCurrentDepartmentActiveRolesInMission(UserSessionData userSession, Guid missionId,bool allowResources);
        Task<IEnumerable<UserActiveRoleContract>> GetAnyDepartmentActiveRoles(UserSessionData userSession, bool allowResources);

        Task<IEnumerable<UserActiveRoleContract>> GetAnyDepartmentActiveRolesInMission(UserSessionData userSession, Guid missionId, bool allowResources);

        Task<IEnumerable<OpenedMission>> GetUserOpenedMissions(UserSessionData userSession);
        Task AddUserOpenMissionId(UserSessionData userSession, Guid missionId, bool isMissionReadonly);
        Task SetUserActiveRoleIdsAsyncFromEvent(SetActiveRolesContract contract);
        Task RemoveUserOpenMissionId(UserSessionData userSession, Guid missionId);
        Task ClearUserData(UserSessionData userSession);
        Task<IEnumerable<Guid>> GetIdsOfActiveMissions(Guid? siteId);
        /// <summary>
        /// Takes the caller's three-level dictionary, the same shape as the desktop and mobile
        /// dictionaries in MissionAktionEventContract. It returns a map shaped like that
        /// dictionary's innermost level. Site and department may be null.
        /// </summary>
        Task<ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>> GetUsersInDepartmentFromSession(
            ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> sessionDictionary,
            Guid? siteId,
            Guid? departmentId);
        Task<IEnumerable<UserOpenedMissions>> GetDepartmentOpenedMissions(Guid siteId,Guid departmentStationId);
        /// <summary>
        /// These three return a bool status, while the readiness changes return a plain Task.
        /// </summary>
        Task<bool> ChangeRoleExpectedReturnDate(UserSessionData currentUserSession, Guid roleId, DateTime expectedReturnDate);
        Task<bool> ChangeUserActiveRoleSubstitutionAsync(UserSessionData currentUserSession, Guid roleId, Guid roleSubstitutionId);
        Task<bool> ChangeUserActiveRoleIsPresentAsync(UserSessionData currentUserSession, Guid roleId, bool isPresent);
    }
}
