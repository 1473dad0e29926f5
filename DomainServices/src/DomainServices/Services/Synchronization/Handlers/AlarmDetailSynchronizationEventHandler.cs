/*
 * Binds the generic synchronization handler to alarm details. The same form input contract serves
 * both create and edit, deletes arrive as a list of ids, and events are matched on the alarm
 * detail category and its create, edit and delete-many types.
 */
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.AlarmDetails;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Common.Logging;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public class AlarmDetailSynchronizationEventHandler: AdministrativeEntityBaseSynchronizationEventHandler<AlarmDetailFormInputContract,
    AlarmDetailFormInputContract, ListIdsContract, AlarmDetail>, ISynchronizationEventHandler
{
    /// <summary>
    /// The alarm detail service is handed to the base as its synchronization service, and the
    /// repository serves only the existence checks.
    /// </summary>
    public AlarmDetailSynchronizationEventHandler(IAlarmDetailService synchronizationEntityService, IRepository<AlarmDetail> repository, ILogger logger
        , ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(logger, synchronizationEntityService, repository, SynchronizationEventCategory.AlarmDetail,
            SynchronizationEventType.AlarmDetail_Create, SynchronizationEventType.AlarmDetail_Edit,
            SynchronizationEventType.AlarmDetail_DeleteMany, synchronizationHandlerScopeProvider)
    {
    }
}
