/*
 * Manages city records: adding and editing go through the cities synchronization subservice inside
 * a shared data context scope, while deletion uses the repository directly and then has the
 * subservice publish one delete event. The read methods query the city repository to export form
 * contracts, list id-to-name pairs and return a name-sorted listing.
 */
using Contracts.Administration.City;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using Contracts.Administration.Counties;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Synchronization.Administration;
using Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using Interfaces.Synchronization.Administration;

namespace Services.Administration.City;

public class CitiesService : ICitiesService
{
    private readonly IRepository<Entitites.City> cityRepository;
    private readonly ICitiesSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public CitiesService(IRepository<Entitites.City> cityRepository, ICitiesSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.cityRepository = cityRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }
    
    /// <summary>
    /// Persists through the subservice rather than the repository, wrapping the caller's optional
    /// sync parameters with a fixed true flag, and returns only the new entity's Id.
    /// </summary>
    public async Task<AddOperationResultContract> Add(CityFormInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        // The scope is disposed when the method returns, so it covers the whole subservice call.
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        var entity = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

        return new AddOperationResultContract(entity.Id);
    }
    
    public async Task<OperationResultContract> Edit(CityFormInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        // Success is reported unconditionally once Update returns; any failure propagates as an
        // exception.
        await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

        return new OperationResultContract(true);
    }
    
    public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null)
    {
        // Ids must not be null. Matches are materialized first so their SiteId can still be read
        // after deletion.
        var cities = cityRepository.GetMany(e => contract.Ids!.Contains(e.Id)).ToList();
        await cityRepository.DeleteRangeAsync(cities);

        // With no match, no event is sent; otherwise the event carries every requested id, even
        // unmatched ones, and the first city's SiteId stands for the batch.
        if (cities.Any())
        {
            await synchronizationSubservice.PublishDeleteEvent(contract, dateDeleted ?? DateTime.UtcNow, cities.First().SiteId);
        }
        
        return new OperationResultContract(true);
    }
    
    public async Task<IList<CityFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        var query = cityRepository.GetAll();

        // A null or empty list exports all cities.
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));
        
        return await query.Select(s => new CityFormInputContract(s))
            .ToListAsync();
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only Id and Name are fetched; each contract gets a one-element list holding the name.
        return (await cityRepository
                .GetAll()
                .AsNoTracking()
                .Select(x => new { x.Id, x.Name })
                .ToListAsync())
            .Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name }))
            .ToList();
    }

    public async Task<List<CitiesContract>> GetAll()
    {
        return await cityRepository.GetAll()
            .OrderBy(x => x.Name)
            .Select(p => new CitiesContract(p)).ToListAsync();

    }
}
