/*
 * Handles system-category synchronization events inside a scope opened by the handler scope
 * provider. ResolveEvent processes heartbeats and requests to start initial sync, while
 * HandleEvent processes database resets, starts of initial sync and the end of initial sync. A
 * reset may ask the host to shut down so the database can be recreated, and then emits a
 * StartInitialSync event toward the master exchange. When initial sync ends, the client's personal
 * file publish queue is subscribed and the stored client is set to Active.
 */
using Common;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Handlers;

public class SystemSynchronizationEventHandler(
    IEventEmitter eventEmitter,
    ILogger logger,
    Services.Application.IHostControl hostControl,
    ISynchronizationClientService synchronizationClientService,
    IRepository<SynchronizationClient> synchronizationClientRepository,
    ISynchronizationQueueManager synchronizationQueueManager,
    ISynchronizationMasterClientsManager synchronizationMasterClientsManager,
    IDistributedSynchronizationManager distributedSynchronizationManager,
    ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    public override Common.Enums.EntityEnums.SynchronizationEventCategory EventCategory => Common.Enums.EntityEnums.SynchronizationEventCategory.System;

    public override async  Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        // ResolveEvent opens the scope without the event's session, unlike HandleEvent, and the
        // base resolution runs before dispatch.
        using (synchronizationHandlerScopeProvider.Begin())
        {
            await base.ResolveEvent(currentEvent);
            switch (currentEvent.EventType)
            {
                case Common.Enums.EntityEnums.SynchronizationEventType.System_Heartbeat:
                    return await HandleHeartbeat(currentEvent);
                case Common.Enums.EntityEnums.SynchronizationEventType.System_StartInitialSync:
                    return await StartInitialSync(currentEvent);
            }
        }



        // Event types with no case here are still reported as resolved.
        return true;
    }

    private async Task<bool> StartInitialSync(BaseSynchronizationEvent currentEvent)
    {
        // Reached from both ResolveEvent and HandleEvent; it returns true unconditionally, so a
        // failure only surfaces as an exception from the masters manager.
        var contract = currentEvent.Contract.ToSpecifiedType<ResetClientDataBaseContract>();
        var clientName = contract.ClientName;
        await synchronizationMasterClientsManager.StartInitialSync(contract);
        return true;
    }

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            switch (currentEvent.EventType)
            {
                case Common.Enums.EntityEnums.SynchronizationEventType.System_ResetDB:
                    await HandleResetDB(currentEvent);
                    break;
                case Common.Enums.EntityEnums.SynchronizationEventType.System_StartInitialSync:
                    await StartInitialSync(currentEvent);
                    break;
                case Common.Enums.EntityEnums.SynchronizationEventType.System_InitialSyncEnded:
                    await HandleInitialSyncEnded(currentEvent);
                    break;
            }
        }
    }
    
    private async Task HandleInitialSyncEnded(BaseSynchronizationEvent currentEvent)
    {
        var resetContract = currentEvent.Contract.ToSpecifiedType<ResetClientDataBaseContract>();
        // The subscription comes before the state change, so the client is marked Active only if
        // subscribing does not throw.
        await synchronizationQueueManager.SubscribeQueue(SynchronizationNamingHelper.GetPersonalFilePublishQueueName(resetContract.ClientName));
        var clientName = resetContract.ClientName;
        // GetFirstOrDefault with no filter takes the first stored client record, not one matched
        // by the contract's client name.
        var client = synchronizationClientRepository.GetFirstOrDefault();
        // Sets the state to Active once the full synchronisation has ended.
        client.ClientState = Enums.ClientDataBaseState.Active;
        await synchronizationClientRepository.UpdateAsync(client);
    }

    /// <summary>
    /// Example: a client in state Active with no pending restart requests a shutdown. If that
    /// succeeds, the contract keeps its incoming State. If it throws, both the contract and the
    /// client become ErrorResettingDataBase. In either case the client is saved and
    /// StartInitialSync is emitted.
    /// </summary>
    private async Task HandleResetDB( BaseSynchronizationEvent currentEvent)
    {
        var resetContract = currentEvent.Contract.ToSpecifiedType<ResetClientDataBaseContract>();
        var clientName = resetContract.ClientName;
        var client = synchronizationClientRepository.GetFirstOrDefault();

        // If the database is already in state WaitingInitialSync or ResettingDataBase, no restart is needed; the
        // current state is passed on and initial sync is requested straight away.
        if (client.ClientState is Enums.ClientDataBaseState.WaitingInitialSync or Enums.ClientDataBaseState.ResettingDataBase)
        {
            resetContract.State = client.ClientState;
            // Requires currentEvent.SiteId to have a value; the two early returns emit without
            // saving the client.
            await EmitStartInitialSyncAsync(currentEvent.SiteId.Value,clientName, resetContract);
            return;
        }
        // A recreate-and-restart is already pending, so a second shutdown is not requested; the
        // database is reported as ResettingDataBase.
        if (hostControl.Reason is Services.Application.EHostShutdownReason.RecreateDatabaseAndRestart)
        {
            resetContract.State = Enums.ClientDataBaseState.ResettingDataBase;
            await EmitStartInitialSyncAsync(currentEvent.SiteId.Value,clientName, resetContract);
            return;
        }
        // A failed shutdown request is logged and recorded as a state rather than rethrown, so the
        // start event is still emitted.
        try
        {
            hostControl.RequestShutdown(Services.Application.EHostShutdownReason.RecreateDatabaseAndRestart);
        }
        catch (Exception e)
        {
            logger.Error(e, "");
            SetClientState(client, resetContract, Enums.ClientDataBaseState.ErrorResettingDataBase);
        }

        await synchronizationClientRepository.UpdateAsync(client);
        await EmitStartInitialSyncAsync(currentEvent.SiteId.Value, clientName, resetContract);
    }

    /// <summary>
    /// Keeps the reported contract state and the stored client state identical; the caller still
    /// has to persist the client.
    /// </summary>
    private static void SetClientState(SynchronizationClient client,ResetClientDataBaseContract contract, Enums.ClientDataBaseState state)
    {
        contract.State = state;
        client.ClientState = state;
    }

    private Task EmitStartInitialSyncAsync(Guid siteId, string clientName,
        ResetClientDataBaseContract contract)
    {
        // Headers holds only the client name, and the same list is passed again to EmitEvent.
        var @event = new BaseSynchronizationEvent(
            Common.Enums.EntityEnums.SynchronizationEventType.System_StartInitialSync,
            Common.Enums.EntityEnums.SynchronizationEventCategory.System,
            contract,
            null,
            siteId)
        {
            Headers =  [clientName]
        };
        // Publishes to the to-master session header exchange rather than an internal queue.
        return eventEmitter.EmitEvent(@event,SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName(),
            false, publish: true, internalQueue: false, @event.Headers);
    }

    private async Task<bool> HandleHeartbeat(BaseSynchronizationEvent currentEvent)
    {
        var contract = currentEvent.Contract.ToSpecifiedType<SystemHeartbeatContract>();
        // Hands the heartbeat contract to the distributed manager and reports true whatever that
        // call does, unless it throws.
        await distributedSynchronizationManager.ProcessNewNode(contract);
        return true;
    }
}
