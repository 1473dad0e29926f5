/*
 * Manages extended property records for administration. Add and Edit hand the form contract to the
 * synchronization subservice inside a shared data context scope and return the resulting entity
 * id, while DeleteMany removes rows straight through the repository and then publishes a single
 * delete event. The read methods build repository queries that map entities to contracts. GetAll
 * and the export leave out rows with an empty name or a delete date, whereas the module query
 * filters on the module name alone.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Common;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using DomainServices.Interfaces.Administration.Common;
using DomainModel;
using Framework.DataAccess.DataContext;
using DomainServices.Interfaces.Synchronization.Administration;
using Contracts.Administration.ExtendedProperties;
using DomainServices.Contracts.Synchronization.Common;
using Interfaces.Administration.ExtendedProperties;
using Interfaces.Synchronization.Administration;

namespace Services.Administration.ExtendedProperties;
public class ExtendedPropertyServices : IExtendedPropertyServices
{
    readonly IRepository<Entitites.ExtendedProperty> extendedPropertyRepository;
    readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    readonly IExtendedPropertySynchronizationSubservice synchronizationSubservice;

    public ExtendedPropertyServices(IRepository<Entitites.ExtendedProperty> repository, IDataContextProvider<DataEntitiesContext> dataContextProvider, IExtendedPropertySynchronizationSubservice synchronizationSubservice)
    {
        extendedPropertyRepository = repository;
        this.dataContextProvider = dataContextProvider;
        this.synchronizationSubservice = synchronizationSubservice;
    }

    public async Task<AddOperationResultContract> Add(ExtendedPropertyFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams)
    {
        // The using declaration keeps the shared scope open until the method returns, so the
        // subservice's Add runs inside it and the scope is disposed after the entity is created.
        using var dataScope = dataContextProvider.CreateSharedDataContextScope();

        var extendedProperty = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
        return new AddOperationResultContract(extendedProperty.Id);
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted)
    {
        // Ids with no matching row are dropped here; for example, ids {a, b} where only a exists
        // delete just a, yet the event below still receives the full contract with both ids.
        var properties = extendedPropertyRepository.GetMany(e => contract.Ids.Contains(e.Id)).ToList();

        extendedPropertyRepository.DeleteRange(properties);
        // No event is sent when nothing matched; otherwise the event carries the first matched
        // row's site id and the given deletion date, or the current UTC time when none is passed.
        if (properties.Any()) await synchronizationSubservice.PublishDeleteEvent(contract, dateDeleted is not null ? dateDeleted.Value : DateTime.UtcNow, properties.First().SiteId);

        return new OperationResultContract(true);
    }

    public async Task<OperationResultContract> Edit(ExtendedPropertyFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams)
    {
        using var dataScope = dataContextProvider.CreateSharedDataContextScope();

        var ep = await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

        // Edit reports success by returning the updated entity's id, in the same contract type
        // that Add uses.
        return new AddOperationResultContract(ep.Id);
    }

    public async Task<List<GetExtendedPropertyContract>> GetAll()
    {
        return await extendedPropertyRepository.GetAll().Where(x => !string.IsNullOrEmpty(x.Name) && x.DeleteDate == null).OrderBy(x => x.Name).Select(a => new GetExtendedPropertyContract(a)).ToListAsync();
    }
    public async Task<List<GetExtendedPropertyContract>> GetAllForModule(Type moduleType)
    {
        return await extendedPropertyRepository.GetAll().Where(x => x.Module == moduleType.FullName).OrderBy(x => x.Name).Select(a => new GetExtendedPropertyContract(a)).ToListAsync();
    }

    public async Task<IList<ExtendedPropertyFormInputContract>> GetEntitesToExport(List<Guid>? entityIds)
    {
        var query = extendedPropertyRepository.GetAll().Where(s => !string.IsNullOrEmpty(s.Name) && s.DeleteDate == null);

        // A null or empty id list exports every named, undeleted property; otherwise only those
        // ids are kept.
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));

        return await query.Select(s => new ExtendedPropertyFormInputContract(s)).ToListAsync();
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only Id and Name are read, without change tracking, and the single-value list for each
        // row is built in memory after the query runs.
        var values = await extendedPropertyRepository.GetAll().AsNoTracking().Select(x => new { x.Id, x.Name }).ToListAsync();

        return values.Select(x => new UniqueValueContract(x.Id, [x.Name])).ToList();
    }
}
