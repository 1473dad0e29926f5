/*
 * Syncs reports through the shared administrative base handler, using the reports service, its
 * repository, the Report category and its create, edit and delete-many event types, and overrides
 * resolution.
 */
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Administration.Reports;

namespace DomainServices.Services.Synchronization.Handlers;

public class ReportSynchronizationEventHandler(
        IReportsService synchronizationEntityService,
        IRepository<Report> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : AdministrativeEntityBaseSynchronizationEventHandler<ReportFormInputContract, ReportFormInputContract,
        ListIdsContract, Report>(logger, synchronizationEntityService, repository,
        SynchronizationEventCategory.Report,
        SynchronizationEventType.Report_Create,
        SynchronizationEventType.Report_Edit,
        SynchronizationEventType.Report_DeleteMany,
        synchronizationHandlerScopeProvider)
{
    /// <summary>
    /// Every report event resolves as true without reading the event, opening a scope or calling
    /// the base ResolveEvent, so no work from the base resolve path runs.
    /// </summary>
    public override Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        return Task.FromResult(true);
    }
}
