using Autofac;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for ResourceTelemetryData entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IResourceTelemetryDataSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class ResourceTelemetryDataSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<ResourceTelemetryData, ResourceTelemetryDataContract, ResourceTelemetryDataContract, DomainServices.Contracts.Common.ListIdsContract>,
    IResourceTelemetryDataSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Add and update both use ResourceTelemetryDataContract, a mission-side contract rather than an
    /// administration form, and publish ResourceTelemetryData_Create or ResourceTelemetryData_Edit.
    /// Deletes publish ResourceTelemetryData_DeleteMany. The repository comes before the emitter in the
    /// base call, the opposite of the constructor's order. As a singleton, the instance holds its
    /// dependencies for the container's lifetime.
    /// </summary>
    public ResourceTelemetryDataSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<ResourceTelemetryData> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.ResourceTelemetryData,
        SynchronizationEventType.ResourceTelemetryData_Create,
        SynchronizationEventType.ResourceTelemetryData_Edit,
        SynchronizationEventType.ResourceTelemetryData_DeleteMany)
    { }

    #endregion
}
