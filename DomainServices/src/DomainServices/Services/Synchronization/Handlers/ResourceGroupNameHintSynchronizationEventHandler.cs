/*
 * Routes synchronization events for resource group name hints to the shared administrative base
 * handler. The constructor gives the base the hint service, the hint repository, the
 * ResourceGroupNameHint category and the create, edit and delete-many event types. The class adds
 * no logic of its own, so handling and resolving these events follow the base class.
 * ResourceGroupNameHintInputContract fills the first two type arguments and ListIdsContract the
 * third.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ResourceGroupNameHintSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<ResourceGroupNameHintInputContract, ResourceGroupNameHintInputContract, Contracts.Common.ListIdsContract, ResourceGroupNameHint>, ISynchronizationEventHandler
    {
        public ResourceGroupNameHintSynchronizationEventHandler(IResourceGroupNameHintService synchronizationEntityService,
            IRepository<ResourceGroupNameHint> repository,
            ILogger logger,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(
                logger,
                synchronizationEntityService,
                repository,
                SynchronizationEventCategory.ResourceGroupNameHint,
                SynchronizationEventType.ResourceGroupNameHint_Create,
                SynchronizationEventType.ResourceGroupNameHint_Edit,
                SynchronizationEventType.ResourceGroupNameHint_DeleteMany,
                synchronizationHandlerScopeProvider)
        {
        }
    }
}
