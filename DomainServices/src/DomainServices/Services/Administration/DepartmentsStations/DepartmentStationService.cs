/*
 * Manages department and station records for administration screens, synchronization, REST import
 * and export, and works out which departments a user may see. Read paths load non-deleted records
 * from the repositories and return flat lists, per-user subsets, or trees built by the tree
 * builder service. Add and Edit write the entity through the synchronization subservice first, so
 * that the Id exists before roles, account settings, directory group mappings and email
 * connections are saved, and they commit before any logout or cache refresh runs. DeleteMany
 * deletes through one raw SQL command inside an EF Core transaction and publishes the delete event
 * only after commit. The remaining methods cover tree placement, walks up and down the hierarchy,
 * and uniqueness checks.
 */
using System.Linq.Expressions;
using MiviZo.RestApi.Contracts.Department;
using Common;
using Common.Database;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Logging;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Interfaces.Administration.Users;
using Interfaces.CommonServices;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Security.Sessions;
using DomainServices.Settings;
using DomainServices.Settings.Departments;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;

namespace DomainServices.Services.Administration.DepartmentsStations
{
    using DomainServices.Contracts.Administration.DepartmentsStations;
    using DomainServices.Contracts.Administration.EmailDetails;
    using DomainServices.Contracts.Administration.Roles;
    using DomainServices.Contracts.Common;
    using DomainServices.Contracts.Import;
    using DomainServices.Contracts.Security;
    using DomainServices.Contracts.Synchronization.Common;
    using Interfaces.Administration.Common;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Storage;

    /// <summary>
    /// Implements several service interfaces, so administration screens, synchronization, import
    /// and export, and uniqueness checks all reach department data through one instance and one set
    /// of repositories.
    /// </summary>
    internal class DepartmentStationService :
        IDepartmentStationService,
        ISynchronizedAdministrativeEntityService<DepartmentStationFormInputContract, DepartmentStationFormInputContract, DepartmentsListIdsContract>,
        IAddableEntityService<DepartmentStationFormInputContract>,
        IEditableEntityService<DepartmentStationFormInputContract>,
        IUniqueEntityService,
        IExportableEntityService<DepartmentStationImportContract>
    {
        // Fields and Properties
        private readonly IRoleReceiverNameFormatter _roleReceiverNameFormatter;
        private readonly IRepository<Role> _roleRepository;

        private readonly IRepository<DepartmentStation> _departmentStationRepository;
        private readonly IRepository<DepartmentStationActiveDirectoryGroup> _departmentStationActiveDirectoryGroupRepository;
        private readonly IRepository<MissionShareConfiguration> _missionShareConfigurationRepository;
        private readonly IRepository<UserDepartmentStation> _userDepartmentStationRepository;
        private readonly IRepository<OrganogramAbbreviation> _organogramAbbreviationRepository;

        /// <summary>
        /// Supplies the transaction scopes used by Add, Edit and ChangeOrder, the shared data
        /// context scopes used by Edit and ChangeParent, and the raw context on which DeleteMany
        /// opens its own EF Core transaction.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;

        private readonly IRepository<Mission> _missionRepository;
        private readonly IRepository<Map> _mapRepository;
        private readonly IRepository<MissionEnforcementInformation> _missionEnforcementInformationRepository;

        /// <summary>
        /// Called after add, edit and delete so that receiver and sender lists for all active
        /// missions are rebuilt to reflect the changed set of departments.
        /// </summary>
        private readonly IAvailableMessageReceiversAndSendersRequestAdder _availableMessageReceiversAndSendersRequestAdder;
        private readonly IUserSessionManager _userSessionManager;

        /// <summary>
        /// Turns the flat entity list into the nested DepartmentsContract tree, and performs parent
        /// and order changes against the repository.
        /// </summary>
        private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> _treeBuilderService;

        // Synchronization
        private readonly IDepartmentStationSynchronizationSubservice _synchronizationSubservice;

        /// <summary>
        /// Per-department settings store; this class reads and writes only its ArcgisAccount value,
        /// keyed by department id.
        /// </summary>
        private readonly IDepartmentSettingsProvider _departmentSettingsProvider;
        private readonly IRepository<RoleDepartmentStation> _roleDepartmentStationRepository;

        private readonly IActiveDirectoryMappingSubservice _activeDirectoryMappingSubservice;
        private readonly ISiteSettingsProvider _siteSettingsProvider;
        private readonly ISynchronizationSettingsService _synchronizationSettingsService;
        private readonly ISynchronizationMasterMissionsManager _synchronizationMasterMissionsManager;

        private readonly IMissionShareService _missionShareService;
        /// <summary>
        /// Supplies the raw SQL text that DeleteMany runs to remove departments and their dependent
        /// rows in one command.
        /// </summary>
        private readonly IDatabaseOperationsSqlProvider _databaseOperationsSqlProvider;
        private readonly ILogger _logger;
        private readonly IEmailService _emailService;

        public DepartmentStationService(IRoleReceiverNameFormatter roleReceiverNameFormatter,
            IRepository<Role> roleRepository,
            IRepository<DepartmentStation> departmentStationRepository,
            IRepository<DepartmentStationActiveDirectoryGroup> departmentStationActiveDirectoryGroupRepository,
            IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
            IRepository<UserDepartmentStation> userDepartmentStationRepository,
            IRepository<OrganogramAbbreviation> organogramAbbreviationRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<Mission> missionRepository,
            IRepository<Map> mapRepository,
            IRepository<MissionEnforcementInformation> missionEnforcementInformationRepository,
            IAvailableMessageReceiversAndSendersRequestAdder availableMessageReceiversAndSendersRequestAdder,
            IUserSessionManager userSessionManager,
            ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
            IDepartmentStationSynchronizationSubservice synchronizationSubservice,
            IDepartmentSettingsProvider departmentSettingsProvider,
            IRepository<RoleDepartmentStation> roleDepartmentStationRepository,
            IActiveDirectoryMappingSubservice activeDirectoryMappingSubservice,
            ISiteSettingsProvider siteSettingsProvider,
            ISynchronizationSettingsService synchronizationSettingsService,
            ISynchronizationMasterMissionsManager synchronizationMasterMissionsManager,
            IMissionShareService missionShareService,
            IDatabaseOperationsSqlProvider databaseOperationsSqlProvider,
            ILogger logger,
            IEmailService emailService)
        {
            _roleReceiverNameFormatter = roleReceiverNameFormatter;
            _roleRepository = roleRepository;
            _departmentStationRepository = departmentStationRepository;
            _departmentStationActiveDirectoryGroupRepository = departmentStationActiveDirectoryGroupRepository;
            _missionShareConfigurationRepository = missionShareConfigurationRepository;
            _userDepartmentStationRepository = userDepartmentStationRepository;
            _organogramAbbreviationRepository = organogramAbbreviationRepository;
            _dataContextProvider = dataContextProvider;
            _missionRepository = missionRepository;
            _mapRepository = mapRepository;
            _missionEnforcementInformationRepository = missionEnforcementInformationRepository;
            _availableMessageReceiversAndSendersRequestAdder = availableMessageReceiversAndSendersRequestAdder;
            _userSessionManager = userSessionManager;
            _treeBuilderService = treeBuilderService;
            _synchronizationSubservice = synchronizationSubservice;
            _departmentSettingsProvider = departmentSettingsProvider;
            _roleDepartmentStationRepository = roleDepartmentStationRepository;
            _activeDirectoryMappingSubservice = activeDirectoryMappingSubservice;
            _siteSettingsProvider = siteSettingsProvider;
            _synchronizationSettingsService = synchronizationSettingsService;
            _synchronizationMasterMissionsManager = synchronizationMasterMissionsManager;
            _missionShareService = missionShareService;
            _databaseOperationsSqlProvider = databaseOperationsSqlProvider;
            _logger = logger;
            _emailService = emailService;
        }

        /// <summary>
        /// OrderBy on the materialized list is stable, so departments with equal Order keep the
        /// Abbreviation-then-Name order from GetAllDepartments. For example, two departments with
        /// Order 0 and abbreviations "B" and "A" come out as A, then B.
        /// </summary>
        public async Task<List<DepartmentsContract>> GetAll()
        {
            var departments = await GetAllDepartments();

            // Apply initial ordering
            departments = departments.OrderBy(d => d.Order).ToList();

            // The tree builder receives the list already sorted, so sibling order in the tree
            // follows Order.
            return _treeBuilderService.Build(departments);
        }

        public async Task<List<BaseDepartmentContract>> GetList()
        {
            // MissionSharingDuration is stored in milliseconds and shown in hours: 7,200,000 ms
            // becomes 2.0, and 5,400,000 ms becomes 1.5.
            return (await GetAllDepartments()).Select(d => new BaseDepartmentContract
            {
                Id = d.Id,
                Abbreviation = d.Abbreviation,
                Name = d.Name,
                MissionSharingDuration = TimeSpan.FromMilliseconds(d.MissionSharingDuration).TotalHours
            }).ToList();
        }

        public async Task<Guid?> GetIdByNameAsync(string name)
        {
            // Matches the exact name without trimming and without a DeleteDate filter, so a
            // soft-deleted department can match; if several match, the first one wins, and no
            // match gives null.
            return (await _departmentStationRepository.GetFirstOrDefaultAsync(u => u.Name == name))?.Id;
        }

        /// <summary>
        /// Only rows with no DeleteDate count as live; the list is sorted by Abbreviation, then
        /// Name, and read in one query.
        /// </summary>
        private async Task<List<DepartmentStation>> GetAllDepartments()
        {
            return await _departmentStationRepository
                .GetMany(e => e.DeleteDate == null)
                .OrderBy(e => e.Abbreviation)
                .ThenBy(e => e.Name)
                .ToListAsync();
        }

        public async Task<IQueryable<DepartmentStation>> GetDepartmentsByUserType()
        {
            // The caller's session decides the scope: certain administrators see everything, and
            // every other user sees only the departments linked to them.
            var userSession = await _userSessionManager.GetCurrentUserSession();
            IQueryable<DepartmentStation> departments;

            // The subtype is compared by equality, so an administrator with no subtype, or with
            // exactly the SynchronizationAdministrator or CommonHostService subtype, takes the
            // unrestricted branch.
            if (userSession.UserType == TypeOfUserEnum.Administrator &&
                (!userSession.AdministratorUserSubtype.HasValue ||
                 userSession.AdministratorUserSubtype == AdministratorUserSubtypeEnum.SynchronizationAdministrator ||
                 userSession.AdministratorUserSubtype == AdministratorUserSubtypeEnum.CommonHostService))
            {
                // Left as an unexecuted query so callers such as GetForm can project or filter it
                // further in the database.
                departments = _departmentStationRepository.GetMany(e => e.DeleteDate == null);
            }
            else
            {
                // This branch returns the user's linked departments, and that query does not
                // filter on DeleteDate.
                departments = await GetDepartmentsForUser(userSession.UserId);
            }

            return departments;
        }

        /// <summary>
        /// Gets available departments (depending on user type)
        /// </summary>
        public async Task<List<DepartmentsContract>> GetDepartmentsTreeByUserType()
        {
            // Unlike GetAll, the list is not re-sorted by Order before building, so sibling order
            // follows whatever order the query yields.
            var departments = await GetDepartmentsByUserType();
            return _treeBuilderService.Build(departments.ToList());
        }

        public bool Any(Guid id)
        {
            // Synchronous check by primary key; soft-deleted departments still count as existing.
            return _departmentStationRepository.Any(x => x.Id == id);
        }

        public async Task<AddOperationResultContract> Add(DepartmentStationFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The session is read up front because both the administrator link below and nothing
            // else in the method need the current user's id and subtype.
            var userSession = await _userSessionManager.GetCurrentUserSession();

            // The database writes up to CommitAsync run inside this scope and are committed
            // together there.
            using var scope = _dataContextProvider.CreateTransactionScope();

            // The site setting is read before any writes; its value decides whether everyone is
            // logged out after commit.
            bool isDepartmentsUsageEnabled = await _siteSettingsProvider.GetValueAsync(x => x.IsDepartmentsUsageEnabled);

            // A null contract produces a failure result with Guid.Empty instead of an exception,
            // so callers must check the result.
            if (addContract == null)
            {
                return new AddOperationResultContract(Guid.Empty, false, $"Failed to add DepartmentStation due to: {nameof(addContract)} is null");
            }

            // The subservice creates and returns the entity. Its Id is copied back into the
            // contract because UpdateRoleDepartmentStation does nothing without an Id, and the
            // email connection needs it as DepartmentId.
            var entity = await _synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            addContract.Id = entity.Id;

            await _availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();

            // Role links, then the account setting, are written for the new id; a null RoleIds
            // list removes nothing here because a new department has no links yet.
            await UpdateRoleDepartmentStation(addContract);
            await UpsertArcgisAccount(addContract, entity.Id);

            // A creator whose subtype includes the SystemAdministrator flag is linked to the new
            // department, so it shows up in that user's GetDepartmentsForUser results; IsMain is
            // copied from the saved entity.
            if (userSession.AdministratorUserSubtype.HasValue &&
                userSession.AdministratorUserSubtype.Value.HasFlag(AdministratorUserSubtypeEnum.SystemAdministrator))
            {
                UserDepartmentStation userDepartment = new UserDepartmentStation
                {
                    DepartmentStation = entity,
                    DepartmentStationId = entity.Id,
                    IsMain = entity.IsMain,
                    UserId = userSession.UserId
                };

                _userDepartmentStationRepository.Add(userDepartment);
            }

            // Directory group mappings are written from the contract after its Id has been set.
            await _activeDirectoryMappingSubservice.UpdateActiveDirectoryDepartmentGroupMappings(addContract);

            // An email server connection is optional. When present, it is tied to the new
            // department before being saved.
            if (addContract.EmailServerConnection != null)
            {
                addContract.EmailServerConnection.DepartmentId = addContract.Id;
                await _emailService.AddAsync(addContract.EmailServerConnection, false);
            }

            // Everything above is committed here; the steps below run only after a successful
            // commit.
            await scope.CommitAsync();

            // With department usage switched off at site level, all main users and users are
            // logged out after the new department exists.
            if (!isDepartmentsUsageEnabled)
            {
                await _userSessionManager.LogoutAllMainUserAndUsers();
            }

            // A successful add returns the new entity id and an empty message.
            return new AddOperationResultContract(entity.Id, true, "");
        }

        public async Task<OperationResultContract> Edit(DepartmentStationFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            // The shared data context scope is opened before anything else, so the repositories
            // used in this method work on one context.
            using var sharedDataContextScope = _dataContextProvider.CreateSharedDataContextScope();

            // A null contract returns a failure result and does not throw.
            if (editContract == null)
            {
                return new OperationResultContract(false, $"Failed to add DepartmentStation due to: {nameof(editContract)} is null");
            }

            await using var scope = _dataContextProvider.CreateTransactionScope();

            // The subservice applies the contract to the stored entity and returns it; its Id is
            // used for the account setting below.
            var departmentEntity = await _synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

            // A null RoleIds leaves existing role links untouched; a non-null list, even an empty
            // one, replaces them, and an empty list removes every link.
            if (editContract.RoleIds != null)
            {
                await UpdateRoleDepartmentStation(editContract);
            }

            // The account setting is always passed through Fill, but it is only written when Fill
            // reports a change.
            await UpsertArcgisAccount(editContract, departmentEntity.Id);

            await _activeDirectoryMappingSubservice.UpdateActiveDirectoryDepartmentGroupMappings(editContract);

            // A null email connection leaves any stored connection as it is; otherwise it is
            // inserted or updated for this department.
            if (editContract.EmailServerConnection != null)
            {
                editContract.EmailServerConnection.DepartmentId = editContract.Id;
                await _emailService.Upsert(editContract.EmailServerConnection);
            }

            await scope.CommitAsync();

            // Runs after commit; editContract.Id.Value throws InvalidOperationException if the
            // contract carries no Id.
            await _roleReceiverNameFormatter.RefreshDepartmentStationAbbreviationCache(editContract.Id.Value);

            await _availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();

            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Runs in two passes: an unconfirmed request only asks for confirmation, and a confirmed
        /// request deletes everything for the given ids.
        /// </summary>
        public async Task<OperationResultContract> DeleteMany(DepartmentsListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            var context = _dataContextProvider.Get();
            // The transaction is opened on the provider's context directly, not through a
            // transaction scope; the raw SQL below runs on this same context.
            await using var transaction = await context.Database.BeginTransactionAsync();
            try
            {
                    // Without confirmation nothing is deleted. The check runs, the result asks the
                    // caller to confirm with the given message key, and the transaction is
                    // disposed without commit.
                    if (!deleteContract.Confirmed)
                    {
                        await CheckAnyDeletableDepartmentsToConfirm(deleteContract.Ids);
                        return new DeleteManyResultContract(false, true, "ConfirmDeleteDepartmentsFromLockedOrDeletedMission");
                    }

                    // Mission shares for the departments are removed and their users are logged
                    // out before any rows are deleted.
                    await _missionShareService.RemoveDepartmentShares(deleteContract.Ids);

                    await _userSessionManager.LogoutUsersFromDepartments(deleteContract.Ids, "UserSession_UserAccountConfigurationHasChanged");

                    await _availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();

                // Each id is wrapped in single quotes and joined with commas, so ids g1 and g2
                // become 'g1','g2', ready for an IN list.
                var departmentIdsFormatted = deleteContract.Ids.Select(id => $"'{id}'");
                string departmentIdsInClause = string.Join(",", departmentIdsFormatted);

                // The provider builds the whole delete batch from that IN list, and it runs as one
                // command; the returned row count is only logged.
                string allCommands = _databaseOperationsSqlProvider.GetDeleteDepartmentStationsSql(departmentIdsInClause);

                    int affected =  await context.Database.ExecuteSqlRawAsync(allCommands);
                    // Commit happens before the delete event is published and the log line is
                    // written, so both follow a successful delete.
                    await transaction.CommitAsync();

                    var siteId = (await _userSessionManager.GetCurrentUserSession()).SiteId;
                    // The event uses the supplied deletion date, or the current UTC time, and the
                    // site id from the current session.
                    await _synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, siteId);
                    _logger.Info($@"Department Station Deletion Successful. Deleted {deleteContract.Ids.Count} departments with ids: {string.Join(", ", deleteContract.Ids)}. In total {affected} rows affected.");

                return new OperationResultContract(true, "");
            }
            catch (Exception e)
            {
                // Any failure inside the try block rolls back and rethrows, wrapped with the ids
                // and the original exception as inner exception.
                await transaction.RollbackAsync();
                throw new Exception("Error deleting mission data for ids: " + string.Join(", ", deleteContract.Ids), e);
            }
        }

        /// <summary>
        /// Deletes the rows that link the given departments to directory groups; the query is
        /// handed over without being materialized first.
        /// </summary>
        private async Task RemoveActiveDirectoryGroupMappings(List<Guid> deleteContractIds)
        {
            var departments = _departmentStationActiveDirectoryGroupRepository
                .GetMany(x => deleteContractIds.Contains(x.DepartmentStationId));

            await _departmentStationActiveDirectoryGroupRepository.DeleteRangeAsync(departments);
        }

        private async Task UnassignUsersFromDepartments(DepartmentsListIdsContract deleteContract)
        {
            // Loads every user-to-department link for the ids so they can be deleted in one range
            // call.
            var userDepartmentStations = await _userDepartmentStationRepository
                .GetMany(s => deleteContract.Ids.Contains(s.DepartmentStationId))
                .ToListAsync();

            await _userDepartmentStationRepository.DeleteRangeAsync(userDepartmentStations);
        }

        private async Task UnassignDepartmentsFromMaps(DepartmentsListIdsContract deleteContract)
        {
            // Maps created by these departments are kept. Only the creator key and the included
            // navigation are cleared, and then the maps are saved back.
            var maps = await _mapRepository.GetMany(s => s.CreatorDepartmentId.HasValue && deleteContract.Ids.Contains(s.CreatorDepartmentId.Value), nameof(Map.CreatorDepartment)).ToListAsync();

            foreach (var map in maps)
            {
                map.CreatorDepartmentId = null;
                map.CreatorDepartment = null;
            }

            await _mapRepository.UpdateRangeAsync(maps);
        }

        private async Task UnassignDepartmentsFromMissionEnforcementInfo(DepartmentsListIdsContract deleteContract)
        {
            // Same pattern as for maps: enforcement records keep existing, and only their police
            // organogram department key and navigation are cleared.
            var maps = await _missionEnforcementInformationRepository.GetMany(s => s.PoliceOrganogramDepartmentId.HasValue && deleteContract.Ids.Contains(s.PoliceOrganogramDepartmentId.Value), nameof(MissionEnforcementInformation.PoliceOrganogramDepartment)).ToListAsync();

            foreach (var map in maps)
            {
                map.PoliceOrganogramDepartment = null;
                map.PoliceOrganogramDepartmentId = null;
            }

            await _missionEnforcementInformationRepository.UpdateRangeAsync(maps);
        }

        private async Task UnassignOrganogramAbbreviation(List<Guid> deleteContractIds)
        {
            // Deletes the organogram abbreviation rows whose DepartmentStationId is one of the
            // given ids.
            var organogramAreas = _organogramAbbreviationRepository.GetMany(x => deleteContractIds.Contains(x.DepartmentStationId.Value));
            await _organogramAbbreviationRepository.DeleteRangeAsync(organogramAreas);
        }

        public async Task<DepartmentStationFormContract> GetForm()
        {
            // The role list is limited to roles linked to departments the caller can see, as
            // decided by GetDepartmentsByUserType.
            var departmentIds = (await GetDepartmentsByUserType())
                .Select(department => department.Id)
                .ToList();

            // Collects role ids from the role-department links; an id linked to several
            // departments appears several times, which the Contains filter below absorbs.
            var roleIds = await _roleDepartmentStationRepository
                .GetMany(roleDepartment => departmentIds.Contains(roleDepartment.DepartmentStationId))
                .Select(roleDepartment => roleDepartment.RoleId)
                .ToListAsync();

            // Deactivated roles are dropped, and the rest are projected and sorted by Name in the
            // database.
            var roleDefinitions = await _roleRepository
                .GetMany(r => !r.Deactivated && roleIds.Contains(r.Id))
                .Select(role =>
                    new DepartmentStationRoleDefinition
                    {
                        Name = role.Name,
                        Id = role.Id,
                        ShortDescription = role.ShortDescription
                    })
                .OrderBy(x => x.Name)
                .ToListAsync();

            // The form combines visible roles, the directory groups from the mapping subservice,
            // and every value of the secure socket option enum.
            var form = new DepartmentStationFormContract
            {
                RoleDefinitions = roleDefinitions,
                ActiveDirectoryGroups = await _activeDirectoryMappingSubservice.GetGroups(),
                SecureSocketOptions = EnumHelper.GetEnumContractList<EmailSecureSocketOptionEnum>(),
            };

            return form;
        }

        public async Task<DepartmentStationFormEditContract> GetEditForm(Guid id)
        {
            // GetForm supplies the shared lists, which are copied onto the edit contract after the
            // projection.
            var editForm = await GetForm();

            var email = await _emailService.GetForDepartmentOrDefault(id);

            // SingleAsync throws when no department has this id. Soft-deleted departments are not
            // excluded, so they can still be opened.
            var department = await _departmentStationRepository.GetMany(f => f.Id == id)
                .Include(d => d.DepartmentStationActiveDirectoryGroups)
                .ThenInclude(d => d.ActiveDirectoryGroup)
                .Where(d => d.Id == id)
                .Select(d => new DepartmentStationFormEditContract
                {
                    Id = d.Id,
                    Name = d.Name,
                    Abbreviation = d.Abbreviation,
                    Phone = d.Phone,
                    Email = d.Email,
                    City = d.City,
                    MissionSharingDuration = TimeSpan.FromMilliseconds(d.MissionSharingDuration).TotalHours,
                    PostCode = d.PostCode,
                    Street = d.Street,
                    StreetNumber = d.StreetNumber,
                    Description = d.Description,
                    IsLeading = d.IsLeading,
                    HasExternalMissionOwner = d.ExternalMissionOwner,
                    HasSharedAccessToExternalMissions = d.SharedAccessToExternalMissions,
                    ParentId = d.ParentId,
                    MapAddress = d.MapAddress,
                    MapLatitude = d.MapLatitude,
                    MapLongitude = d.MapLongitude,
                    IsMain = d.IsMain,
                    ExternalId = d.ExternalId,
                    DepartmentRights = d.DepartmentRights,
                    RoleIds = d.RoleDepartmentStations.Select(r => r.RoleId),
                    CurrentActiveDirectoryGroups = editForm.ActiveDirectoryGroups.Any()
                        ? d.DepartmentStationActiveDirectoryGroups
                            .Select(d => d.ActiveDirectoryGroup)
                            .Select(x => new ActiveDirectoryGroupInfoDto
                            {
                                Name = x.Name,
                                Sid = x.Sid
                            })
                            .ToList()
                        : new List<ActiveDirectoryGroupInfoDto>(),
                    EmailServerConnection = email,                  
                })
                .SingleAsync();

            department.RoleDefinitions = editForm.RoleDefinitions;
            department.ActiveDirectoryGroups = editForm.ActiveDirectoryGroups;
            department.SecureSocketOptions = editForm.SecureSocketOptions;

            // Only the user name is exposed; the stored password is reduced to a flag saying
            // whether one is set.
            var arcgisAccount = await _departmentSettingsProvider.GetValueAsync(id, c => c.ArcgisAccount);
            if (arcgisAccount != null)
            {
                department.ArcgisUserName = arcgisAccount.UserName;
                department.HasArcgisPassword = !String.IsNullOrEmpty(arcgisAccount.Password);
            }

            return department;
        }

        public async Task<bool> IsExistingName(string name, Guid? excludeId)
        {
            // A null name never counts as taken.
            if (name == null)
            {
                return false;
            }

            // The name is trimmed before comparison, so " North " clashes with "North". Passing
            // the edited record's id as excludeId keeps it from clashing with itself, and
            // soft-deleted records still count.
            return await _departmentStationRepository.AnyAsync(m => m.Name == name.Trim() && m.Id != excludeId);
        }

        public async Task<bool> IsExistingAbbreviation(string abbreviation, Guid? excludeId)
        {
            // Unlike IsExistingName, the value is compared as given, without trimming or a null
            // check.
            return await _departmentStationRepository.AnyAsync(m => m.Abbreviation == abbreviation && m.Id != excludeId);
        }

        public async Task<bool> IsExistingExternalId(string externalId, Guid? excludeId)
        {
            // ExternalId is compared the same way, excluding excludeId and including soft-deleted
            // rows.
            return await _departmentStationRepository.AnyAsync(m => m.ExternalId == externalId && m.Id != excludeId);
        }

        private async Task<bool> CheckAnyDeletableDepartmentsToConfirm(IEnumerable<Guid> selectedDepartamentsIds)
        {
            // True when any mission created by, or mainly assigned to, a selected department is
            // locked, soft-deleted or marked IsElsTakenover.
            var anyDeletableDepartments = await _missionRepository
                .AnyAsync(x =>
                    (
                        (x.CreatorDepartmentId.HasValue && selectedDepartamentsIds.Contains(x.CreatorDepartmentId.Value)
                        ||
                        (x.MainDepartmentStationId.HasValue && selectedDepartamentsIds.Contains(x.MainDepartmentStationId.Value)))
                        && (x.IsLocked || x.DeleteDate.HasValue || x.IsElsTakenover))
                    );

            // If no such mission exists, the answer falls back to whether any mission share
            // configuration references the departments.
            if (!anyDeletableDepartments)
            {
                anyDeletableDepartments = await CheckMissionShareConfigurationsToDelete(selectedDepartamentsIds);
            }

            return anyDeletableDepartments;
        }

        private async Task<bool> CheckMissionShareConfigurationsToDelete(IEnumerable<Guid> selectedDepartamentsIds)
        {
            // Any share configuration pointing at one of the ids is enough for true.
            return await _missionShareConfigurationRepository
                .AnyAsync(x => x.DepartmentStationId.HasValue && selectedDepartamentsIds.Contains(x.DepartmentStationId.Value));
        }

        private async Task UnassignDepartmentsFromLockedOrDeletedMissions(IEnumerable<Guid> selectedDepartamentsIds)
        {
            // Uses the same mission filter as CheckAnyDeletableDepartmentsToConfirm and includes
            // both department navigations so they can be cleared with their keys.
            var missions = await _missionRepository
                .GetMany(x => 
                    (
                        (x.CreatorDepartmentId.HasValue && selectedDepartamentsIds.Contains(x.CreatorDepartmentId.Value)
                        ||
                        (x.MainDepartmentStationId.HasValue && selectedDepartamentsIds.Contains(x.MainDepartmentStationId.Value)))
                        && (x.IsLocked || x.DeleteDate.HasValue || x.IsElsTakenover))
                , nameof(Mission.CreatorDepartment), nameof(Mission.MainDepartmentStation))
                .ToListAsync();

            // Both the creator and the main department links are cleared on every matching
            // mission, and the missions are then saved back.
            foreach (var mission in missions)
            {
                mission.CreatorDepartment = null;
                mission.CreatorDepartmentId = null;
                mission.MainDepartmentStation = null;
                mission.MainDepartmentStationId = null;
            }

            await _missionRepository.UpdateRangeAsync(missions);
        }

        private async Task<IList<Guid>> GetDeletableDepartments(IEnumerable<Guid> selectedDepartamentsIds)
        {
            var deletableDepartments = new List<Guid>();

            // A client installation treats no departments as synchronized; any other role asks the
            // master missions manager for its synchronized department ids.
            var synchronizationRole = _synchronizationSettingsService.GetSynchronizationRole();
            var masterDepartmentStationIds = synchronizationRole is SynchronizationRoleEnum.Client
                ? new List<Guid>()
                : await _synchronizationMasterMissionsManager.GetSynchronizedDepartments();

            var synchronizedDepartments = masterDepartmentStationIds;

            // Runs two database checks per id, so the number of queries grows with the number of
            // selected departments.
            foreach (var departmentId in selectedDepartamentsIds)
            {
                // Only missions that are not locked, not soft-deleted and not taken over count as
                // attaching the department.
                bool isAttachedToMission = await _missionRepository
                    .AnyAsync(x =>
                        (x.CreatorDepartmentId == departmentId || x.MainDepartmentStationId == departmentId)
                        && !x.IsLocked && !x.DeleteDate.HasValue && !x.IsElsTakenover);

                // A department that is the parent of any department, including soft-deleted
                // children, counts as a parent.
                bool isParent = await _departmentStationRepository
                    .AnyAsync(x => x.ParentId.HasValue && x.ParentId.Value == departmentId);

                bool isSynchronized = synchronizedDepartments.Contains(departmentId);

                // An id is returned only if it passes all three checks. For example, a leaf
                // department with only locked missions and no synchronization is deletable, while
                // one with a single open mission is not.
                if (!isParent && !isAttachedToMission && !isSynchronized)
                {
                    deletableDepartments.Add(departmentId);
                }
            }

            return deletableDepartments;
        }

        public async Task<DepartmentPlacementChangeResult> ChangeParent(DepartmentStationParentChangeContract contract, int newOrder = 0, DateTime? dateModified = default)
        {
            // The shared scope keeps the loads, the tree change and the result query on one data
            // context.
            using var sharedDataContextScope = _dataContextProvider.CreateSharedDataContextScope();

            var departments = await GetAllDepartments();

            // The tree builder gets the flat list, the moved department, its new parent, the
            // repository for saving, and a tree freshly built from the same list.
            await _treeBuilderService.ChangeParent(departments, contract.DepartmentStationId, contract.NewParentDepartmentStationId, _departmentStationRepository, _treeBuilderService.Build(departments));

            await _synchronizationSubservice.PublishCustomUpdateEvent(contract, SynchronizationEventType.DepartmentStation_ChangeParent, dateModified ?? DateTime.UtcNow);

            // The returned placement result is re-read through GetAll, so the caller receives the
            // tree sorted by Order.
            return await GetPlacementChangeResult();
        }

        public async Task<DepartmentPlacementChangeResult> ChangeOrder(TreeNodeOrderChangeContract contract, DateTime? dateModified = null)
        {
            // The order change and the published event sit inside one transaction scope, which is
            // committed before the refreshed tree is read.
            await using var scope = _dataContextProvider.CreateTransactionScope();
            var departments = await GetAllDepartments();
            await _treeBuilderService.ChangeOrder(contract, _departmentStationRepository, departments, dateModified);

            await _synchronizationSubservice.PublishCustomUpdateEvent(contract, SynchronizationEventType.DepartmentStation_ChangeOrder, dateModified ?? DateTime.UtcNow);

            await scope.CommitAsync();
            return await GetPlacementChangeResult();
        }

       /// <summary>
       /// Finds an existing department by Id first, then by ExternalId among non-deleted records,
       /// and edits it; if none is found, it adds a new one.
       /// </summary>
       public async Task<OperationResultContract> AddUpdateFromAPILogicAsync(DepartmentRestApiContract contract)
        {
            DepartmentStation existingDepartment = null;

            // The lookup by Id does not filter on DeleteDate, so a soft-deleted department with
            // that Id is found and edited.
            if (contract.Id != Guid.Empty)
            {
                existingDepartment = await _departmentStationRepository.GetMany(x => x.Id == contract.Id)
                    .Include(x => x.DepartmentStationActiveDirectoryGroups)
                    .FirstOrDefaultAsync();
            }

            // ExternalId is tried only when the Id lookup found nothing; for example, an empty Id
            // with ExternalId "X" matching a live department takes the edit path.
            if (!String.IsNullOrWhiteSpace(contract.ExternalId) && existingDepartment == null)
            {
                existingDepartment = await _departmentStationRepository.GetMany(f => f.ExternalId == contract.ExternalId 
                    && f.DeleteDate == null )
                    .Include(x => x.DepartmentStationActiveDirectoryGroups)
                    .FirstOrDefaultAsync();
            }

            if (existingDepartment != null) 
            {
                // The stored entity is turned into a form contract and the API values are merged
                // over it, so the edit keeps whatever merging leaves unchanged.
                var combinedContract = new DepartmentStationFormInputContract(existingDepartment).MergeContract(contract);
                return await Edit(combinedContract);
            }

            // A new department gets only the listed fields from the API contract; the Id is passed
            // through even when it is Guid.Empty.
            var departmentStationFormInputContract = new DepartmentStationFormInputContract
            {
                Id = contract.Id,
                Name = contract.Name,
                Abbreviation = contract.Abbreviation,
                Phone = contract.Phone,
                MapLatitude = contract.MapLatitude,
                MapLongitude = contract.MapLongitude,
                MapAddress = contract.MapAddress,
                ExternalId = contract.ExternalId,
                IsMain = contract.IsMain
            };

            var response = await Add(departmentStationFormInputContract);
            return response;
        }

        public async Task<List<Guid>> GetAllSubDepartmentIds(Guid departmentId)
        {
            // Loads the direct children, with no DeleteDate filter, then recurses into each child.
            List<DepartmentStation> childDepartments = await _departmentStationRepository
                .GetMany(d => d.ParentId == departmentId)
                .ToListAsync();

            List<Guid> childIds = childDepartments.Select(d => d.Id).ToList();

            // Iterates a copy because AddRange grows childIds inside the loop.
            foreach (var childId in childIds.ToList()) 
            {
                childIds.AddRange(await GetAllSubDepartmentIds(childId));
            }

            // The starting id is included; with A having children B and C, and B having child D,
            // the result is B, C, D, A once Distinct removes repeats.
            childIds.Add(departmentId);

            return childIds.Distinct().ToList();
        }

        public async Task<List<Guid>> GetAllParentDepartments(Guid departmentId)
        {
            // Reads the department itself, which yields zero or one row; an unknown id still
            // returns a list holding just that id.
            List<DepartmentStation> parentDepartments = await _departmentStationRepository
               .GetMany(d => d.Id == departmentId)
               .ToListAsync();

            List<Guid> parentIds = new List<Guid>();

            foreach (var department in parentDepartments)
            {
                if (department.ParentId != null)
                {
                    parentIds.Add(department.ParentId.Value);
                    // Adds the parent, then recurses upward. For D under B under A, the result is
                    // B, A, D after Distinct, with the starting id last.
                    parentIds.AddRange(await GetAllParentDepartments(department.ParentId.Value));
                }
            }

            parentIds.Add(departmentId);

            return parentIds.Distinct().ToList();
        }

        public async Task<List<Guid>> GetAllParentDepartments(IEnumerable<Guid> departmentIds)
        {
            // Loads the whole Id and ParentId column pair in one query, soft-deleted rows
            // included, and then walks the hierarchy in memory.
            var parentMap = await _departmentStationRepository
                .GetAll()
                .Select(d => new { d.Id, ParentId = d.ParentId })
                .ToListAsync();

            // Builds a lookup from each department id to its parent ids; departments without a
            // parent have no entry.
            var parentLookup = parentMap
                .Where(d => d.ParentId.HasValue)
                .GroupBy(d => d.Id)
                .ToDictionary(g => g.Key, g => g.Select(x => x.ParentId!.Value).ToList());

            // Depth-first walk with an explicit stack; the input ids themselves are part of the
            // result.
            var resultSet = new HashSet<Guid>();
            var stack = new Stack<Guid>(departmentIds);

            while (stack.Count > 0)
            {
                var current = stack.Pop();

                // HashSet.Add returns false for an id already visited, so each id is expanded
                // once, even if reached several times.
                if (!resultSet.Add(current))
                    continue;

                if (parentLookup.TryGetValue(current, out var parentIds))
                {
                    foreach (var pid in parentIds)
                        stack.Push(pid);
                }
            }

            // For input D with D under B under A, the set holds D, B and A; the list order follows
            // HashSet enumeration.
            return resultSet.ToList();
        }

        public async Task<IQueryable<DepartmentStation>> GetDepartmentsForUser(Guid userId)
        {
            // First query reads the user's department ids, and the second query uses that
            // materialized list as an IN filter.
            List<Guid> userDepartmentIds = await _userDepartmentStationRepository
              .GetMany(d => d.UserId == userId)
              .Select(d => d.DepartmentStationId)
              .ToListAsync();

            // Results are not tracked and include soft-deleted departments; changes made to the
            // returned entities are not saved by the context.
            var result = _departmentStationRepository
                .GetMany(d => userDepartmentIds.Contains(d.Id))
                .AsNoTracking();

            return result;
        }

        private async Task<DepartmentPlacementChangeResult> GetPlacementChangeResult()
        {
            // Reuses GetAll, so the result is the complete non-deleted tree sorted by Order.
            var departmentsList = await GetAll();

            return new DepartmentPlacementChangeResult
            {
                UpdatedOrder = departmentsList
            };
        }

        /// <summary>
        /// Re-orders a list of departments by placing a department to a desired position and subsequently re-ordering the remainder of the departments in the list.
        /// </summary>
        /// <param name="departmentsToReorder">The departments that need to be re-ordered.</param>
        /// <param name="departmentStationToReorder">The department that needs to be moved to a new position.</param>
        /// <param name="newOrder">The desired position of the department.</param>
        private static void Reorder(List<DepartmentStation> departmentsToReorder, DepartmentStation departmentStationToReorder, int newOrder)
        {
            // A negative newOrder skips the swap and only renumbers. Otherwise newOrder must be a
            // valid index and the department must be in the list, or the indexer throws
            // ArgumentOutOfRangeException.
            if (newOrder >= 0)
            {
                var currentIndex = departmentsToReorder.FindIndex(d => d.Id == departmentStationToReorder.Id);

                // Swaps two positions rather than shifting: moving D to index 1 in A, B, C, D
                // gives A, D, C, B, and the renumbering then yields orders 0, 1, 2, 3.
                var previousDepartment = departmentsToReorder[newOrder];

                departmentsToReorder[newOrder] = departmentStationToReorder;
                departmentsToReorder[currentIndex] = previousDepartment;
            }

            // reorder the rest by Order property
            Reorder(departmentsToReorder);
        }

        private static void Reorder(IEnumerable<DepartmentStation> departmentsToReorder)
        {
            // Order is rewritten as the zero-based position in enumeration order, so any gaps or
            // duplicates in the old values disappear.
            var order = 0;

            foreach (var department in departmentsToReorder)
            {
                department.Order = order++;
            }
        }

        private async Task UpsertArcgisAccount(DepartmentStationFormInputContract addContract, Guid departmentStationId)
        {
            // A missing setting starts as a new default object, so Fill always has something to
            // compare against.
            var arcgisAccount = await _departmentSettingsProvider.GetValueAsync(departmentStationId, c => c.ArcgisAccount) ?? new ArcgisAccountSetting();
            // Fill copies the contract's account values into the setting and reports whether
            // anything changed; unchanged settings are not rewritten.
            var isModified = arcgisAccount.Fill(addContract);

            if (isModified)
            {
                await _departmentSettingsProvider.SetValueAsync(departmentStationId, c => c.ArcgisAccount, arcgisAccount);
            }
        }

        private async Task UpdateRoleDepartmentStation(DepartmentStationFormInputContract departmentStationFormInputContract)
        {
            // Without an Id there is no department to link roles to, so nothing changes.
            if (!departmentStationFormInputContract.Id.HasValue)
            {
                return;
            }

            // Loads the current links once; both the additions and the removal below compare
            // against this pre-change list.
            var entityRoleDepartmentStations = await _roleDepartmentStationRepository.GetMany(e => e.DepartmentStationId == departmentStationFormInputContract.Id.Value).ToListAsync();
            if (departmentStationFormInputContract.RoleIds is not null)
            {
                foreach (var roleId in departmentStationFormInputContract.RoleIds)
                {
                    // A link is added only for role ids not already linked. For example, existing
                    // R1 and R2 with RoleIds R2 and R3 adds R3, and R1 is removed below.
                    if (entityRoleDepartmentStations?.Any(o => o.RoleId == roleId) == false)
                    {
                        var roleDepartmentStation = new RoleDepartmentStation
                        {
                            DepartmentStationId = departmentStationFormInputContract.Id.Value,
                            RoleId = roleId
                        };

                        await _roleDepartmentStationRepository.AddAsync(roleDepartmentStation);
                    }
                }
            }

            // Removal runs even when RoleIds is null, and then every loaded link is removed.
            await RemoveRoleDepartmentStation(entityRoleDepartmentStations, departmentStationFormInputContract.RoleIds);
        }

        private async Task RemoveRoleDepartmentStation(List<RoleDepartmentStation> roleDepartmentStations, Guid[] departmentRoleIds = null)
        {
            // A null id array selects every given link; otherwise only links whose RoleId is
            // missing from the array are selected.
            var entitiesToRemove = departmentRoleIds == null
                ? roleDepartmentStations
                : roleDepartmentStations.Where(e => !departmentRoleIds.Contains(e.RoleId));
            // DeleteRangeAsync is skipped when nothing is selected.
            if (entitiesToRemove.Any())
            {
                await _roleDepartmentStationRepository.DeleteRangeAsync(entitiesToRemove);
            }
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Covers every department, soft-deleted ones included, reading only the four columns
            // needed without tracking.
            var entities = await CreateGetAllQuery().AsNoTracking()
                .Select(x => new { x.Id, x.ExternalId, x.Name, x.Abbreviation })
                .ToListAsync();

            // Each department contributes its ExternalId plus its Name and Abbreviation as the
            // values that must stay unique.
            return entities.Select(x => new UniqueValueContract(x.Id, x.ExternalId, new List<string>(2) { x.Name, x.Abbreviation })).ToList();
        }

        public IQueryable<DepartmentStation> CreateGetAllQuery()
        {
            // All rows sorted by Name, with no DeleteDate filter; callers add their own filters.
            return _departmentStationRepository.GetAll().OrderBy(b => b.Name);
        }

        public async Task<IList<DepartmentStationImportContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = CreateGetAllQuery()
                .Where(s => s.DeleteDate == null);

            // A null or empty id list exports every non-deleted department; otherwise only the
            // listed ones are exported.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            // Group links with their groups, and the parent, are included so that the import
            // contract constructor can read them.
            return await query
                .Include(x => x.DepartmentStationActiveDirectoryGroups)
                    .ThenInclude(x => x.ActiveDirectoryGroup)
                .Include(x => x.Parent)
                .Select(s => new DepartmentStationImportContract(s))
                .ToListAsync();
        }

        public async Task<EmailAddressUsageContract> CheckEmailExists(string email, Guid? excludeDepartmentId)
        {
            // The email service returns connections using this address, except the one for
            // excludeDepartmentId; only their department ids are read.
            var duplicateDepartmentIds = await _emailService.CheckEmailExists(email, excludeDepartmentId)
                .Select(e => e.DepartmentId)
                .ToListAsync();

            var result = new EmailAddressUsageContract
            {
                IsUsedGlobally = duplicateDepartmentIds.Any(departmentId => departmentId == null)
            };

            // Department details are loaded only when some match belongs to a department;
            // otherwise Departments keeps its default. For example, one global match and one for
            // department X gives IsUsedGlobally true and a list holding X.
            if (duplicateDepartmentIds.Any(departmentId => departmentId != null))
            {
                result.Departments = await _departmentStationRepository.GetMany(department => duplicateDepartmentIds.Contains(department.Id))
                    .Select(department => new BaseDepartmentContract
                    {
                        Abbreviation = department.Abbreviation,
                        Id = department.Id,
                        MissionSharingDuration = TimeSpan.FromMilliseconds(department.MissionSharingDuration).TotalHours,
                        Name = department.Name,
                    })
                    .ToListAsync();
            }

            return result;
        }
    }
}
