/*
 * Connects resource group template synchronization events to the shared administrative base
 * handler. It hands the base the template service, the template repository, the
 * ResourceGroupTemplate category and the create, edit and delete-many event types, and adds no
 * behaviour of its own. The same AddEditResourceGroupFormInputContract fills the first two type
 * arguments, and ListIdsContract fills the third, so deletes are described by a list of ids.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ResourceGroupTemplateSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<AddEditResourceGroupFormInputContract, AddEditResourceGroupFormInputContract, Contracts.Common.ListIdsContract, ResourceGroupTemplate>, ISynchronizationEventHandler
    {
        public ResourceGroupTemplateSynchronizationEventHandler(IResourceGroupTemplateService synchronizationEntityService,
            IRepository<ResourceGroupTemplate> repository,
            ILogger logger,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(
                logger,
                synchronizationEntityService,
                repository,
                SynchronizationEventCategory.ResourceGroupTemplate,
                SynchronizationEventType.ResourceGroupTemplate_Create,
                SynchronizationEventType.ResourceGroupTemplate_Edit,
                SynchronizationEventType.ResourceGroupTemplate_DeleteMany,
                synchronizationHandlerScopeProvider)
        {
        }
    }
}
