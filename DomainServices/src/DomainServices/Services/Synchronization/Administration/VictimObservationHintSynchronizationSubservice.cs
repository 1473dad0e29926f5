using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for VictimObservationHint entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IVictimObservationHintSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class VictimObservationHintSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<VictimObservationHint, VictimObservationHintFormInputContract, VictimObservationHintFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IVictimObservationHintSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Observation hints publish under VictimObservationHint. They must not share the diagnose-hint
    /// category or event types, although both contracts come from the same VictimHints namespace. Add
    /// and edit both use one form contract. The base takes the repository before the emitter, reversing
    /// the order here. As a singleton, this instance and its dependencies are shared by all callers.
    /// </summary>
    public VictimObservationHintSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<VictimObservationHint> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.VictimObservationHint,
        SynchronizationEventType.VictimObservationHint_Create,
        SynchronizationEventType.VictimObservationHint_Edit,
        SynchronizationEventType.VictimObservationHint_DeleteMany)
    { }

    #endregion
}
