/*
 * Applies synchronized create and edit events for LandmarkObjectAssignTask entities through
 * ILandmarkObjectAssignTaskService. HandleEvent and ResolveEvent each open a handler scope for the
 * event's session and run the base class step first. They then pick the operation by EventType and
 * pass the base helper a callback typed to the matching create or update contract. Both paths end
 * in the same HandleCreate and HandleEdit, so an event has the same effect whether it is handled
 * or resolved.
 */
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.ObjectManagement;

namespace DomainServices.Services.Synchronization.Handlers;

public class LandmarkObjectAssignTaskSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectAssignTask>, ISynchronizationEventHandler
{
    private readonly ILandmarkObjectAssignTaskService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectManagerTask;
    public LandmarkObjectAssignTaskSynchronizationEventHandler(ILandmarkObjectAssignTaskService service, 
                                                               IRepository<LandmarkObjectAssignTask> repository, 
                                                               ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(repository)
    {
        this.service = service;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The using declaration disposes the scope only when the method returns, so the base step
        // and the chosen operation both run inside the session's scope.
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.HandleEvent(currentEvent);
        // Any event type other than create and edit matches no case and does nothing after the
        // base step.
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.LandmarkObjectManagerTask_Create:
                await HandleSingleOperation<BaseSynchronizationCreateContract<AssignTaskFormInputContract>>(currentEvent, async contract =>
                {
                    await HandleCreate(currentEvent, contract);
                }, false);
                break;
            case SynchronizationEventType.LandmarkObjectManagerTask_Edit:
                // Edits are typed with AssignTaskEditContract, a different payload type from the
                // AssignTaskFormInputContract that creates use.
                await HandleSingleOperation<BaseSynchronizationUpdateContract<AssignTaskEditContract>>(currentEvent, async contract =>
                {
                    await HandleEdit(contract);
                }, true);
                break;
        }
    }
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.ResolveEvent(currentEvent);
        // Yields the base helper's result for create and edit, and false for every other event
        // type. The selector lambdas give the helper the contract's DateCreated for creates and
        // DateModified for edits.
        return currentEvent.EventType switch
        {
            SynchronizationEventType.LandmarkObjectManagerTask_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<AssignTaskFormInputContract>>(currentEvent, a => a.DateCreated, async contract =>
            {
                await HandleCreate(currentEvent, contract);
            }, false),
            SynchronizationEventType.LandmarkObjectManagerTask_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<AssignTaskEditContract>>(currentEvent, a => a.DateModified, async contract =>
            {
                await HandleEdit(contract);
            }),
            _ => false,
        };
    }

    /// <summary>
    /// Checks the event key first and calls Add only when nothing exists under it. If the same
    /// create runs through both HandleEvent and ResolveEvent, the second call finds the key and
    /// adds nothing. Add receives the event key and the contract's DateCreated.
    /// </summary>
    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<AssignTaskFormInputContract> contract)
    {
        bool exsist = await CheckExistence(currentEvent.Key.Value, true);
        if (!exsist)
            await service.Add(contract.Contract,new SynchronizedEntityCreationParams(currentEvent.Key.Value,contract.DateCreated));
    }
    /// <summary>
    /// Edits have no existence check; Edit gets the payload together with the contract's
    /// DateModified.
    /// </summary>
    private async Task HandleEdit(BaseSynchronizationUpdateContract<AssignTaskEditContract> contract)
    {
        await service.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
    }
}
