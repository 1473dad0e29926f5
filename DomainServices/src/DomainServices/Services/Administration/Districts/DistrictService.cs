/*
 * Reads and writes District entities and returns them as contracts. Add and Edit open a shared
 * data-context scope and hand the form contract to the synchronization subservice, which creates
 * or updates the entity. DeleteMany deletes through the repository directly, then asks the
 * subservice to publish a delete event. The read methods query the repository and project the
 * districts into contracts.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Districts;

public class DistrictService : IDistrictService
{
    private readonly IRepository<District> districtRepository;
    private readonly IDistrictSynchronizationSubservice synchronizationSubservice;
    /// <summary>
    /// Used only to open the shared data-context scope around the subservice calls in Add and Edit.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public DistrictService(IRepository<District> districtRepository,
        IDistrictSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.districtRepository = districtRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }

    public async Task<AddOperationResultContract> Add(DistrictFormInputContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = default)
    {
        // The scope stays open across the awaited subservice call and is disposed when the block
        // exits, including when the call throws.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var entity = await synchronizationSubservice.Add(addContract,
                new(syncedEntityParams, true));

            // The returned Id comes from the entity the subservice returns, not from the input
            // contract.
            return new AddOperationResultContract(entity.Id, true);
        }
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // Requested ids that match no district are ignored. The list is materialized so it can be
        // passed to DeleteRangeAsync and then read again for the SiteId.
        var districts = districtRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToList();
        await districtRepository.DeleteRangeAsync(districts);

        // The event carries every requested id, matched or not, and only the first deleted
        // district's SiteId. For ids {A, B} where only A exists, the event lists A and B with A's
        // SiteId.
        if (districts.Any())
        {
            await synchronizationSubservice.PublishDeleteEvent(deleteContract,
                dateDeleted ?? DateTime.UtcNow, districts.First().SiteId);
        }

        // Success is returned even when no district matched.
        return new OperationResultContract(true);
    }

    public async Task<OperationResultContract> Edit(DistrictFormInputContract editContract,
        SynchronizedEntityModificationParams? syncedEntityParams = default)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await synchronizationSubservice.Update(editContract,
                new(syncedEntityParams, true));

            return new OperationResultContract(true);
        }
    }

    public async Task<List<DistrictContract>> GetAll()
    {
        return await districtRepository.GetAll().OrderBy(x=>x.Name).Select(p => new DistrictContract(p)).ToListAsync();
    }

    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        // Returns null when no district has exactly this name.
        return (await districtRepository.GetFirstOrDefaultAsync(u => u.Name == name))?.Id;
    }

    public bool Any(Guid id)
    {
        return districtRepository.Any(x => x.Id == id);
    }

    public async Task<DistrictContract?> GetByName(string name)
    {
        return await districtRepository.GetMany(x => x.Name == name)
                                                    .Select(p => new DistrictContract(p))
                                                    .FirstOrDefaultAsync();
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only Id and Name are loaded, without change tracking. Each result is then built in
        // memory with a one-element list holding the name.
        var districts = await districtRepository.GetAll()
            .AsNoTracking()
            .Select(x => new { x.Id, x.Name })
            .ToListAsync();

        return districts
            .Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name }))
            .ToList();
    }

    /// <summary>
    /// Exports the entities, by which will the table is filled
    /// </summary>
    /// <param name="entityIds">The entiteis to be exported IDs. If null - all entities are exported</param>
    /// <returns>The entities</returns>
    public async Task<IList<DistrictFormInputContract>> GetEntitesToExport(
        List<Guid>? entityIds = null)
    {
        var query = districtRepository.GetAll();
        // A null list and an empty list both export every district.
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));
        return (await query.Select(s => new DistrictFormInputContract(s)).ToListAsync())!;
    }
}
