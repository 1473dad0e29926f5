/*
 * Manages county records in the same shape as the other administration services: creation and
 * editing are delegated to the counties synchronization subservice inside a shared data context
 * scope, and deletion removes rows through the repository before publishing one synchronization
 * delete event. Queries against the county repository provide export contracts, id-to-name pairs
 * and an alphabetical listing.
 */
using Contracts.Administration.Counties;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Synchronization.Administration;
using Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace Services.Administration.Counties;

public class CountiesService : ICountiesService
{
    private readonly IRepository<County> countiesRepository;
    private readonly ICountiesSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public CountiesService(IRepository<County> countiesRepository, ICountiesSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.countiesRepository = countiesRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }
    
    /// <summary>
    /// Returns just the Id of the entity the subservice created; the optional sync parameters are
    /// wrapped with a fixed true flag.
    /// </summary>
    public async Task<AddOperationResultContract> Add(CountyFormInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        // Held until the method exits, so the subservice call runs within this scope.
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        var entity = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

        return new AddOperationResultContract(entity.Id);
    }
    
    public async Task<OperationResultContract> Edit(CountyFormInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        // The result is always true when Update completes; errors surface as exceptions.
        await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

        return new OperationResultContract(true);
    }
    
    public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null)
    {
        // Requires a non-null Ids list; ids that match no county are ignored, and listing the same
        // id twice still yields one row.
        var counties = countiesRepository.GetMany(e => contract.Ids!.Contains(e.Id)).ToList();
        await countiesRepository.DeleteRangeAsync(counties);
        // Publishes only if at least one county was deleted, stamping the event with dateDeleted
        // or the current UTC time and taking the SiteId from the first county.
        if (counties.Any())
        {
            await synchronizationSubservice.PublishDeleteEvent(contract, dateDeleted ?? DateTime.UtcNow, counties.First().SiteId);
        }

        return new OperationResultContract(true);
    }
    
    public async Task<IList<CountyFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        var query = countiesRepository.GetAll();
        // A null or empty id list means every county is exported.
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));
        
        return await query.Select(s => new CountyFormInputContract(s))
            .ToListAsync();
    }
    
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Projection to Id and Name happens in the query; the contracts are then built in memory.
        return (await countiesRepository
                .GetAll()
                .AsNoTracking()
                .Select(x => new { x.Id, x.Name })
                .ToListAsync())
            .Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name }))
            .ToList();
    }


    public async Task<List<CountiesContract>> GetAll()
    {
        // Sorted by Name before projecting.
        return await countiesRepository
            .GetAll()
            .OrderBy(x => x.Name)
            .Select(p => new CountiesContract(p))
            .ToListAsync();
    }
}
