/*
 * Binds the generic synchronization handler to alarm keywords, using one form contract for both
 * create and edit and a separate delete contract, and reacting to the alarm keyword category with
 * its create, edit and delete-many event types.
 */
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Common.Logging;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public class AlarmKeywordSynchronizationEventHandler: AdministrativeEntityBaseSynchronizationEventHandler<FormAlarmKeywordInputContract,
    FormAlarmKeywordInputContract, DeleteAlarmKeywordsContract, AlarmKeyword>, ISynchronizationEventHandler
{
    /// <summary>
    /// Passes the alarm keyword service and repository to the base, which does all the dispatching;
    /// this class adds no behaviour of its own.
    /// </summary>
    public AlarmKeywordSynchronizationEventHandler(IAlarmKeywordService synchronizationEntityService, IRepository<AlarmKeyword> repository, ILogger logger
        , ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(logger, synchronizationEntityService, repository, SynchronizationEventCategory.AlarmKeyword,
            SynchronizationEventType.AlarmKeyword_Create, SynchronizationEventType.AlarmKeyword_Edit,
            SynchronizationEventType.AlarmKeyword_DeleteMany, synchronizationHandlerScopeProvider)
    {
    }
}
