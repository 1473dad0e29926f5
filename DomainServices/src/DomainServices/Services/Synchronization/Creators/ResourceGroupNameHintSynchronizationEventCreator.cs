/*
 * Configures the generic administrative creator for resource group name hints, with the name hint
 * order, category and edit event type, and with the name hint input contract as payload. No
 * include paths are passed, so that base parameter keeps its default.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Services.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;

namespace DomainServices.Services.Synchronization.Creators;

class ResourceGroupNameHintSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<ResourceGroupNameHint, ResourceGroupNameHintInputContract>, IResourceGroupNameHintSynchronizationEventCreator
{
    public ResourceGroupNameHintSynchronizationEventCreator(IRepository<ResourceGroupNameHint> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_ResourceGroupNameHint, SynchronizationEventCategory.ResourceGroupNameHint, SynchronizationEventType.ResourceGroupNameHint_Edit)
    { }
}
