/*
 * Applies synchronized create and edit events for LandmarkObjectManagerTask entities through
 * ILandmarkObjectManagerTaskService. Each public entry point opens a handler scope for the event's
 * session, runs the base class step, then switches on EventType. It hands the base helper a
 * callback that receives the contract as BaseSynchronizationCreateContract or
 * BaseSynchronizationUpdateContract. Both contracts wrap the same
 * LandmarkObjectManagerTaskFormInputContract payload. Handling and resolving share HandleCreate
 * and HandleEdit, so both apply an event in the same way.
 */
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Interfaces.ObjectManagement.Tasks;

namespace DomainServices.Services.Synchronization.Handlers;

public class LandmarkObjectManagerTaskSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectManagerTask>, ISynchronizationEventHandler
{
    private readonly ILandmarkObjectManagerTaskService service;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.LandmarkObjectManagerTask;
    public LandmarkObjectManagerTaskSynchronizationEventHandler(
                        ILandmarkObjectManagerTaskService service,
                        IRepository<LandmarkObjectManagerTask> repository,
                        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(repository)
    {
        this.service = service;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // Because of the using declaration, the scope stays open until the awaited base step and
        // operation have both finished.
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.HandleEvent(currentEvent);
        // Event types other than create and edit fall through without any further action.
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.LandmarkObjectManagerTask_Create:
                await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectManagerTaskFormInputContract>>(currentEvent, async contract =>
                {
                    await HandleCreate(currentEvent, contract);
                }, false);
                break;
            case SynchronizationEventType.LandmarkObjectManagerTask_Edit:
                await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectManagerTaskFormInputContract>>(currentEvent, async contract =>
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
        // Returns whatever the base helper reports for create and edit, and false for any other
        // event type. DateCreated is the selected value for creates and DateModified for edits.
        return currentEvent.EventType switch
        {
            SynchronizationEventType.LandmarkObjectManagerTask_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectManagerTaskFormInputContract>>(currentEvent, a => a.DateCreated, async contract =>
            {
                await HandleCreate(currentEvent, contract);
            }, false),
            SynchronizationEventType.LandmarkObjectManagerTask_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectManagerTaskFormInputContract>>(currentEvent, a => a.DateModified, async contract =>
            {
                await HandleEdit(contract);
            }),
            _ => false,
        };
    }

    /// <summary>
    /// Add runs only if CheckExistence finds nothing under the event key. A create applied twice,
    /// for example once handled and once resolved, therefore adds the entity once. The event key
    /// and the contract's DateCreated reach the service through SynchronizedEntityCreationParams.
    /// </summary>
    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, BaseSynchronizationCreateContract<LandmarkObjectManagerTaskFormInputContract> contract)
    {
        bool exsist = await CheckExistence(currentEvent.Key.Value, true);
        if (!exsist)
            await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value,contract.DateCreated));
    }
    /// <summary>
    /// Edits go straight to the service without an existence check, carrying the contract's
    /// DateModified.
    /// </summary>
    private async Task HandleEdit(BaseSynchronizationUpdateContract<LandmarkObjectManagerTaskFormInputContract> contract)
    {
        await service.Edit(contract.Contract,new SynchronizedEntityModificationParams(contract.DateModified));
    }
}
