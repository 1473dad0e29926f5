/*
 * Handles synchronization events for resource views entirely through the generic administrative
 * base handler. It adds only configuration: the create and edit contract types, the id-list delete
 * contract, the entity type, the category, and the three event types it handles.
 */
using DomainServices.Interfaces.Synchronization.Handlers;

namespace Services.Synchronization.Handlers;

using Framework.DataAccess.DataContext.Repositories;

using Interfaces.Administration.Resources.ResourceView;

using Common.Logging;
using Common.Enums.EntityEnums;

using DomainModel.Entitites;

using Contracts.Administration.Resources.ResourceView;

using DomainServices.Services.Synchronization.Handlers;
using DomainServices.Contracts.Common;

/// <summary>
/// Create and edit events share AddEditResourceViewFormInputContract, so both carry the same
/// payload shape; deletes take a list of ids.
/// </summary>
public class ResourceViewSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler
    <AddEditResourceViewFormInputContract, AddEditResourceViewFormInputContract, ListIdsContract, ResourceView>,
    ISynchronizationEventHandler
{
    /// <summary>
    /// The resource view service is passed to the base as its entity service, along with the
    /// repository, logger and scope provider.
    /// </summary>
    public ResourceViewSynchronizationEventHandler(
        IResourceViewService synchronizationEntityService,
        IRepository<ResourceView> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(
            logger,
            synchronizationEntityService,
            repository,
            SynchronizationEventCategory.ResourceView,
            SynchronizationEventType.ResourceView_Create,
            SynchronizationEventType.ResourceView_Edit,
            SynchronizationEventType.ResourceView_DeleteMany,
            synchronizationHandlerScopeProvider)
    {
    }

}
