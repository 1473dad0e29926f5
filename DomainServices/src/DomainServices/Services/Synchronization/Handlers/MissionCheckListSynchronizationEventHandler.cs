/*
 * Applies synchronized mission check-list events (create and edit) through the check-list service.
 * HandleEvent and ResolveEvent both open a handler scope for the event's session and run the base
 * class's own step first. They then choose the contract shape by event type and give the base
 * helper a callback that calls the shared private create or edit method. Both paths therefore end
 * in the same service calls. HandleEvent ignores any other event type, and ResolveEvent returns
 * false for it.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Mission.CheckLists;

namespace DomainServices.Services.Synchronization.Handlers;

public class MissionCheckListSynchronizationEventHandler : BaseMissionSynchronizationEventHandler<MissionCheckListState>,
    IMissionSynchronizationEventHandler
{
    /// <summary>
    /// Identifies the event category this handler covers.
    /// </summary>
    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.MissionCheckList;

    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
    private readonly IMissionCheckListService missionCheckListService;

    public MissionCheckListSynchronizationEventHandler(IMissionCheckListService missionCheckListService,
        IRepository<MissionCheckListState> missionCheckListRepository,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(missionCheckListRepository)
    {
        this.missionCheckListService = missionCheckListService;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The using declaration keeps the scope open until the method returns, so it spans both
        // the base call and the service call made inside the switch.
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);
        await base.HandleEvent(currentEvent);
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.Mission_CheckList_Create:
                await HandleSingleOperation<BaseSynchronizationCreateContract<MissionCheckListAddEditContract>>(
                    currentEvent, async contract =>
                    {
                        await HandleMissionCheckListCreate(currentEvent, contract);
                    }, false);
                break;
            case SynchronizationEventType.Mission_CheckList_Edit:
                await HandleSingleOperation<BaseSynchronizationUpdateContract<MissionCheckListAddEditContract>>(
                    currentEvent, async contract =>
                    {
                        await HandleMissionCheckListEdit(currentEvent, contract);
                    }, true);
                break;
        }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);
        await base.ResolveEvent(currentEvent);
        return currentEvent.EventType switch
        {
            SynchronizationEventType.Mission_CheckList_Create => await ResolveSingleOperation<
                BaseSynchronizationCreateContract<MissionCheckListAddEditContract>>(currentEvent, null, async contract =>
            {
                await HandleMissionCheckListCreate(currentEvent, contract);
            }, false),
            SynchronizationEventType.Mission_CheckList_Edit => await ResolveSingleOperation<
                BaseSynchronizationUpdateContract<MissionCheckListAddEditContract>>(currentEvent, updateContract => updateContract.DateModified, async contract =>
            {
                await HandleMissionCheckListEdit(currentEvent, contract);
            }, true),
            _ => false,
        };
    }

    private async Task HandleMissionCheckListCreate(BaseSynchronizationEvent currentEvent,
        BaseSynchronizationCreateContract<MissionCheckListAddEditContract> contract)
    {
        // The event key replaces whatever Id the payload carried, so the stored check list takes
        // its identity from the event. The null-forgiving Value throws if the event has no key.
        contract.Contract.Id = currentEvent.Key!.Value;
        await missionCheckListService.Add(contract.Contract, contract.DateCreated);
    }

    private async Task HandleMissionCheckListEdit(BaseSynchronizationEvent currentEvent,
        BaseSynchronizationUpdateContract<MissionCheckListAddEditContract> contract)
    {
        // As in create, the Id is set from the key. The same key is also passed separately to Edit
        // as the record to change, together with the edit's modification date.
        contract.Contract.Id = currentEvent.Key!.Value;
        await missionCheckListService.Edit(currentEvent.Key!.Value, contract.Contract, contract.DateModified);
    }
}
