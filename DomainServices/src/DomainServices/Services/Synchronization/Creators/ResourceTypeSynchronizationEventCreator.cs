/*
 * Configures the generic administrative creator for resource types, with the resource type order,
 * category and edit event type, and with the resource type form contract as payload. Its one
 * include path loads RoleResourceTypes, so the role links are available when the contract is
 * filled.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;

namespace DomainServices.Services.Synchronization.Creators;

class ResourceTypeSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<ResourceType, FormResourceTypeInputContract>, IResourceTypeSynchronizationEventCreator
{
    public ResourceTypeSynchronizationEventCreator(IRepository<ResourceType> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_ResourceType, SynchronizationEventCategory.ResourceType, SynchronizationEventType.ResourceType_Edit, new[] { nameof(ResourceType.RoleResourceTypes) })
    {
    }
}
