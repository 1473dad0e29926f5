using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for Role entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IRoleSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class RoleSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<Role, RoleFormInputContract, RoleFormInputContract, RoleDeleteContract>,
    IRoleSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Roles are the only entity here whose delete input is RoleDeleteContract instead of
    /// ListIdsContract, so bulk deletion takes a different shape. Events go out under Role as
    /// Role_Create, Role_Edit or Role_DeleteMany. The base takes the repository before the emitter,
    /// reversing the order here. Being a singleton, the instance keeps its dependencies for the
    /// container's lifetime.
    /// </summary>
    public RoleSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<Role> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.Role,
        SynchronizationEventType.Role_Create,
        SynchronizationEventType.Role_Edit,
        SynchronizationEventType.Role_DeleteMany)
    { }

    #endregion
}
