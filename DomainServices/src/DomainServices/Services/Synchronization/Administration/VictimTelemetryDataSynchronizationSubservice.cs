using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for VictimTelemetryData entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IVictimTelemetryDataSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class VictimTelemetryDataSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<VictimTelemetryData, VictimTelemetryDataContract, VictimTelemetryDataContract, DomainServices.Contracts.Common.ListIdsContract>,
    IVictimTelemetryDataSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Add and update both use VictimTelemetryDataContract, taken from the Victims contracts rather
    /// than an administration form, and publish VictimTelemetryData_Create or VictimTelemetryData_Edit;
    /// deletions publish VictimTelemetryData_DeleteMany. The base receives the repository ahead of the
    /// emitter, the opposite of this parameter list. The singleton lifetime keeps these dependencies
    /// alive for the whole container.
    /// </summary>
    public VictimTelemetryDataSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<VictimTelemetryData> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.VictimTelemetryData,
        SynchronizationEventType.VictimTelemetryData_Create,
        SynchronizationEventType.VictimTelemetryData_Edit,
        SynchronizationEventType.VictimTelemetryData_DeleteMany)
    { }

    #endregion
}
