using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Services.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Creators;

using Interfaces.Synchronization.Creators;

/// <summary>
/// Plugs Report entities into the generic administrative event creator. The creator is placed at
/// the Administration_Report order slot and emits Report events with the Report_Create type.
/// </summary>
public class ReportSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<Report, ReportFormInputContract>,
                                                 IReportSynchronizationEventCreator
{
    /// <summary>
    /// The fifth argument to the base is null for this creator.
    /// </summary>
    public ReportSynchronizationEventCreator(IRepository<Report> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_Report, SynchronizationEventCategory.Report, SynchronizationEventType.Report_Create, null)
    {
    }
}
