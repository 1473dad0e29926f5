/*
 * Declares the check list handler entirely through its base class, which receives the check list
 * service and repository plus the CheckList category and its Create, Edit and DeleteMany event
 * types.
 */
using Common.Enums.EntityEnums;
using Common.Logging;

using DomainModel.Entitites;

using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CheckLists;
using DomainServices.Interfaces.Synchronization.Handlers;

using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public class CheckListSynchronizationEventHandler(
    ICheckListService synchronizationEntityService,
    IRepository<CheckList> repository,
    ILogger logger,
    ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : AdministrativeEntityBaseSynchronizationEventHandler<CheckListAddEditContract, CheckListAddEditContract, ListIdsContract, CheckList>(logger, synchronizationEntityService, repository,
    SynchronizationEventCategory.CheckList, SynchronizationEventType.CheckList_Create, SynchronizationEventType.CheckList_Edit, SynchronizationEventType.CheckList_DeleteMany, synchronizationHandlerScopeProvider)
{
}
