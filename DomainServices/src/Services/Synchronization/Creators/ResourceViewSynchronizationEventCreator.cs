/*
 * Adapts the generic administrative event creator to ResourceView entities. ResourceView rows are
 * announced with the ResourceView category and the ResourceView_Create type, built from
 * AddEditResourceViewFormInputContract.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.Resources.ResourceView;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Services.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Creators;

using Interfaces.Synchronization.Creators;

public class ResourceViewSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<ResourceView, AddEditResourceViewFormInputContract>,
                                                       IResourceViewSynchronizationEventCreator
{
    /// <summary>
    /// The ordering slot is Administration_ResourceView from SynchronizationCreatorOrderEnum, and
    /// the last base argument is null.
    /// </summary>
    public ResourceViewSynchronizationEventCreator(IRepository<ResourceView> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_ResourceView, SynchronizationEventCategory.ResourceView, SynchronizationEventType.ResourceView_Create, null)
    {
    }
}
