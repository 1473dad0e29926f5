using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for ResourceType entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IResourceTypeSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class ResourceTypeSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<ResourceType, FormResourceTypeInputContract, FormResourceTypeInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IResourceTypeSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// One FormResourceTypeInputContract serves both add and edit, publishing ResourceType_Create or
    /// ResourceType_Edit; deletions made with a ListIdsContract publish ResourceType_DeleteMany. The
    /// base receives the repository ahead of the emitter, which reverses this parameter list. The
    /// singleton registration shares this instance and its dependencies across all callers.
    /// </summary>
    public ResourceTypeSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<ResourceType> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.ResourceType,
        SynchronizationEventType.ResourceType_Create,
        SynchronizationEventType.ResourceType_Edit,
        SynchronizationEventType.ResourceType_DeleteMany)
    { }

    #endregion
}
