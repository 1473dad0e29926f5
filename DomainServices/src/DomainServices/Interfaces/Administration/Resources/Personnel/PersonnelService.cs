/*
 * Serves personnel records for the administration screens. Reads go straight through the personnel
 * and resource-type repositories and are projected into grid, form, export and uniqueness
 * contracts. Creation and editing are handed to the personnel synchronization subservice inside a
 * shared data context scope. Deletion removes rows through the repository itself and then
 * publishes a delete event. Form and grid results also carry the resource types that have no
 * delete date, sorted by description.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel;

namespace DomainServices.Interfaces.Administration.Resources.Personnel;

using ResourceType = DomainModel.Entitites.ResourceType;

public class PersonnelService : IPersonnelService
{
    /// <summary>
    /// Source of personnel rows for every query and for deletion; Add and Edit do not use it
    /// directly.
    /// </summary>
    private readonly IRepository<DomainModel.Entitites.Personnel> personnelRepository;
    /// <summary>
    /// Read only here, to build the resource type lists for forms and the grid.
    /// </summary>
    private readonly IRepository<ResourceType> resourceTypeRepository;
    private readonly IPersonnelSynchronizationSubservice synchronizationSubservice;
    /// <summary>
    /// Supplies the shared context scope that Add and Edit keep open around the subservice call.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public PersonnelService(
        IRepository<DomainModel.Entitites.Personnel> personnelRepository,
        IRepository<ResourceType> resourceTypeRepository,
        IPersonnelSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider
    )
    {
        this.personnelRepository = personnelRepository;
        this.resourceTypeRepository = resourceTypeRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }

    /// <summary>
    /// Loads the matching row together with its symbol and resource type and maps it into a grid
    /// contract.
    /// </summary>
    public async Task<PersonnelGridContract> GetSingle(Guid id)
    {
        // Null if no personnel row has this id.
        return await personnelRepository.GetMany(x => x.Id == id).Include(x => x.Symbol).Include(x => x.ResourceType)
            .Select(resourceType => new PersonnelGridContract(resourceType)).SingleOrDefaultAsync();
    }

    /// <summary>
    /// Synchronous existence check by id, with no related data loaded.
    /// </summary>
    public bool Any(Guid id)
    {
        return personnelRepository.Any(x => x.Id == id);
    }

    /// <summary>
    /// Builds the grid from every personnel row, each with its symbol and resource type, plus the
    /// active resource types from GetResourceTypes.
    /// </summary>
    public async Task<PersonnelAllDataForGridContract> GetAllDataForGrid()
    {
        var rt = await personnelRepository.GetAll().Include(x => x.Symbol).Include(x => x.ResourceType)
            .Select(resourceType => new PersonnelGridContract(resourceType))
            .ToListAsync();

        var personneltypes = await GetResourceTypes();

        return new(rt, personneltypes);
    }

    /// <summary>
    /// Ids with no matching row are simply not found and not deleted. The event still carries the
    /// caller's full id list, is stamped with dateDeleted or the current UTC time, and takes its
    /// site from the first loaded row. The result reports success in every case.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        var toDelete = await personnelRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToListAsync();

        await personnelRepository.DeleteRangeAsync(toDelete);

        // Guards First() against an empty list, so no event is published when nothing matched.
        if (toDelete.Any())
        {
            await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, toDelete.First().SiteId);
        }

        return new(true, "");
    }

    public async Task<AddOperationResultContract> Add(PersonnelFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        // The scope lives until the method returns, after the awaited subservice call, so all of
        // the subservice's work runs in one data context.
        using var context = dataContextProvider.CreateSharedDataContextScope();
        // The caller's sync params are wrapped together with a true flag, and the id of the
        // created entity is returned.
        var personnel = await synchronizationSubservice.Add(addContract, new(syncedEntityParams, true));

        return new AddOperationResultContract(personnel.Id, true, "");
    }

    public async Task<OperationResultContract> Edit(PersonnelFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        // Same shared scope as Add, disposed after the awaited update completes.
        using var context = dataContextProvider.CreateSharedDataContextScope();
        await synchronizationSubservice.Update(editContract, new(syncedEntityParams, true));
        
        return new(true, "");
    }

    public async Task<PersonnelFormContract> GetForm()
    {
        var personneltype = await GetResourceTypes();
        return new PersonnelFormContract(personneltype);
    }

    /// <summary>
    /// Matches on last name only and returns the first hit's id, or null when no row has that last
    /// name.
    /// </summary>
    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        return (await personnelRepository.GetFirstOrDefaultAsync(u => u.LastName == name))?.Id;
    }

    /// <summary>
    /// Uses the same resource type list as GetForm, plus the stored personnel row so the form can
    /// be prefilled.
    /// </summary>
    public async Task<PersonnelFormContract> GetEditForm(Guid id)
    {
        var personneltype = await GetResourceTypes();
        var personnel = await personnelRepository.GetSingleByIdAsync(id);
        return new PersonnelFormContract(personneltype, personnel);
    }

    /// <summary>
    /// A row counts as a duplicate when the trimmed input first name, the last name as given and
    /// the service type all match. The row with ExcludeId is skipped, so a record being edited does
    /// not match itself. For example, an input first name of " Ann " matches a stored "Ann".
    /// </summary>
    public async Task<bool> IsExistingPersonnel(PersonnelExistsInputContract contract)
    {
        var result = await personnelRepository.AnyAsync(x => x.FirstName == contract.FirstName.Trim()
                                                             && x.LastName == contract.LastName
                                                             && x.ServiceType == contract.ServiceType
                                                             && x.Id != contract.ExcludeId);
        return result;
    }

    /// <summary>
    /// Runs without change tracking and selects only the id and both names in SQL. Each row is then
    /// reshaped in memory into one contract whose values are the first name followed by the last
    /// name.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var personnel = await personnelRepository.GetAll()
                                                 .AsNoTracking()
                                                 .Select(x => new
                                                  {
                                                      x.Id,
                                                      x.FirstName,
                                                      x.LastName
                                                  })
                                                 .ToListAsync();

        return personnel.Select(x => new UniqueValueContract(x.Id, new List<string> { x.FirstName, x.LastName })).ToList();
    }

    /// <summary>
    /// Only resource types without a delete date are returned, ordered by description.
    /// </summary>
    private async Task<List<ResourceTypeContract>> GetResourceTypes()
    {
        return await resourceTypeRepository.GetMany(s => !s.DeleteDate.HasValue)
                                           .OrderBy(s => s.Description)
                                           .Select(s => new ResourceTypeContract(s)).ToListAsync();
    }

    public async Task<IList<PersonnelFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
    {
        // A null or empty id list exports every personnel row.
        var query = personnelRepository.GetAll();
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));

        // Each row is mapped into the same form input contract that Add and Edit accept.
        return await query.Select(s => new PersonnelFormInputContract(s)).ToListAsync();
    }
}
