/*
 * Manages check lists. Add and Edit write the check list through a synchronization subservice and
 * then reconcile its role and department-station links, all inside one shared data-context scope.
 * DeleteMany removes the matching entities and publishes a delete event. The remaining methods
 * supply form data (alarm keywords, active roles, a department tree), export contracts, list
 * queries filtered by mission keyword, and name-uniqueness checks. Items are stored as a JSON
 * string and turned back into item contracts on read.
 */
using DomainModel.Entitites;
using DomainServices;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.CheckLists;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using global::Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DomainServices.Services.Administration.CheckLists;

public partial class CheckListService :
    ICheckListService,
    IImportableEntityService<CheckListAddEditContract>,
    IUniqueEntityService,
    IAddableEntityService<CheckListAddEditContract>,
    IEditableEntityService<CheckListAddEditContract>,
    ISynchronizedAdministrativeEntityService<CheckListAddEditContract, CheckListAddEditContract, ListIdsContract>
{
    private readonly IRepository<CheckList> checkListRepository;
    private readonly IRepository<AlarmKeyword> alarmKeywordRepository;
    private readonly IRepository<Role> roleRepository;
    private readonly IRepository<DepartmentStation> departmentStationRepository;
    private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> departmentsTreeBuilderService;
    private readonly ICheckListSynchronizationSubservice synchronizationSubservice;
    /// <summary>
    /// Opens the shared scope used by Add and Edit, so the synchronized write and the later link
    /// updates run within the same scope.
    /// </summary>
    private readonly Framework.DataAccess.DataContext.IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;

    public CheckListService(
        IRepository<CheckList> checkListRepository,
        IRepository<AlarmKeyword> alarmKeywordRepository,
        IRepository<Role> roleRepository,
        IRepository<DepartmentStation> departmentStationRepository,
        ITreeBuilderService<DepartmentStation, DepartmentsContract> departmentsTreeBuilderService,
        ICheckListSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider)
    {
        this.checkListRepository = checkListRepository;
        this.alarmKeywordRepository = alarmKeywordRepository;
        this.roleRepository = roleRepository;
        this.departmentStationRepository = departmentStationRepository;
        this.departmentsTreeBuilderService = departmentsTreeBuilderService;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }

    /// <summary>
    /// Creates the check list through the subservice and then reconciles roles and departments
    /// against the new id. Each reconcile step saves on its own, so the links are written after the
    /// entity exists. The result carries the new id, a success flag and an empty message.
    /// </summary>
    public async Task<AddOperationResultContract> Add(
        CheckListAddEditContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = default)
    {
        // The using declaration keeps the scope open until the method returns, so it also covers
        // both reconcile calls.
        using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

        var entity = await synchronizationSubservice.Add(
            addContract,
            new SynchronizationCreationParams(syncedEntityParams, true));

        await ApplyRoles(entity.Id, addContract.RoleIds);
        await ApplyDepartments(entity.Id, addContract.DepartmentStationIds);

        return new AddOperationResultContract(entity.Id, true, "");
    }

    /// <summary>
    /// Ids that match nothing are ignored. If none match, nothing is deleted and no event is
    /// published, yet a default result is still returned.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = default)
    {
        List<CheckList> checkLists = await checkListRepository
            .GetMany(a => deleteContract.Ids.Contains(a.Id))
            .ToListAsync();

        if (checkLists.Any())
        {
            await checkListRepository.DeleteRangeAsync(checkLists);

            // The event carries every id from the request rather than only the matched ones, plus
            // the site id of the first loaded check list. The deletion time falls back to the
            // current UTC time.
            await synchronizationSubservice.PublishDeleteEvent(
                deleteContract,
                dateDeleted ?? DateTime.UtcNow,
                checkLists.First().SiteId);
        }

        return new OperationResultContract();
    }

    /// <summary>
    /// Same flow as Add, but updates through the subservice, then reconciles links against the id
    /// of the returned entity.
    /// </summary>
    public async Task<OperationResultContract> Edit(
        CheckListAddEditContract editContract,
        SynchronizedEntityModificationParams? syncedEntityParams = default)
    {
        using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

        var entity = await synchronizationSubservice.Update(
            editContract,
            new SynchronizationModificationParams(syncedEntityParams, true));

        await ApplyRoles(entity.Id, editContract.RoleIds);
        await ApplyDepartments(entity.Id, editContract.DepartmentStationIds);

        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Makes the Roles link match roleIds exactly, and a null list clears all links. For example,
    /// current {A,B} with desired {B,C} removes A, loads C from the role repository and adds it,
    /// and leaves B as is. Ids with no role are skipped, and the change is saved through the
    /// check-list repository.
    /// </summary>
    private async Task ApplyRoles(Guid checkListId, List<Guid>? roleIds)
    {
        // Roles are loaded eagerly so the comparison below sees the links already stored.
        CheckList? entity = await checkListRepository
            .GetSingleByIdAsync(checkListId, new[] { nameof(CheckList.Roles) });

        if (entity.Roles == null)
        {
            entity.Roles = new List<Role>();
        }

        List<Guid> desiredRoleIds = roleIds ?? new List<Guid>();

        // Materialized first so the collection is not changed while it is being enumerated.
        List<Role> removed = entity
            .Roles
            .Where(x => !desiredRoleIds.Contains(x.Id))
            .ToList();

        foreach (Role role in removed)
        {
            entity.Roles.Remove(role);
        }

        // Computed after the removals. A desired id listed twice appears twice here, but the
        // Contains query below returns that role only once.
        List<Guid> missingRoleIds = desiredRoleIds
            .Where(id => entity.Roles.All(x => x.Id != id))
            .ToList();

        if (missingRoleIds.Any())
        {
            List<Role>? rolesToAdd = await roleRepository.GetMany(x => missingRoleIds.Contains(x.Id)).ToListAsync();

            foreach (Role role in rolesToAdd)
            {
                entity.Roles.Add(role);
            }
        }

        await checkListRepository.SaveChangesAsync();
    }

    /// <summary>
    /// Mirrors ApplyRoles for department stations: null clears all links, unknown ids are skipped,
    /// and only the differences are removed or added before saving.
    /// </summary>
    private async Task ApplyDepartments(Guid checkListId, List<Guid>? departmentStationIds)
    {
        CheckList? entity = await checkListRepository
            .GetSingleByIdAsync(checkListId, new[] { nameof(CheckList.DepartmentStations) });

        if (entity.DepartmentStations == null)
            entity.DepartmentStations = new List<DepartmentStation>();

        var desiredIds = departmentStationIds ?? new List<Guid>();

        var removed = entity
            .DepartmentStations
            .Where(x => !desiredIds.Contains(x.Id))
            .ToList();

        foreach (var department in removed)
            entity.DepartmentStations.Remove(department);

        var missingIds = desiredIds
            .Where(id => entity.DepartmentStations.All(x => x.Id != id))
            .ToList();

        if (missingIds.Any())
        {
            var departmentsToAdd = await departmentStationRepository
                .GetMany(x => missingIds.Contains(x.Id))
                .ToListAsync();

            foreach (var department in departmentsToAdd)
                entity.DepartmentStations.Add(department);
        }

        await checkListRepository.SaveChangesAsync();
    }

    public async Task<List<CheckListContract>> GetAll()
    {
        return await GetListQuery()
            .ToListAsync();
    }

    /// <summary>
    /// Starts from the empty form so the selectable keywords, roles and departments are present. It
    /// then fills in the check list, turning the Items JSON back into a list and null link
    /// collections into empty id lists.
    /// </summary>
    public async Task<CheckListFormContract> GetEditForm(Guid id)
    {
        var form = await GetForm();

        var entity = await checkListRepository.GetFirstOrDefaultAsync(
            x => x.Id == id,
            new[] { nameof(CheckList.Roles), nameof(CheckList.DepartmentStations) });

        form.CheckList = new CheckListAddEditContract
        {
            Id = id,
            Description = entity.Description,
            MissionKeyword = entity.MissionKeyword,
            AddOnMissionKeywordMatch = entity.AddOnMissionKeywordMatch,
            Name = entity.Name,
            Items = JsonConvert.DeserializeObject<CheckListItemsJsonContract>(entity.Items)?.Items,
            RoleIds = entity.Roles?.Select(r => r.Id).ToList() ?? new List<Guid>(),
            DepartmentStationIds = entity.DepartmentStations?.Select(d => d.Id).ToList() ?? new List<Guid>(),
        };

        return form;
    }

    /// <summary>
    /// A null or empty id list exports every check list. Otherwise only the listed ids are
    /// exported, with roles and departments included so the contract can read them.
    /// </summary>
    public async Task<IList<CheckListAddEditContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        IQueryable<CheckList> query = checkListRepository.GetAll(new[] { nameof(CheckList.Roles), nameof(CheckList.DepartmentStations) });

        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));

        if (entityIds?.Any() == true)
            query = query.Where(s => entityIds.Contains(s.Id));

        return await query
            .Select(s => new CheckListAddEditContract(s))
            .ToListAsync();
    }

    /// <summary>
    /// Gathers every alarm keyword, the active roles and the department tree that the add and edit
    /// screens offer for selection.
    /// </summary>
    public async Task<CheckListFormContract> GetForm()
    {
        List<AlarmKeywordContract> alarmKeywords = await alarmKeywordRepository
            .GetAll()
            .Select(a => new AlarmKeywordContract()
            {
                Id = a.Id,
                Name = a.Name,
                Keyword = a.Keyword,
                MissionType = a.MissionType
            })
            .ToListAsync();

        return new CheckListFormContract
        {
            MissionKeywords = alarmKeywords,
            Roles = await GetSelectableRoles(roleRepository),
            Departments = await GetSelectableDepartments()
        };
    }

    private async Task<List<DepartmentsContract>> GetSelectableDepartments()
    {
        List<DepartmentStation> departments = await departmentStationRepository.GetAll()
            .OrderBy(d => d.Name)
            .ToListAsync();

        // Passes the name-sorted flat list to the tree builder, which returns the nested
        // department structure.
        return departmentsTreeBuilderService.Build(departments);
    }

    /// <summary>
    /// Static and takes its repository as a parameter. It excludes deactivated roles and orders the
    /// rest by name.
    /// </summary>
    public static async Task<List<CheckListRoleContract>> GetSelectableRoles(IRepository<Role> roleRepository)
    {
        return await roleRepository.GetAll()
            .Where(r => !r.Deactivated)
            .OrderBy(r => r.Name)
            .Select(r => new CheckListRoleContract
            {
                Id = r.Id,
                Name = r.Name,
                ShortDescription = r.ShortDescription,
            })
            .ToListAsync();
    }

    /// <summary>
    /// Matches case-insensitively by lowering both sides, so "Fire" finds a check list whose
    /// keyword is "FIRE".
    /// </summary>
    public async Task<List<CheckListContract>?> GetMany(string missionKeyword)
    {
        return await GetListQuery()
            .Where(x => x.MissionKeyword.ToLower() == missionKeyword.ToLower())
            .ToListAsync();
    }

    /// <summary>
    /// Looks at the id of the first check list with exactly this name; FirstOrDefault yields
    /// Guid.Empty when none exists. For example, a name held only by X, checked with excludeId X,
    /// returns false, so a record being edited can keep its own name.
    /// </summary>
    public async Task<bool> GetNameExists(string name, Guid excludeId)
    {
        var result = await checkListRepository.GetMany(x => x.Name == name)
            .Select(x => x.Id)
            .FirstOrDefaultAsync();

        return result != Guid.Empty && result != excludeId;
    }

    /// <summary>
    /// Reads id and name pairs without tracking and wraps each name in a one-element array as that
    /// check list's unique value.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var uniqueValues = await checkListRepository.GetAll()
            .AsNoTracking()
            .Select(x => new { x.Id, x.Name })
            .ToListAsync();

        return uniqueValues
            .Select(x => new UniqueValueContract(x.Id, [x.Name]))
            .ToList();
    }

    /// <summary>
    /// The projection shared by GetAll and GetMany. DeserializeItems is a local method, which EF
    /// Core can only run in memory because it sits in this final projection.
    /// </summary>
    private IQueryable<CheckListContract> GetListQuery()
    {
        return checkListRepository.GetAll()
            .Select(x => new CheckListContract
            {
                Id = x.Id,
                Name = x.Name,
                Description = x.Description,
                MissionKeyword = x.MissionKeyword,
                AddOnMissionKeywordMatch = x.AddOnMissionKeywordMatch,
                Items = DeserializeItems(x.Items),
                RoleIds = x.Roles.Select(r => r.Id).ToList(),
                DepartmentStationIds = x.DepartmentStations.Select(d => d.Id).ToList(),
            });
    }

    /// <summary>
    /// A null column yields null, and JSON without an Items value also yields null rather than an
    /// empty list.
    /// </summary>
    private static List<CheckListItemContract> DeserializeItems(string items)
    {
        return items == null ? null : JsonConvert.DeserializeObject<CheckListItemsJsonContract>(items)?.Items;
    }
}
