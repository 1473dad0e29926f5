/*
 * Connects the VictimDiagnoseHint entity to the generic administrative synchronization base, which
 * does the work; the class declares no state or methods and only passes constructor arguments. It
 * is registered as a singleton under IVictimDiagnoseHintSynchronizationSubservice. One form
 * contract from the VictimHints namespace serves both create and edit, and deletion takes a
 * ListIdsContract.
 */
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
/// Synchronization subservice for VictimDiagnoseHint entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IVictimDiagnoseHintSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class VictimDiagnoseHintSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<VictimDiagnoseHint, VictimDiagnoseHintFormInputContract, VictimDiagnoseHintFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IVictimDiagnoseHintSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// The repository goes to the base before the emitter, reversing this parameter order. The
    /// VictimDiagnoseHint category and event types stay separate from those used for observation
    /// hints, even though both contracts come from the same VictimHints namespace, so clients can
    /// tell the two kinds of change apart. The singleton lifetime holds these dependencies and
    /// shares them with all callers.
    /// </summary>
    public VictimDiagnoseHintSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<VictimDiagnoseHint> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.VictimDiagnoseHint,
        SynchronizationEventType.VictimDiagnoseHint_Create,
        SynchronizationEventType.VictimDiagnoseHint_Edit,
        SynchronizationEventType.VictimDiagnoseHint_DeleteMany)
    { }

    #endregion
}
