/*
 * Manages resource group name hints. Reads go straight to the repository. Adds and edits are
 * handed to the synchronization subservice inside a scope from CreateSharedDataContextScope, which
 * is disposed once the awaited call finishes. Deletion removes rows through the repository and
 * then publishes one delete event for the whole id list. Export maps stored hints to input
 * contracts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Resources;

public class ResourceGroupNameHintService : IResourceGroupNameHintService
{
    private readonly IRepository<ResourceGroupNameHint> resourceGroupNameHintRepository;
    private readonly IResourceGroupNameHintSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public ResourceGroupNameHintService(
        IRepository<ResourceGroupNameHint> resourceGroupNameHintRepository,
        IResourceGroupNameHintSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.resourceGroupNameHintRepository = resourceGroupNameHintRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }

    public List<GetResourceGroupNameHintContract> GetAll()
    {
        var query = resourceGroupNameHintRepository.GetAll();
        // ToList runs the query and maps every hint to a read contract.
        return query.Select(v => new GetResourceGroupNameHintContract(v)).ToList();
    }

    public async Task<AddOperationResultContract> Add(ResourceGroupNameHintInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // The returned entity's Id becomes the result id. Any exception from the subservice
            // propagates, because nothing here catches it.
            var item = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            var id = item.Id;

            return new AddOperationResultContract(id, true, "");
        }
    }

    public async Task<OperationResultContract> Edit(ResourceGroupNameHintInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
            return new OperationResultContract(true, "");
        }
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // Requested ids with no matching row are simply skipped.
        var resourceGroupNameHints = resourceGroupNameHintRepository
            .GetMany(e => deleteContract.Ids.Contains(e.Id))
            .ToList();
        await resourceGroupNameHintRepository.DeleteRangeAsync(resourceGroupNameHints);

        // The event is published only when at least one row was found and deleted. It carries the
        // full requested id list, including unmatched ids, and the site id of the first deleted
        // hint only.
        if (resourceGroupNameHints.Count > 0)
        {
            // When no dateDeleted is given, the current UTC time is used.
            await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, resourceGroupNameHints.First().SiteId);
        }

        return new OperationResultContract(true, "");
    }

    public async Task<IList<ResourceGroupNameHintInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
    {
        // Exports all hints, materialized asynchronously through the EF Core ToListAsync call.
        return await resourceGroupNameHintRepository.GetAll().Select(s => new ResourceGroupNameHintInputContract(s)).ToListAsync();
    }
}
