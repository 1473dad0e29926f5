using Autofac;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Interfaces.Synchronization.Administration;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for <see cref="Report"/> entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IReportSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class ReportSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<Report, ReportFormInputContract, ReportFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IReportSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Report changes are published under the Report category with Report-specific event types.
    /// Clients filtering by category must listen there to receive them.
    /// The base takes the repository before the emitter, which is the reverse of this parameter
    /// order. The singleton registration keeps these dependencies alive and shared for the
    /// container's lifetime.
    /// </summary>
    public ReportSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<Report> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.Report,
        SynchronizationEventType.Report_Create,
        SynchronizationEventType.Report_Edit,
        SynchronizationEventType.Report_DeleteMany)
    { }

    #endregion
}
