/*
 * Manages user accounts, covering create, edit, state change, restore and bulk delete, plus the
 * queries behind the user grid, active-user grid, user forms, uniqueness checks and export. Write
 * paths validate through ValidateUser, change the user and its link rows inside a transaction
 * scope, commit, and then publish a synchronization event unless the user is one of the built-in
 * administrator accounts. Edits arriving as events from this same client are skipped. Visibility
 * depends on the current session: main administrators see everything, user administrators only
 * users sharing their departments. On a Master synchronization role, results are narrowed further
 * by client name or client departments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common;
using Common.Database;
using Common.Encryption;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Contracts.Administration.Users;
using Contracts.Common;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.ActiveUsers;
using DomainServices.Contracts.Administration.ActiveUsers.Grid;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Administration.Users.Grid;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Users;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using NLog;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Settings;
using Interfaces.CommonServices;
using Licensing;
using Licensing.Enums;

namespace DomainServices.Services.Administration.Users
{
    /// <summary>
    /// Besides the user service, it answers uniqueness checks, keyed on Initials in
    /// GetUniqueValues, and exports users as UserImportContract rows.
    /// </summary>
    public class UserService : IUserService, IUniqueEntityService, IExportableEntityService<UserImportContract>
    {
        #region fields

        /// <summary>
        /// Supplies the client info (ClientName) that stamps and filters users, and the
        /// synchronization role, where Master means this instance is central.
        /// </summary>
        private readonly ISynchronizationSettingsService _synchronizationSettingsService;
        /// <summary>
        /// Holds the departments available to this synchronization client. They narrow the central
        /// active-user view and supply the departments for the local user form.
        /// </summary>
        private readonly IRepository<SynchronizationClientAvailableDepartmentStation> _availableDepartmentStationRepository;
        private readonly IRepository<User> _userRepository;
        private readonly IRepository<UserRole> _userRoleRepository;
        private readonly IRepository<Role> _roleRepository;
        private readonly IRepository<DepartmentStation> _departmentStationRepository;
        private readonly IRepository<Mission> _missionRepository;
        /// <summary>
        /// Gives the current session used for permission checks, the list of live sessions for the
        /// active-user grid, and removal of a user's session after edits or deletes.
        /// </summary>
        private readonly IUserSessionManager _userSessionManager;
        private readonly IRepository<UserDepartmentStation> _userDepartmentStationRepository;
        private readonly IRepository<ResourceTypeDepartmentStation> _resourceTypeDepartmentStationRepository;
        private readonly IUserSynchronizationSubservice _userSynchronizationSubservice;
        /// <summary>
        /// Opens transaction scopes for writes and a shared scope for grid reads, and exposes the
        /// context used to run raw delete SQL.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
        private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> _treeBuilderService;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly IUserArcgisAccountSubservice _arcgisAccountSubservice;
        /// <summary>
        /// Looked up during validation for trial expiration and during edit to decide whether a
        /// cached custom license must be dropped.
        /// </summary>
        private readonly ILicenseManager _licenseManager;
        private readonly IResourceAuxiliaryDataService _resourceAuxiliaryDataService;
        private readonly IRepository<UserResourceRole> _userResourceRoleRepository;
        private readonly IRepository<UserResourceType> _userResourceTypeRepository;
        /// <summary>
        /// Builds the SQL that loads ids into a temp table and the SQL that deletes users from it,
        /// both used by DeleteMany.
        /// </summary>
        private readonly IDatabaseOperationsSqlProvider _databaseOperationsSqlProvider;
        /// <summary>
        /// Reports whether the current call runs inside a synchronization handler. ValidateUser
        /// skips the role and department requirement when it does.
        /// </summary>
        private readonly ISynchronizationHandlerScopeProvider _synchronizationHandlerScopeProvider;

        #endregion
        /// <summary>
        /// Stores each injected dependency in its field. The parameter avilableDepartmentStations
        /// feeds _availableDepartmentStationRepository.
        /// </summary>
        public UserService(
            ISynchronizationSettingsService synchronizationSettingsService,
            IRepository<SynchronizationClientAvailableDepartmentStation> avilableDepartmentStations,
            IRepository<User> userRepository,
            IRepository<UserRole> userRoleRepository,
            IRepository<Role> roleRepository,
            IRepository<DepartmentStation> departmentStationRepository,
            IRepository<Mission> missionRepository,
            IUserSessionManager userSessionManager,
            IRepository<UserDepartmentStation> userDepartmentStationRepository,
            IRepository<ResourceTypeDepartmentStation> resourceDepartmentStationRepository,
            IUserSynchronizationSubservice userSynchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
            IUserSettingsProvider userSettingsProvider,
            IUserArcgisAccountSubservice arcgisAccountSubservice,
            ILicenseManager licenseManager,
            IResourceAuxiliaryDataService resourceAuxiliaryDataService,
            IRepository<UserResourceRole> userResourceRoleRepository,
            IRepository<UserResourceType> userResourceTypeRepository,
            IDatabaseOperationsSqlProvider databaseOperationsSqlProvider,
            IAdministrativeEntityService administrativeEntityService,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        {
            _synchronizationSettingsService = synchronizationSettingsService;
            _availableDepartmentStationRepository = avilableDepartmentStations;
            _userRepository = userRepository;
            _userRoleRepository = userRoleRepository;
            _roleRepository = roleRepository;
            _departmentStationRepository = departmentStationRepository;
            _missionRepository = missionRepository;
            _userSessionManager = userSessionManager;
            _userDepartmentStationRepository = userDepartmentStationRepository;
            _resourceTypeDepartmentStationRepository = resourceDepartmentStationRepository;
            _userSynchronizationSubservice = userSynchronizationSubservice;
            _dataContextProvider = dataContextProvider;
            _treeBuilderService = treeBuilderService;
            _userSettingsProvider = userSettingsProvider;
            _arcgisAccountSubservice = arcgisAccountSubservice;
            _licenseManager = licenseManager;
            _resourceAuxiliaryDataService = resourceAuxiliaryDataService;
            _userResourceRoleRepository = userResourceRoleRepository;
            _userResourceTypeRepository = userResourceTypeRepository;
            _databaseOperationsSqlProvider = databaseOperationsSqlProvider;
            _synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        }

        #region queries
        /// <summary>
        /// Loads the user with its UserRoles navigation included, so the contract can be built from
        /// the loaded role links without a second query.
        /// </summary>
        public async Task<UserContract> GetByIdAsync(Guid userId)
        {
            var user = await _userRepository.GetSingleByIdAsync(userId, "UserRoles");

            return new UserContract(user, user.UserRoles);
        }

        /// <summary>
        /// Synchronous existence check by Id.
        /// </summary>
        public bool Any(Guid id)
        {
            return _userRepository.Any(x => x.Id == id);
        }

        /// <summary>
        /// Returns the Id of the first user whose Name matches exactly, or null when none does.
        /// </summary>
        public async Task<Guid?> GetIdByNameAsync(string name)
        {
            var user = await _userRepository.GetFirstOrDefaultAsync(u => u.Name == name);
            return user?.Id;
        }

        /// <summary>
        /// Creates a user from the form contract. The flags IsActiveDirectorySource and
        /// LoginBypassActiveDirectory decide which extra data is written, and fromEvent marks calls
        /// replayed from synchronization.
        /// </summary>
        public async Task<AddOperationResultContract> Add(UserFormInputContract addContract, bool fromEvent = false, DateTime? dateAdded = null)
        {
            using var scope = _dataContextProvider.CreateTransactionScope();
            await ValidateUser(addContract);

            // Read once, because it is needed both for stamping the client name and for the
            // publish decision after commit.
            var syncinfo = _synchronizationSettingsService.GetSynchronizationClientInfo();

            var user = addContract.GetUser(dateAdded);
            // A locally created user with no ClientName takes this client's name. For example,
            // with syncinfo.ClientName "North" and an empty user ClientName, both the entity and
            // addContract become "North", so the published event carries it too. Users arriving
            // from events keep what they bring.
            if (!fromEvent && string.IsNullOrEmpty(user.ClientName) && !string.IsNullOrEmpty(syncinfo.ClientName))
            {
                addContract.ClientName = user.ClientName = syncinfo.ClientName;
            }

            var id = await _userRepository.AddAsync(user);

            // An ArcGIS account is stored only for users not sourced from Active Directory.
            if (!addContract.IsActiveDirectorySource)
            {
                await _arcgisAccountSubservice.UpsertArcgisAccount(addContract, id);
            }
            // Resource roles and resource types are kept only for users that are neither Active
            // Directory sourced nor bypassing Active Directory login.
            if (!addContract.LoginBypassActiveDirectory && !addContract.IsActiveDirectorySource)
            {
                await UpdateResourceRoles(addContract, id);
                await UpdateResourceTypes(addContract, id);
            }

            // The commit comes before publishing, so an exception during commit stops the method
            // before any event goes out.
            await scope.CommitAsync();

            // Publishes for a non-built-in user created locally, or for one arriving from an event
            // when this instance has no client name. An event-borne user with ClientName "North"
            // here is not republished.
            if (!IsAdminStandardUser(user) && (!fromEvent || string.IsNullOrEmpty(syncinfo.ClientName)))
                await _userSynchronizationSubservice.PublishCreateUserEvent(addContract, id, user.DateCreated, user.SiteId);

            return new AddOperationResultContract(id);
        }

        /// <summary>
        /// Returns true only when some other user already holds this Active Directory login. Null
        /// or empty logins return false. The first matching user Id is compared to userId: with
        /// userId A, a match on A gives false, a match on B gives true, and a null userId with any
        /// match gives true.
        /// </summary>
        public async Task<bool> ValidateActiveDirectoryLoginExists(Guid? userId, string? activeDirectoryLogin)
        {
            if (string.IsNullOrEmpty(activeDirectoryLogin))
            {
                return false;
            }

            var query = _userRepository.GetMany(x => x.ActiveDirectoryLogin == activeDirectoryLogin)
                         .Select(x => (Guid?)x.Id);

            var dbUserId = await query.FirstOrDefaultAsync();

            return dbUserId.HasValue && dbUserId != userId;
        }

        /// <summary>
        /// Updates a user from the form, replacing role and department links, and can drop the
        /// user's session when access-relevant data changed.
        /// </summary>
        public async Task<OperationResultContract> Edit(UserFormInputContract editContract, bool fromEvent = false, DateTime? dateModified = null)
        {
            var syncInfo = _synchronizationSettingsService.GetSynchronizationClientInfo();

            // An event that originated from this client is acknowledged without changes. This
            // includes the case where both client names are null, since null == null holds.
            if (fromEvent && editContract.ClientName == syncInfo.ClientName)
            {
                return new OperationResultContract(true);
            }

            // Runs before the scope opens, so a validation failure throws without starting a
            // transaction.
            await ValidateUser(editContract);

            await using var scope = _dataContextProvider.CreateTransactionScope();
            var user = await _userRepository.GetSingleAsync(e => e.Id == editContract.Id, GetNotFoundMessage(editContract.Id));

            // Each of these three calls stages removal of the stored link rows for this user,
            // except in the Active Directory and bypass cases handled inside. The removed role and
            // department rows are kept for the session check at the end.
            var rolesToRemove = await DeleteOrUpdateUserRoles(editContract);

            var departmentsToRemove = await DeleteOrUpdateUserDepartments(editContract);

            var resourceTypeDepartmentsToRemove = await DeleteOrUpdateResourceTypeDepartments(editContract);

            // Must run before FillUser, because it compares the stored license fields with the
            // incoming ones, and FillUser overwrites them.
            var shouldRemoveCachedCustomLicense = await ShouldRemoveCachedCustomLicense(editContract, user!);

            // ClientName is restored after FillUser, so a form edit never changes which client
            // owns the user.
            var originalClientName = user.ClientName;

            user = UserFormInputContract.FillUser(user, editContract);
            user.ClientName = originalClientName;
            user.DateModified = dateModified ?? DateTime.UtcNow;

            _userRepository.Update(user);

            // The same Active Directory and bypass rules as in Add decide the ArcGIS account and
            // resource role/type updates.
            if (!editContract.IsActiveDirectorySource)
            {
                await _arcgisAccountSubservice.UpsertArcgisAccount(editContract, user.Id);
            }
            if (!editContract.LoginBypassActiveDirectory && !editContract.IsActiveDirectorySource)
            {
                await UpdateResourceRoles(editContract, user.Id);
                await UpdateResourceTypes(editContract, user.Id);
            }

            await scope.CommitAsync();

            // The cached license is dropped only after the commit succeeded.
            if (shouldRemoveCachedCustomLicense)
                _licenseManager.TryRemoveCachedCustomLicense(user.Id);

            // The contract carries the stored client name, so receivers of the event see the
            // owning client.
            if (!string.IsNullOrEmpty(user.ClientName))
                editContract.ClientName = user.ClientName;

            // Every published edit is marked as a password change and carries the stored password
            // hash and salt, so receivers always get the current password data regardless of what
            // the form held.
            if (!IsAdminStandardUser(user))
            {
                editContract.IsPasswordChanged = true;
                editContract.PasswordDataForSynchronization = new PasswordSynchronizationContract() 
                { 
                    Password = user.Password, 
                    Salt = user.Salt 
                };
                await _userSynchronizationSubservice.PublishEditUserEvent(editContract, user.Id, user.DateModified, user.SiteId);
            }

            // The session is removed only if the user currently has one and
            // ShouldRemoveUserSession finds a relevant change.
            var userSession = await _userSessionManager.FindUserSession(user.Id);

            if (userSession != null && ShouldRemoveUserSession(user, rolesToRemove, departmentsToRemove))
            {
                await _userSessionManager.RemoveUserSession(user.Id, "UserSession_RolesChanged");
            }

            return new OperationResultContract(true);
        }

        /// <summary>
        /// True only for Administrator-typed users whose Id is one of the six fixed built-in Ids
        /// checked below. Add, Edit and UpdateState publish no synchronization events for these.
        /// </summary>
        private bool IsAdminStandardUser(User user)
        {
            if (user.TypeOfUser != TypeOfUserEnum.Administrator) return false;

            if (user.Id == global::Common.Consts.UsersIds.AdministratorId) return true;
            if (user.Id == global::Common.Consts.UsersIds.SynchronizationUserId) return true;
            if (user.Id == global::Common.Consts.UsersIds.SiteAdministratorId) return true;
            if (user.Id == global::Common.Consts.UsersIds.SynchronizationAdministratorId) return true;
            if (user.Id == global::Common.Consts.UsersIds.HostedServiceExecutorId) return true;
            if (user.Id == global::Common.Consts.UsersIds.LastLoginDateServiceExecutorId) return true;

            return false;
        }
        /// <summary>
        /// Only moves the IsMain flag between existing role links. Nothing happens if the contract
        /// marks no role as main, if that role is not among the user's links, or if it is already
        /// main. Otherwise the old main link is cleared and the new one set.
        /// </summary>
        private async Task UpdateMainUserRole(UserFormInputContract editContract, List<UserRole> userRoles)
        {
            var newMainRole = editContract.Roles?.FirstOrDefault(x => x.IsMain);

            if (newMainRole == null)
            {
                return;
            }

            var roleToUpdate = userRoles.FirstOrDefault(x => x.RoleId == newMainRole.Id);
            if (roleToUpdate != null && !roleToUpdate.IsMain)
            {
                var currentMainRole = userRoles.FirstOrDefault(x => x.IsMain);
                if (currentMainRole != null)
                {
                    currentMainRole.IsMain = false;
                    await _userRoleRepository.UpdateAsync(currentMainRole);
                }

                roleToUpdate.IsMain = true;
                await _userRoleRepository.UpdateAsync(roleToUpdate);
            }
        }

        /// <summary>
        /// Has three outcomes. Active Directory users with null Roles are left alone. Bypass users
        /// not from Active Directory only get their main role updated. All other users have every
        /// role link staged for deletion. The first two cases return an empty list, so the session
        /// check sees no role change for them.
        /// </summary>
        private async Task<List<UserRole>> DeleteOrUpdateUserRoles(UserFormInputContract editContract)
        {
            if (editContract.IsActiveDirectorySource && editContract.Roles == null)
            {
                return new List<UserRole>();
            }

            var userRoles = _userRoleRepository.GetMany(a => a.UserId == editContract.Id).ToList();

            if (editContract.LoginBypassActiveDirectory && !editContract.IsActiveDirectorySource)
            {
                await UpdateMainUserRole(editContract, userRoles);
                return new List<UserRole>();
            }

            _userRoleRepository.DeleteRange(userRoles);

            return userRoles;
        }

        /// <summary>
        /// Mirrors UpdateMainUserRole for departments: the first department marked main in the
        /// contract becomes the only main link, provided the user already has it and it is not main
        /// yet.
        /// </summary>
        private async Task UpdateMainUserDepartment(UserFormInputContract editContract, List<UserDepartmentStation> userDepartments)
        {
            var newMainDepartment = editContract.Departments?.FirstOrDefault(x => x.IsMain);

            if (newMainDepartment == null)
            {
                return;
            }

            var departmentToUpdate = userDepartments.FirstOrDefault(x => x.DepartmentStationId == newMainDepartment.Id);
            if (departmentToUpdate != null && !departmentToUpdate.IsMain)
            {
                var currentMainDepartment = userDepartments.FirstOrDefault(x => x.IsMain);
                if (currentMainDepartment != null)
                {
                    currentMainDepartment.IsMain = false;
                    await _userDepartmentStationRepository.UpdateAsync(currentMainDepartment);
                }

                departmentToUpdate.IsMain = true;
                await _userDepartmentStationRepository.UpdateAsync(departmentToUpdate);
            }
        }

        /// <summary>
        /// Unlike roles and departments, there is no bypass branch here. All resource-type
        /// department links are staged for deletion unless the user is Active Directory sourced
        /// with a null ResourceTypeDepartments list.
        /// </summary>
        private async Task<List<ResourceTypeDepartmentStation>> DeleteOrUpdateResourceTypeDepartments(UserFormInputContract editContract)
        {
            if (editContract.IsActiveDirectorySource && editContract.ResourceTypeDepartments == null)
            {
                return new List<ResourceTypeDepartmentStation>();
            }

            var resourceTypeDepartments = _resourceTypeDepartmentStationRepository.GetMany(a => a.UserId == editContract.Id).ToList();

            _resourceTypeDepartmentStationRepository.DeleteRange(resourceTypeDepartments);
            return resourceTypeDepartments;
        }

        /// <summary>
        /// Mirrors DeleteOrUpdateUserRoles for department links, with the same three outcomes and
        /// the same empty-list return when nothing is deleted.
        /// </summary>
        private async Task<List<UserDepartmentStation>> DeleteOrUpdateUserDepartments(UserFormInputContract editContract)
        {
            if (editContract.IsActiveDirectorySource && editContract.Departments == null)
            {
                return new List<UserDepartmentStation>();
            }

            var userDepartments = _userDepartmentStationRepository.GetMany(a => a.UserId == editContract.Id).ToList();
            if (editContract.LoginBypassActiveDirectory && !editContract.IsActiveDirectorySource)
            {
                await UpdateMainUserDepartment(editContract, userDepartments);
                return new List<UserDepartmentStation>();
            }
            
            _userDepartmentStationRepository.DeleteRange(userDepartments);

            return userDepartments;
        }

        /// <summary>
        /// True only when the user has a license with IsAllLevels set and the contract changes its
        /// organization, Geomaps level or Scenario level. Any one difference is enough.
        /// </summary>
        private async Task<bool> ShouldRemoveCachedCustomLicense(UserFormInputContract editContract, User user)
        {
            var license = await _licenseManager.GetLicense(user.Id);
            return license != null &&
                   license.IsAllLevels &&
                   (user.LicenseOrganization != editContract.LicenseOrganization
                    || user.LicenseGeomapsLevel != editContract.LicenseGeomapsLevel
                    || user.LicenseScenarioLevel != editContract.LicenseScenarioLevel);
        }

        /// <summary>
        /// Compares the role Ids that were removed, meaning the old links, with the user's current
        /// UserRoles. With removed [A,B] and current [A,B] the result is false. Current [A] differs
        /// in count and gives true. Current [A,C] gives true because B is missing. An empty removed
        /// list always gives false.
        /// </summary>
        private bool HasAnyUserRoleChanged(User user, List<UserRole> removedRoles)
        {
            if (!removedRoles.Any())
            {
                return false;
            }

            var removedRoleIds = removedRoles.Select(x => x.RoleId).ToArray();
            var allRoleIds = user.UserRoles.Select(x => x.RoleId).ToArray();

            // RoleIdsWereRemoved
            if (!(removedRoleIds.Length == allRoleIds.Length && !removedRoleIds.Except(allRoleIds).Any()))
            {
                return true;
            }

            // RoleIdsWereAdded
            return allRoleIds.Except(removedRoleIds).Any();
        }

        /// <summary>
        /// Same comparison as HasAnyUserRoleChanged, applied to department Ids. Both sides are cast
        /// to nullable Guid before the set difference is taken.
        /// </summary>
        private bool HasAnyUserDepartmentChanged(User user, List<UserDepartmentStation> removedDepartments)
        {
            if (!removedDepartments.Any())
            {
                return false;
            }

            var removedDepartmentIds = removedDepartments.Select(a => (Guid?)a.DepartmentStationId).ToArray();
            var allDepartmentIds = user.UserDepartmentStations.Select(a => (Guid?)a.DepartmentStationId).ToArray();

            // DepartmentIdsWereRemoved
            if (!(removedDepartmentIds.Length == allDepartmentIds.Length && !removedDepartmentIds.Except(allDepartmentIds).Any()))
            {
                return true;
            }

            // DepartmentIdsWereAdded
            return allDepartmentIds.Except(removedDepartmentIds).Any();
        }

        /// <summary>
        /// The session is also dropped when the account is deactivated or uses the Active Directory
        /// bypass, even if no role or department changed.
        /// </summary>
        private bool ShouldRemoveUserSession(User user, List<UserRole> removedRoles, List<UserDepartmentStation> removedDepartments)
        {
            var userRolesChanged = HasAnyUserRoleChanged(user, removedRoles);
            var userDepartmentsChanged = HasAnyUserDepartmentChanged(user, removedDepartments);

            if (userRolesChanged || userDepartmentsChanged || user.AccountDeactivated || user.LoginBypassActiveDirectory)
            {
                //RemoveUserSession because these changes can impact the roles & departments (also LoginBypassActiveDirectory requires changes in password field)
                return true;
            }

            return false;
        }

        #region UserGrid

        /// <summary>
        /// Builds one page of the user grid. Main administrators get a name and enabled-state
        /// filter. User administrators are further limited to plain users or user-only
        /// administrators in their own departments, excluding themselves.
        /// </summary>
        public async Task<PaginatedUserList> GetManyForUserGrid(GetUsersFilterContract filter)
        {
            var currentUser = await _userSessionManager.GetCurrentUserSession();

            var isMainAdministrator = currentUser.UserType.HasValue
                                       && currentUser.UserType.Value.IsMainAdministrator(currentUser.AdministratorUserSubtype);
            var isUserAdministrator = currentUser.UserType.HasValue
                                      && currentUser.UserType.Value.IsUserAdministrator(currentUser.AdministratorUserSubtype);

            var syncinfo = _synchronizationSettingsService.GetSynchronizationClientInfo();
            var syncRole = _synchronizationSettingsService.GetSynchronizationRole();
            var isCentral = syncRole == SynchronizationRoleEnum.Master;

            var userEnumType = TypeOfUserEnum.User;
            var administratorUserType = TypeOfUserEnum.Administrator;
            var userAdministratorSubtype = AdministratorUserSubtypeEnum.UserOnlyAdministrator;

            var userAdminDepartmentsIds = await _userDepartmentStationRepository.GetMany(userDepartmentStation => userDepartmentStation.UserId == currentUser.UserId)
                .Select(userDepartmentStation => userDepartmentStation.DepartmentStationId)
                .ToListAsync();

            // A user administrator with no departments could see nobody, so an empty page is
            // returned without querying the users.
            if (isUserAdministrator && userAdminDepartmentsIds.Count == 0)
            {
                return new PaginatedUserList
                {
                    Data = new List<UserGridContract>(),
                    TotalCount = 0,
                    Skip = filter.Skip,
                    Take = filter.Take
                };
            }

            if (isMainAdministrator)
            {
                Expression<Func<User, bool>> expressionFilter = user =>
                    (!filter.OnlyShowEnabledUsers || !user.AccountDeactivated)
                    && (filter.SearchText == null || user.Name.Contains(filter.SearchText));

                // On a Master role with a client name, only that client's users are listed. On a
                // Master role without one, only users with no client name are listed. Non-Master
                // roles add no client filter.
                if (isCentral && !string.IsNullOrEmpty(syncinfo.ClientName))
                {
                    expressionFilter = PredicateBuilder.And(expressionFilter, user =>
                           user.ClientName == syncinfo.ClientName);
                }
                else if (isCentral)
                {
                    expressionFilter = PredicateBuilder.And(expressionFilter, user =>
                           string.IsNullOrEmpty(user.ClientName));
                }

                var userVeryResult = await GetUsersQueryWithAd(expressionFilter, filter.Skip, filter.Take);

                return userVeryResult;
            }

            // The subtype test masks AdministratorUserSubtype with UserOnlyAdministrator. A null
            // subtype casts to null int?, which compares false against zero, so such
            // administrators are excluded.
            Expression<Func<User, bool>> userAdminexpressionFilter = user =>
               (!filter.OnlyShowEnabledUsers || !user.AccountDeactivated)
               && (filter.SearchText == null || user.Name.Contains(filter.SearchText))
               && (user.TypeOfUser == userEnumType
                   || (user.TypeOfUser == administratorUserType
                       && (int?)(user.AdministratorUserSubtype & userAdministratorSubtype) > 0))
               && user.Id != currentUser.UserId
               && user.UserDepartmentStations.Any(ds => userAdminDepartmentsIds.Contains(ds.DepartmentStationId));

            if (isCentral && !string.IsNullOrEmpty(syncinfo.ClientName))
            {
                userAdminexpressionFilter = PredicateBuilder.And(userAdminexpressionFilter, user =>
                       user.ClientName == syncinfo.ClientName);
            }
            else if (isCentral)
            {
                userAdminexpressionFilter = PredicateBuilder.And(userAdminexpressionFilter, user =>
                       string.IsNullOrEmpty(user.ClientName));
            }


            var result = await GetUsersQueryWithAd(userAdminexpressionFilter, filter.Skip, filter.Take);

            return result;
        }

        /// <summary>
        /// Runs the filter over GetUsersQuery, which limits results to users of CommandxSiteId
        /// ordered by Name. It counts all matches first and then applies paging. For example, 45
        /// matches with skip 20 and take 10 return 10 rows with TotalCount 45. A null skip or take
        /// leaves that step out.
        /// </summary>
        private async Task<PaginatedUserList> GetUsersQueryWithAd(Expression<Func<User, bool>> whereExpression, int? skip = 0, int? take = 0)
        {
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                var query = GetUsersQuery()
                    .Where(whereExpression)

                    .Select(u => new UserGridContract(u, null));

                // Get total count before applying pagination
                var totalItems = await query.CountAsync();

                // Apply pagination
                if (skip.HasValue) query = query.Skip(skip.Value);
                if (take.HasValue) query = query.Take(take.Value);

                var data = await query.ToListAsync();

                return new PaginatedUserList
                {
                    Data = data,
                    TotalCount = totalItems,
                    Skip = skip,
                    Take = take
                };
            }
        }

        /// <summary>
        /// Returns the Id of the user named with Consts.DefaultName, or null when no such user
        /// exists.
        /// </summary>
        public async Task<Guid?> GetDefaultForImport()
        {
            var user = await _userRepository.GetFirstOrDefaultAsync(a => a.Name == global::Common.Consts.DefaultName);
            return user?.Id;
        }

        #endregion

        #region ActiveUsersGrid
        /// <summary>
        /// Lists live sessions from the session manager, filtered in memory and enriched with
        /// names, roles, open missions and main department from the database.
        /// </summary>
        public async Task<List<ActiveUserGridContract>> GetActiveUsers(ActiveUsersFilterContract filter)
        {
            var activeUsersSession = new List<ActiveUserGridContract>();
            var currentUser = await _userSessionManager.GetCurrentUserSession();

            var isCentral = _synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master;

            var userAdminDepartmentsIds = await _userDepartmentStationRepository.GetMany(userDepartmentStation => userDepartmentStation.UserId == currentUser.UserId)
                .Select(userDepartmentStation => userDepartmentStation.DepartmentStationId)
                .ToListAsync();

            var isMainAdministrator = currentUser.UserType.HasValue
                                       && currentUser.UserType.Value.IsMainAdministrator(currentUser.AdministratorUserSubtype);
            // Unless the caller is a main administrator, having no departments means no visible
            // sessions.
            if (!isMainAdministrator && userAdminDepartmentsIds.Count == 0)
            {
                return new List<ActiveUserGridContract>();
            }

            var usersSessions = await _userSessionManager.GetUsersSessions();
            var activeUsersDisplayFilter = await GetActiveUsersDisplayFilterAsync(filter);

            List<Guid>? effectiveDepartmentIds = null;

            // On a Master role, both the allowed session departments and the administrator's own
            // departments are cut down to the departments available to this client.
            if (isCentral)
            {
                effectiveDepartmentIds = await _availableDepartmentStationRepository.GetAll()
                   .Select(d => d.DepartmentStationId)
                   .ToListAsync();

                userAdminDepartmentsIds = userAdminDepartmentsIds
                   .Intersect(effectiveDepartmentIds)
                   .ToList();
            }


            IEnumerable<BaseUserSessionContract> activeUsers;
            if (isMainAdministrator)
            {
                // A session without a department is checked as Guid.Empty, so on a Master role it
                // passes only if Guid.Empty is in the client list. Off Master,
                // effectiveDepartmentIds stays null and every department passes.
                activeUsers = usersSessions.Where(x => x.UserId != Guid.Empty && activeUsersDisplayFilter(x) &&
                    (
                        effectiveDepartmentIds == null
                        || effectiveDepartmentIds.Contains(x.DepartmentStationId.GetValueOrDefault())
                    )).ToList();
            }
            else
            {
                // A non-main administrator sees only User-typed sessions whose session department
                // is one of theirs and whose stored user is also linked to at least one of their
                // departments. The user row is loaded per session inside the filter.
                activeUsers = usersSessions.Where(x => x.UserId != Guid.Empty && activeUsersDisplayFilter(x) &&
                                         x.DepartmentStationId.HasValue &&
                                                userAdminDepartmentsIds.Contains((Guid)x.DepartmentStationId) &&
                                       x.UserType == TypeOfUserEnum.User &&
                                       _userRepository.GetAll().Include(u => u.UserDepartmentStations).FirstOrDefault(user => user.Id == x.UserId) is { } user &&
                                       user.UserDepartmentStations.Any(uds => userAdminDepartmentsIds.Contains(uds.DepartmentStationId))).ToList();
            }

            // A session whose user row no longer exists is dropped from the result.
            foreach (var sessionContract in activeUsers)
            {
                var activeUserGridContract = new ActiveUserGridContract(sessionContract);
                var selectedUser = _userRepository.GetFirstOrDefault(user => user.Id == sessionContract.UserId);
                if (selectedUser is not null)
                {
                    var activeUserRoleIds = sessionContract.ActiveRoles.Select(role => role.RoleId).ToList();
                    var roleNames = !activeUserRoleIds.Any() ? Array.Empty<string>() : await _roleRepository.GetMany(role => activeUserRoleIds.Contains(role.Id))
                        .Select(role => role.Name)
                        .ToArrayAsync();

                    var openMissionIds = sessionContract.OpenedMissions.Select(mission => mission.MissionId).ToList();
                    // Each open mission is shown as its start year, a dash, and its GlobalYearId.
                    var openMissionNames = !openMissionIds.Any() ? Array.Empty<string>() : await _missionRepository.GetMany(mission => openMissionIds.Contains(mission.Id))
                        .Select(mission => $"{mission.StartDate.Year} - {mission.GlobalYearId}")
                        .ToArrayAsync();

                    // The main department name is empty when the session has no department or the
                    // department row is missing.
                    string mainDepartmentName = sessionContract.DepartmentStationId.HasValue
                        ? await _departmentStationRepository.GetMany(x => x.Id == sessionContract.DepartmentStationId.Value).Select(x => x.Name).FirstOrDefaultAsync() ?? string.Empty
                        : string.Empty;

                    activeUserGridContract.Initials = selectedUser.Initials;
                    activeUserGridContract.Name = selectedUser.Name;
                    activeUserGridContract.Roles = roleNames;
                    activeUserGridContract.OpenMissions = openMissionNames;
                    activeUserGridContract.MainDepartmentName = mainDepartmentName;
                    activeUsersSession.Add(activeUserGridContract);
                }
            }

            return activeUsersSession;
        }
        #endregion

        #region UserForm

        /// <summary>
        /// Ends the user's session with the reason key for a forced finish and reports success.
        /// </summary>
        public async Task<OperationResultContract> RemoveUserSession(Guid userId)
        {
            await _userSessionManager.RemoveUserSession(userId, "UserSession_UserForcedToFinish");

            return new OperationResultContract(true);
        }
        
        /// <summary>
        /// Builds the edit form with departments and roles limited to what the current
        /// administrator may assign. The user's ArcGIS account setting is loaded alongside.
        /// </summary>
        public async Task<UserFormContract> GetEditForm(Guid id)
        {
            var user = _userRepository.GetSingleById(id);


            var arcgisAccount = await _userSettingsProvider.GetValueAsync(id, d => d.ArcgisAccount);

            return await GetUserFormContract(user, arcgisAccount);
        }

        /// <summary>
        /// Builds the edit form from client-local departments and all active roles, without
        /// narrowing to the current administrator.
        /// </summary>
        public async Task<UserFormContract> GetLocalEditForm(Guid id)
        {
            var user = _userRepository.GetSingleById(id);

            var arcgisAccount = await _userSettingsProvider.GetValueAsync(id, d => d.ArcgisAccount);

            return await GetLocalUserFormContract(user, arcgisAccount);
        }

        /// <summary>
        /// Bulk-deletes users with raw SQL: the ids go into a temp table and the delete statement
        /// receives the current user's Id. After the commit, each deleted user's session is removed
        /// and one delete event is published with deleteDate, or UtcNow when none is given.
        /// </summary>
        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract,
     DateTime? deleteDate = null)
        {
            await using var scope = _dataContextProvider.CreateTransactionScope();
            try
            {
                var date = deleteDate ?? DateTime.UtcNow;

                var context = _dataContextProvider.Get();
                var query = _databaseOperationsSqlProvider.GetSelectIntoTempTableQueryFromIds(deleteContract.Ids, "#tempUserIds");

                var currentUser = await _userSessionManager.GetCurrentUserSession();

                var sqlCommand = _databaseOperationsSqlProvider.GetDeleteUsersSql(query, currentUser.UserId.ToString());

                await context.Database.ExecuteSqlRawAsync(sqlCommand);

                await scope.CommitAsync();
                foreach (var id in deleteContract.Ids)
                {
                    await _userSessionManager.RemoveUserSession(id, "UserSession_SessionExpired");
                }
                await _userSynchronizationSubservice.PublishDeleteUserEvent(deleteContract, date, await _userSessionManager.GetCurrentSiteIdAuthorized());
            }
            catch (Exception e)
            {
                await scope.RollbackAsync(); 
                throw new Exception("Error deleting users", e);
            }

            return new OperationResultContract(true);
        }

        /// <summary>
        /// New-user form, with departments and roles scoped to the current administrator.
        /// </summary>
        public async Task<UserFormContract> GetForm()
        {
            return await GetUserFormContract();
        }
        
        /// <summary>
        /// New-user form built from client-local departments.
        /// </summary>
        public async Task<UserFormContract> GetLocalForm()
        {
            return await GetLocalUserFormContract();
        }

        public async Task<bool> CheckIfUserExist(Guid userId)
        {
            return await _userRepository.GetFirstOrDefaultAsync(a => a.Id == userId) != null;
        }

        /// <summary>
        /// Reactivates deactivated users among the given ids and resets their failed login count.
        /// Ids of users that are not deactivated are ignored.
        /// </summary>
        public async Task<OperationResultContract> RestoreUsers(ListIdsContract restoreContract)
        {
            var usersToRestore = _userRepository
                .GetMany(user => user.AccountDeactivated && restoreContract.Ids.Contains(user.Id))
                .ToList()
                .Select(user =>
                {
                    user.AccountDeactivated = false;
                    user.InvalidLoginAttempts = 0;

                    return user;
                }).ToList();

            // Each user is validated with only Id and Initials, so the restore fails if another
            // active user already holds the same initials. A throw here comes before UpdateRange
            // and publishing.
            foreach (var userToRestore in usersToRestore)
            {
                await ValidateUser(new UserFormInputContract()
                {
                    Id = userToRestore.Id,
                    Initials = userToRestore.Initials
                });
            }

            _userRepository.UpdateRange(usersToRestore);

            await _userSynchronizationSubservice.PublishRestoreUsersEvent(restoreContract, DateTime.UtcNow, await _userSessionManager.GetCurrentSiteIdAuthorized());

            return new OperationResultContract(true);
        }

        /// <summary>
        /// Base query for the user grid: roles and departments included, only users of
        /// CommandxSiteId, ordered by Name.
        /// </summary>
        private IQueryable<User> GetUsersQuery()
        {
            var query = _userRepository.GetAll()
                           .Include(d => d.UserRoles)
                           .ThenInclude(d => d.Role)
                           .Include(d => d.UserDepartmentStations)
                           .ThenInclude(d => d.DepartmentStation)
                           .Where(d =>
                               d.SiteId == global::Common.Consts.SitesIds.CommandxSiteId
                            )

                           .OrderBy(x => x.Name);

            return query;
        }

        /// <summary>
        /// Throws InvalidOperationException on the first failed rule. Initials, non-blank email and
        /// Active Directory login must not belong to another active user. Initials "Superuser" in
        /// any case, after trimming, is rejected. A trial license must not expire before the
        /// requested ExpirationDate.
        /// </summary>
        private async Task ValidateUser(UserFormInputContract contract)
        {
            if (await _userRepository.AnyAsync(e => e.Id != contract.Id && e.Initials == contract.Initials && !e.AccountDeactivated))
            {
                throw new InvalidOperationException("User with $Initials: $" + contract.Initials + " already exists");
            }

            if (!string.IsNullOrWhiteSpace(contract.Email) &&
                await _userRepository.AnyAsync(e => e.Id != contract.Id && e.Email == contract.Email && !e.AccountDeactivated))
            {
                throw new InvalidOperationException("User with $Email: $" + contract.Email + " already exists");
            }

            if (await ValidateActiveDirectoryLoginExists(contract.Id, contract.ActiveDirectoryLogin))
            {
                throw new InvalidOperationException("User with ActiveDirectoryLogin: " + contract.ActiveDirectoryLogin + " already exists");
            }

            // The role and department requirement applies only to User-typed users outside the
            // bypass, outside a synchronization handler, and without DisableValidateUserRoles.
            if (contract.TypeOfUserEnum.Is(TypeOfUserEnum.User)
                && !contract.LoginBypassActiveDirectory
                && !_synchronizationHandlerScopeProvider.CheckIfInHandlerScope()
                && !contract.DisableValidateUserRoles)
            {
                // Either a selected form role or at least one resource role satisfies the rule.
                if ((contract.Roles.IsNullOrEmpty() || !contract.Roles!.Any(r => r.IsSelected))
                    && (contract.SelectedResourceRoleIds.IsNullOrEmpty() || !contract.SelectedResourceRoleIds!.Any()))
                {
                    throw new InvalidOperationException($"User of type {contract.TypeOfUserEnum} must have at least one role selected");
                }

                // Departments are required only when the current administrator has any assignable
                // departments. Then either a selected department or a selected resource-type
                // department is enough.
                if (await (await GetUserFormAvailableDepartments()).AnyAsync())
                    if (contract.Departments.IsNullOrEmpty() || contract.Departments!.All(x => !x.IsSelected))
                        if (contract.ResourceTypeDepartments.IsNullOrEmpty() || contract.ResourceTypeDepartments!.All(x => !x.IsSelected))
                        {
                            throw new InvalidOperationException($"User of type {contract.TypeOfUserEnum} must have at least one department selected");
                        }
            }

            if (string.Compare(contract.Initials.Trim(), "Superuser", true) == 0)
            {
                throw new InvalidOperationException("User with $Initials: $" + contract.Initials + " is not allowed");
            }
            if (contract.ExpirationDate != null)
            {
                var userLicense = await _licenseManager.GetLicense(contract.Id);
                if (userLicense.IsTrial && userLicense.ExpirationDate < contract.ExpirationDate)
                {
                    throw new InvalidOperationException("User expiration date should be lower than license expiration date.");
                }
            }
        }

        private string GetNotFoundMessage(Guid? id)
        {
            return $"User with id of {id} was not found";
        }
        /// <summary>
        /// Main administrators may assign every undeleted department. Others may assign only the
        /// departments they are linked to. The query is returned unexecuted.
        /// </summary>
        private async Task<IQueryable<DepartmentStation>> GetUserFormAvailableDepartments()
        {
            var currentUser = await _userSessionManager.GetCurrentUserSession();
            if (currentUser.UserType.HasValue && currentUser.UserType.Value
                   .IsMainAdministrator(currentUser.AdministratorUserSubtype))
            {
                return _departmentStationRepository.GetMany(e => e.DeleteDate == null);
            }

            return _userDepartmentStationRepository.GetMany(e => e.UserId == currentUser.UserId).Select(us => us.DepartmentStation);
        }
        /// <summary>
        /// Uses the departments configured for this synchronization client, falling back to all
        /// undeleted departments when none are configured.
        /// </summary>
        private async Task<List<DepartmentStation>> GetClientLocalDepartments()
        {
            var departments = await _availableDepartmentStationRepository.GetAll()
                            .Select(d => d.DepartmentStation)
                            .ToListAsync();

            if (departments.Count == 0)
                departments = await _departmentStationRepository.GetMany(e => e.DeleteDate == null).ToListAsync();

            return departments;
        }

        /// <summary>
        /// A null user gives the empty form for creation. Otherwise the user's role, resource role,
        /// department, resource-type department and resource type links are loaded for the edit
        /// form.
        /// </summary>
        private async Task<UserFormContract> GetLocalUserFormContract(User? user = null, ArcgisAccountSetting? arcgisAccount = null)
        {
            var rolesQuery = _roleRepository.GetMany(x => !x.Deactivated);
            var roles = await rolesQuery.OrderBy(x => x.Name).ToListAsync();

            var userRoles = user != null ? _userRoleRepository.GetMany(r => r.UserId == user.Id).ToList() : new List<UserRole>();

            var userResourceRoleIds = user == null ?
                new List<Guid>() :
                await _userResourceRoleRepository.GetMany(r => r.UserId == user.Id)
                    .Select(x => x.RoleId)
                    .ToListAsync();

            var departments = await GetClientLocalDepartments();
            var departmentsTree = _treeBuilderService.Build(departments.ToList());

            var userDepartments = user != null ? _userDepartmentStationRepository.GetMany(r => r.UserId == user.Id).ToList() : new List<UserDepartmentStation>();

            var resourceTypeDepartmentStation = user != null ? _resourceTypeDepartmentStationRepository.GetMany(r => r.UserId == user.Id).ToList() : new List<ResourceTypeDepartmentStation>();

            var resourceTypes = await _resourceAuxiliaryDataService.GetResourcesTypes();

            var selectedResourceTypeIds = user == null ?
                new List<Guid>() :
                await _userResourceTypeRepository.GetMany(x => x.UserId == user.Id)
                    .Select(x => x.ResourceTypeId)
                    .ToListAsync();

            return user == null
                ? new UserFormContract(roles, userRoles, userResourceRoleIds, departmentsTree, resourceTypes)
                : new UserFormContract(user, roles, userRoles, userResourceRoleIds, resourceTypeDepartmentStation, userDepartments, departmentsTree, arcgisAccount, resourceTypes, selectedResourceTypeIds);
        }
        /// <summary>
        /// Unlike the local form, roles here come from GetFilteredRoles using the Ids of the
        /// departments the current administrator may assign.
        /// </summary>
        private async Task<UserFormContract> GetUserFormContract(User? user = null, ArcgisAccountSetting? arcgisAccount = null)
        {
            var departments = await GetUserFormAvailableDepartments();


            var departmentsTree = _treeBuilderService.Build(departments.ToList());

            var userDepartments = user != null ? _userDepartmentStationRepository.GetMany(r => r.UserId == user.Id).ToList() : [];
            var resourceTypeDepartmentStation = user != null ? _resourceTypeDepartmentStationRepository.GetMany(r => r.UserId == user.Id).ToList() : [];


            var userRoles = user != null ? await _userRoleRepository.GetMany(r => r.UserId == user.Id).ToListAsync() : [];
            var roles = await GetFilteredRoles(userRoles.Select(ur=>ur.RoleId).ToList(), departments.Select(x=>x.Id).ToList());

            var userResourceRoleIds = user == null ?
                new List<Guid>() :
                await _userResourceRoleRepository.GetMany(r => r.UserId == user.Id)
                    .Select(x => x.RoleId)
                    .ToListAsync();

            var resourceTypes = await _resourceAuxiliaryDataService.GetResourcesTypes();

            var selectedResourceTypeIds = user == null ?
                new List<Guid>() :
                    await _userResourceTypeRepository.GetMany(x => x.UserId == user.Id)
                        .Select(x => x.ResourceTypeId)
                        .ToListAsync();
            return user == null
                ? new UserFormContract(roles, userRoles, userResourceRoleIds, departmentsTree, resourceTypes)
                : new UserFormContract(user, roles, userRoles, userResourceRoleIds, resourceTypeDepartmentStation, userDepartments, departmentsTree, arcgisAccount, resourceTypes, selectedResourceTypeIds);
        }
        /// <summary>
        /// Main administrators get all active roles. Others get only active roles attached to at
        /// least one of the given departments. Both lists are ordered by name.
        /// </summary>
        private async Task<List<Role>> GetFilteredRoles(List<Guid?> userRolesIds, List<Guid>? departmentsIds = null)
        {
            var currentUser = await _userSessionManager.GetCurrentUserSession();
            var isMainAdministrator = currentUser.UserType.HasValue &&
                                         currentUser.UserType.Value.IsMainAdministrator(currentUser.AdministratorUserSubtype);

            if (isMainAdministrator)
            {
                return await _roleRepository.GetMany(x => !x.Deactivated).OrderBy(x => x.Name).ToListAsync();
            }

            return await _roleRepository.GetMany(x => !x.Deactivated && x.RoleDepartmentStations.Any(rds => departmentsIds.Contains(rds.DepartmentStationId)))
                            .OrderBy(x => x.Name).ToListAsync();
        }

        /// <summary>
        /// Builds an in-memory predicate over sessions. System, synchronization, site,
        /// hosted-service, last-login and integration types are always excluded.
        /// </summary>
        private async Task<Func<BaseUserSessionContract, bool>> GetActiveUsersDisplayFilterAsync(ActiveUsersFilterContract filter)
        {
            var currentUser = await _userSessionManager.GetCurrentUserSession();
            var isUserAdministrator = currentUser.UserType.HasValue
                                      && currentUser.UserType.Value.IsUserAdministrator(currentUser.AdministratorUserSubtype);

            Expression<Func<BaseUserSessionContract, bool>> activeUserDisplayFilter = user =>
                user.UserType.HasValue &&
                user.UserType != TypeOfUserEnum.SystemAdministrator &&
                user.UserType != TypeOfUserEnum.SynchronizationUser &&
                user.UserType != TypeOfUserEnum.SynchronizationUser &&
                user.UserType != TypeOfUserEnum.SiteAdministrator &&
                user.UserType != TypeOfUserEnum.HostedServiceExecutor &&
                user.UserType != TypeOfUserEnum.LastLoginDateServiceExecutor &&
                user.UserType != TypeOfUserEnum.IntegrationUser;

            // Each requested group adds its user types to those shown; with none requested, every type
            // above is shown.
            var userTypeFilter = PredicateBuilder.False<BaseUserSessionContract>();

            if (filter.DisplayAdministrators)
                userTypeFilter = userTypeFilter.Or(user => user.UserType.Is(TypeOfUserEnum.Administrator));

            if (filter.DisplayUsers)
                userTypeFilter = userTypeFilter.Or(user => user.UserType.Is(TypeOfUserEnum.EndUserAdministrator) ||
                                                           user.UserType.Is(TypeOfUserEnum.User));

            if (filter.DisplaySystemUsers)
                userTypeFilter = userTypeFilter.Or(user => user.UserType.Is(TypeOfUserEnum.SystemUser));

            // With no group flag set, the OR chain stays unused and all remaining types pass. For
            // example, DisplayUsers alone keeps only User and EndUserAdministrator sessions.
            if (filter.DisplayAdministrators || filter.DisplayUsers || filter.DisplaySystemUsers)
                activeUserDisplayFilter = activeUserDisplayFilter.And(userTypeFilter);

            // User administrators are further limited to sessions whose department is among their
            // own.
            if (!isUserAdministrator)
            {
                return activeUserDisplayFilter.Compile();
            }

            var userAdminDepartmentsIds = await _userDepartmentStationRepository.GetMany(userDepartmentStation => userDepartmentStation.UserId == currentUser.UserId)
                .Select(userDepartmentStation => userDepartmentStation.DepartmentStationId)
                .ToListAsync();

            activeUserDisplayFilter = activeUserDisplayFilter.And(user =>
                user.DepartmentStationId.HasValue &&
                userAdminDepartmentsIds.Contains(user.DepartmentStationId!.Value));

            return activeUserDisplayFilter.Compile();
        }

        /// <summary>
        /// Initials are unique when no user holds them or the holder is ExcludeId. Unlike
        /// ValidateUser, deactivated users count here. Email, when given, is compared lowercased
        /// and trimmed on both sides, and both checks must pass.
        /// </summary>
        public async Task<bool> IsUnique(UserUniquenessCheckContract inputContract)
        {
            var initialsTrimmed = inputContract.Initials.Trim();

            var userId = await _userRepository
                .GetMany(d => d.Initials == initialsTrimmed)
                .Select(x => x.Id)
                .FirstOrDefaultAsync();

            var userIdUnique = (inputContract.ExcludeId.HasValue && userId == inputContract.ExcludeId) || userId == Guid.Empty;

            if (string.IsNullOrWhiteSpace(inputContract.Email))
            {
                return userIdUnique;
            }

            var userEmail = await _userRepository
                .GetMany(d => d.Email.ToLower().Trim() == inputContract.Email.ToLower().Trim())
                .Select(x => x.Id)
                .FirstOrDefaultAsync();

            var emailUnique = userEmail == Guid.Empty || (inputContract.ExcludeId.HasValue && userEmail == inputContract.ExcludeId);

            return userIdUnique && emailUnique;
        }

        /// <summary>
        /// Returns Id and Name pairs for the requested users.
        /// </summary>
        public async Task<List<BaseEntityContract>> GetNames(IEnumerable<Guid> userIds)
        {
            return await _userRepository.GetMany(a => userIds.Contains(a.Id))
                .Select(a => new BaseEntityContract { Id = a.Id, Name = a.Name })
                .ToListAsync();
        }
        #endregion

        #region UserForm Entered
        /// <summary>
        /// Updates only the failed login count, the deactivation flag and the modification date. It
        /// follows the same own-client skip, validation, commit-then-publish order as Edit.
        /// </summary>
        public async Task<OperationResultContract> UpdateState(UserFormInputContract editContract, bool fromEvent = false, DateTime? dateModified = null)
        {
            var syncinfo = _synchronizationSettingsService.GetSynchronizationClientInfo();

            if (fromEvent && editContract.ClientName == syncinfo.ClientName)
                return new OperationResultContract(true);

            await ValidateUser(editContract);

            using var scope = _dataContextProvider.CreateTransactionScope();


            var user = await _userRepository.GetSingleAsync(e => e.Id == editContract.Id, GetNotFoundMessage(editContract.Id));

            user.InvalidLoginAttempts = editContract.InvalidLoginAttempts;
            user.AccountDeactivated = editContract.AccountDeactivated;
            user.DateModified = dateModified ?? DateTime.UtcNow;

            _userRepository.Update(user);

            await scope.CommitAsync();

            if (!IsAdminStandardUser(user))
                await _userSynchronizationSubservice.PublishUpdateUserStateEvent(editContract, user.Id, user.DateModified, user.SiteId);

            return new OperationResultContract(true);
        }

        /// <summary>
        /// Excludes by initials rather than Id, and deactivated users count as holding the email.
        /// </summary>
        public Task<bool> IsEmailAlreadyInUse(string excludeUserInitials, string email)
        {
            return _userRepository.AnyAsync(e => e.Initials != excludeUserInitials && e.Email == email);
        }

        /// <summary>
        /// Replaces the user's role, department and resource-type department collections with links
        /// built from entries that are selected or main. Departments with an empty Id are skipped,
        /// and a null list becomes empty. No transaction scope is opened here.
        /// </summary>
        public async Task AddDepartmentsAndRoles(UserFormInputContract contractContract)
        {
            if (contractContract.Id is not null)
            {
                var Id = contractContract.Id!.Value;
                var user = await _userRepository.GetFirstOrDefaultAsync(e => e.Id == Id);

                if (user is null)
                    return;

                user.UserRoles = contractContract.Roles?
                    .Where(r => r != null && (r.IsSelected || r.IsMain))
                    .Select(r => new UserRole() { IsMain = r.IsMain, RoleId = r.Id })
                    .ToList() ?? [];
                user.UserDepartmentStations = contractContract.Departments?
                    .Where(d => d.Id != Guid.Empty && (d.IsSelected || d.IsMain))
                    .Select(d => new UserDepartmentStation() { IsMain = d.IsMain, DepartmentStationId = d.Id })
                    .ToList() ?? [];
                user.ResourceTypeDepartmentStations = contractContract.ResourceTypeDepartments?
                    .Where(d => d.Id != Guid.Empty && (d.IsSelected || d.IsMain))
                    .Select(d => new ResourceTypeDepartmentStation() { IsMain = d.IsMain, DepartmentStationId = d.Id })
                    .ToList() ?? [];

                await _userRepository.UpdateAsync(user);

                // Follows the same Active Directory and bypass rules as Add and Edit for the
                // ArcGIS account and resource data.
                if (!contractContract.IsActiveDirectorySource)
                {
                    await _arcgisAccountSubservice.UpsertArcgisAccount(contractContract, user.Id);
                }

                if (!contractContract.IsActiveDirectorySource && !contractContract.LoginBypassActiveDirectory)
                {
                    await UpdateResourceRoles(contractContract, user.Id);
                    await UpdateResourceTypes(contractContract, user.Id);
                }
            }
        }

        /// <summary>
        /// Runs only for User-typed users with a non-null selection. For example, existing {A,B}
        /// and selected {B,C} add C and delete A. An empty selection deletes every link, while null
        /// leaves them untouched.
        /// </summary>
        private async Task UpdateResourceRoles(UserFormInputContract inputContract, Guid userId)
        {
            if (inputContract.TypeOfUserEnum == TypeOfUserEnum.User && inputContract.SelectedResourceRoleIds != null)
            {
                var existingRoles = await _userResourceRoleRepository.GetMany(r => r.UserId == userId).ToListAsync();
                var existingRoleIds = existingRoles.Select(x => x.RoleId);

                var userResourceTypesToAdd = inputContract.SelectedResourceRoleIds
                    .Where(x => !existingRoleIds.Contains(x))
                    .Select(x => new UserResourceRole { UserId = userId, RoleId = x });

                if (userResourceTypesToAdd.Any())
                {
                    await _userResourceRoleRepository.AddRangeAsync(userResourceTypesToAdd);
                }

                var userResourceRolesToDelete = existingRoles.Where(x => !inputContract.SelectedResourceRoleIds.Contains(x.RoleId));

                if (userResourceRolesToDelete.Any())
                {
                    await _userResourceRoleRepository.DeleteRangeAsync(userResourceRolesToDelete);
                }
            }
        }

        /// <summary>
        /// Applies the same add-missing, delete-extra diff as UpdateResourceRoles, to resource type
        /// links.
        /// </summary>
        private async Task UpdateResourceTypes(UserFormInputContract inputContract, Guid userId)
        {
            if (inputContract.TypeOfUserEnum == TypeOfUserEnum.User && inputContract.SelectedResourceTypeIds != null)
            {
                var existingResourceTypes = await _userResourceTypeRepository.GetMany(r => r.UserId == userId).ToListAsync();
                var existingResourceTypesIds = existingResourceTypes.Select(x => x.ResourceTypeId);

                var userResourceTypesToAdd = inputContract.SelectedResourceTypeIds
                    .Where(x => !existingResourceTypesIds.Contains(x))
                    .Select(x => new UserResourceType { UserId = userId, ResourceTypeId = x });

                if (userResourceTypesToAdd.Any())
                {
                    await _userResourceTypeRepository.AddRangeAsync(userResourceTypesToAdd);
                }

                var userResourceTypesToDelete = existingResourceTypes.Where(x => !inputContract.SelectedResourceTypeIds.Contains(x.ResourceTypeId));

                if (userResourceTypesToDelete.Any())
                {
                    await _userResourceTypeRepository.DeleteRangeAsync(userResourceTypesToDelete);
                }
            }
        }

        #endregion

        /// <summary>
        /// Covers every user ordered by name, without the site filter used by the grid.
        /// </summary>
        public IQueryable<User> CreateGetAllQuery()
        {
            return _userRepository.GetAll().OrderBy(b => b.Name);
        }

        /// <summary>
        /// Reads Id and Initials without change tracking and reports Initials as each user's single
        /// unique value.
        /// </summary>
        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            var query = CreateGetAllQuery()
                .AsNoTracking();

            var users = await query.Select(x => new { x.Id, x.Initials }).ToListAsync();

            var uniqueValues = users
                .Select(x => new UniqueValueContract(x.Id, new List<string> { x.Initials }))
                .ToList();

            return uniqueValues;
        }

        /// <summary>
        /// A null or empty id list exports all users. Role, department and resource-type department
        /// links are included so the contract can include them.
        /// </summary>
        public async Task<IList<UserImportContract>> GetEntitesToExport(List<Guid>? entityIds = null)
        {
            var query = CreateGetAllQuery()
                        .Select(o => o);

            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));


            var userExportContracts = await query
                                .Include(s => s.UserRoles)
                                    .ThenInclude(x => x.Role)
                                .Include(s => s.UserDepartmentStations)
                                    .ThenInclude(s => s.DepartmentStation)
                                .Include(s => s.ResourceTypeDepartmentStations)
                                    .ThenInclude(s => s.DepartmentStation)
                                .Select(s => new UserImportContract(s))
                                .ToListAsync();

            foreach (var userExportContract in userExportContracts)
            {
                // When both password and salt are stored, the ArcGIS password is decrypted with
                // RijndaelManagedEncryption. The plain text, user name and a changed flag are put
                // on the export contract.
                var arcgisAccount = await _userSettingsProvider.GetValueAsync(userExportContract.Id!.Value, d => d.ArcgisAccount);

                if (arcgisAccount?.Password != null && arcgisAccount?.PasswordSalt != null)
                {
                    var decryptedArcgisPassword = RijndaelManagedEncryption.DecryptRijndael(arcgisAccount.Password, arcgisAccount.PasswordSalt);
                    userExportContract.ArcgisPassword = decryptedArcgisPassword;
                    userExportContract.ArcgisUserName = arcgisAccount.UserName;
                    userExportContract.IsArcgisPasswordChanged = true;
                }
            }

            return userExportContracts;
        }

        #endregion
    }
}
