/*
 * Builds CRM lists of active roles from user session data and passes readiness, presence, expected
 * return date and substitution changes on to the user session manager. Each role list, whether
 * taken without a mission filter, for one mission or for one user's session, goes through
 * GetActiveRolesList. That method groups entries by role, loads role, user and department names
 * and per-role task counts in batches, and returns one contract per user and role pair. Entries
 * with a missing name are logged and dropped, so one bad entry does not fail the whole list. The
 * change methods check the contract for null and delegate, and ChangeReadiness targets the current
 * user when no UserId is given.
 */
using Common.Enums;
using Common.Logging;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Interfaces.Mission;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices
{
    internal class CrmService : ICrmService
    {
        private readonly ILogger _logger;
        private readonly IUserSessionManager _userSessionManager;
        private readonly IRepository<Role> _roleRepository;
        private readonly IRepository<User> _userRepository;
        private readonly IRepository<DepartmentStation> _departmentStationRepository;
        private readonly ICrmTaskReceiversSubservice _crmTaskReceiversSubservice;

        public CrmService(
            ILogger logger,
            IUserSessionManager userSessionManager,
            IRepository<Role> roleRepository,
            IRepository<User> userRepository,
            IRepository<DepartmentStation> departmentStationRepository,
            ICrmTaskReceiversSubservice crmTaskReceiversSubservice)
        {
            _logger = logger;
            _userSessionManager = userSessionManager;
            _roleRepository = roleRepository;
            _userRepository = userRepository;
            _departmentStationRepository = departmentStationRepository;
            _crmTaskReceiversSubservice = crmTaskReceiversSubservice;
        }

        public async Task<IEnumerable<CrmMissionActiveRoleContract>> GetMissionActiveRoles(Guid? missionId)
        {
            // The missionId chooses which session query supplies the roles, and it is also passed
            // on so that task counts are limited to the same mission.
            var activeRoles = !missionId.HasValue 
                ? await _userSessionManager.GetAnyDepartmentActiveRoles(false) 
                : await _userSessionManager.GetAnyDepartmentActiveRolesInMission(missionId.Value, false);

            return await GetActiveRolesList(activeRoles, missionId);
        }

        public async Task<IEnumerable<CrmMissionActiveRoleContract>> GetUserActiveRoles(Guid? missionId, Guid userId)
        {
            var userSession = await _userSessionManager.FindUserSession(userId);
            // If the user has not opened the requested mission, the result is an empty list rather
            // than roles from other missions. With no mission given, all of the session's active
            // roles are listed.
            if (missionId.HasValue &&
                !userSession.OpenedMissions.Select(x => x.MissionId).Contains(missionId.Value))
            {
                return [];
            }

            return await GetActiveRolesList(userSession.ActiveRoles, missionId);
        }

        public async Task ChangeReadiness(CrmChangeReadinessContract changeContract)
        {
            if (changeContract == null)
            {
                throw new ArgumentNullException(nameof(changeContract));
            }

            // Without a UserId, the caller changes readiness on their own active role.
            if (changeContract.UserId.HasValue)
            {
                await _userSessionManager.ChangeUserActiveRoleReadiness(
                    changeContract.UserId.Value, changeContract.RoleId, changeContract.Readiness);
            }
            else
            {
                await _userSessionManager.ChangeCurrentUserActiveRoleReadiness(
                    changeContract.RoleId, changeContract.Readiness);
            }
        }

        public async Task ChangeRoleIsPresent(CrmChangeRoleIsPresentContract changeContract)
        {
            if (changeContract == null)
            {
                throw new ArgumentNullException(nameof(changeContract));
            }

            // UserId is read with .Value, so this contract must carry a UserId or an
            // InvalidOperationException is thrown. The same holds for the return date and
            // substitution changes below.
            await _userSessionManager.ChangeRoleIsPresent(
                    changeContract.UserId.Value, changeContract.RoleId, changeContract.IsPresent);
        }

        public async Task ChangeRoleExpectedReturnDate(CrmChangeRoleExpectedReturnDateContract changeContract)
        {
            if (changeContract == null)
            {
                throw new ArgumentNullException(nameof(changeContract));
            }

            await _userSessionManager.ChangeRoleExpectedReturnDate(
                    changeContract.UserId.Value, changeContract.RoleId, changeContract.ExpectedReturnDate);
        }

        public async Task ChangeRoleSubstitution(CrmChangeRoleSubstitutionContract changeContract)
        {
            if (changeContract == null)
            {
                throw new ArgumentNullException(nameof(changeContract));
            }

            await _userSessionManager.ChangeRoleSubstitution(
                    changeContract.UserId.Value, changeContract.RoleId, changeContract.RoleSubstitutionId);
        }

        private async Task<IEnumerable<CrmMissionActiveRoleContract>> GetActiveRolesList(
            IEnumerable<UserActiveRoleContract> activeRoles,
            Guid? missionId)
        {
            // Department names are loaded only when the current user has a department station.
            // Otherwise departmentNames stays null and every contract's DepartmentStation is left
            // null.
            var currentUserSession = await _userSessionManager.GetCurrentUserSession();
            Dictionary<Guid, string> departmentNames = null;
            if (currentUserSession.DepartmentStationId.HasValue)
            {
                var departmentIds = activeRoles.Select(x => x.DepartmentId);
                departmentNames = await _departmentStationRepository.GetMany(d => departmentIds.Contains(d.Id))
                    .ToDictionaryAsync(x => x.Id, x => x.Name);
            }

            // Grouping lets each role's name and task counts be looked up once per role id. For
            // example, entries (R1,U1), (R1,U2) and (R2,U1) give roleIds [R1,R2] and userIds
            // [U1,U2].
            var roleUsers = activeRoles.GroupBy(r => r.RoleId).ToList();
            var roleIds = roleUsers.Select(g => g.Key).ToList();
            var userIds = activeRoles.Select(r => r.UserId).Distinct().ToList();

            // GetRoleNames leaves out deactivated roles, so their entries later fail the lookup
            // and are skipped.
            var roleNames = await GetRoleNames(roleIds);

            var userNames = await GetUserNames(userIds);

            var taskCounts = await _crmTaskReceiversSubservice.GetRolesTasksCounts(roleIds, missionId);
            // ToDictionary throws on a repeated RoleId, so the subservice must return at most one
            // count entry per role.
            var taskCountsByRoles = taskCounts.ToDictionary(d => d.RoleId);

            var result = new List<CrmMissionActiveRoleContract>();
            foreach (var roleUsersGroup in roleUsers)
            {
                var roleId = roleUsersGroup.Key;
                foreach (var user in roleUsersGroup)
                {
                    // A role, user or department id missing from its name dictionary throws
                    // KeyNotFoundException. The catch then logs and skips only that user and role
                    // entry.
                    try
                    {
                        var contract = new CrmMissionActiveRoleContract()
                        {
                            RoleId = roleId,
                            RoleName = roleNames[roleId],
                            UserId = user.UserId,
                            User = userNames[user.UserId],
                            Readiness = new(user.Readiness),
                            DepartmentStationId = user.DepartmentId,
                            DepartmentStation = !user.DepartmentId.HasValue || departmentNames == null ? null : departmentNames[user.DepartmentId.Value],
                            ExpectedReturnDate = user.ExpectedReturnDate,
                            IsPresent = user.IsPresent,
                            SubstitutionRoleId = user.SubstitutionRoleId,
                        };

                        // A role with no task count entry keeps the contract's default counts.
                        if (taskCountsByRoles.ContainsKey(roleId))
                        {
                            contract.InProgressTasksCount = taskCountsByRoles[roleId].InProgressTasksCount;
                            contract.OpenTasksCount = taskCountsByRoles[roleId].OpenTasksCount;
                        }

                        result.Add(contract);
                    }
                    catch (KeyNotFoundException)
                    {
                        _logger.Info($"GetActiveRolesList: Missing data for RoleId: {roleId} or UserId: {user.UserId}. Skipping contract creation for this entry.");
                    }
                }
            }

            return result;
        }

        private Task<Dictionary<Guid, string>> GetRoleNames(IEnumerable<Guid> roleIds)
        {
            // Only roles that are not deactivated are returned, keyed by id for the lookups in
            // GetActiveRolesList.
            return _roleRepository.GetMany(x => !x.Deactivated)
                .Where(r => roleIds.Contains(r.Id))
                .ToDictionaryAsync(r => r.Id, r => r.Name);
        }

        private Task<Dictionary<Guid, string>> GetUserNames(IEnumerable<Guid> userIds)
        {
            // Users are not filtered by any status here, unlike roles. A user missing from the
            // result still drops their entries through the KeyNotFoundException catch.
            return _userRepository.GetAll()
                .Where(r => userIds.Contains(r.Id))
                .ToDictionaryAsync(r => r.Id, r => r.Name);
        }
    }
}
