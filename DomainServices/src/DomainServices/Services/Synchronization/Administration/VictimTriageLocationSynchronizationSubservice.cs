using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for VictimTriageLocation entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IVictimTriageLocationSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class VictimTriageLocationSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<VictimTriageLocation, VictimTriageLocationFormInputContract, VictimTriageLocationFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IVictimTriageLocationSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Triage locations publish under their own category, with create, edit and delete-many event
    /// types. Bulk deletion takes a ListIdsContract. Create and edit share one form contract. The
    /// repository is passed to the base before the emitter, reversing this constructor's parameter
    /// order. The singleton registration shares the instance and its services for the container's
    /// lifetime.
    /// </summary>
    public VictimTriageLocationSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<VictimTriageLocation> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.VictimTriageLocation,
        SynchronizationEventType.VictimTriageLocation_Create,
        SynchronizationEventType.VictimTriageLocation_Edit,
        SynchronizationEventType.VictimTriageLocation_DeleteMany)
    { }

    #endregion
}
