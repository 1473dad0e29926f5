using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for ResourceGroupNameHint entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IResourceGroupNameHintSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class ResourceGroupNameHintSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<ResourceGroupNameHint, ResourceGroupNameHintInputContract, ResourceGroupNameHintInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IResourceGroupNameHintSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// This passes the name-hint category plus three event types: one for add, one for edit and one for
    /// a bulk delete, which pairs with the ListIdsContract delete input. The repository goes to the
    /// base ahead of the emitter, unlike the order here. Being a singleton, the instance and its
    /// dependencies are shared by all callers.
    /// </summary>
    public ResourceGroupNameHintSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<ResourceGroupNameHint> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.ResourceGroupNameHint,
        SynchronizationEventType.ResourceGroupNameHint_Create,
        SynchronizationEventType.ResourceGroupNameHint_Edit,
        SynchronizationEventType.ResourceGroupNameHint_DeleteMany)
    { }

    #endregion
}
