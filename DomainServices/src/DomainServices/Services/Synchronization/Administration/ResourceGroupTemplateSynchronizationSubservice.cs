using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for ResourceGroupTemplate entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IResourceGroupTemplateSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class ResourceGroupTemplateSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<ResourceGroupTemplate, AddEditResourceGroupFormInputContract, AddEditResourceGroupFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IResourceGroupTemplateSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Creating and editing a template both use AddEditResourceGroupFormInputContract; they publish
    /// ResourceGroupTemplate_Create and ResourceGroupTemplate_Edit, and deletions
    /// ResourceGroupTemplate_DeleteMany. The base takes the repository before the emitter, reversing
    /// this parameter order. The singleton lifetime means every injected service is held and shared for
    /// as long as the container lives.
    /// </summary>
    public ResourceGroupTemplateSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<ResourceGroupTemplate> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.ResourceGroupTemplate,
        SynchronizationEventType.ResourceGroupTemplate_Create,
        SynchronizationEventType.ResourceGroupTemplate_Edit,
        SynchronizationEventType.ResourceGroupTemplate_DeleteMany)
    { }

    #endregion
}
