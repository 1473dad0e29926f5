/*
 * Sends resource type synchronization events to the shared administrative base handler. It gives
 * the base the resource type service, the resource type repository, the ResourceType category and
 * the create, edit and delete-many event types, and adds no behaviour.
 * FormResourceTypeInputContract fills the first two type arguments and ListIdsContract the third.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ResourceTypeSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<FormResourceTypeInputContract, FormResourceTypeInputContract, Contracts.Common.ListIdsContract, ResourceType>, ISynchronizationEventHandler
    {
        public ResourceTypeSynchronizationEventHandler(IResourceTypeService synchronizationEntityService,
            IRepository<ResourceType> repository,
            ILogger logger,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(
                logger,
                synchronizationEntityService,
                repository,
                SynchronizationEventCategory.ResourceType,
                SynchronizationEventType.ResourceType_Create,
                SynchronizationEventType.ResourceType_Edit,
                SynchronizationEventType.ResourceType_DeleteMany,
                synchronizationHandlerScopeProvider)
        {
        }
    }
}
