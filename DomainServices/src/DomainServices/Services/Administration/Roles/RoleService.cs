/*
 * Manages roles: creating, editing, restoring, deleting, listing, building the edit forms and
 * exporting them. Add and Edit run in one transaction. The synchronization subservice saves the
 * role row. The department-station links, Active Directory group mappings and resource-type links
 * are then matched to the input. Role configurations are refreshed and receiver/sender requests
 * are queued again for active missions before the commit. DeleteMany first prunes message receiver
 * groups, then ends the sessions of affected users, removes user-role and department links,
 * deletes the roles, commits, and only then publishes a delete event. The form methods combine
 * license-filtered role functions, the department tree for the current user type, directory groups
 * and resource types.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using Common;
using Common.Encryption;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Licensing;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using DomainServices.Contracts.Synchronization.Common;
using Interfaces.CommonServices;

namespace DomainServices.Services.Administration.Roles;

/// <summary>
/// Role administration service. It implements add, edit, delete-with-sync, uniqueness lookup and
/// export, all over the same role repository and the link tables around it.
/// </summary>
internal class RoleService : IRoleService, ISynchronizedAdministrativeEntityService<RoleFormInputContract, RoleFormInputContract, RoleDeleteContract>, IAddableEntityService<RoleFormInputContract>, IEditableEntityService<RoleFormInputContract>, IUniqueEntityService
,IExportableEntityService<RoleImportContract> {
    private readonly IRepository<Role> _roleRepository;
    private readonly IRepository<MessageReceiverGroup> _messageReceiverGroupRepository;
    private readonly IRepository<MessageReceiverGroupMember> _messageReceiverGroupMemberRepository;
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    private readonly IRoleConfigurationManager _roleConfigurationManager;
    private readonly IEmailConnectionService _emailConnectionService;
    private readonly IAvailableMessageReceiversAndSendersRequestAdder _availableMessageReceiversAndSendersRequestAdder;
    private readonly IRepository<UserRole> _userRoleRepository;
    private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> _treeBuilderService;
    private readonly IUserSessionManager _userSessionManager;
    private readonly IMessageReceiverGroupService _messageReceiverGroupService;
    private readonly IRoleSynchronizationSubservice _synchronizationSubservice;
    private readonly ILicenseManager _licenseManager;
    private readonly IRepository<RoleDepartmentStation> _roleDepartmentStationRepository;
    private readonly IActiveDirectoryMappingSubservice _activeDirectoryMappingSubservice;
    private readonly IResourceAuxiliaryDataService _resourceAuxiliaryDataService;
    private readonly IRepository<RoleResourceType> _roleResourceTypeRepository;
    private readonly ICachedRoleFunctionsProviderSubservice _cachedRoleFunctionsProviderSubservice;
    private readonly IDepartmentStationService _departmentStationService;

    /// <summary>
    /// All collaborators are injected and kept in readonly fields; the constructor does no work
    /// beyond storing them.
    /// </summary>
    public RoleService(IRepository<Role> roleRepository, IRepository<DepartmentStation> departmentStationRepository, IRepository<MessageReceiverGroup> messageReceiverGroupRepository, IRepository<MessageReceiverGroupMember> messageReceiverGroupMemberRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, IRoleConfigurationManager roleConfigurationManager, IEmailConnectionService emailConnectionService, IAvailableMessageReceiversAndSendersRequestAdder availableMessageReceiversAndSendersRequestAdder, IRepository<UserRole> userRoleRepository, ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService, IUserSessionManager userSessionManager, IMessageReceiverGroupService messageReceiverGroupService, IRoleSynchronizationSubservice synchronizationSubservice, ILicenseManager licenseManager, IRepository<RoleDepartmentStation> roleDepartmentStationRepository, IActiveDirectoryMappingSubservice activeDirectoryMappingSubservice, IResourceAuxiliaryDataService resourceAuxiliaryDataService, IRepository<RoleResourceType> roleResourceTypeRepository, ICachedRoleFunctionsProviderSubservice cachedRoleFunctionsProviderSubservice, IDepartmentStationService departmentStationService) {
        _roleRepository = roleRepository;
        _messageReceiverGroupRepository = messageReceiverGroupRepository;
        _messageReceiverGroupMemberRepository = messageReceiverGroupMemberRepository;
        _dataContextProvider = dataContextProvider;
        _roleConfigurationManager = roleConfigurationManager;
        _emailConnectionService = emailConnectionService;
        _availableMessageReceiversAndSendersRequestAdder = availableMessageReceiversAndSendersRequestAdder;
        _userRoleRepository = userRoleRepository;
        _treeBuilderService = treeBuilderService;
        _userSessionManager = userSessionManager;
        _messageReceiverGroupService = messageReceiverGroupService;
        _synchronizationSubservice = synchronizationSubservice;
        _licenseManager = licenseManager;
        _roleDepartmentStationRepository = roleDepartmentStationRepository;
        _activeDirectoryMappingSubservice = activeDirectoryMappingSubservice;
        _resourceAuxiliaryDataService = resourceAuxiliaryDataService;
        _roleResourceTypeRepository = roleResourceTypeRepository;
        _cachedRoleFunctionsProviderSubservice = cachedRoleFunctionsProviderSubservice;
        _departmentStationService = departmentStationService;
    }

    /// <summary>
    /// Creates a role and all its links in one transaction. Because the scope is declared with
    /// await using, an exception before CommitAsync leaves the transaction uncommitted, so the row
    /// and its links are not kept partially.
    /// </summary>
    public async Task<AddOperationResultContract> Add(RoleFormInputContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = null) {
        await using IDbContextTransaction scope = _dataContextProvider.CreateTransactionScope();
        Role entity = await _synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
        // The new id must be copied back into the contract first. UpdateRoleDepartmentStation
        // returns without doing anything when the contract's Id is null, and the Active Directory
        // mapping call also receives this contract.
        addContract.Id = entity.Id;
        await UpdateRoleDepartmentStation(addContract);
        await _roleConfigurationManager.RefreshRoleConfigurations();
        await _availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();
        await _activeDirectoryMappingSubservice.UpdateActiveDirectoryRoleGroupMappings(addContract);
        await UpdateResourceTypes(addContract, entity);
        // The commit comes after every link update and refresh, so all of them are part of the
        // same unit of work.
        await scope.CommitAsync();
        return new AddOperationResultContract(entity.Id, true);
    }

    /// <summary>
    /// Deletes the roles listed in deleteContract.Ids. It may refuse and return a failure carrying
    /// a translation key, and in that case nothing has been changed yet.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(RoleDeleteContract deleteContract, DateTime? dateDeleted = null) {
        // The shared data context scope wraps the transaction, so the repository and helper calls
        // below run inside both.
        using (_dataContextProvider.CreateSharedDataContextScope()) {
            await using var scope = _dataContextProvider.CreateTransactionScope();
            List<Role> roles =
                await _roleRepository.GetMany(e => deleteContract.Ids.Contains(e.Id))
                    .ToListAsync();

            // Only groups where at least one member references a role being deleted are loaded,
            // with their Members included.
            List<MessageReceiverGroup> associatedGroups = await GetAssociatedMsgReceiverGroups(deleteContract.Ids);
            if (associatedGroups.Any()) {
                // Refuses when the caller did not allow empty groups to be dropped and some group
                // consists only of roles being deleted. Example: a group whose members are roles A
                // and B. Deleting A and B with the flag false returns the failure. Deleting only A
                // proceeds, and A's membership is removed while the group is kept.
                if (!deleteContract.DeleteReceiverGroupsIfEmpty &&
                    associatedGroups.Any(x => x.Members.All(d => deleteContract.Ids.Contains(d.RoleId.GetValueOrDefault())))) {
                    // This return happens before CommitAsync, so the transaction is disposed
                    // without committing.
                    return new OperationResultContract(false, "RoleDelete_EmptyReceiverGroupsAfterRoleRemoval");
                }

                await DeleteMsgReceiverGroupMembersAndGroupsIfEmpty(deleteContract, associatedGroups);
            }

            // Users are found through the session manager's active roles, not through the
            // user-role table, so this step does not depend on the DetachRolesFromUsers call that
            // follows.
            await RemoveSessionsOfUsersWithRoles(roles);
            await DetachRolesFromUsers(roles);
            await _roleRepository.UpdateRangeAsync(roles);
            await _roleConfigurationManager.RefreshRoleConfigurations(true);
            
            // Department-station links for the roles are removed before the role rows themselves
            // are deleted.
            await RemoveManyRoleDeparmentStations(deleteContract.Ids);
            await _roleRepository.DeleteRangeAsync(roles);
            await scope.CommitAsync();

            // The event is published only after the commit and only when at least one role was
            // found. The site id of the first loaded role is used for the whole event. When no id
            // matched, no event is sent, but the method still reports success.
            if (roles.Any()) {
                await _synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow,
                    roles.First().SiteId);
            }

            // Receiver/sender requests are queued again after the commit, so they are built from
            // the state without the deleted roles.
            await _availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();

            return new OperationResultContract(true);
        }
    }

    public bool Any(Guid id) => _roleRepository.Any(x => x.Id == id);

    /// <summary>
    /// Returns groups having any member whose non-null RoleId is in roleIds. Members are eagerly
    /// loaded because the caller checks every member of each group and removes entries from that
    /// collection.
    /// </summary>
    private async Task<List<MessageReceiverGroup>> GetAssociatedMsgReceiverGroups(List<Guid> roleIds) {
        List<MessageReceiverGroup> msgReceiverGroups = await _messageReceiverGroupRepository.GetAll()
            .Where(d => d.Members.Any(m => m.RoleId != null && roleIds.Contains(m.RoleId.Value)))
            .Include(d => d.Members)
            .ToListAsync();
        return msgReceiverGroups;
    }

    /// <summary>
    /// Same sequence as Add, except that the contract already carries the id. If editContract.Id is
    /// null, the department links are left untouched.
    /// </summary>
    public async Task<OperationResultContract> Edit(RoleFormInputContract editContract,
        SynchronizedEntityModificationParams? syncedEntityParams = null) {
        using IDbContextTransaction scope = _dataContextProvider.CreateTransactionScope();
        Role dbRole = await _synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
        await UpdateRoleDepartmentStation(editContract);
        await _roleConfigurationManager.RefreshRoleConfigurations();
        await _availableMessageReceiversAndSendersRequestAdder.AddForAllActiveMissions();
        await _activeDirectoryMappingSubservice.UpdateActiveDirectoryRoleGroupMappings(editContract);
        await UpdateResourceTypes(editContract, dbRole);
        await scope.CommitAsync();
        // The cached role functions are refreshed only after the commit, so the cache is rebuilt
        // from committed data.
        await _cachedRoleFunctionsProviderSubservice.RefreshCache(dbRole.Id);
        return new OperationResultContract(true);
    }

    /// <summary>
    /// Returns roles whose Deactivated flag equals isDeactivated, ordered by name and mapped to
    /// grid rows.
    /// </summary>
    public List<RoleGridContract> GetAll(bool isDeactivated)
        => _roleRepository.GetMany(r => r.Deactivated == isDeactivated)
            .OrderBy(x => x.Name)
            .Select(p => new RoleGridContract(p))
            .ToList();

    /// <summary>
    /// Administrators with no subtype, or with the data-administrator subtype, get every role
    /// through GetAll. Every other user gets only roles linked to at least one department returned
    /// for their user type.
    /// </summary>
    public async Task<List<RoleGridContract>> GetRolesByDepartments(bool isDeactivated) {
        UserSessionContract? userSession = await _userSessionManager.GetCurrentUserSession();
        var roles = new List<RoleGridContract>();

        if (userSession.UserType == TypeOfUserEnum.Administrator &&
            (userSession.AdministratorUserSubtype == null || userSession.AdministratorUserSubtype == AdministratorUserSubtypeEnum.DataAdministrator)) {
            roles = GetAll(isDeactivated);

            return roles;
        }

        IQueryable<DepartmentStation>? departments = await _departmentStationService.GetDepartmentsByUserType();
        List<Guid> departmentIds = departments
            .Select(d => d.Id)
            .ToList();

        // Distinct is needed because one role can be linked to several visible departments and
        // would otherwise appear more than once.
        List<Guid> roleIdsForDepartments = _roleDepartmentStationRepository.GetMany(rd => departmentIds.Contains(rd.DepartmentStationId))
            .Select(rd => rd.RoleId)
            .Distinct()
            .ToList();

        // A role without any department link never reaches a restricted user, even when the
        // Deactivated flag matches.
        roles = _roleRepository.GetMany(r => roleIdsForDepartments.Contains(r.Id) && r.Deactivated == isDeactivated)
            .OrderBy(r => r.Name)
            .Select(r => new RoleGridContract(r))
            .AsNoTracking()
            .ToList();

        return roles;
    }

    public async Task<RoleGridContract> GetByIdAsync(Guid roleId) {
        Role entity = await _roleRepository.GetSingleByIdAsync(roleId);
        return new RoleGridContract(entity);
    }

    /// <summary>
    /// Matches the name exactly and returns the id of the first match, or null when no role has
    /// that name.
    /// </summary>
    public async Task<Guid?> GetIdByNameAsync(string name) {
        Role? entity = await _roleRepository.GetFirstOrDefaultAsync(u => u.Name == name);
        return (entity)?.Id;
    }

    /// <summary>
    /// Restores only the requested roles that have a DeleteDate. Ids that are not soft-deleted, or
    /// that do not exist, are skipped silently, and the result is always success.
    /// </summary>
    public async Task<OperationResultContract> RestoreRoles(ListIdsContract restoreContract) {
        List<Role> rolesToRestore = _roleRepository
            .GetMany(role => role.DeleteDate.HasValue && restoreContract.Ids.Contains(role.Id)).ToList().Select(
                role => {
                    role.DeleteDate = null;
                    role.Deactivated = false;
                    return role;
                }).ToList();
        _roleRepository.UpdateRange(rolesToRestore);
        return new OperationResultContract(true);
    }

    /// <summary>
    /// Builds the edit form for an existing role. It throws ObjectNotFoundException when the id is
    /// unknown. The role is loaded together with its directory groups (and each group's details)
    /// and its resource-type links, because the form reads all of them.
    /// </summary>
    public async Task<RoleFormContract> GetEditForm(Guid id) {
        License licence = await _licenseManager.GetLicense();
        Role? entity = await _roleRepository.GetFirstOrDefaultAsync(e => e.Id == id,
            new[] {
                nameof(Role.RoleActiveDirectoryGroups),
                $"{nameof(Role.RoleActiveDirectoryGroups)}.{nameof(RoleActiveDirectoryGroup.ActiveDirectoryGroup)}",
                nameof(Role.RoleResourceTypes)
            });
        if (entity == null) {
            throw new ObjectNotFoundException(GetNotFoundMessage(id));
        }

        // These are all departments linked to the role. They are not filtered against the
        // departments visible to the current user, so RoleDepartmentIds may contain ids that are
        // missing from DepartmentIdAll.
        List<Guid> roleDepartmentsId = _roleDepartmentStationRepository.GetMany(e => e.RoleId == id)
            .Select(o => o.DepartmentStationId).ToList();

        IQueryable<DepartmentStation>? departments = await _departmentStationService.GetDepartmentsByUserType();
     
        // Role functions the license marks as excluded are passed in, so they are withheld from
        // the form.
        var functions =
            new RoleFunctions(entity.Functions, roleFunctionEnumsToExclude: licence.Features.RoleFunctionEnumsToExclude);
        // The rights are passed by position. This argument order must match the RoleRights
        // constructor parameter by parameter, or one right's value will land in another right's
        // slot.
        var roleRights = new RoleRights(entity.MissionRights, entity.MessageTasksAllowedRecipientsRights,
            entity.MissionTemplateRights, entity.MessageTasksRights, entity.OrganogramRights,
            entity.OrganogramTemplateRights, entity.ResourceManagementFireRights, entity.ResourceManagementUsarRights,
            entity.ResourceManagementEmsRights, entity.ResourceManagementPoliceRights,
            entity.ResourceManagementArmyRights, entity.ResourceManagementOtherRights, entity.VictimsRights,
            entity.StationCockpitRights, entity.CockpitRights, entity.TacticalMapRights, entity.ResourceManagementAllRights, entity.SymbolToolboxRights,
            entity.MissionElsRights, entity.CRMRights, entity.SimulatorRights, entity.DocumentArchiveRights, entity.SevereWeatherRights,
            entity.SiteRights,entity.LandmarkObjectOverviewRights,entity.LandmarkObjectBasicDataRights,entity.LandmarkObjectContactsRights,
            entity.LandmarkObjectFireDepartmentRights,entity.LandmarkObjectPreventiveFpRights,entity.LandmarkObjectRescueRights,
            entity.LandmarkObjectHazardsRights,entity.LandmarkObjectDocumentsRights,entity.OverviewFilterRights,entity.LogisticsRights,entity.ChecklistsRights);
        // The flat list of departments visible to the current user type is turned into a tree for
        // the form.
        List<DepartmentsContract> departmentsContracts = _treeBuilderService.Build(departments.ToList());
        IList<DomainServices.Dto.Security.ActiveDirectory.ActiveDirectoryGroupInfoDto> availableActiveDirectoryGroups = await _activeDirectoryMappingSubservice.GetGroups();
        List<DomainServices.Dto.Security.ActiveDirectory.ActiveDirectoryGroupInfoDto> currentActiveDirectoryGroups =
            GetCurrentAdGroups(entity, availableActiveDirectoryGroups);

        List<ResourceTypeContract> resourceTypes = await _resourceAuxiliaryDataService.GetResourcesTypes();

        var input = new RoleFormContract(functions) {
            Role = new RoleContract(entity),
            RoleRights = new RoleRightsContract(roleRights),
            Departments = departmentsContracts,
            DepartmentIdAll = departments.Select(o => o.Id).ToList(),
            RoleDepartmentIds = roleDepartmentsId,
            AvailableActiveDirectoryGroups = availableActiveDirectoryGroups,
            CurrentActiveDirectoryGroups = currentActiveDirectoryGroups,
            ResourceTypes = resourceTypes,
            SelectedResourceTypeIds = entity.RoleResourceTypes.Select(x => x.ResourceTypeId).ToList(),
            EmailSecureSocketOptions = EnumHelper.GetEnumContractList<EmailSecureSocketOptionEnum>()
        };
        return input;
    }

    /// <summary>
    /// Maps the role's stored directory groups to DTOs carrying only Name and Sid. When the
    /// directory returns no available groups, the result is an empty list even if the role has
    /// stored mappings. When the role's group collection is null, the null-conditional chain makes
    /// the result null.
    /// </summary>
    private static List<DomainServices.Dto.Security.ActiveDirectory.ActiveDirectoryGroupInfoDto>
        GetCurrentAdGroups(Role role, IList<DomainServices.Dto.Security.ActiveDirectory.ActiveDirectoryGroupInfoDto> availableGroups) {
        return availableGroups.Any()
            ? role.RoleActiveDirectoryGroups?
                .Select(x => x.ActiveDirectoryGroup)
                .Select(x => new DomainServices.Dto.Security.ActiveDirectory.ActiveDirectoryGroupInfoDto() {
                    Name = x.Name,
                    Sid = x.Sid,
                })
                .ToList()
            : new List<DomainServices.Dto.Security.ActiveDirectory.ActiveDirectoryGroupInfoDto>();
    }

    /// <summary>
    /// Overwrites the password in the caller's contract with the one to test, then passes the
    /// contract to the inbox connection test. The success flag and the message key come straight
    /// from that test.
    /// </summary>
    public async Task<OperationResultContract> TestMailConnection(TestRoleInboxConnectionContract connectionContract) {
        connectionContract.Password = await GetPasswordForConnectionTest(connectionContract.RoleId,
            connectionContract.PasswordChanged, connectionContract.Password);
        TestConnectionResultDto result = _emailConnectionService.TestInboxConnection(connectionContract);
        return new OperationResultContract(result.Success, result.MessageTranslationKey);
    }

    /// <summary>
    /// Builds a blank form for a new role: default functions minus the license exclusions, default
    /// rights, the department tree for the current user type, and the available directory groups.
    /// No department or resource-type selections are set.
    /// </summary>
    public async Task<RoleFormContract> GetForm() {
        License licence = await _licenseManager.GetLicense();

        List<DepartmentsContract> departmentsContract = await _departmentStationService.GetDepartmentsTreeByUserType();

        List<ResourceTypeContract> resourceTypes = await _resourceAuxiliaryDataService.GetResourcesTypes();

        var input = new RoleFormContract(new RoleFunctions(roleFunctionEnumsToExclude: licence.Features.RoleFunctionEnumsToExclude)) {
            RoleRights = new RoleRightsContract(new RoleRights()),
            Departments = departmentsContract,
            DepartmentIdAll = departmentsContract.Select(department => department.Id).ToList(),
            AvailableActiveDirectoryGroups = await _activeDirectoryMappingSubservice.GetGroups()
        };
        input.ResourceTypes = resourceTypes;
        input.EmailSecureSocketOptions = EnumHelper.GetEnumContractList<EmailSecureSocketOptionEnum>();

        return input;
    }
    /// <summary>
    /// Picks the password for a connection test. A changed password or a missing role id returns
    /// the supplied value. Otherwise the stored role is used: if it is not found, the supplied
    /// value is returned; an empty stored password gives ""; anything else is decrypted with the
    /// stored salt.
    /// </summary>
    private async ValueTask<string?> GetPasswordForConnectionTest(Guid? roleId, bool passwordChanged, string password) {
        string? passwordResult;
        if (passwordChanged || roleId == null) {
            passwordResult = password;
        } else {
            Role? emailEntity = await _roleRepository.GetFirstOrDefaultAsync(x => x.Id == roleId);
            passwordResult = emailEntity == null
                ? password
                : string.IsNullOrEmpty(emailEntity.EmailPassword)
                    ? ""
                    : RijndaelManagedEncryption.DecryptRijndael(emailEntity.EmailPassword, emailEntity.EmailPasswordSalt);
        }

        return passwordResult;
    }

    /// <summary>
    /// The active roles are fetched once, and the matching user ids are collected into a HashSet. A
    /// user holding several of the deleted roles therefore has their session removed only once,
    /// with the reason key UserSession_RolesChanged.
    /// </summary>
    private async Task RemoveSessionsOfUsersWithRoles(IEnumerable<Role> deletedRoles) {
        var userIdsToRemoveSession = new HashSet<Guid>();
        UserActiveRoleContract[] activeRoles = (await _userSessionManager.GetAnyDepartmentActiveRoles()).ToArray();

        foreach (Role role in deletedRoles) {
            foreach (UserActiveRoleContract activeRole in activeRoles.Where(r => r.RoleId == role.Id)) {
                userIdsToRemoveSession.Add(activeRole.UserId);
            }
        }

        foreach (Guid userId in userIdsToRemoveSession) {
            await _userSessionManager.RemoveUserSession(userId, "UserSession_RolesChanged");
        }
    }

    /// <summary>
    /// Deletes every user-role link for each role, issuing one query and one range delete per role.
    /// </summary>
    private async Task DetachRolesFromUsers(IEnumerable<Role> roles) {
        foreach (Role role in roles) {
            List<UserRole> userRolesToDelete = await _userRoleRepository.GetMany(d => d.RoleId == role.Id).ToListAsync();
            await _userRoleRepository.DeleteRangeAsync(userRolesToDelete);
        }
    }


    private string GetNotFoundMessage(Guid id) => $"Role with id of {id} could not be found";

    /// <summary>
    /// Removes the members that point at roles being deleted, both in the database and in the
    /// loaded Members collection, so the later Count check sees what remains. Groups left with zero
    /// members are then deleted through the receiver group service.
    /// </summary>
    private async Task DeleteMsgReceiverGroupMembersAndGroupsIfEmpty(
        RoleDeleteContract deleteContract, List<MessageReceiverGroup> associatedMsgReceiverGroups) {
        foreach (MessageReceiverGroup msgReceiverGroup in associatedMsgReceiverGroups) {
            // The members are copied to an array because Members is modified inside the loop, and
            // removing from a collection while enumerating it would throw.
            MessageReceiverGroupMember[] groupMembers = msgReceiverGroup.Members.ToArray();
            foreach (MessageReceiverGroupMember member in groupMembers) {
                if (deleteContract.Ids.Contains(member.RoleId.GetValueOrDefault())) {
                    await _messageReceiverGroupMemberRepository.DeleteAsync(member);
                    msgReceiverGroup.Members.Remove(member);
                }
            }
        }

        // Example: group G has members for roles A and C, and only A is deleted. G keeps C and
        // survives. If both were deleted, G's count would drop to 0 and G would be passed to
        // DeleteMany.
        List<Guid> msgReceiverGroupsToDelete = associatedMsgReceiverGroups
            .Where(x => x.Members.Count == 0)
            .Select(x => x.Id)
            .ToList();

        if (msgReceiverGroupsToDelete.Any()) {
            await _messageReceiverGroupService.DeleteMany(new ListIdsContract {Ids = msgReceiverGroupsToDelete});
        }
    }

    /// <summary>
    /// Brings the role's department links in line with RoleDepartmentIds: missing ids are added and
    /// links not in the input are removed. Example: existing {D1, D2} and input {D2, D3} add D3 and
    /// remove D1. A null RoleDepartmentIds removes every existing link.
    /// </summary>
    private async Task UpdateRoleDepartmentStation(RoleFormInputContract roleFormInputContract) {
        if (roleFormInputContract.Id is null) {
            return;
        }

        List<RoleDepartmentStation> entityRoleDepartmentStations =
            await _roleDepartmentStationRepository.GetMany(e => e.RoleId == roleFormInputContract.Id).ToListAsync();

        if (roleFormInputContract.RoleDepartmentIds != null) {
            foreach (Guid departmentId in roleFormInputContract.RoleDepartmentIds) {

                // New links are added only when no existing link already has this department id.
                if (!(entityRoleDepartmentStations?.Any(o => o.DepartmentStationId == departmentId) ?? false)) {
                    var roleDepartmentStation = new RoleDepartmentStation {
                        DepartmentStationId = departmentId,
                        RoleId = roleFormInputContract.Id.Value
                    };
                    await _roleDepartmentStationRepository.AddAsync(roleDepartmentStation);
                }
            }
        }

        await RemoveRoleDepartmentStation(entityRoleDepartmentStations, roleFormInputContract.RoleDepartmentIds);
    }

    /// <summary>
    /// With a null id list every given link is removed. Otherwise only links whose department id is
    /// absent from the list are removed. The repository is called only when something is left to
    /// remove.
    /// </summary>
    private async Task RemoveRoleDepartmentStation(List<RoleDepartmentStation> roleDepartmentStations,
        List<Guid>? roleDeparmentIds = null) {
        var entitiesToRemove = roleDeparmentIds == null
            ? roleDepartmentStations
            : roleDepartmentStations.Where(e => roleDeparmentIds.Contains(e.DepartmentStationId) == false);
        if (entitiesToRemove.Any()) {
            await _roleDepartmentStationRepository.DeleteRangeAsync(entitiesToRemove);
        }
    }

    /// <summary>
    /// Loads all department links for the given roles and passes null as the id list, so every one
    /// of them is removed.
    /// </summary>
    private async Task RemoveManyRoleDeparmentStations(List<Guid> roleIds) {
        var entityRoleDepartmentStations = _roleDepartmentStationRepository.GetMany(r => roleIds.Contains(r.RoleId));
        await RemoveRoleDepartmentStation(await entityRoleDepartmentStations.ToListAsync(), null);
    }

    /// <summary>
    /// Brings the role's resource-type links in line with ResourceTypeIds. Example: existing {R1,
    /// R2} and input {R2, R3} add R3 and delete R1. Unlike the department links, a null
    /// ResourceTypeIds leaves the existing links unchanged.
    /// </summary>
    private async Task UpdateResourceTypes(RoleFormInputContract inputContract, Role dbRole) {
        List<RoleResourceType> existingResourceTypes =
            await _roleResourceTypeRepository.GetMany(r => r.RoleId == dbRole.Id).ToListAsync();
        IEnumerable<Guid> existingResourceTypesIds = existingResourceTypes.Select(x => x.ResourceTypeId);
        if (inputContract.ResourceTypeIds != null) {
            // This sequence is deferred. The Any check and AddRangeAsync each enumerate it and
            // build their own RoleResourceType objects, and only the ones passed to AddRangeAsync
            // are stored.
            IEnumerable<RoleResourceType> roleResourceTypesToAdd = inputContract.ResourceTypeIds
                .Where(x => !existingResourceTypesIds.Contains(x))
                .Select(x => new RoleResourceType {
                    RoleId = dbRole.Id,
                    ResourceTypeId = x
                });
            IEnumerable<RoleResourceType> roleResourceTypesToDelete = existingResourceTypes
                .Where(x => !inputContract.ResourceTypeIds.Contains(x.ResourceTypeId));

            if (roleResourceTypesToAdd.Any()) {
                await _roleResourceTypeRepository.AddRangeAsync(roleResourceTypesToAdd);
            }

            if (roleResourceTypesToDelete?.Any() ?? false) {
                await _roleResourceTypeRepository.DeleteRangeAsync(roleResourceTypesToDelete);
            }
        }
    }

    /// <summary>
    /// Base query over all roles ordered by name; it is shared by the unique-value lookup and the
    /// export.
    /// </summary>
    public IQueryable<Role> CreateGetAllQuery() {
        return _roleRepository.GetAll().OrderBy(b => b.Name);;
    }

    /// <summary>
    /// Only Id and Name are fetched from the database. Each role then becomes a UniqueValueContract
    /// whose value list holds just its name.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues() {
        List<UniqueValueContract> reportDesignsUniqueValues = (await CreateGetAllQuery().AsNoTracking()
                .Select(x => new {
                    x.Id,
                    x.Name,
                })
                .ToListAsync())
            .Select(x => new UniqueValueContract(x.Id, new List<string>(){x.Name}))
            .ToList();
        return reportDesignsUniqueValues;
    }

    /// <summary>
    /// Exports roles without a DeleteDate. A null or empty entityIds exports all of them, otherwise
    /// only the listed ids. Department, resource-type and directory-group links are included with
    /// their target entities for RoleImportContract.
    /// </summary>
    public async Task<IList<RoleImportContract>> GetEntitesToExport(List<Guid>? entityIds=null)
    {
        var query = CreateGetAllQuery().Where(x => x.DeleteDate == null);
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));
        return await query.Include(x => x.RoleDepartmentStations).ThenInclude(x=> x.DepartmentStation)
            .Include(x => x.RoleResourceTypes).ThenInclude(x => x.ResourceType)
            .Include(x => x.RoleActiveDirectoryGroups).ThenInclude(x => x.ActiveDirectoryGroup)
            .Select(s=> new RoleImportContract(s))
            .ToListAsync();
    }
}
