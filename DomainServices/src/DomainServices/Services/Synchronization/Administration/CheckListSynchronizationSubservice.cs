/*
 * Ties check lists to the shared administrative synchronization base class. The class body holds
 * only a constructor, so all behaviour is inherited. This type only fixes the generic arguments
 * and the event values.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// The generic arguments are the CheckList entity, one contract type used for both add and edit,
/// and a list-of-ids contract for the delete step.
/// </summary>
public class CheckListSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<CheckList, CheckListAddEditContract,
        CheckListAddEditContract, ListIdsContract>,
    ICheckListSynchronizationSubservice
{
    /// <summary>
    /// The constructor takes the emitter before the repository but passes the repository to the
    /// base first. Because the two types differ, a swap would not compile. The category is followed
    /// by the create, edit and delete-many types, in that positional order.
    /// </summary>
    public CheckListSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<CheckList> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.CheckList, SynchronizationEventType.CheckList_Create, SynchronizationEventType.CheckList_Edit,
            SynchronizationEventType.CheckList_DeleteMany)
    {
    }
}
