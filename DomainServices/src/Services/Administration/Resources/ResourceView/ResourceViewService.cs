/*
 * Manages resource view records. Add and Edit pass the form contract to the synchronization
 * subservice inside a shared data context scope; Add returns the new id, while Edit only reports
 * success. DeleteMany deletes the matched rows through the repository and then publishes one
 * delete event. The read methods map undeleted views, a single view or an empty form to the form
 * contract.
 */
using Common.Attributes;
using Contracts.Administration.Resources.ResourceView;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Interfaces.Administration.Resources.ResourceView;
using Interfaces.Synchronization.Administration;

namespace Services.Administration.Resources.ResourceView;

public class ResourceViewService
(IRepository<DomainModel.Entitites.ResourceView> resourceViewRepository,
IResourceViewSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider
   ) : IResourceViewService
{
    public async Task<AddOperationResultContract> Add(AddEditResourceViewFormInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {

        // The scope lives until the method returns, covering the subservice call so that its work
        // shares one data context.
        using var dataScope = dataContextProvider.CreateSharedDataContextScope();

        var resourceView = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

        return new AddOperationResultContract(resourceView.Id);
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null)
    {
        var resourceGroupNameHints = resourceViewRepository.GetMany(e => contract.Ids.Contains(e.Id)).ToList();

        // Rows are deleted before the event is published; ids with no matching row are skipped for
        // deletion but stay in the contract sent with the event.
        await resourceViewRepository.DeleteRangeAsync(resourceGroupNameHints);
        // The event goes out only when something matched. It uses the first matched row's site id
        // and the given date or, when none is passed, the current UTC time.
        if (resourceGroupNameHints.Any()) await synchronizationSubservice.PublishDeleteEvent(contract, dateDeleted is not null ? dateDeleted.Value : DateTime.UtcNow, resourceGroupNameHints.First().SiteId);

        return new OperationResultContract(true);
    }

    public async Task<OperationResultContract> Edit(AddEditResourceViewFormInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {

        using var dataScope = dataContextProvider.CreateSharedDataContextScope();

        await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

        return new OperationResultContract(true);
    }

    public async Task<List<AddEditResourceViewFormInputContract>> GetAll()
    {
        // Only soft-deleted views are excluded here; unlike the extended property list, names are
        // not checked.
        return await resourceViewRepository.GetMany(x => x.DeleteDate == null).Select(v => new AddEditResourceViewFormInputContract(v)).ToListAsync();
    }

    public async Task<AddEditResourceViewFormInputContract> GetEditForm(Guid id)
    {
        var entity = await resourceViewRepository.GetFirstOrDefaultAsync(x => x.Id == id);
        return new AddEditResourceViewFormInputContract(entity);
    }

    public AddEditResourceViewFormInputContract GetForm()
    {
        // The statuses list starts empty rather than null, so callers receive a non-null status
        // list for a new view.
        return new AddEditResourceViewFormInputContract() { FMSStatuses = new List<Common.Enums.EntityEnums.FMSResourceStatusEnum>() };
    }
}
