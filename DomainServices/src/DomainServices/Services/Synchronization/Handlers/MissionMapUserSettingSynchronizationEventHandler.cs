/*
 * Applies incoming mission synchronization events for map user settings to local data through the
 * map user setting service. HandleEvent and ResolveEvent both open a handler scope for the event's
 * session, run the base class logic first, then pick one of three private operations by event
 * type. Each event type is paired with its own contract type, which is passed to the base class's
 * HandleSingleOperation or ResolveSingleOperation along with the operation to run. Creates skip
 * ids that already exist, edits pass the modification date, and deletes take the id from the event
 * key.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.MapUserSettings;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public class MissionMapUserSettingSynchronizationEventHandler : BaseMissionSynchronizationEventHandler<MapUserSetting>, IMissionSynchronizationEventHandler
{
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
    private readonly IMapUserSettingService mapUserSettingService;
    private readonly IRepository<MapUserSetting> mapUserSettingRepository;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission_MapUserSetting;

    public MissionMapUserSettingSynchronizationEventHandler(
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IMapUserSettingService mapUserSettingService,
        IRepository<MapUserSetting> mapUserSettingRepository)
        : base(mapUserSettingRepository)
    {
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        this.mapUserSettingService = mapUserSettingService;
        this.mapUserSettingRepository = mapUserSettingRepository;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The scope is disposed only when the method returns, so both the base call and the
        // dispatched operation run inside the event's session.
        using var __ = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        // The base handling is awaited before the switch, so it has finished before any create,
        // edit or delete is applied.
        await base.HandleEvent(currentEvent);

        // Event types other than these three match no case, and the method returns without doing
        // anything more.
        switch (currentEvent.EventType)
        {
            case SynchronizationEventType.Mission_MapUserSetting_Create:
                // Create passes false as the final argument, while edit and delete pass true. What
                // that flag changes is decided inside the base class.
                await HandleSingleOperation<BaseSynchronizationCreateContract<MapUserSettingContract>>(currentEvent, async (contract) =>
                {
                    await HandleMapUserSettingCreate(contract);
                }, false);
                break;
            case SynchronizationEventType.Mission_MapUserSetting_Edit:
                await HandleSingleOperation<BaseSynchronizationUpdateContract<UpdateMapUserSettingContract>>(currentEvent, async (contract) =>
                {
                    await HandleMapUserSettingEdit(contract);
                }, true);
                break;
            case SynchronizationEventType.Mission_MapUserSetting_Delete:
                await HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, async (contract) =>
                {
                    await HandleMapUserSettingDelete(currentEvent, contract);
                }, true);
                break;
        }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using var __ = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);

        await base.ResolveEvent(currentEvent);

        // Edit is the only case that gives ResolveSingleOperation a selector, which reads
        // DateModified; create and delete pass null instead. Any unlisted event type resolves to
        // false.
        return currentEvent.EventType switch
        {
            SynchronizationEventType.Mission_MapUserSetting_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<MapUserSettingContract>>(currentEvent,
                null, async (contract) => await HandleMapUserSettingCreate(contract), false),

            SynchronizationEventType.Mission_MapUserSetting_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<UpdateMapUserSettingContract>>(currentEvent,
                (c) => c.DateModified, async (contract) => await HandleMapUserSettingEdit(contract), true),

            SynchronizationEventType.Mission_MapUserSetting_Delete => await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent,
                null, async (contract) => await HandleMapUserSettingDelete(currentEvent, contract), true),

            _ => false
        };
    }

    private async Task HandleMapUserSettingCreate(BaseSynchronizationCreateContract<MapUserSettingContract> contract)
    {
        // Checking for the id first means a repeated create event for the same setting adds
        // nothing, instead of trying to insert a second record with that id.
        var exists = await mapUserSettingService.CheckIfExist(contract.Contract.Id);
        if (!exists)
            await mapUserSettingService.AddAsync(contract.Contract, contract.DateCreated);
    }

    private async Task HandleMapUserSettingEdit(BaseSynchronizationUpdateContract<UpdateMapUserSettingContract> contract)
    {
        // No existence check is done here. The edit goes straight to the service, together with
        // the contract's DateModified.
        await mapUserSettingService.EditAsync(contract.Contract, contract.DateModified);
    }

    private async Task HandleMapUserSettingDelete(BaseSynchronizationEvent currentEvent, BaseSynchronizationDeleteContract contract)
    {
        // The delete contract itself is not read. The id of the setting to remove comes from the
        // event's Key.
        await mapUserSettingService.DeleteAsync(currentEvent.Key.Value);
    }
}
